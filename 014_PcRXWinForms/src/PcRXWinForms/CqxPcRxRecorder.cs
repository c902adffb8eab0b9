/*
 * Connects a host window layer to the native recorder. Public methods take raw window handles and
 * forward them through the monitor manager to the matching monitor. The private On* callbacks
 * receive recorder notifications addressed by monitor device ID. During start-up, a failed
 * registration reports its error to the host at once, while a successful one requests device
 * configurations; the later VMC configuration callback stores the XML that CreateMonitor uses and
 * reports success. Terminate sets m_bTerminate first, so the ping and display callbacks return
 * early, and then releases the native and managed monitor managers before terminating the
 * recorder.
 */
using System;
using ApiWinFormsBase;
using WinFormEx;

namespace PcRXWinForms
{
    public partial class CqxPcRxRecorder : IDisposable
    {
        private CqxPcRxMonitorManager m_pMonitorManager;
        private unsafe ICqdMonitorManager* m_pMonitors;
        private CqwRecorder m_pRecorder;
        private bool m_bWeLoad;
        private IRecorder m_pIRecorder;
        /// <summary>
        /// Filled by OnGetVmcConfiguration and passed to each monitor that CreateMonitor creates.
        /// </summary>
        private string m_szXMLVmcConfiguration;
        /// <summary>
        /// Set by Terminate and checked at the start of the ping and display callbacks.
        /// </summary>
        private bool m_bTerminate;
        private VelverioLoader m_hLoader;
        private bool m_bDontShowNoStream;
        private bool m_bUseDynamicFPSReduction;
        private uint m_nPolygonDisplay;

        /// <summary>
        /// Host callbacks: OnInitializeRecorder reports either a registration failure or success
        /// once the VMC configuration has arrived, and OnTerminateRecorder fires from OnTerminate
        /// before the loader is disposed.
        /// </summary>
        public interface IRecorder
        {
            void OnInitializeRecorder(e_QS_RESULT eResult);

            void OnTerminateRecorder();
        }

        private void Delete_m_pMonitorManager()
        {
            if (m_pMonitorManager != null)
            {
                if (null != m_pMonitorManager)
                {
                    m_pMonitorManager.Dispose();
                }
            }

            if (m_pRecorder != null)
            {
                if (null != m_pRecorder)
                {
                    m_pRecorder.Dispose();
                }
            }
        }

        /// <summary>
        /// The flag is set before anything is released, so callbacks that arrive in the meantime
        /// stop before they touch the manager. Afterwards m_pMonitors and m_pMonitorManager are
        /// null, so the handle-based methods below depend on being called before this. Returns the
        /// result of the recorder's own Terminate.
        /// </summary>
        public unsafe bool Terminate()
        {
            m_bTerminate = true;

            Module1.ReleaseMonitorManager(m_pMonitors);
            
            m_pMonitors = null;
            
            if (m_pMonitorManager != null)
            {
                if (null != m_pMonitorManager)
                {
                    m_pMonitorManager.Dispose();
                }
            }
            
            m_pMonitorManager = null;

            return m_pRecorder.Terminate();
        }

        /// <summary>
        /// Fails only when the manager returns null for this window. The configuration XML from
        /// OnGetVmcConfiguration is passed along, so creation relies on that callback having run.
        /// </summary>
        public unsafe bool CreateMonitor(void* hWnd)
        {
            if (null ==  m_pMonitorManager.CreateMonitorForWindow(m_pMonitors, (WindowHandle*) hWnd, m_szXMLVmcConfiguration))
            {
                return false;   
            }
            
            return true;
        }

        public unsafe void DestroyMonitor(void* hWnd)
        {
            m_pMonitorManager.DestroyMonitorForWindow(m_pMonitors, (WindowHandle*) hWnd);
        }
        
