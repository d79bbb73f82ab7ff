/*
 * Launches the app cold and checks the whole start: the splash activity with its layout comes
 * first, then MainActivity showing home. The links must be loaded by then, and cookies and the web
 * view database files created before launch must be gone. The server's default data supplies the
 * ticket link that is checked.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Android;
using Android.Webkit;
using Norraro.Droid;
using Norraro.Services;
using Norraro.Views;
using Xamarin.Forms;
using Xunit;

namespace Norraro.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task SplashThenMainActivityShowsHomeWithTheLinksAndClearsTheWebData()
        {
            using var server = TestPhone.Serve();
            // Plants a cookie and both web view database files, so their removal during start can
            // be checked.
            CookieManager.Instance.SetCookie("https://www.cookingfair.example", "sessione=1");
            Directory.CreateDirectory(Phone.DatabasesFolder);
            File.WriteAllText(Path.Combine(Phone.DatabasesFolder, "webview.db"), "");
            File.WriteAllText(Path.Combine(Phone.DatabasesFolder, "webviewCache.db"), "");
            var clock = Stopwatch.StartNew();

            TestPhone.Launch();
            // Polls until the splash is the foreground activity, before the app moves on.
            var splash = await TestPhone.Until(() => Phone.ForegroundActivity as SplashActivity);
            Assert.Equal(Resource.Layout.activity_splash, splash.ContentView);
            // Loaded waits for the MainPage and then for valid links.
            var mainPage = await TestPhone.Loaded();

            // At least 2900 ms must pass from launch until the links are loaded, so the splash is
            // not skipped.
            Assert.True(clock.ElapsedMilliseconds >= 2900);
            Assert.IsType<MainActivity>(Phone.ForegroundActivity);
            Assert.IsType<HomePage>(TestPhone.Shown(mainPage));
            Assert.Equal("https://www.cookingfair.example/biglietti", LinksDataStore.Instance.BuyTicket);
            Assert.False(CookieManager.Instance.HasCookies());
            Assert.False(File.Exists(Path.Combine(Phone.DatabasesFolder, "webview.db")));
            Assert.False(File.Exists(Path.Combine(Phone.DatabasesFolder, "webviewCache.db")));
        }
    }
}
