/*
 * Holds the bindable state of the ticket detail page and turns it into what the page shows.
 * TicketDetailPageData stores the ticket, like flag, background image, comment count and reapply
 * wait time. Its OnPropertyChanged override derives the wait label's visibility and text, and
 * raises Ticket again when the ticket's counts change. TicketDetailPageDataValueConverter picks a
 * mapping by its string parameter, turning these values into images, visibility flags, a video id
 * and a shown ticket count.
 */
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Models;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TicketDetail
{
    public class TicketDetailPageData : BindableObject
    {
        /// <summary>
        /// Every property here is created OneWay, so values flow from this object to the view and
        /// are not written back by the bindings.
        /// </summary>
        public static readonly BindableProperty TicketProperty = BindableProperty.Create("Ticket", typeof(Ticket), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public Ticket Ticket
        {
            get { return (Ticket)GetValue(TicketProperty); }
            set { SetValue(TicketProperty, value); }
        }


        public static readonly BindableProperty IsLikeTicketProperty = BindableProperty.Create("IsLikeTicket", typeof(bool), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public bool IsLikeTicket
        {
            get { return (bool)GetValue(IsLikeTicketProperty); }
            set { SetValue(IsLikeTicketProperty, value); }
        }


        public static readonly BindableProperty TicketBgImageProperty = BindableProperty.Create("TicketBgImage", typeof(string), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public string TicketBgImage
        {
            get { return (string)GetValue(TicketBgImageProperty); }
            set { SetValue(TicketBgImageProperty, value); }
        }


        public static BindableProperty CommentCountProperty = BindableProperty.Create("CommentCount", typeof(int), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public int CommentCount
        {
            get { return (int)GetValue(CommentCountProperty); }
            set { SetValue(CommentCountProperty, value); }
        }


        /// <summary>
        /// Null means no wait is pending, which hides the wait label.
        /// </summary>
        public static readonly BindableProperty ApplyTimeProperty = BindableProperty.Create("ApplyTime", typeof(TimeSpan?), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public TimeSpan? ApplyTime
        {
            get { return (TimeSpan?)GetValue(ApplyTimeProperty); }
            set { SetValue(ApplyTimeProperty, value); }
        }

        public static readonly BindableProperty IsVisibleApplyTimeProperty = BindableProperty.Create("IsVisibleApplyTime", typeof(bool), typeof(TicketDetailPageData), false, BindingMode.OneWay);

        public bool IsVisibleApplyTime
        {
            get { return (bool)GetValue(IsVisibleApplyTimeProperty); }
            set { SetValue(IsVisibleApplyTimeProperty, value); }
        }

        public static readonly BindableProperty ApplyTimeTextProperty = BindableProperty.Create("ApplyTimeText", typeof(string), typeof(TicketDetailPageData), null, BindingMode.OneWay);

        public string ApplyTimeText
        {
            get { return (string)GetValue(ApplyTimeTextProperty); }
            set { SetValue(ApplyTimeTextProperty, value); }
        }

        /// <summary>
        /// Also runs for the changes it causes itself by setting IsVisibleApplyTime and
        /// ApplyTimeText; those fall through both checks.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (propertyName == "ApplyTime")
            {
                // When ApplyTime becomes null, the previous ApplyTimeText is left as it was and is
                // only hidden.
                IsVisibleApplyTime = ApplyTime != null;

                if (ApplyTime != null)
                {
                    // Minutes are whole total minutes and are not capped at 59. For 1h 5m 7s,
                    // TotalMinutes is about 65.12, which gives "65:07".
                    ApplyTimeText = $"재응모 대기시간 - {Math.Truncate(ApplyTime.Value.TotalMinutes):00}:{ApplyTime.Value.Seconds:00}";
                }
            }

            // The remaining count binds to the whole Ticket, so a change of either count is
            // raised again as a Ticket change for that label to follow.
            if (propertyName == "Ticket" && Ticket != null)
            {
                // EndsWith matches both TicketCount and TempTicketCount, the two values the
                // converter's TicketCount case compares.
                Ticket.PropertyChanged += (s, e) => { if (e.PropertyName.EndsWith("TicketCount")) base.OnPropertyChanged("Ticket"); };
            }

            // This runs after the derived values are updated, so listeners of the original
            // property already see them set.
            base.OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// The binding's ConverterParameter must be a string. The value is cast to the type each case
    /// expects, so a binding of the wrong type throws.
    /// </summary>
    class TicketDetailPageDataValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((string)parameter)
            {
                case "LikeButtonImageSource":
                    // Expects the IsLikeTicket bool and returns the on or off like image.
                    return (bool)value == true ? ImageExtension.GetImageSource("ticket_detail_like_on.png") : ImageExtension.GetImageSource("ticket_detail_like_off.png");

                case "CommentCountVisible":
                    return (int)value > 0;

                case "VideoVisible":
                    return value != null ? !string.IsNullOrWhiteSpace((string)value) : false;

                case "VideoId":
                    {
                        if (value is null)
                        {
                            return null;
                        }

                        var video = (string)value;

                        // Text that starts with http in any letter case is handled as a link. Any
                        // other text is taken to be the id already and is returned unchanged.
                        if (video.ToLower().StartsWith("http", StringComparison.CurrentCulture))
                        {
                            // Takes the text after "v=" up to the next & or newline. For example,
                            // "...watch?v=abc&t=5" gives "abc"; a link with no "v=" gives null.
                            var match = Regex.Match(video, @"v=[^&\n]+");
                            return match.Success ? match.Value.Substring(2) : null;
                        }
                        else
                        {
                            return video;
                        }
                    }

                case "ShareButtonVisible":
                    // A null value also gives false here, because IsNullOrWhiteSpace treats it as
                    // empty.
                    return !string.IsNullOrWhiteSpace((string)value);

                case "TicketCount":
                    var ticket = (Ticket)value;
                    if (ticket == null)
                    {
                        return 0;
                    }
                    else
                    {
                        // Shows the larger of the two counts. With TicketCount 3 and
                        // TempTicketCount 5 the label gets 5, and a null ticket shows 0.
                        return Math.Max(ticket.TicketCount, ticket.TempTicketCount);
                    }

                default:
                    // An unknown parameter passes the value through unchanged.
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the value unchanged and does no reverse mapping for any parameter.
            return value;
        }
    }
}
