/*
 * Gives true when the bound playback speed matches the speed named by the button's converter
 * parameter, so each speed button can show whether it is the selected one. Converting back isn't
 * supported and yields null.
 */
namespace Valnebex.Web.Silverlight.Core.Presentation
{
    using global::System;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Ink;
    using global::System.Windows.Media.Animation;
    using global::System.Windows.Data;
    using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

    /// <summary>
    /// Converter used to determine if a given button represents
    /// the selected play speed
    /// </summary>
    public class PlaybackSpeedButtonConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            float parsedSiblingValue = 0.0f;
            bool isButtonSelected = false;

            PlaybackSpeedEnum selectedPlaySpeed = (PlaybackSpeedEnum)value;
            string buttonPlaySpeedValue = parameter as string;

            // Parsing uses the invariant culture, so the parameter needs a dot as its decimal
            // separator whatever the user's locale. A missing or unparsable parameter leaves 0.
            float.TryParse(
                buttonPlaySpeedValue,
                global::System.Globalization.NumberStyles.Float | global::System.Globalization.NumberStyles.AllowThousands,
                global::System.Globalization.CultureInfo.InvariantCulture,
                out parsedSiblingValue);
            // The parsed speed is scaled by 100 and truncated to an int before the enum cast. For
            // example, "1.5" gives 150 and "0.5" gives 50.
            PlaybackSpeedEnum buttonPlaySpeed = (PlaybackSpeedEnum)((int)(parsedSiblingValue * 100.0f));

            isButtonSelected = selectedPlaySpeed == buttonPlaySpeed;
            
            return isButtonSelected;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
