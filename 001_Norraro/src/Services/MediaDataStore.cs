/*
 * Keeps an in-memory list of videos fetched from the server's video.php endpoint and serves it
 * through IDataStore. The list starts empty, and lookups by id only search what the last reload
 * stored, so GetItemsAsync(true) has to run before anything returns data. A shared instance is
 * exposed through Instance, so every caller sees the same cache.
 */
using Norraro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Norraro.Services
{
    public class MediaDataStore : IDataStore<Media, int>
    {
        HttpClient client;
        List<Media> items;

        public MediaDataStore()
        {
            // A body larger than 256,000 bytes makes the request throw, and the reload's catch
            // turns that into an empty list.
            client = new HttpClient(){ MaxResponseContentBufferSize = 256000 };
            // Sends Cache-Control: no-cache so that intermediaries revalidate instead of returning
            // a stale listing.
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue(){NoCache=true};
            items = new List<Media>();
        }

        private async Task<IEnumerable<Media>> ReloadMedia()
        {
            // Emptying the list first means a failed request, a non-success status or bad JSON
            // leaves no items rather than the previous ones.
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/video.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // Replaces the list instance, so callers holding the earlier enumerable keep
                    // the old items; a "null" body gives an empty list.
                    items = JsonConvert.DeserializeObject<List<Media>>(content) ?? new List<Media>();
                }
            }
            catch
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<Media> GetItemAsync(int id)
        {
            // Searches only the cached list and never fetches. Unknown ids, or any id before a
            // reload, give null.
            return await Task.FromResult(items.FirstOrDefault(s => s.Id == id));
        }

        public async Task<IEnumerable<Media>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadMedia();
            return await Task.FromResult(items);
        }

        public static MediaDataStore Instance { get; } = new MediaDataStore();
    }
}
