/*
 * Maps the shared ObnenixTalkLoginButton view to the Obnenix SDK's native LoginButton. The widget
 * is created once, on the first element change that finds no control, and it fills the width and
 * wraps its height.
 */
using Android.Content;
using Project.App.Mobile.Views;
using Project.App.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using LoginButton = Com.Obnenix.Usermgmt.LoginButton;

[assembly: ExportRenderer(typeof(ObnenixTalkLoginButton), typeof(ObnenixTalkLoginButtonRenderer))]
namespace Project.App.Mobile.Droid.Renderers
{
    public class ObnenixTalkLoginButtonRenderer : Xamarin.Forms.Platform.Android.AppCompat.ViewRenderer<ContentView, LoginButton>
    {
        public ObnenixTalkLoginButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ContentView> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                // Uses MainActivity.Instance as its context. Unlike the Facebook button, no text
                // size or padding is set, so the widget keeps its own defaults.
                var widget = new LoginButton(MainActivity.Instance);
                widget.LayoutParameters = new global::Android.Widget.LinearLayout.LayoutParams(
                    global::Android.Widget.LinearLayout.LayoutParams.MatchParent,
                    global::Android.Widget.LinearLayout.LayoutParams.WrapContent
                );

                SetNativeControl(widget);
            }
        }
    }
}
