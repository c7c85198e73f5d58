/*
 * Holds the state of the ticket list page as bindable properties: which of the two lists is
 * selected, the tickets shown, and whether the more button is visible. Each property is registered
 * with BindingMode.TwoWay, so views bound to it can write changes back. The constructor fills in
 * starting values.
 */
using System.Collections.ObjectModel;
using System.Net.Http;

using Newtonsoft.Json;

using Xamarin.Essentials;
using Xamarin.Forms;

using Project.App.Mobile.Models;
using Project.Share;

namespace Project.App.Mobile.Pages.MyTicket {
    public class MyTicketPageData : BindableObject {
        /// <summary>
        /// Selects between two lists; the page's value converter uses this to color the matching
        /// tab text and indicator.
        /// </summary>
        public enum ListTypes { MyTicket, LikeTicket }

        public static BindableProperty ListTypeProperty = BindableProperty.Create("ListType", typeof(ListTypes), typeof(MyTicketPageData), null, BindingMode.TwoWay);
        public ListTypes ListType { get => (ListTypes)GetValue(ListTypeProperty); set => SetValue(ListTypeProperty, value); }

        /// <summary>
        /// Views bind to this collection, so they see items added to it in place.
        /// </summary>
        public static BindableProperty TicketsProperty = BindableProperty.Create("Tickets", typeof(ObservableCollection<Ticket>), typeof(MyTicketPageData), null, BindingMode.TwoWay);
        public ObservableCollection<Ticket> Tickets { get => (ObservableCollection<Ticket>)GetValue(TicketsProperty); set => SetValue(TicketsProperty, value); }

        public static BindableProperty IsVisibleMoreButtonProperty = BindableProperty.Create("IsVisibleMoreButton", typeof(bool), typeof(MyTicketPageData), null, BindingMode.TwoWay);
        public bool IsVisibleMoreButton { get => (bool)GetValue(IsVisibleMoreButtonProperty); set => SetValue(IsVisibleMoreButtonProperty, value); }


        /// <summary>
        /// Starts on the MyTicket list with an empty, non-null collection and the more button
        /// hidden, so bindings have values before any tickets load.
        /// </summary>
        public MyTicketPageData() {
            this.ListType = ListTypes.MyTicket;
            this.Tickets = new ObservableCollection<Ticket>();
            this.IsVisibleMoreButton = false;
        }

    }

}
