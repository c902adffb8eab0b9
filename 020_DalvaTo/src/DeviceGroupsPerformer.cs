/*
 * Binds a native CqxiDeviceGroups object to managed code. It owns the native pointer, receives the
 * object's listener replies, converts each e_CQ_RESULT with ResultBuilder and hands the resulting
 * MqsResult to that operation's replier. The group's device count is read from the native object
 * directly. The native object is destroyed through Dispose or the finalizer.
 */
using System;

namespace DalvaTo
{
    internal unsafe partial class DeviceGroupsPerformer : CqxiDeviceGroups.IDeviceGroupsListener, IDisposable
    {
        /// <summary>
        /// Owned native object; set to null once destroyed.
        /// </summary>
        private unsafe CqxiDeviceGroups* m_pBase;
        private readonly CbkReplier<MqsResult> m_activateReplier;
        private readonly CbkReplier<MqsResult> m_deactivateReplier;
        private readonly CbkReplier<MqsResult> m_getDeviceGroupByNameReplier;


        #region IDisposable Members 

        // ring the automatic disposal alarm
        ~DeviceGroupsPerformer()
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
        // - false if called from ~DeviceGroupsPerformer()
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches reach PVT_DisposeRecorder, so the native destructor runs on either
            // path.
            if (disposing)
            {
                PVT_DisposeManagedObjects();
            }
            else
            {
                PVT_DisposeRecorder();
            }
        }

        private void PVT_DisposeManagedObjects()
        {
            PVT_DisposeRecorder();
        }
        private void PVT_DisposeRecorder()
        {
            // The null check together with clearing the pointer makes every disposal after the
            // first do nothing.
            if (m_pBase != null)
            {
                Native.CqDeviceGroups_dtor(m_pBase);
                m_pBase = null;
            }
        }
        #endregion

        //
        // Implementation information of CqxiDeviceGroups.IDeviceGroupsListener
        // 
        public virtual void OnActivateReply(e_CQ_RESULT result)
        {
            MqsResult status = ResultBuilder.ToManaged(result);
            m_activateReplier.HandleReply(status);
        }
        public virtual void OnDeactivateReply(e_CQ_RESULT result)
        {
            MqsResult status = ResultBuilder.ToManaged(result);
            m_deactivateReplier.HandleReply(status);
        }
        public virtual void OnGetDeviceGroupByNameReply(e_CQ_RESULT result)
        {
            MqsResult status = ResultBuilder.ToManaged(result);
            // Only the status is forwarded; this reply carries no group data.
            m_getDeviceGroupByNameReplier.HandleReply(status);
        }

        public UInt32 GetDeviceNumberInGroup()
        {
            // The count is read from the native object at call time by reinterpreting the pointer
            // as CqxDeviceGroups*, with no callback involved.
            var count = Native.CqDeviceGroups_GetGroupNumDevices((CqxDeviceGroups*)m_pBase);
            return count;
        }
    }
}
