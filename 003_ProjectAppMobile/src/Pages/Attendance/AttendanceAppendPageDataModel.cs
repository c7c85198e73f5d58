/*
 * Two bindable models: one holds a title, a text body and a list of image entries, and each entry
 * pairs an integer id with raw bytes. Every property reads and writes through its own
 * BindableProperty, so assigning a new value through SetValue raises PropertyChanged for bound
 * views. The image list reports adds and removals through ObservableCollection instead. The
 * constructor creates an empty list, so callers can add images without checking for null.
 */
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
namespace Project.App.Mobile.Pages.Attendance
{
    public class AttendanceAppendPageDataModel : BindableObject
    {
        /// <summary>
        /// No default value is given here, so Title, like Content, reads null until it is assigned.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title) ,
                typeof(string),
                typeof(AttendanceAppendPageDataModel));
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(
                nameof(Content),
                typeof(string),
                typeof(AttendanceAppendPageDataModel));

        /// <summary>
        /// This is registered with no default, so without the constructor's assignment Images would
        /// read null.
        /// </summary>
        public static readonly BindableProperty ImagesProperty =
            BindableProperty.Create(
                nameof(Images) ,
                typeof(ObservableCollection<AttendanceAppendPageImageData>),
                typeof(AttendanceAppendPageDataModel));

        public string Title {
            set => SetValue(TitleProperty, value);
            get => (string)GetValue(TitleProperty);
        }


        public string Content
        {
            set => SetValue(ContentProperty, value);
            get => (string)GetValue(ContentProperty);
        }


        public ObservableCollection<AttendanceAppendPageImageData> Images
        {
            get => (ObservableCollection<AttendanceAppendPageImageData>)GetValue(ImagesProperty);
            set => SetValue(ImagesProperty, value);
        }
        public AttendanceAppendPageDataModel()
        {
            // Assigning a whole new collection later raises PropertyChanged for Images, but adding
            // to it raises only the list's CollectionChanged.
            this.Images = new ObservableCollection<AttendanceAppendPageImageData>();

        }
    }
    public class AttendanceAppendPageImageData : BindableObject
    {
        /// <summary>
        /// With no default given, ImageId reads 0 until it is set.
        /// </summary>
        public static readonly BindableProperty ImageIdProperty =
            BindableProperty.Create(
                nameof(ImageId),
                typeof(int),
                typeof(AttendanceAppendPageImageData));
        
        /// <summary>
        /// SetValue skips values equal to the stored one, and arrays compare by reference. A change
        /// is reported only when a different array is assigned, and writing into the current
        /// array's bytes goes unreported.
        /// </summary>
        public static readonly BindableProperty BufferProperty =
            BindableProperty.Create(
                nameof(Buffer),
                typeof(byte[]),
                typeof(AttendanceAppendPageImageData));

        public int ImageId
        {
            get => (int)GetValue(ImageIdProperty);
            set
            {
                SetValue(ImageIdProperty , value);
            }
        }
        public byte[] Buffer
        {
            get => (byte[])GetValue(BufferProperty);
            set
            {
                SetValue(BufferProperty, value);
            }
        }
       
    }
}
