/*
 * Holds one rectangle's native state and raises activated and deactivated events to its
 * subscribers. The monitor matches rectangles by the record that GetMonitorAndRect returns, and
 * Dispose routes to Cleanup.
 */
using System;
using System.Threading;
using LorraVel.ManagedUtil;

namespace PcRXWinForms
{
    public partial class CqxPcRxRectangle : IDisposable
    {
        public unsafe s_QS_MonitorAndRect* GetMonitorAndRect()
        {
            return m_pMonitorAndRect;
        }

        public delegate void RectangleActivatedEventHandler(CqxPcRxRectangle PcRxRectangle, e_CQ_RESULT eResult);
        public delegate void RectangleDeactivatedEventHandler(CqxPcRxRectangle PcRxRectangle, e_CQ_RESULT eResult);

        /// <summary>
        /// Subscribers receive the rectangle itself together with the result code.
        /// </summary>
        public event RectangleActivatedEventHandler OnRectangleActivated;
        public event RectangleDeactivatedEventHandler OnRectangleDeactivated;

        private unsafe tagRECT* m_pRect;
        private unsafe WindowHandle* m_hWnd;
        private unsafe s_QS_MonitorAndRect* m_pMonitorAndRect;
        private unsafe CqRecorder* m_pRecorder;
        private unsafe s_DebugEntity* m_pDebugEntity;
        private uint m_nNumOfRect;
        private ulong m_nFpsTick;
        private ulong m_nFps;
        private EventWaitHandle m_WaitHandle;
        private unsafe ICqdDisplayOutputForRect* m_pDisplayOutputForRect;
        private unsafe ICqdMonitorManager* m_pMonitors;
        private MonitorFontSize m_eFontSize;
        private uint m_nCutFlags;
        
        private void OnActivated(e_CQ_RESULT eResult)
        {
            // Copying the delegate before the null check means that an unsubscribe on another
            // thread between the check and the call cannot leave a null delegate to invoke.
            var handler = this.OnRectangleActivated;
            if (handler != null)
                handler(this, eResult);
        }
        
        private void OnDeactivated(e_CQ_RESULT eResult)
        {
            // Uses the same local-copy pattern as OnActivated for the deactivation event.
            var handler = this.OnRectangleDeactivated;
            if (handler != null)
                handler(this, eResult);
        }

        /// <summary>
        /// Cleanup runs only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
