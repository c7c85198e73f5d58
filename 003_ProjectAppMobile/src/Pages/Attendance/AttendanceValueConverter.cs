/*
 * Converts values for attendance page bindings and picks the behaviour from the ConverterParameter
 * string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ThumbnailCheck and MemberThumbnailCheck replace a null image with an embedded
            // default picture. AttachedImagesVisible gives true only for a non-empty string array,
            // and null gives false because null > 0 is false. Any other parameter returns the
            // value unchanged.
            return ((string)parameter) switch
            {
                "ThumbnailCheck" =>
                    value == null ? "resource://Project.App.Mobile.Images.myticket_default.png" : value,
                "MemberThumbnailCheck" =>
                    value == null ? "resource://Project.App.Mobile.Images.pic_default.png" : value,
                "AttachedImagesVisible" =>
                    ((string[])value)?.Length > 0,
                _ =>
                    value,
            };
        }

        /// <summary>
        /// Values written back from the view pass through unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
