/*
 * Represents one entry in an attendance list as bindable properties, for binding a list item in
 * Xamarin.Forms. Every property stores its value in its static BindableProperty through GetValue
 * and SetValue, so setting a property notifies bound views. It has the same entry fields as
 * AttendanceDetailPageDataModel, plus ThumbnailUrl and without Comments.
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceItemModel : BindableObject
    {
        /// <summary>
        /// Like every property here, Id uses OneWay, so bindings carry values from this model to
        /// the view and edits in the view do not write back unless the binding sets its own mode.
        /// </summary>
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(AttendanceItemModel), null, BindingMode.OneWay);
        public int Id { get => (int)GetValue(IdProperty); set => SetValue(IdProperty, value); }

        public static readonly BindableProperty MemberNicknameProperty = BindableProperty.Create(nameof(MemberNickname), typeof(string), typeof(AttendanceItemModel), default(string), BindingMode.OneWay);
        public string MemberNickname { get => (string)GetValue(MemberNicknameProperty); set => SetValue(MemberNicknameProperty, value); }

        public static readonly BindableProperty MemberThumbanilProperty = BindableProperty.Create(nameof(MemberThumbanil), typeof(string), typeof(AttendanceItemModel), default(string), BindingMode.OneWay);
        public string MemberThumbanil { get => (string)GetValue(MemberThumbanilProperty); set => SetValue(MemberThumbanilProperty, value); }

        /// <summary>
        /// MemberThumbanil and ThumbnailUrl are separate strings, and neither is filled from the
        /// other, so each must be set on its own.
        /// </summary>
        public static readonly BindableProperty ThumbnailUrlProperty = BindableProperty.Create(nameof(ThumbnailUrl), typeof(string), typeof(AttendanceItemModel), default(string), BindingMode.OneWay);
        public string ThumbnailUrl { get => (string)GetValue(ThumbnailUrlProperty); set => SetValue(ThumbnailUrlProperty, value); }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(AttendanceItemModel), default(string), BindingMode.OneWay);
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }


        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(string), typeof(AttendanceItemModel), default(string), BindingMode.OneWay);
        public string Content { get => (string)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(CreateTime), typeof(DateTime), typeof(AttendanceItemModel), null, BindingMode.OneWay);
        public DateTime CreateTime { get => (DateTime)GetValue(CreateTimeProperty); set => SetValue(CreateTimeProperty, value); }

        /// <summary>
        /// Images defaults to null, so any code or view reading it must cope with having no array
        /// until one is assigned.
        /// </summary>
        public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(string[]), typeof(AttendanceItemModel), default(string[]), BindingMode.OneWay);
        public string[] Images { get => (string[])GetValue(ImagesProperty); set => SetValue(ImagesProperty, value); }

        /// <summary>
        /// The constructor sets nothing, so the strings and Images stay null until assigned.
        /// </summary>
        public AttendanceItemModel()
        {

        }
    }
}
