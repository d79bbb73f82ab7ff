/*
 * Shows a list of exhibitors as blocks stacked in a grid, built in code rather than by data
 * binding. The constructor creates the view model, makes it the binding context and subscribes to
 * its item collection, so every change rebuilds the whole grid through UpdateGrid. OnAppearing
 * starts the first load, and the loaded items then reach the grid through that subscription. Each
 * block can open the exhibitor's web link or push a page with its labels.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Norraro.Models;
using Norraro.ViewModels;


namespace Norraro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VinumPage : ContentPage
    {
        /// <summary>
        /// Shared by the constructor, OnAppearing and UpdateGrid; it is the same object set as
        /// BindingContext.
        /// </summary>
        VinumViewModel viewModel;

        public VinumPage()
        {
            InitializeComponent();

            // The title icon is set on every platform except Android.
            if (Device.RuntimePlatform != Device.Android)
            {
                NavigationPage.SetTitleIcon(this, "logo_top");
            }

            BindingContext = viewModel = new VinumViewModel();

            // Each collection change, including each single add during a load, redraws every block
            // from scratch rather than patching the affected row.
            viewModel.Items.CollectionChanged += (s, e) =>
            {
                UpdateGrid();
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loading only when the list is empty means that returning to this page from a pushed
            // page does not fetch the items again.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
            }
        }

        private void UpdateGrid()
        {
            // Rimuovi elementi preesistenti
            for (int i = companiesGrid.Children.Count - 1; i >= 0; i--)
            {
                // The exact type is compared, so only plain StackLayout children (the blocks added
                // below) are removed and children of any other type stay in the grid.
                if (companiesGrid.Children[i].GetType() == typeof(StackLayout))
                {
                    companiesGrid.Children.RemoveAt(i);
                }
            }

            // The first two row definitions are kept; each one after them was added for a block
            // and is dropped here before being re-added.
            for (int i = companiesGrid.RowDefinitions.Count - 1; i >= 2; i--)
            {
                companiesGrid.RowDefinitions.RemoveAt(i);
            }

            // Starting at 1 places the first block directly after the two kept rows.
            var companyRow = 1;

            // Disegna label aziende presenti
            var accentColor = (Color)Xamarin.Forms.Application.Current.Resources["AccentColor"];
            // The resource is stored as OnPlatform<string>, and its conversion to string yields
            // the value for the current platform.
            var fontMedium = (string)(OnPlatform<string>)Xamarin.Forms.Application.Current.Resources["FontMedium"];

            for (int i = 0; i < viewModel.Items.Count; i++)
            {
                // The row counter is incremented before use, so with three items the blocks go to
                // rows 2, 3 and 4.
                companyRow++;
                companiesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var exhibitor = viewModel.Items[i];

                var rootStackLayout = new StackLayout();

                rootStackLayout.Children.Add(new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 0, 12),
                    Children =
                    {
                        new Image
                        {
                            Source = exhibitor.ImageUrl,
                            HorizontalOptions = LayoutOptions.Fill,
                            VerticalOptions = LayoutOptions.Center,
                            Aspect = Aspect.AspectFit,
                            HeightRequest = 160
                        }
                    }
                });

                rootStackLayout.Children.Add(new Label
                {
                    Text = exhibitor.Name,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = accentColor,
                    FontFamily = fontMedium,
                    FontSize = 18
                });

                // Location, region and link lines are added only when their text is not null,
                // empty or whitespace, so blocks can differ in height.
                if (!string.IsNullOrWhiteSpace(exhibitor.CompleteLocation))
                {
                    rootStackLayout.Children.Add(new Label
                    {
                        Text = exhibitor.CompleteLocation,
                        HorizontalOptions = LayoutOptions.Center
                    });
                }

                if (!string.IsNullOrWhiteSpace(exhibitor.Region))
                {
                    rootStackLayout.Children.Add(new Label
                    {
                        Text = exhibitor.Region,
                        HorizontalOptions = LayoutOptions.Center
                    });
                }

                if (!string.IsNullOrWhiteSpace(exhibitor.Link))
                {
                    // The link is wrapped in a StackLayout so the tap recognizer and the
                    // BindingContext sit on a container around the label.
                    var linkStackLayout = new StackLayout
                    {
                        Spacing = 0,
                    };

                    var tapGestureRecognizer = new TapGestureRecognizer();

                    tapGestureRecognizer.Tapped += (sender, e) => {
                        // The exhibitor is read back from the sender's BindingContext, set below,
                        // rather than taken from the loop. The Uri constructor needs Link to hold
                        // an absolute URI.
                        Device.OpenUri(new Uri(((sender as StackLayout).BindingContext as VinumExhibitor).Link));
                    };

                    linkStackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                    // Must stay set, since the tap handler above casts this value to
                    // VinumExhibitor to find the link.
                    linkStackLayout.BindingContext = exhibitor;

                    linkStackLayout.Children.Add(new Label
                    {
                        Text = exhibitor.LinkPreview,
                        HorizontalOptions = LayoutOptions.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        TextDecorations = TextDecorations.Underline,
                        TextColor = Color.FromHex("#999999")
                    });

                    rootStackLayout.Children.Add(linkStackLayout);
                }

                var labelsStackLayout = new StackLayout
                {
                    Spacing = 0,
                };

                var labelsTapGestureRecognizer = new TapGestureRecognizer();

                labelsTapGestureRecognizer.Tapped += async (sender, e) => {
                    // Passing true animates the push; the exhibitor again comes from the tapped
                    // layout's BindingContext set below.
                    await Navigation.PushAsync(new VinumLabelsPage((sender as StackLayout).BindingContext as VinumExhibitor), true);
                };

                labelsStackLayout.GestureRecognizers.Add(labelsTapGestureRecognizer);
                labelsStackLayout.BindingContext = exhibitor;

                labelsStackLayout.Children.Add(new Label
                {
                    Text = "ETICHETTE PRESENTI",
                    TextColor = accentColor,
                    FontFamily = fontMedium,
                    TextDecorations = TextDecorations.Underline,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 12, 0, 0)
                });

                rootStackLayout.Children.Add(labelsStackLayout);

                // The separator line goes after every block but the last: with three items, blocks
                // 0 and 1 get one and block 2 does not.
                if (i < viewModel.Items.Count - 1)
                {
                    rootStackLayout.Children.Add(new BoxView
                    {
                        HeightRequest = 1,
                        HorizontalOptions = LayoutOptions.Fill,
                        BackgroundColor = accentColor,
                        Margin = new Thickness(0, 12, 0, 24),
                    });
                }

                // The block goes into column 0 of the row just added for it.
                companiesGrid.Children.Add(rootStackLayout, 0, companyRow);

            }
        }
    }
}
