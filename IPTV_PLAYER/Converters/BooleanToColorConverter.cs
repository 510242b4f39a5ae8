using System;
using System.Globalization;
using Xamarin.Forms;

namespace IPTV_PLAYER.Converters
{
    /// <summary>
    /// ConverterParameter 3: an entry's border, focused or not; 8: a programme's text, now playing or not.
    /// The colours come from the theme merged at the time.
    /// </summary>
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool on = value is bool b && b;
            switch ($"{parameter}")
            {
                case "3":
                    return ThemeColor(on ? "PrimaryColor" : "Gray-300");
                case "8":
                    return ThemeColor(on ? "PrimaryColor" : "Gray-800");
                default:
                    return Color.Default;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();

        static Color ThemeColor(string key)
            => Application.Current.Resources.TryGetValue(key, out object color) ? (Color)color : Color.Default;
    }
}
