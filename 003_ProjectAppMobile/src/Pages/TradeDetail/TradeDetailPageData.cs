/*
 * Holds the trade shown on the detail page as a bindable property. It also converts that trade's
 * values for display. Each binding selects one conversion through its ConverterParameter string.
 */
using System;
using System.Globalization;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using PanCardView;
using Project.App.Mobile.Models;
using Project.App.Mobile.Types;

namespace Project.App.Mobile.Pages.TradeDetail
{
    public class TradeDetailPageData : BindableObject
    {
        public Trade Trade
        {
            get => (Trade)GetValue(TradeProperty);
            set => SetValue(TradeProperty, value);
        }
        public static readonly BindableProperty TradeProperty
            = BindableProperty.Create(nameof(Trade), typeof(Trade), typeof(TradeDetailPageData));
    }

    public class TradeDetailValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null parameter matches no case and falls to default; any other non-string
            // parameter fails the cast.
            switch ((string)parameter)
            {
                case "PageTitle":
                    {
                        // The value must be a boxed TradeTypes; every type other than Buy gets the
                        // second title.
                        return ((TradeTypes)value == TradeTypes.Buy) ? "삽니다" : "팝니다";
                    }
                case "AttachedImagesVisible":
                    {
                        var items = value as ObservableCollection<TradeImage>;
                        // Null, or a value of any other type, makes the result hidden.
                        return (items != null && items.Count != 0);
                    }
                case "CommentsVisible":
                    {
                        var items = value as ObservableCollection<TradeComment>;
                        return (items != null && items.Count != 0);
                    }
                case "CommentCount":
                    {
                        var items = value as ObservableCollection<TradeComment>;
                        // A null or mismatched value counts as 0; the group separator comes from
                        // the current culture, so 1234 shows as 1,234.
                        return $"댓글 {(items?.Count ?? 0): #,##0}개";
                    }
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the value unchanged.
            return value;
        }
    }
}
