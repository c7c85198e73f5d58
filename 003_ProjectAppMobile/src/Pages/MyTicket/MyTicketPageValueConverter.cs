/*
 * Turns binding values into colors or a visibility flag for the ticket page, choosing the mapping
 * by the string in ConverterParameter. Four cases compare a ListTypes value with one tab, and one
 * case checks a Ticket. Any other parameter returns the value unchanged, and so does ConvertBack.
 */
using System;
using System.Globalization;

using Xamarin.Essentials;
using Xamarin.Forms;

using Project.App.Mobile.Models;
using Project.Share;

namespace Project.App.Mobile.Pages.MyTicket {

    public class MyTicketPageValueConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The parameter is cast to string, so a non-string parameter throws. A null parameter
            // matches no case and falls through to the final return.
            switch ((string)parameter) {
            case "MyTicketTextColor":
                // The value must be a ListTypes. The selected tab gets the highlight color and the
                // other tab gets grey.
                if ((MyTicketPageData.ListTypes)value == MyTicketPageData.ListTypes.MyTicket)
                    return Color.FromHex("#01dad1");
                else
                    return Color.FromHex("#c4c9cd");
            // An indicator is only drawn under the selected tab and is transparent otherwise.
            case "MyTicketIndicatorColor":
                if ((MyTicketPageData.ListTypes)value == MyTicketPageData.ListTypes.MyTicket)
                    return Color.FromHex("#01dad1");
                else
                    return Color.Transparent;
            case "LikeTicketTextColor":
                if ((MyTicketPageData.ListTypes)value == MyTicketPageData.ListTypes.LikeTicket)
                    return Color.FromHex("#01dad1");
                else
                    return Color.FromHex("#c4c9cd");
            case "LikeTicketIndicatorColor":
                if ((MyTicketPageData.ListTypes)value == MyTicketPageData.ListTypes.LikeTicket)
                    return Color.FromHex("#01dad1");
                else
                    return Color.Transparent;
            // True only for the user's own ticket whose ReturnTime is set and not yet past. For
            // example, a ReturnTime of 18:00 checked at 17:30 gives true, while an unset
            // ReturnTime gives false.
            case "VisibleReleaseButton":
                if (value == null) return false;
                Ticket ticket = (Ticket)value;
                if (ticket.IsMyTicket) {
                    if (ticket.ReturnTime.HasValue) {
                        if (ticket.ReturnTime.Value >= DateTime.Now) {
                            return true;
                        }
                    }
                }
                return false;
            }

            // Unmatched parameters pass the input through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }

    }
}
