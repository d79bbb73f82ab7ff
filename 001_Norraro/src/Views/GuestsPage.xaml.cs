/*
 * Guests screen that binds to its own GuestsViewModel. It starts a load on each appearance while
 * the list is still empty, so a failed or empty first load is retried on the next visit.
 */
using Norraro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestsPage : ContentPage
    {
        GuestsViewModel viewModel;

        public GuestsPage()
        {
            InitializeComponent();

            // Android gets no title icon here; every other platform sets "logo_top".
            if (Device.RuntimePlatform != Device.Android)
                NavigationPage.SetTitleIcon(this, "logo_top");

            BindingContext = viewModel = new GuestsViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
