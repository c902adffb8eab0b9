using System.ComponentModel;
using System.Windows;
using System.Windows.Browser;
using Valnebex.Web.Silverlight.Core.AppModel;
using System.Windows.Threading;
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services.GroupsTree;
using Valnebex.Web.Silverlight.Core.Services.LiveTree;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Controls;


namespace Valnebex.Web.Silverlight.Core.Data
{
  /// <summary>
  ///  Encapsulates the logic to bind different data models to the main page according to user information.
  /// </summary>
  public sealed class DataProvider : NotifyPropertyChangedBase
  {
    /// <summary>
    /// Gets the application's data.
    /// </summary>
    /// <value>The data.</value>
    public object Data
    {
      // There is no setter, so bindings read the singleton's current model. Nothing in this class
      // raises PropertyChanged for Data, so a replaced ApplicationModel is not pushed to bindings.
      get
      {
        return ApplicationDataManager.Instance.ApplicationModel;
      }
    }
  }
}
