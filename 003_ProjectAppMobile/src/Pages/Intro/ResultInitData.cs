/*
 * DefaultResult extended with an integer point value plus Advertisement and Ticket arrays, both
 * null until assigned.
 */
using System.Runtime.CompilerServices;
using Project.App.Mobile.Models;
using Project.Share;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Intro
{
    public class ResultInitData : DefaultResult
    {
        public int Point { get; set; }
        public Advertisement[] Advertisements { get; set; }
        public Ticket[] Tickets { get; set; }
    }
}
