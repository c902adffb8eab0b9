using System;
using System.Collections.Generic;
using System.Threading;
using LorraVel.VirtualMatrix;
using LorraVel.ManagedUtil;


namespace LorraVel.VirtualMatrix
{
    public partial class CqsRxPlayback
    { 
        public enum RequestType
        { 
            GetDBInfo,
            GetPointMap,
            SetCurrentTime,
            GetFrameAtTime,

            GetBitmap,
            GetMedicalslice,
            GetTrigger,
            GetContinuousData
        }

        public enum PlaybackEventType
        { 
            Close,
            ChangeSpeed,
        }


        public struct PlaybackInner
        { 
            public CONTROLMODE cm;
            public long pFirstUTCTime;
            public long pLastUTCTime;
            public int frNumber;

        }
        public enum CONTROLMODE
        {
            eSTOP = 0,	// Control By real time
            eEXTERNAL,			// Control by the Scenario
            ePLAY,			// Replay the sequence
            eREVIEW,			// Control by the user, selecting the time in the recording
            eWAITING,

            eForward,
            eBack
        };
        
        public delegate void GetDBInfoCallback(CqsInnerResult inner, _QS_MoreInfoDBGetTimeLimits moreinfo, UInt32 nContextID);

        public delegate void GetPointMapCallback(CqsInnerResult inner,_QS_MoreInfoDBPointMap PointMap);
        
        public delegate void GetFrameCallback(CqsInnerResult inner, IntPtr hFrame, bool bFoundExact, CqsPlaybackGroup.DBPosition pFoundPos);
        
        public delegate void GetRecordingSiteCallback(CqsInnerResult inner,_QS_MoreInfoGetRecordingSite site);
        
        public delegate void GetLayoutCallback(CqsInnerResult inner,_QS_MoreInfoGetCurrentBitmap bitmap);
        
        public delegate void GetMedicalSliceCallback(CqsInnerResult inner,CqsPlaybackControl.MedicalSliceDic medical);
        
        public delegate void GetTriggerCallback(CqsInnerResult inner,float[] triggers);
        
        public delegate void GetContinuousDataCallback(CqsInnerResult inner, List<CqsPlaybackControl.ContinuousDic> continuousList);
       
        public delegate void ResendCallback(CqsInnerResult inner);


        public static event GetDBInfoCallback OnGetDBInfo;

        public static event GetPointMapCallback OnGetPointMap;

        public static event GetFrameCallback OnGetFrame;

        public static event GetRecordingSiteCallback OnGetRecordingSite;

        public static event GetLayoutCallback OnGetLayout;

        public static event GetMedicalSliceCallback OnGetMedicalSlice;

        public static event GetTriggerCallback OnGetTrigger;

        public static event GetContinuousDataCallback OnGetContinuousData;

        public static event ResendCallback OnResend;

        public static event CqsAbstractGroup.LogCallback OnLog;
      
        /*************************VirtualMatrix********************************/
        private static CqsPlaybackGroup m_playbackGroup = null;
        private static Int32 nPlaybackTmp = 0;
        private static Dictionary<Int32, CqsInnerResult> m_dicPlayback = new Dictionary<Int32, CqsInnerResult>();

        private int m_playStep;
        private uint m_speedPercent;

        public CqsRxPlayback()
        {
            if (m_playbackGroup == null)
            {
                m_playbackGroup = new CqsPlaybackGroup();
            }
        }
        internal CqsRxPlayback(CqsInnerResult inner)
        {
            m_group = (CqsAbstractGroup)m_playbackGroup;

            if (inner.bDirectCallback)
            {
                if (inner.bInnerRequestByMonitor)
                {
                    if (m_innerDic.ContainsKey(inner.nMonitorContext))
                    {
                        m_innerDic[inner.nMonitorContext] = inner;
                    }
                    else
                    {
                        m_innerDic.Add(inner.nMonitorContext, inner);
                    }
                }
                else
                {
                    bool innerSuccess = false;

                    if (m_playbackGroup.objContext.ContainsKey((uint)inner.nObjectContext))
                        innerSuccess = m_playbackGroup.objContext.TryGetValue((uint)inner.nObjectContext, out m_pointer);

                    if (innerSuccess)
                    {
                        this.pNativePointer = m_pointer;

                        if (m_dicPlayback.ContainsKey(inner.nObjectContext))
                        {
                            m_dicPlayback[inner.nObjectContext] = inner;
                        }
                        else
                        {
                            m_dicPlayback.Add(inner.nObjectContext, inner);
                        }
                    }                    
                }
            }
            else
            {
                innerResultThreadId = inner.innerResultThreadId;

                if (innerResultDic.ContainsKey(innerResultThreadId))
                {
                    if (!innerResultDic[innerResultThreadId].ContainsKey(inner.nObjectContext))
                        innerResultDic[innerResultThreadId].Add(inner.nObjectContext, inner);
                }
            }            
        }

