/*
 * Converts a hex color string to a Color for data binding, parsing it the same way as the brush
 * converter, and turns a Color back into text through its own ToString.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;

namespace ELREBEX.Framework.ValueConverters
{
    public class ArgbString2ColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strColor = value.ToString();
            strColor = strColor.Replace("#", "");
            // Alpha starts at 255 and is replaced only when the string, once '#' is removed, is
            // exactly eight characters long; for example, "0000FF" becomes opaque blue.
            byte A = System.Convert.ToByte("ff", 16);
            byte offset = 0;

            if (strColor.Length == 8)
            {
                A = System.Convert.ToByte(strColor.Substring(offset, 2), 16);
                offset += 2;
            }

            //RGB
            byte R = System.Convert.ToByte(strColor.Substring(offset, 2), 16);
            offset += 2;
            byte G = System.Convert.ToByte(strColor.Substring(offset, 2), 16);
            offset += 2;
            byte B = System.Convert.ToByte(strColor.Substring(offset, 2), 16);

            Color result = Color.FromArgb(A, R, G, B);

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast straight to Color, so ConvertBack expects a Color and not a brush.
            return ((Color)value).ToString();
        }

        #endregion
    }
}
