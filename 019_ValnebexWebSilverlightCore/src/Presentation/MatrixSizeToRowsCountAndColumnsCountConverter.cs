/*
 * Maps a cell count to a grid dimension, used for both rows and columns: 1→1, 4→2, 9→3 and 16→4.
 */
using System;
using System.Windows.Data;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class MatrixSizeToRowsCountAndColumnsCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            int size = global::System.Convert.ToInt32(value);

            switch (size)
            {
                case 1:
                    return 1;
                case 4:
                    return 2;
                case 6:
                    // Six cells form a two-row, three-column grid. The result is 3 when the
                    // parameter's text is "Columns" and 2 otherwise. Other sizes return the
                    // original value unchanged.
                    return parameter != null && parameter.ToString() == "Columns" ? 3 : 2;
                case 9:
                    return 3;
                case 16:
                    return 4;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
