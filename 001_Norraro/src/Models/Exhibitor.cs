/*
 * Exhibitor record deserialized from JSON, with Italian keys such as nome and sala mapped to
 * English names. It also has a computed location for display.
 */
using Newtonsoft.Json;

namespace Norraro.Models
{
    public class Exhibitor
    {
        /// <summary>
        /// This property has no attribute, so it is bound by name from an "id" key, ignoring case.
        /// </summary>
        public int Id { get; set; }

        [JsonProperty("nome")]
        public string Name { get; set; }

        [JsonProperty("localita")]
        public string Location { get; set; }

        [JsonProperty("provincia")]
        public string Province { get; set; }

        [JsonProperty("sala")]
        public string Hall { get; set; }

        /// <summary>
        /// "Location (Province)" when Province has text, otherwise Location alone.
        /// </summary>
        [JsonIgnore]
        public string CompleteLocation {get {
                if(!string.IsNullOrWhiteSpace(Province))
                {
                    return Location + " (" + Province + ")";
                } else
                {
                    return Location;
                }
            }
        }
    }
}
