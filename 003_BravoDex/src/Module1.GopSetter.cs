// The GOP setter's apply (bsb) and set (bsc): the GOP size goes to the camera through its HTTP client,
// in the register that the camera's model takes.
internal unsafe partial class Module1
{
  // Sends the GOP size when it differs from the one last sent (+4), or always when forced.
  internal static void bsb (GarnelioGopSetter* pThis, uint gopNumFrames, bool force) {
    CqhGarnelioHttpClient* pHttpClient = (CqhGarnelioHttpClient*)(*((int*) ((((byte*) (pThis))) + 0 /* _pHttpClient */)));
    if (force || (uint)(*((int*) ((((byte*) (pThis))) + 4 /* _numberOfGopFramesCurrent */))) != gopNumFrames) {
      BravoDex.Module1.SetImageQuality (pHttpClient, gopNumFrames, GetModel (pHttpClient));
      *((int*) ((((byte*) (pThis))) + 4 /* _numberOfGopFramesCurrent */)) = (int)gopNumFrames;
    }
  }

  internal static void bsc (GarnelioGopSetter* pThis, uint gopNumFrames) {
    bsb (pThis, gopNumFrames, false);
  }
}
