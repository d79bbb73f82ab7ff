/*
 * Arena record read with Newtonsoft.Json, which maps the keys titolo, img and num onto Name, Image
 * and ArenaNumber.
 */
using Norraro.Services;
using Newtonsoft.Json;

namespace Norraro.Models
{
    public class Arena
    {
        [JsonProperty("titolo")]
        public string Name { get; set; }

        [JsonProperty("img")]
        public string Image { get; set; }

        [JsonProperty("num")]
        public int ArenaNumber { get; set; }
    }
}
