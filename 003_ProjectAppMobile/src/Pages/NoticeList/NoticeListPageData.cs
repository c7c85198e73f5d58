/*
 * Holds the bindable state of the notice list page: an observable collection of notices and a flag
 * saying whether more notices can still be fetched. Both values live in BindableObject's property
 * store, so bound views are notified when either is replaced.
 */
using System.Collections.ObjectModel;
using Project.App.Mobile.Models;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.NoticeList
{
    //=================================================================
    #region ■ NoticeListPageData ■
    // [설명]
    // NoticeListPage Data 구성
    public class NoticeListPageData : BindableObject
    {
        public static readonly BindableProperty NoticesProperty = BindableProperty.Create("Notices", typeof(ObservableCollection<Notice>), typeof(NoticeListPage), defaultValue: null);
        public ObservableCollection<Notice> Notices
        {
            set => SetValue(NoticesProperty, value);
            get => (ObservableCollection<Notice>)GetValue(NoticesProperty);
        }

        // 더 조회할 항목이 있는지 여부
        public static readonly BindableProperty HasMoreItemsProperty = BindableProperty.Create("HasMoreItems", typeof(bool), typeof(NoticeListPage), defaultValue: null);
        public bool HasMoreItems
        {
            set => SetValue(HasMoreItemsProperty, value);
            get => (bool)GetValue(HasMoreItemsProperty);
        }

        /// <summary>
        /// Both values are set up front, so Notices starts as an empty collection rather than null
        /// and the bool getter always has a value to cast.
        /// </summary>
        public NoticeListPageData() {
            Notices = new ObservableCollection<Notice>();
            HasMoreItems = false;
        }
    }
    #endregion
}
