// Stand-in for Android.Views and Android.Widget: the layouts that the activity builds around the game's
// view and the ad banner. Nothing here lays out or draws.
using System;
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
        }
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 0x01,
        Bottom = 0x50
    }
}

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public Orientation Orientation { get; set; }

        public LinearLayout(Context context) : base(context)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
        }
    }
}

// Namespaces that the activity only imports: one type each, so that they exist here as on Android.
namespace Android.Runtime
{
    public static class JNIEnv
    {
    }
}

namespace Android.Hardware
{
    public class SensorManager
    {
    }
}

namespace Android.Util
{
    public static class Log
    {
    }
}

namespace Java.IO
{
    public class File
    {
    }
}
