/*
 * Builds the join page's data-entry form in code: a scroll view over a vertical stack of labelled
 * rows for phone, region, birth date (year, month, day), push notifications, nickname and e-mail
 * opt-in. Each input is attached to a property path by WithBinding, which sets a binding and hands
 * the same element back, so binding happens inline inside object initializers. The outermost
 * binding sets the scroll view's BindingContext to the PageData property of the element named
 * "page", and every inner path such as Phone or Year resolves against that object through context
 * inheritance. LoadDataTemplate reads the "row", "val" and "converter" resources and looks up
 * "page" at the moment it runs, so all four must already exist by then.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Join
{
    public partial class JoinPage : BasePage
    {
        /// <summary>
        /// Generic over T so the caller gets back the concrete type it passed in: an Entry stays an
        /// Entry and a Picker stays a Picker. That lets calls nest, as the year picker does with
        /// two bindings, and lets the result sit directly in a Content property or a Children list.
        /// </summary>
        static T WithBinding<T>(T target, BindableProperty property, BindingBase binding) where T : BindableObject
        {
            // The binding is attached now, but its source is resolved from the target's
            // BindingContext, which here is inherited from the scroll view. The exception is a
            // binding that names its own source, as the outermost PageData binding does.
            target.SetBinding(property, binding);
            // Returns the very instance that was bound, not a copy, so the element that carries
            // the binding is the one placed in the tree.
            return target;
        }

        /// <summary>
        /// Each call builds a fresh tree with new elements and new bindings, and nothing is cached.
        /// Calling it twice gives two independent forms bound to the same PageData. The outermost
        /// WithBinding runs after every inner element and binding has been created. That order does
        /// no harm, because inner bindings resolve whenever the inherited context arrives.
        /// </summary>
        object LoadDataTemplate() =>
            WithBinding(new ScrollView
            {
                Content = new StackLayout
                {
                    Margin = 10,
                    Spacing = 10,
                    Children =
                    {
                        new Grid
                        {
                            // The enclosing StackLayout puts 10 units of margin around the rows
                            // and 10 units between them. Each row is a Grid styled by the "row"
                            // resource and holds a label plus a value Grid styled by "val".
                            // Neither child sets a row or column, so the label-versus-value
                            // arrangement comes entirely from those two styles. The (Style) cast
                            // throws if the resource under that key is not a Style.
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // Phone row. The Entry's Text is two-way bound to Phone, so
                                    // each edit is written back to PageData.Phone, and a change
                                    // raised by PageData refreshes the field. Keyboard.Telephone
                                    // only chooses the on-screen keyboard; no characters are
                                    // filtered here. ReturnType.Next only changes the return key's
                                    // look, and no handler in this code moves focus to the next
                                    // field.
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "핸드폰"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // A Frame with no shadow and a dark-gray border draws
                                            // the outlined box around the input. The same wrapper
                                            // is repeated around every Entry and Picker below; the
                                            // switches are not wrapped.
                                            HasShadow = false,
                                            BorderColor = Color.DarkGray,

                                            Content = WithBinding(new Entry
                                            {
                                                VerticalOptions = LayoutOptions.Center,
                                                Margin = new Thickness(10,0),
                                                Keyboard = Keyboard.Telephone,
                                                ReturnType = ReturnType.Next,
                                                Placeholder = "핸드폰 번호를 입력하세요"
                                            }, Entry.TextProperty, new Binding("Phone", mode: BindingMode.TwoWay))
                                        }
                                    }
                                }
                            }
                        },

                        new Grid
                        {
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // Region row. The Picker holds 17 fixed strings, and its
                                    // SelectedItem is two-way bound to Area. Choosing, say, the
                                    // third entry writes that exact string into PageData.Area; no
                                    // index or code is stored.
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "지역"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // The Title text is the prompt the picker shows while
                                            // nothing is selected. CenterAndExpand lets the picker
                                            // claim spare height in the frame and centre itself
                                            // within it.
                                            HasShadow = false,
                                            BorderColor = Color.DarkGray,

                                            Content = WithBinding(new Picker
                                            {
                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                Margin = new Thickness(10,0),
                                                Title = "선택하세요",
                                                Items =
                                                {
                                                    "서울특별시",
                                                    "부산광역시",
                                                    "대구광역시",
                                                    "인천광역시",
                                                    "광주광역시",
                                                    "대전광역시",
                                                    "울산광역시",
                                                    "세종특별자치시",
                                                    "경기도",
                                                    "강원도",
                                                    "충청북도",
                                                    "충청남도",
                                                    "전라북도",
                                                    "전라남도",
                                                    "경상북도",
                                                    "경상남도",
                                                    "제주특별자치도"
                                                }
                                            }, Picker.SelectedItemProperty, new Binding("Area", mode: BindingMode.TwoWay))
                                        }
                                    }
                                }
                            }
                        },

                        new Grid
                        {
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // Birth-date row. The value Grid gets three star columns of
                                    // equal weight, so a 300-unit-wide value cell gives each frame
                                    // 100 units. The Add(view, left, top) calls below place the
                                    // year, month and day frames in columns 0, 1 and 2 of row 0.
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "생년월일"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                                    },

                                    Children =
                                    {
                                        {
                                            new Frame
                                            {
                                                // Year is the only picker whose items come from a
                                                // binding: ItemsSource follows Years with the
                                                // default mode, and SelectedItem is two-way bound to
                                                // Year. The inner WithBinding attaches SelectedItem
                                                // first and the outer one attaches ItemsSource. Both
                                                // are attached before the picker joins the tree, so
                                                // each resolves once the inherited context reaches
                                                // it.
                                                HasShadow = false,
                                                BorderColor = Color.DarkGray,

                                                Content = WithBinding(WithBinding(new Picker
                                                {
                                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                                    Margin = new Thickness(10,0),
                                                    Title = "년도"
                                                }, Picker.SelectedItemProperty, new Binding("Year", mode: BindingMode.TwoWay)),
                                                Picker.ItemsSourceProperty, new Binding("Years"))
                                            }, 0, 0
                                        },

                                        {
                                            new Frame
                                            {
                                                // Month items are fixed two-digit strings, so
                                                // PageData.Month receives text such as "03", not the
                                                // number 3. Any code that reads Month gets a string
                                                // with a leading zero for months 1 to 9.
                                                HasShadow = false,
                                                BorderColor = Color.DarkGray,

                                                Content = WithBinding(new Picker
                                                {
                                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                                    Margin = new Thickness(10,0),
                                                    Title = "월",
                                                    Items =
                                                    {
                                                        "01",
                                                        "02",
                                                        "03",
                                                        "04",
                                                        "05",
                                                        "06",
                                                        "07",
                                                        "08",
                                                        "09",
                                                        "10",
                                                        "11",
                                                        "12"
                                                    }
                                                }, Picker.SelectedItemProperty, new Binding("Month", mode: BindingMode.TwoWay))
                                            }, 1, 0
                                        },

                                        {
                                            new Frame
                                            {
                                                // Day items are the fixed strings "01" to "31",
                                                // written to PageData.Day as chosen. Day and Month
                                                // are bound independently; nothing in this layout
                                                // links the day list to the month or year picked.
                                                HasShadow = false,
                                                BorderColor = Color.DarkGray,

                                                Content = WithBinding(new Picker
                                                {
                                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                                    Margin = new Thickness(10,0),
                                                    Title = "일",
                                                    Items =
                                                    {
                                                        "01",
                                                        "02",
                                                        "03",
                                                        "04",
                                                        "05",
                                                        "06",
                                                        "07",
                                                        "08",
                                                        "09",
                                                        "10",
                                                        "11",
                                                        "12",
                                                        "13",
                                                        "14",
                                                        "15",
                                                        "16",
                                                        "17",
                                                        "18",
                                                        "19",
                                                        "20",
                                                        "21",
                                                        "22",
                                                        "23",
                                                        "24",
                                                        "25",
                                                        "26",
                                                        "27",
                                                        "28",
                                                        "29",
                                                        "30",
                                                        "31"
                                                    }
                                                }, Picker.SelectedItemProperty, new Binding("Day", mode: BindingMode.TwoWay))
                                            }, 2, 0
                                        }
                                    }
                                }
                            }
                        },

                        new Grid
                        {
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // Push row. The Switch's IsToggled is two-way bound to
                                    // IsReceivePush, so flipping it writes a bool back to
                                    // PageData. End alignment pushes the switch to the trailing
                                    // edge of the value cell instead of stretching it across.
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "푸시알림"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    Children =
                                    {
                                        WithBinding(new Switch
                                        {
                                            HorizontalOptions = LayoutOptions.End,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Switch.IsToggledProperty, new Binding("IsReceivePush", mode: BindingMode.TwoWay))
                                    }
                                }
                            }
                        },

                        WithBinding(new Grid
                        {
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // Nickname row. The whole row Grid, not just the Entry, has
                                    // IsVisible bound to AccountType through the "converter"
                                    // resource with the parameter "IsVisibleNicknameRev". That way
                                    // the label and the field hide or show together. Which account
                                    // types produce true is decided inside that converter. The
                                    // binding names no source, so it reads AccountType from the
                                    // same PageData context as the other rows. A hidden row is
                                    // skipped by the stack's layout, so it leaves no gap.
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "닉네임"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // The Entry's Text is two-way bound to Nickname.
                                            // Keyboard.Email only picks the on-screen keyboard
                                            // layout and does not check what is typed.
                                            HasShadow = false,
                                            BorderColor = Color.DarkGray,

                                            Content = WithBinding(new Entry
                                            {
                                                VerticalOptions = LayoutOptions.Center,
                                                Margin = new Thickness(10,0),
                                                Keyboard = Keyboard.Email,
                                                ReturnType = ReturnType.Next,
                                                Placeholder = "닉네임을 입력하세요"
                                            }, Entry.TextProperty, new Binding("Nickname", mode: BindingMode.TwoWay))
                                        }
                                    }
                                }
                            }
                        }, VisualElement.IsVisibleProperty, new Binding("AccountType", converter: (IValueConverter)this.Resources["converter"], converterParameter: "IsVisibleNicknameRev")),

                        new Grid
                        {
                            Style = (Style)this.Resources["row"],
                            Children =
                            {
                                new Label
                                {
                                    // E-mail opt-in row, built like the push row: IsToggled is
                                    // two-way bound to IsReceiveEmail. As the last child, it sits
                                    // at the bottom of the scrolling stack. Below it, the closing
                                    // binding ties the scroll view's BindingContext to PageData on
                                    // the element named "page".
                                    VerticalOptions = LayoutOptions.Center,
                                    Text = "이메일 수신"
                                },

                                new Grid
                                {
                                    Style = (Style)this.Resources["val"],
                                    Children =
                                    {
                                        WithBinding(new Switch
                                        {
                                            HorizontalOptions = LayoutOptions.End,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Switch.IsToggledProperty, new Binding("IsReceiveEmail", mode: BindingMode.TwoWay))
                                    }
                                }
                            }
                        }
                    }
                }
            }, BindableObject.BindingContextProperty, new Binding("PageData", source: this.FindByName<object>("page")));
    }
}
