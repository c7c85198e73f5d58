/*
 * Builds in code the item templates of MainPage: a ticket row for a list and an advertisement view
 * for a carousel. TicketItemTemplate returns a ViewCell whose grid stacks a SmallTicketView, a
 * rounded thumbnail and a column of bound labels in one cell, with appearing and tap events wired
 * to handlers on the page. CarouselAdvertisementTemplate returns an advertisement view whose image
 * taps also go to the page. Both templates reach the page through root, so root must be assigned
 * before LoadDataTemplate runs.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using Project.Share.Models;

using Project.App.Mobile.Models;
using Project.App.Mobile.Views;

namespace Project.App.Mobile.Pages.Main
{
    public partial class MainPage : BasePage
    {
        private sealed partial class TicketItemTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// The page whose event handlers and resources the template uses; a null value makes
            /// LoadDataTemplate throw at the first subscription.
            /// </summary>
            internal MainPage root;

            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                // Every new cell subscribes the page's ViewCell_Appearing, so the page is told
                // each time a row appears.
                cell.Appearing += root.ViewCell_Appearing;

                var grid = new Grid
                {
                    Padding = new Thickness(10, 0),
                    HeightRequest = 130
                };
                // The recognizer sits on the grid, so a tap anywhere in the row raises
                // ListItem_Tapped on the page.
                var tap = new TapGestureRecognizer();
                tap.Tapped += root.ListItem_Tapped;
                grid.GestureRecognizers.Add(tap);

                var ticket = new SmallTicketView();
                ticket.SetValue(SmallTicketView.PunchPositionProperty, 100);
                ticket.SetValue(SmallTicketView.PunchSizeProperty, 10);
                // Added first, the ticket shape is drawn beneath the thumbnail and text, which all
                // share the grid's single cell.
                grid.Children.Add(ticket);

                var thumbnail = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 90,
                    HeightRequest = 90,
                    Aspect = Aspect.AspectFill,
                    DownsampleToViewSize = true
                };
                thumbnail.SetBinding(CachedImage.SourceProperty, "Thumbnail");
                thumbnail.Transformations.Add(new RoundedTransformation { Radius = 50 });
                grid.Children.Add(thumbnail);

                // A left margin of 120 clears the grid padding and thumbnail: 10 + 90 = 100,
                // leaving a 20-unit gap before the text.
                var stack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(120, 0, 20, 0)
                };

                var typeLabel = new Label
                {
                    FontSize = 14,
                    TextColor = (Color)FindResource("ColorPrimary"),
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                typeLabel.SetBinding(Label.TextProperty, "TicketTypeText");
                stack.Children.Add(typeLabel);

                var subjectLabel = new Label
                {
                    FontSize = 16,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                subjectLabel.SetBinding(Label.TextProperty, "Subject");
                stack.Children.Add(subjectLabel);

                var descriptionLabel = new Label
                {
                    FontSize = 10,
                    VerticalTextAlignment = TextAlignment.Start,
                    HeightRequest = 25,
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                descriptionLabel.SetBinding(Label.TextProperty, "Discription");
                stack.Children.Add(descriptionLabel);

                var infoLabel = new Label
                {
                    FontSize = 11,
                    TextColor = Color.FromHex("#50000000"),
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // Binds to the whole item through ".", and the resource named "converter" builds
                // the text using "InfoText" as its parameter.
                infoLabel.SetBinding(Label.TextProperty, new Binding(".",
                    converter: (IValueConverter)FindResource("converter"),
                    converterParameter: "InfoText"));
                stack.Children.Add(infoLabel);

                grid.Children.Add(stack);
                cell.View = grid;
                return cell;
            }

            private object FindResource(string key)
            {
                // Page resources take precedence; when the page has no dictionary or lacks the
                // key, the application dictionary is used, and its indexer throws
                // KeyNotFoundException if the key is absent there too.
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value;
                return Application.Current.Resources[key];
            }
        }

        /// <summary>
        /// Each call creates a fresh advertisement view 220 units high with a 5-unit bottom margin.
        /// </summary>
        private sealed class CarouselAdvertisementTemplate
        {
            internal object[] parentValues;
            internal MainPage root;

            internal object LoadDataTemplate()
            {
                var view = new MainPageCarouselADView
                {
                    HeightRequest = 220,
                    Margin = new Thickness(0, 0, 0, 5)
                };
                // Image taps go to the page's CarouselAdvertisement_Tapped, so root must be set
                // first, as with the ticket template.
                view.ImageTapped += root.CarouselAdvertisement_Tapped;
                return view;
            }
        }
    }
}
