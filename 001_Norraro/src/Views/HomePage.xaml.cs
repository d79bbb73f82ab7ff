/*
 * Home screen whose tappable tiles each forward navigation to the app's root MainPage, passing the
 * matching MenuItemType value cast to int, so a tile tap acts like choosing that entry from the
 * menu.
 */
namespace Norraro.Views
{
	using System;
	using Norraro.Models;
	using Norraro.ViewModels;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePage : ContentPage
	{
		/// <summary>
		/// Re-read on every access; yields null when the application's main page is not a MainPage.
		/// </summary>
		private MainPage RootPage => Application.Current.MainPage as MainPage;

		public HomePage()
		{
			InitializeComponent();
			// The title icon is set on every platform except Android.
			if (Device.RuntimePlatform != Device.Android)
			{
				NavigationPage.SetTitleIcon(this, "logo_top");
			}
			BindingContext = new BaseViewModel();
		}

		/// <summary>
		/// Tap handlers are async void event handlers; each awaits NavigateFromMenu with its own
		/// menu value.
		/// </summary>
		private async void VisitareTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Visitare);
		}

		private async void ProgrammaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Programma);
		}

		private async void MappaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Mappa);
		}

		private async void EspositoriTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Espositori);
		}
		
		private async void NewsTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.News);
		}

		private async void MediaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Media);
		}

		private async void OspitiTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Ospiti);
		}

		private async void VinumTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.Vinum);
		}

		/// <summary>
		/// Maps to the BeerNCo enum member.
		/// </summary>
		private async void BeerAndCoTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu((int)MenuItemType.BeerNCo);
		}
	}
}
