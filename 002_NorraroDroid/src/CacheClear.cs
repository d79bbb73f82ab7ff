using Android.Webkit;
using Xamarin.Forms;

[assembly: Dependency(typeof(Norraro.Droid.CacheClear))]

namespace Norraro.Droid
{
    /// <summary>
    /// Clears the web view's cookies and its cache database, webviewCache.db.
    /// </summary>
    public class CacheClear : ICacheClear
    {
        public void ClearCache()
        {
            CookieManager cookieManager = CookieManager.Instance;
            if (cookieManager != null)
            {
                cookieManager.RemoveAllCookie();
            }

            Android.App.Application.Context.DeleteDatabase("webviewCache.db");
        }
    }
}
