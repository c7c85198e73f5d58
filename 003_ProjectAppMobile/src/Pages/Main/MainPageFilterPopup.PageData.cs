/*
 * Holds the state behind the main page's filter popup and turns it into display values.
 * MainFilterPopupPageData keeps two optional dates, the chosen area and the chosen date-range
 * label as bindable properties. MainFilterPageResult carries the dates and area out of the popup.
 * The converter reads those properties, and the string key passed as the converter parameter picks
 * the rule. Date keys give formatted text. Each button's color key compares the bound label with
 * one fixed string, so a button whose label matches shows the primary background with white text.
 */
using Project.App.Mobile.Apis;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Bindable, so views bound to it update when a property is set; each of the four
        /// properties defaults to null.
        /// </summary>
        public class MainFilterPopupPageData : BindableObject
        {
            /// <summary>
            /// Null means no start date, and the converter then shows 0000.00.00 instead of a date.
            /// </summary>
            public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), typeof(DateTime?), typeof(MainFilterPopupPageData), null, BindingMode.OneWay);
            public DateTime? StartDate { get => (DateTime?)GetValue(StartDateProperty); set => SetValue(StartDateProperty, value); }

            public static readonly BindableProperty EndDateProperty = BindableProperty.Create(nameof(EndDate), typeof(DateTime?), typeof(MainFilterPopupPageData), null, BindingMode.OneWay);
            public DateTime? EndDate { get => (DateTime?)GetValue(EndDateProperty); set => SetValue(EndDateProperty, value); }


            /// <summary>
            /// Null or whitespace means no area is chosen, which the converter treats as the _00
            /// area button being selected. Any other value must equal one of the converter's fixed
            /// region strings exactly to highlight a button.
            /// </summary>
            public static readonly BindableProperty SelectAreaProperty = BindableProperty.Create(nameof(SelectArea), typeof(string), typeof(MainFilterPopupPageData), null, BindingMode.OneWay);
            public string SelectArea { get => (string)GetValue(SelectAreaProperty); set => SetValue(SelectAreaProperty, value); }


            /// <summary>
            /// Compared by exact equality against the four date labels. Unlike SelectArea, a null
            /// or whitespace value matches none of them, so no date button is highlighted.
            /// </summary>
            public static readonly BindableProperty SelectDateProperty = BindableProperty.Create(nameof(SelectDate), typeof(string), typeof(MainFilterPopupPageData), null, BindingMode.OneWay);
            public string SelectDate { get => (string)GetValue(SelectDateProperty); set => SetValue(SelectDateProperty, value); }

            /// <summary>
            /// Starts with no dates, area or date label. The popup therefore opens with the _00
            /// area button highlighted, no date button highlighted, and both date texts showing
            /// 0000.00.00.
            /// </summary>
            public MainFilterPopupPageData()
            {
                StartDate = null;
                EndDate = null;
                SelectArea = null;
                SelectDate = null;
            }
        }

        /// <summary>
        /// Plain values without change notification, holding the dates and area the popup reports;
        /// the date label in SelectDate is not carried.
        /// </summary>
        public class MainFilterPageResult
        {
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
            public string SelectArea { get; set; }
        }
    }

    public class MainPageFilterPopupValueConverter : IValueConverter
    {
        /// <summary>
        /// The parameter picks the rule. A null or unknown key, or a non-string parameter, falls
        /// past every case and returns the value unchanged. The culture argument is not used.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = parameter as string;
            switch (key)
            {
                case "StartDateString":
                    // A boxed DateTime converts through the nullable cast, while null or any other
                    // type yields the placeholder. A single-digit month or day gets a leading
                    // zero.
                    return (value as DateTime?)?.ToString("yyyy.MM.dd") ?? "0000.00.00";
                case "EndDateString":
                    return (value as DateTime?)?.ToString("yyyy.MM.dd") ?? "0000.00.00";
                // Background rule: the ColorPrimary resource when SelectDate equals this button's
                // label, and white otherwise. The resource must hold a Color, since the lookup is
                // cast. Suffixes _00 to _03 match 전체, 오늘, 이번주 and 다음주 in turn.
                case "DateSelectColor_00":
                    return ((value as string) == "전체") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "DateSelectColor_01":
                    return ((value as string) == "오늘") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "DateSelectColor_02":
                    return ((value as string) == "이번주") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "DateSelectColor_03":
                    return ((value as string) == "다음주") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;

                // Text colors invert the background rule: white on the highlighted button and
                // #343a50 elsewhere. Keys with the same suffix belong to the same button, so its
                // text stays readable against its background.
                case "DateTextColor_00":
                    return ((value as string) == "전체") ? Color.White : Color.FromHex("#343a50");
                case "DateTextColor_01":
                    return ((value as string) == "오늘") ? Color.White : Color.FromHex("#343a50");
                case "DateTextColor_02":
                    return ((value as string) == "이번주") ? Color.White : Color.FromHex("#343a50");
                case "DateTextColor_03":
                    return ((value as string) == "다음주") ? Color.White : Color.FromHex("#343a50");

                // Only the _00 area rule tests for null or whitespace rather than equality, so an
                // empty or unset SelectArea highlights it. For example, a SelectArea of 서울
                // highlights _01 only, and every other area button stays white.
                case "AreaSelectColor_00":
                    return string.IsNullOrWhiteSpace(value as string) ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_01":
                    return ((value as string) == "서울") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_02":
                    return ((value as string) == "경기") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_03":
                    return ((value as string) == "인천") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_04":
                    return ((value as string) == "부산") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_05":
                    return ((value as string) == "대구") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_06":
                    return ((value as string) == "광주") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_07":
                    return ((value as string) == "대전") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_08":
                    return ((value as string) == "울산") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_09":
                    return ((value as string) == "세종") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_10":
                    return ((value as string) == "강원") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_11":
                    return ((value as string) == "충북") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_12":
                    return ((value as string) == "충남") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_13":
                    return ((value as string) == "전북") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_14":
                    return ((value as string) == "전남") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_15":
                    return ((value as string) == "경북") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_16":
                    return ((value as string) == "경남") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;
                case "AreaSelectColor_17":
                    return ((value as string) == "제주") ? (Color)App.Instance.Resources["ColorPrimary"] : Color.White;

                // Mirrors the area background rules with the same suffix-to-region pairing. A
                // region string changed in one list must be changed in the other, or that button's
                // text and background colors disagree.
                case "AreaTextColor_00":
                    return string.IsNullOrWhiteSpace(value as string) ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_01":
                    return ((value as string) == "서울") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_02":
                    return ((value as string) == "경기") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_03":
                    return ((value as string) == "인천") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_04":
                    return ((value as string) == "부산") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_05":
                    return ((value as string) == "대구") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_06":
                    return ((value as string) == "광주") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_07":
                    return ((value as string) == "대전") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_08":
                    return ((value as string) == "울산") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_09":
                    return ((value as string) == "세종") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_10":
                    return ((value as string) == "강원") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_11":
                    return ((value as string) == "충북") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_12":
                    return ((value as string) == "충남") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_13":
                    return ((value as string) == "전북") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_14":
                    return ((value as string) == "전남") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_15":
                    return ((value as string) == "경북") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_16":
                    return ((value as string) == "경남") ? Color.White : Color.FromHex("#343a50");
                case "AreaTextColor_17":
                    return ((value as string) == "제주") ? Color.White : Color.FromHex("#343a50");
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way bindings get the target's value back unchanged; the converted strings and
            // colors are not mapped back to dates or labels.
            return value;
        }
    }
}
