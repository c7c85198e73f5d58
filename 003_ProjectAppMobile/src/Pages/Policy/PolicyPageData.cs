/*
 * Holds the page's bindable state: the title, the policy text, and whether the home button shows.
 * Each value is backed by a BindableProperty, so setting it notifies the bound XAML views. This
 * lets the policy text, set only after the server replies, appear on a page that is already shown.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Policy
{
    public class PolicyPageData : BindableObject
    {
        /// <summary>
        /// OneWay binding mode means values flow from this object to the view only.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PolicyPageData), default(string), BindingMode.OneWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Stays null until a policy request succeeds.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(string), typeof(PolicyPageData), default(string), BindingMode.OneWay);
        public string Content
        {
            get { return (string)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public static readonly BindableProperty IsShowHomeButtonProperty = BindableProperty.Create(nameof(IsShowHomeButton), typeof(bool), typeof(PolicyPageData), null, BindingMode.OneWay);
        public bool IsShowHomeButton
        {
            get { return (bool)GetValue(IsShowHomeButtonProperty); }
            set { SetValue(IsShowHomeButtonProperty, value); }
        }
    }
}
