/*
 * Reports one VMC monitor to remote clients: the remote settings manager forwards GetMonitorState
 * to the VMC manager's single instance, which looks the monitor up by its device address. A
 * monitor that isn't found gives MQS_NOTFOUND and a null state. Otherwise the monitor's 65
 * rectangles are read into parallel arrays indexed by rectangle number. Every rectangle reports
 * its stream type, stream context and text, but only rectangles that are displaying also get a
 * display record.
 */
using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
    // The state of one monitor as the VMC reports it to a client: its mode, what is displayed on each of its
    // 65 rectangles (null where nothing is; the stream type, the stream's context and the text beside it),
    // and whether the workstation uses it locally.
    [System.Serializable]
    public class CwsMonitorState
    {
        /// <summary>
        /// Indexed 0..64 like the other arrays; an entry stays null where the rectangle isn't
        /// displaying.
        /// </summary>
        public MQS_DisplayOnMonitorBuffer[] aMonitorDisplays;
        public bool bIsUsedLocaly;
        public MQS_MonitorMode eMode;
        public MQS_StreamType[] aStreamTypes;
        public uint[] aStreamContexts;
        public string[] aTexts;
    }

    public partial class CqsRemoteDBSettingsManager
    {
        public MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            return CqsVmcManager.Instance().GetMonitorState(devAddress, ref monitorState);
        }
    }

    public partial class CqsVmcManager
    {
        internal unsafe MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            s_QS_DeviceAddress devAddr;
            // The buffer is extracted into a local native address so FindMonitor can take a
            // pointer to it.
            devAddress.Extract(&devAddr);
            CqsMonitor* pMonitor = m_pMonitorsManager.FindMonitor(&devAddr);
            if (pMonitor == null)
            {
                // The ref argument is overwritten with null, so a caller's earlier state object is
                // dropped on failure.
                monitorState = null;
                return MQS_RESULT.MQS_NOTFOUND;
            }
            monitorState = MonitorState(pMonitor);
            return MQS_RESULT.MQS_OK;
        }

        // Each showing rectangle as an s_QS_DisplayOnMonitor record: source device @284 (its name @304), monitor device
        // @1128, rectangle @1404 (mode << 16 | rect), quality @1412, stream mode @1436.
        private unsafe CwsMonitorState MonitorState(CqsMonitor* pMonitor)
        {
            CwsMonitorState pState = new CwsMonitorState();
            pState.eMode = pMonitor->eMode;
            pState.aMonitorDisplays = new MQS_DisplayOnMonitorBuffer[CqsMonitor.NumberOfRects];
            pState.aStreamTypes = new MQS_StreamType[CqsMonitor.NumberOfRects];
            pState.aStreamContexts = new uint[CqsMonitor.NumberOfRects];
            pState.aTexts = new string[CqsMonitor.NumberOfRects];
            // One scratch record is reused for every rectangle, so it must be zeroed before each
            // use.
            byte* pRecord = stackalloc byte[sizeof(s_QS_DisplayOnMonitor)];
            for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
            {
                CqsRect* pRect = pMonitor->pRects + i;
                pState.aStreamTypes[i] = pRect->eStreamType;
                pState.aStreamContexts[i] = pRect->nStreamContext;
                // An empty text is reported as null.
                pState.aTexts[i] = pRect->Text.Length == 0 ? null : pRect->Text;
                // Rectangles that aren't displaying keep their type, context and text entries and
                // skip only the record.
                if (!pRect->bDisplaying)
                {
                    continue;
                }
                // Clearing here keeps fields from the previous rectangle's record out of this one.
                for (int b = 0; b < sizeof(s_QS_DisplayOnMonitor); b++)
                {
                    pRecord[b] = 0;
                }
                *(s_QS_DeviceAddress*)(pRecord + 284) = pRect->source;
                NativeArena.PutString(pRecord + 304, pRect->SourceName, CqsRect.MaxTextLength + 1);
                *(s_QS_DeviceAddress*)(pRecord + 1128) = pMonitor->devAddr;
                *(uint*)(pRecord + 1404) = PackRect(pMonitor->eMode, i);
                *(uint*)(pRecord + 1412) = pRect->nQuality;
                *(uint*)(pRecord + 1436) = pRect->nMode;
                pState.aMonitorDisplays[i] = new MQS_DisplayOnMonitorBuffer();
                pState.aMonitorDisplays[i].Fill((s_QS_DisplayOnMonitor*)pRecord);
            }
            return pState;
        }
    }
}
