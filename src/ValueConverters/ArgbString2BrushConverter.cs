/*
 * Converts between a hex color string and a SolidColorBrush for data binding. Convert removes '#',
 * reads an optional alpha pair and then three RGB pairs, and ConvertBack writes the brush color
 * back out as '#AARRGGBB'.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;

namespace ELREBEX.Framework.ValueConverters
{
    public class ArgbString2BrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives a black brush and skips parsing.
            if (value == null)
            {
                return new SolidColorBrush(Colors.Black);
            }

            string strColor = value.ToString();
            strColor = strColor.Replace("#", "");
            byte A = System.Convert.ToByte("ff", 16);
            byte offset = 0;

            // Only an eight-character string carries alpha: "#80FF0000" gives A=0x80, R=0xFF, G=0,
            // B=0, while "#FF8800" keeps A=255 and reads R=0xFF, G=0x88, B=0.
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

            return new SolidColorBrush(result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush res = value as SolidColorBrush;
            // The "X2" format pads each channel to two uppercase hex digits, so opaque red comes
            // back as "#FFFF0000".
            return "#" + res.Color.A.ToString("X2") + res.Color.R.ToString("X2") + res.Color.G.ToString("X2") + res.Color.B.ToString("X2");
        }

        #endregion
    }
}
