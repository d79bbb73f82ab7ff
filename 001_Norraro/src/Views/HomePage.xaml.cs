namespace Norraro.Views
{
	using System;
	using Norraro.ViewModels;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePage : ContentPage
	{
		/// <summary>
		/// Null unless the app's main page is a MainPage, which every tap handler assumes.
		/// </summary>
		private MainPage RootPage => Application.Current.MainPage as MainPage;

		public HomePage()
		{
			InitializeComponent();
			// Android shows no title icon.
			if (Device.RuntimePlatform != Device.Android)
			{
				NavigationPage.SetTitleIcon(this, "logo_top");
			}
			// The XAML ticket bar binds BuyTicketCommand against this context.
			BindingContext = new BaseViewModel();
		}

		private async void VisitareTapped(object sender, EventArgs e)
		{
			// Each tile passes a fixed menu number, and these calls are the only place it is set.
			await RootPage.NavigateFromMenu(7);
		}

		private async void ProgrammaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(5);
		}

		private async void MappaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(2);
		}

		private async void EspositoriTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(1);
		}
		
		private async void NewsTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(4);
		}

		private async void MediaTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(3);
		}

		private async void OspitiTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(6);
		}

		private async void VinumTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(8);
		}

		private async void BeerAndCoTapped(object sender, EventArgs e)
		{
			await RootPage.NavigateFromMenu(9);
		}
	}
}
