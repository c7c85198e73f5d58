/*
 * Describes one notice as bindable properties, so bound views update when a value is set: its
 * title, content, keyword and link text, plus a flag for showing content. Each property is
 * registered statically and wrapped by a getter that casts GetValue and a setter that calls
 * SetValue.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Models {
    public class Notice
        : BindableObject {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create (nameof (Title),
            typeof (string), typeof (Notice));

        public static readonly BindableProperty ContentProperty = BindableProperty.Create (nameof (Content),
            typeof (string), typeof (Notice));

        public static readonly BindableProperty KeywordProperty = BindableProperty.Create (nameof (Keyword),
            typeof (string), typeof (Notice));

        public static readonly BindableProperty LinkProperty = BindableProperty.Create (nameof (Link),
            typeof (string), typeof (Notice));

        /// <summary>
        /// The only registration here with an explicit default: IsShowContent starts false until
        /// set, while the four strings start null.
        /// </summary>
        public static readonly BindableProperty IsShowContentProperty = BindableProperty.Create (nameof (IsShowContent),
            typeof (bool), typeof (Notice), false);
        
        public string Title {
            get => (string) GetValue (TitleProperty);
            set => SetValue (TitleProperty, value);
        }

        public string Content {
            get => (string) GetValue (ContentProperty);
            set => SetValue (ContentProperty, value);
        }

        public string Keyword {
            get => (string) GetValue (KeywordProperty);
            set => SetValue (KeywordProperty, value);
        }

        public string Link {
            get => (string) GetValue (LinkProperty);
            set => SetValue (LinkProperty, value);
        }

        /// <summary>
        /// Setting this to its current value raises no PropertyChanged, so only an actual change
        /// updates views bound to IsShowContent.
        /// </summary>
        public bool IsShowContent {
            get => (bool) GetValue (IsShowContentProperty);
            set => SetValue (IsShowContentProperty, value);
        }
    }
}
