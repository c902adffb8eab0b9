/*
 * Represents one display monitor as a set of receive rectangles plus per-category text display
 * settings. Commands that address a rectangle by index go to the matching rectangle object, and
 * that object does the actual starting, clearing or text drawing. Text settings arrive one
 * category at a time through SetTextSettings and are kept as recorder-allocated pointers. The
 * IsDisplay* queries read them back, and DisplayTextOnRxRectangle relies on one of those queries.
 * A background logo loop redraws roughly once a second until m_bTerminate is set, and Dispose runs
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LorraVel.ManagedUtil;

namespace PcRXWinForms
{
    public partial class CqxPcRxMonitor : IDisposable
    {
        /// <summary>
        /// Polled by DrawLogoThread; setting it ends that loop within one 500 ms sleep.
        /// </summary>
        private bool m_bTerminate;
        private Thread m_pLogoThread;
        /// <summary>
        /// Supplies the site ID in GetMonitorAddress and allocates and frees the text settings
        /// blocks, so it must be valid before either of those is called.
        /// </summary>
        private unsafe CqRecorder* m_pRecorder;
        private unsafe ICqdMonitorManager* m_pMonitorManager;
        /// <summary>
        /// Reported as the monitor's device number by GetMonitorAddress and compared by the
        /// manager's FindMonitor when it looks monitors up by device ID.
        /// </summary>
        private uint m_nDeviceID;
        /// <summary>
        /// Decides the index scheme in ClearAllRectangles: a value of 1 means a single rectangle at
        /// index 0, and larger values mean indices 1 through this count.
        /// </summary>
        private uint m_nNumberOfRects;
        private e_MonitorState m_eMonitorState;
        private unsafe WindowHandle* m_hWnd;
        private unsafe void* m_hEvent;
        /// <summary>
        /// Searched linearly by PeekRectangle; entries whose GetMonitorAndRect is null never match.
        /// </summary>
        private readonly List<CqxPcRxRectangle> m_pListOfRxRectangle;
        /// <summary>
        /// Each of these six pointers stays null until SetTextSettings receives its category, and a
        /// null pointer makes the matching IsDisplay* query return false.
        /// </summary>
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForPlayback;
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForQuality;
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForCameraDetails;
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForFreeText;
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForAlarm;
        private unsafe s_QS_MoreInfoDisplayTextSettings* m_pMoreInfoDisplayTextSettingsForMacro;
        private bool m_bKeepVideoAspectRatio;
        private MonitorFontSize m_eFontSize;
        private bool m_bDrawLogo;
        private int m_bUseVnDisplay2;
        private unsafe void* m_hBorderBrush;
        private unsafe void* m_hDC;
        private unsafe void* m_hBitmap;
        private unsafe void* m_hMemDC;
        private uint m_bmWidth;
        private uint m_bmHeight;
        private uint m_nHeight;
        private uint m_nWidth;

        /// <summary>
        /// Returns the first rectangle in list order whose monitor-and-rect record has nRectIndex
        /// equal to nIndex, or null when the list is empty or nothing matches.
        /// </summary>
        public unsafe CqxPcRxRectangle PeekRectangle(uint nIndex)
        {
            CqxPcRxRectangle cqxPcRxRectangle = null;

            foreach (CqxPcRxRectangle tmpRect in m_pListOfRxRectangle)
            {
                cqxPcRxRectangle = tmpRect;

                s_QS_MonitorAndRect* pMonitorAndRect;
                pMonitorAndRect = cqxPcRxRectangle.GetMonitorAndRect();
                if (pMonitorAndRect != null && pMonitorAndRect->nRectIndex == nIndex)
                {
                    return cqxPcRxRectangle;
                }
            }

            return null;
        }

        /// <summary>
        /// Casts the rectangle enum straight to an index and starts that rectangle; an index with
        /// no rectangle is ignored without any report.
        /// </summary>
        public void ConnectToRectangle(e_QS_MonitorRect eRect)
        {
            CqxPcRxRectangle cqxPcRxRectangle = null;

            cqxPcRxRectangle = FindRectangle((uint) eRect);
            if (cqxPcRxRectangle != null)
            {
                cqxPcRxRectangle.Start();
            }
        }

        /// <summary>
        /// Uses the same lookup as ConnectToRectangle; bForceClear goes unchanged to the
        /// rectangle's Clear.
        /// </summary>
        public void ClearRectangle(e_QS_MonitorRect eRect, bool bForceClear)
        {
            CqxPcRxRectangle cqxPcRxRectangle = null;

            cqxPcRxRectangle = FindRectangle((uint) eRect);
            if (cqxPcRxRectangle != null)
            {
                cqxPcRxRectangle.Clear(bForceClear);
            }
        }

        /// <summary>
        /// Clears each rectangle without forcing. Example: with m_nNumberOfRects 4 the loop looks
        /// up indices 1, 2, 3 and 4, and with 1 only index 0 is looked up. A count of 0 skips the
        /// single-rectangle branch and the loop runs no times, so nothing is cleared.
        /// </summary>
        public void ClearAllRectangles()
        {
            CqxPcRxRectangle cqxPcRxRectangle = null;
            cqxPcRxRectangle = null;

            // A single-rectangle layout is looked up at index 0, whereas the loop below starts at
            // index 1.
            if (m_nNumberOfRects == 1)
            {
                cqxPcRxRectangle = FindRectangle(0);
                if (cqxPcRxRectangle != null)
                {
                    cqxPcRxRectangle.Clear(false);
                }

                return;
            }

            for (uint i = 0; i < m_nNumberOfRects; ++i)
            {
                cqxPcRxRectangle = FindRectangle(i + 1);
                if (cqxPcRxRectangle != null)
                {
                    cqxPcRxRectangle.Clear(false);
                }
            }
        }

        /// <summary>
        /// Works out how long the text stays up and whether a background is drawn, then hands the
        /// request to the rectangle named by nRectIndex. Null info or an empty string returns
        /// without drawing anything.
        /// </summary>
        public unsafe void DisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo)
        {
            uint nDuration = 0;
            CqxPcRxRectangle cqxPcRxRectangle = null;
            bool bShowBackground = false;

            if (pMoreInfo == null)
            {
                return;
            }

            // A length of zero means no text was supplied.
            if (Module1.strlen(pMoreInfo->szText) == 0)
            {
                return;
            }

            // Most listed kinds copy nDuration; camera number does so only while quality display
            // is on. Kinds that are not listed leave nDuration at 0 at this point.
            switch (pMoreInfo->eDisplayedText)
            {
                case e_QS_DisplayedText.QS_TEXT_PLAYBACK_DATE_TIME:
                case e_QS_DisplayedText.QS_TEXT_PLAYBACK_DATE:
                case e_QS_DisplayedText.QS_TEXT_PLAYBACK_TIME:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_QUALITY_AND_BITRATE:
                case e_QS_DisplayedText.QS_TEXT_QUALITY:
                case e_QS_DisplayedText.QS_TEXT_BITRATE:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_CAMERA_NUMBER:
                    if (IsDisplayQuality())
                    {
                        nDuration = pMoreInfo->nDuration;
                    }
                    break;
                case e_QS_DisplayedText.QS_TEXT_CAMERA_TITLE:
                case e_QS_DisplayedText.QS_TEXT_CAMERA_NUMBER_AND_TITLE:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SINGLE_LINE:
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_MULTI_LINE:
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SCROLLING_TEXT_RIGHT_TO_LEFT:
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SCROLLING_TEXT_LEFT_TO_RIGHT:
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SCROLLING_TEXT_BOTTOM_TO_TOP:
                case e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SCROLLING_TEXT_TOP_TO_BOTTOM:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_MACRO:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_ALARM:
                    nDuration = pMoreInfo->nDuration;
                    break;
                case e_QS_DisplayedText.QS_TEXT_RX_RECTANGLE_NUMBER:
                    nDuration = pMoreInfo->nDuration;
                    break;
            }

            // Any nonzero requested duration overrides the switch result and turns the background
            // on. Example: camera number with quality display off and nDuration 5 leaves 0 after
            // the switch, and this step then sets 5 with a background. A requested nDuration of 0
            // always ends as 0 with no background.
            if (0 != pMoreInfo->nDuration)
            {
                nDuration = pMoreInfo->nDuration;
                bShowBackground = true;
            }
            
            // An index with no matching rectangle drops the request.
            cqxPcRxRectangle = FindRectangle(pMoreInfo->nRectIndex);
            if (cqxPcRxRectangle != null)
            {
                cqxPcRxRectangle.DisplayText(pMoreInfo, nDuration, bShowBackground);
            }
        }

        public uint GetNumberOfRects()
        {
            return m_nNumberOfRects;
        }

        /// <summary>
        /// Only stores the count, which changes the index scheme used by ClearAllRectangles; the
        /// rectangle list itself is not touched.
        /// </summary>
        public void SetNumberOfRects(uint nNumberOfRects)
        {
            m_nNumberOfRects = nNumberOfRects;
        }

        public unsafe WindowHandle* GetHwnd()
        {
            return m_hWnd;
        }

        public uint GetDeviceID()
        {
            return m_nDeviceID;
        }

        /// <summary>
        /// Fills the address that identifies this monitor: its device ID, the monitor device type,
        /// the recorder's site ID and no network address. Returns false, and writes nothing, only
        /// when pDevAddr is null.
        /// </summary>
        public unsafe bool GetMonitorAddress(s_QS_DeviceAddress* pDevAddr)
        {
            if (pDevAddr == null)
            {
                return false;
            }

            pDevAddr->nDeviceID = (int)m_nDeviceID;
            pDevAddr->eDeviceTypeID = e_QS_DeviceType.QS_DEVICE_MONITOR;
            // The recorder writes the site ID directly into the caller's structure.
            m_pRecorder->GetRecorderID(&pDevAddr->SiteID);
            pDevAddr->eNetworkAddressType = e_QS_NetworkAddressType.QS_NET_ADDR_NONE;

            return true;
        }

        /// <summary>
        /// Stores display settings for one text category, chosen by eOnWhichText. Before it keeps
        /// the pointer that GetMem returns for pMoreInfo, it releases the category's previous block
        /// with FreeMem, so at most one block per category is held. Allocation and release both use
        /// the QS_MG_MOSw group. pMoreInfo must not be null because it is read before any check,
        /// and categories that are not listed are ignored.
        /// </summary>
        public unsafe void SetTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo)
        {
            switch (pMoreInfo->eOnWhichText)
            {
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_FREE_TEXT_GENERAL:
                    if (m_pMoreInfoDisplayTextSettingsForFreeText != null)
                    {
                        // The field is cleared straight after the release so it does not hold a
                        // freed pointer at any point.
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForFreeText);
                        m_pMoreInfoDisplayTextSettingsForFreeText = null;
                    }
                     
                    m_pMoreInfoDisplayTextSettingsForFreeText = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);
                    break;
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_PLAYBACK:
                    if (m_pMoreInfoDisplayTextSettingsForPlayback != null)
                    {
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForPlayback);
                        m_pMoreInfoDisplayTextSettingsForPlayback = null;
                    }

                    m_pMoreInfoDisplayTextSettingsForPlayback = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);

                    break;
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_QUALITY:
                    if (m_pMoreInfoDisplayTextSettingsForQuality != null)
                    {
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForQuality);
                        m_pMoreInfoDisplayTextSettingsForQuality = null;
                    }
                    
                    m_pMoreInfoDisplayTextSettingsForQuality = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);

                    break;
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_MACRO:
                    if (m_pMoreInfoDisplayTextSettingsForMacro != null)
                    {
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForMacro);
                        m_pMoreInfoDisplayTextSettingsForMacro = null;
                    }
                    
                    m_pMoreInfoDisplayTextSettingsForMacro = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);
                    break;
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_ALARM:
                    if (m_pMoreInfoDisplayTextSettingsForAlarm != null)
                    {
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForAlarm);
                        m_pMoreInfoDisplayTextSettingsForAlarm = null;
                    }

                    m_pMoreInfoDisplayTextSettingsForAlarm = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);

                    break;
                case e_QS_SendTextIn.QS_SEND_TEXT_IN_CAMERA_DETAILS:
                    if (m_pMoreInfoDisplayTextSettingsForCameraDetails != null)
                    {
                        m_pRecorder->FreeMem(QS_MEM_GROUP.QS_MG_MOSw, m_pMoreInfoDisplayTextSettingsForCameraDetails);
                        m_pMoreInfoDisplayTextSettingsForCameraDetails = null;
                    }

                    m_pMoreInfoDisplayTextSettingsForCameraDetails = (s_QS_MoreInfoDisplayTextSettings*)m_pRecorder->GetMem(QS_MEM_GROUP.QS_MG_MOSw, pMoreInfo);
                    break;
            }
        }

        /// <summary>
        /// Returns the quality category's nDuration as uint, or 0 when no quality settings have
        /// been received.
        /// </summary>
        public unsafe uint GetDisplayQualityDuration()
        {
            if (m_pMoreInfoDisplayTextSettingsForQuality != null)
            {
                return (uint)m_pMoreInfoDisplayTextSettingsForQuality->nDuration;
            }

            return 0;
        }

        /// <summary>
        /// True only when quality settings exist and their nOnOrOff is nonzero.
        /// DisplayTextOnRxRectangle uses this result to decide whether a camera-number request
        /// keeps its duration.
        /// </summary>
        public unsafe bool IsDisplayQuality()
        {
            if (m_pMoreInfoDisplayTextSettingsForQuality != null && 0 != m_pMoreInfoDisplayTextSettingsForQuality->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Follows the same rule as IsDisplayQuality, applied to the playback settings; the four
        /// queries below apply it to their own categories.
        /// </summary>
        public unsafe bool IsDisplayPlaybackTime()
        {
            if (m_pMoreInfoDisplayTextSettingsForPlayback != null && 0 != m_pMoreInfoDisplayTextSettingsForPlayback->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        public unsafe bool IsDisplayCameraDetails()
        {
            if (m_pMoreInfoDisplayTextSettingsForCameraDetails != null && 0 != m_pMoreInfoDisplayTextSettingsForCameraDetails->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        public unsafe bool IsDisplayFreeText()
        {
            if (m_pMoreInfoDisplayTextSettingsForFreeText != null && 0 != m_pMoreInfoDisplayTextSettingsForFreeText->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        public unsafe bool IsDisplayMacroText()
        {
            if (m_pMoreInfoDisplayTextSettingsForMacro != null && 0 != m_pMoreInfoDisplayTextSettingsForMacro->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        public unsafe bool IsDisplayAlarmText()
        {
            if (m_pMoreInfoDisplayTextSettingsForAlarm != null && 0 != m_pMoreInfoDisplayTextSettingsForAlarm->nOnOrOff)
            {
                return true;
            }

            return false;
        }

        private void OnRectangleActivated(CqxPcRxRectangle PcRxRectangle, e_CQ_RESULT eResult)
        {
        }

        private void OnRectangleDeactivated(CqxPcRxRectangle PcRxRectangle, e_CQ_RESULT eResult)
        {
        }

        /// <summary>
        /// Wakes every 500 ms and redraws only when more than 1000 ms have passed since the last
        /// draw, so draws fall about 1000 to 1500 ms apart. Example: after a draw at tick 10,000,
        /// the checks at 10,500 and 11,000 give 500 and 1000, neither of them above 1000. The check
        /// at 11,500 then draws.
        /// </summary>
        private void DrawLogoThread()
        {
            uint nRefreshTime = Module1.GetTickCount();

            while (!m_bTerminate)
            {
                // Both ticks are uint, so the difference is taken modulo 2^32 and still gives the
                // small elapsed value when the counter wraps past zero.
                if (Module1.GetTickCount() - nRefreshTime > 1000)
                {
                    DrawLogo();
                    // The tick is read after DrawLogo returns, so a slow draw pushes the next draw
                    // later rather than queuing catch-up draws.
                    nRefreshTime = Module1.GetTickCount();
                }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Cleanup runs only on the managed disposal path; with disposing false nothing is released
        /// here.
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
