/*
 * Fronts a RecorderPerformer that starts and stops the recorder and answers status queries.
 * Initialize and Terminate go out as callback requests. The Task forms wrap each request in a
 * TaskDoer, whose result is set either by the performer's callback or, when the request is
 * refused, at once to MqsResult.Error. The performer receives this instance at construction. The
 * internal FireEvent_ methods are how notifications reach subscribers of the public events.
 * Disposal, whether explicit or by finalizer, disposes the performer.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace DalvaTo
{
    public class CvnRecorderRequester : ICvnRecorder, IDisposable
    {
        // event handling
        public event Action<MqsUserNotification> UserNotifyEvent;
        public event Action<MqsDuringInitializationNotifyInfo> NotifyDuringInitializationEvent;
        public event NewAlarmCallback NewAlarmEvent;
        public event Action NucleusStateChangedEvent;
        public event NeedsRestartCallback NeedsRestartApplicationEvent;
        public event NeedsRestartCallback NeedsRestartComputerEvent;
        public event PingEventCallback PingEvent;

        // dispose
        private void PVT_DisposeManagedObjects()
        {
            Dispose_CvnRecorder();
        }
        private void Dispose_CvnRecorder()
        {
            m_performer?.Dispose();
        }


        public CvnRecorderRequester()
        {
            // Passing this gives the performer a reference back to the requester, through which
            // the internal FireEvent_ methods can be reached.
            m_performer = new RecorderPerformer(this);
        }


        //
        // Implementation of ICvnRecorder
        //
        public bool RequestInitialize(string appName, string valnebexRootDir, IPAddress ipMe, IPAddress ipNucleus, ReplyCbk<MqsResult> callback)
        {
            // Returns whether the performer accepted the request; the MqsResult arrives later
            // through callback.
            bool ok = m_performer.RequestInitialize(appName, valnebexRootDir, ipMe, ipNucleus, callback);
            return ok;
        }
        public bool RequestTerminate(ReplyCbk<MqsResult> callback)
        {
            bool ok = m_performer.RequestTerminate(callback);
            return ok;
        }

        public Task<MqsResult> Initialize(string appName, string valnebexRootDir, IPAddress ipMe, IPAddress ipNucleus)
        {
            var doer_result = new TaskDoer<MqsResult>();
            // The callback feeds the performer's reply straight into the TaskDoer, so the task
            // completes whenever that reply arrives.
            var callback = new ReplyCbk<MqsResult>(doer_result.SetResult);
            bool ok = m_performer.RequestInitialize(appName, valnebexRootDir, ipMe, ipNucleus, callback);
            // When the performer refuses the request, the task is completed here with
            // MqsResult.Error so awaiting callers still get a result; a false return yields a task
            // whose Result is Error.
            if (!ok)
            {
                doer_result.SetResult(MqsResult.Error);
            }
            Task<MqsResult> task = doer_result.GetTask();            
            return task;
        }
        public Task<MqsResult> Terminate()
        {
            var doer_result = new TaskDoer<MqsResult>();
            // Same pattern as Initialize, with SetResult passed as a method group instead of
            // through an explicit ReplyCbk.
            bool ok = m_performer.RequestTerminate(doer_result.SetResult);
            if (!ok)
            {
                doer_result.SetResult(MqsResult.Error);
            }
            Task<MqsResult> task = doer_result.GetTask();
            return task;
        }

        //
        // Internal interface
        //
        internal void FireEvent_UserNotify(MqsUserNotification notification) { this.UserNotifyEvent?.Invoke(notification); }
        /// <summary>
        /// Each FireEvent_ method reads its event once through ?.Invoke, so raising it with no
        /// subscribers does nothing; handlers run on the caller's thread.
        /// </summary>
        internal void FireEvent_NotifyDuringInitialization(MqsDuringInitializationNotifyInfo info) { this.NotifyDuringInitializationEvent?.Invoke(info); }
        internal void FireEvent_NewAlarm(MqsAlarm alarm) { this.NewAlarmEvent?.Invoke(alarm); }
        internal void FireEvent_NucleusStateChanged() { this.NucleusStateChangedEvent?.Invoke(); }
        internal void FireEvent_NeedsRestartApplication(MqsRestartReason reason) { this.NeedsRestartApplicationEvent?.Invoke(reason); }
        internal void FireEvent_NeedsRestartComputer(MqsRestartReason reason) { this.NeedsRestartComputerEvent?.Invoke(reason); }
        /// <summary>
        /// Delivers a session and ping value of the same types that DoPong accepts.
        /// </summary>
        internal void FireEvent_Ping(IntPtr sessionID, uint pingValue) { this.PingEvent?.Invoke(sessionID, pingValue); }



        //
        // Immediate functions
        //

        public bool IsLorraVelInstalled(string valnebexRootDir)
        {
            // The check is delegated entirely to the performer with the given root directory.
            bool ok = m_performer.IsLorraVelInstalled(valnebexRootDir);
            return ok;
        }


        /// <summary>
        /// The pointer getters are virtual so a subclass can supply other handles; here the values
        /// come from the performer unchanged.
        /// </summary>
        public virtual IntPtr GetRecorderPtr()
        {
            IntPtr ptr = m_performer.GetRecorderPtr();
            return ptr;
        }
        public virtual IntPtr GetDebugEntityPtr()
        {
            IntPtr sessionID = m_performer.GetDebugEntityPtr();
            return sessionID;
        }
        public virtual MqsMySiteInfo GetMySiteInfo()
        {
            MqsMySiteInfo info = m_performer.GetMySiteInfo();
            return info;
        }
        public MqsNucleusInfo GetNucleusInfo()
        {
            MqsNucleusInfo info = m_performer.GetNucleusInfo();
            return info;
        }
        public MqsVersionInfo GetMyVersionInfo()
        {
            // Named for version info, but the value comes from the performer's GetMySiteVersion.
            MqsVersionInfo info = m_performer.GetMySiteVersion();
            return info;
        }

        public bool IsInitialized()
        {
            bool ok = m_performer.IsInitialized();
            return ok;
        }
        public bool DoPong(IntPtr sessionID, uint pingValue)
        {
            // Forwards the pong with the given session and value; the bool is the performer's
            // answer.
            bool ok = m_performer.DoPong(sessionID, pingValue);
            return ok;
        }


        //
        // Private instance stuff
        //

        private RecorderPerformer m_performer;


        #region IDisposable Members 

        // ring the automatic disposal alarm
        ~CvnRecorderRequester()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Tell the garbage collector not to bring
            // this object into the old generation
            // and keep it out of the finalizer queue.
            GC.SuppressFinalize(this);
        }

        // dispose the object
        // parameter disposing
        // - true if called from Dispose()
        // - false if called from ~CvnRecorderRequester()
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in Dispose_CvnRecorder, so the performer is disposed whether
            // Dispose or the finalizer runs; ?. skips the call when no performer exists.
            if (disposing)
            {
                PVT_DisposeManagedObjects();
            }
            else
            {
                Dispose_CvnRecorder();
            }
        }

        #endregion
    }
}
