/*
 * Runs the title menu and the game-over screen of a touch game, in which taps set flags and the
 * actual screen change happens a few frames later. Initialize must run first: it loads every
 * texture and the tick sound and builds the button rectangles, scaled from a 1024x552 layout.
 * Update only records what was hit: it sets a per-button "pressed" flag and stores the button's
 * name in m_tappedButton, and it turns vertical drags into scroll requests. Draw renders the
 * current view and moves the clouds, the sliding settings buttons and the about text, then calls
 * HandleFreezCnt. HandleFreezCnt keeps each pressed image up for a few frames and then lets
 * TouchRelease apply the stored button's action, so Draw must be called every frame for a tap to
 * take effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace BalloonAndApple
{
    internal class HomePage : Level
    {
        private Texture2D m_soundOn;
        private Texture2D m_soundOff;
        private Rectangle m_playRect;
        private Rectangle m_aboutRect;
        private Rectangle m_soundRect;
        private bool m_activateSoundOn;
        private Rectangle m_easyRect;
        private Rectangle m_mediumRect;
        private Texture2D m_playText;
        /// <summary>
        /// True while the difficulty panel (easy, medium, hard, home, exit) is shown in place of
        /// the play button; it also decides which set of buttons Update tests taps against.
        /// </summary>
        private bool m_playoptions;
        private Texture2D m_ins;
        private Texture2D m_easy1;
        private Texture2D m_easy2;
        private Texture2D m_hard1;
        private Texture2D m_hard2;
        private Texture2D m_medium1;
        private Texture2D m_medium2;
        private Texture2D m_playText1;
        private Texture2D m_ins1;
        private Rectangle m_hardRect;
        private bool m_abt;
        private bool m_playClick;
        private bool m_easy;
        private bool m_hard;
        private bool m_medium;
        /// <summary>
        /// Set by the Help and About taps and cleared by the Home and Ok actions; while it is true,
        /// Play taps are ignored and a difficulty tap does not raise the end-level event.
        /// </summary>
        private bool m_rePlayTap;
        private Texture2D m_setting1;
        private Texture2D m_setting2;
        private Texture2D m_help1;
        private Texture2D m_help2;
        private Rectangle m_helpRect;
        private Rectangle m_settingRect;
        private bool m_setting;
        /// <summary>
        /// m_enableOptions says whether the settings column should slide open or closed, while
        /// m_setEnable keeps the sound and help buttons visible and tappable until the closing
        /// slide has finished.
        /// </summary>
        private bool m_enableOptions;
        private bool m_help;
        private bool m_setEnable;
        private Texture2D m_helpText;
        private Texture2D m_aboutText;
        /// <summary>
        /// m_abtDraw and m_instrDraw select the about and instructions overlays; Draw paints them
        /// after the menu buttons, so they cover the menu.
        /// </summary>
        private bool m_abtDraw;
        private bool m_instrDraw;
        private Texture2D m_selectMode;
        private Texture2D m_helpText1;
        private Texture2D m_drag;
        private Rectangle m_dragRect;
        /// <summary>
        /// The start Y of a drag is stored only on the first VerticalDrag sample, so the offset
        /// computed on DragComplete spans the whole gesture.
        /// </summary>
        private bool m_backInstMoveStart;
        private float m_initialY;
        private bool m_yInc;
        private Rectangle m_helpTextRect;
        private bool m_yDec;
        private Texture2D m_title;
        private Texture2D m_instHeader;
        private Texture2D m_abtHeader;
        /// <summary>
        /// Holds the latest drag Y; it starts at 170 and keeps the last drag's value until a new
        /// drag moves it.
        /// </summary>
        private float m_dragY = 170;
        private GestureSample m_gest;
        /// <summary>
        /// These counters limit each drag to one 100-unit scroll step; Update clears them on
        /// DragComplete.
        /// </summary>
        private int m_yDecCnt;
        private int m_yIncCnt;
        private bool m_enableSounds;
        private bool m_gameOver;
        private Texture2D m_gameOverText;
        private Texture2D m_ok;
        private Texture2D m_ok1;
        private Rectangle m_okRect;
        private bool m_okTap;
        private Rectangle m_abtTextRect;
        private Texture2D m_layer;

        /// <summary>
        /// Starts on the normal menu, because m_gameOver keeps its default of false.
        /// </summary>
        public HomePage(bool soundStatus)
        {
            m_activateSoundOn = soundStatus;
        }
        /// <summary>
        /// With gameOver true, Draw shows only the game-over text with home and exit buttons, until
        /// a Home or Ok action clears the flag.
        /// </summary>
        public HomePage(bool enableSounds, bool gameOver)
        {
            m_activateSoundOn = enableSounds;
            m_gameOver = gameOver;
        }

        /// <summary>
        /// The two float parameters are truncated into m_width and m_height and then turned into
        /// scale factors against a 1024x552 design. Every rectangle below is placed at design
        /// coordinates times those factors, with Gap added to each Y.
        /// </summary>
        public override void Initialize(ContentManager content,
            float scalingFactX, float scalingFactY, int levelNum)
        {
            Content = content;
            m_width = (int)scalingFactX;
            m_height = (int)scalingFactY;
            // For example, a width of 800 gives 800 / 1024 = 0.78125, so the play button's X of
            // 400 becomes (int)(400 * 0.78125) = 312.
            m_scalingFactX = m_width / 1024f;
            m_scalingFactY = m_height / 552f;
            m_levelNumber = levelNum;
            m_gameOverText = Content.Load<Texture2D>("go");
            m_tick = Content.Load<Song>("Sounds/tick");
            m_soundOn = Content.Load<Texture2D>("Others/SoundOn");
            m_soundOff = Content.Load<Texture2D>("Others/SoundOff");
            m_playText = Content.Load<Texture2D>("Others/play");
            m_playText1 = Content.Load<Texture2D>("Others/play1");
            m_ins = Content.Load<Texture2D>("Others/Ins");
            m_ins1 = Content.Load<Texture2D>("Others/Ins1");
            m_easy1 = Content.Load<Texture2D>("Others/easy1");
            m_easy2 = Content.Load<Texture2D>("Others/easy2");
            m_hard1 = Content.Load<Texture2D>("Others/hard1");
            m_hard2 = Content.Load<Texture2D>("Others/hard2");
            m_medium1 = Content.Load<Texture2D>("Others/med1");
            m_medium2 = Content.Load<Texture2D>("Others/med2");
            m_setting1 = Content.Load<Texture2D>("Others/set1");
            m_setting2 = Content.Load<Texture2D>("Others/set2");
            m_help1 = Content.Load<Texture2D>("Others/help1");
            m_help2 = Content.Load<Texture2D>("Others/help2");
            m_helpText = Content.Load<Texture2D>("help00");
            m_helpText1 = Content.Load<Texture2D>("help11");
            m_aboutText = Content.Load<Texture2D>("abt");
            m_home = Content.Load<Texture2D>("Buttons/home");
            m_home1 = Content.Load<Texture2D>("Buttons/home1");
            m_ok = Content.Load<Texture2D>("ok");
            m_ok1 = Content.Load<Texture2D>("ok1");
            m_exit1 = Content.Load<Texture2D>("exit1");
            m_exit2 = Content.Load<Texture2D>("exit2");
            m_frame = Content.Load<Texture2D>("frame");
            m_selectMode = Content.Load<Texture2D>("modes");
            m_title = Content.Load<Texture2D>("title");
            m_background = Content.Load<Texture2D>("bg1");
            m_bg2 = Content.Load<Texture2D>("bg2");
            m_layer = Content.Load<Texture2D>("bg11");
            m_cloud = Content.Load<Texture2D>("cloud");
            m_cloud1 = Content.Load<Texture2D>("cloud1");
            m_instHeader = Content.Load<Texture2D>("instructions");
            m_abtHeader = Content.Load<Texture2D>("abtHeader");
            // Both clouds start past the right edge of the design width (1024 and 1280), so they
            // drift in from off-screen.
            m_cloudRect = new Rectangle((int)(1024 * m_scalingFactX),
                (int)(30 * m_scalingFactY + Gap), (int)(m_cloud.Width * m_scalingFactX),
                (int)(m_cloud.Height * m_scalingFactY));
            m_cloudRect1 = new Rectangle((int)(1280 * m_scalingFactX),
                (int)(80 * m_scalingFactY + Gap), (int)(m_cloud1.Width * m_scalingFactX),
                (int)(m_cloud1.Height * m_scalingFactY));
            m_playRect = new Rectangle((int)(400 * m_scalingFactX), (int)(400 * m_scalingFactY + Gap),
                (int)(m_playText.Width * m_scalingFactX), (int)(m_playText.Height * m_scalingFactY));
            m_aboutRect = new Rectangle((int)(948 * m_scalingFactX), (int)(5 * m_scalingFactY + Gap),
                (int)(m_ins.Width * m_scalingFactX), (int)(m_ins.Height * m_scalingFactY));
            m_soundRect = new Rectangle((int)(5 * m_scalingFactX), (int)(5 * m_scalingFactY + Gap),
                (int)(m_soundOn.Width * m_scalingFactX), (int)(m_soundOn.Height * m_scalingFactY));
            // The help and settings rectangles start at the same spot as the sound rectangle; the
            // help and sound buttons sit under settings until Draw slides them down.
            m_helpRect = new Rectangle((int)(5 * m_scalingFactX), (int)(5 * m_scalingFactY + Gap),
                (int)(m_help1.Width * m_scalingFactX), (int)(m_help1.Height * m_scalingFactY));
            m_settingRect = new Rectangle((int)(5 * m_scalingFactX), (int)(5 * m_scalingFactY + Gap),
                (int)(m_setting1.Width * m_scalingFactX), (int)(m_setting1.Height * m_scalingFactY));
            m_easyRect = new Rectangle((int)(320 * m_scalingFactX), (int)(250 * m_scalingFactY + Gap),
                (int)(m_easy1.Width * m_scalingFactX), (int)(m_easy1.Height * m_scalingFactY));
            m_mediumRect = new Rectangle((int)(462 * m_scalingFactX), (int)(250 * m_scalingFactY + Gap),
                (int)(m_medium1.Width * m_scalingFactX), (int)(m_medium1.Height * m_scalingFactY));
            m_hardRect = new Rectangle((int)(604 * m_scalingFactX), (int)(250 * m_scalingFactY + Gap),
                (int)(m_hard1.Width * m_scalingFactX), (int)(m_hard1.Height * m_scalingFactY));
            m_frameRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap),
                (int)(m_frame.Width * m_scalingFactX), (int)(m_frame.Height * m_scalingFactY));
            m_helpTextRect = new Rectangle((int)(215 * m_scalingFactX), (int)(123 * m_scalingFactY + Gap),
                (int)(m_helpText.Width * m_scalingFactX), (int)(m_helpText.Height * m_scalingFactY));
            m_abtTextRect = new Rectangle((int)(240 * m_scalingFactX), (int)(100 * m_scalingFactY + Gap),
                (int)(m_aboutText.Width * m_scalingFactX), (int)(m_aboutText.Height * m_scalingFactY));
            m_okRect = new Rectangle((int)(425 * m_scalingFactX), (int)(450 * m_scalingFactY + Gap),
                (int)(m_ok1.Width * m_scalingFactX), (int)(m_ok1.Height * m_scalingFactY));
        }

        /// <summary>
        /// A gesture sample is handled in two stages: drag tracking applies only while an about or
        /// instructions overlay is open, and taps are hit-tested against the button rectangles as
        /// Draw last placed them.
        /// </summary>
        public override void Update(GestureSample gesture)
        {
            m_gest = gesture;
            if ((m_instrDraw || m_abtDraw))
            {
                // Only drags inside the band from 150 to 400 design units of height are tracked,
                // so a drag that starts outside it never sets a start point.
                if (gesture.Position.Y >= 150 * m_scalingFactY &&
                    gesture.Position.Y <= 400 * m_scalingFactY &&
                    (gesture.GestureType == GestureType.VerticalDrag))
                {
                    if (!m_backInstMoveStart)
                    {
                        m_initialY = gesture.Position.Y;
                        m_backInstMoveStart = true;
                    }
                    m_dragY = gesture.Position.Y;
                }
                if (gesture.GestureType == GestureType.DragComplete)
                {
                    // The offset is the last drag Y minus the first. For example, a drag from 200
                    // to 300 gives +100, which sets m_yDec, and Draw then moves the about text up;
                    // a drag that never entered the band yields 0 and no scroll.
                    int offset = m_backInstMoveStart ? (int)(-m_initialY + m_dragY) : 0;
                    if (offset > 0)
                    {
                        m_yDec = true;
                    }
                    else if (offset < 0)
                    {
                        m_yInc = true;
                    }
                    // Clearing the start flag and both counters readies the next drag to record a
                    // new start and to allow one more scroll step.
                    m_backInstMoveStart = false;
                    m_yIncCnt = 0;
                    m_yDecCnt = 0;
                }
            }
            if (gesture.GestureType == GestureType.Tap)
            {
                // The touch is treated as a 10x10 box whose top-left corner is at the tap point,
                // so a button is hit whenever this box overlaps it.
                var touchLocation = new Rectangle((int)gesture.Position.X,
                    (int)gesture.Position.Y, 10, 10);
                // The check on m_setting ignores repeat taps while the settings image is still
                // pressed.
                if ((touchLocation.Intersects(m_settingRect) && !m_setting))
                {
                    TapSound();
                    if (!m_enableOptions)
                    {
                        m_tappedButton = "Settings";
                        m_setting = true;
                    }
                    else
                    {
                        // While the column is open, a settings tap closes it at once, with no
                        // release delay, and m_tappedButton stays as it was; Draw then slides the
                        // buttons back up and finally hides them.
                        m_enableOptions = false;
                    }
                }
                // The sound and help buttons respond only while the column is visible, even during
                // its slide.
                if (m_setEnable)
                {
                    // Both branches test the same rectangle against opposite states, so a single
                    // tap flips the sound setting once and passes the new value with the event.
                    if ((touchLocation.Intersects(m_soundRect) && m_activateSoundOn))
                    {
                        TapSound();
                        m_activateSoundOn = false;
                        RaiseNotifySoundOnOffEvent(m_activateSoundOn);
                    }
                    else if ((touchLocation.Intersects(m_soundRect) && !m_activateSoundOn))
                    {
                        TapSound();
                        m_activateSoundOn = true;
                        RaiseNotifySoundOnOffEvent(m_activateSoundOn);
                    }
                    // Help is refused while the about overlay is shown. It sets m_rePlayTap, so
                    // Play and the difficulty actions stay blocked until Home or Ok is used.
                    if ((touchLocation.Intersects(m_helpRect) && !m_abtDraw))
                    {
                        TapSound();
                        m_tappedButton = "Help";
                        m_help = true;
                        m_playoptions = false;
                        m_rePlayTap = true;
                    }
                }
                // Home, exit and ok are tested on every tap, using whatever rectangles Draw
                // assigned in the last frame.
                if (touchLocation.Intersects(m_homeRect))
                {
                    TapSound();
                    m_tappedButton = "Home";
                    m_homeTap = true;
                }
                if (touchLocation.Intersects(m_exitRect))
                {
                    TapSound();
                    m_exit = true;
                    m_tappedButton = "Exit";
                }
                if (touchLocation.Intersects(m_okRect))
                {
                    TapSound();
                    m_okTap = true;
                    m_tappedButton = "Ok";
                }
                // About is refused while the instructions overlay is open; like Help, it hides the
                // difficulty panel and sets m_rePlayTap.
                if ((touchLocation.Intersects(m_aboutRect) && !m_instrDraw))
                {
                    TapSound();
                    m_abt = true;
                    m_tappedButton = "About";
                    m_playoptions = false;
                    m_rePlayTap = true;
                }
                // Only one of the two button sets is tested per tap: the play button while the
                // difficulty panel is hidden, the three difficulties while it is shown.
                if (!m_playoptions)
                {
                    if (touchLocation.Intersects(m_playRect) && !m_rePlayTap)
                    {
                        TapSound();
                        m_tappedButton = "Play";
                        TapSound();
                        m_rePlayTap = false;
                        m_playClick = true;
                    }
                }
                else
                {
                    // Difficulty taps are ignored while an overlay covers the panel.
                    if (!m_instrDraw && !m_abtDraw)
                    {
                        if ((touchLocation.Intersects(m_easyRect)))
                        {
                            m_tappedButton = "Easy";
                            TapSound();
                            m_easy = true;
                        }
                        if (touchLocation.Intersects(m_mediumRect))
                        {
                            m_tappedButton = "Medium";
                            TapSound();
                            m_medium = true;
                        }
                        if (touchLocation.Intersects(m_hardRect))
                        {
                            m_tappedButton = "Hard";
                            TapSound();
                            m_hard = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Besides drawing, this advances the animations and reassigns the home and exit rectangles
        /// for the current view, which Update then hit-tests. It ends every frame with
        /// HandleFreezCnt, which is where taps turn into actions.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(m_background, new Rectangle(0, Gap,
                spriteBatch.GraphicsDevice.Viewport.Width, (int)(552 * m_scalingFactY)),
                Color.White);
            spriteBatch.Draw(m_cloud, m_cloudRect, Color.White);
            spriteBatch.Draw(m_cloud1, m_cloudRect1, Color.White);
            spriteBatch.Draw(m_bg2, new Rectangle(0, (int)(2 * m_scalingFactY) + Gap,
                spriteBatch.GraphicsDevice.Viewport.Width, (int)(552 * m_scalingFactY)), Color.White);
            // Max keeps the clouds moving at least one pixel per frame: at a scale of 0.78,
            // (int)(1 * 0.78) would be 0.
            m_cloudRect.X -= System.Math.Max(1, (int)(1 * m_scalingFactX));
            // The first cloud wraps back to 1080 design units once its right edge has passed -100;
            // the second wraps back to 1280 once its left edge reaches -500.
            if (m_cloudRect.X + m_cloudRect.Width <= (-100 * m_scalingFactX))
            {
                m_cloudRect.X = (int)(1080 * m_scalingFactX);
            }
            m_cloudRect1.X -= System.Math.Max(1, (int)(1 * m_scalingFactX));
            if (m_cloudRect1.X <= (-500 * m_scalingFactX))
            {
                m_cloudRect1.X = (int)(1280 * m_scalingFactX);
            }
            if (!m_gameOver)
            {
                spriteBatch.Draw(m_title,
                new Rectangle(0, Gap, spriteBatch.GraphicsDevice.Viewport.Width,
                    (int)(552 * m_scalingFactY)), Color.White);
                // Each frame moves the buttons by 5 design units, truncated to whole pixels (at a
                // scale of 0.87 that is 4). Sound and help move down together until sound passes
                // 80; then help alone continues to about 160, leaving the two buttons stacked
                // under settings.
                if (m_enableOptions)
                {
                    if (m_soundRect.Y <= (int)(80 * m_scalingFactY) + Gap)
                    {
                        m_soundRect.Y += (int)(5 * m_scalingFactY);
                        m_helpRect.Y += (int)(5 * m_scalingFactY);
                    }
                    else if (m_helpRect.Y <= (int)(160 * m_scalingFactY) + Gap)
                    {
                        m_helpRect.Y += (int)(5 * m_scalingFactY);
                    }
                }
                else
                {
                    // Closing reverses the slide. When both buttons are back at the top,
                    // m_setEnable is cleared, which hides them and stops Update from testing their
                    // taps.
                    if (m_soundRect.Y >= (int)(5 * m_scalingFactY) + Gap)
                    {
                        m_soundRect.Y -= (int)(5 * m_scalingFactY);
                        m_helpRect.Y -= (int)(5 * m_scalingFactY);
                    }
                    else if (m_helpRect.Y >= (int)(5 * m_scalingFactY) + Gap)
                    {
                        m_helpRect.Y -= (int)(5 * m_scalingFactY);
                    }
                    else
                    {
                        m_setEnable = false;
                    }
                }
                // In the difficulty panel, home and exit sit at X 750; the overlays below move
                // them to 780.
                if (m_playoptions)
                {
                    m_homeRect = new Rectangle((int)(750 * m_scalingFactX),
                        (int)(180 * m_scalingFactY + Gap), (int)(m_home.Width * m_scalingFactX),
                        (int)(m_home.Height * m_scalingFactY));
                    m_exitRect = new Rectangle((int)(750 * m_scalingFactX),
                        (int)(330 * m_scalingFactY + Gap), (int)(m_exit1.Width * m_scalingFactX),
                        (int)(m_exit1.Height * m_scalingFactY));
                    spriteBatch.Draw(m_frame, m_frameRect, Color.White);
                    spriteBatch.Draw(m_selectMode, new Rectangle((int)(430 * m_scalingFactX),
                        (int)(50 * m_scalingFactY + Gap), (int)(m_selectMode.Width * m_scalingFactX),
                        (int)(m_selectMode.Height * m_scalingFactY)), Color.White);
                    spriteBatch.Draw(m_easy ? m_easy2 : m_easy1, m_easyRect, Color.White);
                    spriteBatch.Draw(m_hard ? m_hard2 : m_hard1, m_hardRect, Color.White);
                    spriteBatch.Draw(m_medium ? m_medium2 : m_medium1, m_mediumRect, Color.White);
                    spriteBatch.Draw(m_homeTap ? m_home1 : m_home, m_homeRect, Color.White);
                    spriteBatch.Draw(m_exit ? m_exit1 : m_exit2, m_exitRect, Color.White);
                }
                else
                {
                    // Emptying the exit rectangle means a tap cannot trigger Exit while the play
                    // button is shown.
                    m_exitRect = Rectangle.Empty;
                    spriteBatch.Draw(m_playClick ? m_playText1 : m_playText, m_playRect, Color.White);
                }
                if (m_abtDraw)
                {
                    // The about overlay forces the difficulty panel off on every frame, so it does
                    // not reappear under the overlay.
                    m_playoptions = false;
                    m_homeRect = new Rectangle((int)(780 * m_scalingFactX),
                        (int)(180 * m_scalingFactY + Gap), (int)(m_home.Width * m_scalingFactX),
                        (int)(m_home.Height * m_scalingFactY));
                    m_exitRect = new Rectangle((int)(780 * m_scalingFactX),
                        (int)(330 * m_scalingFactY + Gap), (int)(m_exit1.Width * m_scalingFactX),
                        (int)(m_exit1.Height * m_scalingFactY));
                    spriteBatch.Draw(m_layer, new Rectangle((int)(0 * m_scalingFactX), Gap,
                        (int)(m_layer.Width * m_scalingFactX), (int)(m_layer.Height * m_scalingFactY)),
                        Color.White);
                    spriteBatch.Draw(m_aboutText, m_abtTextRect, Color.White);
                    spriteBatch.Draw(m_helpText1, new Rectangle((int)(0 * m_scalingFactX), Gap,
                        (int)(m_helpText1.Width * m_scalingFactX), (int)(m_helpText1.Height * m_scalingFactY)),
                        Color.White);
                    spriteBatch.Draw(m_abtHeader, new Rectangle((int)(420 * m_scalingFactX),
                        (int)(50 * m_scalingFactY + Gap), (int)(m_abtHeader.Width * m_scalingFactX),
                        (int)(m_abtHeader.Height * m_scalingFactY)), Color.White);
                    spriteBatch.Draw(m_okTap ? m_ok1 : m_ok, m_okRect, Color.White);
                    // One drag scrolls the about text by 100 design units at most: up only while
                    // its bottom is still at or below 550, down only while its top is at or above
                    // 80. The flag is cleared on the frame after the step, or at once if the limit
                    // is already reached.
                    if (m_yDec)
                    {
                        if ((m_abtTextRect.Y + m_abtTextRect.Height >=
                            (int)(550 * m_scalingFactY + Gap)) && m_yDecCnt == 0)
                        {
                            m_abtTextRect.Y -= (int)(100 * m_scalingFactY);
                            m_yDecCnt++;
                        }
                        else
                        {
                            m_yDec = false;
                        }
                    }
                    else if (m_yInc)
                    {
                        if ((m_abtTextRect.Y <= (int)(80 * m_scalingFactY + Gap)) &&
                            m_yIncCnt == 0)
                        {
                            m_abtTextRect.Y += (int)(100 * m_scalingFactY);
                            m_yIncCnt++;
                        }
                        else
                        {
                            m_yInc = false;
                        }
                    }
                }
                // The instructions overlay is drawn the same way as about, but its text rectangle
                // is never scrolled here.
                if (m_instrDraw)
                {
                    m_homeRect = new Rectangle((int)(780 * m_scalingFactX),
                        (int)(180 * m_scalingFactY + Gap), (int)(m_home.Width * m_scalingFactX),
                        (int)(m_home.Height * m_scalingFactY));
                    m_exitRect = new Rectangle((int)(780 * m_scalingFactX),
                        (int)(330 * m_scalingFactY + Gap), (int)(m_exit1.Width * m_scalingFactX),
                        (int)(m_exit1.Height * m_scalingFactY));
                    m_playoptions = false;
                    spriteBatch.Draw(m_helpText, m_helpTextRect, Color.White);
                    spriteBatch.Draw(m_helpText1, new Rectangle((int)(0 * m_scalingFactX), Gap,
                        (int)(m_helpText1.Width * m_scalingFactX), (int)(m_helpText1.Height * m_scalingFactY)),
                        Color.White);
                    spriteBatch.Draw(m_instHeader, new Rectangle((int)(420 * m_scalingFactX),
                        (int)(50 * m_scalingFactY + Gap), (int)(m_instHeader.Width * m_scalingFactX),
                        (int)(m_instHeader.Height * m_scalingFactY)), Color.White);
                    spriteBatch.Draw(m_okTap ? m_ok1 : m_ok, m_okRect, Color.White);
                }
                // The help and sound buttons are drawn only while m_setEnable is set, so they
                // appear once the Settings action has run and vanish when the closing slide ends.
                if (m_setEnable)
                {
                    spriteBatch.Draw(m_help ? m_help1 : m_help2, m_helpRect, Color.White);
                    if (!m_activateSoundOn)
                    {
                        spriteBatch.Draw(m_soundOff, m_soundRect, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(m_soundOn, m_soundRect, Color.White);
                    }
                }
                // The about and settings buttons are drawn last, so they stay on top of the
                // sliding column and the overlays.
                spriteBatch.Draw(m_abt ? m_ins : m_ins1, m_aboutRect, Color.White);
                spriteBatch.Draw(m_setting ? m_setting1 : m_setting2, m_settingRect,
                    Color.White);
                HandleFreezCnt();
            }
            else //GameOver is true
            {
                // The game-over view replaces the whole menu with three images; Home and Exit
                // still resolve through HandleFreezCnt and TouchRelease as on the menu.
                spriteBatch.Draw(m_gameOverText, new Rectangle((int)(280 * m_scalingFactX),
                        (int)(50 * m_scalingFactY + Gap), (int)(m_gameOverText.Width * m_scalingFactX),
                        (int)(m_gameOverText.Height * m_scalingFactY)), Color.White);
                m_homeRect = new Rectangle((int)(750 * m_scalingFactX),
                        (int)(170 * m_scalingFactY + Gap), (int)(m_home.Width * m_scalingFactX),
                        (int)(m_home.Height * m_scalingFactY));
                m_exitRect = new Rectangle((int)(750 * m_scalingFactX),
                    (int)(300 * m_scalingFactY + Gap), (int)(m_exit1.Width * m_scalingFactX),
                    (int)(m_exit1.Height * m_scalingFactY));
                spriteBatch.Draw(m_homeTap ? m_home1 : m_home, m_homeRect, Color.White);
                spriteBatch.Draw(m_exit ? m_exit1 : m_exit2, m_exitRect, Color.White);
                HandleFreezCnt();
            }
        }

        /// <summary>
        /// The tick sound plays only when EnableSounds is true; it does not check the
        /// m_activateSoundOn toggle.
        /// </summary>
        private void TapSound()
        {
            if (EnableSounds)
            {
                MediaPlayer.Play(m_tick);
            }
        }

        /// <summary>
        /// Only the first set flag, in this fixed order, is counted each frame, and each flag stays
        /// set until IsTouched returns false. TouchRelease runs only once no pressed flag remains,
        /// so the button's action waits for every pressed image to clear.
        /// </summary>
        private void HandleFreezCnt()
        {
            if (m_setting) { m_setting = IsTouched(); return; }
            else if (m_exit) { m_exit = IsTouched(); return; }
            else if (m_homeTap) { m_homeTap = IsTouched(); return; }
            else if (m_help) { m_help = IsTouched(); return; }
            else if (m_playClick) { m_playClick = IsTouched(); return; }
            else if (m_abt) { m_abt = IsTouched(); return; }
            else if (m_hard) { m_hard = IsTouched(); return; }
            else if (m_easy) { m_easy = IsTouched(); return; }
            else if (m_medium) { m_medium = IsTouched(); return; }
            else if (m_okTap) { m_okTap = IsTouched(); return; }
            else TouchRelease();
        }

        /// <summary>
        /// The shared counter rises once per call. On the sixth call it goes past 5, is reset and
        /// then set to 1, and false is returned; that leftover 1 is what lets TouchRelease start
        /// its own count.
        /// </summary>
        private bool IsTouched()
        {
            bool isTouched = true;
            m_touchFreezCnt++;
            if (m_touchFreezCnt > 5)
            {
                m_touchFreezCnt = 0;
                isTouched = false;
                m_touchFreezCnt++;
            }
            return isTouched;
        }

        /// <summary>
        /// This starts counting from where IsTouched left off (1), so the action fires on the fifth
        /// frame after release, when the count reaches 6. Each listed case resets the counter to 0,
        /// so one tap produces one action.
        /// </summary>
        private void TouchRelease()
        {
            if (m_touchFreezCnt > 0)
            {
                m_touchFreezCnt++;
                if (m_touchFreezCnt > 5)
                {
                    switch (m_tappedButton)
                    {
                        // Home and Ok both reset the screen to the plain title menu: they close
                        // the overlays, hide the difficulty panel, leave game-over mode and
                        // unblock Play.
                        case "Home":
                            m_abtDraw = false;
                            m_instrDraw = false;
                            m_playoptions = false;
                            m_gameOver = false;
                            m_touchFreezCnt = 0;
                            m_rePlayTap = false;
                            break;
                        // Instructions open with m_playoptions set, but while m_instrDraw is true,
                        // Draw clears that flag on every frame.
                        case "Help":
                            m_instrDraw = true;
                            m_playoptions = true;
                            m_abtDraw = false;
                            m_touchFreezCnt = 0;
                            break;
                        case "About":
                            m_abtDraw = true;
                            m_touchFreezCnt = 0;
                            break;
                        case "Exit":
                            RaiseExitEvent();
                            m_touchFreezCnt = 0;
                            break;
                        // A difficulty raises the end-level event with a different code for each
                        // choice, but only when Help or About have not blocked it since the last
                        // Home or Ok.
                        case "Easy":
                            if (!m_rePlayTap)
                            {
                                RaiseEndLevelEvent(33, false);
                            }
                            m_touchFreezCnt = 0;
                            break;
                        case "Hard":
                            if (!m_rePlayTap)
                            {
                                RaiseEndLevelEvent(44, false);
                            }
                            m_touchFreezCnt = 0;
                            break;
                        case "Medium":
                            if (!m_rePlayTap)
                            {
                                RaiseEndLevelEvent(55, false);
                            }
                            m_touchFreezCnt = 0;
                            break;
                        // Play changes the view only here, after the release delay; Update only
                        // recorded the tap.
                        case "Play":
                            m_playoptions = true;
                            m_touchFreezCnt = 0;
                            break;
                        // Settings opens by making the column visible and starting the downward
                        // slide that Draw animates.
                        case "Settings":
                            m_setEnable = true;
                            m_enableOptions = true;
                            m_touchFreezCnt = 0;
                            break;
                        case "Ok":
                            m_abtDraw = false;
                            m_instrDraw = false;
                            m_playoptions = false;
                            m_gameOver = false;
                            m_touchFreezCnt = 0;
                            m_rePlayTap = false;
                            break;
                    }
                }
            }
        }
    }
}
