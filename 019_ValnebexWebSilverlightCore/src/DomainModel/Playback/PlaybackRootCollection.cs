using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.Presentation;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    /// <summary>
    /// Represents the special case where a collection of PlaybackRoot items 
    /// needs to be serialized.
    /// </summary>
    public class PlaybackRootCollection : ObservableCollection<PlaybackRoot>
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the collection before
        /// it adds the deserialized PlaybackRoot items.
        /// </summary>
        public PlaybackRootCollection()
            : base()
        {
        }
    }
}
