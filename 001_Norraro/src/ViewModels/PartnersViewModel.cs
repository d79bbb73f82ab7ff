/*
 * Loads partners from the shared PartnersDataStore through ItemsViewModel's refresh command.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class PartnersViewModel : ItemsViewModel<Partner, int>
    {
        public PartnersViewModel() : base(PartnersDataStore.Instance)
        {
        }
    }
}
