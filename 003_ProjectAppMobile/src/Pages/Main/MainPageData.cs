/*
 * Holds the main page's view state as bindable properties, so that views bound to it are notified
 * when a value is set. Each property is a thin wrapper that calls GetValue and SetValue on its
 * static BindableProperty field. The constructor fills both collections, so bindings start with
 * empty lists instead of null. Advertisements has the same collection type that
 * MainPageCarouselADView reads from its binding context.
 */
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Project.App.Mobile.Models;

namespace Project.App.Mobile.Pages.Main
{
    /// <summary>
    /// This class has to do with the page view in the form of binding, and has nothing to do with the business logic level
    /// </summary>
    public class MainPageData : BindableObject
    {
        public static readonly BindableProperty MenuIndexProperty =
            BindableProperty.Create("MenuIndex", typeof(int), typeof(MainPageData), default(int));
        
        public static readonly BindableProperty IsVisibleMoreButtonProperty =
            BindableProperty.Create("IsVisibleMoreButton", typeof(bool), typeof(MainPageData), default(bool));     

        public static readonly BindableProperty AdvertisementsProperty =
            BindableProperty.Create("Advertisements", typeof(ObservableCollection<Advertisement>), typeof(MainPageData), default(ObservableCollection<Advertisement>));
       
        /// <summary>
        /// Registered under the name "TicketItems", so change notifications for it carry the
        /// wrapper property's name and not this field's name.
        /// </summary>
        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create("TicketItems", typeof(ObservableCollection<object>), typeof(MainPageData), default(ObservableCollection<object>));

        /// <summary>
        /// Nullable, so the value can stay unset; null is also the registered default.
        /// </summary>
        public static readonly BindableProperty CurrentTicketTypeProperty =
            BindableProperty.Create("CurrentTicketType", typeof(Types.TicketTypes?), typeof(MainPage), default(Types.TicketTypes?));

        /// <summary>
        /// StartDate, EndDate and SelectArea are not touched by the constructor and stay at their
        /// null defaults until something sets them.
        /// </summary>
        public static readonly BindableProperty StartDateProperty =
            BindableProperty.Create("StartDate", typeof(DateTime?), typeof(MainPage), default(DateTime?));

        public static readonly BindableProperty EndDateProperty =
            BindableProperty.Create("EndDate", typeof(DateTime?), typeof(MainPage), default(DateTime?));

        public static readonly BindableProperty SelectAreaProperty =
            BindableProperty.Create("SelectArea", typeof(string), typeof(MainPage), default(string));
        
        public int MenuIndex
        {
            get { return (int)GetValue(MenuIndexProperty); }
            set { SetValue(MenuIndexProperty, value); }
        }
        
        public bool IsVisibleMoreButton
        {
            get { return (bool)GetValue(IsVisibleMoreButtonProperty); }
            set { SetValue(IsVisibleMoreButtonProperty, value); }
        }

        public ObservableCollection<Advertisement> Advertisements
        {
            get { return (ObservableCollection<Advertisement>)GetValue(AdvertisementsProperty); }
            set { SetValue(AdvertisementsProperty, value); }
        }

        public ObservableCollection<object> TicketItems
        {
            get { return (ObservableCollection<object>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public Types.TicketTypes? CurrentTicketType
        {
            get { return (Types.TicketTypes?)GetValue(CurrentTicketTypeProperty); }
            set { SetValue(CurrentTicketTypeProperty, value); }
        }

        public DateTime? StartDate
        {
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        public string SelectArea
        {
            get { return (string)GetValue(SelectAreaProperty); }
            set { SetValue(SelectAreaProperty, value); }
        }
        
        /// <summary>
        /// MenuIndex, IsVisibleMoreButton and CurrentTicketType are set to the same values as their
        /// registered defaults, so only the collections actually change here.
        /// </summary>
        public MainPageData()
        {
            this.MenuIndex = 0;
            this.IsVisibleMoreButton = false;
            // Each instance gets its own new collections. The registered defaults are null, so
            // without these assignments bound views would receive null.
            this.Advertisements = new ObservableCollection<Advertisement>();
            this.TicketItems = new ObservableCollection<object>();
            this.CurrentTicketType = null;
        }
    }
}
