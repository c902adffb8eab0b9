/*
 * Keeps a monitor window split into a grid of rectangles, and takes it down again. The constructor
 * starts with one rectangle and calls WindowSizeChanged. That method sizes the grid from the
 * client area and m_nNumberOfRects, disposes the rectangles whose index falls outside the layout,
 * and creates the missing ones with the activation handlers attached. GetRectIDByPoint maps a
 * client point back to a rectangle index. Cleanup joins the logo thread before it destroys the
 * rectangles, unregisters the window and frees the text settings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace PcRXWinForms
{
    /// <summary>
    /// The monitor's life and its split into rectangles: one rectangle (index 0) over the whole
    /// window while the layout has one, else rectangles 1..m_nNumberOfRects in rows.
    /// </summary>
    public partial class CqxPcRxMonitor
    {
        public unsafe CqxPcRxMonitor(CqRecorder* pRecorder, ICqdMonitorManager* pMonitorManager, WindowHandle* hWnd, uint nDeviceID)
        {
            m_pRecorder = pRecorder;
            m_pMonitorManager = pMonitorManager;
            m_hWnd = hWnd;
            m_nDeviceID = nDeviceID;
            m_nNumberOfRects = 1;
            m_pListOfRxRectangle = new List<CqxPcRxRectangle>();

            WindowSizeChanged();

            // Runs as a background thread, so it does not keep the process alive. Cleanup sets
            // m_bTerminate and then joins it.
            m_pLogoThread = new Thread(DrawLogoThread);
            m_pLogoThread.IsBackground = true;
            m_pLogoThread.Start();
        }

        public CqxPcRxRectangle FindRectangle(uint nIndex)
        {
            return PeekRectangle(nIndex);
        }

        public void DestroyAllRectangles()
        {
            foreach (CqxPcRxRectangle cqxPcRxRectangle in m_pListOfRxRectangle)
            {
                // Unhooking before Dispose leaves the disposed rectangle with no reference to this
                // monitor's handlers.
                cqxPcRxRectangle.OnRectangleActivated -= OnRectangleActivated;
                cqxPcRxRectangle.OnRectangleDeactivated -= OnRectangleDeactivated;
                cqxPcRxRectangle.Dispose();
            }

            m_pListOfRxRectangle.Clear();
        }

        /// <summary>
        /// Lays the rectangles of the current layout over the window's client area: those that
        /// exist are moved, missing ones are created and those outside the layout destroyed.
        /// </summary>
        public unsafe void WindowSizeChanged()
        {
            // FromHandle returns null when the handle is not a WinForms control of this process.
            // The size is then 0 x 0, and every rectangle gets an empty rect.
            Control pWindow = Control.FromHandle((IntPtr)m_hWnd);
            m_nWidth = pWindow != null ? (uint)pWindow.ClientSize.Width : 0;
            m_nHeight = pWindow != null ? (uint)pWindow.ClientSize.Height : 0;

            // nFirst comes from the raw count while the loops use at least 1, so a count of 0
            // gives one rectangle with index 1.
            uint nFirst = m_nNumberOfRects == 1 ? 0u : 1u;
            // The column count is the ceiling of the square root, and the row count is the count
            // divided by columns, rounded up. So 4 gives 2 x 2, 5 and 6 give 3 x 2, and 10 gives 4
            // x 3.
            uint nColumns = (uint)Math.Ceiling(Math.Sqrt(Math.Max(m_nNumberOfRects, 1u)));
            uint nRows = (Math.Max(m_nNumberOfRects, 1u) + nColumns - 1) / nColumns;

            // Loops over a copy so rectangles can be removed from the list inside the loop. Going
            // from 1 to 4 rectangles disposes rectangle 0.
            foreach (CqxPcRxRectangle cqxPcRxRectangle in m_pListOfRxRectangle.ToArray())
            {
                uint nIndex = cqxPcRxRectangle.GetMonitorAndRect()->nRectIndex;
                if (nIndex < nFirst || nIndex >= nFirst + Math.Max(m_nNumberOfRects, 1u))
                {
                    m_pListOfRxRectangle.Remove(cqxPcRxRectangle);
                    cqxPcRxRectangle.Dispose();
                }
            }

            for (uint i = 0; i < Math.Max(m_nNumberOfRects, 1u); ++i)
            {
                tagRECT rect;
                // Multiplying before dividing makes neighbouring edges meet and the last column
                // end at the full width. A width of 1000 with 3 columns gives 0-333, 333-666 and
                // 666-1000.
                rect.left = (int)(i % nColumns * m_nWidth / nColumns);
                rect.top = (int)(i / nColumns * m_nHeight / nRows);
                rect.right = (int)((i % nColumns + 1) * m_nWidth / nColumns);
                rect.bottom = (int)((i / nColumns + 1) * m_nHeight / nRows);

                CqxPcRxRectangle cqxPcRxRectangle = FindRectangle(nFirst + i);
                if (cqxPcRxRectangle == null)
                {
                    cqxPcRxRectangle = new CqxPcRxRectangle(m_pRecorder, m_pMonitorManager, m_hWnd, nFirst + i, m_nNumberOfRects, m_eFontSize);
                    cqxPcRxRectangle.OnRectangleActivated += OnRectangleActivated;
                    cqxPcRxRectangle.OnRectangleDeactivated += OnRectangleDeactivated;
                    m_pListOfRxRectangle.Add(cqxPcRxRectangle);
                }

                cqxPcRxRectangle.SetRect(rect);
            }
        }

        /// <summary>
        /// The index of the rectangle under the client point; 0 when no rectangle holds it.
        /// </summary>
        public unsafe uint GetRectIDByPoint(uint X, uint Y)
        {
            foreach (CqxPcRxRectangle cqxPcRxRectangle in m_pListOfRxRectangle)
            {
                tagRECT* pRect = cqxPcRxRectangle.GetRect();
                // The test is half-open, so a point on a shared edge belongs to the rectangle to
                // its right or below. The uint coordinates are compared with the int fields as
                // long values.
                if (X >= pRect->left && X < pRect->right && Y >= pRect->top && Y < pRect->bottom)
                {
                    return cqxPcRxRectangle.GetMonitorAndRect()->nRectIndex;
                }
            }

            // In the one-rectangle layout a hit also returns 0, so there the result does not tell
            // a hit from a miss.
            return 0;
        }

        private unsafe void DrawLogo()
        {
            m_pMonitorManager->DrawLogo(m_hWnd);
        }

        /// <summary>
        /// Stops the logo thread, destroys the rectangles, unregisters the window from the renderer
        /// and frees the text settings; a second call does nothing.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (m_hWnd == null)
            {
                return;
            }

            // Joining ends the logo thread before the rectangles and the renderer's monitor for
            // m_hWnd are destroyed.
            m_bTerminate = true;
            if (m_pLogoThread != null)
            {
                m_pLogoThread.Join();
                m_pLogoThread = null;
            }

            DestroyAllRectangles();
            m_pMonitorManager->DestroyMonitor(m_hWnd);
            m_hWnd = null;

            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForPlayback);
            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForQuality);
            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForCameraDetails);
            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForFreeText);
            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForAlarm);
            FreeTextSettings(ref m_pMoreInfoDisplayTextSettingsForMacro);
        }

        /// <summary>
        /// Takes the field by ref, so the field itself is nulled after FreeMem and a later call on
        /// it does nothing.
        /// </summary>
        private unsafe void FreeTextSettings(ref s_QS_MoreInfoDisplayTextSettings* pSettings)
        {
            if (pSettings != null)
            {
                m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, pSettings);
                pSettings = null;
            }
        }
    }
}
