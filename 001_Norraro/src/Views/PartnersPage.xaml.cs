/*
 * Code-behind for a Xamarin.Forms page that binds a PartnersViewModel and runs its load command
 * each time the page appears.
 */
using Norraro.Models;
using Norraro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnersPage : ContentPage
    {
        PartnersViewModel viewModel;

        public PartnersPage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform != Device.Android)
                NavigationPage.SetTitleIcon(this, "logo_top");

            // The field keeps this instance so OnAppearing can reach its command.
            BindingContext = viewModel = new PartnersViewModel();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to the page reloads items.
            viewModel.LoadItemsCommand.Execute(null);
            
        }
    }
}
