/*
 * LoadItemsCommand empties Items, awaits a forced refresh from the store given to the constructor
 * and adds the results one by one, keeping IsBusy true meanwhile.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Norraro.Services;
using Xamarin.Forms;

namespace Norraro.ViewModels
{
    /// <summary>
    /// Items of one store, reloaded from the server by LoadItemsCommand.
    /// </summary>
    public class ItemsViewModel<T, U> : BaseViewModel
    {
        readonly IDataStore<T, U> dataStore;

        public ObservableCollection<T> Items { get; }
        public Command LoadItemsCommand { get; }

        public ItemsViewModel(IDataStore<T, U> dataStore)
        {
            this.dataStore = dataStore;
            Items = new ObservableCollection<T>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            // A second run while one is in flight returns at once instead of queueing.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                Items.Clear();
                var items = await dataStore.GetItemsAsync(true);
                foreach (var item in items)
                {
                    Items.Add(item);
                }
            }
            finally
            {
                // Reset in finally so that an exception from the store does not leave IsBusy stuck
                // and block every later load.
                IsBusy = false;
            }
        }
    }
}
