/*
 * Shows media items from a MediaViewModel, loading them the first time the page appears empty;
 * tapping one opens its video URL and clears the selection.
 */
using System;

using Norraro.Models;
using Norraro.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaPage : ContentPage
    {
        private MediaViewModel viewModel;

        public MediaPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android) {
                NavigationPage.SetTitleIcon (this, "logo_top");
            }

            BindingContext = viewModel = new MediaViewModel();
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Media;
            // Clearing the selection below raises this event again with no item, so that call
            // returns here.
            if (item == null)
                return;
            Device.OpenUri (new Uri(item.VideoUrl));

            // Resetting the selection lets the same item be tapped again.
            MediaList.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loading only when empty keeps returning to the page from reloading the list.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
