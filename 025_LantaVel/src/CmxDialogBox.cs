// The base dialog of the Cmx MFC kit (CmxDialogBox) as far as 004's message box calls it: its data exchange and
// its mouse-button release. Moved here from src/Module1.GatewayCallbacks.cs and src/LantaVel/Module1.cs (where the second was
// named DialogOnLButtonUp) so that 004 (CmxControls) builds them; out of this part's build as a duplicate.
internal partial class Module1
{
    internal static unsafe void CmxDialogBox_DoDataExchange(CmxDialogBox* b, CDataExchange* pDX)
    {
        CDialog_DoDataExchange((CWnd*)b, pDX);
    }

	// CmxDialogBox.cpp
	
	internal static unsafe void CmxDialogBox_OnLButtonUp(CmxDialogBox* b, uint nFlags, CPoint point)
	{
		// With no drag window stored at +180, the event goes to bkqz and the drag flag at +168
		// is left as is.
		if (0==*(int*)((nint)b+180))
		{
			bkqz(b,nFlags,point);
			return ;
		}
		// The drag flag is cleared and capture released before the base handler runs, so bkqy
		// never sees a drag in progress.
		if (0!=(int)((byte)(*(sbyte*)((nint)b+168))))
		{
			*(sbyte*)((nint)b+168)=0;
			ReleaseCapture();
		}
		bkqy(b,nFlags,point);
	}
}
