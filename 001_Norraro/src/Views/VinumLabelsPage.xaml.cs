/*
 * A label list page that shows a wine exhibitor, with the page itself as binding source, and
 * clears any list selection as soon as it happens.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Norraro.Models;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VinumLabelsPage : ContentPage
    {
        public VinumExhibitor Exhibitor { get; }

        public VinumLabelsPage()
        {
            InitializeComponent();
           
            // The title icon is set on every platform except Android.
            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            // Without an exhibitor argument, a placeholder named "Nome" keeps bindings on
            // Exhibitor non-null.
            Exhibitor = new VinumExhibitor() { Name = "Nome" };
            // Bindings in the XAML resolve against this page, so paths go through Exhibitor.
            BindingContext = this;
        }

        public VinumLabelsPage(VinumExhibitor exhibitor)
        {
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            Exhibitor = exhibitor;
            BindingContext = this;
        }

        // Event handlers
        void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // Resetting the selection keeps no row highlighted after a tap.
            LabelsList.SelectedItem = null;
        }
    }
}
