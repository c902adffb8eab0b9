using System.Runtime.InteropServices;

// Stand-in for the native SDK's recorder (the client's session with the Nucleus); its state is
// QsApi.RecorderState.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqRecorder
{
    /// <summary>
    /// A copy of a message's more-info block in native memory, which the caller gives back through
    /// ReleaseMoreInfo; the block's size follows from the message.
    /// </summary>
    public unsafe void* CopyMoreInfo(uint nMessage, void* pMoreInfo)
    {
        if (pMoreInfo == null) return null;
        int nSize = MoreInfoSize(nMessage);
        byte* pCopy = (byte*)NativeArena.Alloc(nSize);
        for (int i = 0; i < nSize; i++) pCopy[i] = ((byte*)pMoreInfo)[i];
        return pCopy;
    }

    public unsafe void ReleaseMoreInfo(uint nMessage, void* pMoreInfo)
    {
        NativeArena.Free(pMoreInfo);
    }

    private static unsafe int MoreInfoSize(uint nMessage)
    {
        switch ((e_QS)nMessage)
        {
            case e_QS.QS_MSG_START_DISPLAY_ON_RX_RECTANGLE: return sizeof(s_QS_MoreInfoStartDisplayOnRxRectangle);
            case e_QS.QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE: return sizeof(s_QS_MoreInfoStopDisplayOnRxRectangle);
            case e_QS.QS_MSG_CONNECT_TO_RECTANGLE: return sizeof(s_QS_MoreInfoConnectToRectangle);
            case e_QS.QS_MSG_CLEAR_FRAME_FROM_RX_RECTANGLE: return sizeof(s_QS_MoreInfoClearFrameFromRxRectangle);
            case e_QS.QS_MSG_MONITOR_STOPPED: return sizeof(s_QS_MoreInfoMonitorStopped);
            case e_QS.QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE: return sizeof(s_QS_MoreInfoDisplayTextOnRxRectangle);
            case e_QS.QS_MSG_PING: return sizeof(s_QS_MoreInfoPing);
            case e_QS.QS_MSG_GET_VMC_CONFIGURATION: return sizeof(s_QS_MoreInfoGetVmcConfiguration);
            case e_QS.QS_MSG_DISPLAY_TEXT_SETTINGS: return sizeof(s_QS_MoreInfoDisplayTextSettings);
            case e_QS.QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE: return sizeof(s_QS_MoreInfoChangeMaskStateOnRxRectangle);
            case e_QS.QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE: return sizeof(s_QS_MoreInfoDisplayFrameOnRxRectangle);
        }
        return 8;
    }
}
