/*
 * Holds the data for one attendance entry as bindable properties, so a Xamarin.Forms page bound to
 * an instance updates when a property is set. Each public property reads and writes its static
 * BindableProperty through GetValue and SetValue. The constructor gives Comments an empty
 * collection so views can bind to it and code can add items at once.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Project.App.Mobile.Pages;
using Plugin.InAppBilling;

namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceDetailPageDataModel : BindableObject
    {
        /// <summary>
        /// Each property uses BindingMode OneWay, so bindings carry values from this model to the
        /// view unless a binding states its own mode.
        /// </summary>
        public static readonly BindableProperty MemberThumbanilProperty = BindableProperty.Create(nameof(MemberThumbanil), typeof(string), typeof(AttendanceDetailPageDataModel), default(string), BindingMode.OneWay);
        public string MemberThumbanil { get => (string)GetValue(MemberThumbanilProperty); set => SetValue(MemberThumbanilProperty, value); }

        public static readonly BindableProperty MemberNicknameProperty = BindableProperty.Create(nameof(MemberNickname), typeof(string), typeof(AttendanceDetailPageDataModel), default(string), BindingMode.OneWay);
        public string MemberNickname { get => (string)GetValue(MemberNicknameProperty); set => SetValue(MemberNicknameProperty, value); }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(string), typeof(AttendanceDetailPageDataModel), default(string), BindingMode.OneWay);
        public string Content { get => (string)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(CreateTime), typeof(DateTime), typeof(AttendanceDetailPageDataModel), null, BindingMode.OneWay);
        public DateTime CreateTime { get => (DateTime)GetValue(CreateTimeProperty); set => SetValue(CreateTimeProperty, value); }

        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(AttendanceDetailPageDataModel), null, BindingMode.OneWay);
        public int Id { get => (int)GetValue(IdProperty); set => SetValue(IdProperty, value); }

        /// <summary>
        /// Changing the array's elements in place does not go through SetValue, so a bound view
        /// sees a change only when a new array is assigned.
        /// </summary>
        public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(string[]), typeof(AttendanceDetailPageDataModel), default(string[]), BindingMode.OneWay);
        public string[] Images { get => (string[])GetValue(ImagesProperty); set => SetValue(ImagesProperty, value); }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(AttendanceDetailPageDataModel), default(string), BindingMode.OneWay);
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        /// <summary>
        /// Assigning a new collection raises a property change, while Add and Remove on the current
        /// collection raise CollectionChanged on that same instance.
        /// </summary>
        public static readonly BindableProperty CommentsProperty = BindableProperty.Create(nameof(Comments), typeof(ObservableCollection<AttendanceCommentItemModel>), typeof(AttendanceDetailPageDataModel), default(ObservableCollection<AttendanceCommentItemModel>), BindingMode.OneWay);
        public ObservableCollection<AttendanceCommentItemModel> Comments { get => (ObservableCollection<AttendanceCommentItemModel>)GetValue(CommentsProperty); set => SetValue(CommentsProperty, value); }


        public AttendanceDetailPageDataModel()
        {
            // Comments therefore starts empty rather than null, and code that fills it can add
            // items without first checking or assigning the collection.
            Comments = new ObservableCollection<AttendanceCommentItemModel>();
        }
    }
}
