using System.Runtime.InteropServices;

// Stand-in for the native SDK's cluster interface and its listener contract (map bitmaps).
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct CqiCluster
{
    public unsafe interface IClusterListener
    {
        void OnMapGetBitmapReply(e_CQ_RESULT eResult, s_QS_MoreInfoMapGetBitmap* pMoreInfo);
        void OnMapReleaseBitmapReply(e_CQ_RESULT eResult);
    }
}
