// Stands in for PanCardView's CarouselView: shows the view of the selected item (built from
// ItemTemplate, BindingContext = the item) as its content, follows ItemsSource (replacement and
// collection changes) and SelectedIndex, and advances every SlideShowDuration ms when that is > 0.
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Unlike PanCardView, which lays out neighbouring cards and lets the user swipe between them,
    /// only the selected item's view exists here, built anew from ItemTemplate on each change, and
    /// the index moves only through SelectedIndex or the slide show.
    /// </summary>
    public class CarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CarouselView), null,
            propertyChanged: (b, o, n) => ((CarouselView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselView), null,
            propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselView), 0,
            propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public static readonly BindableProperty SlideShowDurationProperty = BindableProperty.Create(nameof(SlideShowDuration), typeof(int), typeof(CarouselView), 0,
            propertyChanged: (b, o, n) => ((CarouselView)b).StartSlideShow());

        /// <summary>Milliseconds between slides; 0 for none.</summary>
        public int SlideShowDuration
        {
            get => (int)GetValue(SlideShowDurationProperty);
            set => SetValue(SlideShowDurationProperty, value);
        }

        bool slideShowRunning;

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnItemsChanged;
            if (newItems != null) newItems.CollectionChanged += OnItemsChanged;
            OnItemsChanged(this, null);
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var count = ItemsSource?.Count ?? 0;
            if (SelectedIndex >= count) SelectedIndex = Math.Max(count - 1, 0);
            ShowSelected();
        }

        void ShowSelected()
        {
            var items = ItemsSource;
            var index = SelectedIndex;
            if (items == null || ItemTemplate == null || index < 0 || index >= items.Count)
            {
                Content = null;
                return;
            }
            var item = items[index];
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
        }

        void StartSlideShow()
        {
            if (slideShowRunning || SlideShowDuration <= 0) return;
            slideShowRunning = true;
            Device.StartTimer(TimeSpan.FromMilliseconds(SlideShowDuration), () =>
            {
                var count = ItemsSource?.Count ?? 0;
                if (count > 1) SelectedIndex = (SelectedIndex + 1) % count;
                slideShowRunning = SlideShowDuration > 0;
                return slideShowRunning;
            });
        }
    }
}
