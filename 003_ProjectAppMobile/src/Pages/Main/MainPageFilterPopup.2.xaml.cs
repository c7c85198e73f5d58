using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Project.Share.Util;

using Project.Share.Models.SearchParameter;
using SkiaSharp;
using FFImageLoading.Transformations;
using Project.Share.Models;
using Project.Share.ApiCommunication;
using Project.Share.Models.Custom;
using System.Threading.Tasks;
using Project.App.Mobile.CommonClass;
using System.Runtime.CompilerServices;

namespace Project.App.Mobile.Pages.Main
{
    public partial class MainPageFilterPopup : PopupPage
    {
        /// <summary>
        /// Both pickers stay hidden but sit in the layout tree, so Focus can raise their native
        /// dialogs while the round date buttons show the text.
        /// </summary>
        DatePicker ctr_StartDatePicker;
        DatePicker ctr_EndDatePicker;

        public MainPageFilterPopup()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("converter", new MainPageFilterPopupValueConverter());
            var converter = (IValueConverter)Resources["converter"];

            var stack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(15),
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.FromHex("#FDD8E3")
            };

            ctr_StartDatePicker = new DatePicker { StyleId = "ctr_StartDatePicker", IsVisible = false };
            ctr_EndDatePicker = new DatePicker { StyleId = "ctr_EndDatePicker", IsVisible = false };
            stack.Children.Add(ctr_StartDatePicker);
            stack.Children.Add(ctr_EndDatePicker);

            stack.Children.Add(new Label { Margin = new Thickness(10, 0), Text = "기간" });

            var rangeLayout = new FlexLayout { AlignItems = FlexAlignItems.Center };
            var startButton = new Button
            {
                HeightRequest = 40,
                Padding = new Thickness(10, 0),
                Margin = new Thickness(3),
                CornerRadius = 20,
                BackgroundColor = Color.White
            };
            startButton.SetBinding(Button.TextProperty, new Binding("StartDate", converter: converter, converterParameter: "StartDateString"));
            startButton.Clicked += StartDate_Tapped;
            rangeLayout.Children.Add(startButton);
            rangeLayout.Children.Add(new Label { Margin = new Thickness(5, 0), Text = "~" });
            var endButton = new Button
            {
                HeightRequest = 40,
                Padding = new Thickness(10, 0),
                Margin = new Thickness(3),
                CornerRadius = 20,
                BackgroundColor = Color.White
            };
            endButton.SetBinding(Button.TextProperty, new Binding("EndDate", converter: converter, converterParameter: "EndDateString"));
            endButton.Clicked += EndDate_Tapped;
            rangeLayout.Children.Add(endButton);
            stack.Children.Add(rangeLayout);

            var dateLayout = CreateWrapLayout();
            dateLayout.Children.Add(CreateFilterButton("오늘", "SelectDate", "DateSelectColor_01", "DateTextColor_01", Date01_Tapped));
            dateLayout.Children.Add(CreateFilterButton("이번주", "SelectDate", "DateSelectColor_02", "DateTextColor_02", Date02_Tapped));
            dateLayout.Children.Add(CreateFilterButton("다음주", "SelectDate", "DateSelectColor_03", "DateTextColor_03", Date03_Tapped));
            dateLayout.Children.Add(CreateFilterButton("전체", "SelectDate", "DateSelectColor_00", "DateTextColor_00", Date00_Tapped));
            stack.Children.Add(dateLayout);

            stack.Children.Add(new Label { Margin = new Thickness(10, 10, 10, 0), Text = "지역" });

            var areaNames = new[] { "전체", "서울", "경기", "인천", "부산", "대구", "광주", "대전", "울산", "세종", "강원", "충북", "충남", "전북", "전남", "경북", "경남", "제주" };
            var areaHandlers = new EventHandler[]
            {
                AreaButton00_Tapped, AreaButton01_Tapped, AreaButton02_Tapped, AreaButton03_Tapped,
                AreaButton04_Tapped, AreaButton05_Tapped, AreaButton06_Tapped, AreaButton07_Tapped,
                AreaButton08_Tapped, AreaButton09_Tapped, AreaButton10_Tapped, AreaButton11_Tapped,
                AreaButton12_Tapped, AreaButton13_Tapped, AreaButton14_Tapped, AreaButton15_Tapped,
                AreaButton16_Tapped, AreaButton17_Tapped
            };
            var areaLayout = CreateWrapLayout();
            for (int i = 0; i < areaNames.Length; i++)
            {
                string index = i.ToString("00");
                areaLayout.Children.Add(CreateFilterButton(areaNames[i], "SelectArea", "AreaSelectColor_" + index, "AreaTextColor_" + index, areaHandlers[i]));
            }
            stack.Children.Add(areaLayout);

            var footer = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            footer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            footer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var closeButton = new Button
            {
                Text = "닫기",
                BackgroundColor = (Color)Application.Current.Resources["ColorDisable"],
                TextColor = Color.White
            };
            closeButton.Clicked += Close_Tapped;
            Grid.SetColumn(closeButton, 0);
            footer.Children.Add(closeButton);
            var searchButton = new Button
            {
                Text = "찾기",
                BackgroundColor = (Color)Application.Current.Resources["ColorPrimary"],
                TextColor = Color.White
            };
            searchButton.Clicked += Search_Tapped;
            Grid.SetColumn(searchButton, 1);
            footer.Children.Add(searchButton);
            stack.Children.Add(footer);

