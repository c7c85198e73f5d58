/*
 * A custom view exposing only a two-way bindable Source string; nothing in this class reads Source
 * itself.
 */
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Project.App.Mobile.Views
{
    public partial class Video : View
    {
        public static readonly BindableProperty SourceProperty =
        BindableProperty.Create("Source", typeof(string), typeof(Video), default(string), BindingMode.TwoWay);

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Video()
        {
            InitializeComponent();
        }
    }
}
