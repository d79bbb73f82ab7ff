/*
 * Beer-and-co list from the shared store; WithoutItems is re-announced on every change to Items,
 * so bindings follow each load.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class BeerAndCoViewModel : ItemsViewModel<BeerAndCoExhibitor, int>
    {
        public bool WithoutItems => Items.Count == 0;

        public BeerAndCoViewModel() : base(BeerAndCoDataStore.Instance)
        {
            Items.CollectionChanged += (s, e) => OnPropertyChanged(nameof(WithoutItems));
        }
    }
}
