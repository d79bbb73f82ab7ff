/*
 * Fetches the guest list as JSON from the food-fair server into one shared in-memory list, reached
 * through Instance, which GuestsViewModel uses. With forceRefresh true, GetItemsAsync replaces the
 * list. Without it, the last result returns without a request, or an empty list before any
 * refresh.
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
    /// Holds the guest list from the last refresh; the model has no id, so lookup by id is not offered.
    /// </summary>
    public class GuestsDataStore : IDataStore<Guest, int>
    {
        HttpClient client;
        List<Guest> items;

        public GuestsDataStore()
        {
            // MaxResponseContentBufferSize caps a buffered body at 256,000 bytes, and larger
            // responses throw.
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
            items = new List<Guest>();
        }

        private async Task<IEnumerable<Guest>> ReloadGuests()
        {
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/ospiti.php");
                // A non-success status skips deserializing, and any exception from the request is
                // caught; either way the list cleared above is returned.
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    items = JsonConvert.DeserializeObject<List<Guest>>(content) ?? new List<Guest>();
                }
            }
            catch (Exception)
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<IEnumerable<Guest>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadGuests();
            return await Task.FromResult(items);
        }

        public Task<Guest> GetItemAsync(int id)
        {
            // Every call throws NotSupportedException; ItemsViewModel only calls GetItemsAsync.
            throw new NotSupportedException();
        }

        public static GuestsDataStore Instance { get; } = new GuestsDataStore();
    }
}