        public unsafe void WindowSizeChanged(void* hWnd)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor((WindowHandle*) hWnd);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.WindowSizeChanged();
            }
        }
        
        /// <summary>
        /// Like the other handle-based queries here, returns 0 or false when no monitor belongs to
        /// the window.
        /// </summary>
        public unsafe uint GetRectIDByPoint(void* hWnd, uint X, uint Y)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor((WindowHandle*) hWnd);
            if (cqxPcRxMonitor != null)
            {
                return cqxPcRxMonitor.GetRectIDByPoint(X, Y);
            }

            return 0;
        }

        public unsafe uint GetNumberOfRects(void* hWnd)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor((WindowHandle*) hWnd);
            if (cqxPcRxMonitor != null)
            {
                return cqxPcRxMonitor.GetNumberOfRects();
            }

            return 0;
        }

        public unsafe bool GetMonitorAddress(void* hWnd, s_QS_DeviceAddress* pDevAddr)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor((WindowHandle*) hWnd);
            if (cqxPcRxMonitor != null)
            {
                return cqxPcRxMonitor.GetMonitorAddress(pDevAddr);
            }

            return false;
        }

        public unsafe void PaintLogo(void* hWnd)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor((WindowHandle*) hWnd);
        }

        /// <summary>
        /// Answers the recorder's ping on the default session, echoing the ping identifier, or 0
        /// when no info is supplied.
        /// </summary>
        private unsafe void OnPing(s_QS_MoreInfoPing* pMoreInfo)
        {
            if (m_bTerminate)
            {
                return;
            }

            CqRecorder* pRecorder = (CqRecorder*)CqwRecorder.GetCqRecorder();
            if (pMoreInfo != null)
            {
                pRecorder->OnPingReport(pRecorder->GetDefaultSessionID(), pMoreInfo->nIdentifier);
            }
            else
            {
                pRecorder->OnPingReport(pRecorder->GetDefaultSessionID(), 0);
            }
        }

        /// <summary>
        /// Notifies the host first, then disposes the loader and runs the one-time debug teardown.
        /// </summary>
        private unsafe void OnTerminate(e_QS_RESULT eResult)
        {
            CqRecorder* pRecorder = (CqRecorder*)CqwRecorder.GetCqRecorder();

            m_pIRecorder.OnTerminateRecorder();

            if (m_hLoader != null)
            {
                if (null != m_hLoader)
                {
                    m_hLoader.Dispose();
                }
            }

            Module1.DebugTerminateOnce();
        }

        /// <summary>
        /// On failure the host hears the error right away. On success, start-up continues by
        /// loading device configurations, and the host learns of success later, in
        /// OnGetVmcConfiguration.
        /// </summary>
        private unsafe void OnRegisterRx(e_QS_RESULT eResult)
        {
            if (eResult != e_QS_RESULT.QS_SUCCESS)
            {
                m_pIRecorder.OnInitializeRecorder(eResult);
            }
            else
            {
                CqRecorder* pRecorder = (CqRecorder*)CqwRecorder.GetCqRecorder();
                pRecorder->GetDevicesConfigurationsFromFile(true);
            }
        }

        private unsafe void OnGetVmcConfiguration(s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
        {
            if (pMoreInfo != null)
            {
                m_szXMLVmcConfiguration = new string(pMoreInfo->szXMLVmcConfiguration);
            }

            // Success is reported even when pMoreInfo is null, and in that case the stored XML is
            // left unchanged.
            m_pIRecorder.OnInitializeRecorder(e_QS_RESULT.QS_SUCCESS);
        }
        
        /// <summary>
        /// Stopping the display always force-clears the rectangle.
        /// </summary>
        private unsafe void OnStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.ClearRectangle(pMoreInfo->eMonitorRect, true);
            }
        }
        
        private unsafe void OnConnectToRectangle(s_QS_MoreInfoConnectToRectangle* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.ConnectToRectangle(pMoreInfo->eMonitorRect);
            }
        }
        
        private unsafe void OnClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;
            bool bForceClear = false;

            if (m_bTerminate)
            {
                return;
            }

            // Bit 0 of nFlags requests a forced clear and the other bits are ignored. Example:
            // nFlags 3 forces the clear, nFlags 2 does not.
            if ((pMoreInfo->nFlags & 1) != 0)
            {
                bForceClear = true;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.ClearRectangle(pMoreInfo->eMonitorRect, bForceClear);
            }
        }
        
        /// <summary>
        /// Unlike the stop-display callback, this one accepts null info and simply returns;
        /// otherwise the rectangle is force-cleared.
        /// </summary>
        private unsafe void OnMonitorStopped(s_QS_MoreInfoMonitorStopped* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }

            if (pMoreInfo == null)
            {
                return;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.ClearRectangle(pMoreInfo->eMonitorRect, true);
            }
        }

        private unsafe void OnDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }

            if (pMoreInfo == null)
            {
                return;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.DisplayTextOnRxRectangle(pMoreInfo);
            }
        }

        private unsafe void OnDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }

            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.SetTextSettings(pMoreInfo);
            }
        }

        /// <summary>
        /// Targets a rectangle by index on the monitor found by device ID; an nState above zero
        /// turns the mask on, and any other value turns it off.
        /// </summary>
        private unsafe void OnChangeMaskStateOnRxRectangle(s_QS_MoreInfoChangeMaskStateOnRxRectangle* pMoreInfo)
        {
            CqxPcRxRectangle cqxPcRxRectangle = null;
            CqxPcRxMonitor cqxPcRxMonitor = null;

            if (m_bTerminate)
            {
                return;
            }
            
            cqxPcRxMonitor = m_pMonitorManager.FindMonitor(pMoreInfo->nMonitorDeviceID);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxRectangle = cqxPcRxMonitor.FindRectangle(pMoreInfo->nRectIndex);
                if (cqxPcRxRectangle != null)
                {
                    bool value;

                    if (pMoreInfo->nState > 0)
                        value = true;
                    else
                        value = false;

                    cqxPcRxRectangle.ChangeMaskState(value);
                }
            }
        }

        /// <summary>
        /// Disposes the managed monitor manager and the CqwRecorder wrapper; the native monitor
        /// manager is released by Terminate, not here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Delete_m_pMonitorManager();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
