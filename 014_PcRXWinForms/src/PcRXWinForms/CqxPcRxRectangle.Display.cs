/*
 * Represents one rectangle of a monitor. It owns native memory for its rect and its
 * monitor-and-rect record, plus a display output from the renderer that is bound to the rect
 * pointer. SetRect writes that memory and passes it to the output. Start and Clear report through
 * the activation events. Cleanup releases the output before freeing the memory it was given.
 */
using System;
using LorraVel.ManagedUtil;

namespace PcRXWinForms
{
    /// <summary>
    /// One rectangle's life: its place on the window and the renderer's display output that shows
    /// its video, text and mask.
    /// </summary>
    public partial class CqxPcRxRectangle
    {
        public unsafe CqxPcRxRectangle(CqRecorder* pRecorder, ICqdMonitorManager* pMonitors, WindowHandle* hWnd, uint nRectIndex, uint nNumOfRect, MonitorFontSize eFontSize)
        {
            m_pRecorder = pRecorder;
            m_pMonitors = pMonitors;
            m_hWnd = hWnd;
            m_nNumOfRect = nNumOfRect;
            m_eFontSize = eFontSize;

            m_pRect = (tagRECT*)NativeArena.Alloc(sizeof(tagRECT));
            m_pMonitorAndRect = (s_QS_MonitorAndRect*)NativeArena.Alloc(sizeof(s_QS_MonitorAndRect));
            m_pMonitorAndRect->nRectIndex = nRectIndex;
            // The output gets the rect pointer before any rect is written. The monitor's
            // WindowSizeChanged calls SetRect right after constructing a rectangle.
            m_pDisplayOutputForRect = m_pMonitors->CreateDisplayOutputForRect(m_hWnd, m_pRect);
        }

        public unsafe tagRECT* GetRect()
        {
            return m_pRect;
        }

        public unsafe void SetRect(tagRECT rect)
        {
            *m_pRect = rect;
            m_pDisplayOutputForRect->SetRect(m_pRect);
        }

        /// <summary>Shows the rectangle's video; OnRectangleActivated tells the result.</summary>
        public unsafe void Start()
        {
            OnActivated(m_pDisplayOutputForRect->Start() ? e_CQ_RESULT.isS_OK : e_CQ_RESULT.eCQ_NOT_READY);
        }

        public unsafe void Clear(bool bForceClear)
        {
            m_pDisplayOutputForRect->Clear(bForceClear);
            // Deactivation is reported as success whatever Clear did.
            OnDeactivated(e_CQ_RESULT.isS_OK);
        }

        public unsafe void DisplayText(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo, uint nDuration, bool bShowBackground)
        {
            m_pDisplayOutputForRect->DisplayText(pMoreInfo->szText, nDuration, bShowBackground);
        }

        public unsafe void ChangeMaskState(bool bMask)
        {
            m_pDisplayOutputForRect->SetMask(bMask);
        }

        private unsafe void Cleanup()
        {
            if (m_pDisplayOutputForRect != null)
            {
                // Released first because the output was given m_pRect. Each pointer is nulled, so
                // a second Cleanup does nothing.
                ICqdDisplayOutputForRect.Release(m_pDisplayOutputForRect);
                m_pDisplayOutputForRect = null;
            }

            if (m_pRect != null)
            {
                NativeArena.Free(m_pRect);
                m_pRect = null;
            }

            if (m_pMonitorAndRect != null)
            {
                NativeArena.Free(m_pMonitorAndRect);
                m_pMonitorAndRect = null;
            }
        }
    }
}
