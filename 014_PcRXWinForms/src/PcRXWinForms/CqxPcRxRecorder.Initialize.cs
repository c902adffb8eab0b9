using System;
using System.Windows.Forms;
using ApiWinFormsBase;
using WinFormEx;

namespace PcRXWinForms
{
    public partial class CqxPcRxRecorder
    {
        /// <summary>
        /// Starts the PC-RX recorder for a host form: the recorder's messages go to the handlers
        /// of this class, and the client hears of the initialization through
        /// IRecorder.OnInitializeRecorder (after the registration as a receiver and the VMC
        /// configuration). Must be created on the host's UI thread.
        /// </summary>
        public unsafe CqxPcRxRecorder(IRecorder pIRecorder, bool bDontShowNoStream, bool bUseDynamicFPSReduction, uint nPolygonDisplay)
        {
            m_pIRecorder = pIRecorder;
            m_bDontShowNoStream = bDontShowNoStream;
            m_bUseDynamicFPSReduction = bUseDynamicFPSReduction;
            m_nPolygonDisplay = nPolygonDisplay;

            m_pRecorder = new CqwRecorder();
            m_pRecorder.OnRecorderTerminated += OnTerminate;
            m_pRecorder.OnRecorderPing += OnPing;
            m_pRecorder.OnRecorderRegisterRx += OnRegisterRx;
            m_pRecorder.OnRecorderGetVmcConfiguration += OnGetVmcConfiguration;
            m_pRecorder.OnRecorderStartDisplayOnRxRectangle += OnStartDisplayOnRxRectangle;
            m_pRecorder.OnRecorderStopDisplayOnRxRectangle += OnStopDisplayOnRxRectangle;
            m_pRecorder.OnRecorderConnectToRectangle += OnConnectToRectangle;
            m_pRecorder.OnRecorderClearFrameFromRxRectangle += OnClearFrameFromRxRectangle;
            m_pRecorder.OnRecorderMonitorStopped += OnMonitorStopped;
            m_pRecorder.OnRecorderDisplayTextOnRxRectangle += OnDisplayTextOnRxRectangle;
            m_pRecorder.OnRecorderDisplayTextSettings += OnDisplayTextSettings;
            m_pRecorder.OnRecorderChangeMaskStateOnRxRectangle += OnChangeMaskStateOnRxRectangle;
            m_pRecorder.Initialize(Application.ProductName);

            m_hLoader = VelverioLoader.GetInstance(CqwRecorder.GetCqRecorder(), null);
            m_pMonitorManager = new CqxPcRxMonitorManager(CqwRecorder.GetCqRecorder());
            m_pMonitors = Module1.CreateMonitorManager();
        }

        /// <summary>
        /// A display that starts on a monitor splits the monitor into the rectangles of its mode; the
        /// stream reaches its rectangle with the connect message that follows.
        /// </summary>
        private unsafe void OnStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* pMoreInfo)
        {
            if (m_bTerminate)
            {
                return;
            }

            CqxPcRxMonitor cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null && cqxPcRxMonitor.GetNumberOfRects() != pMoreInfo->nNumberOfRects)
            {
                cqxPcRxMonitor.SetNumberOfRects(pMoreInfo->nNumberOfRects);
                cqxPcRxMonitor.WindowSizeChanged();
            }
        }
    }
}
