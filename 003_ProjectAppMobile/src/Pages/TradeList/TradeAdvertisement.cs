/*
 * An advertisement entry for the trade list. It holds an image string and a link string, each as a
 * two-way bindable property. It also carries a type tag, which the list's template selector reads
 * to choose the advertisement row template.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TradeList
{
    public class TradeAdvertisement : BindableObject, ITradeListItem
    {
        /// <summary>
        /// The declared default is overwritten in the constructor, so every new instance reports
        /// Advertisement.
        /// </summary>
        public static readonly BindableProperty TradeListItemTypeProperty =
            BindableProperty.Create(nameof(TradeListItemType), typeof(TradeListItemType), typeof(TradeAdvertisement), null, BindingMode.TwoWay);
        public TradeListItemType TradeListItemType 
        {
            get => (TradeListItemType)GetValue(TradeListItemTypeProperty);
            set => SetValue(TradeListItemTypeProperty, value);
        }

        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(TradeAdvertisement), default(string), BindingMode.TwoWay);
        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public static readonly BindableProperty LinkProperty =
            BindableProperty.Create(nameof(Link), typeof(string), typeof(TradeAdvertisement), default(string), BindingMode.TwoWay);
        public string Link
        {
            get => (string)GetValue(LinkProperty);
            set => SetValue(LinkProperty, value);
        }

        public TradeAdvertisement()
        {
            // Content items use the same tag with Content, which lets one list mix both kinds.
            TradeListItemType = TradeListItemType.Advertisement;
        }
    }
}
