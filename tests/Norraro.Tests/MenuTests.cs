/*
 * Drives the side menu and the home tiles. Each menu entry must show its section and close the
 * menu, and it must show the same page object on a second round. Tapping HOME while home is shown
 * must only close the menu, and the fair's site entry must open the browser without changing the
 * detail. Sections pairs each menu text with the page type it must show; HOME is last so the tile
 * test can drop it with [..^1].
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Norraro.Views;
using Xamarin.Forms;
using Xunit;

namespace Norraro.Tests
{
    public class MenuTests
    {
        static readonly (string entry, Type page)[] Sections =
        {
            ("VISITARE", typeof(VisitPage)), ("PROGRAMMA", typeof(ProgramPage)), ("OSPITI", typeof(GuestsPage)),
            ("ESPOSITORI", typeof(ExhibitorsPage)), ("MAPPA", typeof(MapPage)), ("NEWS", typeof(NewsPage)),
            ("MEDIA", typeof(MediaPage)), ("PARTNERS", typeof(PartnersPage)), ("vinum_home", typeof(VinumPage)),
            ("beer_home", typeof(BeerAndCoPage)), ("HOME", typeof(HomePage))
        };

        [Fact]
        public async Task EachEntryOpensItsSectionMadeOnceAndTheShownOneOnlyClosesTheMenu()
        {
            using var server = TestPhone.Serve();
            var mainPage = await TestPhone.Start();
            var home = mainPage.Detail;
            var sections = new Dictionary<string, Page>();

            // In the first round the detail shown for each entry is recorded; the second round
            // asserts the very same object comes back, so section pages are made once and reused.
            for (int round = 0; round < 2; round++)
            {
                foreach (var (entry, page) in Sections)
                {
                    // The menu is opened before each tap so the tap happens as a user would make
                    // it, and the wait below can check that it closes again.
                    await Phone.Run(() => mainPage.IsPresented = true);
                    await TestPhone.Tap(mainPage.Master, entry);
                    await TestPhone.Until(() => page.IsInstanceOfType(TestPhone.Shown(mainPage)) && !mainPage.IsPresented);
                    if (round == 0)
                        sections[entry] = mainPage.Detail;
                    Assert.Same(sections[entry], mainPage.Detail);
                }
            }
            // The HOME entry must bring back the page shown at start, not a new home.
            Assert.Same(home, sections["HOME"]);

            await Phone.Run(() => mainPage.IsPresented = true);
            await TestPhone.Tap(mainPage.Master, "HOME");
            await TestPhone.Until(() => !mainPage.IsPresented);
            Assert.Same(home, mainPage.Detail);

            // Opens clears the last opened URI, taps, then polls for a new one, so a timeout here
            // means the site entry opened nothing.
            var site = await TestPhone.Opens(() => TestPhone.Tap(mainPage.Master, "www.cookingfair.example"));
            Assert.Equal(new Uri("https://www.cookingfair.example"), site);
            Assert.Same(home, mainPage.Detail);
        }

        [Fact]
        public async Task HomeTilesOpenTheirSections()
        {
            using var server = TestPhone.Serve();
            var mainPage = await TestPhone.Start();

            foreach (var (tile, page) in Sections[..^1])
            {
                if (tile == "OSPITI" || tile == "PARTNERS")
                    continue;
                // Home is looked up again in each round, since it is shown again only after the
                // HOME tap at the end of the previous round.
                var home = await TestPhone.Until(() => TestPhone.Shown(mainPage) as HomePage);
                await TestPhone.Tap(home, tile);
                await TestPhone.Until(() => page.IsInstanceOfType(TestPhone.Shown(mainPage)));
                await TestPhone.Tap(mainPage.Master, "HOME");
            }
        }
    }
}
