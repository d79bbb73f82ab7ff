/*
 * Loads news items from the shared NewsDataStore through ItemsViewModel's refresh command.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class NewsViewModel : ItemsViewModel<News, int>
    {
        public NewsViewModel() : base(NewsDataStore.Instance)
        {
        }
    }
}