        private bool innerResultJustify()
        {   
            bool find = false;
            find = innerResultDic.TryGetValue(innerResultThreadId, out objInnerResult);
            if (find)
            { 
                if(!objInnerResult.ContainsKey(m_context))
                {
                    return false;
                }
                if (objInnerResult[m_context].bReceiveFlag == 0)
                    return false;
                
                innerResult = objInnerResult[m_context];                         
                finalInnerResult = innerResult;
                objInnerResult.Remove(m_context);
            }
            else
            {
                innerResult = lastInnerResult;
                innerResult.eReturnValue = MQS_RESULT.MQS_R_FINISHED_INTERNAL_CALLBACK;                
            }
           
            return find;

        }


        /// <summary>
        /// Get database information
        /// </summary>
        /// <param name="contextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetDBInfo(UInt32 contextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetDBInfo, contextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
            
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetDBInfo(GetDBInfoBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetDBInfo(pNativePointer, m_innerCallback, contextID);
                    }
                }

                
                if (result ==(MQS_RESULT)(uint)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }
                
                if (result != (MQS_RESULT)((uint)RXPB_STATUS.NOT_RUNNING) && result != (MQS_RESULT)((uint)RXPB_STATUS.NOT_DIRECT_CALLBACK))
                {
                    if (result == (MQS_RESULT)((uint)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR))
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;

                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);               
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }


       
        /// <summary>
        /// Get the real time limits of the current recording
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo  parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetCurrentTimeLimit(uint nContextID)
        {
            return GetDBInfo(nContextID);            
        }

        private void GetDBInfoBase(IntPtr e, int result, ref _QS_MoreInfoDBGetTimeLimits pMoreInfo, uint nContextID)
        {            
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);                
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetDBInfo(e, ((MQS_RESULT)result), pMoreInfo, nContextID))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetDBInfo(IntPtr e, MQS_RESULT result, _QS_MoreInfoDBGetTimeLimits pMoreInfo, uint nContextID)
        {
            int handledRequestId = nHandledRequest;
            uint objectContext = nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;
            if (m_group != null)
                ((CqsPlaybackGroup)m_group).OnTimeout(handledRequestId);


            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            if (m_group != null)
            {
                CqsInnerResult inner = new CqsInnerResult();
                inner.pNativePointer = e;
                inner.nHandledRequest = handledRequestId;
                inner.eReturnValue = result;
                inner.nObjectContext = (int)objectContext;
                inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                inner.bDirectCallback = innerRequestByMonitor;
                inner.bInnerRequestByMonitor = innerRequestByMonitor;
                inner.nMonitorContext = monitorContext;
                if (OnGetDBInfo != null)
                {
                    OnGetDBInfo(inner, pMoreInfo, nContextID);
                    return true;
                }
                if (m_playback != null && m_playback.OnGetDBInfo != null)
                {
                    m_playback.OnGetDBInfo(inner, pMoreInfo, nContextID);
                    return true;
                }
                if (m_playback == null)
                    m_playbackGroup.Handle_Result_GetDBInfo(e, result, pMoreInfo, nContextID);
                m_group.ReceivedInnerResult(inner);
                return true;
            }
            if (OnGetDBInfo != null)
            {
                OnGetDBInfo(innerResult, pMoreInfo, nContextID);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Get point for the map area surround the selected area
        /// </summary>
        /// <param name="nSourceArea">index of the source area</param>
        /// <param name="nMapArea">index of the destination area</param>
        /// <returns></returns>
        public MQS_RESULT GetPointsMap(EnableArea nSourceArea, EnableArea nMapArea)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetPointMap, 0);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
           
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {

                    m_innerCallback = new _QS_CbMapCallback(GetPointsMapBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetPointsMap(pNativePointer, (S_QS_Area)nSourceArea, (S_QS_Area)nMapArea, m_innerCallback);
                    }
                }
                
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }

                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);               
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetPointsMapBase(IntPtr e, 
#if TO_MIGRATE_NATIVE_DEFINITIONS
        IntPtr pmi
#else
        ref _QS_MoreInfoDBPointMap pmi
#endif
            )
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_PointMap(e,  
#if TO_MIGRATE_NATIVE_DEFINITIONS
            pmi
#else
            ref pmi
#endif
                ))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_PointMap(IntPtr e,  
#if TO_MIGRATE_NATIVE_DEFINITIONS
        IntPtr pmi
#else
        ref _QS_MoreInfoDBPointMap pmi
#endif
            )
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;


            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();
            
            if (OnGetPointMap != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);

                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if(exist)                
                        OnGetPointMap(inner, pmi);
                    else
                    {
                        OnGetPointMap(innerResult, pmi);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetPointMap(innerResult, pmi);
                return true;
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetPointMap != null)
                        {
                            m_playback.OnGetPointMap(innerResult, pmi);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_PointMap(e,  
#if TO_MIGRATE_NATIVE_DEFINITIONS
                            pmi
#else
                            ref pmi
#endif
                                );
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }

        /// <summary>
        /// Display a frame 
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <param name="pwhichFrameNeed">position of the frame</param>
        /// <returns></returns>
        public MQS_RESULT GetCurrentFrameAtTime(uint nContextID, CqsPlaybackGroup.WhichFrameNeed pwhichFrameNeed)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetFrameAtTime, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
           
            result = base.CanPlay();                
            if (result==MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetFrame(GetCurrentFrameAtTimeBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetCurrentFrameAtTime(pNativePointer, nContextID, (s_QS_WhichFrameNeed)pwhichFrameNeed, m_innerCallback);
                    }
                }
                
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }
                
                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;

                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);               
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }
        
        private void GetCurrentFrameAtTimeBase(IntPtr e, int result, IntPtr hFrame, bool bFoundExact, IntPtr pFoundPos)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);                
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetFrame(e, ((MQS_RESULT)result), hFrame, bFoundExact, pFoundPos))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetFrame(IntPtr e, MQS_RESULT result, IntPtr hFrame, bool bFoundExact, IntPtr pFoundPos)
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            uint nGetFrameAtTimeContext = this.nGetFrameAtTimeContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            if (OnGetFrame != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);
                    
                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.nGetFrameAtTimeContext = (int)nGetFrameAtTimeContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)                
                        OnGetFrame(inner, hFrame, bFoundExact, this.m_group.GetPos(pFoundPos));
                    else
                    {
                        OnGetFrame(innerResult, hFrame, bFoundExact, this.m_group.GetPos(pFoundPos));
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetFrame(innerResult, hFrame, bFoundExact, m_playbackGroup.GetPos(pFoundPos));
                return true;
            }
            if (m_playback == null)
                return false;
           int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetFrame != null)
                        {
                            m_playback.OnGetFrame(innerResult, hFrame, bFoundExact, this.m_group.GetPos(pFoundPos));                         
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetFrame(e, result, hFrame, bFoundExact, pFoundPos);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }
        /// <summary>
        /// Gets the recording site
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetRecordingSite(uint nContextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.SetCurrentTime, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
           
            result = base.CanPlay();
            if(result==MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetRecordingSite(GetRecordingSiteBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetRecordingSite(pNativePointer, nContextID, m_innerCallback);
                    }
                }
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }
                
                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetRecordingSiteBase(IntPtr e,int result,ref _QS_MoreInfoGetRecordingSite pMoreInfo)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetRecordingSite(e,((MQS_RESULT)result),pMoreInfo))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetRecordingSite(IntPtr e, MQS_RESULT result, _QS_MoreInfoGetRecordingSite pMoreInfo)
        {            
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;


            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            if (OnGetRecordingSite != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);

                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)                
                        OnGetRecordingSite(inner, pMoreInfo);
                    else
                    {
                        OnGetRecordingSite(innerResult, pMoreInfo);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetRecordingSite(innerResult,pMoreInfo);
                return true;
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {               
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetRecordingSite != null)
                        {
                            m_playback.OnGetRecordingSite(innerResult, pMoreInfo);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetRecordingSite(e, result, pMoreInfo);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
         }

        /// <summary>
        /// Gets the current bitman layout in the selecting area
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetCurrentBitmap(uint nContextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetBitmap, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
           
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetCurrentBitmap(GetLayoutBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetCurrentBitmap(pNativePointer, nContextID, m_innerCallback);
                    }
                }
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }
                
                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);              
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetLayoutBase(IntPtr e, int result, ref _QS_MoreInfoGetCurrentBitmap pMoreInfo)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);              
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetCurrentBitmap(e,((MQS_RESULT)result),ref pMoreInfo))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetCurrentBitmap(IntPtr e, MQS_RESULT result, ref _QS_MoreInfoGetCurrentBitmap pMoreInfo)
        {            
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            if (OnGetLayout != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);
                    
                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)                
                        OnGetLayout(inner, pMoreInfo);
                    else
                    {
                        OnGetLayout(innerResult, pMoreInfo);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetLayout(innerResult,pMoreInfo);
                return true;
            }
            if (m_playback == null)
                return false;
           int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetLayout != null)
                        {
                            m_playback.OnGetLayout(innerResult, pMoreInfo);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetCurrentBitmap(e, result, ref pMoreInfo);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }


        /// <summary>
        /// Sets the current time in the recording
        /// </summary>
        /// <param name="nNewTime">new time in frames</param>
        /// <returns></returns>
        public MQS_RESULT SetCurrentTime(Int64 nNewTime)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;
            RXPB_STATUS b = CanRequest(RequestType.SetCurrentTime, 0);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
            
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbSetCurrentTime(this.SetTimeCurrentBase);
                    unsafe
                    {
                        result = MQsRxPlayback_SetCurrentTime(pNativePointer, nNewTime, m_innerCallback);
                    }
                }
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }

                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);
                
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void SetTimeCurrentBase(IntPtr e, int result)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);                
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_SetCurrentTime(e, ((MQS_RESULT)result)))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_SetCurrentTime(IntPtr e, MQS_RESULT result)
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;
            

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if(!innerRequestByMonitor)
                exist = innerResultJustify();

            if (OnResend != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);
                    {
                        CqsInnerResult inner = new CqsInnerResult();
                        inner.pNativePointer = e;
                        inner.nHandledRequest = nHandledRequest;
                        inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                        inner.nObjectContext = (int)nObjectContext;
                        inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                        inner.bDirectCallback = false;
                        inner.nMonitorContext = monitorContext;
                        inner.bInnerRequestByMonitor = innerRequestByMonitor;
                        if (exist)
                            OnResend(inner);
                        else
                        {
                            OnResend(innerResult);                            
                        }
                        m_group.ReceivedInnerResult(inner);
                        return true;
                    }                    
                }
                else
                {
                    OnResend(innerResult);
                    return true;
                }
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnResend != null)
                        {
                            m_playback.OnResend(innerResult);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_SetCurrentTime(e, result);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }

        /// <summary>
        /// Get the current medical slice layout in the selecting area
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetMedicalsliceLayout(uint nContextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetMedicalslice, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
            
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetMedicalSlice(GetMedicalSliceBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetMedicalsliceLayout(pNativePointer, nContextID, m_innerCallback);
                    }
                }

                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }

                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            { 
                AddTimer((uint)nHandledRequest);               
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetMedicalSliceBase(IntPtr e, int result, CqsPlaybackControl.MedicalSliceDic medical)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);               
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetMedicalSlice(e,((MQS_RESULT)result),medical))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetMedicalSlice(IntPtr e, MQS_RESULT result, CqsPlaybackControl.MedicalSliceDic medical)
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            
            if (OnGetMedicalSlice != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);
                    
                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)
                        OnGetMedicalSlice(inner, medical);
                    else
                    {
                        OnGetMedicalSlice(innerResult, medical);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetMedicalSlice(innerResult, medical);
                return true;
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetMedicalSlice != null)
                        {
                            m_playback.OnGetMedicalSlice(innerResult, medical);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetMedicalSlice(e, result, medical);
                            m_group.ReceivedInnerResult(innerResult);
                          
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }

        /// <summary>
        /// Gets the markers trigger datas
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetTrigger(uint nContextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetTrigger, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
            
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetTrigger(GetTriggerBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetTrigger(pNativePointer, nContextID, m_innerCallback);
                    }
                }
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }

                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }
                
                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);               
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetTriggerBase(IntPtr e, int result, float[] triggers)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);                
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetTrigger(e,((MQS_RESULT)result),triggers))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetTrigger(IntPtr e, MQS_RESULT result, float[] triggers)
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                 exist = innerResultJustify();


            if (OnGetTrigger != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest); 
                   
                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)
                        OnGetTrigger(inner, triggers);
                    else
                    {
                        OnGetTrigger(innerResult, triggers);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetTrigger(innerResult, triggers);
                return true;
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetTrigger != null)
                        {
                            m_playback.OnGetTrigger(innerResult, triggers);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetTrigger(e, result, triggers);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }

        /// <summary>
        /// Gets the point continuous datas
        /// </summary>
        /// <param name="nContextID">User defined context, can be anything. It will be returned in the ContextID field of the moreinfo parameter of the result callback.</param>
        /// <returns></returns>
        public MQS_RESULT GetContinuousData(uint nContextID)
        {
            MQS_RESULT result = MQS_RESULT.MQS_RESULT_MAX;

            RXPB_STATUS b = CanRequest(RequestType.GetContinuousData, nContextID);
            if (b != RXPB_STATUS.CAN_DO)
                return (MQS_RESULT)b;
           
            result = base.CanPlay();
            if (result == MQS_RESULT.MQS_R_REQUEST_ACCEPTED)
            {
                if (nObjectContext != 0)
                {
                    Resend();
                }
                else
                {
                    m_innerCallback = new _QS_CbGetContinuousData(GetContinuousDataBase);
                    unsafe
                    {
                        result = MQsRxPlayback_GetContinuousData(pNativePointer, nContextID, m_innerCallback);
                    }
                }
                
                if ((UInt32)result == (UInt32)RXPB_STATUS.JUMP_TO_APP_THREAD)
                {
                    return MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                }
                
                lock (thisGroupLock)
                {
                    m_objContext.Remove((uint)nHandledRequest);
                }

                if ((UInt32)result != (UInt32)RXPB_STATUS.NOT_RUNNING && (UInt32)result != (UInt32)RXPB_STATUS.NOT_DIRECT_CALLBACK)
                {
                    if ((UInt32)result == (UInt32)RXPB_STATUS.INNER_CALLBACK_TIMEOUT_ERR)
                        result = MQS_RESULT.MQS_R_INNER_CALLBACK_TIMEOUT_ERR;
                    this.objInnerCallback = null;
                    m_innerCallback = null;
                    return result;
                }
            }
            else
            {
                AddTimer((uint)nHandledRequest);
            }
            lastRequestId = (uint)nHandledRequest;
            lastInnerResult = null;
            lastInnerResult = new CqsInnerResult();
            lastInnerResult.nObjectContext = (int)m_context;
            lastInnerResult.eReturnValue = result;
            lastInnerResult.bDirectCallback = true;
            objInnerResult = null;
            objInnerResult = new VoList<uint, CqsInnerResult>();
            objInnerResult.Add(m_context, lastInnerResult);
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            innerResultDic.Add(innerResultThreadId, objInnerResult);
            return result;
        }

        private void GetContinuousDataBase(IntPtr e, int result, List<CqsPlaybackControl.ContinuousDic> continuousList)
        {
            if (m_innerDic.ContainsKey((int)m_pointer))
            {
                m_innerDic.Remove((int)m_pointer);             
            }
            m_hasInnerCallback = true;
            m_bInnerCallbackEnd = true;
            m_innerCallback = null;
            innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
            if (!innerResultDic.ContainsKey(innerResultThreadId))
                innerResultDic.Add(innerResultThreadId, new VoList<uint, CqsInnerResult>());
            if (!Handle_Result_GetContinuousData(e,((MQS_RESULT)result),continuousList))
                innerResultDic.Remove(innerResultThreadId);

        }
        protected bool Handle_Result_GetContinuousData(IntPtr e, MQS_RESULT result, List<CqsPlaybackControl.ContinuousDic> continuousList)
        {
            int nHandledRequest = this.nHandledRequest;
            uint nObjectContext = this.nObjectContext;
            bool innerRequestByMonitor = bInnerRequestByMonitor;
            int monitorContext = nMonitorContext;

            finalInnerResult = null;
            innerResult = null;
            lastInnerResult = null;
            bool exist = false;
            if (!innerRequestByMonitor)
                exist = innerResultJustify();

            

            if (OnGetContinuousData != null)
            {
                if (m_group != null)
                {
                    m_group.OnTimeout(nHandledRequest);
                    
                    CqsInnerResult inner = new CqsInnerResult();
                    inner.pNativePointer = e;
                    inner.nHandledRequest = nHandledRequest;
                    inner.eReturnValue = MQS_RESULT.MQS_R_REQUEST_ACCEPTED;
                    inner.nObjectContext = (int)nObjectContext;
                    inner.innerResultThreadId = Thread.CurrentThread.ManagedThreadId;
                    inner.bDirectCallback = false;
                    inner.bInnerRequestByMonitor = innerRequestByMonitor;
                    inner.nMonitorContext = monitorContext;
                    if (exist)                
                        OnGetContinuousData(inner, continuousList);
                    else
                    {
                        OnGetContinuousData(innerResult, continuousList);
                    }
                    m_group.ReceivedInnerResult(inner);
                    return true;
                }
                OnGetContinuousData(innerResult, continuousList);
                return true;
            }
            if (m_playback == null)
                return false;
            int nTries = 0;
            while (nTries < 3000)
            {                
                if (Monitor.TryEnter(m_playback.thisPlaybackLock))
                {
                    try
                    {
                        if (m_playback.OnGetContinuousData != null)
                        {
                            m_playback.OnGetContinuousData(innerResult, continuousList);
                            return true;
                        }
                        else
                        {
                            m_playbackGroup.Handle_Result_GetContinuusData(e, result, continuousList);
                            m_group.ReceivedInnerResult(innerResult);
                            
                            return true;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(m_playback.thisPlaybackLock);
                    }
                }
                ++nTries;
                Thread.Sleep(0);
            }
            return false;
        }
        
        public MQS_RESULT Resend()
        {
            Thread.Sleep(0);
            switch ((RequestType)nRequestType)
            { 
                case RequestType.SetCurrentTime:
                    return SetCurrentTime(nCurrentTime);
                case RequestType.GetBitmap:
                    return GetCurrentBitmap(nObjectContext);
                case RequestType.GetContinuousData:
                    return GetContinuousData(nObjectContext);
                case RequestType.GetDBInfo:
                    return GetDBInfo(m_context);
                case RequestType.GetFrameAtTime:
                    return GetCurrentFrameAtTime(m_getFrameAtTimeContext, m_whichFrameNeed);
                case RequestType.GetMedicalslice:
                    return GetMedicalsliceLayout(nObjectContext);
                case RequestType.GetPointMap:
                    return GetPointsMap(m_sourceArea, m_mapArea);
                case RequestType.GetTrigger:
                    return GetTrigger(nObjectContext);
                default:
                    return MQS_RESULT.MQS_R_UNKNOWN_MESSAGE;
            }
        }

        internal uint GetObjectContext()
        {
            return nObjectContext;
        }

        internal CONTROLMODE GetControlMode()
        {
            return CONTROLMODE.eSTOP;
        }

        internal void SetObjectContext(uint context)
        {
            nObjectContext = context;
        }

        internal void SetRequestType(RequestType type)
        {
            nRequestType = (int)type;
        }

        internal void SetPlaySpeed(int nPlayStep, uint nSpeedPercent)
        {
            m_playStep = nPlayStep;
            m_speedPercent = nSpeedPercent;
        }

        internal void SetRequestContext(uint context)
        {
            nGetFrameAtTimeContext = context;
            nHandledRequest = (int)context;
        }

        internal bool HasGroup()
        {
            return m_group != null;
        }

        internal CqsAbstractGroup GetGroup()
        {
            return m_group;
        }

        internal CqsInnerResult CreateInnerResult(MQS_RESULT result)
        {
            CqsInnerResult inner = new CqsInnerResult();
            inner.pNativePointer = pNativePointer;
            inner.nHandledRequest = nHandledRequest;
            inner.eReturnValue = result;
            inner.nObjectContext = (int)nObjectContext;
            inner.bDirectCallback = true;
            inner.bInnerRequestByMonitor = bInnerRequestByMonitor;
            inner.nMonitorContext = nMonitorContext;
            return inner;
        }
    }
}
