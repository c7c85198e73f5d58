/*
 * Shows one image from an in-memory byte buffer and raises Tapped with that image's id when the
 * image is tapped.
 */
using System;
using System.IO;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.TradeCreate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreatePageSelectImageView : Grid
    {
        public int ImageId { get; private set; }
        public event EventHandler<int> Tapped;

        public TradeCreatePageSelectImageView(int imageId, byte[] buffer)
        {
            InitializeComponent();

            ImageId = imageId;
            // The lambda wraps the same buffer in a new MemoryStream on each call.
            ctr_CachedImage.Source = ImageSource.FromStream(() => new MemoryStream(buffer));
        }

        void Image_Tapped(object sender, EventArgs e)
        {
            // Does nothing when no handler is subscribed.
            Tapped?.Invoke(this, ImageId);
        }
    }
}
