/*
 * Implements a WinForms layout control that shows monitor controls on an inner panel, keeps one
 * monitor selected, and routes stream operations such as live and playback switches, mode changes
 * and masking through a command service and a requests manager. Reply handlers receive plain
 * objects and either wrap them in a CqsVMCAsyncResult for the matching completion overload, or
 * post them with BeginInvoke so monitor state and public events are touched on the UI thread.
 * Search helpers walk the monitors list in order to find a monitor by device address, free rects
 * for new streams (switching single-mode monitors to 2x2 when allowed) or streams of a given kind.
 * When the panel is larger than the control it can be dragged, wheeled or scrolled by arrow
 * controls whose timers move it in fixed steps, clamped so no gap opens at the edges. Painting
 * draws a two-pixel grid and, when the selected stream matches the video-rectangle state, a filled
 * path joining the selected monitor to the video window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using ApiWinFormsBase;
using System.IO;
using WinFormEx;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using System.Drawing.Drawing2D;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// VirtualMatrixLayout class is aimed to service main layout of VirtualMatrix app.
	/// </summary>
	public partial class VirtualMatrixLayout : LayoutBase
	{
        //---- Private Data Members
        private const int CwmMsgToMyParent = 5016;
        private IContainer components;
        private unsafe CqRecorder* m_pRecorder;
        private unsafe s_DebugEntity* m_pDebugEntity;
        /// <summary>
        /// Backing field of SelectedMonitor; assigning through the property deselects the old
        /// monitor and selects the new one, which a direct write would skip.
        /// </summary>
        private VirtualMatrixMonitor m_pSelectedMonitor;
        private Rectangle m_totalLayoutRect;
        private CwsSettings m_hSettingsService;
        private CwsVirtualMatrix m_hCommandService;
        private CwsDebug m_hDebugService;
        private CqwRequestsManager m_pRequestsManager;
        /// <summary>
        /// Unmanaged array of permitted actions, read by IsActionAllowed together with
        /// m_nActionsCount; while it is null every action is reported as not allowed.
        /// </summary>
        private unsafe s_QS_Action* m_pActionList;
        /// <summary>
        /// Number of entries IsActionAllowed reads from m_pActionList; it must not exceed the
        /// array's real length because the scan uses raw pointer arithmetic.
        /// </summary>
        private uint m_nActionsCount;
        /// <summary>
        /// Replaced by SetRecordingSite only when a non-null site is given, so once set it keeps
        /// its last non-null value.
        /// </summary>
        private MQS_SiteAddressBuffer m_pRecordingSite;
        private AsyncCallback m_StopStreamCallback;
        private AsyncCallback m_StopRecordCallback;
        private AsyncCallback m_StopAllCallback;
        private AsyncCallback m_StartRecordCallback;
        private AsyncCallback m_ChangeModeCallback;
        private AsyncCallback m_SwitchCallback;
        private AsyncCallback m_PlaybackSwitchCallback;
        private AsyncCallback m_QuickPlaybackSwitchCallback;
        private AsyncCallback m_PlaybackGroupSwitchCallback;
        private AsyncCallback m_LiveParamsChangedCallback;
        private Icon m_pNormalIcon;
        /// <summary>
        /// Cursor MatchPanelCursor puts on the panel when the panel is larger than the control,
        /// signalling that it can be dragged.
        /// </summary>
        private Cursor m_pNormalCursor;
        private Icon m_pDragIcon;
        /// <summary>
        /// Cursor shown on the panel while it is being dragged; OnPanelMouseDown and
        /// OnPanelMouseMove set it.
        /// </summary>
        private Cursor m_pDragCursor;
        /// <summary>
        /// Backing field of DisplayArrows; the property calls ShowArrows or HideArrows only when
        /// the value actually changes.
        /// </summary>
        private bool m_bDisplayArrows;
        /// <summary>
        /// Backing field of IsInPlaybackMode; each assignment through the property also tells every
        /// monitor which device kind to wait for.
        /// </summary>
        private bool m_bIsInPlaybackMode;
        private bool m_bIsInitialized;
        private bool m_bRestoreOnInitialzeReply;
        /// <summary>
        /// Set false at the start of every panel paint and true only when the highlight path was
        /// filled, so SetVideoRectangleLocation can repaint once more to erase a highlight that
        /// should no longer show.
        /// </summary>
        private bool m_bDrawedVideoRectPath;
        /// <summary>
        /// True from a mouse-down on an oversized panel until mouse-up or the pointer leaves the
        /// control; while set, drag moves the panel and the highlight path is not painted.
        /// </summary>
        private bool m_bDragged;
        /// <summary>
        /// Last pointer position in this control's client coordinates; drag deltas are measured
        /// against it rather than against panel coordinates, which shift as the panel moves.
        /// </summary>
        private Point m_currMousePos;
        private Color m_LayoutBackColor;
        private SolidBrush m_pLayoutBackColorBrush;
        private Color m_GradientEdgeColor;
        private Color m_GridColor;
        private Color m_VideoHighlightColor;
        private SolidBrush m_pVideoHighlightBrush;
        private Color m_VideoHighlightShadowColor;
        private SolidBrush m_pVideoHighlightShadowBrush;
        /// <summary>
        /// Read by IsNeedToDrawVideoRectPath without a null check; the VideoRectStatus setter
        /// ignores null, so once assigned it stays non-null.
        /// </summary>
        private VideoRectangleState m_pVideoRectState;
        /// <summary>
        /// Inner panel holding the monitor controls; scrolling is done by changing its Location
        /// inside this control, so a negative X or Y means part of it is off the left or top edge.
        /// </summary>
        private UserControl m_pMonitorsPanel;
        /// <summary>
        /// Each arrow has its own timer; pressing an arrow starts its timer and each tick shifts
        /// the panel by one step.
        /// </summary>
        private LayoutArrow m_pLeftArrow;
        private System.Windows.Forms.Timer m_pLeftArrowTimer;
        private LayoutArrow m_pRightArrow;
        private System.Windows.Forms.Timer m_pRightArrowTimer;
        private LayoutArrow m_pDownArrow;
        private System.Windows.Forms.Timer m_pDownArrowTimer;
        private LayoutArrow m_pUpArrow;
        private System.Windows.Forms.Timer m_pUpArrowTimer;
        private uint m_nChangeParamsRequestsSent;
        private uint m_nChangeParamsRepliesGotten;
        private uint m_nAssignLiveDeviceRequestsSent;
        private uint m_nAssignLiveDeviceRepliesGotten;
        /// <summary>
        /// Pixels the panel moves per horizontal arrow tick; OnArrowTimerTick also uses it as the
        /// window within which the panel snaps flush to the right edge.
        /// </summary>
        private int m_nWidthArrowMove;
        /// <summary>
        /// Vertical counterpart of m_nWidthArrowMove, also used by the mouse wheel, which simulates
        /// arrow ticks.
        /// </summary>
        private int m_nHeightArrowMove;
        /// <summary>
        /// Video window bounds in this control's client coordinates, converted from screen
        /// coordinates by SetVideoRectangleLocation.
        /// </summary>
        private Rectangle m_VideoRectangle;
        private OperationType m_eCurrentOperation;
        private Cursor m_pCameraDragCursor;
        private unsafe void* m_pLockObject;
        private unsafe void* m_pMonitorsListLock;
        /// <summary>
        /// These delegates are the targets given to BeginInvoke to move work onto the UI thread;
        /// NotifyOperationCompleted posts nothing while its delegate is null.
        /// </summary>
        private CallbackSwitchToPostSelect m_pCallbackSwitchToPostSelect;
        private CallbackSwitchToPostOperationCompleted m_pCallbackSwitchToPostOperationCompleted;
        private CallbackSwitchToDisplayMsgBox m_pCallbackSwitchToDisplayMsgBox;
        /// <summary>
        /// Pen used for every grid line in OnPanelPaint.
        /// </summary>
        private Pen m_pGridPen;
		//---- Events
        public event MonitorSelectedEventHandler MonitorSelected;
        public event MonitorUpdatedEventHandler MonitorUpdated;
        public event PlaybackDroppedEventHandler PlaybackDropped;
        public event PlaybackHandleChangedEventHandler PlaybackHandleChanged;
        public event EdgePlaybackEventHandler EdgePlaybackRequest;
        public event ShowAlarmDlgEventHandler ShowAlarmDlgRequest;
        public event QueryForDevicePlaybackSiteEventHandler QueryForDevicePlaybackSite;
        public event OperationCompletedEventHandler OperationCompleted;
        public event LiveDeviceDroppedOnMonitorEventHandler LiveDeviceDroppedOnMonitor;
        public event AlarmDisplayedOnMonitorEventHandler AlarmDisplayedOnMonitor;
        public event MonitorMaskingStateChangedEventHandler MonitorMaskingStateChanged;

        #region Private Data Types
		//---- Private Data Types
        [Serializable]
        public class MonitorLiveStream
        {
            /// <summary>
            /// Device address of the camera shown in the rect, with the rect stored as a plain int
            /// and the requested stream quality.
            /// </summary>
            public MQS_DeviceAddressBuffer CameraAddress;
            public int Rect;
            public uint Quality;
        }
        /// <summary>
        /// Saved state of one monitor: its address, mode as an int, and the live streams to put
        /// back; OnChangeModeCompletedForLoadLastState reads it from index 3 of a four-item user
        /// object array after the mode change completes.
        /// </summary>
        [Serializable]
        public class MonitorState
        {
            public MQS_DeviceAddressBuffer DeviceAddress;
            public int Mode;
            public List<MonitorLiveStream> LiveStream;
        }
        /// <summary>
        /// Restore data for one monitor, passed at index 3 of a five-item user object array and
        /// handed to RestoreMonitorStateLiveStreams after the mode change completes.
        /// </summary>
        public class MonitorRestoreInfo
        {
            public MQS_DeviceAddressBuffer DeviceAddress;
            public int Mode;
            public uint nLastRestoreCountWhenOnline;
            /// <summary>
            /// SortedDictionary keeps the live streams ordered by their int key, so iterating it
            /// visits rects in ascending key order.
            /// </summary>
            public SortedDictionary<int, MonitorLiveStream> LiveStream;
            public MonitorRestoreInfo()
            {
                // Created here, so LiveStream is never null on a freshly constructed instance.
                LiveStream = new SortedDictionary<int, MonitorLiveStream>();
            }
        }
		/// <summary>
		/// Kind of request in progress or just completed; Ready is 0 and the rest follow in
		/// declaration order. It is reported through CurrentOperation and as the first argument of
		/// OperationCompleted.
		/// </summary>
		public enum OperationType
		{
			Ready = 0,
			Initializing,
			LiveSwitch,
			PlaybackSwitch,
			QuickPlaybackSwitch,
			PlaybackGroupSwitch,
			LiveGroupSwitch,
			StartRecord,
			StopRecord,
			StopStream,
			StopAllStreams,
			ChangeMode,
			ChangeParams,
			DisplayFreeText,
			ClearText
		}
		/// <summary>
		/// Extra data carried by OperationCompleted; the free-text and clear-text completions pass
		/// null instead of an instance, so handlers must accept null.
		/// </summary>
		public class MoreInfoOperationCompleted
		{
			public MQS_RESULT eOperationResult;
			public VirtualMatrixMonitor pMonitor;
			public MQS_MonitorRect eRect;
			public VirtualMatrixMonitor.MonitorStream pStream;
			public VirtualMatrixMonitor.MonitorStream pMicrophone;
		}
		/// <summary>
		/// Describes the external video window; IsNeedToDrawVideoRectPath needs it visible, with
		/// live or playback active, and matching the selected stream by device address for live or
		/// by nPlaybackHandle against nStreamContext otherwise.
		/// </summary>
		public class VideoRectangleState
		{
			public bool bIsVideoRectVisible;
			public bool bIsLiveVideoActive;
			public MQS_DeviceAddressBuffer pLiveVideoDeviceAddress;
			public bool bIsPlaybackActive;
			public uint nPlaybackHandle;
		}
        #endregion Private Data Types

        #region Public Functions

        /// <summary>
		/// Sets the monitor mode for the selected monitor.
		/// </summary>
		/// <param name="eMode">Requested mode.</param>
		/// <param name="bIsRequestFromControl">false - when we run this function from double click we need to put this field on false.</param>
		/// <returns>true - if enough streams.</returns>
        public bool SetMode(MQS_MonitorMode eMode, [MarshalAs(UnmanagedType.U1)] bool bCSynchronizedCall, [MarshalAs(UnmanagedType.U1)] bool bIsRequestFromControl)
        {
          // Forwards to the six-argument overload on the selected monitor and the whole monitor
          // area; SelectedMonitor is passed as is, even when null.
          return SetMode(SelectedMonitor, eMode, bCSynchronizedCall, bIsRequestFromControl, false, MQS_MonitorRect.MONITORRECT_ALL);
        }
        public bool SetMode(MQS_MonitorMode eMode)
		{
          // Same as the three-argument overload with both flags false, the form used when the call
          // does not come from a control.
          return SetMode(SelectedMonitor, eMode, false, false, false, MQS_MonitorRect.MONITORRECT_ALL);
        } // public bool SetMode(MQS_MonitorMode eMode)

        /// <summary>
		/// Stops live/recorded stream in the selected monitor and the selected rect.
		/// </summary>
		/// <returns>true - if watching live stream.</returns>
		public bool StopSelectedRectangleStream()
		{
			bool bResult;
            if (SelectedMonitor != null)
			{
				// Records the rect being stopped in SelectedRectangleForMenu before StopStream
				// runs, so that property holds the same rect the stop targets.
				SelectedMonitor.SelectedRectangleForMenu = SelectedMonitor.SelectedRectangle;
				bResult = StopStream(SelectedMonitor, SelectedMonitor.SelectedRectangle);
			}
            else
            {
                // With no monitor selected nothing is stopped and false is returned.
                bResult = false;
            }
			return bResult;
		} // public bool StopSelectedRectangleStream()

        //---- Events Raisers
        protected void raise_MonitorSelected(IntPtr value0, VirtualMatrixMonitor value1)
        {
            // Copying the event to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null reference; every
            // raise_ method below uses the same pattern.
            MonitorSelectedEventHandler handler = null;
            handler = MonitorSelected;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_MonitorSelected(IntPtr value0, VirtualMatrixMonitor value1)
        protected void raise_MonitorUpdated(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorStream[] value1, VirtualMatrixMonitor.MonitorStream[] value2, IntPtr value3)
        {
            MonitorUpdatedEventHandler handler = null;
            handler = MonitorUpdated;
            if (handler != null)
            {
                handler(value0, value1, value2, value3);
            }
        } // protected void raise_MonitorUpdated(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorStream[] value1, VirtualMatrixMonitor.MonitorStream[] value2, IntPtr value3)
        protected void raise_PlaybackDropped(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorPlaybackRequest value1)
        {
            PlaybackDroppedEventHandler handler = null;
            handler = PlaybackDropped;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_PlaybackDropped(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorPlaybackRequest value1)
        protected void raise_PlaybackHandleChanged(IntPtr value0, VirtualMatrixMonitor.MonitorStream value1)
        {
            PlaybackHandleChangedEventHandler handler = null;
            handler = PlaybackHandleChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_PlaybackHandleChanged(IntPtr value0, VirtualMatrixMonitor.MonitorStream value1)
        unsafe protected void raise_EdgePlaybackRequest(s_QS_DeviceAddress* value0, System.String value1)
        {
            EdgePlaybackEventHandler handler = null;
            handler = EdgePlaybackRequest;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // unsafe protected void raise_EdgePlaybackRequest(s_QS_DeviceAddress* value0, System.String value1)
        protected void raise_ShowAlarmDlgRequest(IntPtr value0, IntPtr value1)
        {
            ShowAlarmDlgEventHandler handler = null;
            handler = ShowAlarmDlgRequest;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_ShowAlarmDlgRequest(IntPtr value0, IntPtr value1)
        unsafe protected void raise_QueryForDevicePlaybackSite(s_QS_DeviceAddress* value0, s_QS_SiteAddress* value1)
        {
            QueryForDevicePlaybackSiteEventHandler handler = null;
            handler = QueryForDevicePlaybackSite;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // unsafe protected void raise_QueryForDevicePlaybackSite(s_QS_DeviceAddress* value0, s_QS_SiteAddress* value1)
        protected void raise_OperationCompleted(VirtualMatrixLayout.OperationType value0, VirtualMatrixLayout.MoreInfoOperationCompleted value1)
        {
            OperationCompletedEventHandler handler = null;
            handler = OperationCompleted;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_OperationCompleted(VirtualMatrixLayout.OperationType value0, VirtualMatrixLayout.MoreInfoOperationCompleted value1)
        protected void raise_LiveDeviceDroppedOnMonitor(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorStream value1)
        {
            LiveDeviceDroppedOnMonitorEventHandler handler = null;
            handler = LiveDeviceDroppedOnMonitor;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_LiveDeviceDroppedOnMonitor(VirtualMatrixMonitor value0, VirtualMatrixMonitor.MonitorStream value1)
        protected void raise_AlarmDisplayedOnMonitor(VirtualMatrixMonitor value0, IntPtr value1)
        {
            AlarmDisplayedOnMonitorEventHandler handler = null;
            handler = AlarmDisplayedOnMonitor;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_AlarmDisplayedOnMonitor(VirtualMatrixMonitor value0, IntPtr value1)
        protected void raise_MonitorMaskingStateChanged(VirtualMatrixMonitor value0, MQS_MonitorRect value1)
        {
            MonitorMaskingStateChangedEventHandler handler = null;
            handler = MonitorMaskingStateChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        } // protected void raise_MonitorMaskingStateChanged(VirtualMatrixMonitor value0, MQS_MonitorRect value1)

		/// <summary>
		/// Assigns live device to the selected monitor/rect or to a specific monitor/rect.
		/// </summary>
		/// <param name="pStream">Stream to be played.</param>
		/// <param name="bUseInputRect">true - using eRect.</param>
		/// <param name="eRect">Given rect.</param>
		/// <returns>true - if requested stream is supported for selected rect.</returns>
        public bool AssignLiveDevice(VirtualMatrixMonitor.MonitorStream pStream, [MarshalAs(UnmanagedType.U1)] bool bUseInputRect, MQS_MonitorRect eRect)
		{
            bool bResult;
            if (SelectedMonitor != null)
			{
                // The monitor is always the selected one; the final false is passed to the
                // five-argument overload unchanged.
                bResult = AssignLiveDevice(pStream, SelectedMonitor, bUseInputRect, eRect, false);
			}
			else
			{
				bResult = false;
			}
			return bResult;
		} // public bool AssignLiveDevice(VirtualMatrixMonitor.MonitorStream pStream, bool bUseInputRect, MQS_MonitorRect eRect)
        public bool AssignLiveDevice(VirtualMatrixMonitor.MonitorStream pStream)
		{
			bool bResult;
            if (SelectedMonitor != null)
			{
				// Targets the selected monitor's selected rect by passing true for bUseInputRect
				// together with that rect.
				bResult = AssignLiveDevice(pStream, SelectedMonitor, true, SelectedMonitor.SelectedRectangle, false);
			}
			else
			{
				bResult = false;
			}
			return bResult;
		} // public bool AssignLiveDevice(VirtualMatrixMonitor.MonitorStream pStream)

		/// <summary>
		/// Assigns playback device to the selected monitor and the selected rect.
		/// </summary>
		/// <param name="pRequest">Requested playback info.</param>
		/// <param name="pStartTime">Can NOT be null!</param>
		/// <returns>true - if current mode is single and the selected rect is empty.</returns>
        unsafe public bool AssignPlaybackDevice(VirtualMatrixMonitor.MonitorPlaybackRequest pRequest, s_QS_Time* pStartTime)
		{
            // Both SelectedMonitor (possibly null) and pStartTime are passed on without checks;
            // the summary requires pStartTime to be non-null.
            bool bResult = AssignPlaybackDevice(SelectedMonitor, pRequest, pStartTime, false);
			return bResult;
		} // unsafe public bool AssignPlaybackDevice(VirtualMatrixMonitor.MonitorPlaybackRequest pRequest, s_QS_Time* pStartTime)

        public bool RequestSwitchLiveCamera(MQS_DeviceAddressBuffer cameraDeviceAddress, MQS_MonitorAndRectBuffer monitorAndRect, uint nQuality, uint nMode)
        {
            bool bResult;
            // OnReplySwitchLiveCamera has an empty body, so the reply is discarded and the return
            // value reflects only whether RequestSwitchLive returned MQS_OK when the request was
            // made.
            WaitCallback replyCallback = new WaitCallback(OnReplySwitchLiveCamera);
            MQS_RESULT eResult = m_pRequestsManager.RequestSwitchLive(cameraDeviceAddress, monitorAndRect, nQuality, nMode, replyCallback, null);
            bResult = (eResult == MQS_RESULT.MQS_OK);
            return bResult;
        } // public bool RequestSwitchLiveCamera(MQS_DeviceAddressBuffer cameraDeviceAddress, MQS_MonitorAndRectBuffer monitorAndRect, uint nQuality, uint nMode)

		public VirtualMatrixMonitor GetMonitorByDeviceAddress(MQS_DeviceAddressBuffer pDevAddrBuffer)
		{
            VirtualMatrixMonitor pMonitor = null;
			// A null address returns null without scanning the list.
			if (pDevAddrBuffer == null)
			{
                pMonitor = null;
			}
			else
			{
                foreach (VirtualMatrixMonitor monitorTemp in m_aMonitorsList)
				{
                    // Linear scan in list order; the first monitor whose address Equals the buffer
                    // wins, so duplicate addresses resolve to the earliest monitor.
                    if (monitorTemp.Data.devAddr.Equals(pDevAddrBuffer))
					{
                        pMonitor = monitorTemp;
						break;
					}
				}
			}
			return pMonitor;
		} // public VirtualMatrixMonitor GetMonitorByDeviceAddress(MQS_DeviceAddressBuffer pDevAddrBuffer)

        public void UpdateMonitor(MQS_DeviceAddressBuffer pDevAddrBuffer, CwsMonitorState monitorState)
        {
            object[] objects = null;
            VirtualMatrixMonitor pMonitor = null;
            objects = null;
            // Addresses that match no monitor are ignored silently.
            pMonitor = FindMonitor(pDevAddrBuffer);
            if (pMonitor == null)
            {
                return;
            }
            // The two items become the two arguments of FillMonitorSettingsFromMonitorState,
            // because BeginInvoke treats an object array as the argument list. The call returns at
            // once and the update runs later on the UI thread; BeginInvoke needs the control's
            // window handle to exist.
            objects = new object[2];
            objects[0] = pMonitor;
            objects[1] = monitorState;
            BeginInvoke(new SwitchToUpdateMonitorState(FillMonitorSettingsFromMonitorState), objects);
        }

        public List<VirtualMatrixMonitor.MonitorStream> GetAllPtzStreams()
		{
            VirtualMatrixMonitor.MonitorStream pStream;
            int i;
			List<VirtualMatrixMonitor.MonitorStream> aStreamsList = null;
            VirtualMatrixMonitor.MonitorStream[] aStreams;
            bool bExists;
            VirtualMatrixMonitor.MonitorStream pStreamInList;
            VirtualMatrixMonitor.MonitorStream[] aStreamsOnMonitor = null;
            VirtualMatrixMonitor monitorTemp = null;
            aStreamsOnMonitor = null;
            aStreams = null;
            pStream = null;
            pStreamInList = null;
			// Collects PTZ streams from all monitors, keeping one entry per device address: first
			// by monitor order, then by rect index. For example, cam1 (PTZ) on two monitors and
			// cam2 (not PTZ) give a list holding just the first cam1 stream.
			aStreamsList = new List<VirtualMatrixMonitor.MonitorStream>();
            foreach (VirtualMatrixMonitor item in m_aMonitorsList)
			{
                monitorTemp = item;
                aStreamsOnMonitor = monitorTemp.GetCurrentStreams();
                aStreams = aStreamsOnMonitor;
                // The stream array can hold null entries for empty rects, which the null check
                // skips.
                for (i = 0; i < aStreams.Length; i += 1)
                {
                    pStream = aStreams[i];
                    if (pStream != null && pStream.bIsPtz)
					{
                        bExists = false;
                        // Duplicates are detected by comparing device addresses against every
                        // stream already kept, so the cost grows with the square of the number of
                        // PTZ streams.
                        foreach (VirtualMatrixMonitor.MonitorStream pStreamInListTemp in aStreamsList)
						{
                            pStreamInList = pStreamInListTemp;
                            if (pStreamInList.devAddr.Equals(pStream.devAddr))
							{
                                bExists = true;
								break;
							}
						}
						if (!bExists)
						{
							aStreamsList.Add(pStream);
						}
					}
				}
			}
            return (aStreamsList);
		} // public List<VirtualMatrixMonitor.MonitorStream> GetAllPtzStreams()

        /// <summary>
        /// Checks if any monitor/rect have manual live stream.
        /// </summary>
        /// <returns>true - if any rect in any monitor conatain manual live stream.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AreAnyManualLiveStream()
        {
            int nRectIndex;
            VirtualMatrixMonitor.MonitorStream pStream;
            VirtualMatrixMonitor.MonitorStream[] aStreams = null;
            VirtualMatrixMonitor pMonitor = null;
            VirtualMatrixMonitor.MonitorStream[] aStreamsOnMonitor = null;
            aStreamsOnMonitor = null;
            aStreams = null;
            pStream = null;
            // Stops at the first LIVEVIDEO stream in any rect of any monitor; playback and other
            // stream types never count, and an empty monitors list gives false.
            foreach (VirtualMatrixMonitor item in m_aMonitorsList)
            {
                pMonitor = item;
                aStreamsOnMonitor = pMonitor.GetCurrentStreams();
                aStreams = aStreamsOnMonitor;
                for (nRectIndex = 0; nRectIndex < aStreams.Length; nRectIndex += 1)
                {
                    pStream = aStreams[nRectIndex];
                    if (pStream != null && pStream.eStreamType == MQS_StreamType.LIVEVIDEO)
                    {
                        return (true);
                    }
                }
            }
            return (false);
        } // public bool AreAnyManualLiveStream()

        /// <summary>
        /// Checks if any monitor has localAccess flag on.
        /// </summary>
        /// <returns>true - if any monitor has localAccess flag turned on.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AreAnyLocalAccessMonitors()
		{
			VirtualMatrixMonitor pMonitor = null;
            // True as soon as one monitor has bLocalAccess set; an empty list gives false.
            foreach (VirtualMatrixMonitor item in m_aMonitorsList)
			{
                pMonitor = item;
                if (pMonitor.Data.bLocalAccess)
				{
                    return (true);
				}
			}
			return (false);
		} // public bool AreAnyLocalAccessMonitors()

		/// <summary>
		/// Starts to calculate number of frames per second.
		/// </summary>
		public void StartFps()
		{
			// Both FPS methods only forward to the debug service, so they do nothing useful until
			// m_hDebugService has been assigned.
			m_hDebugService.StartFPS();
		} // public void StartFps()

		/// <summary>
		/// Stops calculating number of frames per second.
		/// </summary>
		public void StopFps()
		{
			m_hDebugService.StopFPS();
		} // public void StopFps()

		/// <summary>
		/// Gets the given rect of a monitor as string.
		/// </summary>
		public string GetRectAsString(MQS_MonitorRect eRect)
		{
			string strReturnedValue;
			// Only the whole-monitor rect and the four quad rects have names; any other rect
			// value, such as a cell of a larger grid, is reported as "Reserved".
			switch (eRect)
			{
				case MQS_MonitorRect.MONITORRECT_ALL:
					strReturnedValue = "Single";
					break;
				case MQS_MonitorRect.MONITOR_RECT_1:
					strReturnedValue = "Top Left";
					break;
				case MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT:
					strReturnedValue = "Top Right";
					break;
				case MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_LEFT:
					strReturnedValue = "Bottom Left";
					break;
				case MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT:
					strReturnedValue = "Bottom Right";
					break;
				default:
					strReturnedValue = "Reserved";
					break;
			}
			return (strReturnedValue);
		} // public string GetRectAsString(MQS_MonitorRect eRect)

		/// <summary>
		/// Gets the stream in the selected monitor and selected rect.
		/// </summary>
		/// <returns>Stream or null.</returns>
		public VirtualMatrixMonitor.MonitorStream GetSelectedStream()
		{
			VirtualMatrixMonitor.MonitorStream pStream;
            // Returns null when no monitor is selected, otherwise whatever the selected monitor
            // reports for its selected rect, which may itself be null.
            if (SelectedMonitor == null)
			{
				pStream = null;
			}
			else
			{
				pStream = SelectedMonitor.GetCurrentSelectedStream();
			}
			return pStream;
		} // public VirtualMatrixMonitor.MonitorStream GetSelectedStream()

		/// <summary>
		/// Checks if given device can be played.
		/// </summary>
		/// <param name="devAddr">Device ID</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CheckIsCanDropToMonitor(MQS_DeviceAddressBuffer devAddr)
		{
            VirtualMatrixMonitor pMonitor = null;
            // An address that matches no monitor is allowed. A monitor without local access is
            // refused with a modeless message. A monitor running a macro is refused when streams
            // may not override it; otherwise the user is asked, and answering No refuses.
            pMonitor = FindMonitor(devAddr);
			bool bResult;
			if (pMonitor == null)
			{
				bResult = true;
			}
			else if (!pMonitor.Data.bLocalAccess)
			{
				VelverioMsgBox.ShowModeless(StringTable.LoadString("IDS_NO_ACCESS"), StringTable.LoadString("IDS_VELLATRO_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand, 15000, this);
				bResult = false;
			}
			else
			{
				bResult = true;
				if (IsMacroRunningOnMonitor(pMonitor))
				{
					if (!pMonitor.Data.bAllowStreamOverMacro)
					{
						VelverioMsgBox.ShowModeless(StringTable.LoadString("IDS_NO_OVERRIDE_MACRO"), StringTable.LoadString("IDS_VELLATRO_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, 10000, this);
						bResult = false;
					}
					else
					{
						// This confirmation is modal, so the method blocks until the user answers
						// Yes or No.
						DialogResult eResult = VelverioMsgBox.Show(StringTable.LoadFormattedString("IDS_CONFIRM_SWITCH_OVER_MACRO", pMonitor.Data.monitorName, pMonitor.Data.rxName), StringTable.LoadString("IDS_VELLATRO_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
						if (eResult == DialogResult.No)
						{
							bResult = false;
						}
					}
				}
			}
			return bResult;
		} // public bool CheckIsCanDropToMonitor(MQS_DeviceAddressBuffer devAddr)

		/// <summary>
		/// Finds monitor with the given device ID.
		/// </summary>
		public VirtualMatrixMonitor FindMonitor(MQS_DeviceAddressBuffer pDevAddr)
		{
            VirtualMatrixMonitor pMonitor = null;
			// Same lookup as GetMonitorByDeviceAddress: null input gives null, otherwise the first
			// monitor in list order whose address Equals pDevAddr.
			if (pDevAddr == null)
			{
				pMonitor = null;
			}
			else
			{
                foreach (VirtualMatrixMonitor monitorTemp in m_aMonitorsList)
				{
					if (monitorTemp.Data.devAddr.Equals(pDevAddr))
					{
                        pMonitor = monitorTemp;
						break;
					}
				}
			}
			return pMonitor;
		} // public VirtualMatrixMonitor FindMonitor(MQS_DeviceAddressBuffer pDevAddr)

		/// <summary>
		/// Finds playback stream that was sent to be played with the given device ID, site name and db time boundaries.
		/// </summary>
		/// <returns>Playback stream</returns>
		public VirtualMatrixMonitor.MonitorStream FindPlaybackStream(MQS_DeviceAddressBuffer pDevAddr, MQS_SiteAddressBuffer pAssistant, MQS_DBInformationBuffer pDbInfo)
		{
            VirtualMatrixMonitor.MonitorStream pStream, pReturnedStream;
            List<VirtualMatrixMonitor.MonitorStream> aRecordedStreams = null;
			pStream = null;
			// Each of the three inputs and its managed buffer must be non-null; if any is missing
			// the result is null without a search.
			if (pDevAddr == null || pDevAddr.pManagedBuffer == null || pAssistant == null || pAssistant.pManagedBuffer == null || pDbInfo == null || pDbInfo.pManagedBuffer == null)
			{
				pReturnedStream = null;
			}
			else
			{
				pReturnedStream = null;
				// Scans every switched stream and skips non-playback types, then streams whose
				// device or site address is missing or different; the first stream whose database
				// information also matches is returned, or null if none does.
				aRecordedStreams = GetAllSwitchedStreams();
                foreach (VirtualMatrixMonitor.MonitorStream itemTemp in aRecordedStreams)
                {
                    pStream = itemTemp;
                    if (pStream.eStreamType != MQS_StreamType.PLAYBACK && pStream.eStreamType != MQS_StreamType.MQS_ST_PLAYBACK_SETUP)
					{
						continue;
					}
					if (pStream.devAddr == null || pStream.devAddr.pManagedBuffer == null || !pStream.devAddr.Equals(pDevAddr))
					{
						continue;
					}
					if (pStream.pAssistant == null || pStream.pAssistant.pManagedBuffer == null || !pStream.pAssistant.Equals(pAssistant))
					{
						continue;
					}
					if (pStream.pDbInfo != null && pStream.pDbInfo.pManagedBuffer != null && pStream.pDbInfo.Equals(pDbInfo))
					{
						pReturnedStream = pStream;
						break;
					}
				}
			}
			return pReturnedStream;
		} // public VirtualMatrixMonitor.MonitorStream FindPlaybackStream(MQS_DeviceAddressBuffer pDevAddr, MQS_SiteAddressBuffer pAssistant, MQS_DBInformationBuffer pDbInfo)

		/// <summary>
		/// Finds empty rect to assign stream to.
		/// </summary>
		/// <param name="pMonitor">[out] Monitor with that rect.</param>
		/// <param name="eRect">[out] Empty/available rect.</param>
		/// <returns>true - if such monitor and rect were found.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool FindFreeMonitorAndRectForDisplay(ref VirtualMatrixMonitor pMonitor, ref MQS_MonitorRect eRect)
		{
            // Works in two passes. The first returns the first monitor, in list order, that has an
            // empty rect as it stands. Only if none does, the second asks each single-mode monitor
            // that allows auto quad switching to change to 2x2 and re-checks it. pMonitor and
            // eRect are left untouched when nothing is found.
            VirtualMatrixMonitor pMonitorTemp;
            bool bFound;
            MQS_DeviceAddressBuffer pDevAddr = null;
			MQS_RESULT eResult;
            VirtualMatrixMonitor pItr = null;
            pMonitorTemp = null;
			eResult = MQS_RESULT.MQS_NOTVALID;
			pDevAddr = null;
            bFound = false;
            bool bResult;
            MQS_MonitorRect eRectTemp = MQS_MonitorRect.MONITORRECT_ALL;
            foreach (VirtualMatrixMonitor item in m_aMonitorsList)
			{
                pMonitorTemp = item;
                if (FindEmptyRectForMonitor(pMonitorTemp, ref eRectTemp))
                {
                    pMonitor = pMonitorTemp;
                    eRect = eRectTemp;
                    bFound = true;
					break;
				}
			}
			if (bFound)
			{
				bResult = bFound;
			}
			else
			{
                foreach (VirtualMatrixMonitor item in m_aMonitorsList)
				{
                    pItr = item;
					if (!pItr.IsInSingleMode() || !pItr.Data.bAllowAutoQuadSwitch)
					{
						continue;
					}
					// Builds a new address buffer holding the monitor's managed buffer for the
					// ChangeMode request and the following UpdateMonitor call.
					pDevAddr = new MQS_DeviceAddressBuffer();
					pDevAddr.pManagedBuffer = pItr.Data.devAddr.pManagedBuffer;
					eResult = m_hCommandService.ChangeMode(pDevAddr, MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorRect.MONITORRECT_ALL);
					// MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED counts as success, as it does
					// in FindEmptyRectsForDisplay; any other failure moves on to the next monitor.
					if (eResult != MQS_RESULT.MQS_OK && eResult != MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED)
					{
						continue;
					}
					// The monitor is refreshed after the mode change so FindEmptyRectForMonitor
					// checks the quad rects instead of the whole-monitor rect.
					UpdateMonitor(pDevAddr);
                    if (!FindEmptyRectForMonitor(pItr, ref eRectTemp))
						continue;
					pMonitor = pItr;
                    eRect = eRectTemp;
                    bFound = true;
                    break;
                }
                bResult = bFound;
			}
			return bResult;
		} // public bool FindFreeMonitorAndRectForDisplay(ref VirtualMatrixMonitor pMonitor, ref MQS_MonitorRect eRect)

		/// <summary>
		/// Finds empty rects to assign streams to.
		/// </summary>
		/// <param name="nNumberOfNeededSpots"> How many free rects are needed.</param>
		/// <param name="pList">[out] Available monitors with rect.</param>
        public void FindEmptyRectsForDisplay(uint nNumberOfNeededSpots, ref List<MQS_MonitorAndRectBuffer> pList)
		{
            // pList is replaced by a new list, so anything the caller passed in is discarded.
            // Monitors are visited in list order until nNumberOfNeededSpots entries are found; the
            // result may be shorter when there are not enough free rects.
            VirtualMatrixMonitor pMonitor = null;
			MQS_RESULT eResult;
			MQS_MonitorAndRectBuffer pMonitorAndRect = null;
			bool bDone = false;
			pList = new List<MQS_MonitorAndRectBuffer>();
            foreach (VirtualMatrixMonitor item in m_aMonitorsList)
			{
                pMonitor = item;
				// A single-mode monitor that allows auto quad switching is switched to 2x2 only if
				// its whole area is occupied, then falls through to the per-rect scan below. One
				// that does not allow it contributes only its whole area, and only if that is
				// empty.
				if (pMonitor.IsInSingleMode())
				{
					if (pMonitor.Data.bAllowAutoQuadSwitch)
					{
						if (pMonitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null)
						{
							eResult = m_hCommandService.ChangeMode(pMonitor.Data.devAddr, MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorRect.MONITORRECT_ALL);
							// A failed mode change skips this monitor entirely, including its
							// per-rect scan.
							if (eResult != MQS_RESULT.MQS_OK && eResult != MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED)
							{
								continue;
							}
							UpdateMonitor(pMonitor.Data.devAddr);
						}
					}
					else
					{
						if (pMonitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) == null)
						{
							FillMonitorAndRectStructure(pMonitor, MQS_MonitorRect.MONITORRECT_ALL, ref pMonitorAndRect);
							pList.Add(pMonitorAndRect);
							// The count is checked only right after an Add, so
							// nNumberOfNeededSpots of 0 is never reached and every free rect is
							// collected.
							if (pList.Count == nNumberOfNeededSpots)
							{
								// This break leaves the monitor loop directly, because it is not
								// nested in the per-rect loop.
								break;
							}
						}
						continue;
					}
				}
				// Tries each rect value from MONITOR_RECT_1 up to 64 and adds every one for which
				// GetStreamAt returns null.
				for (int nRect = (int) MQS_MonitorRect.MONITOR_RECT_1; nRect < 65; nRect += 1)
				{
                    if (pMonitor.GetStreamAt((MQS_MonitorRect)nRect) == null)
					{
                        FillMonitorAndRectStructure(pMonitor, (MQS_MonitorRect)nRect, ref pMonitorAndRect);
						pList.Add(pMonitorAndRect);
						if (pList.Count == nNumberOfNeededSpots)
						{
							bDone = true;
							break;
						}
					}
				}
				// bDone carries the inner loop's break out of the monitor loop once enough rects
				// are collected.
				if (bDone)
				{
					break;
				}
			}
		} // public void FindEmptyRectsForDisplay(uint nNumberOfNeededSpots, ref List< MQS_MonitorAndRectBuffer > pList)

		/// <summary>
		/// Gets number of the monitors.
		/// </summary>
		/// <returns>The number of the monitors.</returns>
		public int GetMonitorsCount()
		{
			int nCount = m_aMonitorsList.Count;
			return (nCount);
		} // public int GetMonitorsCount()

		//---- Setters
		public void SetRecordingSite(MQS_SiteAddressBuffer pRecordingSite)
		{
			// A null site is ignored and the previous recording site is kept.
			if (pRecordingSite != null)
			{
				m_pRecordingSite = pRecordingSite;
			}
		} // public void SetRecordingSite(MQS_SiteAddressBuffer pRecordingSite)

		//---- Setters and Getters
		public bool IsInPlaybackMode
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bReturnValue = m_bIsInPlaybackMode;
                return (bReturnValue);
            }
            [param: MarshalAs(UnmanagedType.U1)]
			set
			{
				VirtualMatrixMonitor pMonitor = null;
                // There is no early return for an unchanged value, so setting the same mode again
                // still makes every monitor wait for that device kind again.
                m_bIsInPlaybackMode = value;
				if (m_bIsInPlaybackMode)
				{
                    foreach (VirtualMatrixMonitor item in m_aMonitorsList)
                    {
                        pMonitor = item;
                        pMonitor.WaitForPlaybackDevice();
					}
				}
				else
				{
					foreach (VirtualMatrixMonitor item in m_aMonitorsList)
                    {
                        pMonitor = item;
						pMonitor.WaitForLiveDevice();
					}
				}
			} // set
		} // public bool IsInPlaybackMode
		public VirtualMatrixMonitor SelectedMonitor
		{
			get
			{
                VirtualMatrixMonitor pSelectedMonitor = m_pSelectedMonitor;
				return (pSelectedMonitor);
			}
			set
			{
				// Re-selecting the current monitor does nothing, not even a repaint.
				if (m_pSelectedMonitor == value)
				{
					return;
				}
				if (m_pSelectedMonitor != null)
				{
					// The old monitor is deselected before the field changes, so at most one
					// monitor shows as selected.
					m_pSelectedMonitor.DeselectMonitor();
				}
                m_pSelectedMonitor = value;
				if (m_pSelectedMonitor != null)
				{
					m_pSelectedMonitor.SelectMonitor();
				}
				// Repaints the panel so the grid and highlight path follow the new selection.
				m_pMonitorsPanel.Invalidate();
			} // set
		} // public VirtualMatrixMonitor SelectedMonitor
		public VideoRectangleState VideoRectStatus
		{
			get
			{
                VideoRectangleState pVideoRectStatus = m_pVideoRectState;
                return (pVideoRectStatus);
			}
			set
			{
				// Null is ignored, keeping the previous state, which IsNeedToDrawVideoRectPath
				// reads without a null check.
				if (value == null)
				{
					return;
				}
				m_pVideoRectState = value;
				// Invalidate(false) repaints only the panel surface, where the highlight path is
				// drawn, not the monitor child controls.
				m_pMonitorsPanel.Invalidate(false);
			} // set
		} // public VideoRectangleState VideoRectStatus
		public OperationType CurrentOperation
		{
			get
			{
				OperationType eCurrentOperation = m_eCurrentOperation;
				return (eCurrentOperation);
			}
		} // public OperationType CurrentOperation
		public Cursor CameraCursor
		{
			get
			{
                Cursor pCameraDragCursor = m_pCameraDragCursor;
                return (pCameraDragCursor);
			}
			set
			{
                m_pCameraDragCursor = value;
            } // set
		} // public Cursor CameraCursor
		public bool DisplayArrows
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bReturnValue = m_bDisplayArrows;
                return (bReturnValue);
            }
            [param: MarshalAs(UnmanagedType.U1)]
			set
			{
                // Unchanged values return early, so ShowArrows or HideArrows runs only on a real
                // change.
                if (m_bDisplayArrows == value)
				{
					return;
				}
                m_bDisplayArrows = value;
                if (m_bDisplayArrows)
                {
                    ShowArrows();
                }
                else
                {
                    HideArrows();
                } // if (m_bDisplayArrows)
            } // set
		} // public bool DisplayArrows
		/// <summary>
		/// Sets stream coordinates.
		/// </summary>
		public void SetVideoRectangleLocation(int x, int y, int width, int height)
		{
			// The given coordinates are treated as screen coordinates and converted to this
			// control's client coordinates by RectangleToClient.
			Rectangle rectangleTemp = new Rectangle(x, y, width, height);
			m_VideoRectangle = RectangleToClient(rectangleTemp);
            // Repaints when the highlight should be drawn at the new location, or when it was
            // drawn on the last paint and must now be erased; otherwise the panel is left alone.
            if (IsNeedToDrawVideoRectPath())
            {
                m_pMonitorsPanel.Invalidate(false);
            }
            else if (m_bDrawedVideoRectPath)
            {
                m_pMonitorsPanel.Invalidate(false);
            }
        } // public void SetVideoRectangleLocation(int x, int y, int width, int height)

		/// <summary>
		/// Hides all visible arrows.
		/// </summary>
		public void HideArrows()
		{
            // The arrows are created lazily by InitializeArrows, so each one may still be null
            // here.
            if ((m_pLeftArrow != null) && (m_pLeftArrow.Visible))
			{
				m_pLeftArrow.Hide();
			}
            if ((m_pRightArrow != null) && (m_pRightArrow.Visible))
			{
				m_pRightArrow.Hide();
			}

            if ((m_pDownArrow != null) && (m_pDownArrow.Visible))
			{
				m_pDownArrow.Hide();
			}
            if ((m_pUpArrow != null) && (m_pUpArrow.Visible))
			{
				m_pUpArrow.Hide();
			}
		} // public void HideArrows()

		/// <summary>
		/// Displays all needed arrows.
		/// </summary>
		public void ShowArrows()
		{
			// Each arrow is shown only while the panel extends past its edge. For example, in a
			// control 800 wide, a panel 1200 wide at X = -100 shows the left arrow (-100 < 0) and
			// the right arrow (-100 + 1200 = 1100 > 800). Visible arrows are brought to the front
			// so the panel does not cover them.
			Point aLocation;
			Point location;
			Rectangle clientRectangle;
			Point DownArrowlocation;
            if (m_pLeftArrow != null)
			{
                // The left and up checks compare against ClientRectangle, while the right and down
                // checks below compare against the control's full Width and Height.
                if (m_pMonitorsPanel.Location.X < this.ClientRectangle.Left)
				{
                    if (!m_pLeftArrow.Visible)
					{
                        m_pLeftArrow.Show();
					}
				}
                else if (m_pLeftArrow.Visible)
				{
                    m_pLeftArrow.Hide();
				}
                if (m_pLeftArrow.Visible)
				{
                    m_pLeftArrow.BringToFront();
				}
			}
            if (m_pUpArrow != null)
			{
				location = m_pMonitorsPanel.Location;
				clientRectangle = this.ClientRectangle;
				if (location.Y < clientRectangle.Top)
				{
                    if (!m_pUpArrow.Visible)
					{
                        m_pUpArrow.Show();
					}
				}
                else if (m_pUpArrow.Visible)
				{
                    m_pUpArrow.Hide();
				}
                if (m_pUpArrow.Visible)
				{
                    m_pUpArrow.BringToFront();
				}
			}
            if (m_pRightArrow != null)
			{
				aLocation = m_pMonitorsPanel.Location;
                if (aLocation.X + m_pMonitorsPanel.Width > base.Width)
				{
                    if (!m_pRightArrow.Visible)
					{
                        m_pRightArrow.Show();
					}
				}
                else if (m_pRightArrow.Visible)
				{
                    m_pRightArrow.Hide();
				}
                if (m_pRightArrow.Visible)
				{
                    m_pRightArrow.BringToFront();
				}
			}
            if (m_pDownArrow != null)
			{
                DownArrowlocation = m_pMonitorsPanel.Location;
                if (DownArrowlocation.Y + m_pMonitorsPanel.Height > base.Height)
				{
                    if (!m_pDownArrow.Visible)
					{
                        m_pDownArrow.Show();
					}
				}
                else if (m_pDownArrow.Visible)
				{
                    m_pDownArrow.Hide();
				}
                if (m_pDownArrow.Visible)
				{
                    m_pDownArrow.BringToFront();
				}
			}
		} // public void ShowArrows()

		/// <summary>
		/// Gets the handle of the video icon.
		/// </summary>
		/// <returns>The handle of the video icon.</returns>
		unsafe public void* GetVideoIconHandle()
		{
			Icon pIcon = null;
            // Returns the native icon handle as a raw pointer, or null when the icon cannot be
            // loaded; the two methods below do the same for the macro and playback icons.
            pIcon = ImageResources.LoadIcon("Video");
			void* pReturnedValue;
			if (pIcon != null)
			{
                pReturnedValue = pIcon.Handle.ToPointer();
			}
			else
			{
                pReturnedValue = null;
			}
			return pReturnedValue;
		} // unsafe public void* GetVideoIconHandle()

		/// <summary>
		/// Gets the handle of the macro icon.
		/// </summary>
		/// <returns>The handle of the macro icon.</returns>
		unsafe public void* GetMacroIconhandle()
		{
			Icon pIcon = null;
            pIcon = ImageResources.LoadIcon("Macro");
			void* pReturnedValue;
			if (pIcon != null)
			{
                pReturnedValue = pIcon.Handle.ToPointer();
			}
			else
			{
                pReturnedValue = null;
			}
			return pReturnedValue;
		} // unsafe public void* GetMacroIconhandle()

		/// <summary>
		/// Gets the handle of the playback icon.
		/// </summary>
		/// <returns>The handle of the playback icon.</returns>
		unsafe public void* GetPlaybackIconHandle()
		{
			Icon pIcon = null;
            pIcon = ImageResources.LoadIcon("Playback");
			void* pReturnedValue;
			if (pIcon != null)
			{
                pReturnedValue = pIcon.Handle.ToPointer();
			}
			else
			{
                pReturnedValue = null;
			}
			return pReturnedValue;
		} // unsafe public void* GetPlaybackIconHandle()

		#endregion

		//---- Etc.

		protected override unsafe void WndProc(ref System.Windows.Forms.Message m)
		{
			// This message is not handled here but forwarded synchronously with SendMessage to the
			// native parent window, and the parent's reply, cast to int, becomes the result.
			// Without a parent the message is still consumed and base.WndProc is not called.
			if (m.Msg == CwmMsgToMyParent)
			{
				IntPtr hParent = Win32Util.GetParent(Handle);
				if (hParent.ToPointer() != null)
				{
					IntPtr lParam = m.LParam;
					IntPtr wParam = m.WParam;
					int nReturnValue = (int)Win32Util.SendMessage(hParent, CwmMsgToMyParent, wParam, lParam);
					IntPtr retValue = new IntPtr(nReturnValue);
					m.Result = retValue;
				}
				return;
			}
			base.WndProc(ref m);
		} // protected override unsafe void WndProc(ref System.Windows.Forms.Message m)
		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad raises Load, so OnControlLoad has already selected the first monitor
			// before the configured background color is applied to both this control and the
			// panel.
			base.OnLoad(e);
			BackColor = m_LayoutBackColor;
			Color layoutBackColor = BackColor;
			m_pMonitorsPanel.BackColor = layoutBackColor;
		} // protected override void OnLoad(EventArgs e) 

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		} // protected override void OnPaint(PaintEventArgs e)

		/// <summary>
		/// The wheel scrolls only vertically: each wheel event simulates five up or down arrow
		/// ticks. With m_nHeightArrowMove of 10, a turn away from the user moves the panel down by
		/// up to 50 pixels, stopping at its top edge.
		/// </summary>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			int i;
			Point eLocation = e.Location;
			Rectangle bounds = Bounds;
			if (!bounds.Contains(eLocation))
			{
				return;
			}
			if (e.Delta == 0)
			{
				return;
			}
			// If neither vertical arrow is visible the panel fits vertically and there is nothing
			// to scroll.
			if (!m_pUpArrow.Visible && !m_pDownArrow.Visible)
			{
				return;
			}
			if (e.Delta > 0)
			{
				for (i = 0; i < 5; i += 1)
				{
					// Visibility is re-checked on each pass because every simulated tick calls
					// ShowArrows, which hides the arrow once its edge is reached, so the remaining
					// passes do nothing.
					if (m_pUpArrow.Visible)
					{
						OnArrowTimerTick(m_pUpArrowTimer, null);
					}
				}
			}
			else
			{
				for (i = 0; i < 5; i += 1)
				{
					if (m_pDownArrow.Visible)
					{
						OnArrowTimerTick(m_pDownArrowTimer, null);
					}
				}
			}
			m_pMonitorsPanel.Invalidate();
		} // protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving the control ends any drag and stops every arrow timer, so the panel does not
			// keep scrolling after the pointer has gone.
			m_bDragged = false;
			if (m_pLeftArrowTimer != null && m_pLeftArrowTimer.Enabled)
			{
				m_pLeftArrowTimer.Stop();
			}
			if (m_pRightArrowTimer != null && m_pRightArrowTimer.Enabled)
			{
				m_pRightArrowTimer.Stop();
			}
			if (m_pUpArrowTimer != null && m_pUpArrowTimer.Enabled)
			{
				m_pUpArrowTimer.Stop();
			}
			if (m_pDownArrowTimer != null && m_pDownArrowTimer.Enabled)
			{
				m_pDownArrowTimer.Stop();
			}
			if (m_pMonitorsPanel != null)
			{
				m_pMonitorsPanel.Invalidate();
				MatchPanelCursor();
			}
		} // protected override void OnMouseLeave(EventArgs e)

		protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			// While the panel shows the camera drag cursor, the default drag-and-drop cursors are
			// turned off so the custom cursor stays visible.
			if (m_pMonitorsPanel.Cursor == m_pCameraDragCursor)
			{
				e.UseDefaultCursors = false;
			}
			base.OnGiveFeedback(e);
		} // protected override void OnGiveFeedback(GiveFeedbackEventArgs e)

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsNeedToDrawVideoRectPath()
		{
            // Draws the highlight only when a monitor is selected, its selected rect holds a
            // stream, the video window is visible with live or playback active, and the window
            // shows that same stream. The top-left and top-right corners of the video rect must
            // also lie inside this control.
            VirtualMatrixMonitor.MonitorStream pStream = null;
			if (SelectedMonitor == null)
			{
                return false;
			}
            pStream = SelectedMonitor.GetCurrentSelectedStream();
			if (pStream == null)
			{
                return false;
			}
			if (!m_pVideoRectState.bIsVideoRectVisible)
			{
                return false;
			}
			if (m_pVideoRectState.bIsLiveVideoActive == false && m_pVideoRectState.bIsPlaybackActive == false)
			{
                return false;
			}
			if (IsLiveStream(pStream))
			{
				// For a live stream the match is by device address, and a missing address means no
				// match; any other stream matches by comparing nPlaybackHandle with the stream's
				// nStreamContext.
				if (m_pVideoRectState.pLiveVideoDeviceAddress == null || m_pVideoRectState.pLiveVideoDeviceAddress.pManagedBuffer == null)
				{
					return (false);
				}
                if (pStream.devAddr.Equals(m_pVideoRectState.pLiveVideoDeviceAddress) == false)
				{
					return (false);
				}
			}
			else if (m_pVideoRectState.nPlaybackHandle != pStream.nStreamContext)
			{
                return false;
			}
			// Only the two top corners are tested, because the highlight path uses just the top
			// edge of the video rect.
			if (!ClientRectangle.Contains(m_VideoRectangle.Left, m_VideoRectangle.Top) || !ClientRectangle.Contains(m_VideoRectangle.Right, m_VideoRectangle.Top))
			{
                return false;
			}
			return true;
		} // private bool IsNeedToDrawVideoRectPath()

		[return: MarshalAs(UnmanagedType.U1)]
		private bool OnMonitorQueryActionAllowed(e_QS_ActionType eActionType)
		{
			bool bIsActionAllowed;
			bIsActionAllowed = IsActionAllowed(eActionType);
			return (bIsActionAllowed);
		} // private bool OnMonitorQueryActionAllowed(e_QS_ActionType eActionType)

		[return: MarshalAs(UnmanagedType.U1)]
		private bool PerformSwitch(VirtualMatrixMonitor monitor, VirtualMatrixMonitor.MonitorStream pStream, bool bIsRequestFromControl)
		{
			bool bResult = PerformSwitch(monitor, pStream, false, MQS_MonitorRect.MONITORRECT_ALL, bIsRequestFromControl);
			return bResult;
		} // private bool PerformSwitch(VirtualMatrixMonitor monitor, VirtualMatrixMonitor.MonitorStream pStream, bool bIsRequestFromControl)

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private bool IsActionAllowed(e_QS_ActionType eType)
		{
            uint actionIndex;
			// A null action list means no action is allowed.
			if (m_pActionList == null)
			{
				return (false);
			}
            for (actionIndex = 0; actionIndex < m_nActionsCount; actionIndex += 1)
			{
                // Both sides are compared as int, so an action type matches when the two enums
                // share a numeric value.
                if ((int) (m_pActionList + actionIndex)->eActionType == (int) eType)
				{
					return (true);
				}
			}
			return (false);
		} // unsafe private bool IsActionAllowed(e_QS_ActionType eType)

		private void OnSelectMonitorCallback(VirtualMatrixMonitor monitor, MQS_MonitorRect eRect)
		{
			// Selects the monitor and rect the monitor reported, passing false for the third
			// argument of SelectMonitorAndRect.
			SelectMonitorAndRect(monitor, eRect, false);
		} // private void OnSelectMonitorCallback(VirtualMatrixMonitor monitor, MQS_MonitorRect eRect)

		private void OnGetMonitorSettings(object @object)
		{
            object[] objects = null;
			CwsMonitorSettings[] pSettings = null;
			CqsDBMonitorsSettings pMessage = null;
            objects = null;
			pSettings = null;
            // A null message gives null settings; an object of another type would make this cast
            // throw.
            pMessage = (CqsDBMonitorsSettings)@object;
			if (pMessage == null)
			{
				pSettings = null;
			}
			else
			{
				pSettings = pMessage.aMonitorsSettings;
			}
            // The settings are wrapped in a one-element array because BeginInvoke treats an object
            // array as the argument list; passing the settings array directly would spread its
            // elements as separate arguments.
            objects = new object[1];
            objects[0] = pSettings;
            BeginInvoke(new WaitCallback(OnPostGetMonitorSettings), objects);
		} // private void OnGetMonitorSettings(Object @object)

		/// <summary>
		/// Selects appropriate rect for quick playback operation.
		/// </summary>
		/// <param name="eSourceRect">Current monitor rect.</param>
		/// <returns>Appropriate rect.</returns>
		private MQS_MonitorRect SelectRectForQuickPlayback(MQS_MonitorMode eMode, MQS_MonitorRect eSourceRect)
		{
			// Picks the neighbouring rect in the same row: a rect whose value is n gives n + 1, or
			// n - 1 when n is the last rect of its row in the given mode.
			int nTargetRect = (int) eSourceRect;
			if (IsLastRectInRow(eMode, eSourceRect))
			{
				nTargetRect -= 1;
			}
			else
			{
				nTargetRect += 1;
			}
			MQS_MonitorRect eTargetRect = (MQS_MonitorRect) nTargetRect;
			return (eTargetRect);
		} // private MQS_MonitorRect SelectRectForQuickPlayback(MQS_MonitorMode eMode, MQS_MonitorRect eSourceRect)

        private void OnStopStreamCompleted(object @object)
        {
            // Each of these wrappers stores the raw reply as AsyncState of a new CqsVMCAsyncResult
            // and calls the overload taking that result, so requests with object-style callbacks
            // share one completion handler with the AsyncCallback-based requests.
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnStopStreamCompleted(result);
        } // private void OnStopStreamCompleted(Object @object)

        private void OnStartRecordingCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnStartRecordingCompleted(result);
        } // private void OnStartRecordingCompleted(Object @object)

        private void OnStopRecordingCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnStopRecordingCompleted(result);
        } // private void OnStopRecordingCompleted(Object @object)
        
        private void OnStopAllCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnStopAllCompleted(result);
        } // private void OnStopAllCompleted(Object @object)

        private void OnChangeModeCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnChangeModeCompleted(result);
        } // private void OnChangeModeCompleted(Object @object)

        /// <summary>
        /// Aimed to process results from main loading layout.
        /// </summary>
        /// <param name="object"></param>
        private void OnChangeModeCompletedForLoadLastState(object @object)
        {
            object[] userObjects = null;
            CqsVMCAsyncResult pResult = null;
            MonitorState pMonitorState = null;
            CqsResult pChangeModeResult = null;
            userObjects = null;
            pMonitorState = null;
            pResult = new CqsVMCAsyncResult();
            pResult.AsyncState = @object;
            // Mode-change completion is handled first, so the saved streams are loaded into the
            // new layout.
            OnChangeModeCompleted(pResult);
            pChangeModeResult = (CqsResult)@object;
            // pUserObject must be an object array; a four-item array with a MonitorState at index
            // 3 triggers loading the saved streams, while other shapes just complete the mode
            // change.
            userObjects = (object[])pChangeModeResult.pUserObject;
            if (userObjects.Length == 4 && userObjects[3] != null)
            {
                pMonitorState = (MonitorState)userObjects[3];
                LoadLastStateMonitorStreams(pMonitorState);
            }
        } // private void OnChangeModeCompletedForLoadLastState(Object @object)

        /// <summary>
        /// Aimed to process results from main loading/refreshing layout.
        /// </summary>
        /// <param name="object">Main refreshing callback result</param>
        private void OnChangeModeCompletedForRestoreMonitorState(object @object)
        {
            object[] userObjects = null;
            CqsVMCAsyncResult pResult = null;
            MonitorRestoreInfo pRestoreInfo = null;
            VirtualMatrixMonitor pMonitor = null;
            CqsResult pChangeModeResult = null;
            userObjects = null;
            pRestoreInfo = null;
            pMonitor = null;
            pResult = new CqsVMCAsyncResult();
            pResult.AsyncState = @object;
            OnChangeModeCompleted(pResult);
            pChangeModeResult = (CqsResult)@object;
            // A five-item array carries the restore info at index 3 and the target monitor at
            // index 4. Live streams are restored only after the mode-change completion has been
            // handled: on the UI thread, after the monitor has taken the new mode.
            userObjects = (object[])pChangeModeResult.pUserObject;
            if (userObjects.Length == 5 && userObjects[3] != null && userObjects[4] != null)
            {
                pRestoreInfo = (MonitorRestoreInfo)userObjects[3];
                pMonitor = (VirtualMatrixMonitor)userObjects[4];
                BeginInvoke((MethodInvoker)delegate { RestoreMonitorStateLiveStreams(pRestoreInfo, pMonitor); });
            }
        } // private void OnChangeModeCompletedForRestoreMonitorState(Object @object)

        private void OnLiveSwitchCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnLiveSwitchCompleted(result);
        } // private void OnLiveSwitchCompleted(Object @object)

        private void OnPlaybackSwitchCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnPlaybackSwitchCompleted(result);
        } // private void OnPlaybackSwitchCompleted(Object @object)

        private void OnQuickPlaybackSwitchCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnQuickPlaybackSwitchCompleted(result);
        } // private void OnQuickPlaybackSwitchCompleted(Object @object)

        private void OnCameraLiveParamsChanged(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnCameraLiveParamsChanged(result);
        } // private void OnCameraLiveParamsChanged(Object @object)

        private void OnChangedParamsForLiveStream(object result)
        {
            CqsVMCAsyncResult message = null;
            message = new CqsVMCAsyncResult();
            message.AsyncState = result;
            OnChangedParamsForLiveStream(message);
        } // private void OnChangedParamsForLiveStream(Object result)
        
        private void OnPlaybackGroupSwitchCompleted(object @object)
        {
            CqsVMCAsyncResult result = null;
            result = new CqsVMCAsyncResult();
            result.AsyncState = @object;
            OnPlaybackGroupSwitchCompleted(result);
        } // private void OnPlaybackGroupSwitchCompleted(Object @object)
        
        /// <summary>
        /// Replies to these requests need no processing, so the empty bodies simply discard them.
        /// </summary>
        private void OnReplySwitchLiveCamera(object @object)
        {
        } // private void OnReplySwitchLiveCamera(Object @object)
        
        private void OnReplySwitchOfLiveGroupSwitchDoNothing(object @object)
        {
        } // private void OnReplySwitchOfLiveGroupSwitchDoNothing(Object @object)

        private void OnReplySwitchOfLiveGroupSwitch(object @object)
        {
        } // private void OnReplySwitchOfLiveGroupSwitch(Object @object)

        private void OnReplyChangeMaskingState(object @object)
        {
            object[] objects = null;
            // The reply is wrapped in a one-element array so BeginInvoke passes the whole reply as
            // the single argument of OnPostReplyChangeMaskingState on the UI thread.
            objects = new object[1];
            objects[0] = @object;
            BeginInvoke(new WaitCallback(OnPostReplyChangeMaskingState), objects);
        } // private void OnReplyChangeMaskingState(Object @object)

        private void OnPostReplyChangeMaskingState(object @object)
        {
            VirtualMatrixMonitor.MonitorStream pStream;
            VirtualMatrixMonitor pMonitor;
            object[] aParams;
            CqsResult pMessage;
            MQS_MonitorRect eRect;
            int nIsMaskedTemp;
            aParams = null;
            pMonitor = null;
            pStream = null;
            pMessage = (CqsResult)@object;
            // The request's user object is a two-item array: the monitor at index 0 and the rect
            // at index 1.
            aParams = (object[])pMessage.pUserObject;
            pMonitor = (VirtualMatrixMonitor)aParams[0];
            eRect = (MQS_MonitorRect)aParams[1];
            // If the rect no longer holds a stream the reply is ignored and no event is raised.
            pStream = pMonitor.GetStreamAt(eRect);
            if (pStream == null)
            {
                return;
            }
            // Inverts the stream's masking flag instead of reading a state from the reply: true
            // becomes false and false becomes true, then listeners are told which monitor and rect
            // changed.
            nIsMaskedTemp = (pStream.bIsMasked ? 0 : 1);
            pStream.bIsMasked = (nIsMaskedTemp != 0);
            raise_MonitorMaskingStateChanged(pMonitor, eRect);
        } // private void OnPostReplyChangeMaskingState(Object @object)

        private void OnDisplayFreeTextCompleted(object @object)
        {
            CqsVMCAsyncResult message;
            message = new CqsVMCAsyncResult();
            message.AsyncState = @object;
            // Completion is reported with a null MoreInfoOperationCompleted; the clear-text
            // handler below does the same for ClearText.
            NotifyOperationCompleted(OperationType.DisplayFreeText, null);
        } // private void OnDisplayFreeTextCompleted(Object @object)

        private void OnClearTextCompleted(object @object)
        {
            CqsVMCAsyncResult message;
            message = new CqsVMCAsyncResult();
            message.AsyncState = @object;
            NotifyOperationCompleted(OperationType.ClearText, null);
        } // private void OnClearTextCompleted(Object @object)

		/// <summary>
		/// Posts a message that displays the name of the VMC owning the given monitor.
		/// </summary>
		/// <param name="pMonitor">Monitor to look for the VMC.</param>
        private void OnMonitorDisplayOwnerInfoRequest(VirtualMatrixMonitor pMonitor)
		{
			string strText = null;
            string pstrCaption = null;
            strText = "";
            pstrCaption = "";
            // Nothing is shown when the monitor or its data is missing.
            if (pMonitor == null || pMonitor.Data == null)
			{
				return;
			}
            strText = string.Format("{0}: {1}", StringTable.LoadString("IDS_SITE_NAME"), pMonitor.Data.strOwnerVmcName);
            pstrCaption = StringTable.LoadString("IDS_VELLATRO_CAPTION");
            // Shows a top-most message with the site label and the monitor's owner name, owned by
            // this control.
            VelverioMsgBox.ShowTopMost(strText, pstrCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, 10000, this);
        } // private void OnMonitorDisplayOwnerInfoRequest(VirtualMatrixMonitor pMonitor)

        private void OnPostSelectMonitor(VirtualMatrixMonitor pMonitor)
        {
            // MonitorSelected's first argument carries no data, so a zero pointer is passed.
            IntPtr pNotUsed = new IntPtr(0);
            raise_MonitorSelected(pNotUsed, pMonitor);
        } // private void OnPostSelectMonitor(VirtualMatrixMonitor pMonitor)

		private void OnControlLoad(object sender, EventArgs e)
		{
			VirtualMatrixMonitor pMonitor = null;
			// With no monitors nothing is selected. The explicit SelectMonitor call also runs when
			// the first monitor was already selected, a case where the setter returns early.
			if (m_aMonitorsList.Count > 0)
			{
				pMonitor = m_aMonitorsList[0];
				SelectedMonitor = pMonitor;
				pMonitor.SelectMonitor();
			}
		} // private void OnControlLoad(object sender, EventArgs e)

		/// <summary>
		/// Finds empty rect to assign stream to.
		/// </summary>
		/// <param name="pMonitor">Monitor to search in.</param>
		/// <param name="eRect">[out] Empty/available rect.</param>
        /// <returns>true - if such monitor and rect were found.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool FindEmptyRectForMonitor(VirtualMatrixMonitor pMonitor, ref MQS_MonitorRect eRect)
		{
            // A single-mode monitor offers only its whole area. Any other monitor is checked at
            // the four quad rects in order (top left, top right, bottom left, bottom right), so a
            // larger grid whose first four are taken reports no free rect. eRect is written only
            // on success.
            bool bSucceeded = false;
			if (pMonitor.IsInSingleMode())
			{
				if (pMonitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) == null)
				{
					eRect = MQS_MonitorRect.MONITORRECT_ALL;
                    bSucceeded = true;
				}
			}
			else if (pMonitor.GetStreamAt(MQS_MonitorRect.MONITOR_RECT_1) == null)
			{
				eRect = MQS_MonitorRect.MONITOR_RECT_1;
                bSucceeded = true;
			}
			else if (pMonitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT) == null)
			{
				eRect = MQS_MonitorRect.MQS_MR_QUAD_TOP_RIGHT;
                bSucceeded = true;
			}
			else if (pMonitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_LEFT) == null)
			{
				eRect = MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_LEFT;
                bSucceeded = true;
			}
			else if (pMonitor.GetStreamAt(MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT) == null)
            {
				eRect = MQS_MonitorRect.MQS_MR_QUAD_BOTTOM_RIGHT;
                bSucceeded = true;
			}
			return bSucceeded;
		} // private bool FindEmptyRectForMonitor(VirtualMatrixMonitor pMonitor, ref MQS_MonitorRect eRect)

		private void InitializeArrows()
		{
            // Each arrow is created only once, as it stays null until then, so repeated calls do
            // not add duplicates. Positions use the client size at that moment: at 800x600, left
            // sits at (0, 294), right at (788, 294), up at (394, 0) and down at (394, 588).
            Point panelLocation;
            panelLocation = new Point();
			if (m_pLeftArrow == null)
			{
				m_pLeftArrow = new LayoutArrow(LayoutArrow.ArrowType.Left);
                m_pLeftArrow.Visible = false;
				m_pLeftArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(OnArrowMouseDown);
				m_pLeftArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(OnArrowMouseUp);
				m_pLeftArrow.LostFocus += new EventHandler(OnArrowLostFocus);
				panelLocation.X = 0;
				panelLocation.Y = this.ClientRectangle.Height / 2 - 6;
				m_pLeftArrow.Location = panelLocation;
				Controls.Add(m_pLeftArrow);
				m_pLeftArrowTimer = new System.Windows.Forms.Timer();
				m_pLeftArrowTimer.Tick += new EventHandler(OnArrowTimerTick);
				// A 3 ms interval is requested; a Windows Forms timer ticks through the message
				// loop, so real ticks come much less often.
				m_pLeftArrowTimer.Interval = 3; // 3 millisec
			}
			if (m_pRightArrow == null)
			{
				m_pRightArrow = new LayoutArrow(LayoutArrow.ArrowType.Right);
                m_pRightArrow.Visible = false;
                m_pRightArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(OnArrowMouseDown);
				m_pRightArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(OnArrowMouseUp);
                m_pRightArrow.LostFocus += new EventHandler(OnArrowLostFocus);
                panelLocation.X = this.ClientRectangle.Width - 12;
				panelLocation.Y = this.ClientRectangle.Height / 2 - 6;
                m_pRightArrow.Location = panelLocation;
                Controls.Add(m_pRightArrow);
                m_pRightArrowTimer = new System.Windows.Forms.Timer();
                m_pRightArrowTimer.Tick += new EventHandler(OnArrowTimerTick);
				m_pRightArrowTimer.Interval = 3; // 3 millisec
            }
            if (m_pUpArrow == null)
			{
				m_pUpArrow = new LayoutArrow(LayoutArrow.ArrowType.Up);
                m_pUpArrow.Visible = false;
                m_pUpArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(OnArrowMouseDown);
                m_pUpArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(OnArrowMouseUp);
                m_pUpArrow.LostFocus += new EventHandler(OnArrowLostFocus);
				panelLocation.X = this.ClientRectangle.Width / 2 - 6;
                panelLocation.Y = 0;
                m_pUpArrow.Location = panelLocation;
                Controls.Add(m_pUpArrow);
                m_pUpArrowTimer = new System.Windows.Forms.Timer();
                m_pUpArrowTimer.Tick += new EventHandler(OnArrowTimerTick);
				m_pUpArrowTimer.Interval = 3; // 3 millisec
            }
            if (m_pDownArrow == null)
			{
				m_pDownArrow = new LayoutArrow(LayoutArrow.ArrowType.Down);
                m_pDownArrow.Visible = false;
                m_pDownArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(OnArrowMouseDown);
                m_pDownArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(OnArrowMouseUp);
                m_pDownArrow.LostFocus += new EventHandler(OnArrowLostFocus);
				panelLocation.X = this.ClientRectangle.Width / 2 - 6;
				panelLocation.Y = this.ClientRectangle.Height - 12;
                m_pDownArrow.Location = panelLocation;
                Controls.Add(m_pDownArrow);
                m_pDownArrowTimer = new System.Windows.Forms.Timer();
                m_pDownArrowTimer.Tick += new EventHandler(OnArrowTimerTick);
				m_pDownArrowTimer.Interval = 3; // 3 millisec
			}
		} // private void InitializeArrows()

        private void OnArrowLostFocus(object sender, EventArgs e)
        {
            // Losing focus stops that arrow's timer, so a missed mouse-up cannot leave the panel
            // scrolling.
            if (sender == m_pLeftArrow && m_pLeftArrowTimer.Enabled)
            {
                m_pLeftArrowTimer.Stop();
            }
            if (sender == m_pRightArrow && m_pRightArrowTimer.Enabled)
            {
                m_pRightArrowTimer.Stop();
            }
            if (sender == m_pUpArrow && m_pUpArrowTimer.Enabled)
            {
                m_pUpArrowTimer.Stop();
            }
            if (sender == m_pDownArrow && m_pDownArrowTimer.Enabled)
            {
                m_pDownArrowTimer.Stop();
            }
        } // private void OnArrowLostFocus(object sender, EventArgs e)

        private void OnPostToNotifyCompleted(OperationType eType, MoreInfoOperationCompleted pMoreInfo)
		{
			// Raises OperationCompleted with the data it receives, running on whichever thread
			// invokes it.
			raise_OperationCompleted(eType, pMoreInfo);
		} // private void OnPostToNotifyCompleted(OperationType eType, MoreInfoOperationCompleted pMoreInfo)

		private void NotifyOperationCompleted(OperationType eType, MoreInfoOperationCompleted pMoreInfo)
		{
			object[] @object = null;
			// The notification is dropped when the post delegate is unset or the window handle
			// does not exist yet, since BeginInvoke needs a handle; otherwise handlers run later
			// on the UI thread.
			if (m_pCallbackSwitchToPostOperationCompleted != null && IsHandleCreated)
			{
				@object = new object[2];
				@object[0] = eType;
				@object[1] = pMoreInfo;
				BeginInvoke(m_pCallbackSwitchToPostOperationCompleted, @object);
			}
		} // private void NotifyOperationCompleted(OperationType eType, MoreInfoOperationCompleted pMoreInfo)

		private void OnPostToDisplayMsgBox(string strText, string strCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// Modal message box owned by this control; it returns only after the user closes it.
			VelverioMsgBox.Show(strText, strCaption, buttons, icon, this);
		} // private void OnPostToDisplayMsgBox(string strText, string strCaption, MessageBoxButtons buttons, MessageBoxIcon icon)

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
			int xPos;
            int yPos;
			int xStart;
			int yStart;
			int xGridSpacer;
			int yGridSpacer;
			Rectangle streamRectangle;
			Rectangle videoRectangle;
            GraphicsPath gPath = null;
            Graphics gPanel = null;
            // Grid lines are drawn in pairs one pixel apart, one cell apart. With
            // DisplayRectangle.X of 0 and a cell spacing of 100, vertical lines fall at x = 3 and
            // 4, then 105 and 106, then 207 and 208, until the display width.
            xPos = m_pMonitorsPanel.DisplayRectangle.Location.X + 3;
            xGridSpacer = 0;
            yGridSpacer = 0;
            yStart = 0;
            gPanel = e.Graphics;
            GetMatchingCellsSize(ref xGridSpacer, ref yGridSpacer);
            m_bDrawedVideoRectPath = false;
            if (m_bShowGrid)
            {
                while (xPos < m_pMonitorsPanel.DisplayRectangle.Width)
                {
                    // Lines start 3 pixels in only while scrolled to the top; otherwise they start
                    // at 0. Once set to 3, yStart keeps that value for the rest of the loop.
                    if (m_pMonitorsPanel.VerticalScroll.Value == 0)
                    {
                        yStart = 3;
                    }
                    gPanel.DrawLine(m_pGridPen, xPos, yStart, xPos, m_pMonitorsPanel.DisplayRectangle.Height);
                    xPos += 1;
                    gPanel.DrawLine(m_pGridPen, xPos, yStart, xPos, m_pMonitorsPanel.DisplayRectangle.Height);
                    xPos += xGridSpacer + 1;
                }
                yPos = m_pMonitorsPanel.DisplayRectangle.Location.Y + 3;
                xStart = 0;
                while (yPos < m_pMonitorsPanel.DisplayRectangle.Height)
                {
                    if (m_pMonitorsPanel.HorizontalScroll.Value == 0)
                    {
                        xStart = 3;
                    }
                    gPanel.DrawLine(m_pGridPen, xStart, yPos, m_pMonitorsPanel.DisplayRectangle.Width, yPos);
                    yPos += 1;
                    gPanel.DrawLine(m_pGridPen, xStart, yPos, m_pMonitorsPanel.DisplayRectangle.Width, yPos);
                    yPos += yGridSpacer + 1;
                }
            }
            // The highlight is skipped while the panel is being dragged, so m_bDrawedVideoRectPath
            // stays false for that paint.
            if (!m_bDragged)
            {
                if (IsNeedToDrawVideoRectPath())
                {
                    streamRectangle = SelectedMonitor.Bounds;
                    videoRectangle = m_VideoRectangle;
                    // The video rect is moved from layout client coordinates into panel
                    // coordinates by subtracting the panel's location, which is negative when
                    // scrolled.
                    videoRectangle.X = m_VideoRectangle.Location.X - m_pMonitorsPanel.Location.X;
                    videoRectangle.Y = m_VideoRectangle.Location.Y - m_pMonitorsPanel.Location.Y;
                    gPath = new GraphicsPath();
                    gPath.StartFigure();
                    // The path runs across the middle of the selected monitor, up to the right end
                    // of the video window's top edge, along that edge, and back, forming a filled
                    // band between the two.
                    gPath.AddLine(streamRectangle.Left, streamRectangle.Top + streamRectangle.Height / 2, streamRectangle.Right, streamRectangle.Top + streamRectangle.Height / 2);
                    gPath.AddLine(streamRectangle.Right, streamRectangle.Top + streamRectangle.Height / 2, videoRectangle.Right, videoRectangle.Top);
                    gPath.AddLine(videoRectangle.Right, videoRectangle.Top, videoRectangle.Left, videoRectangle.Top);
                    gPath.AddLine(videoRectangle.Left, videoRectangle.Top, streamRectangle.Left, streamRectangle.Top + streamRectangle.Height / 2);
                    gPath.CloseFigure();
                    gPanel.FillPath(m_pVideoHighlightBrush, gPath);
                    gPath.Dispose();
                    m_bDrawedVideoRectPath = true;
                }
            }
		} // private void OnPanelPaint(object sender, PaintEventArgs e)
        
        private void OnPanelMouseDown(object sender, MouseEventArgs e)
		{
            Point currentMousePos;
            Point ptMousePositionTemp;
			// A drag starts only when the panel is wider or taller than the control; otherwise
			// clicks on the panel do not move it.
			if (m_pMonitorsPanel.Width > base.Width || m_pMonitorsPanel.Height > base.Height)
			{
				m_bDragged = true;
				m_pMonitorsPanel.Cursor = m_pDragCursor;
				ptMousePositionTemp = MousePosition;
				// The start point is kept in layout client coordinates, which stay fixed while the
				// panel moves.
				currentMousePos = (PointToClient(ptMousePositionTemp));
				m_currMousePos = currentMousePos;
			}
		} // private void OnPanelMouseDown(object sender, MouseEventArgs e)
        
        private void OnPanelMouseMove(object sender, MouseEventArgs e)
		{
			Point panelLocation = default(Point);
            Point currentMousePos = default(Point);
            Point ptMousePositionTemp;
			ptMousePositionTemp = MousePosition;
            currentMousePos = (PointToClient(ptMousePositionTemp));
			if (m_bDragged)
			{
				m_pMonitorsPanel.Cursor = m_pDragCursor;
                // The panel moves by the pointer delta since the last event, then is clamped: its
                // left and top edges never go past the control's, and a move that would open a gap
                // on the right or bottom keeps that axis where it was. For example, with width
                // 800, a panel 1000 wide at X = -150 and a delta of -100 stays at -150 because
                // -250 + 1000 = 750 < 800.
                panelLocation.X = m_pMonitorsPanel.Location.X + (currentMousePos.X - m_currMousePos.X);
                panelLocation.Y = m_pMonitorsPanel.Location.Y + (currentMousePos.Y - m_currMousePos.Y);
                if (panelLocation.X > base.ClientRectangle.X)
                {
                    panelLocation.X = base.ClientRectangle.X;
				}
                if (panelLocation.Y > base.ClientRectangle.Y)
				{
                    panelLocation.Y = base.ClientRectangle.Y;
				}
                if (panelLocation.X + m_pMonitorsPanel.Width < base.Width)
                {
                    panelLocation.X = m_pMonitorsPanel.Location.X;
				}
                if (panelLocation.Y + m_pMonitorsPanel.Height < base.Height)
                {
                    panelLocation.Y = m_pMonitorsPanel.Location.Y;
				}
                m_pMonitorsPanel.Location = panelLocation;
                // The reference point advances on every move, so each delta counts only the motion
                // since the previous event.
                m_currMousePos = currentMousePos;
				ShowArrows();
			}
		} // private void OnPanelMouseMove(object sender, MouseEventArgs e)

        private void OnPanelMouseUp(object sender, MouseEventArgs e)
		{
            ToolStripMenuItem menu1 = null;
            ContextMenuStrip cmField = null;
            menu1 = null;
			Point panelLocation;
			// Ends any drag and repaints, since the highlight is hidden during a drag, before
			// handling the button.
			m_bDragged = false;
			m_pMonitorsPanel.Invalidate();
			MatchPanelCursor();
			// A right click opens a one-item context menu at the click point; the item's Tag is an
			// int that OnShowAlarmDlgClick reads back.
			if (e.Button == MouseButtons.Right)
			{
                cmField = new ContextMenuStrip();
                menu1 = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_ALARM_DETAILS"));
                menu1.Click += new System.EventHandler(OnShowAlarmDlgClick);
                menu1.Enabled = true;
                menu1.Tag = 0;
                cmField.Items.Add(menu1);
				panelLocation = e.Location;
                cmField.Show(this, panelLocation);
			}
		} // private void OnPanelMouseUp(object sender, MouseEventArgs e)
        
        private void OnPanelMouseLeave(object sender, EventArgs e)
		{
			MatchPanelCursor();
		} // private void OnPanelMouseLeave(object sender, EventArgs e)
        
        private void OnPanelMouseEnter(object sender, EventArgs e)
		{
			MatchPanelCursor();
		} // private void OnPanelMouseEnter(object sender, EventArgs e)

        private void OnPanelDragEnter(object sender, DragEventArgs e)
		{
            IntPtr 
                pStreamContext = IntPtr.Zero;
            // Drag data is looked up by the IntPtr type; when it is absent the drop is refused,
            // otherwise IsItemCanBeDropped decides between no effect and Link.
            object pData = e.Data.GetData(((object)pStreamContext).GetType());
            if (pData == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            pStreamContext = (IntPtr)pData;
            if (!IsItemCanBeDropped(pStreamContext))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Link;
				m_pMonitorsPanel.Cursor = m_pCameraDragCursor;
			}
		} // private void OnPanelDragEnter(object sender, DragEventArgs e)

        private void OnPanelDragDrop(object sender, DragEventArgs e)
		{
			// Dropping or leaving restores the panel cursor that matches its size; the drop itself
			// is not handled here.
			MatchPanelCursor();
        } // private void OnPanelDragDrop(object sender, DragEventArgs e)

        private void OnPanelDragLeave(object sender, EventArgs e)
		{
			MatchPanelCursor();
		} // private void OnPanelDragLeave(object sender, EventArgs e)

        private void OnMonitorDragEnter(object sender, DragEventArgs e)
        {
			IntPtr pStreamContext = IntPtr.Zero;
            VirtualMatrixMonitor pMonitor = null;
            pStreamContext = IntPtr.Zero;
            // The sender must be a VirtualMatrixMonitor, as it is cast without a check; the custom
            // cursor is set on that monitor rather than on the panel.
            pMonitor = (VirtualMatrixMonitor)sender;
            object pData = e.Data.GetData(((object)pStreamContext).GetType());
            if (pData == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            pStreamContext = (IntPtr)pData;
            if (!IsItemCanBeDropped(pStreamContext))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Link;
				pMonitor.Cursor = m_pCameraDragCursor;
			}
        } // private void OnMonitorDragEnter(object sender, DragEventArgs e)

        private void OnMonitorDragLeave(object sender, EventArgs e)
        {
            VirtualMatrixMonitor pMonitor = null;
            pMonitor = (VirtualMatrixMonitor)sender;
            // Leaving a monitor always resets its cursor to the default arrow.
            pMonitor.Cursor = Cursors.Default;
        } // private void OnMonitorDragLeave(object sender, EventArgs e)

		private void OnShowAlarmDlgClick(object sender, EventArgs e)
		{
            ToolStripMenuItem pMenu = null;
			pMenu = (ToolStripMenuItem) sender;
			IntPtr 
                unused1,
                unused2;
            // Tag must hold a boxed int, as the unboxing cast would throw otherwise; the event is
            // raised with two zero pointers.
            int nAlarmIdIndex = (int)pMenu.Tag;
			unused2 = default(IntPtr);
            unused1 = default(IntPtr);
			raise_ShowAlarmDlgRequest(unused1, unused2);
		} // private void OnShowAlarmDlgClick(object sender, EventArgs e)

		/// <summary>
		/// Sets icon and cursor for panel according to its size.
		/// </summary>
		private void MatchPanelCursor()
		{
			// The grab cursor is shown only when the panel is larger than the control in either
			// dimension, the same test that allows dragging.
			if (m_pMonitorsPanel.Width > base.Width || m_pMonitorsPanel.Height > base.Height)
			{
                m_pMonitorsPanel.Cursor = m_pNormalCursor;
			}
			else
			{
				m_pMonitorsPanel.Cursor = Cursors.Default;
			}
		} // private void MatchPanelCursor()
        
        private void OnArrowMouseDown(object sender, MouseEventArgs e)
		{
            // Pressing an arrow starts its timer, so holding it scrolls repeatedly until mouse-up,
            // focus loss or the pointer leaving the control.
            if (sender == m_pLeftArrow)
            {
                m_pLeftArrowTimer.Start();
            }
            if (sender == m_pRightArrow)
            {
                m_pRightArrowTimer.Start();
            }
            if (sender == m_pUpArrow)
            {
                m_pUpArrowTimer.Start();
            }
            if (sender == m_pDownArrow)
            {
                m_pDownArrowTimer.Start();
            }
		} // private void OnArrowMouseDown(object sender, MouseEventArgs e)
        
        private void OnArrowMouseUp(object sender, MouseEventArgs e)
		{
            if (sender == m_pLeftArrow)
            {
                m_pLeftArrowTimer.Stop();
            }
            if (sender == m_pRightArrow)
            {
                m_pRightArrowTimer.Stop();
            }
            if (sender == m_pUpArrow)
            {
                m_pUpArrowTimer.Stop();
            }
            if (sender == m_pDownArrow)
            {
                m_pDownArrowTimer.Stop();
            }
			// Repaints once scrolling stops so the grid and highlight are redrawn at the final
			// position.
			m_pMonitorsPanel.Invalidate();
        } // private void OnArrowMouseUp(object sender, MouseEventArgs e)
        
        private void OnArrowTimerTick(object sender, EventArgs e)
		{
            // The left arrow raises X and the right arrow lowers it, revealing the left or right
            // part of the panel; up and down do the same for Y. The sender is compared with each
            // timer, so OnMouseWheel can call this method directly with a timer as sender.
            Point panelLocation = m_pMonitorsPanel.Location;
            if (sender == m_pLeftArrowTimer)
			{
				panelLocation.X += m_nWidthArrowMove;
			}
            if (sender == m_pRightArrowTimer)
			{
				panelLocation.X -= m_nWidthArrowMove;
			}
            if (sender == m_pUpArrowTimer)
			{
				panelLocation.Y += m_nHeightArrowMove;
			}
            if (sender == m_pDownArrowTimer)
			{
				panelLocation.Y -= m_nHeightArrowMove;
			}
            // The panel's left and top edges are never moved past the control's own client origin.
            if (panelLocation.X > base.ClientRectangle.X)
			{
                panelLocation.X = base.ClientRectangle.X;
			}
            if (panelLocation.Y > base.ClientRectangle.Y)
            {
                panelLocation.Y = base.ClientRectangle.Y;
			}
            // A step that would open a gap on the right is undone, and one landing within a step
            // of the edge is snapped flush. With width 800, a panel 1000 wide and a step of 30, X
            // = -160 becomes -190, gives 810, and snaps to -200; the next step, -230, gives 770
            // and is undone.
            if (panelLocation.X + m_pMonitorsPanel.Width < base.Width)
			{
                panelLocation.X = m_pMonitorsPanel.Location.X;
			}
            else if (panelLocation.X + m_pMonitorsPanel.Width > base.Width && panelLocation.X + m_pMonitorsPanel.Width < base.Width + m_nWidthArrowMove)
			{
                panelLocation.X = base.Width - m_pMonitorsPanel.Width;
			}
            // Same rule vertically with m_nHeightArrowMove: a gap at the bottom is undone, a
            // position within one step of the edge is snapped flush.
            if (panelLocation.Y + m_pMonitorsPanel.Height < base.Height)
			{
                panelLocation.Y = m_pMonitorsPanel.Location.Y;
			}
            else if (panelLocation.Y + m_pMonitorsPanel.Height > base.Height && panelLocation.Y + m_pMonitorsPanel.Height < base.Height + m_nHeightArrowMove)
			{
                panelLocation.Y = base.Height - m_pMonitorsPanel.Height;
			}
            m_pMonitorsPanel.Location = panelLocation;
			// Arrow visibility is updated after every move, hiding an arrow once its edge is
			// reached.
			ShowArrows();
		} // private void OnArrowTimerTick(object sender, EventArgs e)

		private void InitializeComponent()
		{
			ComponentResourceManager aResources = null;
			aResources = new ComponentResourceManager(typeof(VirtualMatrixLayout));
            m_pMonitorsPanel = new UserControl();
			SuspendLayout();
			aResources.ApplyResources(m_pMonitorsPanel, "m_pMonitorsPanel");
            m_pMonitorsPanel.BackColor = System.Drawing.Color.FromArgb(130, 140, 130);
            m_pMonitorsPanel.Name = "m_pMonitorsPanel";
            m_pMonitorsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnPanelMouseDown);
            m_pMonitorsPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnPanelMouseMove);
            m_pMonitorsPanel.Paint += new PaintEventHandler(OnPanelPaint);
            m_pMonitorsPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(OnPanelMouseUp);
			aResources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(130, 140, 130);
            Controls.Add(m_pMonitorsPanel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
			Name = "VirtualMatrixLayout";
            this.Load += new System.EventHandler(OnControlLoad);
			ResumeLayout(false);
		} // private void InitializeComponent()

        #region IDisposable Support

        /// <summary>
        /// base.Dispose(true) runs in the finally block, so base cleanup still happens if
        /// DisposeManagementObjects throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					DisposeManagementObjects();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			// When not disposing, only base.Dispose(false) runs and DisposeManagementObjects is
			// skipped.
			base.Dispose(false);
		} // protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)

        #endregion IDisposable Support
        
        //---- Delegates
        public delegate void MonitorSelectedEventHandler(IntPtr pNotUsed, VirtualMatrixMonitor selectedMonitor);
        public delegate void MonitorUpdatedEventHandler(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream[] aOldStreams, VirtualMatrixMonitor.MonitorStream[] aNewStreams, IntPtr ptrNotUsed);
        public delegate void PlaybackDroppedEventHandler(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorPlaybackRequest pRequest);
        public delegate void PlaybackHandleChangedEventHandler(IntPtr pNotUsed, VirtualMatrixMonitor.MonitorStream pStream);
        unsafe public delegate void EdgePlaybackEventHandler(s_QS_DeviceAddress* pDevAddr, string strSiteName);
        unsafe public delegate void QueryForDevicePlaybackSiteEventHandler(s_QS_DeviceAddress* pDevAddr, s_QS_SiteAddress* pPlaybackSite);
        public delegate void ShowAlarmDlgEventHandler(IntPtr pParam1, IntPtr pParam2);
        public delegate void OperationCompletedEventHandler(OperationType eType, MoreInfoOperationCompleted pMoreInfo);
        public delegate void LiveDeviceDroppedOnMonitorEventHandler(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream pStream);
        public delegate void AlarmDisplayedOnMonitorEventHandler(VirtualMatrixMonitor pMonitor, IntPtr pAlarmInfo);
        /// <summary>
        /// The CallbackSwitchTo delegates give BeginInvoke a typed target whose parameters match
        /// the object array posted with it.
        /// </summary>
        public delegate void CallbackSwitchToPostSelect(VirtualMatrixMonitor pMonitor);
        public delegate void CallbackSwitchToPostOperationCompleted(OperationType eType, MoreInfoOperationCompleted pMoreInfo);
        public delegate void CallbackSwitchToDisplayMsgBox(string strText, string strCaption, MessageBoxButtons button, MessageBoxIcon icon);
        public delegate void MonitorMaskingStateChangedEventHandler(VirtualMatrixMonitor pMonitor, MQS_MonitorRect rect);
        private delegate void SelectMonitorCallback(VirtualMatrixMonitor monitor, MQS_MonitorRect eRect);
		/// <summary>
		/// Used by UpdateMonitor, whose two-item array supplies the monitor and its new state as
		/// these two parameters.
		/// </summary>
		private delegate void SwitchToUpdateMonitorState(VirtualMatrixMonitor pMonitor, CwsMonitorState pMonitorState);
	}
}
