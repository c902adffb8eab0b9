/*
 * Wraps a DeviceGroupsPerformer built around a given recorder. Each device-group operation comes
 * in three forms: a callback request that returns whether it was accepted, a Task built from that
 * request through TaskDoer, and a blocking call that waits on the Task. The device count and index
 * accessors go to the performer directly, with no callback. Disposal, whether explicit or by
 * finalizer, disposes the performer.
 */
using System;
using System.Threading.Tasks;

namespace DalvaTo
{
    public class CvnDeviceGroupsRequester : IDisposable
    {
        /// <summary>
        /// Created in the constructor; every operation of this class ends up in a call on it.
        /// </summary>
        private DeviceGroupsPerformer m_performer;
        public CvnDeviceGroupsRequester(ICvnRecorder hRecorder)
        {
            // The recorder is handed on to the performer; this class keeps no reference to it
            // itself.
            m_performer = new DeviceGroupsPerformer(hRecorder);
        }

        private void PVT_DisposeManagedObjects()
        {
            Dispose_CqxiDeviceGroups();
        }
        private void Dispose_CqxiDeviceGroups()
        {
            m_performer?.Dispose();
        }



        #region Implementation of request interface
        /// <summary>
        /// The returned bool is the performer's answer on accepting the request; the MqsResult
        /// itself arrives later through the callback.
        /// </summary>
        public bool RequestActivate(ReplyCbk<MqsResult> callback)
        {
            bool ok = m_performer.RequestActivate(callback);
            return ok;
        }
        public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
        {
            bool ok = m_performer.RequestDeactivate(callback);
            return ok;
        }
        public bool RequestGetDeviceGroupByName(string groupName, ReplyCbk<MqsResult> callback)
        {
            bool ok = m_performer.RequestGetDeviceGroupByName(groupName, callback);
            return ok;
        }
        #endregion

        #region async API
        public Task<MqsResult> Activate()
        {
            // MqsResult.Error is passed to TaskDoer along with the request delegate;
            // CvnRecorderRequester uses the same value to complete a task when the performer
            // refuses a request.
            Task<MqsResult> task = TaskDoer<MqsResult>.Run((ReplyCbk<MqsResult> callback) => RequestActivate(callback), MqsResult.Error);
            return task;
        }
        public Task<MqsResult> Deactivate()
        {
            Task<MqsResult> task = TaskDoer<MqsResult>.Run((ReplyCbk<MqsResult> callback) => RequestDeactivate(callback), MqsResult.Error);
            return task;
        }
        public Task<MqsResult> GetDeviceGroupByName(string groupName)
        {
            // This overload passes groupName into the delegate as its string argument instead of
            // capturing it in the lambda.
            Task<MqsResult> task = TaskDoer<MqsResult>.Run(groupName, (string str, ReplyCbk<MqsResult> callback) => RequestGetDeviceGroupByName(str, callback), MqsResult.Error);
            return task;
        }
        #endregion

        #region synchron API
        public MqsResult ActivateSync()
        {
            Task<MqsResult> task = Activate();
            // Result blocks the calling thread until the callback completes the task; a faulted
            // task surfaces here as an AggregateException.
            return task.Result;
        }
        public MqsResult DeactivateSync()
        {
            Task<MqsResult> task = Deactivate();
            return task.Result;
        }
        public MqsResult GetDeviceGroupByNameSync(string groupName)
        {
            Task<MqsResult> task = GetDeviceGroupByName(groupName);
            return task.Result;
        }
        #endregion

        #region Immediate access
        /// <summary>
        /// Answered synchronously by the performer, with no callback or Task involved.
        /// </summary>
        public UInt32 GetDeviceNumberInGroup()
        {
            UInt32 nr = m_performer.GetDeviceNumberInGroup();
            return nr;
        }
        public MqsGroupDeviceItem GetDeviceInGroupByIndex(UInt32 idx)
        {
            MqsGroupDeviceItem info = m_performer.GetDeviceInGroupByIndex(idx);
            return info;
        }
        #endregion


        //
        #region IDisposable Members 

        // ring the automatic disposal alarm
        ~CvnDeviceGroupsRequester()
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
        // - false if called from ~CvnDeviceGroupsRequester()
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in Dispose_CqxiDeviceGroups, so the performer is disposed on
            // either path; the null-conditional call skips it when no performer exists.
            if (disposing)
            {
                PVT_DisposeManagedObjects();
            }
            else
            {
                Dispose_CqxiDeviceGroups();
            }
        }

        #endregion
    }
}
