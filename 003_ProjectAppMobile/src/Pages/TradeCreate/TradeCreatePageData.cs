/*
 * Holds the bindable state of the trade creation form and converts the trade type to display text
 * and back. The form state is an optional trade type, a title, a content text and a list of
 * images. Each image is an id with its raw bytes. The converter acts only when the binding
 * parameter is "TradeTypeText" and passes every other value through unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Project.App.Mobile.Types;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Project.App.Mobile.Pages.TradeCreate
{
    public class TradeCreatePageData : BindableObject
    {
        /// <summary>
        /// Nullable, so a new form starts with no trade type chosen, and the converter then passes
        /// the null through.
        /// </summary>
        public static readonly BindableProperty TradeTypeProperty = BindableProperty.Create(
            nameof(TradeType), typeof(TradeTypes?), typeof(TradeCreatePageData), default(TradeTypes?), BindingMode.TwoWay);

        public TradeTypes? TradeType
        {
            get => (TradeTypes?)GetValue(TradeTypeProperty);

            set => SetValue(TradeTypeProperty, value);
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(TradeCreatePageData), default(string), BindingMode.TwoWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);

            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content), typeof(string), typeof(TradeCreatePageData), default(string), BindingMode.TwoWay);

        public string Content
        {
            get => (string)GetValue(ContentProperty);

            set => SetValue(ContentProperty, value);
        }

        public static readonly BindableProperty ImagesProperty = BindableProperty.Create(
            nameof(Images), typeof(ObservableCollection<TradeCreatePageImageData>), typeof(TradeCreatePageData), default(ObservableCollection<TradeCreatePageImageData>), BindingMode.TwoWay);

        public ObservableCollection<TradeCreatePageImageData> Images
        {
            get => (ObservableCollection<TradeCreatePageImageData>)GetValue(ImagesProperty);

            set => SetValue(ImagesProperty, value);
        }

        public TradeCreatePageData()
        {
            // The list is created here, so the page can add images and observe changes without
            // first checking for null.
            this.Images = new ObservableCollection<TradeCreatePageImageData>();
        }
    }

    /// <summary>
    /// One picked image. ImageId defaults to 0 until set, and Buffer holds the image bytes.
    /// </summary>
    public class TradeCreatePageImageData : BindableObject
    {
        public static readonly BindableProperty ImageIdProperty = BindableProperty.Create(
            nameof(ImageId), typeof(int), typeof(TradeCreatePageImageData), default(int), BindingMode.TwoWay);

        public int ImageId
        {
            get => (int)GetValue(ImageIdProperty);

            set => SetValue(ImageIdProperty, value);
        }

        public static readonly BindableProperty BufferProperty = BindableProperty.Create(
            nameof(Buffer), typeof(byte[]), typeof(TradeCreatePageImageData), default(byte[]), BindingMode.TwoWay);

        public byte[] Buffer
        {
            get => (byte[])GetValue(BufferProperty);

            set => SetValue(BufferProperty, value);
        }
    }

    public class TradeCreatePageValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that is not a string makes this cast throw, while a missing parameter
            // becomes null and takes the pass-through path.
            var convertType = (string)parameter;

            if (convertType == "TradeTypeText")
            {
                var tradeType = (TradeTypes?)value;

                // A null trade type, or a value outside the two cases, skips the switch and is
                // returned unchanged.
                if (tradeType.HasValue)
                {
                    switch (tradeType.Value)
                    {
                        case TradeTypes.Sell: return "팝니다";
                        case TradeTypes.Buy: return "삽니다";
                    }
                }
            }

            // Values for other parameters come back as they arrived, so the binding shows them as
            // they are.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var convertType = (string)parameter;

            if (convertType == "TradeTypeText")
            {
                // For example, the second display string maps back to TradeTypes.Buy. Any other
                // text returns as the string itself.
                var text = (string)value;

                switch (text)
                {
                    case "팝니다": return TradeTypes.Sell;
                    case "삽니다": return TradeTypes.Buy;
                }
            }

            return value;
        }
    }
    
}
