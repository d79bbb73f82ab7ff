/*
 * Hosts the app's side menu and swaps the detail area to whichever page is picked from it. The
 * constructor shows a home page and stores it in MenuPages. NavigateFromMenu builds any other page
 * on its first pick, wraps it in a NavigationPage and keeps it in that same dictionary, so later
 * picks reuse the same instance and its navigation stack. After a swap, or a pick of the page
 * already on screen, the menu is hidden.
 */
using Norraro.Models;
using Norraro.Views;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Cache of detail pages keyed by the integer value of MenuItemType; each entry is added
        /// once and never removed.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public MainPage()
        {
            InitializeComponent();

            // Wrapped in a NavigationPage so the detail area gets a navigation bar, whose text
            // colour is set on the next line through a cast.
            Detail = new NavigationPage(new HomePage());
            ((NavigationPage)Detail).BarTextColor = Color.White;

            // Keeps the menu beside the detail area in portrait orientation instead of only as an
            // overlay.
            MasterBehavior = MasterBehavior.SplitOnPortrait;
            // The Home key holds the start page, so Home reuses it instead of building another.
            MenuPages.Add((int)MenuItemType.Home, (NavigationPage)Detail);
        }

        /// <summary>
        /// Callers pass a MenuItemType cast to int and can await the Task until the menu has been
        /// closed.
        /// </summary>
        public async Task NavigateFromMenu(int id)
        {
            // Only ids not yet cached reach the switch, so each page type is built at most once.
            if (!MenuPages.ContainsKey(id))
            {
                switch (id)
                {
                    case (int)MenuItemType.Home:
                        {
                            MenuPages.Add(id, new NavigationPage(new HomePage()));
                        }
                        break;
                    case (int)MenuItemType.Espositori:
                        {
                            MenuPages.Add(id, new NavigationPage(new ExhibitorsPage()));
                        }
                        break;
                    case (int)MenuItemType.Programma:
                        {
                            MenuPages.Add(id, new NavigationPage(new ProgramPage()));
                        }
                        break;
                    case (int)MenuItemType.Ospiti:
                        {
                            MenuPages.Add(id, new NavigationPage(new GuestsPage()));
                        }
                        break;
                    case (int)MenuItemType.Mappa:
                        {
                            MenuPages.Add(id, new NavigationPage(new MapPage()));
                        }
                        break;
                    case (int)MenuItemType.News:
                        {
                            MenuPages.Add(id, new NavigationPage(new NewsPage()));
                        }
                        break;
                    case (int)MenuItemType.Media:
                        {
                            MenuPages.Add(id, new NavigationPage(new MediaPage()));
                        }
                        break;
                    case (int)MenuItemType.Visitare:
                        {
                            MenuPages.Add(id, new NavigationPage(new VisitPage()));
                        }
                        break;
                    case (int)MenuItemType.Vinum:
                        {
                            MenuPages.Add(id, new NavigationPage(new VinumPage()));
                        }
                        break;
                    case (int)MenuItemType.BeerNCo:
                        {
                            MenuPages.Add(id, new NavigationPage(new BeerAndCoPage()));
                        }
                        break;
                    case (int)MenuItemType.Partners:
                        {
                            MenuPages.Add(id, new NavigationPage(new PartnersPage()));
                        }
                        break;
                }
            }

            // An id matching no case is never added, so this lookup throws KeyNotFoundException
            // for it.
            var newPage = MenuPages[id];

            // Detail is compared by reference, so picking the page already shown skips the swap.
            if (newPage != null && Detail != newPage)
            {
                Detail = newPage;

                // On Android only, waits 100 ms after setting Detail before hiding the menu; other
                // platforms hide it at once.
                if (Device.RuntimePlatform == Device.Android)
                    await Task.Delay(100);

                IsPresented = false;
            }
            else if (Detail == newPage)
            {
                IsPresented = false;
            }
        }
    }
}
