/*
 * Chooses list item templates and display values for the main page. The selector sends
 * advertisement collections and tickets to their own templates. The converter maps a bound value
 * to text, a 0/1 menu flag, a push visibility flag or an icon, according to the string key in the
 * converter parameter.
 */
using Project.App.Mobile.Apis;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    public class MainPageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ADTemplate { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Any other item type gets no template, because the method falls through to null.
            if (item is ObservableCollection<Advertisement>)
            {
                return this.ADTemplate;
            }
            else if (item is Ticket)
            {
                return this.ItemTemplate;
            }

            return null;
        }
    }

    public class MainPageValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value skips every case and is returned as null. The casts below throw if the
            // bound value has another type.
            if (value != null)
            {
                var key = (string)parameter;
                switch (key)
                {
                    case "InfoText":
                        var ticket = (Ticket)value;
                        // Shows the larger of the two counts. For example, 3 and 1250 give 1,250,
                        // using the current culture's group separator.
                        return string.Format("남은 티켓 수 : {0:#,##0}장 | 공연일 : {1:yy.MM.dd}", Math.Max(ticket.TempTicketCount, ticket.TicketCount), ticket.ShowTime);
                    case "IsMenu0Active":
                        // Each menu key yields 1 only for its own index. For example, a value of 2
                        // gives 1 for IsMenu2Active and 0 for the other four menu keys.
                        return (int)value == 0 ? 1 : 0;
                    case "IsMenu1Active":
                        return (int)value == 1 ? 1 : 0;
                    case "IsMenu2Active":
                        return (int)value == 2 ? 1 : 0;
                    case "IsMenu3Active":
                        return (int)value == 3 ? 1 : 0;
                    case "IsMenu4Active":
                        return (int)value == 4 ? 1 : 0;
                    case "IsShowPushOn":
                        return (bool)value;
                    case "IsShowPushOff":
                        return !(bool)value;
                    case "PushIcon":
                        return ((bool)value ? "main_mypage_push0n.png" : "main_mypage_push0ff.png").GetImageSource();
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
