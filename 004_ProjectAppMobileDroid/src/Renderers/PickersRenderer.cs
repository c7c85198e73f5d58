/*
 * Registers an AppCompat renderer for every Xamarin.Forms Picker. After the base renderer has set
 * up the native control, it makes that control's background transparent, so the default native
 * background is not drawn.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Picker), typeof(Project.App.Mobile.Droid.Renderers.PickersRenderer))]

namespace Project.App.Mobile.Droid.Renderers
{
    public class PickersRenderer : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {
        public PickersRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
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
