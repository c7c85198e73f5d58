/*
 * Result types extending DefaultResult: one carries an array of tickets, the other carries two
 * point values.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

using Project.App.Mobile.Models;
using Project.Share;

namespace Project.App.Mobile.Pages.MyTicket {
    public class ResultGetTickets : DefaultResult {
        public Ticket[] Tickets { get; set; }
    }

    public class ResultReturnTicket : DefaultResult {
        public int MemberPoint { get; set; }
        public int TakePoint { get; set; }
    }

}
