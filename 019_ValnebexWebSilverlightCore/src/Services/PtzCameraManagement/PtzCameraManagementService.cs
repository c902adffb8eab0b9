/*
 * Sends PTZ commands over HTTP through one shared instance. RequestPerformPtzAction builds the
 * query URL from the source host, camera context, numeric command and two parameters, starts an
 * asynchronous GET and returns at once. OnReplyPerformPtzAction later parses the reply and logs
 * its description when the result is not OK. Callers learn only whether the request could be
 * started, not whether the camera acted on it.
 */
using System;
using System.Net;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement
{
    /// <summary>
    /// Sends PTZ commands for a live camera stream: ptz-action?cameracontext=&amp;action=&amp;param1=&amp;param2=.
    /// </summary>
    public class PtzCameraManagementService
    {
        /// <summary>
        /// With a private constructor, this is the only instance.
        /// </summary>
        private static readonly PtzCameraManagementService s_instance = new PtzCameraManagementService();

        private PtzCameraManagementService()
        {
        }

        public static PtzCameraManagementService Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Sends the command; false when it could not be sent. A refused command is logged.
        /// </summary>
        public bool RequestPerformPtzAction(ulong nCameraContext, PtzCommandEnum command, ulong nParam1, ulong nParam2)
        {
            // The command is cast to its numeric value. For example, context 12, a command whose
            // value is 5, and parameters 3 and 0 give
            // ...ptz-action?cameracontext=12&action=5&param1=3&param2=0.
            string sRequest = string.Format("{0}ptz-action?cameracontext={1}&action={2}&param1={3}&param2={4}",
                SourceHost.BasicUrl, nCameraContext, (ulong)command, nParam1, nParam2);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                // Only exceptions thrown while starting the request are caught here. Anything that
                // goes wrong later shows up only in the callback's log entry.
                request.BeginGetResponse(OnReplyPerformPtzAction, request);
            }
            catch (Exception e)
            {
                LogService.LogError("PtzCameraManagementService::RequestPerformPtzAction: " + e.Message);
                return false;
            }
            return true;
        }

        private void OnReplyPerformPtzAction(IAsyncResult result)
        {
            // The reply is parsed as a plain Response because only its Header is examined.
            Response response = ResponseHelper.GetResponseFromString(ResponseHelper.GetResponseString(result));
            if (!ResponseHelper.IsResponseOk(response))
            {
                LogService.LogError("PtzCameraManagementService::OnReplyPerformPtzAction: " + response.Header.Description);
            }
        }
    }
}
