/*
 * Sets up the Xamarin.Forms app by building the main page and queuing a link load, then on resume
 * clearing the cache and reloading links unless a ProgramPage is showing.
 */
using Norraro.Services;
using Norraro.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();

            // The load is queued rather than awaited, so MainPage is set before the links finish
            // loading.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LinksDataStore.Instance.LoadLinks();
            });

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            bool clearCache = true;

            var mainPage = MainPage as MainPage;
            if (mainPage != null)
            {
                var navigationPage = mainPage.Detail as NavigationPage;
                // Resuming while a ProgramPage is on top of the detail navigation stack keeps the
                // cache and skips the reload.
                if (navigationPage != null && navigationPage.CurrentPage is ProgramPage)
                {
                    clearCache = false;
                }
            }

            if (clearCache)
            {
                var cacheService = DependencyService.Get<ICacheClear>();

                // If no cache service is registered, only the reload runs.
                if (cacheService != null)
                {
                    cacheService.ClearCache();
                }

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LinksDataStore.Instance.LoadLinks();
                });
            }
        }
    }
}
