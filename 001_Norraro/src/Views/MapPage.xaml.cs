/*
 * Binds the page to a new map view model and reloads that model's items through its load command
 * each time the page appears.
 */
using Norraro.ViewModels;

using Xamarin.Forms;

namespace Norraro.Views
{
    public partial class MapPage : ContentPage
    {
        MapViewModel viewModel;

        public MapPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            BindingContext = viewModel = new MapViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not just the first, so coming back to this page
            // reloads the items.
            viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
