/*
 * Loads one document from the server's vinum2.php endpoint holding an intro text, an image and the
 * exhibitor list. It trims the exhibitors' text fields and remembers the result for later calls.
 * GetDataAsync(true) fetches; without the flag it returns the remembered data, which is null until
 * a load succeeds. It returns one aggregate object rather than implementing IDataStore.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Norraro.Models;

namespace Norraro.Services
{
    public class VinumExhibitorsDataStore
    {
        HttpClient client;

        public VinumExhibitorsDataStore()
        {
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
        }

        public class VinumApiData
        {
            [JsonProperty("testo")]
            public string Text { get; set; }

            [JsonProperty("img")]
            public string ImageUrl { get; set; }

            [JsonProperty("espositori")]
            public List<VinumExhibitor> Exhibitors { get; set; }
        }

        /// <summary>
        /// The last result a reload assigned, shared with every caller through Instance.
        /// </summary>
        VinumApiData loadedData;

        private async Task<VinumApiData> ReloadData()
        {
            try {
                var uri = new Uri(Settings.FoodFairServer + "/app/vinum2.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    loadedData = JsonConvert.DeserializeObject<VinumApiData>(content);

                    // Removes surrounding whitespace from each text field. A null field or a
                    // missing espositori array throws here, and the catch makes this call return
                    // null.
                    foreach(var exhibitor in loadedData.Exhibitors)
                    {
                        exhibitor.Location = exhibitor.Location.Trim();
                        exhibitor.Province = exhibitor.Province.Trim();
                        exhibitor.Region = exhibitor.Region.Trim();
                        exhibitor.Link = exhibitor.Link.Trim();
                        for(int i = 0; i < exhibitor.Labels.Count; i++)
                        {
                            // Only carriage returns are stripped from each label's ends; spaces
                            // and other characters stay.
                            exhibitor.Labels[i] = exhibitor.Labels[i].Trim(new char[] { '\r' });
                        }
                    }


                    return loadedData;
                }                
            }
            catch {}


            // Reached on a non-success status or any exception. A non-success status or a throwing
            // request leaves loadedData as it was, so later non-forced calls still see the earlier
            // data.
            return null;
        }

        public async Task<VinumApiData> GetDataAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadData();
            return await Task.FromResult(loadedData);
        }
        public static VinumExhibitorsDataStore Instance { get; } = new VinumExhibitorsDataStore();
    }
}
