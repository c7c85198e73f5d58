/*
 * Backs an attendance list page with a bindable flag that tells whether more items can be loaded
 * and the observable collection of items on show.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceListPageDataModel : BindableObject
    {
        public static readonly BindableProperty HasMoreProperty = BindableProperty.Create(
            nameof(HasMore),
            typeof(bool),
            typeof(AttendanceListPageDataModel),
            null,
            BindingMode.TwoWay);
        /// <summary>
        /// defaultValueCreator builds a new ObservableCollection for each instance, so Items starts
        /// empty instead of null and is never shared between two data models.
        /// </summary>
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
            nameof(Items),
            typeof(ObservableCollection<AttendanceItemModel>),
            typeof(AttendanceListPageDataModel),
            null,
            BindingMode.TwoWay,
            defaultValueCreator: _ => new ObservableCollection<AttendanceItemModel>());


        public bool HasMore
        {
            get { return (bool)GetValue(HasMoreProperty); }
            set { SetValue(HasMoreProperty, value); }
        }
        /// <summary>
        /// Adding to Items updates a bound list through the collection's own events, while
        /// assigning a new collection raises PropertyChanged for Items instead.
        /// </summary>
        public ObservableCollection<AttendanceItemModel> Items
        {
            get { return (ObservableCollection<AttendanceItemModel>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
    }
}
