/*
 * Holds the state bound by the ticket comment page: the ticket id, the list of comments shown and
 * the comment text being typed. Each value is stored through a two-way bindable property, so bound
 * controls and code see the same value.
 */
using System.Collections.ObjectModel;
using Project.App.Mobile.Models;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TicketDetail
{
    public class TicketDetailCommentPageData : BindableObject
    {
        public int TicketId
        {
            get => (int)GetValue(TicketIdProperty);
            set => SetValue(TicketIdProperty, value);
        }
        public ObservableCollection<TicketComment> TicketComments
        {
            get => (ObservableCollection<TicketComment>)GetValue(TicketCommentsProperty);
            set => SetValue(TicketCommentsProperty, value);
        }
        public string Comment
        {
            get => (string)GetValue(CommentProperty);
            set => SetValue(CommentProperty, value);
        }

        public TicketDetailCommentPageData()
        {
            // Replaces the property default of null with an empty collection, so callers can add
            // comments without a null check.
            TicketComments = new ObservableCollection<TicketComment>();
        }

        /// <summary>
        /// All three properties are TwoWay, so edits made in bound controls are written back here.
        /// </summary>
        public static readonly BindableProperty TicketIdProperty = BindableProperty.Create(nameof(TicketId), typeof(int), typeof(TicketDetailCommentPageData), default, BindingMode.TwoWay);
        public static readonly BindableProperty TicketCommentsProperty = BindableProperty.Create(nameof(TicketComments), typeof(ObservableCollection<TicketComment>), typeof(TicketDetailCommentPageData), default, BindingMode.TwoWay);
        public static readonly BindableProperty CommentProperty = BindableProperty.Create(nameof(Comment), typeof(string), typeof(TicketDetailCommentPageData), default, BindingMode.TwoWay);
    }
}
