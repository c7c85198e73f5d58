/*
 * Shows a filter popup and hands back the user's choice of a date range and an area as a task. The
 * static Show builds the page, loads the starting values into a shared PageData object bound to
 * the view, pushes the popup and returns the task of a completion source. Taps on preset dates,
 * pickers and area buttons only change PageData. Search completes the task with a copy of
 * PageData, while back, background and Close complete it with null.
 */
using Project.Share;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    public partial class MainPageFilterPopup : PopupPage
    {
        /// <summary>
        /// Callers await the result: null means the popup was dismissed without searching. The task
        /// is still pending when this returns and finishes only when one of the close paths sets
        /// it.
        /// </summary>
        public static Task<MainFilterPageResult> Show(DateTime? startDate = null,
                                                       DateTime? endDate = null,
                                                       string selectArea = null)
        {
            var page = new MainPageFilterPopup();
            page.Init(startDate, endDate, selectArea);
            App.Instance.MainPage.Navigation.PushPopupAsync(page);
            page.MainFilterPageResultTaskCompletionSource = new TaskCompletionSource<MainPageFilterPopup.MainFilterPageResult>();
            return page.MainFilterPageResultTaskCompletionSource.Task;
        }

        /// <summary>
        /// Set once in Show and completed by whichever close path runs first.
        /// </summary>
        TaskCompletionSource<MainFilterPageResult> MainFilterPageResultTaskCompletionSource { get; set; }
        MainFilterPopupPageData PageData { get; set; }

        MainPageFilterPopup()
        {
            // PageData is both the binding source and the state Search reads, so it is created
            // before InitializeComponent builds the bound view.
            this.BindingContext = this.PageData = new MainFilterPopupPageData();
            this.InitializeComponent();
            this.ctr_StartDatePicker.DateSelected += Ctr_StartDatePicker_DateSelected;
            this.ctr_EndDatePicker.DateSelected += Ctr_EndDatePicker_DateSelected;
        }

        /// <summary>
        /// A partial input is kept as given: with only startDate, EndDate stays null and no preset
        /// label is set.
        /// </summary>
        void Init(DateTime? startDate = null,
                   DateTime? endDate = null,
                   string selectArea = null)
        {
            this.PageData.StartDate = startDate;
            this.PageData.EndDate = endDate;
            this.PageData.SelectArea = selectArea;

            // Only when neither date is given does the range default to today through today plus
            // 100 years. With today as 1 March, that runs to 1 March a century on, the same range
            // Date00_Tapped sets.
            if (startDate == null && endDate == null)
            {
                this.ctr_StartDatePicker.Date = DateTime.Today;
                this.PageData.StartDate = DateTime.Today;
                this.ctr_EndDatePicker.Date = DateTime.Today.AddYears(100);
                this.PageData.EndDate = DateTime.Today.AddYears(100);

                // Set after the picker dates. If assigning a picker date raises DateSelected, the
                // handler clears this label first and this line then restores it.
                this.PageData.SelectDate = "전체";
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // TrySetResult, so a second close gesture leaves the first result.
            this.MainFilterPageResultTaskCompletionSource.TrySetResult(null);
            this.Navigation.PopPopupAsync();

            // True marks the back press as handled here, since the popup is already being popped
            // above.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            this.MainFilterPageResultTaskCompletionSource.TrySetResult(null);
            this.Navigation.PopPopupAsync();

            // False: the popup is closed here already.
            return false;
        }

        void Ctr_StartDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // A hand-picked date no longer matches any preset, so the preset label is cleared.
            this.PageData.StartDate = e.NewDate;
            this.PageData.SelectDate = null;
        }

        void Ctr_EndDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            this.PageData.EndDate = e.NewDate;
            this.PageData.SelectDate = null;
        }

        /// <summary>
        /// Focus opens the picker, so tapping the shown date edits it through the picker.
        /// </summary>
        void StartDate_Tapped(object sender, EventArgs e)
        {
            ctr_StartDatePicker.Focus();
        }

        void EndDate_Tapped(object sender, EventArgs e)
        {
            ctr_EndDatePicker.Focus();
        }

        /// <summary>
        /// The preset buttons change PageData only. The start is always today and only the end
        /// differs.
        /// </summary>
        void Date00_Tapped(object sender, EventArgs e)
        {
            this.PageData.StartDate = DateTime.Today;
            this.PageData.EndDate = DateTime.Today.AddYears(100);

            this.PageData.SelectDate = "전체";
        }

        void Date01_Tapped(object sender, EventArgs e)
        {
            this.PageData.StartDate = DateTime.Today;
            this.PageData.EndDate = DateTime.Today;

            this.PageData.SelectDate = "오늘";
        }

        void Date02_Tapped(object sender, EventArgs e)
        {
            this.PageData.StartDate = DateTime.Today;
            // For example, with today as the 10th the range is the 10th to the 17th, both ends
            // inclusive as dates.
            this.PageData.EndDate = DateTime.Today.AddDays(7);

            this.PageData.SelectDate = "이번주";
        }

        void Date03_Tapped(object sender, EventArgs e)
        {
            this.PageData.StartDate = DateTime.Today;
            // Fourteen days on, so with today as the 10th the end is the 24th.
            this.PageData.EndDate = DateTime.Today.AddDays(14);

            this.PageData.SelectDate = "다음주";
        }

        void AreaButton00_Tapped(object sender, EventArgs e)
        {
            // Null stands for no area filter, the same as the default in Show.
            this.PageData.SelectArea = null;
        }

        void AreaButton01_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "서울";
        }

        void AreaButton02_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "경기";
        }

        void AreaButton03_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "인천";
        }

        void AreaButton04_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "부산";
        }

        void AreaButton05_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "대구";
        }

        void AreaButton06_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "광주";
        }

        void AreaButton07_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "대전";
        }

        void AreaButton08_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "울산";
        }

        void AreaButton09_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "세종";
        }

        void AreaButton10_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "강원";
        }

        void AreaButton11_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "충북";
        }

        void AreaButton12_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "충남";
        }

        void AreaButton13_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "전북";
        }

        void AreaButton14_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "전남";
        }

        void AreaButton15_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "경북";
        }

        void AreaButton16_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "경남";
        }

        void AreaButton17_Tapped(object sender, EventArgs e)
        {
            this.PageData.SelectArea = "제주";
        }

        void Close_Tapped(object sender, EventArgs e)
        {
            // Same outcome as back or a background tap: callers get null.
            this.MainFilterPageResultTaskCompletionSource.TrySetResult(null);
            this.Navigation.PopPopupAsync();
        }

        void Search_Tapped(object sender, EventArgs e)
        {
            // Copies the current values into a new result object, so later changes to PageData do
            // not reach the caller.
            var result = new MainFilterPageResult()
            {
                StartDate = this.PageData.StartDate,
                EndDate = this.PageData.EndDate,
                SelectArea = this.PageData.SelectArea,
            };

            this.MainFilterPageResultTaskCompletionSource.TrySetResult(result);
            this.Navigation.PopPopupAsync();
        }
    }
}
