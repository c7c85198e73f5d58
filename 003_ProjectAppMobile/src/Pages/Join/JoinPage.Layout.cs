/*
 * Builds the sign-up page in code: two tabs whose visibility follows MenuIndex through the
 * converter, fields bound two-way to the binding context, a submit button, and full-page overlays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using Project.Share.Models;

using Project.App.Mobile.Extensions;
using Project.App.Mobile.Views;
using System.Windows.Input;

namespace Project.App.Mobile.Pages.Join
{
    public partial class JoinPage : BasePage
    {
        private JoinPage page;
        private LoadingIndicator ctr_Indicator;
        /// <summary>
        /// Added to the root grid last across all four rows, so it draws above the loading
        /// indicator.
        /// </summary>
        private JoinPagePopupView ctr_joinPopupView;

        private void InitializeComponent()
        {
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("page", this);
            if (StyleId == null)
            {
                StyleId = "page";
            }

            var indicator = new LoadingIndicator();
            ((INameScope)nameScope).RegisterName("ctr_Indicator", indicator);
            if (indicator.StyleId == null)
            {
                indicator.StyleId = "ctr_Indicator";
            }

            var joinPopupView = new JoinPagePopupView();
            ((INameScope)nameScope).RegisterName("ctr_joinPopupView", joinPopupView);
            if (joinPopupView.StyleId == null)
            {
                joinPopupView.StyleId = "ctr_joinPopupView";
            }

            page = this;
            ctr_Indicator = indicator;
            ctr_joinPopupView = joinPopupView;

            // Resources
            var resources = new ResourceDictionary();

            var rowStyle = new Style(typeof(Grid));
            rowStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 50d });
            resources.Add("row", rowStyle);

            var valStyle = new Style(typeof(Grid));
            valStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(110, 0, 0, 0) });
            resources.Add("val", valStyle);

            var converter = new JoinPageValueConverter();
            resources.Add("converter", converter);

            var contentView1Template = new DataTemplate();
            resources.Add("contentView1Template", contentView1Template);

            var contentView2Template = new DataTemplate();
            resources.Add("contentView2Template", contentView2Template);

            resources.Add("selector", new JoinPageTemplateSelector
            {
                ContentViewTemplate1 = contentView1Template,
                ContentViewTemplate2 = contentView2Template
            });

            Resources = resources;

            var colorPrimary = (Color)Application.Current.Resources["ColorPrimary"];
            var borderColor = Color.FromRgb(169, 169, 169);
            var linkColor = Color.FromRgb(1, 218, 209);

            Binding ConvertedBinding(string path, string parameter) =>
                new Binding(path, converter: converter, converterParameter: parameter);

            Binding TwoWay(string path) => new Binding(path, BindingMode.TwoWay);

            TapGestureRecognizer Tap(EventHandler handler)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += handler;
                return tap;
            }

            Grid CreateRow(string title, Grid valueGrid)
            {
                var row = new Grid { Style = rowStyle };
                row.Children.Add(new Label { VerticalOptions = LayoutOptions.Center, Text = title });
                valueGrid.Style = valStyle;
                row.Children.Add(valueGrid);
                return row;
            }

            Frame CreateFrame(View content)
            {
                return new Frame { HasShadow = false, BorderColor = borderColor, Content = content };
            }

            Grid Boxed(View content, bool noPadding = false)
            {
                var frame = CreateFrame(content);
                if (noPadding)
                {
                    frame.Padding = new Thickness(0);
                }
                return new Grid { Children = { frame } };
            }

            Entry CreateEntry(string path, string placeholder, Keyboard keyboard)
            {
                var entry = new Entry
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10, 0),
                    Keyboard = keyboard,
                    ReturnType = ReturnType.Next,
                    Placeholder = placeholder
                };
                entry.SetBinding(Entry.TextProperty, TwoWay(path));
                return entry;
            }

            Entry CreatePasswordEntry(string path, string placeholder)
            {
                var entry = new Entry
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(10, 0),
                    IsPassword = true,
                    ReturnType = ReturnType.Next,
                    Placeholder = placeholder
                };
                entry.SetBinding(Entry.TextProperty, TwoWay(path));
                return entry;
            }

            Picker CreatePicker(string title, string path, IEnumerable<string> items)
            {
                var picker = new Picker
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(10, 0),
                    Title = title
                };
                picker.SetBinding(Picker.SelectedItemProperty, TwoWay(path));
                foreach (var item in items)
                {
                    picker.Items.Add(item);
                }
                return picker;
            }

            Grid CreateSwitch(string path)
            {
                var toggle = new Xamarin.Forms.Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
                toggle.SetBinding(Xamarin.Forms.Switch.IsToggledProperty, TwoWay(path));
                return new Grid { Children = { toggle } };
            }

            Grid CreateMenu(int column, string title, string colorParameter, EventHandler tapped)
            {
                var menu = new Grid();
                Grid.SetRow(menu, 1);
                Grid.SetColumn(menu, column);
                menu.GestureRecognizers.Add(Tap(tapped));

                var label = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Text = title
                };
                label.SetBinding(Label.TextColorProperty, ConvertedBinding("MenuIndex", colorParameter));
                menu.Children.Add(label);

                var underline = new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 2 };
                underline.SetBinding(BoxView.ColorProperty, ConvertedBinding("MenuIndex", colorParameter));
                menu.Children.Add(underline);
                return menu;
            }

            Frame CreateGender(int column, string text, string parameter, EventHandler tapped)
            {
                var frame = new Frame
                {
                    HasShadow = false,
                    CornerRadius = 5,
                    Content = new Label
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Text = text,
                        TextColor = Color.White
                    }
                };
                Grid.SetColumn(frame, column);
                frame.SetBinding(VisualElement.BackgroundColorProperty, ConvertedBinding("Gender", parameter));
                frame.GestureRecognizers.Add(Tap(tapped));
                return frame;
            }

            // Root layout
            var root = new Grid { RowSpacing = 0, ColumnSpacing = 0, BackgroundColor = Color.White };
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(54) });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition());

            // Header
            var header = new Grid { BackgroundColor = colorPrimary };
            Grid.SetRow(header, 0);
            Grid.SetColumnSpan(header, 2);
            header.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "회원 가입",
                TextColor = Color.White,
                FontSize = 20,
                FontAttributes = FontAttributes.Bold
            });
            root.Children.Add(header);

            // Tabs
            root.Children.Add(CreateMenu(0, "기본정보", "Menu1Color", Menu1_Tapped));
            root.Children.Add(CreateMenu(1, "부가정보", "Menu2Color", Menu2_Tapped));

            // Basic information
            var basicScroll = new ScrollView();
            Grid.SetRow(basicScroll, 2);
            Grid.SetColumnSpan(basicScroll, 2);
            basicScroll.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("MenuIndex", "Menu1IsVisible"));

            var basicLayout = new StackLayout { Margin = new Thickness(10), Spacing = 10 };

            var nicknameRow = CreateRow("닉네임(*)", Boxed(CreateEntry("Nickname", "닉네임을 입력하세요", Keyboard.Email)));
            nicknameRow.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("AccountType", "IsVisibleNickname"));
            basicLayout.Children.Add(nicknameRow);

            basicLayout.Children.Add(CreateRow("이메일(*)", Boxed(CreateEntry("Email", "이메일을 입력하세요", Keyboard.Email))));

            var passwordRow = CreateRow("비밀번호(*)", Boxed(CreatePasswordEntry("Password", "비밀번호를 입력하세요"), true));
            passwordRow.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("AccountType", "IsVisiblePassword"));
            basicLayout.Children.Add(passwordRow);

            var passwordReRow = CreateRow("비밀번호확인(*)", Boxed(CreatePasswordEntry("PasswordRe", "비밀번호를 재입력하세요"), true));
            passwordReRow.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("AccountType", "IsVisiblePassword"));
            basicLayout.Children.Add(passwordReRow);

            var genderGrid = new Grid();
            genderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            genderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            genderGrid.Children.Add(CreateGender(0, "남자", "IsMale", Male_Tapped));
            genderGrid.Children.Add(CreateGender(1, "여자", "IsFemale", Female_Tapped));
            basicLayout.Children.Add(CreateRow("성별(*)", genderGrid));

            var termsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(20, 20, 0, 0)
            };

            var termsCheck = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20,
                HeightRequest = 20,
                Padding = new Thickness(1),
                BackgroundColor = borderColor
            };
            termsCheck.GestureRecognizers.Add(Tap(IsCheckTerms_Tapped));
            termsCheck.Children.Add(new BoxView { Color = Color.White });

            var checkImage = new Image
            {
                Source = (ImageSource)((IMarkupExtension)new ImageExtension { Filename = "01_join_01check.png" }).ProvideValue(null),
                Aspect = Aspect.AspectFill
            };
            checkImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCheckTerms"));
            termsCheck.Children.Add(checkImage);
            termsLayout.Children.Add(termsCheck);

            var termsLabel = new Label { VerticalOptions = LayoutOptions.Center };
            termsLabel.GestureRecognizers.Add(Tap(IsCheckTerms_Tapped));

            var termsSpan = new Span { Text = "이용약관", TextColor = linkColor };
            termsSpan.GestureRecognizers.Add(Tap(Terms_Tapped));
            var privacySpan = new Span { Text = "개인정보 취급방침", TextColor = linkColor };
            privacySpan.GestureRecognizers.Add(Tap(Privacy_Tapped));

            var termsText = new FormattedString();
            termsText.Spans.Add(termsSpan);
            termsText.Spans.Add(new Span { Text = " 및 " });
            termsText.Spans.Add(privacySpan);
            termsText.Spans.Add(new Span { Text = "에 동의합니다." });
            termsLabel.FormattedText = termsText;
            termsLayout.Children.Add(termsLabel);

            basicLayout.Children.Add(termsLayout);
            basicScroll.Content = basicLayout;
            root.Children.Add(basicScroll);

            // Additional information
            var extraScroll = new ScrollView();
            Grid.SetRow(extraScroll, 2);
            Grid.SetColumnSpan(extraScroll, 2);
            extraScroll.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("MenuIndex", "Menu2IsVisible"));

            var extraLayout = new StackLayout { Margin = new Thickness(10), Spacing = 10 };

            extraLayout.Children.Add(CreateRow("핸드폰", Boxed(CreateEntry("Phone", "핸드폰 번호를 입력하세요", Keyboard.Telephone))));

            var areas = new[]
            {
                "서울특별시", "부산광역시", "대구광역시", "인천광역시", "광주광역시", "대전광역시",
                "울산광역시", "세종특별자치시", "경기도", "강원도", "충청북도", "충청남도",
                "전라북도", "전라남도", "경상북도", "경상남도", "제주특별자치도"
            };
            extraLayout.Children.Add(CreateRow("지역", Boxed(CreatePicker("선택하세요", "Area", areas))));

            var birthGrid = new Grid();
            birthGrid.ColumnDefinitions.Add(new ColumnDefinition());
            birthGrid.ColumnDefinitions.Add(new ColumnDefinition());
            birthGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var yearPicker = CreatePicker("년도", "Year", Enumerable.Empty<string>());
            yearPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Years"));
            var yearFrame = CreateFrame(yearPicker);
            Grid.SetColumn(yearFrame, 0);
            birthGrid.Children.Add(yearFrame);

            var monthFrame = CreateFrame(CreatePicker("월", "Month", Enumerable.Range(1, 12).Select(i => i.ToString("00"))));
            Grid.SetColumn(monthFrame, 1);
            birthGrid.Children.Add(monthFrame);

            var dayFrame = CreateFrame(CreatePicker("일", "Day", Enumerable.Range(1, 31).Select(i => i.ToString("00"))));
            Grid.SetColumn(dayFrame, 2);
            birthGrid.Children.Add(dayFrame);

            extraLayout.Children.Add(CreateRow("생년월일", birthGrid));

            var recommenderRow = CreateRow("추천인", Boxed(CreateEntry("Recommender", "추천인 닉네임을 입력하세요", Keyboard.Email)));
            recommenderRow.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("AccountType", "IsVisibleNickname"));
            extraLayout.Children.Add(recommenderRow);

            extraLayout.Children.Add(CreateRow("푸시알림", CreateSwitch("IsReceivePush")));

            var nicknameRevRow = CreateRow("닉네임", Boxed(CreateEntry("Nickname", "닉네임을 입력하세요", Keyboard.Email)));
            nicknameRevRow.SetBinding(VisualElement.IsVisibleProperty, ConvertedBinding("AccountType", "IsVisibleNicknameRev"));
            extraLayout.Children.Add(nicknameRevRow);

            extraLayout.Children.Add(CreateRow("이메일 수신", CreateSwitch("IsReceiveEmail")));

            extraScroll.Content = extraLayout;
            root.Children.Add(extraScroll);

            // Submit
            var submitButton = new Button
            {
                BackgroundColor = colorPrimary,
                Text = "가입완료",
                TextColor = Color.White,
                CornerRadius = 0
            };
            Grid.SetRow(submitButton, 3);
            Grid.SetColumnSpan(submitButton, 2);
            submitButton.Clicked += Submit_Tapped;
            root.Children.Add(submitButton);

            // Overlays
            Grid.SetRow(indicator, 0);
            Grid.SetRowSpan(indicator, 4);
            Grid.SetColumn(indicator, 0);
            Grid.SetColumnSpan(indicator, 2);
            root.Children.Add(indicator);

            Grid.SetRow(joinPopupView, 0);
            Grid.SetRowSpan(joinPopupView, 4);
            Grid.SetColumn(joinPopupView, 0);
            Grid.SetColumnSpan(joinPopupView, 2);
            joinPopupView.SetValue(JoinPagePopupView.PointProperty, 0);
            joinPopupView.Skip += JoinPopupView_Skip;
            joinPopupView.Confirm += JoinPopupView_Confirm;
            root.Children.Add(joinPopupView);

            Content = root;
        }
    }
}
