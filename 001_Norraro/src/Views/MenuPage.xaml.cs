/*
 * Turns taps on the side menu into navigation. Each handler casts a MenuItemType value to int and
 * awaits the root page's NavigateFromMenu. The website handler opens an external link instead.
 * RootPage is looked up on every tap, so the handlers rely on the application's main page being a
 * MainPage at that moment.
 */
using System;
using Norraro.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuPage : ContentPage
	{
		/// <summary>
		/// The as cast yields null when the main page is of another type, and a tap would then
		/// throw a NullReferenceException.
		/// </summary>
		MainPage RootPage { get { return Application.Current.MainPage as MainPage; } }



		public MenuPage ()
		{
			// Builds the page's controls from its XAML, so it must run before the page is used.
			InitializeComponent ();
		}

		/// <summary>
		/// These handlers are async void to match the event signature, so nothing awaits them and
		/// an exception from NavigateFromMenu is not returned to any caller.
		/// </summary>
		async void HomeTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Home); }
		async void VisitareTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Visitare); }
		async void ProgrammaTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Programma); }
		async void OspitiTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Ospiti); }
		async void EspositoriTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Espositori); }
		async void MappaTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Mappa); }
		async void NewsTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.News); }
		async void MediaTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Media); }
		async void PartnersTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Partners); }
		async void VinumTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.Vinum); }
		async void BeerAndCoTapped(object sender, EventArgs e) { await RootPage.NavigateFromMenu((int)MenuItemType.BeerNCo); }
		/// <summary>
		/// Hands the link to the device to open outside the app, bypassing RootPage, so it works
		/// whatever the main page is.
		/// </summary>
		void WebsiteTapped(object sender, EventArgs e) { Device.OpenUri(new Uri("https://www.cookingfair.example")); }
	}
}
