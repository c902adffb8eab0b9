using System.Runtime.InteropServices;

// Stand-in for the native SDK's recorder (the client's session with the Nucleus); its state is
// QsApi.RecorderState.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqRecorder
{
    /// <summary>The recorder's session with the Nucleus, set once it is initialized.</summary>
    public unsafe s_QS_Session* hSn_mDelegate;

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

    // The PC-RX side of the recorder (a workstation that displays on its own monitors).

    /// <summary>
    /// The session the recorder opened with the Nucleus: the stand-in's recorder has one session,
    /// number 1, while it is initialized, and none (0) otherwise.
    /// </summary>
    public unsafe uint GetDefaultSessionID()
    {
        fixed (CqRecorder* p = &this)
        {
            RecorderState state = QsApi.CqRecorder_GetState(p);
            return state != null && state.Initialized ? 1u : 0u;
        }
    }

    /// <summary>Answers a ping of the Nucleus on a session; false when that is not this recorder's session.</summary>
    public unsafe bool OnPingReport(uint nSessionID, uint nIdentifier)
    {
        if (nSessionID == 0 || nSessionID != GetDefaultSessionID()) return false;
        QsSystem.Audit("Ping", "Ping " + nIdentifier + " answered on session " + nSessionID);
        return true;
    }

    /// <summary>
    /// Loads the devices' configurations. The stand-in keeps no configuration file, so there is
    /// nothing to load: true while the recorder is initialized.
    /// </summary>
    public unsafe bool GetDevicesConfigurationsFromFile(bool bNotify)
    {
        fixed (CqRecorder* p = &this)
        {
            RecorderState state = QsApi.CqRecorder_GetState(p);
            return state != null && state.Initialized;
        }
    }

    /// <summary>The recorder's own site ID (this workstation's, as CqRecorder_GetMySite gives it).</summary>
    public unsafe void GetRecorderID(s_QS_SiteID* pSiteID)
    {
        fixed (CqRecorder* p = &this)
        {
            s_QS_SiteAddress site;
            string name, ip;
            QsApi.CqRecorder_GetMySite(p, out name, out ip, &site);
            *pSiteID = site.SiteID;
        }
    }

    /// <summary>A copy of a display-text settings block in native memory, given back through FreeMem.</summary>
    public unsafe void* GetMem(QS_MEM_GROUP eGroup, s_QS_MoreInfoDisplayTextSettings* pSource)
    {
        s_QS_MoreInfoDisplayTextSettings* pCopy = (s_QS_MoreInfoDisplayTextSettings*)NativeArena.Alloc(sizeof(s_QS_MoreInfoDisplayTextSettings));
        *pCopy = *pSource;
        return pCopy;
    }

    public unsafe void FreeMem(QS_MEM_GROUP eGroup, void* pMem)
    {
        NativeArena.Free(pMem);
    }
}
