using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
  /// <summary>
  /// Represents a collection of <see cref="PlaybackSite"/> objects that can be individually accessed by index.
  /// </summary>
  /// <remarks>
  /// This representation is for the collection of <see cref="PlaybackSite"/> that exists by itself, without the <see cref="PlaybackTree"/> that
  /// should be its parent.
  /// </remarks>
  [XmlRoot("Sites", Namespace = "")]
  public class PlaybackSiteCollection : ObservableCollection<PlaybackSite>
  {
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to build the collection for the
    /// "Sites" root element.
    /// </summary>
    public PlaybackSiteCollection()
    {
    }
  }
}
