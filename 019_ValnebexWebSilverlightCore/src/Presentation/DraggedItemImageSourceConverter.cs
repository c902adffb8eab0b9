/*
 * Maps a dragged tree item to the resource path of its icon by comparing the item's exact runtime
 * type, so a subclass of a listed type falls through to the empty string. Playback sites are also
 * split by SiteType: Kollector sites get the recorder icon also used for live sites, and other
 * playback sites get the workstation icon. The path is returned as a string for the binding target
 * to convert.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Groups;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    /// <summary>
    /// Converter for the image of a dragged item
    /// </summary>
    public class DraggedItemImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Converts the given object.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The converter parameter.</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Path of the image for the dragged item, or an empty string</returns>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // value must not be null, since GetType is called on it directly.
            if (value.GetType() == typeof(LiveSite))
            {

                return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Recorder.png";
            }
            else if (value.GetType() == typeof(PlaybackSite)) 
            {
                var site = value as PlaybackSite;
                if (site.Type == SiteType.Kollector)
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Recorder.png";
                else
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Workstation.png";
            }
            else if (value.GetType() == typeof(Group))
            {
                return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/GroupCluster.png";
            }
            else if (value.GetType() == typeof(PlaybackCamera) || value.GetType() == typeof(LiveSimpleCamera))
            {
                // PlaybackCamera and LiveSimpleCamera share one icon, while LivePtzCamera is
                // matched separately for the PTZ icon.
                return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Camera.png";
            }
            else if (value.GetType() == typeof(LivePtzCamera))
            {
                return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraPtz.png";
            }
            else if (value.GetType() == typeof(LiveMicrophone))
            {
                return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Microphone.png";
            }
            else
            {
                return "";
            }
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // One-way converter: converting back always throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
