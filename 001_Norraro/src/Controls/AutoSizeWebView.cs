/*
 * A WebView subclass whose only member is a constructor that calls the base one.
 */
using Xamarin.Forms;

namespace Norraro.Controls
{
    public class AutoSizeWebView : WebView
    {
        public AutoSizeWebView():base()
        {           
        }
    }
}
