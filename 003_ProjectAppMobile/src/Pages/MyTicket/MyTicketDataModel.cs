/*
 * Holds one ticket's display values as bindable properties, so a Xamarin.Forms view bound to an
 * instance refreshes when Id, Code, Term or TicketCount is assigned.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace Project.App.Mobile.Pages.MyTicket
{
    public class MyTicketDataModel : BindableObject
    {
        /// <summary>
        /// No default value is passed, so Id reads 0 until set; the nameof argument keeps the
        /// registered name equal to the property that bindings look up.
        /// </summary>
        public static readonly BindableProperty IdProperty =
            BindableProperty.Create(nameof(Id), typeof(int), typeof(MyTicketDataModel));

        public int Id
        {
            get => (int)GetValue(IdProperty);
            set => SetValue(IdProperty, value);
        }

        public static readonly BindableProperty CodeProperty =
            BindableProperty.Create(nameof(Code), typeof(string), typeof(MyTicketDataModel));

        public string Code
        {
            get => (string)GetValue(CodeProperty);
            set => SetValue(CodeProperty, value);
        }

        public static readonly BindableProperty TermProperty =
            BindableProperty.Create(nameof(Term), typeof(string), typeof(MyTicketDataModel));

        public string Term
        {
            get => (string)GetValue(TermProperty);
            set => SetValue(TermProperty, value);
        }

        /// <summary>
        /// TicketCount is registered as a string, not a number, so bindings show the assigned text
        /// as it is and read null until set.
        /// </summary>
        public static readonly BindableProperty TicketCountProperty =
            BindableProperty.Create(nameof(TicketCount), typeof(string), typeof(MyTicketDataModel));

        public string TicketCount
        {
            get => (string)GetValue(TicketCountProperty);
            set => SetValue(TicketCountProperty, value);
        }

    }
}
