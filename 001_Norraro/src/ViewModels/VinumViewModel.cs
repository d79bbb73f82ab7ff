/*
 * Loads the Vinum screen's data in one forced refresh from VinumExhibitorsDataStore: a text, an
 * image URL and the exhibitors, placed in Text, ImageUrl and Items. It repeats ItemsViewModel's
 * busy guard and clear-then-fill steps on its own. It re-announces HasItems and WithoutItems on
 * every change to Items.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Norraro.Models;
using Norraro.Services;
using Xamarin.Forms;

namespace Norraro.ViewModels
{
    public class VinumViewModel : BaseViewModel
    {
        public ObservableCollection<VinumExhibitor> Items { get; }
        public Command LoadItemsCommand { get; }

        string text;
        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        string imageUrl;
        public string ImageUrl
        {
            get { return imageUrl; }
            set { SetProperty(ref imageUrl, value); }
        }

        public bool HasItems => Items.Count > 0;
        public bool WithoutItems => !HasItems;

        public VinumViewModel()
        {
            Items = new ObservableCollection<VinumExhibitor>();
            Items.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(HasItems));
                OnPropertyChanged(nameof(WithoutItems));
            };
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            // Busy guard: a load requested while another runs is dropped.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                Items.Clear();
                // The store answers null when the refresh failed.
                var data = await VinumExhibitorsDataStore.Instance.GetDataAsync(true);
                // In that case Items stays empty, while Text and ImageUrl keep whatever an earlier
                // load set, or null if no load has set them.
                if (data != null)
                {
                    Text = data.Text;
                    ImageUrl = data.ImageUrl;
                    foreach (var exhibitor in data.Exhibitors)
                    {
                        Items.Add(exhibitor);
                    }
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
