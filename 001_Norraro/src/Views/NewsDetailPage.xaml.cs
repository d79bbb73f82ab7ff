/*
 * Displays a single news item: each constructor loads the XAML layout, sets a title icon on every
 * platform except Android, and binds the page to a NewsDetailViewModel wrapping that item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Norraro.Models;
using Norraro.ViewModels;

namespace Norraro.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewsDetailPage : ContentPage
	{
		NewsDetailViewModel viewModel;

		public NewsDetailPage()
		{
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            // Without an argument, the page binds to a fixed News item built here, so it always
            // shows the same content.
            BindingContext = viewModel = new NewsDetailViewModel(new News
            {
                Id = 24,
                Date = "14/01/2019",
                Title = "Titolo di prova",
                DetailImageUrl = "https://www.fiera.example/foto/news/5c3ef5851b84f201901160912377.jpg",
                Content = "<html><head></head><body>Prova testo</body></html>"
            });
        }

		public NewsDetailPage(News news)
		{
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            // The chained assignment makes the field and BindingContext refer to the same view
            // model instance.
            BindingContext = viewModel = new NewsDetailViewModel(news);
        }
	}
}
