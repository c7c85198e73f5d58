/*
 * Holds the state of an account sign-up form as bindable properties, so controls bound to a
 * JoinPageData instance can read and write each field and are told when it changes. Each public
 * property is a thin wrapper over GetValue and SetValue on a static BindableProperty registered
 * for this type, so the value lives in the BindableObject's own store rather than in a backing
 * field. The constructor only seeds an empty year list and switches both notification opt-ins on.
 * The class itself does no validation or submission.
 */
using Project.App.Mobile.Types;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Join
{
    public class JoinPageData : BindableObject
    {
        /// <summary>
        /// Registered with a string literal rather than nameof, so renaming MenuIndex also means
        /// editing this literal. No default is given, so the value starts at 0.
        /// </summary>
        public static BindableProperty MenuIndexProperty = BindableProperty.Create("MenuIndex", typeof(int), typeof(JoinPageData));
        public int MenuIndex { get => (int)GetValue(MenuIndexProperty); set => SetValue(MenuIndexProperty, value); }

        /// <summary>
        /// The registration leaves this null. The constructor replaces it with an empty collection
        /// so bindings never start on null. Items added to or removed from the collection notify
        /// bound lists without the property itself changing.
        /// </summary>
        public static BindableProperty YearsProperty = BindableProperty.Create("Years", typeof(ObservableCollection<string>), typeof(JoinPageData));
        public ObservableCollection<string> Years { get => (ObservableCollection<string>)GetValue(YearsProperty); set => SetValue(YearsProperty, value); }

        public static BindableProperty IsCheckTermsProperty = BindableProperty.Create(nameof(IsCheckTerms), typeof(bool), typeof(JoinPageData));
        public bool IsCheckTerms { get => (bool)GetValue(IsCheckTermsProperty); set => SetValue(IsCheckTermsProperty, value); }

        public static readonly BindableProperty IsConfirmPhoneProperty = BindableProperty.Create(nameof(IsConfirmPhone), typeof(bool), typeof(JoinPageData));
        public bool IsConfirmPhone { get => (bool)GetValue(IsConfirmPhoneProperty); set => SetValue(IsConfirmPhoneProperty, value); }

        /// <summary>
        /// With no default given, AccountType starts at the enum's zero value, and the same holds
        /// for Gender below.
        /// </summary>
        public static BindableProperty AccountTypeProperty = BindableProperty.Create(nameof(AccountType), typeof(AccountTypes), typeof(JoinPageData));
        public AccountTypes AccountType { get => (AccountTypes)GetValue(AccountTypeProperty); set => SetValue(AccountTypeProperty, value); }

        /// <summary>
        /// The property is registered under the name AccountId, not Id, so bindings must use
        /// AccountId even though the field is called IdProperty.
        /// </summary>
        public static BindableProperty IdProperty = BindableProperty.Create(nameof(AccountId), typeof(string), typeof(JoinPageData));
        public string AccountId { get => (string)GetValue(IdProperty); set => SetValue(IdProperty, value); }

        public static BindableProperty EmailProperty = BindableProperty.Create(nameof(Email), typeof(string), typeof(JoinPageData));
        public string Email { get => (string)GetValue(EmailProperty); set => SetValue(EmailProperty, value); }

        public static BindableProperty NicknameProperty = BindableProperty.Create(nameof(Nickname), typeof(string), typeof(JoinPageData));
        public string Nickname { get => (string)GetValue(NicknameProperty); set => SetValue(NicknameProperty, value); }

        public static readonly BindableProperty PasswordProperty = BindableProperty.Create(nameof(Password), typeof(string), typeof(JoinPageData));
        public string Password { get => (string)GetValue(PasswordProperty); set => SetValue(PasswordProperty, value); }

        public static readonly BindableProperty PasswordReProperty = BindableProperty.Create(nameof(PasswordRe), typeof(string), typeof(JoinPageData));
        /// <summary>
        /// Holds the repeated password entry. Nothing in this class compares it with Password.
        /// </summary>
        public string PasswordRe { get => (string)GetValue(PasswordReProperty); set => SetValue(PasswordReProperty, value); }

        /// <summary>
        /// Year, Month and Day are kept as separate strings, not as a date, and all start null.
        /// Nothing here combines them or checks their ranges.
        /// </summary>
        public static BindableProperty YearProperty = BindableProperty.Create(nameof(Year), typeof(string), typeof(JoinPageData));
        public string Year { get => (string)GetValue(YearProperty); set => SetValue(YearProperty, value); }

        public static BindableProperty MonthProperty = BindableProperty.Create(nameof(Month), typeof(string), typeof(JoinPageData));
        public string Month { get => (string)GetValue(MonthProperty); set => SetValue(MonthProperty, value); }

        public static BindableProperty DayProperty = BindableProperty.Create(nameof(Day), typeof(string), typeof(JoinPageData));
        public string Day { get => (string)GetValue(DayProperty); set => SetValue(DayProperty, value); }

        public static BindableProperty GenderProperty = BindableProperty.Create(nameof(Gender), typeof(GenderTypes), typeof(JoinPageData));
        public GenderTypes Gender { get => (GenderTypes)GetValue(GenderProperty); set => SetValue(GenderProperty, value); }

        public static BindableProperty AreaProperty = BindableProperty.Create(nameof(Area), typeof(string), typeof(JoinPageData));
        public string Area { get => (string)GetValue(AreaProperty); set => SetValue(AreaProperty, value); }

        public static readonly BindableProperty PhoneProperty = BindableProperty.Create(nameof(Phone), typeof(string), typeof(JoinPageData));
        public string Phone { get => (string)GetValue(PhoneProperty); set => SetValue(PhoneProperty, value); }

        /// <summary>
        /// The registered default for this flag is false. The constructor switches it to true for
        /// each new instance, and does the same for IsReceiveEmail.
        /// </summary>
        public static readonly BindableProperty IsReceivePushProperty = BindableProperty.Create(nameof(IsReceivePush), typeof(bool), typeof(JoinPageData));
        public bool IsReceivePush { get => (bool)GetValue(IsReceivePushProperty); set => SetValue(IsReceivePushProperty, value); }

        public static readonly BindableProperty IsReceiveEmailProperty = BindableProperty.Create(nameof(IsReceiveEmail), typeof(bool), typeof(JoinPageData));
        public bool IsReceiveEmail { get => (bool)GetValue(IsReceiveEmailProperty); set => SetValue(IsReceiveEmailProperty, value); }

        public static readonly BindableProperty ThumbnailProperty = BindableProperty.Create(nameof(Thumbnail), typeof(string), typeof(JoinPageData));
        public string Thumbnail { get => (string)GetValue(ThumbnailProperty); set => SetValue(ThumbnailProperty, value); }

        public static readonly BindableProperty RecommenderProperty = BindableProperty.Create(nameof(Recommender), typeof(string), typeof(JoinPageData));
        public string Recommender { get => (string)GetValue(RecommenderProperty); set => SetValue(RecommenderProperty, value); }

        public JoinPageData()
        {
            Years = new ObservableCollection<string>();
            // These go through the property setters, so they call SetValue and raise
            // PropertyChanged just like a later change would. Their order does not matter, since
            // none of the three assignments reads another value.
            IsReceiveEmail = true;
            IsReceivePush = true;
        }
    }
}
