/*
 * Shows the program web page whose address comes from LinksDataStore, reloading it each time the
 * page appears. Addresses matching an external-site entry open in the system browser instead, and
 * a flag set then stops the next OnAppearing from reloading. The view model's IsLoading is
 * switched on in the Navigating handler and off in the Navigated handler.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Norraro.Models;
using Norraro.Views;
using Norraro.ViewModels;
using Norraro.Services;

namespace Norraro.Views
{
    public partial class ProgramPage : ContentPage
    {
        ProgramViewModel viewModel;

        string lastUrl = "";
        bool navigatedToExtenalLink;

		public ProgramPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android)
                NavigationPage.SetTitleIcon(this, "logo_top");

            BindingContext = viewModel = new ProgramViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // After returning from an external link, the current page is kept rather than
            // reloaded; clearing the flag means only one appearance is skipped.
            if (navigatedToExtenalLink)
            {
                navigatedToExtenalLink = false;

                return;
            }

            // While the links data isn't valid, loading waits one second on the main thread, then
            // uses whatever Program address is present, if any.
            if (!LinksDataStore.DataIsValid)
            {
                Device.BeginInvokeOnMainThread(async () => 
                {
                    await Task.Delay(1000);

                    if (webView != null && !string.IsNullOrWhiteSpace(LinksDataStore.Instance.Program))
                        webView.Source = new UrlWebViewSource { Url = LinksDataStore.Instance.Program };
                });

                return;
            }

            if (webView != null && !string.IsNullOrWhiteSpace(LinksDataStore.Instance.Program))
				webView.Source = new UrlWebViewSource { Url = LinksDataStore.Instance.Program };
        }

        void WebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            var navigateToExternalLinks = false;

            foreach (var externalUrl in LinksDataStore.Instance.ExternalSitesUrls)
            {
                // Blank entries are skipped, and matching is a case-insensitive substring test, so
                // a short entry matches any URL containing it.
                if (!string.IsNullOrWhiteSpace(externalUrl) && e.Url.Contains(externalUrl, StringComparison.InvariantCultureIgnoreCase))
                {
                    navigateToExternalLinks = true;

                    break;
                }
            }

            if (navigateToExternalLinks)
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;

                navigatedToExtenalLink = true;

                return;
            }

            // On Android the spinner always shows; elsewhere it is skipped when the address equals
            // the last completed one.
            if (Device.RuntimePlatform == Device.Android || lastUrl != e.Url)
                viewModel.IsLoading = true;
        }

        void WebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            lastUrl = e.Url;

            viewModel.IsLoading = false;
        }
	}
}
