/*
 * Keeps a selected alert type and a free-text comment as two-way bindable properties, with a plain
 * struct that carries the same two values. The value converter turns the selected type into
 * radio-button images or a flag for an editor, depending on the parameter string the view
 * supplies.
 */
using System;
using Xamarin.Forms;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Types;

namespace Project.App.Mobile.Pages.TradeDetail
{
    public class TradeDetailAlertDalogData : BindableObject
    {

        /// <summary>
        /// Two-way binding lets a view control write the user's choice back into this property.
        /// </summary>
        public static readonly BindableProperty SelectAlertTypeProperty = BindableProperty.Create(
            "SelectAlertType",
            typeof(AlertTypes),
            typeof(TradeDetailAlertDalogData),
            null,
            BindingMode.TwoWay
        );
        public AlertTypes SelectAlertType
        {
            get { return (AlertTypes)GetValue(SelectAlertTypeProperty); }
            set { SetValue(SelectAlertTypeProperty, value); }
        }



        public static readonly BindableProperty CommentProperty = BindableProperty.Create(
            "Comment",
            typeof(string),
            typeof(TradeDetailAlertDalogData),
            null,
            BindingMode.TwoWay
        );
        public string Comment
        {
            get { return (string)GetValue(CommentProperty); }
            set { SetValue(CommentProperty, value); }
        }


        /// <summary>
        /// New instances start with Fraud selected and no comment.
        /// </summary>
        public TradeDetailAlertDalogData()
        {
            SelectAlertType = AlertTypes.Fraud;
            Comment = null;
        }
    }


    public struct TradeDetailAlertDalogResult
    {
        public AlertTypes SelectAlertType { set; get; }
        public string Comment { set; get; }
    }

    public class TradeDetailAlertDalogValueConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture
        )
        {
            // Each bound element passes its own parameter. For example, with value Wrong,
            // "FraudSelected" gives radio_off and "WrongSelected" gives radio_on, so only the
            // matching option shows as on.
            switch ((string)parameter)
            {
                case "FraudSelected":
                    if ((AlertTypes)value == AlertTypes.Fraud)
                    {
                        return ImageExtension.GetImageSource("radio_on.png");
                    }

                    return ImageExtension.GetImageSource("radio_off.png");

                case "WrongSelected":
                    if ((AlertTypes)value == AlertTypes.Wrong)
                    {
                        return ImageExtension.GetImageSource("radio_on.png");
                    }

                    return ImageExtension.GetImageSource("radio_off.png");

                case "EtcSelected":
                    if ((AlertTypes)value == AlertTypes.Etc)
                    {
                        return ImageExtension.GetImageSource("radio_on.png");
                    }

                    return ImageExtension.GetImageSource("radio_off.png");

                case "EditorEnabled":
                    // Yields a bool rather than an image: true only when Etc is selected.
                    return (AlertTypes)value == AlertTypes.Etc;
            }

            // A parameter that matches no case returns the input value unchanged.
            return value;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture
        )
        {
            // Hands the value back as is, with no reverse mapping from images.
            return value;
        }
    }
}
