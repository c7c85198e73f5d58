// Stand-in for the Android.Widget views the head and the Forms renderers use.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public float TextSize { get; set; } = 14;
        public string Text { get; set; }
    }

    public class EditText : TextView
    {
        // Opaque until a renderer clears it, as Android's default underline background is.
        public EditText(Context context) : base(context) { SetBackgroundColor(Android.Graphics.Color.White); }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