            Content = new ScrollView
            {
                Margin = new Thickness(15),
                Content = stack
            };
        }

        /// <summary>
        /// Buttons wrap onto new lines, so all eighteen area buttons fit on narrow screens.
        /// </summary>
        FlexLayout CreateWrapLayout()
        {
            return new FlexLayout
            {
                AlignItems = FlexAlignItems.Center,
                FlowDirection = FlowDirection.LeftToRight,
                Wrap = FlexWrap.Wrap,
                AlignContent = FlexAlignContent.Center,
                JustifyContent = FlexJustify.Start
            };
        }

        Button CreateFilterButton(string text, string selectPath, string selectColorParameter, string textColorParameter, EventHandler tapped)
        {
            // Assumes InitializeComponent has already put "converter" into Resources; calling this
            // earlier throws on the lookup.
            var converter = (IValueConverter)Resources["converter"];
            var button = new Button
            {
                HeightRequest = 40,
                Padding = new Thickness(10, 0),
                Margin = new Thickness(3),
                CornerRadius = 20,
                Text = text
            };
            // Background and text colour bind to the same selection property. Only the converter
            // parameter tells the converter which button and which colour is wanted, so each
            // button's parameter suffix must match its selection value.
            button.SetBinding(VisualElement.BackgroundColorProperty, new Binding(selectPath, converter: converter, converterParameter: selectColorParameter));
            button.SetBinding(Button.TextColorProperty, new Binding(selectPath, converter: converter, converterParameter: textColorParameter));
            button.Clicked += tapped;
            return button;
        }

        void Date00_Tapped(object sender, System.EventArgs e)
        {
            // Value 0 is the "all" preset even though its button is laid out last; 1 to 3 follow
            // the button order today, this week, next week.
            ViewModel.SelectDate = 0;
        }
         void Date01_Tapped(object sender, System.EventArgs e)
        {
            ViewModel.SelectDate = 1;
        }
         void Date02_Tapped(object sender, System.EventArgs e)
        {
            ViewModel.SelectDate = 2;
        }
         void Date03_Tapped(object sender, System.EventArgs e)
        {
            ViewModel.SelectDate = 3;
        }

        void AreaButton00_Tapped(object sender, EventArgs e)
        {
            // Area values equal the index in areaNames, so 0 means all regions and 17 is the last
            // entry. The names array, the handler array and these values must stay in the same
            // order.
            ViewModel.SelectArea = 00;
        }
        void AreaButton01_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 01;
        }
        void AreaButton02_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 02;
        }
        void AreaButton03_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 03;
        }
        void AreaButton04_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 04;
        }
        void AreaButton05_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 05;
        }
        void AreaButton06_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 06;
        }
        void AreaButton07_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 07;
        }
        void AreaButton08_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 08;
        }
        void AreaButton09_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 09;
        }
        void AreaButton10_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 10;
        }
        void AreaButton11_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 11;
        }
        void AreaButton12_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 12;
        }
        void AreaButton13_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 13;
        }
        void AreaButton14_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 14;
        }
        void AreaButton15_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 15;
        }
        void AreaButton16_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 16;
        }
        void AreaButton17_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectArea = 17;
        }
        void Search_Tapped(object sender, EventArgs e)
        {
            // PopAsync is not awaited, so the handler returns before the pop-up has closed. Search
            // and Close only dismiss the pop-up; the selection already lives in the bound
            // properties.
            PopupNavigation.Instance.PopAsync();
        }
        
        void Close_Tapped(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }

        void StartDate_Tapped(object sender, System.EventArgs e)
        {
            // Seed the picker with the current value so its dialog opens on the chosen start date
            // rather than the picker's default.
            ctr_StartDatePicker.Date = ViewModel.StartDate;
            ctr_StartDatePicker.Focus();
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the picker is opened again after a 200 ms delay. Task.Run leaves the
                // UI thread, so Focus and IsVisible must be marshalled back through
                // BeginInvokeOnMainThread.
                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ctr_StartDatePicker.Focus();
                        ctr_StartDatePicker.IsVisible = true;
                    });
                });
            }
            else
            {
                ctr_StartDatePicker.Focus();
                ctr_StartDatePicker.IsVisible = true;
            }
        }
                
        void EndDate_Tapped(object sender, System.EventArgs e)
        {
            // Seed with the current end date before the dialog opens.
            ctr_EndDatePicker.Date = ViewModel.EndDate;
            if (Device.RuntimePlatform == Device.Android)
            {
                // Same Android delay-and-marshal path as the start picker; both pickers must be
                // touched only on the main thread.
                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ctr_EndDatePicker.Focus();
                        ctr_EndDatePicker.IsVisible = true;
                    });
                });
            }
            else
            {
                ctr_EndDatePicker.Focus();
                ctr_EndDatePicker.IsVisible = true;
            }
        }
    }
}
