/*
 * Fetches a JSON object of named links from a server, keeps it as a string dictionary, and exposes
 * selected entries as bindable properties. LoadLinks is the only thing that fills the dictionary:
 * it clears the old data, downloads and parses the new data, splits one entry into a list, and
 * then raises PropertyChanged so bound views re-read the getters. Until a load succeeds, every
 * link getter returns an empty string and DataIsValid stays false.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace Norraro.Services
{

    public class LinksDataStore : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared instance, created when the class is first used; the public constructor still
        /// allows other independent instances.
        /// </summary>
        public static LinksDataStore Instance { get; } = new LinksDataStore();

        private HttpClient client;
        /// <summary>
        /// Holds the raw key/value pairs from the last load; it is replaced wholesale on success,
        /// so the getters never see a half-merged state.
        /// </summary>
        private Dictionary<string, string> items;


        /// <summary>
        /// Static, so it reflects the most recent LoadLinks call on any instance, not on this one
        /// alone.
        /// </summary>
        public static bool DataIsValid
        {
            get;
            private set;
        }

        /// <summary>
        /// Each link getter returns "" when its key is absent, so bindings get an empty string
        /// instead of a KeyNotFoundException.
        /// </summary>
        public string BuyTicket
        {
            get
            {
                if (items.ContainsKey("compra-biglietto") == true)
                {
                    return items["compra-biglietto"];
                }
                else
                {
                    return "";
                }
            }
        }

        public string Coupon
        {
            get
            {
                if (items.ContainsKey("coupon") == true)
                {
                    return items["coupon"];
                }
                else
                {
                    return "";
                }
            }
        }

        public string Program
        {
            get
            {
                if (items.ContainsKey("programma") == true)
                {
                    return items["programma"];
                }
                else
                {
                    return "";
                }
            }
        }

        public string Parking
        {
            get
            {
                if (items.ContainsKey("parcheggi") == true)
                {
                    return items["parcheggi"];
                }
                else
                {
                    return "";
                }
            }
        }

        public string Maps
        {
            get
            {
                if (items.ContainsKey("google-maps") == true)
                {
                    return items["google-maps"];
                }
                else
                {
                    return "";
                }
            }
        }

        public string FairMapImageUrl
        {
            get
            {
                if (items.ContainsKey("immagine-mappa") == true)
                {
                    return items["immagine-mappa"];
                }
                else
                {
                    return "";
                }
            }
        }


        private List<string> externalSitesUrls = new List<string>();
        /// <summary>
        /// Changing this through the private setter raises PropertyChanged; clearing it in place
        /// does not.
        /// </summary>
        public List<string> ExternalSitesUrls
        {
            get { return externalSitesUrls; }
            private set { SetProperty(ref externalSitesUrls, value); }
        }


        public LinksDataStore()
        {
            client = new HttpClient();
            // A response body larger than this makes the request throw, which LoadLinks catches,
            // leaving the data invalid.
            client.MaxResponseContentBufferSize = 256000;

            // Asks for a fresh copy instead of a cached response, so each reload reflects the
            // server's current links.
            client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue();
            client.DefaultRequestHeaders.CacheControl.NoCache = true;

            items = new Dictionary<string, string>();
        }

        public async Task LoadLinks()
        {
            // Reset first so that readers see no stale links while the request is in flight or
            // after it fails.
            DataIsValid = false;

            ExternalSitesUrls.Clear();
            items.Clear();


            // On a thrown exception or a non-success status, the store stays empty and DataIsValid
            // stays false.
            try
            {
                var uri = new Uri(Settings.CookingFairServer + "/app/link.php");
                var response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A body of the JSON literal null deserializes to null; the fallback keeps the
                    // getters working.
                    items = JsonConvert.DeserializeObject<Dictionary<string, string>>(content) ?? new Dictionary<string, string>();

                    //Trasformiamo la stringa che contiene gli indirizzi dei siti esterni in una lista
                    if (items.ContainsKey("siti-esterni") == true)
                    {
                        // For example, "a;b" becomes ["a","b"], and an empty value becomes a list
                        // with a single empty string.
                        ExternalSitesUrls = (items["siti-esterni"].Split(';')).ToList();
                    }

                    DataIsValid = true;

                    // These properties have no setters, so they are announced here after items has
                    // been swapped.
                    OnPropertyChanged("BuyTicket");
                    OnPropertyChanged("Coupon");
                    OnPropertyChanged("Program");
                    OnPropertyChanged("Parking");
                    OnPropertyChanged("Maps");
                    OnPropertyChanged("FairMapImageUrl");

                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Returns false and raises nothing when the value is equal; for lists this is reference
        /// equality, so a new list always notifies.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a subscriber leaving between the check and the call
            // cannot cause a null invocation.
            var changed = PropertyChanged;
            if (changed == null)
                return;
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
