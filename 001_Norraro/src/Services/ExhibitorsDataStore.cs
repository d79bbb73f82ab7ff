/*
 * Downloads the exhibitor list from the food-fair server, keeps it in memory and serves from that
 * copy both the whole list and single exhibitors by id, shared through the static Instance. A
 * forced GetItemsAsync replaces the list. GetItemAsync never fetches, so it sees only what the
 * last refresh loaded.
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
    /// <summary>
    /// Holds the exhibitor list from the last refresh.
    /// </summary>
    public class ExhibitorsDataStore : IDataStore<Exhibitor, int>
    {
        HttpClient client;
        List<Exhibitor> items;

        public ExhibitorsDataStore()
        {
            client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
            items = new List<Exhibitor>();
        }

        private async Task<IEnumerable<Exhibitor>> ReloadExhibitors()
        {
            // Items are emptied before the request, so a failed refresh leaves an empty list and
            // GetItemAsync then finds nothing.
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/espositori.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    items = JsonConvert.DeserializeObject<List<Exhibitor>>(content) ?? new List<Exhibitor>();
                }
            }
            catch (Exception)
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<IEnumerable<Exhibitor>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadExhibitors();
            return await Task.FromResult(items);
        }

        public async Task<Exhibitor> GetItemAsync(int id)
        {
            // No match, including before any refresh, gives FirstOrDefault's default; with
            // duplicate ids the first in server order wins.
            return await Task.FromResult(items.FirstOrDefault(s => s.Id == id));
        }

        public static ExhibitorsDataStore Instance { get; } = new ExhibitorsDataStore();
    }
}
