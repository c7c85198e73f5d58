/*
 * Turns a bound value into a visibility flag, a Color or a hex string, choosing the rule by the
 * string converter parameter. Each case unboxes the value by cast, so it must already be the type
 * that case expects: int for the menu cases, AccountTypes or GenderTypes for the rest.
 */
using Project.App.Mobile.Types;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Member
{
    public class MemberPageValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string param = (string)parameter;

            switch (param)
            {
                // Example: value 0 shows Menu1 and hides Menu2, value 1 does the reverse, and any
                // other int hides both.
                case "Menu1IsVisible":
                    return (int)value == 0;

                case "Menu2IsVisible":
                    return (int)value == 1;

                case "Menu1Color":
                    if ((int)value == 0)
                        return Color.FromHex("#01dad1");
                    else
                        return Color.FromHex("#d7d7d7");

                case "Menu2Color":
                    if ((int)value == 1)
                        return Color.FromHex("#01dad1");
                    else
                        return Color.FromHex("#d7d7d7");

                case "IsVisibleNickname":
                    return (AccountTypes)value != AccountTypes.TicketWings;

                case "IsVisibleNicknameRev":
                    return (AccountTypes)value == AccountTypes.TicketWings;

                case "IsVisiblePassword":
                    return (AccountTypes)value == AccountTypes.TicketWings;

                // These cases return hex strings rather than Color objects, unlike the menu color
                // cases.
                case "IsMale":
                    return (GenderTypes)value == GenderTypes.Male ? "#01dad1" : "#c4c9cd";

                case "IsFemale":
                    return (GenderTypes)value == GenderTypes.Female ? "#01dad1" : "#c4c9cd";
            }
            // An unmatched or null parameter passes the value through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
