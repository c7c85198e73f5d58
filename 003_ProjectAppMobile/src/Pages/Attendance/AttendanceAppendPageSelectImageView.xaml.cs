/*
 * Shows one image from a byte buffer and, when the image is tapped, raises Tapped with the id
 * passed at construction, so a parent can tell which image was chosen.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendanceAppendPageSelectImageView : Grid
    {
        public int ImageId { get; private set; }

        public event EventHandler<int> Tapped;

        public AttendanceAppendPageSelectImageView(int imageId, byte[] buffer)
        {
            InitializeComponent();

            ImageId = imageId;
            // The lambda wraps the same buffer in a new MemoryStream on each call, so the source
            // can be read again.
            ctr_CachedImage.Source = ImageSource.FromStream(() => new MemoryStream(buffer));
        }

        private void Image_Tapped(object sender, EventArgs e)
        {
            Tapped?.Invoke(this, ImageId);
        }
    }
}
