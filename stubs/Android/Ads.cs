// Stand-in for Google Mobile Ads (Android.Gms.Ads) and the admobDemo helper that the activity uses to
// build its banner. It serves no ad: the banner stays empty and its listener is never told of a load.
using Android.Content;
using Android.Gms.Ads;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdListener
    {
    }

    public class AdView : View
    {
        public AdListener AdListener { get; set; }

        public AdView(Context context) : base(context)
        {
        }
    }
}

namespace admobDemo
{
    public static class AdWrapper
    {
        public static AdView ConstructStandardBanner(Context context, AdSize adSize, string unitId)
        {
            return new AdView(context);
        }

        public static void CustomBuild(AdView ad)
        {
        }
    }

    public class adlistener : AdListener
    {
        public delegate void AdLoadedEvent();

#pragma warning disable CS0067 // no ad is served, so none is ever loaded
        public event AdLoadedEvent AdLoaded;
#pragma warning restore CS0067
    }
}
