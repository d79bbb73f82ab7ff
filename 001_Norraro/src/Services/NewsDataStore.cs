/*
 * Caches news previews from the server's news.php list and loads each article's full text lazily
 * from news-dettaglio.php the first time it is requested by id. GetItemsAsync(true) replaces the
 * cache, and GetItemAsync only works on ids already in it. GetItemAsync fills the same News
 * objects in place, so lists bound to them see the new fields. In the designer the cache starts
 * with two sample previews. Instance exposes one shared store.
 */
using Norraro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Norraro.Services
{
    public class NewsDataStore : IDataStore<News, int>
    {
        HttpClient client;
        List<News> items;

        public NewsDataStore()
        {
            client = new HttpClient(){ MaxResponseContentBufferSize = 256000 };
            client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue(){NoCache=true};
            items = new List<News>();

            // Runs only in the designer, giving previews something to render without network
            // access.
            if (DesignMode.IsDesignModeEnabled)
            {
                var designItems = new List<News>();
                designItems.Add(new News() { Id = 0, Date = "13 febbraio 2018", PreviewImageUrl = "https://www.foodfair.example/foto/news/5bdc7c344671f201811021632520.jpg", PreviewText = "Conclusa la 6^ edizione di Norraro, un successo per tutta la grande squadra di Norraro" });
                designItems.Add(new News() { Id = 1, Date = "13 febbraio 2018", PreviewImageUrl = "https://www.foodfair.example/foto/news/5bdc7c344671f201811021632520.jpg", PreviewText = "Nell'Arena Stars Cooking è protagonista Chef Mario - Orto e cucina!" });

                foreach (var newsPreview in designItems)
                {
                    items.Add(newsPreview);
                }
            }
        }

        /// <summary>
        /// Shape of one list entry. Id, Data and Titolo bind by name, ignoring case, and the image
        /// comes from img_elenco.
        /// </summary>
        class NewsPreviewData
        {
            public int Id { get; set; }
            public string Data { get; set; }
            public string Titolo { get; set; }

            [JsonProperty("img_elenco")]
            public string ImmaginePreivew { get; set; }
        }

        /// <summary>
        /// Shape of the detail response for a single article.
        /// </summary>
        class NewsData
        {
            public string Titolo { get; set; }
            public string Testo { get; set; }

            [JsonProperty("img_dettaglio")]
            public string ImmagineDettaglio { get; set; }
        }

        private async Task<IEnumerable<News>> ReloadNews()
        {
            // Clearing first leaves the cache empty when the request or the parsing fails.
            items.Clear();

            try
            {
                var uri = new Uri(Settings.FoodFairServer + "/app/news.php");
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A body of "null" gives a null list, so the foreach throws and the catch
                    // leaves the cache empty.
                    var newsPreviews = JsonConvert.DeserializeObject<List<NewsPreviewData>>(content);
                    foreach (var newsPreview in newsPreviews)
                    {
                        // The list title becomes PreviewText; Title stays null until the details
                        // load.
                        items.Add(new News() {
                            Id = newsPreview.Id,
                            Date = newsPreview.Data,
                            PreviewImageUrl = newsPreview.ImmaginePreivew,
                            PreviewText = newsPreview.Titolo
                        });
                    }
                }
            }
            catch
            {
            }

            return await Task.FromResult(items);
        }

        public async Task<News> GetItemAsync(int id)
        {
            var item = items.FirstOrDefault(s => s.Id == id);
            // Unknown ids return null without any request. Items whose details are already loaded
            // return at once without refetching.
            if (item != null && !item.DetailsLoaded)
            {
                // For example, id 7 requests /app/news-dettaglio.php?id=7 under the configured
                // server address.
                var uri = new Uri($"{Settings.FoodFairServer}/app/news-dettaglio.php?id={item.Id}");
                var response = await client.GetAsync(uri);
                // Exceptions from GetAsync are not caught here and reach the caller. A non-success
                // status just returns the item unchanged.
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    try
                    {
                        var newsData = JsonConvert.DeserializeObject<NewsData>(content);
                        if (newsData != null)
                        {
                            // Articles without their own detail image reuse the preview image.
                            if (!string.IsNullOrWhiteSpace(newsData.ImmagineDettaglio))
                            {
                                item.DetailImageUrl = newsData.ImmagineDettaglio;
                            }
                            else
                            {
                                item.DetailImageUrl = item.PreviewImageUrl;
                            }
                            item.Title = newsData.Titolo;
                            item.Content = newsData.Testo;
                            // Set only after a successful parse, so a failed attempt is retried on
                            // the next call.
                            item.DetailsLoaded = true;
                        }
                    }
                    catch {}
                }                
            }
            return await Task.FromResult(item);
        }

        public async Task<IEnumerable<News>> GetItemsAsync(bool forceRefresh = false)
        {
            if (forceRefresh)
                return await ReloadNews();    
            return await Task.FromResult(items);
        }

        public static NewsDataStore Instance { get; } = new NewsDataStore();
    }
}
