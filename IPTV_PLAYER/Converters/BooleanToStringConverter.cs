using System;
using System.Globalization;
using Xamarin.Forms;

namespace IPTV_PLAYER.Converters
{
    /// <summary>
    /// ConverterParameter "text if true|text if false"; Yes and No without one.
    /// </summary>
    public class BooleanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] texts = (parameter as string ?? "Yes|No").Split('|');
            return value is bool b && b ? texts[0] : texts[1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
