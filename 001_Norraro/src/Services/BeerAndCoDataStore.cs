/*
 * Downloads the beer-and-co exhibitor list from the food-fair server and caches it for
 * BeerAndCoViewModel through the shared Instance. Only a forced GetItemsAsync touches the network;
 * otherwise the cached list, possibly empty, comes back at once. Lookup by id always throws.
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
    /// Holds the exhibitor list from the last refresh; the model has no id, so lookup by id is not offered.
    /// </summary>
    public class BeerAndCoDataStore : IDataStore<BeerAndCoExhibitor, int>
    {
        HttpClient client;
        List<BeerAndCoExhibitor> items;

        public BeerAndCoDataStore()
        {
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            // The no-cache request header asks caches between app and server to revalidate, so a
            // refresh sees the server's current list.
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
            items = new List<BeerAndCoExhibitor>();
        }

        private async Task<IEnumerable<BeerAndCoExhibitor>> ReloadBeerAndCo()
        {
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/beer.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A JSON body of null deserializes to null and is replaced by an empty list;
                    // malformed JSON throws and leaves the list that ReloadBeerAndCo cleared.
                    items = JsonConvert.DeserializeObject<List<BeerAndCoExhibitor>>(content) ?? new List<BeerAndCoExhibitor>();
                }
            }
            catch (Exception)
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<IEnumerable<BeerAndCoExhibitor>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadBeerAndCo();
            return await Task.FromResult(items);
        }

        public Task<BeerAndCoExhibitor> GetItemAsync(int id)
        {
            throw new NotSupportedException();
        }

        public static BeerAndCoDataStore Instance { get; } = new BeerAndCoDataStore();
    }
}
