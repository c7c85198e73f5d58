/*
 * Registers a renderer for every Xamarin.Forms Entry. After the base renderer has set up the
 * native control, it makes that control's background transparent, so the default native background
 * is not drawn.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Entry), typeof(Project.App.Mobile.Droid.Renderers.EntrysRenderer))]

namespace Project.App.Mobile.Droid.Renderers
{
    public class EntrysRenderer : EntryRenderer
    {
        public EntrysRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Control can be null when no native view exists for this change.
            if (Control != null)
            {
                Control.SetBackgroundColor(Color.Transparent);
            }
        }
    }
}
