/*
 * Holds bindable page state for a list of Faq items, next to a result type that carries a Faq
 * array and a more-items flag.
 */
using Project.App.Mobile.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Project.Share;

namespace Project.App.Mobile.Pages.FAQ
{
    public class FAQPageData : BindableObject
    {
        /// <summary>
        /// No default value is given, so IsInit reads false until it is set, and HasMoreItems
        /// behaves the same way.
        /// </summary>
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create(nameof(IsInit), typeof(bool), typeof(FAQPageData));
        public bool IsInit
        {
            get => (bool)GetValue(IsInitProperty);
            set => SetValue(IsInitProperty, value);
        }

        public static readonly BindableProperty FaqsProperty = BindableProperty.Create(nameof(Faqs), typeof(ObservableCollection<Faq>), typeof(FAQPageData));
        /// <summary>
        /// Assigning a new collection notifies bindings through the property, while adding to the
        /// existing one raises only the collection's own change events.
        /// </summary>
        public ObservableCollection<Faq> Faqs
        {
            get => (ObservableCollection<Faq>)GetValue(FaqsProperty);
            set => SetValue(FaqsProperty, value);
        }

        public static readonly BindableProperty HasMoreItemsProperty = BindableProperty.Create(nameof(HasMoreItems), typeof(bool), typeof(FAQPageData));
        public bool HasMoreItems
        {
            get => (bool)GetValue(HasMoreItemsProperty);
            set => SetValue(HasMoreItemsProperty, value);
        }

        public FAQPageData()
        {
            // Starts empty so Faqs is not null right after construction.
            Faqs = new ObservableCollection<Faq>();
        }
    }

    public class ResultGetFAQList : DefaultResult
    {
        /// <summary>
        /// A plain array with no change notification, which stays null until assigned.
        /// </summary>
        public Faq[] Faqs { get; set; }
        public bool HasMoreItems { get; set; }
    }

}
