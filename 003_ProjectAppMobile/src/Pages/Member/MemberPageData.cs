/*
 * Holds the values of a member form as bindable properties, so Xamarin.Forms views can bind to
 * them and edit them. Each public property reads and writes its value through GetValue and
 * SetValue on a static BindableProperty, so changes raise property-change notifications for bound
 * controls. The constructor sets defaults and fills Years with a fixed run of year strings counted
 * back from today's date.
 */
using Project.App.Mobile.Types;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Member
{
    public class MemberPageData : BindableObject
    {
        #region Bindable Properties
        /// <summary>
        /// Each property is created without a default value. Value types start at their type
        /// default (0 or false), and strings and the collection start null until assigned. The name
        /// passed to Create matches the wrapper property of the same name below.
        /// </summary>
        public static BindableProperty MenuIndexProperty = BindableProperty.Create("MenuIndex", typeof(int), typeof(MemberPageData));

        public static BindableProperty YearsProperty = BindableProperty.Create("Years",       typeof(ObservableCollection<string>),    typeof(MemberPageData));
        public static BindableProperty EmailProperty = BindableProperty.Create("Email",       typeof(string),  typeof(MemberPageData));
        public static BindableProperty NicknameProperty = BindableProperty.Create("Nickname",    typeof(string),  typeof(MemberPageData));
        public readonly static BindableProperty PasswordProperty = BindableProperty.Create("Password", typeof(string),  typeof(MemberPageData));
        public readonly static BindableProperty PasswordReProperty = BindableProperty.Create("PasswordRe", typeof(string),  typeof(MemberPageData));
        public static BindableProperty YearProperty = BindableProperty.Create("Year",        typeof(string),  typeof(MemberPageData));
        public static BindableProperty MonthProperty = BindableProperty.Create("Month",       typeof(string),  typeof(MemberPageData));
        public static BindableProperty DayProperty = BindableProperty.Create("Day",         typeof(string),  typeof(MemberPageData));
        public static BindableProperty GenderProperty = BindableProperty.Create("Gender",      typeof(GenderTypes),      typeof(MemberPageData));
        public static BindableProperty AreaProperty = BindableProperty.Create("Area",        typeof(string),  typeof(MemberPageData));
        public readonly static BindableProperty PhoneProperty = BindableProperty.Create("Phone", typeof(string),  typeof(MemberPageData));
        public readonly static BindableProperty IsReceivePushProperty = BindableProperty.Create("IsReceivePush",  typeof(bool),    typeof(MemberPageData));
        public readonly static BindableProperty IsReceiveEmailProperty = BindableProperty.Create("IsReceiveEmail", typeof(bool),    typeof(MemberPageData));
        public readonly static BindableProperty IsReceivedJoinPointProperty = BindableProperty.Create("IsReceivedJoinPoint", typeof(bool),    typeof(MemberPageData));
        #endregion

        /// <summary>
        /// Each wrapper casts the stored object back to its declared type. The cast holds because
        /// the matching BindableProperty is registered with that same type.
        /// </summary>
        public int     MenuIndex  { get => (int   )GetValue(MenuIndexProperty); set => SetValue(MenuIndexProperty, value); }

        public ObservableCollection<string> Years    { get => (ObservableCollection<string>)GetValue(YearsProperty); set => SetValue(YearsProperty, value); }
        public string Email    { get => (string)GetValue(EmailProperty);    set => SetValue(EmailProperty, value); }
        public string Nickname { get => (string)GetValue(NicknameProperty); set => SetValue(NicknameProperty, value); }
        public string Password      { get => (string)GetValue(PasswordProperty); set => SetValue(PasswordProperty, value); }
        public string PasswordRe    { get => (string)GetValue(PasswordReProperty); set => SetValue(PasswordReProperty, value); }
        public string Year     { get => (string)GetValue(YearProperty); set => SetValue(YearProperty, value); }
        public string Month    { get => (string)GetValue(MonthProperty); set => SetValue(MonthProperty, value); }
        public string Day      { get => (string)GetValue(DayProperty); set => SetValue(DayProperty, value); }
        /// <summary>
        /// Until it is set, Gender holds the default value of GenderTypes.
        /// </summary>
        public GenderTypes Gender   { get => (GenderTypes)GetValue(GenderProperty); set => SetValue(GenderProperty, value); }
        public string Area     { get => (string)GetValue(AreaProperty); set => SetValue(AreaProperty, value); }
        public string Phone { get => (string)GetValue(PhoneProperty); set => SetValue(PhoneProperty, value); }
        public bool IsReceivePush  { get => (bool)GetValue(IsReceivePushProperty); set => SetValue(IsReceivePushProperty, value); }
        public bool IsReceiveEmail { get => (bool)GetValue(IsReceiveEmailProperty); set => SetValue(IsReceiveEmailProperty, value); }
        public bool IsReceivedJoinPoint { get => (bool)GetValue(IsReceivedJoinPointProperty); set => SetValue(IsReceivedJoinPointProperty, value); }

        public MemberPageData()
        {
            MenuIndex = 0;

            // The collection is created per instance here, because YearsProperty has no default
            // value and Years would otherwise read as null.
            Years = new ObservableCollection<string>();
            // Both opt-ins start true, overriding the bindable default of false.
            // IsReceivedJoinPoint is not set, so it stays false.
            IsReceiveEmail = true;
            IsReceivePush  = true;

            // Adds exactly 80 entries, newest first. With a current year of Y, the list runs from
            // Y-10 down to Y-89, so i = 0 gives Y-10 and i = 79 gives Y-89.
            for (int i = 0; i < 80; i++)
            {
                // DateTime.Today is read again on each pass. The year is stored as a string to
                // match the string-typed Year property and the string collection.
                string year = (DateTime.Today.Year - (10 + i)).ToString();
                this.Years.Add(year);
            }

        }

    }
}
