/*
 * Forwards each firing of its trigger to the static AckService.SendAckToServer, ignoring both the
 * parameter and the Panel it is attached to.
 */
namespace Valnebex.Web.Silverlight.Core.Actions
{
    using global::System.Windows.Controls;
    using Valnebex.Web.Silverlight.Core.Interactivity;
    using Valnebex.Web.Silverlight.Core.Services.Ack;

    /// <summary>
    /// Sends an "ACK".
    /// </summary>
    public class SendAckAction : TriggerAction<Panel>
    {
        protected override void Invoke(object parameter)
        {
            AckService.SendAckToServer();
        }
    }
}
