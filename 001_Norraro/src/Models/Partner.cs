/*
 * Partner record whose keys titolo_IT and img map to the section name and the image URL.
 */
using Newtonsoft.Json;

namespace Norraro.Models
{
    public class Partner
    {
        [JsonProperty("titolo_IT")]
        public string SectionName { get; set; }

        [JsonProperty("img")]
        public string ImageUrl { get; set; }
    }
}
