/*
 * Holds the state that the trade list page binds to and turns that state into layout and styling
 * values. TradeListPageData exposes the selected trade type, the list items and an optional
 * advertisement as bindable properties, starting on Buy with an empty list and no advertisement.
 * TradeListPageValueConverter picks its output by the string binding parameter and reads the bound
 * value as either an advertisement or a trade type.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Forms;
using Project.App.Mobile.Models;
using Project.App.Mobile.Types;

namespace Project.App.Mobile.Pages.TradeList
{
    #region TradeListPageData
    public class TradeListPageData : BindableObject
    {
        public static readonly BindableProperty TradeTypeProperty = BindableProperty.Create("TradeType", typeof(TradeTypes), typeof(TradeListPageData), null, BindingMode.TwoWay);
        public TradeTypes TradeType
        {
            get { return (TradeTypes)GetValue(TradeTypeProperty); }
            set { SetValue(TradeTypeProperty, value); }
        }

        public static readonly BindableProperty TradesProperty = BindableProperty.Create("Trades", typeof(ObservableCollection<ITradeListItem>), typeof(TradeListPageData), null, BindingMode.TwoWay);
        public ObservableCollection<ITradeListItem> Trades
        {
            get { return (ObservableCollection<ITradeListItem>)GetValue(TradesProperty); }
            set { SetValue(TradesProperty, value); }
        }

        public static readonly BindableProperty AdvertisementProperty = BindableProperty.Create("Advertisement", typeof(Advertisement), typeof(TradeListPageData), null, BindingMode.TwoWay);
        public Advertisement Advertisement
        {
            get { return (Advertisement)GetValue(AdvertisementProperty); }
            set { SetValue(AdvertisementProperty, value); }
        }

        public TradeListPageData()
        {
            TradeType = TradeTypes.Buy;
            // The list starts empty rather than null, so items can be added to it directly.
            Trades = new ObservableCollection<ITradeListItem>();
            Advertisement = null;
        }
    }
    #endregion

    #region TradeListPageValueConverter
    public class TradeListPageValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter makes this cast throw, while an unmatched string falls
            // through and returns the value unchanged.
            switch ((string)parameter)
            {
                case "ListViewMargin":
                    // Only the bottom margin depends on the advertisement: null gives (0,104,0,0)
                    // and a present advertisement gives (0,104,0,60).
                    return value == null ? new Thickness(0, 104, 0, 0) : new Thickness(0, 104, 0, 60);
                case "VisibleAdvertisement":
                    return value != null;
                case "Menu1ToTextColor":
                    // A Buy value highlights menu 1 and a Sell value highlights menu 2. A menu
                    // that isn't selected gets the grey text color and a transparent indicator.
                    return (TradeTypes)value == TradeTypes.Buy ? Color.FromHex("#01dad1") : Color.FromHex("#c4c9cd");
                case "Menu1ToIndicatorColor":
                    return (TradeTypes)value == TradeTypes.Buy ? Color.FromHex("#01dad1") : Color.Transparent;
                case "Menu2ToTextColor":
                    return (TradeTypes)value == TradeTypes.Sell ? Color.FromHex("#01dad1") : Color.FromHex("#c4c9cd");
                case "Menu2ToIndicatorColor":
                    return (TradeTypes)value == TradeTypes.Sell ? Color.FromHex("#01dad1") : Color.Transparent;
                case "TypeText":
                    // Any value other than Buy gets the second label.
                    return (TradeTypes)value == TradeTypes.Buy ? "<구매>" : "<판매>";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the view's value unchanged, so a two-way binding through this converter
            // writes back exactly what the view holds.
            return value;
        }
    }
    #endregion
}
