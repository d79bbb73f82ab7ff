using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Norraro.Droid;
using Norraro.Server;
using Norraro.Services;
using Norraro.Views;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norraro.Tests
{
    /// <summary>
    /// Starts the fair's server replacement and the app as the launcher does, and acts as a user.
    /// </summary>
    static class TestPhone
    {
        /// <summary>
        /// A server over a copy of stubs/Server/data; a null JSON removes that endpoint's file.
        /// </summary>
        public static FairServer Serve(params (string endpoint, string json)[] changes)
        {
            var folder = DataFolder = Path.Combine(Path.GetTempPath(), "norraro-data-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            foreach (var (endpoint, json) in changes)
                Change(endpoint, json);
            var server = new FairServer(folder);
            Settings.CookingFairServer = Settings.FoodFairServer = server.Address;
            return server;
        }

        /// <summary>
        /// The data folder of the last server started.
        /// </summary>
        public static string DataFolder { get; private set; }

        public static void Change(string endpoint, string json)
        {
            var file = Path.Combine(DataFolder, endpoint + ".json");
            if (json == null)
                File.Delete(file);
            else
                File.WriteAllText(file, json);
        }

        /// <summary>
        /// Launches the MainLauncher activity and waits for MainPage with the links loaded.
        /// </summary>
        public static async Task<MainPage> Start()
        {
            Launch();
            return await Loaded();
        }

        public static void Launch()
        {
            Application.Current = null;
            Phone.Launch(typeof(MainActivity).Assembly);
        }

        public static async Task<MainPage> Loaded()
        {
            var mainPage = await Until(() => Application.Current?.MainPage as MainPage);
            await Phone.Run(() => { });
            await Until(() => LinksDataStore.DataIsValid);
            return mainPage;
        }

        /// <summary>
        /// Polls until read gives a value that is not null or false, for at most 10 s.
        /// </summary>
        public static async Task<T> Until<T>(Func<T> read)
        {
            for (int i = 0; i < 200; i++)
            {
                var value = await Phone.Run(read);
                if (value != null && !(value is bool b && !b))
                    return value;
                await Task.Delay(50);
            }
            throw new TimeoutException("waited 10 s");
        }

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            return Descendants(root).OfType<T>().First(e => match == null || match(e));
        }

        public static Page Shown(MainPage mainPage) => ((NavigationPage)mainPage.Detail).CurrentPage;

        public static async Task<T> Open<T>(MainPage mainPage, string entry) where T : Page
        {
            await Tap(mainPage.Master, entry);
            return (T)await Until(() => Shown(mainPage) as T);
        }

        public static IEnumerable<Element> Descendants(Element root)
        {
            foreach (var child in root.LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// The tappable view that holds a label with that text or an image of that file.
        /// </summary>
        public static View Tappable(Element root, string textOrImage)
        {
            return Descendants(root).OfType<View>().Where(v => v.GestureRecognizers.Count > 0)
                .First(v => Descendants(v).Prepend(v).Any(e => (e as Label)?.Text == textOrImage || ((e as Image)?.Source as FileImageSource)?.File == textOrImage));
        }

        public static Task Tap(Element root, string textOrImage) => Tap(Tappable(root, textOrImage));

        public static Task Tap(View view)
        {
            return Phone.Run(() => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view));
        }

        public static async Task<Uri> Opens(Func<Task> act)
        {
            Phone.LastOpenedUri = null;
            await act();
            return await Until(() => Phone.LastOpenedUri);
        }
    }
}
