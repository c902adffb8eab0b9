using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace DalvaTo
{
    /// <summary>
    /// The LorraVel WDK for communicating with MQS's network connection.
    /// </summary>
    public class CvnNetRequester : IDisposable
    {
        /// <summary>
        /// Every public call forwards to this performer. It is created in the constructor and
        /// released on dispose.
        /// </summary>
        private NetPerformer m_performer;

        /// <summary>
        /// Constructs a new CvnNetRequester which will share the connection to
        /// the CapXLive server that was set up by hRecorder.
        /// </summary>
        public CvnNetRequester(ICvnRecorder hRecorder)
        {
            m_performer = new NetPerformer(hRecorder);
        }
        private void Destroy()
        {
            this.ReleasePerformer();
        }
        private void ReleasePerformer()
        {
            // Skipped when no performer exists.
            if (m_performer != null)
            {
                m_performer.Dispose();
            }
        }

        /// <summary>
        /// Request a login using this UserID and Password.
        ///
        /// Returns true if the request is launched, false if there was an error in the parameters.
        ///
        /// The reply callback will be called when the result is known.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestLogin(string sUserName, string sPassword, ReplyCbk<DataReply<MqsAuthorizationInfo>> callback)
        {
            // The bool crosses native boundaries as one byte because of MarshalAs U1. The value is
            // passed straight through, and the callback fires later from the performer's reply
            // handler.
            bool value = m_performer.RequestLogin(sUserName, sPassword, callback);
            return value;
        }

        /// <summary>
        /// Request a logout.
        ///
        /// Returns true if the request is launched, false if there was an error in the parameters.
        ///
        /// The reply callback will be called when the result is known.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestLogout(ReplyCbk<MqsResult> callback)
        {
            bool value = m_performer.RequestLogout(callback);
            return value;
        }

        /// <summary>
        /// Retrieves the name and current permission level of the user that is currently
        /// logged in.
        ///
        /// Returns true if the request is launched, false if there was an error in the parameters.
        ///
        /// The reply callback will be called when the result is known.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetCurrentUserDetails(ReplyCbk<DataReply<CurrentUserDetails>> callback)
        {
            bool value = m_performer.RequestGetCurrentUserDetails(callback);
            return value;
        }

        /// <summary>
        /// Requests a report of all of the sites of a given type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetListOfSites(MqsDeviceTypeFlag deviceTypes, ReplyCbk<DataReply<MqsSite[]>> cb)
        {
            bool value = m_performer.RequestGetListOfSites(deviceTypes, cb);
            return value;
        }

        /// <summary>
        /// Requests the address of the site holding a device's recording for the given time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetRecordingSite(MqsDeviceAddress devAddr, DateTime recordingTime, uint numRecordingDurationSeconds, ReplyCbk<DataReply<MqsSiteAddress>> cb)
        {
            bool value = m_performer.RequestGetRecordingSite(devAddr, recordingTime, numRecordingDurationSeconds, cb);
            return value;
        }

        /// <summary>
        /// Retrieves a device's additional data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestGetDeviceAdditionalData(MqsDeviceAddress devAddr, ReplyCbk<DataReply<MqsDeviceAdditionalData>> cb)
        {
            bool value = m_performer.RequestGetDeviceAdditionalData(devAddr, cb);
            return value;
        }

        public Task<DataReply<MqsAuthorizationInfo>> Login(string sUserName, string sPassword)
        {
            // Each Task wrapper hands the performer's Request method to TaskDoer as a delegate.
            // The callback and Task routes therefore reach the same performer method.
            Func<string, string, ReplyCbk<DataReply<MqsAuthorizationInfo>>, bool> f = m_performer.RequestLogin;
            return TaskDoer<DataReply<MqsAuthorizationInfo>>.Run(sUserName, sPassword, f, null);
        }
        public Task<MqsResult> Logout()
        {
            Func<ReplyCbk<MqsResult>, bool> f = m_performer.RequestLogout;
            // Logout passes MqsResult.Error where the DataReply calls pass null. Keep this value
            // in the same type as the task's result.
            return TaskDoer<MqsResult>.Run(f, MqsResult.Error);
        }

        public Task<DataReply<CurrentUserDetails>> GetCurrentUserDetails()
        {
            Func<ReplyCbk<DataReply<CurrentUserDetails>>, bool> f = m_performer.RequestGetCurrentUserDetails;
            return TaskDoer<DataReply<CurrentUserDetails>>.Run(f, null);
        }

        public Task<DataReply<MqsSite[]>> GetListOfSites(MqsDeviceTypeFlag deviceTypes)
        {
            Func<MqsDeviceTypeFlag, ReplyCbk<DataReply<MqsSite[]>>, bool> f = m_performer.RequestGetListOfSites;
            return TaskDoer<DataReply<MqsSite[]>>.Run(deviceTypes, f, null);
        }

        public Task<DataReply<MqsSiteAddress>> GetRecordingSite(MqsDeviceAddress devAddr, DateTime recordingTime, uint numRecordingDurationSeconds)
        {
            // The delegate's parameter order must match the arguments given to Run: address, time,
            // seconds, then the callback.
            Func<MqsDeviceAddress, DateTime, uint, ReplyCbk<DataReply<MqsSiteAddress>>, bool> f = m_performer.RequestGetRecordingSite;
            return TaskDoer<DataReply<MqsSiteAddress>>.Run(devAddr, recordingTime, numRecordingDurationSeconds, f, null);
        }

        public Task<DataReply<MqsDeviceAdditionalData>> GetDeviceAdditionalData(MqsDeviceAddress devAddr)
        {
            Func<MqsDeviceAddress, ReplyCbk<DataReply<MqsDeviceAdditionalData>>, bool> f = m_performer.RequestGetDeviceAdditionalData;
            return TaskDoer<DataReply<MqsDeviceAdditionalData>>.Run(devAddr, f, null);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Both paths end in ReleasePerformer, which disposes the performer and through it its
            // native objects.
            if (disposing) {
                this.Destroy();
            } else {
                this.ReleasePerformer();
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
