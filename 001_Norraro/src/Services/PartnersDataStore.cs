/*
 * Fetches the partner list from the server's partners.php endpoint and keeps it in memory.
 * GetItemsAsync(true) reloads the list, and a plain GetItemsAsync returns whatever the last reload
 * left, which is empty at first. Lookup by id is not supported, so callers work with the whole
 * list. One shared store is exposed through Instance.
 */
using Norraro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Norraro.Services
{
    public class PartnersDataStore : IDataStore<Partner, int>
    {
        HttpClient client;
        List<Partner> items;

        public PartnersDataStore()
        {
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
            items = new List<Partner>();
        }

        private async Task<IEnumerable<Partner>> ReloadPartners()
        {
            // Emptying the list first means any failure, including a non-success status, leaves an
            // empty list.
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/partners.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A "null" body deserializes to null, which is replaced by an empty list so
                    // callers never get null.
                    items = JsonConvert.DeserializeObject<List<Partner>>(content) ?? new List<Partner>();
                }
            }
            catch (Exception)
            {
            }


            return await Task.FromResult(items);
        }

        public async Task<IEnumerable<Partner>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadPartners();
            return await Task.FromResult(items);
        }

        public Task<Partner> GetItemAsync(int id)
        {
            // Throws for every id.
            throw new NotSupportedException();
        }

        public static PartnersDataStore Instance { get; } = new PartnersDataStore();
    }
}
