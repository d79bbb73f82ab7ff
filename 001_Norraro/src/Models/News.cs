/*
 * News entry built by NewsDataStore. The preview fields come from the list feed, and a later
 * detail request fills Title, Content and DetailImageUrl and sets DetailsLoaded.
 */
namespace Norraro.Models
{
    public class News
    {
        public int Id { get; set; }
        public string Date { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string DetailImageUrl { get; set; }
        public string PreviewImageUrl { get; set; }
        public string PreviewText { get; set; }
        public bool DetailsLoaded { get; set; }
    }
}
