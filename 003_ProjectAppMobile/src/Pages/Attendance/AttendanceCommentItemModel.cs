/*
 * A bindable model for one comment entry: its text, creation time, integer id, and the member's
 * nickname and thumbnail string. Each property reads and writes through its own BindableProperty,
 * so a bound view updates when a different value is set. No property registers a default, so unset
 * values read null, 0 or default(DateTime).
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceCommentItemModel : BindableObject
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(
                nameof(Content),
                typeof(string),
                typeof(AttendanceCommentItemModel));

        public static readonly BindableProperty CreateTimeProperty =
            BindableProperty.Create(
                nameof(CreateTime) ,
                typeof(DateTime),
                typeof(AttendanceCommentItemModel));
        /// <summary>
        /// Id reads 0 until it is assigned, so an id of 0 cannot be told apart from an entry whose
        /// id was never set.
        /// </summary>
        public static readonly BindableProperty IdProperty =
            BindableProperty.Create(
                nameof(Id) ,
                typeof(int),
                typeof(AttendanceCommentItemModel));
        
        public static readonly BindableProperty MemberNicknameProperty =
            BindableProperty.Create(
                nameof(MemberNickname) ,
                typeof(string),
                typeof(AttendanceCommentItemModel));
        
        /// <summary>
        /// This is stored as a plain string, not an image source. Path bindings must use the member
        /// name exactly as spelled here.
        /// </summary>
        public static readonly BindableProperty MemberThumbanilProperty =
            BindableProperty.Create(
                nameof(MemberThumbanil) ,
                typeof(string),
                typeof(AttendanceCommentItemModel));

        public string Content
        {
            set => SetValue(ContentProperty, value);
            get => (string)GetValue(ContentProperty);
        }

        /// <summary>
        /// Before assignment this reads DateTime.MinValue, because no default value was registered.
        /// </summary>
        public DateTime CreateTime
        {
            set => SetValue(CreateTimeProperty, value);
            get => (DateTime)GetValue(CreateTimeProperty);
        }
        public int Id
        {
            set => SetValue(IdProperty ,value);
            get => (int)GetValue(IdProperty);
        }
        

        /// <summary>
        /// Setting the same string again raises no notification, because SetValue ignores values
        /// equal to the stored one.
        /// </summary>
        public string MemberNickname
        {
            set => SetValue(MemberNicknameProperty ,value);
            get => (string)GetValue(MemberNicknameProperty);
        }
        public string MemberThumbanil
        {
            set => SetValue(MemberThumbanilProperty ,value);
            get => (string)GetValue(MemberThumbanilProperty);
        }
        

    }
}
