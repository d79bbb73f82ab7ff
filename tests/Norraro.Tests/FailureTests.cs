/*
 * Checks how the app copes when the fair's server lacks an endpoint or answers with unusable data.
 * Data screens must end idle and show their empty state. The links store must empty itself after a
 * failed reload. News details must be fetched again after a failure, but not after a success. Each
 * test gets its own server over a fresh copy of the data: Serve's null entries delete that
 * endpoint's file, so the server answers 404, and Change edits the copy while the test runs.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Norraro.Services;
using Norraro.ViewModels;
using Norraro.Views;
using Xamarin.Forms;
using Xunit;
using static Norraro.Tests.TestPhone;

namespace Norraro.Tests
{
    public class FailureTests
    {
        [Fact]
        public async Task DataScreensShowComingSoonOrNothingWhenTheServerFails()
        {
            // The vinum data is served, but its only exhibitor has no link and no labels, and the
            // test expects the page to count that as having no items.
            var vinum = "{\"testo\": \"t\", \"img\": \"i\", \"espositori\": [{\"nome\": \"Senza link\", \"localita\": \"Alba\", \"provincia\": \"CN\", \"regione\": \"Piemonte\", \"etichette\": []}]}";
            // Deleting espositori, beer and video makes those three endpoints answer 404, while
            // vinum2 answers the reduced JSON above.
            using var server = Serve(("espositori", null), ("beer", null), ("video", null), ("vinum2", vinum));
            var mainPage = await Start();

            var exhibitors = await Open<ExhibitorsPage>(mainPage, "ESPOSITORI");
            // The page opens before loading ends, so Until polls until the view model both reports
            // no items and has stopped loading; if that never happens within 10 s the test fails
            // with a timeout.
            await Until(() => ((ExhibitorsViewModel)exhibitors.BindingContext).WithoutItems && !((BaseViewModel)exhibitors.BindingContext).IsBusy);
            Assert.True(Find<Label>(exhibitors, l => l.Text == "COMING SOON").IsVisible);

            var vinumPage = await Open<VinumPage>(mainPage, "vinum_home");
            var vinumModel = (VinumViewModel)vinumPage.BindingContext;
            await Until(() => !vinumModel.IsBusy);
            Assert.True(vinumModel.WithoutItems);
            Assert.True(Find<Label>(vinumPage, l => l.Text == "COMING SOON").IsVisible);

            var beer = await Open<BeerAndCoPage>(mainPage, "beer_home");
            await Until(() => !((BaseViewModel)beer.BindingContext).IsBusy);
            Assert.True(((BeerAndCoViewModel)beer.BindingContext).WithoutItems);

            var media = await Open<MediaPage>(mainPage, "MEDIA");
            await Until(() => !((BaseViewModel)media.BindingContext).IsBusy);
            // The media screen is checked only by its empty list, not by a coming-soon label.
            Assert.Empty(((MediaViewModel)media.BindingContext).Items);
        }

        [Fact]
        public async Task LinksSplitTheExternalSitesAndAFailedLoadLeavesNone()
        {
            // Splitting on ';' keeps empty pieces, so "a.example;;b.example;" gives four entries,
            // the last one empty from the trailing separator; coupon is absent and is expected as
            // "".
            using var server = Serve(("link", "{\"programma\": \"https://p.example\", \"siti-esterni\": \"a.example;;b.example;\"}"));
            await Start();

            Assert.Equal(new[] { "a.example", "", "b.example", "" }, LinksDataStore.Instance.ExternalSitesUrls);
            Assert.Equal("https://p.example", LinksDataStore.Instance.Program);
            Assert.Equal("", LinksDataStore.Instance.Coupon);

            Change("link", null);
            // Phone.Run returns the task of LoadLinks, so the outer await runs it on the phone and
            // the inner await waits for the load, which now meets a 404 and leaves the links
            // invalid and empty.
            await await Phone.Run(() => LinksDataStore.Instance.LoadLinks());
            Assert.False(LinksDataStore.DataIsValid);
            Assert.Equal("", LinksDataStore.Instance.Program);
            Assert.Empty(LinksDataStore.Instance.ExternalSitesUrls);
        }

        [Fact]
        public async Task NewsDetailsAreFetchedOnceAndAgainAfterAFailure()
        {
            using var server = Serve();
            var news = File.ReadAllText(Path.Combine(DataFolder, "news.json"));
            var store = NewsDataStore.Instance;
            // Loads the list first so that id 2 is known to the store before details are asked
            // for.
            await store.GetItemsAsync(true);

            // With an empty news array the server finds no id 2 for news-dettaglio and answers
            // 404, so the listed item comes back without details and without a title; id 99 is not
            // listed at all and gives null.
            Change("news", "[]");
            var failed = await store.GetItemAsync(2);
            Assert.False(failed.DetailsLoaded);
            Assert.Null(failed.Title);
            Assert.Null(await store.GetItemAsync(99));

            Change("news", news);
            Assert.Equal("Nell'Arena Stars Cooking lo chef dell'orto", (await store.GetItemAsync(2)).Title);

            // The server text changes but the title stays, so details are kept after the first
            // successful fetch and not asked for again.
            Change("news", news.Replace("lo chef dell'orto", "cambiato"));
            Assert.Equal("Nell'Arena Stars Cooking lo chef dell'orto", (await store.GetItemAsync(2)).Title);
        }
    }
}
