/*
 * Shows a carousel of advertisements with a row of dots that follow the selected slide. The
 * advertisement collection comes in as the binding context. Binding it, and every later change to
 * it, rebuilds the dots, while a change of the carousel's SelectedIndex only recolors them. A tap
 * on an image is passed on as that image's bound Advertisement, and the class is also its own
 * value converter for whether the dots are shown.
 */
using Project.App.Mobile.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageCarouselADView : Grid, IValueConverter
    {
        /// <summary>
        /// Raised with the tapped image's binding context cast to Advertisement, which is null when
        /// that context is not an Advertisement.
        /// </summary>
        public event Action<Advertisement> ImageTapped;

        public MainPageCarouselADView ()
        {
            BindingContextChanged += MainPageCarouselADView_BindingContextChanged;
            InitializeComponent ();
            // carouselView is only assigned inside InitializeComponent, so this subscription has
            // to come after that call.
            this.carouselView.PropertyChanged += CarouselView_PropertyChanged;
        }

        /// <summary>
        /// Moves the active color from the dot that has it to the dot at the carousel's
        /// SelectedIndex. If no dot is active, or the index is past the last dot, the exception is
        /// swallowed and the dots stay as they were.
        /// </summary>
        private void SwitchPointer()
        {
            try
            {
                var CurrentPointer = pointerContainer.Children.FirstOrDefault(x => x.BackgroundColor == (Color)App.Instance.Resources["MainMenuActiveColor"]);
                var NewPointer = pointerContainer.Children[carouselView.SelectedIndex] as BoxView;

                if (CurrentPointer != NewPointer)
                {
                    CurrentPointer.BackgroundColor = (Color)App.Instance.Resources["ColorDisable"];
                    NewPointer.BackgroundColor = (Color)App.Instance.Resources["MainMenuActiveColor"];
                }
            }
            catch { }
        }

        /// <summary>
        /// A null collection returns before the clear, so the old dots remain. Otherwise one 10 by
        /// 10 round dot is built per item and only the first is active: three ads give one active
        /// and two disabled dots, whatever slide is selected.
        /// </summary>
        private void ResetPointers(ObservableCollection<Advertisement> items)
        {
            if (items == null) return;

            pointerContainer.Children.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                BoxView item = new BoxView { WidthRequest = 10, HeightRequest = 10, CornerRadius = 5 };
                if (i == 0)
                {
                    item.BackgroundColor = (Color)App.Instance.Resources["MainMenuActiveColor"];
                }
                else
                {
                    item.BackgroundColor = (Color)App.Instance.Resources["ColorDisable"];
                }
                pointerContainer.Children.Add(item);
            }
        }

        private void CarouselView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedIndex":
                    SwitchPointer();
                    break;
                default:
                    break;
            }
        }

        ObservableCollection<Advertisement> boundItems;

        private void MainPageCarouselADView_BindingContextChanged(object sender, EventArgs e)
        {
            var items = this.BindingContext as ObservableCollection<Advertisement>;

            // The collection bound before lets go of the view.
            if (boundItems != null) boundItems.CollectionChanged -= Items_CollectionChanged;
            boundItems = items;

            if (items != null)
            {
                items.CollectionChanged -= Items_CollectionChanged;
                items.CollectionChanged += Items_CollectionChanged;
            }

            ResetPointers(items);
        }

        /// <summary>
        /// Any change, whether add, remove or reset, rebuilds all dots from the current binding
        /// context rather than from the sender.
        /// </summary>
        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var items = this.BindingContext as ObservableCollection<Advertisement>;
            ResetPointers(items);
        }

        private void Advertisement_Tapped(object sender, EventArgs e)
        {
            var item = ((sender as FFImageLoading.Forms.CachedImage).BindingContext as Advertisement);  
            ImageTapped?.Invoke(item);
        }

        /// <summary>
        /// With the parameter "PointerIsVisible" the value must be a boxed int count: 1 gives false
        /// and 3 gives true, so a single advertisement shows no dots. Any other parameter returns
        /// the value unchanged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var param = parameter as string;
            switch(param)
            {
                case "PointerIsVisible":
                    return ((int)value > 1);
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
