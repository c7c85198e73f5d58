/*
 * Models a main-screen popup that may show a link, free text or both. It keeps two flags saying
 * which of them has something to show. Its OnPropertyChanged override recomputes HasUrl whenever
 * Url changes and HasContent whenever Content changes. A view can then bind visibility to the
 * flags instead of testing the strings itself.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Project.App.Mobile.Models
{
    public class MainPopup : BindableObject
    {
        public static readonly BindableProperty IdProperty = BindableProperty.Create(
            nameof(Id),
            typeof(int),
            typeof(MainPopup),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(
            nameof(Url),
            typeof(string),
            typeof(MainPopup),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content),
            typeof(string),
            typeof(MainPopup),
            null,
            BindingMode.TwoWay);
        /// <summary>
        /// HasUrl and HasContent start as false, which matches a popup whose Url and Content have
        /// not been set yet.
        /// </summary>
        public static readonly BindableProperty HasUrlProperty = BindableProperty.Create(
            nameof(HasUrl),
            typeof(bool),
            typeof(MainPopup),
            false,
            BindingMode.TwoWay);
        public static readonly BindableProperty HasContentProperty = BindableProperty.Create(
            nameof(HasContent),
            typeof(bool),
            typeof(MainPopup),
            false,
            BindingMode.TwoWay);


        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }
        public string Content
        {
            get { return (string)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        /// <summary>
        /// HasUrl can be set directly, but the next change to Url overwrites it, so a direct write
        /// only lasts until then.
        /// </summary>
        public bool HasUrl
        {
            get { return (bool)GetValue(HasUrlProperty); }
            set { SetValue(HasUrlProperty, value); }
        }
        public bool HasContent
        {
            get { return (bool)GetValue(HasContentProperty); }
            set { SetValue(HasContentProperty, value); }
        }


        /// <summary>
        /// SetValue calls this with the property name after a value changes. Setting HasUrl or
        /// HasContent here calls it again with their own names, which match no case and only pass
        /// through to the base.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch (propertyName)
            {
                case "Url":
                    // Whitespace-only text counts as empty, so Url = "   " gives HasUrl false,
                    // while "a" gives true.
                    HasUrl = !string.IsNullOrWhiteSpace(Url);
                    break;
                case "Content":
                    HasContent = !string.IsNullOrWhiteSpace(Content);
                    break;
            }
            // Calling the base last means PropertyChanged for the flag fires before
            // PropertyChanged for Url or Content.
            base.OnPropertyChanged(propertyName);
        }
    }
}
