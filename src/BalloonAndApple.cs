/*
 * Android launcher activity that hosts the game. OnCreate stacks the game's view inside a
 * FrameLayout and places a horizontal bar over it. The bar holds a banner ad and is anchored
 * bottom-centre. The game loop is started only after the content view is set. OnStart, OnStop and
 * OnDestroy call the base handler first, then pass the event to the game view to start, stop or
 * save game data.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Android.Hardware;
using Android.Gms.Ads;
using Android.Util;
using Java.IO;

using admobDemo;



namespace BalloonAndApple
{
    /// <summary>
    /// The listed ConfigurationChanges tell Android not to recreate the activity on rotation or
    /// keyboard changes. SingleInstance together with SensorLandscape keeps one landscape-only
    /// instance.
    /// </summary>
    [Activity(Label = "Balloon And Apple", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Keyboard)]
    
    
    public class BalloonAndApple : Microsoft.Xna.Framework.AndroidGameActivity
    {
        private GameView m_gameView;
        static admobDemo.adlistener.AdLoadedEvent ag;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            FrameLayout frameLayout = new FrameLayout(this);
            LinearLayout linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Orientation.Horizontal;
            linearLayout.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);
            m_gameView = new GameView();


            // The banner view is built and configured here. It is placed on screen only when added
            // to linearLayout below.
            var ad = AdWrapper.ConstructStandardBanner(this, AdSize.Banner, "ca-app-pub-0000000000000000/0000000000");
            admobDemo.adlistener listener = new admobDemo.adlistener();

            listener.AdLoaded += new admobDemo.adlistener.AdLoadedEvent(delegate
            {
            });
            

            ad.AdListener = listener;


            // Builds the banner once its listener has been attached.
            AdWrapper.CustomBuild(ad);


            // The game's Android View is taken from the game's service container and added first.
            // In a FrameLayout, later children are drawn over earlier ones, so the ad bar overlays
            // the game.
            frameLayout.AddView((View)m_gameView.Services.GetService(typeof(View)));
            linearLayout.AddView(ad);

            frameLayout.AddView(linearLayout);

            SetContentView(frameLayout);

            // Run is called after SetContentView, so the game view is already attached when the
            // loop starts.
            m_gameView.Run();
        }

        /// <summary>
        /// Any exception from the base handler or the game view is caught and discarded, so the
        /// lifecycle callback returns normally either way.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                base.OnStop();
                // The null check skips the call if OnCreate did not reach the assignment of
                // m_gameView.
                if (m_gameView != null)
                {
                    m_gameView.SendStopData();
                }
            }
            catch (Exception ex)
            {
            }
        }
        protected override void OnStart()
        {
            try
            {
                base.OnStart();
                if (m_gameView != null)
                {
                    m_gameView.SendStartData();
                }
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Game data is saved as the activity is destroyed, after the base handler has run.
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
                if (m_gameView != null)
                {
                    m_gameView.SaveGameData();
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
     
    
        
  
}
