/*
 * Builds the filter popup's visual tree in code: hidden date pickers, start and end buttons,
 * wrapping rows of date and area buttons, and a close/search footer. Every bound button shares the
 * converter registered under "converter", which must be in Resources before CreateFilterButton
 * reads it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;

using SkiaSharp;
using FFImageLoading.Transformations;
using Project.Share.Models;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Project.App.Mobile.Pages.Main
{
    public partial class MainPageFilterPopup : PopupPage
    {
        DatePicker ctr_StartDatePicker;
        DatePicker ctr_EndDatePicker;

        /// <summary>
        /// Area buttons pair areaNames[i] with areaHandlers[i], so both arrays must keep the same
        /// length (18); i = 7 gives the parameters "AreaSelectColor_07" and "AreaTextColor_07".
        /// </summary>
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

        FlexLayout CreateWrapLayout()
        {
            // Wrap lets buttons flow onto extra rows.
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
            var converter = (IValueConverter)Resources["converter"];
            var button = new Button
            {
                HeightRequest = 40,
                Padding = new Thickness(10, 0),
                Margin = new Thickness(3),
                CornerRadius = 20,
                Text = text
            };
            // Both colors bind to selectPath and differ only in converter parameter, so one
            // selection value drives both.
            button.SetBinding(VisualElement.BackgroundColorProperty, new Binding(selectPath, converter: converter, converterParameter: selectColorParameter));
            button.SetBinding(Button.TextColorProperty, new Binding(selectPath, converter: converter, converterParameter: textColorParameter));
            button.Clicked += tapped;
            return button;
        }
    }
}
