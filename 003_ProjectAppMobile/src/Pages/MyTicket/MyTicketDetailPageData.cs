/*
 * Holds the bindable state behind a ticket detail page: the ticket, its data model, a like flag, a
 * background image and a remaining wait time. Assigning ApplyTime makes OnPropertyChanged
 * recompute two dependent properties: a visibility flag and a formatted minutes:seconds label.
 */
using Project.App.Mobile.Models;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.MyTicket
{
    public class MyTicketDetailPageData : BindableObject
    {
        public static readonly BindableProperty TicketProperty = BindableProperty.Create(nameof(Ticket), typeof(Ticket), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public Ticket Ticket
        {
            get => (Ticket)GetValue(TicketProperty);
            set => SetValue(TicketProperty, value); 
        }

        public static readonly BindableProperty TicketDataProperty = BindableProperty.Create(nameof(TicketData), typeof(MyTicketDataModel), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public MyTicketDataModel TicketData
        {
            get => (MyTicketDataModel)GetValue(TicketDataProperty);
            set => SetValue(TicketDataProperty, value);
        }

        public static readonly BindableProperty IsLikeTicketProperty = BindableProperty.Create(nameof(IsLikeTicket), typeof(bool), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public bool IsLikeTicket
        {
            get => (bool)GetValue(IsLikeTicketProperty);
            set => SetValue(IsLikeTicketProperty, value);
        }

        public static readonly BindableProperty TicketBgImageProperty = BindableProperty.Create(nameof(TicketBgImage), typeof(string), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public string TicketBgImage
        {
            get => (string)GetValue(TicketBgImageProperty);
            set => SetValue(TicketBgImageProperty, value);
        }


        public static readonly BindableProperty ApplyTimeProperty = BindableProperty.Create(nameof(ApplyTime), typeof(TimeSpan?), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public TimeSpan? ApplyTime
        {
            get => (TimeSpan?)GetValue(ApplyTimeProperty);
            set => SetValue(ApplyTimeProperty, value);
        }

        /// <summary>
        /// Defaults to false, so the wait-time display stays hidden until ApplyTime is given a
        /// value.
        /// </summary>
        public static readonly BindableProperty IsVisibleApplyTimeProperty = BindableProperty.Create(nameof(IsVisibleApplyTime), typeof(bool), typeof(MyTicketDetailPageData), false, BindingMode.TwoWay);
        public bool IsVisibleApplyTime
        {
            get => (bool)GetValue(IsVisibleApplyTimeProperty);
            set => SetValue(IsVisibleApplyTimeProperty, value);
        }

        public static readonly BindableProperty ApplyTimeTextProperty = BindableProperty.Create(nameof(ApplyTimeText), typeof(string), typeof(MyTicketDetailPageData), null, BindingMode.TwoWay);
        public string ApplyTimeText
        {
            get => (string)GetValue(ApplyTimeTextProperty);
            set => SetValue(ApplyTimeTextProperty, value);
        }

        /// <summary>
        /// Setting the dependent properties here calls this method again with their own names,
        /// which match no case and go straight to the base call.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(ApplyTime):
                    // Setting ApplyTime to null hides the display.
                    IsVisibleApplyTime = ApplyTime.HasValue;
                    // When ApplyTime is null, ApplyTimeText is not cleared and keeps its last
                    // text, hidden by the flag above.
                    if(ApplyTime.HasValue)
                    {
                         // Truncating TotalMinutes folds hours into minutes. For example, 1h 5m 7s
                         // gives TotalMinutes 65.11, which becomes "65", and Seconds 7 becomes
                         // "07", so the label ends in "65:07".
                         ApplyTimeText = $"재응모 대기시간 - {Math.Truncate(ApplyTime.Value.TotalMinutes).ToString("00")}:{ApplyTime.Value.Seconds.ToString("00")}";
                    }
                    break;
            }
            // Runs after the dependent values are set, so listeners to ApplyTime already see the
            // updated flag and text.
            base.OnPropertyChanged(propertyName);
        }
    }
}
