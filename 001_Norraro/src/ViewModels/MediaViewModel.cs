/*
 * Loads media items from the shared MediaDataStore using ItemsViewModel's refresh command.
 */
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class MediaViewModel : ItemsViewModel<Media, int>
    {
        public MediaViewModel() : base(MediaDataStore.Instance)
        {
        }
    }
}
