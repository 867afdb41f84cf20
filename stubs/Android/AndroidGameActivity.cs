// Stand-in for MonoGame's Android activity (Microsoft.Xna.Framework.AndroidGameActivity), the base of
// the game's activity. Off Android the game runs in MonoGame's own desktop window.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
