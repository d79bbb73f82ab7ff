/*
 * Shows the exhibitor list bound to a view model made in the constructor, loading items when the
 * page appears with an empty list, and clearing each row selection right after it happens.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Norraro.Models;
using Norraro.Views;
using Norraro.ViewModels;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExhibitorsPage : ContentPage
    {
        ExhibitorsViewModel viewModel;

        public ExhibitorsPage()
        {
            InitializeComponent();

            // Every platform except Android gets the logo as the title icon.
            if (Device.RuntimePlatform != Device.Android)
                NavigationPage.SetTitleIcon(this, "logo_top");

            BindingContext = viewModel = new ExhibitorsViewModel();
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            ExhibitorsList.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loads only while the list is empty, so returning to the page keeps items already
            // fetched.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
