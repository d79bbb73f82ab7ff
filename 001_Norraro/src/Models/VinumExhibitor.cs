/*
 * Exhibitor record deserialized by VinumExhibitorsDataStore, which trims its text fields after
 * loading. It adds a list of labels and a computed display location.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Norraro.Models
{
    public class VinumExhibitor
    {
        public int Id { get; set; }

        [JsonProperty("nome")]
        public string Name { get; set; }

        [JsonProperty("localita")]
        public string Location { get; set; }

        [JsonProperty("provincia")]
        public string Province { get; set; }

        [JsonProperty("regione")]
        public string Region { get; set; }

        [JsonProperty("img")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Strings from the etichette array. The store strips leading and trailing carriage returns
        /// from each one, so "label\r" becomes "label".
        /// </summary>
        [JsonProperty("etichette")]
        public List<string> Labels { get; set; }

        /// <summary>
        /// This property has no attribute, so it is bound by name from a "link" key; the store
        /// trims it.
        /// </summary>
        public string Link { get; set; }

        [JsonProperty("link_visual")]
        public string LinkPreview { get; set; }

        /// <summary>
        /// "Location (Province)" when Province has text, else Location alone. After the store's
        /// trimming, " Alba " and "CN" give "Alba (CN)".
        /// </summary>
        [JsonIgnore]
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
