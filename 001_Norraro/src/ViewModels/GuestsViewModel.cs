/*
 * Loads guests from the shared GuestsDataStore through ItemsViewModel's refresh command, adding
 * nothing of its own.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class GuestsViewModel : ItemsViewModel<Guest, int>
    {
        public GuestsViewModel() : base(GuestsDataStore.Instance)
        {
        }
    }
}
