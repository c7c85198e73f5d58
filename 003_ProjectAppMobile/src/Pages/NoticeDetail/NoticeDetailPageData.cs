/*
 * Backs the notice detail popup with bindable Title, Content, Keyword and Link values, plus a flag
 * that controls whether the link button is shown. Callers do not set the flag: OnPropertyChanged
 * recomputes it whenever Link or Keyword changes, so the result is the same in whatever order
 * those two are assigned.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;


namespace Project.App.Mobile.Pages.NoticeDetail
{
    public class NoticeDetailPageData: BindableObject
    {
        public static BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(NoticeDetailPageData));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(string), typeof(NoticeDetailPageData));

        public string Content
        {
            get => (string)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public static readonly BindableProperty KeywordProperty =
            BindableProperty.Create(nameof(Keyword), typeof(string), typeof(NoticeDetailPageData));

        public string Keyword
        {
            get => (string)GetValue(KeywordProperty);
            set => SetValue(KeywordProperty, value);
        }

        public static readonly BindableProperty LinkProperty =
            BindableProperty.Create(nameof(Link), typeof(string), typeof(NoticeDetailPageData));

        public string Link
        {
            get => (string)GetValue(LinkProperty);
            set => SetValue(LinkProperty, value);
        }

        /// <summary>
        /// The default is false, so the button stays hidden until both Link and Keyword have text.
        /// </summary>
        public static readonly BindableProperty IsVisibleLinkButtonProperty =
            BindableProperty.Create(nameof(IsVisibleLinkButton), typeof(bool), typeof(NoticeDetailPageData), false);

        public bool IsVisibleLinkButton
        {
            get => (bool)GetValue(IsVisibleLinkButtonProperty);
            set => SetValue(IsVisibleLinkButtonProperty, value);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Link):
                case nameof(Keyword):
                    // Both values must contain non-whitespace text. For example, setting Link
                    // while Keyword is still null gives false, and setting Keyword to a word
                    // afterwards turns it true. Assigning the flag raises OnPropertyChanged again,
                    // but its name matches no case, so the update does not recurse.
                    IsVisibleLinkButton = !string.IsNullOrWhiteSpace(Link) && !string.IsNullOrWhiteSpace(Keyword);
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
