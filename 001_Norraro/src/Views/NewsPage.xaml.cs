using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Norraro.Models;
using Norraro.ViewModels;
using Norraro.Services;
using Norraro.Views;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : ContentPage
    {
        /// <summary>
        /// Variabile per il view model della pagina.
        /// </summary>
        private readonly NewsViewModel viewModel;


        /// <summary>
        /// Costruttore della classe.
        /// </summary>
        public NewsPage()
        {
            // Inizializzazione
            InitializeComponent();

            // Imposto logo in alto per iOS
            if (Device.RuntimePlatform != Device.Android)
            {
                // On Android the title icon is not set; every other platform shows the "logo_top"
                // image in the navigation bar.
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            // View model binding
            this.BindingContext = viewModel = new NewsViewModel();
        }


        /// <summary>
        /// OnItemSelected event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // Controllo se è stato selezionato un evento
            if (args.SelectedItem is News newsTmp)
            {
                // The detail page receives the item fetched again by Id from NewsDataStore, not
                // the list's own instance.
                await Navigation.PushAsync(new NewsDetailPage(await NewsDataStore.Instance.GetItemAsync(newsTmp.Id)));

                // Testo ed imposto il selezionato come null
                NewsList.SelectedItem = null;
            }
        }


        /// <summary>
        /// Gestione evento OnAppearing.
        /// </summary>
        protected override void OnAppearing()
        {
            // Carico gli elementi se la lista è ancora vuota
            base.OnAppearing();

            // The load runs only on an empty list, so returning from a detail page keeps the list
            // as it is; later reloads come from pull-to-refresh, which binds the same
            // LoadItemsCommand.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
            }
        }


    }
}
