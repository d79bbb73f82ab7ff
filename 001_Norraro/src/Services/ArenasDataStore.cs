/*
 * Fetches the fair's arena list as JSON from the food-fair server and keeps it in memory, shared
 * through the static Instance that MapViewModel reads. GetItemsAsync(true) clears the list and
 * refetches it. GetItemsAsync(false) hands back whatever the last refresh left, which is empty
 * until a refresh has run.
 */
using Norraro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Norraro.Services
{
    /// <summary>
    /// Holds the arena list from the last refresh; the model has no id, so lookup by id is not offered.
    /// </summary>
    public class ArenasDataStore : IDataStore<Arena, int>
    {
        HttpClient client;
        List<Arena> items;

        public ArenasDataStore()
        {
            // A response body over 256,000 bytes makes GetAsync throw, and the catch in
            // ReloadArenas then leaves an empty list.
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
            items = new List<Arena>();
        }

        private async Task<IEnumerable<Arena>> ReloadArenas()
        {
            // Clearing first means any failure, whether a non-success status, a network error or
            // bad JSON, yields an empty list and never the previous one.
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/arene.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    items = JsonConvert.DeserializeObject<List<Arena>>(content) ?? new List<Arena>();
                }
            }
            catch (Exception)
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<IEnumerable<Arena>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadArenas();
            return await Task.FromResult(items);
        }

        public Task<Arena> GetItemAsync(int id)
        {
            throw new NotSupportedException();
        }

        public static ArenasDataStore Instance { get; } = new ArenasDataStore();
    }
}
