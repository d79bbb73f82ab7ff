/*
 * On resume the app must delete the web view cache, clear its cookies and reload the links, but
 * when the programme page is shown it must do none of these.
 */
using System.IO;
using System.Threading.Tasks;
using Android;
using Android.Webkit;
using Norraro.Services;
using Norraro.Views;
using Xunit;
using static Norraro.Tests.TestPhone;

namespace Norraro.Tests
{
    public class ResumeTests
    {
        /// <summary>
        /// The web view cache file, which the helper creates empty so that its deletion can be
        /// checked.
        /// </summary>
        static readonly string Cache = Path.Combine(Phone.DatabasesFolder, "webviewCache.db");

        /// <summary>
        /// Plants a cache file and a cookie, then serves a link.json whose ticket URL is replaced
        /// by link, then pauses and resumes the phone; the last empty Run waits for work already
        /// queued on the phone.
        /// </summary>
        static async Task ComeBackWithANewTicketLink(string link)
        {
            Directory.CreateDirectory(Phone.DatabasesFolder);
            File.WriteAllText(Cache, "");
            CookieManager.Instance.SetCookie("https://www.cookingfair.example", "sessione=2");
            var links = File.ReadAllText(Path.Combine(DataFolder, "link.json"));
            // The current BuyTicket value is used as the text to replace, so this works on the
            // second call too, after the first reload changed it.
            Change("link", links.Replace(LinksDataStore.Instance.BuyTicket, link));
            await Phone.Pause();
            await Phone.Resume();
            await Phone.Run(() => { });
        }

        [Fact]
        public async Task ResumingClearsTheWebCacheAndReloadsTheLinksExceptOnTheProgramme()
        {
            using var server = Serve();
            var mainPage = await Start();

            await ComeBackWithANewTicketLink("https://www.cookingfair.example/biglietti-2");
            // The reload happens asynchronously after resume, so the test polls for the new ticket
            // link.
            await Until(() => LinksDataStore.Instance.BuyTicket == "https://www.cookingfair.example/biglietti-2");
            Assert.False(File.Exists(Cache));
            Assert.False(CookieManager.Instance.HasCookies());

            await Open<ProgramPage>(mainPage, "PROGRAMMA");
            await ComeBackWithANewTicketLink("https://www.cookingfair.example/biglietti-3");
            // On the programme page the links stay valid but keep the biglietti-2 link, and the
            // cache file and the cookie survive.
            Assert.True(LinksDataStore.DataIsValid);
            Assert.Equal("https://www.cookingfair.example/biglietti-2", LinksDataStore.Instance.BuyTicket);
            Assert.True(File.Exists(Cache));
            Assert.True(CookieManager.Instance.HasCookies());
        }
    }
}
