/*
 * Backs a page whose tap handlers pass fixed or store-provided addresses to the platform through
 * Device.OpenUri, so web links open in a browser and tel: links in the dialer. The constructor
 * loads the XAML first, adds a title icon outside Android, and binds a fresh BaseViewModel. Each
 * handler wraps its own call in a try block, so a failed open is dropped and the tap does nothing.
 */
using Norraro.Services;
using Norraro.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Norraro.Views 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitPage : ContentPage
    {
        public VisitPage()
        {
            InitializeComponent();
            // Only non-Android platforms get the title icon; on Android the navigation bar is left
            // unchanged.
            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }
            BindingContext = new BaseViewModel();
        }


        void VisualizzaMappaGoogle(object sender, EventArgs e)
        {
            try
            {
                // The map address comes from the shared LinksDataStore instance; a null or
                // malformed value makes the Uri constructor throw, and the empty catch discards
                // it.
                Device.OpenUri(new Uri(LinksDataStore.Instance.Maps));
            }
            catch { }
        }

        void VisualizzaMappaParcheggi(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri(LinksDataStore.Instance.Parking));
            }
             catch { }
        }

        void TaxiUrlTapped(object sender, EventArgs e)
        {
             try
            {
                 Device.OpenUri(new Uri("http://www.taxipordenone.it"));
            }
             catch { }
        }
        void TaxiPhoneTapped(object sender, EventArgs e)
        {
             try
            {
                 // The tel: scheme hands the number to the phone dialer instead of a browser.
                 Device.OpenUri(new Uri("tel:0434368020"));
            }
             catch { }
        }

        void AtapUrlTapped(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri("http://www.atap.pn.it"));
            }
             catch { }
        }

        void AtapPhoneTapped(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri("tel:800101040"));
            }
             catch { }
        }

        void AutostradeUrlTapped(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri("http://www.autostrade.it"));
            }
             catch { }
        }

        void ComuneUrlTapped(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri("http://www.comune.pordenone.it"));
            }
             catch { }
        }

        void ComunePhoneTapped(object sender, EventArgs e)
        {
             try
            {
                Device.OpenUri(new Uri("tel:0434392245"));
            }
             catch { }
        }

      }
}
