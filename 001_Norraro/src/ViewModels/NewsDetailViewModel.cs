/*
 * Wraps one News item for a detail page; it is fixed at construction and never reloaded.
 */
using Norraro.Models;

namespace Norraro.ViewModels
{
    public class NewsDetailViewModel : BaseViewModel
    {
        public News News { get; }

        public NewsDetailViewModel(News news)
        {
            News = news;
        }
    }
}
