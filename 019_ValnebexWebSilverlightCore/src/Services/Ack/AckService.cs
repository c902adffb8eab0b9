/*
 * Holds the static SendAckToServer entry that SendAckAction calls and a callback shaped for an
 * asynchronous web request's completion; both method bodies are empty, so a call returns at once
 * without sending anything.
 */
namespace Valnebex.Web.Silverlight.Core.Services.Ack
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Net;
    using global::System.Text;
    using global::System.Windows.Threading;
    using Valnebex.Web.Silverlight.Core.AppModel;
    using Valnebex.Web.Silverlight.Core.Data;
    using Valnebex.Web.Silverlight.Core.DomainModel;
    using Valnebex.Web.Silverlight.Core.Services.Logs;

    /// <summary>
    /// Sends an "ACK"
    /// </summary>
    public class AckService
    {
        /// <summary>
        /// Sends an ACK.
        /// </summary>
        public static void SendAckToServer()
        {
        }

        private static void HttpWebRequest_AckRequestCompleted(IAsyncResult result)
        {
        }
    }
}
