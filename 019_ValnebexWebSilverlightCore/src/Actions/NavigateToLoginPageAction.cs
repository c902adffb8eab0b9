/*
 * Logs the user out from a button by tearing down the events, streams and stream acknowledgement
 * managers, then replacing the current master view model with a LoginViewModel flagged as already
 * logged in.
 */
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.Ack;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class NavigateToLoginPageAction : TriggerAction<Button>
    {
        protected override void Invoke(object parameter)
        {
            EventsManager.Destroy();
            StreamsManager.Destroy();
            StreamsAckManagementService.Destroy();

            ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel = new LoginViewModel { WasAlreadyLoggedIn = true };
        }
    }
}
