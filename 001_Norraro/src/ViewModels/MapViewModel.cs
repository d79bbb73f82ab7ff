/*
 * Arena list view model, backed by the shared ArenasDataStore through ItemsViewModel.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class MapViewModel : ItemsViewModel<Arena, int>
    {
        public MapViewModel() : base(ArenasDataStore.Instance)
        {
        }
    }
}
