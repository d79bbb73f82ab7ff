/*
 * Binding converter that wraps a string in an HtmlWebViewSource for a WebView. Converting back
 * throws NotSupportedException, so use it only in one-way bindings.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Norraro.Converters
{
    public class HtmlTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is string)
            {
                return new HtmlWebViewSource() { Html = value as string };
            }
            // Null and non-string values get an empty page rather than null, so the target always
            // receives a source.
            return new HtmlWebViewSource() { Html = "" };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
