/*
 * Registers a renderer for every Xamarin.Forms Editor. After the base renderer has set up the
 * native control, it makes that control's background transparent, so the default native background
 * is not drawn.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Editor), typeof(Project.App.Mobile.Droid.Renderers.EditorsRenderer))]

namespace Project.App.Mobile.Droid.Renderers
{
    public class EditorsRenderer : EditorRenderer
    {
        public EditorsRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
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
