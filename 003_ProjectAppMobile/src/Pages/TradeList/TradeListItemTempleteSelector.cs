/*
 * Picks the row template for trade list items from their type tag: Content items get
 * ContentTemplete and Advertisement items get AdvertisementTemplete.
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TradeList
{
    public class TradeListItemTempleteSelector : DataTemplateSelector
    {
        public DataTemplate ContentTemplete { get; set; }
        public DataTemplate AdvertisementTemplete { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not an ITradeListItem, or whose type is neither value, throws
            // instead of falling back to a template.
            if (!(item is ITradeListItem tradeListItem))
                throw new Exception("잘못된 데이터 타입입니다.");

            switch(tradeListItem.TradeListItemType)
            {
                case TradeListItemType.Content: return ContentTemplete;
                case TradeListItemType.Advertisement: return AdvertisementTemplete;
                default: throw new Exception("알 수 없는 데이터 타입입니다.");
            }
        }
    }
}
