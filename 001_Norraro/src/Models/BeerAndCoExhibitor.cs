/*
 * Exhibitor record filled from JSON, with Italian keys mapped to English properties. It also has a
 * computed display location that is never serialized.
 */
namespace Norraro.Models
{
    public class BeerAndCoExhibitor
    {
        [Newtonsoft.Json.JsonProperty("nome")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("localita")]
        public string Location { get; set; }

        [Newtonsoft.Json.JsonProperty("provincia")]
        public string Province { get; set; }

        [Newtonsoft.Json.JsonProperty("regione")]
        public string Region { get; set; }

        [Newtonsoft.Json.JsonProperty("img")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// This property has no JsonProperty, so Newtonsoft.Json binds it by name from a "link"
        /// key, ignoring case.
        /// </summary>
        public string Link { get; set; }

        [Newtonsoft.Json.JsonProperty("link_visual")]
        public string LinkPreview { get; set; }

        /// <summary>
        /// Appends the province in brackets when it has text: Location "Asti" and Province "AT"
        /// give "Asti (AT)". A null, empty or whitespace province returns Location unchanged, and
        /// that may itself be null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string CompleteLocation
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Province))
                {
                    return Location + " (" + Province + ")";
                }
                else
                {
                    return Location;
                }
            }
        }
    }
}
