// Stand-in for Xamarin.Android (Mono.Android), which cannot run here: only the Android types and members that the
// Android head (MainActivity, the two renderers, the Resource designer parts) and this platform stand-in call.
using System;
using System.Collections.Generic;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Android.Content.Context
    {
        // The application's context; set when the first activity of the process is created.
        public static Android.Content.Context Context { get; internal set; }
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        public bool IsFinishing { get; private set; }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Finish only sets IsFinishing in this stub; on Android it also goes on to pause, stop and
        /// destroy the activity.
        /// </summary>
        public void Finish() => IsFinishing = true;

        // What Android's ActivityThread does when it launches an activity: OnCreate, then OnStart and OnResume. The
        // calling thread keeps its own synchronization context after; the main loop's is current while it runs.
        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            var context = System.Threading.SynchronizationContext.Current;
            try
            {
                Application.Context ??= new Application();
                OnCreate(savedInstanceState);
                OnStart();
                OnResume();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    // The phone: 1080 x 2160 pixels at 3 pixels a device-independent unit (360 x 720).
    public class DisplayMetrics
    {
        public float Density { get; } = 3f;
        public int WidthPixels { get; } = 1080;
        public int HeightPixels { get; } = 2160;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The designer's constants are the ids of this build; nothing is renumbered.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }

    public class View
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }
        public ViewGroup Parent { get; internal set; }
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetBackground(Android.Graphics.Drawables.Drawable background) => Background = background;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// In this stub, Layout calls OnLayout every time, even when the bounds have not changed.
        /// Android's View.layout calls onLayout only when they changed or a layout was requested.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        protected ViewGroup(Android.Content.Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// In this stub, a child that already has a parent is quietly moved to this group.
        /// Android's ViewGroup.addView throws IllegalStateException for such a child until its old
        /// parent removes it.
        /// </summary>
        public void AddView(View child)
        {
            child.Parent?.RemoveView(child);
            _children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (_children.Remove(child))
                child.Parent = null;
        }

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context)
        {
        }

        public string Text { get; set; } = "";
        public string Hint { get; set; }
        public Android.Views.GravityFlags Gravity { get; set; } = Android.Views.GravityFlags.Top | Android.Views.GravityFlags.Start;
    }

    public class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context)
        {
            // The theme's underline and inner spacing of an EditText (4 dp each side, 10 dp top and bottom).
            SetBackground(new Android.Graphics.Drawables.Drawable());
            SetPadding(12, 30, 12, 30);
        }
    }
}
