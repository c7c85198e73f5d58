// Stand-in for Android.Views.View and ViewGroup: what the head's renderers set on native views.
// Nothing is drawn; the device prints the Forms page instead.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        static int nextId = 1;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Color BackgroundColor { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public virtual void SetBackgroundColor(Color color) { BackgroundColor = color; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        /// <summary>
        /// Counts from 1 without locking or wrapping, unlike Android's atomic, wrapping generator.
        /// </summary>
        public static int GenerateViewId() => nextId++;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];
        /// <summary>
        /// No parent check here; Android throws when the child already has a parent.
        /// </summary>
        public virtual void AddView(View child) => children.Add(child);
        public virtual void RemoveView(View child) => children.Remove(child);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public int Width { get; set; }
            public int Height { get; set; }

            public LayoutParams(int width, int height) { Width = width; Height = height; }
        }
    }
}
