/*
 * Maps the shared FacebookLoginButton view to the Facebook SDK's native LoginButton. The widget is
 * built once, on the first element change that finds no control. It fills the parent's width,
 * wraps its height, and has text size 18 with equal padding on all sides.
 */
using Android.Content;
using Project.App.Mobile.Views;
using Project.App.Mobile.Droid.Renderers;
using Xamarin.Essentials;
using Xamarin.Facebook.Login.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using ContentView = Xamarin.Forms.ContentView;

[assembly: ExportRenderer(typeof(FacebookLoginButton), typeof(FacebookLoginButtonRenderer))]

namespace Project.App.Mobile.Droid.Renderers
{
    public class FacebookLoginButtonRenderer : Xamarin.Forms.Platform.Android.AppCompat.ViewRenderer<ContentView, LoginButton>
    {
        public FacebookLoginButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ContentView> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                // Built with MainActivity.Instance instead of the renderer's Context, so that
                // activity must exist whenever this view is rendered.
                var widget = new LoginButton(MainActivity.Instance);
                widget.LayoutParameters = new global::Android.Widget.LinearLayout.LayoutParams(
                    global::Android.Widget.LinearLayout.LayoutParams.MatchParent,
                    global::Android.Widget.LinearLayout.LayoutParams.WrapContent
                );
                widget.TextSize = 18;
                // Padding is set in pixels, so 15 is scaled by the display density. At density 2.0
                // each side gets 30 px, and the cast truncates, so 15 × 2.625 = 39.375 becomes 39.
                widget.SetPadding((int) (15 * DeviceDisplay.MainDisplayInfo.Density),
                    (int) (15 * DeviceDisplay.MainDisplayInfo.Density),
                    (int) (15 * DeviceDisplay.MainDisplayInfo.Density),
                    (int) (15 * DeviceDisplay.MainDisplayInfo.Density));
                
                SetNativeControl(widget);
            }
        }
    }
}
