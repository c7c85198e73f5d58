/*
 * Holds the bindable values for composing a partner question: an initialisation flag plus the
 * email, title and content strings. Each value is stored through BindableObject's SetValue and
 * GetValue, so bound views are notified whenever a value changes, and two-way bindings can write
 * the user's input back into these properties.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.PartnerQna
{
    //=================================================================
    #region ■ PartnerQnaCreatePageData ■
    // [설명]
    // PartnerQnaCreatePageData 정보
    public class PartnerQnaCreatePageData : BindableObject
    {
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create("IsInit", typeof(bool), typeof(PartnerQnaCreatePageData), defaultValue: null);
        public bool IsInit
        {
            set => SetValue(IsInitProperty, value);
            get => (bool)GetValue(IsInitProperty);
        }

        /// <summary>
        /// Email, Title and Content stay null until something assigns them, because nothing here
        /// sets a starting value, so readers must allow for null.
        /// </summary>
        public static readonly BindableProperty EmailProperty = BindableProperty.Create("Email", typeof(string), typeof(PartnerQnaCreatePageData), defaultValue: null);
        public string Email
        {
            set => SetValue(EmailProperty, value);
            get => (string)GetValue(EmailProperty);
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(PartnerQnaCreatePageData), defaultValue: null);
        public string Title
        {
            set => SetValue(TitleProperty, value);
            get => (string)GetValue(TitleProperty);
        }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(string), typeof(PartnerQnaCreatePageData), defaultValue: null);
        public string Content
        {
            set => SetValue(ContentProperty, value);
            get => (string)GetValue(ContentProperty);
        }
    }
    #endregion
}
