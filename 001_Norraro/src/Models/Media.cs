/*
 * Video entry read from JSON. The keys titolo, video and img_elenco map to the title, the video
 * URL and the list preview image, and Id binds by name.
 */
using Newtonsoft.Json;

namespace Norraro.Models
{
    public class Media
    {
        public int Id { get; set; }

        [JsonProperty("titolo")]
        public string Title { get; set; }

        [JsonProperty("video")]
        public string VideoUrl { get; set; }

        [JsonProperty("img_elenco")]
        public string PreviewImageUrl { get; set; }
    }
}
