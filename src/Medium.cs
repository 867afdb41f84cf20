/*
 * Shows a ten-level selection grid with home and next buttons over drifting clouds. Update maps a
 * tap to a grid cell or button and records what was tapped. It marks a cell as reachable if its
 * number is in the constructor's list or is one above m_highestLevel, which Draw recomputes every
 * frame. Draw renders the grid, lock overlays and pressed states, then calls HandleFreezCnt. That
 * method holds the pressed look for a few frames and, through TouchRelease, raises the end-level
 * event for the recorded button.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace BalloonAndApple
{
    internal class Medium:Level
    {       
        /// <summary>
        /// Holds the Locks/l1..l10 textures. These are drawn over a cell while it is the tapped
        /// one, indexed by m_enterLevel - 1.
        /// </summary>
        private readonly List<Texture2D> m_levelEnableListClone = new List<Texture2D>(); 
        private readonly List<Texture2D> m_levelEnableList = new List<Texture2D>(); 
        
        private Texture2D m_minBg;
        private Texture2D m_lock2;
        private Texture2D m_lock1;
        /// <summary>
        /// This list is kept by reference from the constructor and never copied. Its last
        /// enumerated element becomes m_highestLevel on each Draw.
        /// </summary>
        private readonly List<int> m_levelNumberList;
        private int m_enterLevel;
        private Rectangle m_commonRect;
        private int m_freezeCnt5;
        private SoundEffect m_tapSoundEffect;
        private Texture2D m_medium;
        private Texture2D m_next1;
        private Texture2D m_next2;

        /// <summary>
        /// Maps each cell's screen rectangle to its level number, 1 to 10. Update and Draw both
        /// find cells by enumerating these keys.
        /// </summary>
        private readonly Dictionary<Rectangle,int> m_levelNumDict = new Dictionary<Rectangle, int> ();

        
        private Rectangle m_minBgRect;
        private int m_highestLevel;
        private bool m_directClick;
        private Rectangle m_homeButRect;
        private Rectangle m_headerRect;
        private Rectangle m_nextRect;
        private int m_homeFrezCnt;
        private int m_nextFrezCnt;
        private bool m_levelClick;
        private bool m_lockEnableFalse;
        private SpriteBatch m_sprite;
       
        private int[] m_levelPosX;
        private int[] m_levelPosY;
        public Medium(List<int> levelNumberList)
        {
            m_levelNumberList = levelNumberList;
        }

        public override void Initialize(ContentManager content, float scalingX,float scalingY,int levelNum)
        {
            // No base.Initialize call is made here. The two float arguments are truncated to pixel
            // width and height, and scales are taken against a 1024x552 layout, so a 2048-wide
            // screen gives m_scalingFactX = 2.
            Content = content;
            m_width = (int)scalingX;
            m_height = (int) scalingY;
            m_scalingFactX = m_width/1024f;
            m_scalingFactY = m_height/552f;
            m_levelNumber = levelNum;
            m_home = Content.Load<Texture2D>("Buttons/home");
            m_home1=Content.Load<Texture2D>("Buttons/home1");
            m_next1 = Content.Load<Texture2D> ("Buttons/n1");
            m_next2 = Content.Load<Texture2D> ("Buttons/n2");
            m_tick = Content.Load<Song>("Sounds/tick");
            m_lock1 = Content.Load<Texture2D>("Locks/lock");
            m_lock2 = Content.Load<Texture2D>("Locks/lock1");
            m_medium = Content.Load<Texture2D>("mediumL");
            m_minBg = Content.Load<Texture2D>("frame");
            m_cloud=Content.Load<Texture2D>("cloud");
            m_cloud1=Content.Load<Texture2D>("cloud1");
            m_background=Content.Load<Texture2D>("bg1");
            m_bg2 = Content.Load<Texture2D> ("bg2");
            for (var i = 0; i < 10; i++)
            {
                var levels = string.Format("Level/l{0}",i+1);
                m_levelEnableList.Add(Content.Load<Texture2D>(levels));
            }
            for (var i = 0; i < 10; i++)
            {
                var levels = string.Format("Locks/l{0}", i + 1);
                m_levelEnableListClone.Add (Content.Load<Texture2D> (levels));
            }
            // The columns are 124 units apart and the rows 95 apart. The ten entries fill rows of
            // 4, 4 and 2, all sized by the lock texture.
            m_levelPosX = new []{290,414,538,662,290,414,538,662,290,414};
            m_levelPosY = new []{155,155,155,155,250,250,250,250,345,345};
            for (var i = 0; i < 10; i++)
            {
                m_levelNumDict.Add(new Rectangle((int)(m_levelPosX[i]*m_scalingFactX), (int)(m_levelPosY[i]*m_scalingFactY+Gap), (int)(m_lock1.Width*m_scalingFactX), (int)(m_lock1.Height*m_scalingFactY)), i + 1);
            }
            
            m_homeButRect = new Rectangle((int)(750*m_scalingFactX),(int)(180*m_scalingFactY+Gap),(int)(m_home.Width*m_scalingFactX),(int)(m_home.Height*m_scalingFactY));
            m_nextRect = new Rectangle((int)(750*m_scalingFactX),(int)(330*m_scalingFactY+Gap),(int)(m_next1.Width*m_scalingFactX),(int)(m_next1.Height*m_scalingFactY));
            m_minBgRect = new Rectangle((int)(200*m_scalingFactX), (int)(15*m_scalingFactY+Gap),(int)(m_minBg.Width* m_scalingFactX),(int)(m_minBg.Height* m_scalingFactY));
            m_headerRect = new Rectangle((int)(400*m_scalingFactX),(int)(37*m_scalingFactY+Gap),(int)(m_medium.Width*m_scalingFactX),(int)(m_medium.Height*m_scalingFactY));
            // Both clouds start past the right edge of the 1024-wide layout, at 1024 and 1280.
            m_cloudRect=new Rectangle((int)(1024*m_scalingFactX),(int)(30*m_scalingFactY+Gap),(int)(m_cloud.Width*m_scalingFactX),(int)(m_cloud.Height*m_scalingFactY));
            m_cloudRect1=new Rectangle((int)(1280*m_scalingFactX),(int)(80*m_scalingFactY+Gap),(int)(m_cloud1.Width*m_scalingFactX),(int)(m_cloud1.Height*m_scalingFactY));
        }

        public override void Update(GestureSample gesture)
        {
            if (gesture.GestureType == GestureType.Tap) {
                // The zero-size rectangle acts as a point for the Intersects tests below.
                var touchLocation = new Rectangle((int)gesture.Position.X, (int)gesture.Position.Y, 0, 0);
                foreach (var rectangle in m_levelNumDict.Keys) {
                    if (touchLocation.Intersects (rectangle)) {
                        TapSound();
                        var value = 0;
                        m_levelNumDict.TryGetValue(rectangle, out value);
                        m_enterLevel = value;
                        // A cell opens if its level is listed or is exactly one above
                        // m_highestLevel. For example, with the list {1,2,3} level 4 opens and
                        // level 5 does not. With an empty list m_highestLevel is 0, so level 1
                        // opens.
                        if (m_levelNumberList.Contains(m_enterLevel)  || m_enterLevel - m_highestLevel == 1) {
                            m_tappedButton = "LevelsCompleted";
                            m_levelClick = true;
                            m_directClick = false;
                        } else {
                            // An unreachable level 1 raises the event straight away; any other
                            // unreachable level shows the pressed lock instead.
                            if (m_enterLevel == 1) {
                                RaiseEndLevelEvent(1, false);
                            }
                            else {
                                m_tappedButton = "LevelsNotCompleted";
                                m_lockEnableFalse = true;
                            }
                        }
                        // Recorded for both outcomes, so Draw and HandleFreezCnt know which cell
                        // to highlight.
                        m_commonRect = rectangle;
                    }

                }
                if (touchLocation.Intersects(m_homeButRect)) {
                    m_tappedButton = "Home";
                    TapSound();
                    m_homeTap = true;
                }
                if (touchLocation.Intersects(m_nextRect)) {
                    m_tappedButton = "Next";
                    TapSound();
                   m_nextTap=true;
                }
            }
        }

        private void TapSound()
        {
            if (EnableSounds) {
                MediaPlayer.Play(m_tick);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            m_sprite = spriteBatch;
            spriteBatch.Draw(m_background,new Rectangle(0,Gap,spriteBatch.GraphicsDevice.Viewport.Width,(int)(552*m_scalingFactY)),Color.White);
            spriteBatch.Draw (m_cloud, m_cloudRect, Color.White);
            spriteBatch.Draw (m_cloud1, m_cloudRect1, Color.White);
            spriteBatch.Draw (m_bg2, new Rectangle(0,(int)(Gap+2*m_scalingFactY),spriteBatch.GraphicsDevice.Viewport.Width,(int)(552*m_scalingFactY)),Color.White);
            // Math.Max keeps the clouds moving at least one pixel per frame when scaling would
            // truncate the step to 0. The first cloud wraps once its right edge is 100 units past
            // the left edge; the second wraps once its left edge reaches -200.
            m_cloudRect.X-=System.Math.Max(1,(int)(1*m_scalingFactX));
            if (m_cloudRect.X + m_cloudRect.Width <= -100 * m_scalingFactX)
            {
                m_cloudRect.X = (int)(1080 * m_scalingFactX);
            }
            m_cloudRect1.X-=System.Math.Max(1,(int)(1*m_scalingFactX));
            if(m_cloudRect1.X<=-200*m_scalingFactX){
                m_cloudRect1.X=(int)(1280*m_scalingFactX);
            }
            spriteBatch.Draw(m_minBg,m_minBgRect,Color.White);
            spriteBatch.Draw(m_medium,m_headerRect,Color.White);
            spriteBatch.Draw(m_homeTap?m_home1:m_home,m_homeButRect,Color.White);
            spriteBatch.Draw (m_nextTap ? m_next2 : m_next1, m_nextRect, Color.White);

            // m_highestLevel becomes the last element in list order, not necessarily the largest.
            // Update reads the value left here by the previous frame.
            if (m_levelNumberList.Count != 0) {
                foreach (var levelNumber in m_levelNumberList) {
                    m_highestLevel = levelNumber;
                }
            }
            else{
                m_highestLevel=0;
            }
            {  
                var count = 0;
                // count indexes the normal textures in key enumeration order. The cell touching
                // m_commonRect is drawn with its pressed texture instead.
                foreach (var rectangle in m_levelNumDict.Keys) {
                    if (rectangle.Intersects(m_commonRect)) {
                        spriteBatch.Draw (m_levelEnableListClone [m_enterLevel-1], rectangle, Color.White);
                    }
                    else{
                        spriteBatch.Draw(m_levelEnableList[count],rectangle,Color.White);
                    }
                    count++;
                    var value = 0;
                    m_levelNumDict.TryGetValue(rectangle, out value);

                    // Level 1 never gets a lock. Higher levels are locked unless listed or next
                    // after m_highestLevel, which is the same rule Update applies.
                    if (value > 1) {
                        if(!m_levelNumberList.Contains(value) && value-m_highestLevel!=1){
                            spriteBatch.Draw(m_lock1,rectangle,Color.White);
                        }
                    }
                }
                HandleFreezCnt();
            }
        }

        private void HandleFreezCnt()
        {
            // Only one pending state is served per frame, in the order home, next, level, lock.
            // TouchRelease runs only when none is pending.
            if (m_homeTap) {
                m_homeTap = IsTouched ();
            }
            else if (m_nextTap) {
                m_nextTap = IsTouched();
            }
            else if (m_levelClick) {
                m_sprite.Draw (m_levelEnableListClone [m_enterLevel - 1], m_commonRect, Color.White);
                m_levelClick = IsTouched ();
            }
            else if (m_lockEnableFalse) {
                m_sprite.Draw(m_lock2,m_commonRect,Color.White);
                m_lockEnableFalse = IsTouched ();
            }
            else {
                TouchRelease ();
            }
        }

        private bool IsTouched()
        {
            // Counts calls and returns true for the first five, starting from 0. The sixth call
            // clears m_commonRect to an empty rectangle, which intersects no cell, and returns
            // false. It also leaves the counter at 1 so that TouchRelease takes over.
            var gotIt = true;
            m_touchFreezCnt++;
            if (m_touchFreezCnt > 5) {
                m_commonRect = new Rectangle(0, 0, 0, 0);
                m_touchFreezCnt = 0;
                gotIt = false;
                m_touchFreezCnt++;
            }
            return gotIt;
        }

        private void TouchRelease()
        {
            // Starting from the 1 left by IsTouched, the counter passes 5 after five more frames,
            // and then the recorded button's event fires. "LevelsNotCompleted" only resets the
            // counter.
            if (m_touchFreezCnt > 0) {
                m_touchFreezCnt++;
                if (m_touchFreezCnt > 5) {
                    switch (m_tappedButton) {
                    case "Home":
                        RaiseEndLevelEvent(0, false);
                        m_touchFreezCnt = 0;
                        break;
                    
                    case "Next":
                        // Next raises code 44, which this class passes on without further
                        // handling.
                        RaiseEndLevelEvent(44,false);
                        m_touchFreezCnt=0;
                        break;
                    case "LevelsCompleted":
                        RaiseEndLevelEvent (m_enterLevel, false);
                        m_touchFreezCnt = 0;
                        break;
                    case "LevelsNotCompleted":
                        m_touchFreezCnt = 0;
                        break;
                    }
                }
            }
        }
    }
}
