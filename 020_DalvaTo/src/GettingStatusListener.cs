using System;

namespace DalvaTo
{
    /// Encapsulates the Getting Status replies and events
    internal unsafe class GettingStatusListener : ReplyManager, CqiGettingStatus.IGettingStatusListener
    {
        /// An enumeration of all the GettingStatusListener replies.
        public enum ReplyKind
        {
            SetGettingStatus = 1,
        }

        /// An enumeration of all the GettingStatusListener events.
        public enum EventKind
        {
            SiteStatus = 1,
            DeviceStatus = 2,
            AlarmStatus = 3,
        }

        /// Constructor, holds a reference to the owning CvnGettingStatus object to forward replies/events to.
        public GettingStatusListener(CvnGettingStatus requester)
        {
            // Set-status replies are sent to this object before the caller's callback runs.
            m_requester = requester;
        }

        /// Prepare the class for a new expected callback of a given type.  Can only have one entry per kind of reply.
        public bool PrepareReply(ReplyKind kind, Delegate replyCallback)
        {
            // Only the default context is used, so one SetGettingStatus reply can be pending at a
            // time.
            return RegisterNewReply((int)kind, ReplyManager.DefaultContextID, replyCallback);
        }

        /// <summary>
        /// This is the implementation of the OnSetGettingStatus function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnGettingStatusReply(e_CQ_RESULT cqResult, s_QS_MoreInfoGettingStatus* pMoreInfo)
        {
            object[] parms = null;
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            uint curStatus;

            if (pMoreInfo != null)
            {
                // The first int of the extra info is read directly and taken as the current status
                // flags.
                curStatus = (uint)*(int*)pMoreInfo;
            }
            else
            {
                // With no extra info the flags become 0, and that value is still sent to the
                // requester.
                curStatus = 0;
            }

            //  Manually post the internal event.
            m_requester.HandleSetGettingStatusReply(StatusEventFlagsBuilder.ToManaged(curStatus));

            parms = new object[1];
            parms[0] = result;
            PerformReply((int)ReplyKind.SetGettingStatus, ReplyManager.DefaultContextID, parms);
        }

        /// Prepare an event callback.  Only one per kind, last one prepared is the only fully functional one.
        public void PrepareEvent(EventKind kind, Delegate eventCallback)
        {
            RegisterEvent((int)kind, eventCallback);
        }
       
        /// <summary>
        /// This is the implementation of the RecordingStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnRecordingStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the SiteStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnSiteStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfo)
        {
	        object[] parms = null;	
	        MqsSite sdSite = null;

	        // Events with a failed result or no extra info are dropped silently, and no callback
	        // runs.
	        if ((result == e_CQ_RESULT.isS_OK) && (pMoreInfo != null))
	        {
		        // The first int of the extra info is read as the what-happened code.
		        MqsWhatHappened eWhatHappened = WhatHappenedBuilder.ToManaged((e_QS_WhatHappened)(*(int*)pMoreInfo));
		        sdSite = new MqsSite(pMoreInfo->SiteID);

                parms = new object[2];
                // Callbacks for SiteStatus receive (what happened, site).
                parms[0] = eWhatHappened;
                parms[1] = sdSite;
		    
                PerformEvent((int)EventKind.SiteStatus, parms);
	        }
        }

        /// <summary>
        /// This is the implementation of the DeviceStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnDeviceStatusEvent(e_CQ_RESULT result, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoDeviceStatus* pMoreInfo)
        {
            object[] parms = null;
	        MqsDeviceStatusInfo statusInfo = null;
	        MqsDeviceAddress devAddr = null;

	        if ((result == e_CQ_RESULT.isS_OK) && (pMoreInfo != null))
	        {
                // Only pMoreInfo is checked for null; pDevAddr is passed on as given.
                devAddr = new MqsDeviceAddress(pDevAddr);
		        statusInfo = new MqsDeviceStatusInfo(pMoreInfo);

                parms = new object[2];
                // Callbacks for DeviceStatus receive (device address, status info).
                parms[0] = devAddr;
                parms[1] = statusInfo;
  		        PerformEvent((int)EventKind.DeviceStatus, parms);
	        }
        }

        /// <summary>
        /// This is the implementation of the AlarmStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnAlarmStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
        {
            object[] parms = null;
            MqsAlarm alarmInfo = null;

	        if ((result == e_CQ_RESULT.isS_OK) && (pMoreInfo != null))
	        {
		        // The extra info is reinterpreted as an s_QS_Alarm, so both layouts must begin the
		        // same way.
		        alarmInfo = new MqsAlarm((s_QS_Alarm*)pMoreInfo);
                parms = new object[1];
		        parms[0] = alarmInfo;
		        PerformEvent((int)EventKind.AlarmStatus, parms);
	        }
        }
        
        /// <summary>
        /// This is the implementation of the ClusterStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnClusterStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo)        
        {
            throw new ApplicationException("Not yet Implemented");
        }
            
        /// <summary>
        /// This is the implementation of the ClusterCollectionStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnClusterCollectionStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the ControlStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnControlStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfo)        
        {
            throw new ApplicationException("Not yet Implemented");
        }
            
        /// <summary>
        /// This is the implementation of the SchedulerStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnSchedulerStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the RearPanelSwitcherStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>
        public virtual void OnRearPanelSwitcherStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfo)        
        {
            throw new ApplicationException("Not yet Implemented");
        }
            
        /// <summary>
        /// This is the implementation of the ThirdPartyStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>				
        public virtual void OnThirdPartyStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the ConnectionStatusEvent function of the
        ///	IGettingStatusListener interface.
        /// </summary>				
        public virtual void OnConnectionStatusEvent(s_QS_MoreInfoConnectionStatus* pMoreInfo)            
        {
            throw new ApplicationException("Not yet Implemented");
        }

        private CvnGettingStatus m_requester;
    }
}
