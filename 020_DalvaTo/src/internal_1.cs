/*
 * Wraps asynchronous database requests and provides a synchronous-wait helper. SyncDoer owns a
 * SyncWaiter whose waiting state is dropped by SetReplyHandled, and it keeps a timeout in which
 * zero means the 20000 ms default is used. CvnAsyncDatabase owns a CvnDatabaseRequester, and
 * CvnDatabaseRequester in turn owns a DatabasePerformer built from the recorder. Each Request
 * method passes its arguments and reply callback to the performer and returns the performer's
 * started flag unchanged. Each Task method hands the same performer method, as a delegate, to
 * TaskDoer.Run together with a default reply value.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Linq;

using System.Runtime.ExceptionServices;


namespace DalvaTo
{
    partial class SyncDoer : IDisposable
    {
        /// <summary>
        /// Fallback used whenever the stored timeout is zero.
        /// </summary>
        private const uint DEFAULT_TIMEOUT_MS = 20000;

        private SyncWaiter m_waiter;
        /// <summary>
        /// Zero means no timeout has been set; the getter then substitutes the default.
        /// </summary>
        private uint m_timeoutMilliseconds;

        public SyncDoer()
        {
            m_waiter = new SyncWaiter();

            m_timeoutMilliseconds = 0;
        }
        ~SyncDoer()
        {
            this.Dispose(false);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (m_waiter != null)
                {
                    m_waiter.Dispose();
                }
            }
            else
            {
                if (m_waiter != null)
                {
                    m_waiter.Dispose();
                }
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Prevents the finalizer from disposing the waiter a second time.
            GC.SuppressFinalize(this);
        }

        // This is the only thing that really has to be called by the other side, all other methods can be called internally
        public void SetReplyHandled()
        {
            // Releases whatever is blocked on the waiter by clearing its waiting state.
            m_waiter.DropWaitingState();
        }


        // internal methods
        public void SetTimeoutMilliseconds(uint timeoutMilliseconds)
        {
            m_timeoutMilliseconds = timeoutMilliseconds;
        }

        public uint GetActualTimeoutMilliseconds()
        {
            // Setting 5000 returns 5000; leaving it unset or setting 0 returns 20000, so there is
            // no way to ask for a zero timeout.
            return m_timeoutMilliseconds > 0? m_timeoutMilliseconds: DEFAULT_TIMEOUT_MS;
        }
    }

    // The class CvnDatabaseRequester (wrapped by CvnAsyncDatabase) forwards database requests to the DatabasePerformer class inside CvnDalvaTo.
    //
    // Most methods have two 'faces'
    // - one notification style face, that takes a reply callback and returns whether the request was started;
    // - one .net async-task style face, that returns a .net Task object;
    // With these 2 faces, an application can choose from either approach.
    public class CvnAsyncDatabase : ContextDispatcher, IDisposable
    {
        /// <summary>
        /// Owned requester that does the actual forwarding; it is disposed by either Dispose path.
        /// </summary>
        private CvnDatabaseRequester m_base;

        public CvnAsyncDatabase(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks) : base(postCallbacks)
        {
            m_base = new CvnDatabaseRequester(hRecorder);
        }
        ~CvnAsyncDatabase()
        {
            this.Dispose(false);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (m_base != null)
                {
                    m_base.Dispose();
                }
            }
            else
            {
                if (m_base != null)
                {
                    m_base.Dispose();
                }
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class CvnDatabaseRequester : IDisposable
    {
        /// <summary>
        /// Performer built from the recorder; every request and status query in this class is
        /// delegated to it.
        /// </summary>
        private DatabasePerformer m_performer;

        public CvnDatabaseRequester(ICvnRecorder hRecorder)
        {
            m_performer = new DatabasePerformer(hRecorder);
        }
        ~CvnDatabaseRequester()
        {
            this.Dispose(false);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (m_performer != null)
                {
                    m_performer.Dispose();
                }
            }
            else
            {
                if (m_performer != null)
                {
                    m_performer.Dispose();
                }
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        // interface
        public Status GetActivationStatus()
        {
            Status currentStatus = m_performer.GetActivationStatus();

            return currentStatus;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestActivate(DatabaseDescriptor dbParam, ReplyCbk<MqsResult> callback)
        {
            // The callback goes to the performer unchanged, and a false return means the request
            // did not start.
            bool startedOk = m_performer.RequestActivate(dbParam, callback);

            return startedOk;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            bool startedOk = m_performer.RequestDeactivate(callback);

            return startedOk;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetListOfDbTxs(ReplyCbk<DataReply<SiteIdentity []>> callback)
        {
            bool startedOk = m_performer.RequestGetListOfDbTxs(callback);

            return startedOk;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetListOfDbDevices(MqsSiteAddress dbTx, uint requestID, ReplyCbk<ContextDataReply<DeviceIdentity [], uint>> callback)
        {
            // requestID travels with the request, and the reply type carries a uint context of the
            // same kind.
            bool startedOk = m_performer.RequestGetListOfDbDevices(dbTx, requestID, callback);

            return startedOk;
        }
        
        public Task<MqsResult> Activate(DatabaseDescriptor dbParam)
        {
            // The method group is converted to a Func so that it can be passed to TaskDoer.Run as
            // a request-starting delegate.
            Func<DatabaseDescriptor, ReplyCbk<MqsResult>, bool> requestActivate = m_performer.RequestActivate;

            // MqsResult.Error is supplied as Run's default result argument.
            Task<MqsResult> task = TaskDoer<MqsResult>.Run(dbParam, requestActivate, MqsResult.Error);

            return task;
        }
        public Task<MqsResult> Deactivate()
        {
            Func<ReplyCbk<MqsResult>, bool> requestDeactivate = m_performer.RequestDeactivate;

            Task<MqsResult> task = TaskDoer<MqsResult>.Run(requestDeactivate, MqsResult.Error);

            return task;
        }
        public Task<DataReply<SiteIdentity []>> GetListOfDbTxs()
        {
            Func<ReplyCbk<DataReply<SiteIdentity []>>, bool> requestGetListOfDbTxs = m_performer.RequestGetListOfDbTxs;

            // The default reply is built with null data for Run's default argument.
            DataReply<SiteIdentity []> defaultRetValue = new DataReply<SiteIdentity []>(null);

            Task<DataReply<SiteIdentity []>> task = TaskDoer<DataReply<SiteIdentity []>>.Run(requestGetListOfDbTxs, defaultRetValue);

            return task;
        }
        public Task<ContextDataReply<DeviceIdentity [], uint>> GetListOfDbDevices(MqsSiteAddress dbTx, uint requestID)
        {
            Func<MqsSiteAddress, uint, ReplyCbk<ContextDataReply<DeviceIdentity [], uint>>, bool> requestGetListOfDbDevices = m_performer.RequestGetListOfDbDevices;

            // The default reply is built from requestID, so it carries the same context as the
            // request.
            ContextDataReply<DeviceIdentity [], uint> defaultRetValue = new ContextDataReply<DeviceIdentity [], uint>(requestID);

            // The explicit type arguments select the Run overload that takes two request arguments
            // before the delegate.
            Task<ContextDataReply<DeviceIdentity [], uint>> task = TaskDoer<ContextDataReply<DeviceIdentity [], uint>>.Run<MqsSiteAddress, uint>(dbTx, requestID, requestGetListOfDbDevices, defaultRetValue);

            return task;
        }
    }
}
