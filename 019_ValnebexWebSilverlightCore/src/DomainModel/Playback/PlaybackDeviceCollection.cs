/*
 * Observable list of playback devices that XML serialization reads and writes under a
 * PlaybackDevices root with no namespace.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    [XmlRoot("PlaybackDevices", Namespace = "")]
    public class PlaybackDeviceCollection : ObservableCollection<PlaybackDevice>
    {
    }
}
