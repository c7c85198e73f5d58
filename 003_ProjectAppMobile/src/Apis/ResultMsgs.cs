/*
 * Defines the response shapes for three API results, each extending DefaultResult with its
 * payload: the initial app data (a push flag, two point totals, and arrays of ads, tickets and
 * popups), the result of toggling push receipt, and a ticket list.
 */
using Project.App.Mobile.Models;
using System.Runtime.CompilerServices;
using Project.Share;

namespace Project.App.Mobile.Apis
{
    public class ResultGetAppInitData : DefaultResult
    {
        public bool IsReceivePush { get; set; }
        public int Point { get; set; }
        public int DailyPoint { get; set; }
        public Advertisement[] Advertisements { get; set; }
        public Ticket[] Tickets { get; set; }
        public MainPopup[] MainPopups { get; set; }
    }

    public class ResultMemberIsPushReceiveToggle : DefaultResult
    {
        public bool IsReceivePush { get; set; }
    }

    public class ResultGetTicketList : DefaultResult
    {
        public Ticket[] Tickets { get; set; }
    }
}
