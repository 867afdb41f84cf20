// Plays Android's part off Android: creates the activity marked MainLauncher and calls its lifecycle as
// the system would.
var activity = new BalloonAndApple.BalloonAndApple();
// OnCreate lays out the game view with the ad banner and runs the game; on the desktop Run returns only
// once the game has exited, and Android then stops and destroys the activity.
activity.PerformCreate(null);
activity.PerformStop();
activity.PerformDestroy();
