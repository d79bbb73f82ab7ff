/*
 * Runs the Xamarin.Forms app in a portrait-only activity that handles rotation and screen-size
 * changes itself, then clears WebView cookies and deletes WebView database files each time the
 * activity is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using System.Xml.Serialization;
using Android.Webkit;
using FFImageLoading.Forms.Platform;

namespace Norraro.Droid
{
    [Activity(Label = "Norraro", Theme = "@style/MainTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both layouts must be assigned before base.OnCreate, which inflates the tab bar and
            // toolbar from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CachedImageRenderer.Init(true);
            LoadApplication(new App());

            // Cookies are cleared after the app is loaded, so WebView sessions start without
            // stored cookies.
            CookieManager cookieManager = CookieManager.Instance;
            if (cookieManager != null)
            {
                cookieManager.RemoveAllCookie();
            }

            try
            {
                // A failure deleting either database file is swallowed, so startup still
                // completes.
                this.DeleteDatabase("webview.db");
                this.DeleteDatabase("webviewCache.db");
            }
            catch
            {
            }
        }
    }
}
