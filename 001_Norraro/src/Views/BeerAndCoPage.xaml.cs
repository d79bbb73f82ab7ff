/*
 * Shows the exhibitor list from a view model as stacked cards in a grid. The constructor binds the
 * view model and subscribes to changes in its item collection. OnAppearing starts a load only when
 * the list is empty. Each collection change rebuilds the grid in UpdateGrid: it clears the cards
 * and rows left by the previous rebuild, then adds one auto-height row and card per item. A card
 * holds the image, the name, an optional location, region and tappable link, and a divider.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Norraro.Models;
using Norraro.ViewModels;
using FFImageLoading.Forms;
using System.Net.Http;
using Newtonsoft.Json;

namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeerAndCoPage : ContentPage
    {
        /// <summary>
        /// The same instance serves as BindingContext and as the source UpdateGrid reads, so the
        /// page and the grid show one item list.
        /// </summary>
        BeerAndCoViewModel viewModel;

        public BeerAndCoPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform != Device.Android) {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            BindingContext = viewModel = new BeerAndCoViewModel();

            // Fires on every add, remove or reset, so a load that adds items one by one rebuilds
            // the whole grid once per item; each rebuild starts with cleanup, so the grid ends
            // matching the final list.
            viewModel.Items.CollectionChanged += (s, e) => UpdateGrid();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Returning to the page with items already loaded skips a second load and the rebuilds
            // it would cause.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }

        private void UpdateGrid() {
            #region Cleanup

            // Walks backwards so removals don't shift unvisited indexes; the "COMING SOON" label
            // stays, as it is not a StackLayout.
            for (int i = companiesGrid.Children.Count - 1; i >= 0; i--) {
                // The type check is exact, so only plain StackLayout children, the cards added
                // below, are removed.
                if (companiesGrid.Children[i].GetType() == typeof(StackLayout))
                    companiesGrid.Children.RemoveAt(i);
            }
            // Keeps row definitions 0 and 1 declared in XAML and drops only those added by earlier
            // rebuilds.
            for (int i = companiesGrid.RowDefinitions.Count - 1; i >= 2; i--)
            {
                companiesGrid.RowDefinitions.RemoveAt(i);
            }

            #endregion

            // Incremented before each use, so exhibitors fill rows 2, 3, 4 and so on; with three
            // items that adds three row definitions after the two from XAML.
            int row = 1;

            // These casts require app resources under these keys with these exact types; otherwise
            // the rebuild throws before any card is added.
            var accentColor = (Color)Application.Current.Resources["AccentColor"];
            var fontMedium = (OnPlatform<string>)Application.Current.Resources["FontMedium"];

            for (int i = 0; i < viewModel.Items.Count; i++)
            {   
                row++;

                companiesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var item = viewModel.Items[i];

                var gridChild = new StackLayout();
                gridChild.Children.Add(new StackLayout {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 0, 12),
                    Children = {
                        new Image {
                            Source = item.ImageUrl,
                            HorizontalOptions = LayoutOptions.Fill,
                            VerticalOptions = LayoutOptions.Center,
                            Aspect = Aspect.AspectFit,
                            HeightRequest = 160
                        }
                    }
                });
                gridChild.Children.Add(new Label { 
                    Text = item.Name, 
                    TextColor = accentColor,
                    FontFamily = fontMedium,
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center, 
                    HorizontalTextAlignment = TextAlignment.Center 
                });

                if (!string.IsNullOrWhiteSpace(item.CompleteLocation))
                    gridChild.Children.Add(new Label { Text = item.CompleteLocation, HorizontalOptions = LayoutOptions.Center });
                
                if (!string.IsNullOrWhiteSpace(item.Region))
                    gridChild.Children.Add(new Label { Text = item.Region, HorizontalOptions = LayoutOptions.Center });

                if (!string.IsNullOrWhiteSpace(item.Link)) {
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += (sender, e) => {
                        // The handler gets the link from the tapped layout's BindingContext, which
                        // is set to the item below; new Uri throws if Link is not an absolute URI.
                        Device.OpenUri(new Uri(((sender as StackLayout).BindingContext as BeerAndCoExhibitor).Link));
                    };

                    gridChild.Children.Add(new StackLayout {
                        GestureRecognizers = { tapGestureRecognizer },
                        BindingContext = item,
                        Spacing = 0,
                        Children = {
                            new Label {
                                Text = item.LinkPreview,
                                HorizontalOptions = LayoutOptions.Center,
                                HorizontalTextAlignment = TextAlignment.Center,
                                TextColor = Color.FromHex("#999999"),
                                TextDecorations = TextDecorations.Underline,
                            }
                        }
                    });
                }

                // Puts dividers only between cards: with three items, the first two get one and
                // the last gets none.
                if (i < viewModel.Items.Count - 1)
                    gridChild.Children.Add(new BoxView {
                        HeightRequest = 1,
                        HorizontalOptions = LayoutOptions.Fill,
                        BackgroundColor = accentColor,
                        Margin = new Thickness(0, 12, 0, 24)
                    });
                
                // Places the card in column 0 of the row whose definition was just added.
                companiesGrid.Children.Add(gridChild, 0, row);
            }
        }
    }
}
