/*
 * Each assertion runs one ticket through MyTicketPageValueConverter with the parameter
 * "VisibleReleaseButton" and expects true only for the ticket that is the user's own and has its
 * ReturnTime still ahead of now, and false for a past time, someone else's ticket or no ticket.
 */
using System;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.MyTicket;
using Xunit;

namespace Project.Tests
{
    public class ConverterTests
    {
        // The return button of a won ticket shows only until its return deadline.
        [Fact]
        public void ReleaseButton_ShowsOnlyForOwnTicketBeforeItsReturnTime()
        {
            var converter = new MyTicketPageValueConverter();
            // The parameter string picks which rule the converter applies; the culture argument is
            // left null.
            object Visible(Ticket t) => converter.Convert(t, typeof(bool), "VisibleReleaseButton", null);

            Assert.Equal(true, Visible(new Ticket { IsMyTicket = true, ReturnTime = DateTime.Now.AddHours(1) }));
            Assert.Equal(false, Visible(new Ticket { IsMyTicket = true, ReturnTime = DateTime.Now.AddHours(-1) }));
            Assert.Equal(false, Visible(new Ticket { IsMyTicket = false, ReturnTime = DateTime.Now.AddHours(1) }));
            // A null ticket has to give false rather than throw.
            Assert.Equal(false, Visible(null));
        }
    }
}
