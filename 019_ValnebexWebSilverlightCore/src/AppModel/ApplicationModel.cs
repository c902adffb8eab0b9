/*
 * Holds the current master view model and raises a change notification on every assignment, even
 * when the same instance is set again.
 */
using System.ComponentModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Video;
using Valnebex.Web.Silverlight.Core.Services.LiveTree;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;


namespace Valnebex.Web.Silverlight.Core.AppModel
{
    public class ApplicationModel : NotifyPropertyChangedBase
    {
        private MasterViewModel _currentMasterViewModel;
        public MasterViewModel CurrentMasterViewModel
        {
            get { return _currentMasterViewModel; }
            set
            {
                _currentMasterViewModel = value;
                OnPropertyChanged("CurrentMasterViewModel");
            }
        }
    }
}
