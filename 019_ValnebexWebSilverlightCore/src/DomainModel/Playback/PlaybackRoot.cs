using System.ComponentModel;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    /// <summary>
    /// The root of the playback tree: the playback sites, filled from list-playback-sites.
    /// </summary>
    public class PlaybackRoot : NotifyPropertyChangedBase
    {
        private readonly PlaybackSiteCollection _playbackSites = new PlaybackSiteCollection();

        public PlaybackSiteCollection PlaybackSites
        {
            get { return _playbackSites; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }
    }
}
