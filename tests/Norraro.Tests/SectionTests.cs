/*
 * Opens each section through the menu against the default server data, then checks what it shows
 * and what its taps open. Content is found by walking logical children depth first with
 * Descendants. Opened addresses are read through Opens, which clears Phone.LastOpenedUri and polls
 * until a tap sets it again. Each test starts its own server and app, so a section's data can be
 * changed with Change and then reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using FFImageLoading.Forms;
using Norraro.Controls;
using Norraro.Models;
using Norraro.ViewModels;
using Norraro.Views;
using Xamarin.Forms;
using Xunit;
using static Norraro.Tests.TestPhone;

namespace Norraro.Tests
{
    public class SectionTests
    {
        /// <summary>
        /// Label texts in depth-first logical order, so assertions on order or Take depend on the
        /// order the page lays out its labels.
        /// </summary>
        static IEnumerable<string> Texts(Element root) => Descendants(root).OfType<Label>().Select(l => l.Text);

        /// <summary>
        /// Takes either a CachedImage or an Image and casts its source to UriImageSource, so it
        /// throws for file or null sources and is used only where an address is expected.
        /// </summary>
        static string Source(Element image) => ((UriImageSource)((image as CachedImage)?.Source ?? ((Image)image).Source)).Uri.ToString();

        [Fact]
        public async Task TheTicketBarOfEverySectionOpensTheBuyTicketLink()
        {
            using var server = Serve();
            var mainPage = await Start();

            foreach (var entry in new[] { "HOME", "VISITARE", "PROGRAMMA", "OSPITI", "ESPOSITORI", "MAPPA", "NEWS", "MEDIA", "PARTNERS", "vinum_home", "beer_home" })
            {
                await Tap(mainPage.Master, entry);
                // Waits until the shown page is the root of the current navigation page; the
                // ternary gives null, which keeps Until polling, while any other page is on top.
                var page = await Until(() => Shown(mainPage) == ((NavigationPage)mainPage.Detail).RootPage ? Shown(mainPage) : null);
                // Every section carries the ticket bar, and each must open the BuyTicket address
                // from link.json.
                var uri = await Opens(() => Tap(page, "ACQUISTA IL BIGLIETTO ONLINE"));
                Assert.Equal("https://www.cookingfair.example/biglietti", uri.ToString());
            }
        }

        [Fact]
        public async Task ExhibitorsAreListedSearchedByNameAndComingSoonWhenThereAreNone()
        {
            using var server = Serve();
            var page = await Open<ExhibitorsPage>(await Start(), "ESPOSITORI");
            var viewModel = (ExhibitorsViewModel)page.BindingContext;
            var list = Find<ListView>(page);
            var comingSoon = Find<Label>(page, l => l.Text == "COMING SOON");
            IEnumerable<string> Listed() => ((IEnumerable<Exhibitor>)list.ItemsSource).Select(e => e.Name);

            // The default data holds three exhibitors; the wait ends once all three are loaded.
            await Until(() => viewModel.Items.Count == 3);
            Assert.True(list.IsVisible);
            Assert.False(comingSoon.IsVisible);
            // The first two locations get their province in brackets, while the third is shown as
            // the town alone.
            Assert.Equal(new[] { "Pordenone (PN)", "Udine (UD)", "Maniago" }, viewModel.Items.Select(e => e.CompleteLocation));

            // "fORNi" finds "Forni Rossi", so the search ignores case; Listed reads the list's
            // ItemsSource, which is the filtered view, not viewModel.Items.
            await Phone.Run(() => Find<SearchBar>(page).Text = "fORNi");
            Assert.Equal(new[] { "Forni Rossi" }, Listed());
            // A search of a single space lists all three again, so blank text is taken as no
            // filter.
            await Phone.Run(() => Find<SearchBar>(page).Text = " ");
            Assert.Equal(3, Listed().Count());

            // Empties the served exhibitors and refreshes through the list's own command; once the
            // refresh ends, COMING SOON replaces the list.
            Change("espositori", "[]");
            await Phone.Run(() => list.RefreshCommand.Execute(null));
            await Until(() => viewModel.Items.Count == 0 && !list.IsRefreshing);
            Assert.True(comingSoon.IsVisible);
            Assert.False(list.IsVisible);
        }

        [Fact]
        public async Task TheMapShowsTheFairMapImageAndTheArenas()
        {
            using var server = Serve();
            var page = await Open<MapPage>(await Start(), "MAPPA");

            await Until(() => Texts(page).Contains("Arena Pasticceria"));
            Assert.Equal("https://www.foodfair.example/foto/mappa.jpg", Source(page.FindByName<CachedImage>("map_image")));
            // Keeps the one-character texts and the arena names, expecting each arena's number
            // label just before its name.
            Assert.Equal(new[] { "1", "Arena Stars Cooking", "2", "Arena Pasticceria" }, Texts(page).Where(t => t.StartsWith("Arena") || t.Length == 1));
            // The UriImageSource check keeps Source from throwing on images that have no address.
            Assert.Contains(Descendants(page).OfType<CachedImage>(), i => i.Source is UriImageSource && Source(i).EndsWith("arene/stars.jpg"));
        }

        [Fact]
        public async Task TappingAVideoOpensItsUrl()
        {
            using var server = Serve();
            var page = await Open<MediaPage>(await Start(), "MEDIA");
            var viewModel = (MediaViewModel)page.BindingContext;
            var list = Find<ListView>(page);
            await Until(() => viewModel.Items.Count == 2);

            // Selecting the second video opens its address, and the selection is then cleared to
            // null.
            var uri = await Opens(() => Phone.Run(() => list.SelectedItem = viewModel.Items[1]));

            Assert.Equal("https://youtube.example/watch?v=showcooking", uri.ToString());
            Assert.Null(list.SelectedItem);
        }

        [Fact]
        public async Task TappingANewsShowsItsDetailWithThePreviewImageWhenItHasNoDetailImage()
        {
            using var server = Serve();
            var mainPage = await Start();
            var page = await Open<NewsPage>(mainPage, "NEWS");
            var viewModel = (NewsViewModel)page.BindingContext;
            await Until(() => viewModel.Items.Count == 2);

            // The second news has no detail image, so its detail shows the list image
            // arena-elenco.jpg; the first has its own detail image.
            foreach (var (index, image) in new[] { (1, "arena-elenco.jpg"), (0, "apertura-dettaglio.jpg") })
            {
                await Phone.Run(() => Find<ListView>(page).SelectedItem = viewModel.Items[index]);
                var detail = await Until(() => Shown(mainPage) as NewsDetailPage);
                // The first image with an address is taken, which is the news picture rather than
                // any file image on the page.
                Assert.EndsWith(image, Source(Find<Image>(detail, i => i.Source is UriImageSource)));
                if (index == 1)
                {
                    // The first two labels of the detail are the title and the date, and the body
                    // is HTML in the AutoSizeWebView.
                    Assert.Equal(new[] { "Nell'Arena Stars Cooking lo chef dell'orto", "10 aprile 2022" }, Texts(detail).Take(2));
                    Assert.Contains("Orto e cucina", ((HtmlWebViewSource)Find<AutoSizeWebView>(detail).Source).Html);
                }
                // Goes back to the list and waits for it before selecting the next news.
                await Phone.Run(() => page.Navigation.PopAsync());
                await Until(() => Shown(mainPage) == page);
            }
        }

        [Fact]
        public async Task TheProgrammeLoadsItsLinkOpensExternalSitesInTheBrowserAndSpinsWhileLoading()
        {
            using var server = Serve();
            var page = await Open<ProgramPage>(await Start(), "PROGRAMMA");
            var webView = page.FindByName<WebView>("webView");
            var spinner = page.FindByName<ActivityIndicator>("loadingIndicator");
            const string programme = "https://www.cookingfair.example/programma";
            // The programme address comes from the loaded links, so the test polls until the web
            // view's source is set to it.
            await Until(() => (webView.Source as UrlWebViewSource)?.Url == programme);

            // Navigating to the programme itself is not cancelled: the spinner runs and the web
            // view stays hidden until Navigated arrives.
            var loading = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, programme);
            await Phone.Run(() => webView.SendNavigating(loading));
            Assert.False(loading.Cancel);
            Assert.True(spinner.IsVisible && spinner.IsRunning);
            Assert.False(webView.IsVisible);
            await Phone.Run(() => webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, programme, WebNavigationResult.Success)));
            Assert.False(spinner.IsVisible);
            Assert.True(webView.IsVisible);

            // A page on another host is opened in the browser instead: the navigation is cancelled
            // and the spinner is not shown.
            var external = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "https://www.YouTube.example/watch?v=arena");
            var uri = await Opens(() => Phone.Run(() => webView.SendNavigating(external)));
            Assert.Equal(new Uri(external.Url), uri);
            Assert.True(external.Cancel);
            Assert.False(spinner.IsVisible);
        }

        [Fact]
        public async Task GuestsShowTheirPictureNameAndRole()
        {
            using var server = Serve();
            var page = await Open<GuestsPage>(await Start(), "OSPITI");
            var list = Find<ListView>(page);
            // TemplatedItems reaches 2 only once both guest cells are built.
            await Until(() => list.TemplatedItems.Count == 2);

            // The second cell's labels are the name and then the role, and its picture comes from
            // ospiti/anna.jpg.
            var cell = ((ViewCell)list.TemplatedItems[1]).View;
            Assert.Equal(new[] { "Anna Bianchi", "Maestra pasticcera" }, Texts(cell));
            Assert.EndsWith("ospiti/anna.jpg", Source(Find<CachedImage>(cell)));
        }

        [Fact]
        public async Task EachVisitRowOpensItsLinkOrNumber()
        {
            using var server = Serve();
            var page = await Open<VisitPage>(await Start(), "VISITARE");

            // Rows with a phone number open a tel: address with the spaces dropped, e.g. "TAXI
            // 0434 368020" gives tel:0434368020; the other rows open web addresses.
            foreach (var (row, target) in new[]
            {
                ("GOOGLE MAPS", "https://maps.example/fiera-norraro"), ("PARCHEGGI", "https://www.cookingfair.example/parcheggi"),
                ("TAXI", "http://www.taxipordenone.it/"), ("TAXI 0434 368020", "tel:0434368020"),
                ("ATAP", "http://www.atap.pn.it/"), ("ATAP 800 101040", "tel:800101040"),
                ("AUTOSTRADE", "http://www.autostrade.it/"), ("COMUNE DI PORDENONE", "http://www.comune.pordenone.it/"),
                ("COMUNE 0434 392245", "tel:0434392245")
            })
            {
                Assert.Equal(target, (await Opens(() => Tap(page, row))).ToString());
            }
        }

        [Fact]
        public async Task WithoutTheLinksTheTicketMapsAndParkingOpenNothing()
        {
            // Start still returns, because Loaded waits for DataIsValid, so an empty object counts
            // as valid links data; the ticket, maps and parking links are then empty.
            using var server = Serve(("link", "{}"));
            var page = await Open<VisitPage>(await Start(), "VISITARE");
            // Cleared by hand because Tap alone does not reset it, so any address set by the three
            // taps would show below.
            Phone.LastOpenedUri = null;

            foreach (var row in new[] { "ACQUISTA IL BIGLIETTO ONLINE", "GOOGLE MAPS", "PARCHEGGI" })
                await Tap(page, row);

            Assert.Null(Phone.LastOpenedUri);
        }

        [Fact]
        public async Task VinumShowsOneBlockPerExhibitorWithItsSiteAndLabels()
        {
            using var server = Serve();
            var mainPage = await Start();
            var page = await Open<VinumPage>(mainPage, "vinum_home");
            var grid = page.FindByName<Grid>("companiesGrid");
            // Each exhibitor is a StackLayout in companiesGrid; the wait ends once both blocks are
            // built.
            await Until(() => grid.Children.OfType<StackLayout>().Count() == 2);
            var blocks = grid.Children.OfType<StackLayout>().ToList();

            Assert.Contains("Vinum: le cantine del territorio in degustazione.", Texts(page));
            // A block lists the name, the town with its province, the region, the site and the
            // labels button, in that order.
            Assert.Equal(new[] { "Cantina dei Colli", "Alba (CN)", "Piemonte", "colli.example", "ETICHETTE PRESENTI" }, Texts(blocks[0]));
            // The site is shown without a scheme but opens as an https address with a trailing
            // slash.
            Assert.Equal("https://colli.example/", (await Opens(() => Tap(blocks[0], "colli.example"))).ToString());

            await Tap(blocks[0], "ETICHETTE PRESENTI");
            var labels = await Until(() => Shown(mainPage) as VinumLabelsPage);
            // The labels page lists the exhibitor's labels as plain strings and also shows the
            // exhibitor's name.
            Assert.Equal(new[] { "Barbaresco DOCG", "Nebbiolo d'Alba DOC" }, (IEnumerable<string>)Find<ListView>(labels).ItemsSource);
            Assert.Contains("Cantina dei Colli", Texts(labels));
        }

        [Fact]
        public async Task BeerAndCoShowsEachExhibitorOnceAfterAReloadWithItsSite()
        {
            using var server = Serve();
            var page = await Open<BeerAndCoPage>(await Start(), "beer_home");
            var viewModel = (BeerAndCoViewModel)page.BindingContext;
            var grid = page.FindByName<Grid>("companiesGrid");

            // The second pass reloads through LoadItemsCommand and must still find two blocks in
            // the same order, so a reload does not add a second set of exhibitors.
            for (int load = 0; load < 2; load++)
            {
                if (load == 1)
                    await Phone.Run(() => viewModel.LoadItemsCommand.Execute(null));
                await Until(() => viewModel.Items.Count == 2 && !viewModel.IsBusy);
                var blocks = grid.Children.OfType<StackLayout>().ToList();
                Assert.Equal(new[] { "Birrificio del Noncello", "Luppolo di Carnia" }, blocks.Select(b => Texts(b).First()));
            }

            var uri = await Opens(() => Tap(grid.Children.OfType<StackLayout>().Last(), "carnia.example"));
            Assert.Equal("https://carnia.example/", uri.ToString());
        }

        [Fact]
        public async Task PartnersShowEachSectionWithItsImage()
        {
            using var server = Serve();
            var page = await Open<PartnersPage>(await Start(), "PARTNERS");

            await Until(() => Texts(page).Contains("Media partner"));
            Assert.Contains("Con il patrocinio di", Texts(page));
            // Exactly two CachedImage views, in page order, each loaded from its partner section's
            // address.
            Assert.Equal(new[] { "https://www.foodfair.example/foto/partners/patrocinio.jpg", "https://www.foodfair.example/foto/partners/media.jpg" },
                Descendants(page).OfType<CachedImage>().Select(Source));
        }
    }
}
