/*
 * Runs one level of a bow-and-arrow game. The player drags in the lower-left corner to aim,
 * releases to shoot, and tries to hit fruits carried upward by balloons, while a bonus life pickup
 * appears on a timer. Initialize loads every texture, sound and font and lays out every position
 * from a 1024x552 reference layout, scaled to the screen and shifted down by Gap. Update only
 * turns gestures into flags such as the aim angle, the release and which button was tapped. Draw
 * runs the whole frame: it tests hits, draws the scene, then calls HandleFreezCnt, SplLives and
 * EvaluateChange to delay button actions, recycle objects, spend arrows and show the pause,
 * success or fail overlays. Leaving the level is reported through EndLevelEvent and ExitEvent.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Android.Util;
using Android.OS;

#endregion

namespace BalloonAndApple
{
    /// <summary>
    /// Base level whose main methods are virtual and whose state is mostly protected, so derived
    /// levels can override behaviour. This class reads m_lives, m_hit1, m_hitCnt and m_scoreLevel
    /// but never assigns them.
    /// </summary>
    class Level : ILevel
    {
        /// <summary>
        /// Raised through RaiseEndLevelEvent with a numeric code and a success flag when Home,
        /// Retry, Success, Menu or the mode-complete next button ends the level.
        /// </summary>
        public event EndLevel EndLevelEvent;
        /// <summary>
        /// Raised only through RaiseNotifySoundOnOffEvent, which is protected for derived levels.
        /// </summary>
        public event SoundOnOff NotifySoundOnOffEvent;
        /// <summary>
        /// Raised from TouchRelease when the Exit button's delayed action fires.
        /// </summary>
        public event Exit ExitEvent;
        //properties. 
        public List<Fruit> Fruits { get; set; }
        /// <summary>
        /// Each balloon pairs with the fruit that shares its ObjectId. Pairs are drawn and
        /// hit-tested only once their id is at most m_objId.
        /// </summary>
        public List<Balloon> Balloons { get; set; }
        public SpriteBatch SpriteBatch { get; set; }
        public ContentManager Content { get; set; }
        /// <summary>
        /// Raised by 50 in ArrowIncDecide for every fruit hit other than the bonus life.
        /// </summary>
        public int Score { get; set; }
        /// <summary>
        /// Gates every sound this class plays: taps, release, fruit hit, balloon pop and life
        /// pickup.
        /// </summary>
        public bool EnableSounds { get; set; }
        /// <summary>
        /// Raised to Score when Retry is tapped and Score is at least the current best.
        /// </summary>
        public int BestScore { get; set; }
        /// <summary>
        /// Vertical pixel offset added to every Y coordinate. Initialize reads it while laying out
        /// positions, so it must be set before Initialize runs.
        /// </summary>
        public int Gap { get; set; }
        public AndroidGameActivity Activity { get; set; }
        //For background
        protected Texture2D m_apples, m_background;
        protected SpriteFont m_font;
        /// <summary>
        /// Must be set before Draw. Once play has started, Draw's first step subtracts its
        /// ElapsedGameTime from the life timer.
        /// </summary>
        public GameTime gameTime { get; set; }
        public GraphicsDeviceManager Graphics { get; set; }
        /// <summary>
        /// Assigned from outside this class. While it is true and no mode-complete screen is up,
        /// EvaluateChange draws the success overlay and Update ignores aiming.
        /// </summary>
        public bool LevelSuccess { get; set; }
        protected int m_challengeTargets;  
        protected TimeSpan m_timeRemaing;
        /// <summary>
        /// Read only in EvaluateHit: when true, collecting the bonus life also increments
        /// m_livesCnt.
        /// </summary>
        protected bool m_lives;
        /// <summary>
        /// m_numOfArrows is the number of remaining arrows and stays between 0 and 5. It decides
        /// how many LifeTimes icons are drawn, and reaching 0 fails the level.
        /// </summary>
        protected int m_numOfArrows, m_hitObjId, m_freezeCnt;
        /// <summary>
        /// Screen width and height divided by the 1024x552 reference size; every reference
        /// coordinate is multiplied by these.
        /// </summary>
        protected float m_scalingFactX, m_scalingFactY;
        /// <summary>
        /// Name of the last fruit hit. The value "Life" keeps that hit from awarding score and an
        /// arrow.
        /// </summary>
        protected string ObjectName;
        /// <summary>
        /// True once the current arrow has hit a fruit. A balloon pop clears it, and so does the
        /// arrow leaving the screen. It decides whether that shot costs an arrow.
        /// </summary>
        protected bool m_balloonHit;
        /// <summary>
        /// Static, so its value is shared by every Level instance. While true, aiming, pausing and
        /// the automatic start in Draw are blocked and the instruction page is drawn.
        /// </summary>
        protected static bool m_instructionShow;
        protected Texture2D m_menu,
                            m_levelsInstructionPage;
        protected string m_scoreAftrHit;
        protected Rectangle m_levelsInstructionPageRect;
        /// <summary>
        /// m_fail shows the fail overlay and blocks aiming and pausing. m_hit1 and m_scoreLevel are
        /// only read in this class.
        /// </summary>
        protected bool m_fail, m_hit1, m_scoreLevel;
        public Level()
        {
        }
        /// <summary>
        /// Must run before Update or Draw. scalingX and scalingY are the screen width and height in
        /// pixels, not factors, and are stored as m_width and m_height. Gap must already be set,
        /// because every position is computed here. Example: an 800x480 screen gives factors
        /// 0.78125 and about 0.87, and picks spriteFont1.
        /// </summary>
        public virtual void Initialize(ContentManager content, float scalingX, float scalingY, int levelNum)
        {
            Content = content;
            m_width =  (int)scalingX;
            m_height =   (int)scalingY;

            // Example: a 1280x720 screen gives 1.25 and about 1.304, so the reference point
            // 158,395 maps to 197,515 plus Gap.
            m_scalingFactX = m_width / 1024.0f;
            m_scalingFactY = m_height / 552.0f;

            m_levelNumber = levelNum;
            m_numOfArrows = 5;
            rand = new Random();
            // Picks the font by width: below 800 uses big, up to 1026 uses spriteFont1, and wider
            // screens use sfont. Both 800 and 1024 land on spriteFont1.
            if (m_width >= 0 && m_width < 800)
            {
                m_newFontsize = "big";
            }
            else if (m_width <= 1026)
            {
                m_newFontsize = "spriteFont1";
            }
            else
            {
                m_newFontsize = "sfont";
            }
            m_font = Content.Load<SpriteFont>("Others/" + m_newFontsize);
            Fruits = new List<Fruit>();
            // Five arrow icons along the top bar, with ObjectId 1 to 5. Draw shows only those
            // whose id is at most m_numOfArrows, so the icons display the remaining arrow count.
            LifeTimes = new List<LifeTime>
            {
                new LifeTime(
                new ObjectParams{
                    PositionX = (int)(19* m_scalingFactX),
                    PositionY = (int)(17* m_scalingFactY) + Gap,
                    Image = new []{"Buttons/life"},
                    IsObjectActive = true,
                    ObjectId = 1,
                    BackUp = Content}),
                new LifeTime(
                new ObjectParams{PositionX = (int)(59* m_scalingFactX),
                    PositionY = (int)(17* m_scalingFactY) + Gap,
                    Image = new []{"Buttons/life"},
                    IsObjectActive = true, 
                    ObjectId = 2,
                    BackUp = Content}),
                new LifeTime
                (new ObjectParams{PositionX = (int)(99* m_scalingFactX),
                    PositionY = (int)(17* m_scalingFactY) + Gap,
                    Image = new []{"Buttons/life"},
                    IsObjectActive = true, 
                    ObjectId = 3,
                    BackUp = Content}),
                new LifeTime
                (new ObjectParams{PositionX = (int)(137* m_scalingFactX),
                    PositionY = (int)(17* m_scalingFactY) + Gap,
                    Image = new []{"Buttons/life"},
                    IsObjectActive = true, 
                    ObjectId = 4,
                    BackUp = Content}),
                new LifeTime
                (new ObjectParams{PositionX = (int)(179* m_scalingFactX),
                    PositionY = (int)(17* m_scalingFactY) + Gap,
                    Image = new []{"Buttons/life"},
                    IsObjectActive = true, 
                    ObjectId = 5,
                    BackUp = Content})
            };
            Balloons = new List<Balloon>();
            m_ballText1 = new List<Texture2D>();
            m_ballText2 = new List<Texture2D>();
            m_ballText3 = new List<Texture2D>();
            m_ballText4 = new List<Texture2D>();
            m_ballText5 = new List<Texture2D>();
            m_ballText6 = new List<Texture2D>();
            m_livesText = new List<Texture2D>();
            m_scoreDict = new Dictionary<char, Texture2D>();

            foreach (var item in LifeTimes)
            {
                item.Initialize(Content, scalingX, scalingY);
            }
            //create object for bow and arrow
            m_bow = new Bow(new ObjectParams {Sprite = sprite,PositionX = (int)(158 * m_scalingFactX),
                PositionY = (int)(395 * m_scalingFactY) + Gap,
                Image = new []{"HeadIdle"},
                IsRight = true,
                ObjectName = "Bow",
                IsObjectActive = true,
                ObjectId = 1,
                BackUp = content});
            // The arrow starts inactive at the same reference point as the bow.
            m_arrow = new Arrow(new ObjectParams{Sprite = sprite, 
                PositionX = (int)(158 * m_scalingFactX),
                PositionY = (int)(395 * m_scalingFactY) + Gap,
                Image = new []{"arrow"},
                IsRight = true,
                ObjectName = "Arrow",
                IsObjectActive = false,
                ObjectId = 20,
                BackUp = content});
            // Bow and arrow are linked to each other and given Gap before either Initialize call.
            m_bow.ReferenceObject = m_arrow;
            m_arrow.ReferenceObject = m_bow;
            m_bow.Gap = Gap;
            m_arrow.Gap = Gap;
            m_bow.Initialize(Content, scalingX, scalingY);
            m_arrow.Initialize(Content, scalingX, scalingY);
            m_arrow.Veclocity = 200;
            // Nine fruit X slots in reference pixels, cycled in order by RePositioning, and five
            // bonus-life X slots, picked at random by RepositionLife.
            m_fruitPosX = new int[] { 350, 500, 650, 800, 950, 450, 600, 750, 900 };
            m_livePosX = new int[] { 490, 590, 790, 890, 680 };
            //For Background
            m_background = Content.Load<Texture2D>("bg1");
            m_bg2 = Content.Load<Texture2D>("bg2");
            m_cloud = Content.Load<Texture2D>("cloud");
            m_cloud1 = Content.Load<Texture2D>("cloud1");
            // Both clouds start beyond the right edge of the reference width, at 1024 and 1280,
            // and scroll left in Draw.
            m_cloudRect = new Rectangle((int)(1024 * m_scalingFactX), (int)(30 * m_scalingFactY) + Gap, (int)(m_cloud.Width * m_scalingFactX), (int)(m_cloud.Height * m_scalingFactY));
            m_cloudRect1= new Rectangle((int)(1280 * m_scalingFactX), (int)(80 * m_scalingFactY) + Gap, (int)(m_cloud1.Width * m_scalingFactX), (int)(m_cloud1.Height * m_scalingFactY));
            m_fan = Content.Load<Texture2D>("fan");
            m_stand = Content.Load<Texture2D>("stand");
            m_base = Content.Load<Texture2D>("base");
            // The stand is drawn at half its texture size.
            m_standRect= new Rectangle((int)(870 * m_scalingFactX), (int)(375 * m_scalingFactY) + Gap, (int)((m_stand.Width/2) * m_scalingFactX), (int)((m_stand.Height /2 )* m_scalingFactY));
            m_fanRect= new Rectangle((int)(884 * m_scalingFactX), (int)(378 * m_scalingFactY) + Gap, (int)(m_fan.Width * m_scalingFactX), (int)(m_fan.Height * m_scalingFactY));
            m_brokenApple = Content.Load<Texture2D>("Others/app");
            m_livesText.Add(Content.Load<Texture2D>("Buttons/Lives1"));
            m_livesText.Add(Content.Load<Texture2D>("Buttons/Lives2"));
            // Two-frame image set for the bonus life, passed to m_life below.
            m_livesArr = m_livesText.ToArray();
            //For balloons
            m_ballText1.Add(Content.Load<Texture2D>("Fruits/b1"));
            m_ballText1.Add(Content.Load<Texture2D>("Fruits/b11"));
            // Each m_ballArr holds the two frames of one balloon image set. In this class only
            // m_ballArr6 is used, for the bonus balloon.
            m_ballArr1 = m_ballText1.ToArray();
            m_ballText2.Add(Content.Load<Texture2D>("Fruits/b2"));
            m_ballText2.Add(Content.Load<Texture2D>("Fruits/b22"));
            m_ballArr2 = m_ballText2.ToArray();
            m_ballText3.Add(Content.Load<Texture2D>("Fruits/b3"));
            m_ballText3.Add(Content.Load<Texture2D>("Fruits/b33"));
            m_ballArr3 = m_ballText3.ToArray();
            m_ballText4.Add(Content.Load<Texture2D>("Fruits/b4"));
            m_ballText4.Add(Content.Load<Texture2D>("Fruits/b44"));
            m_ballArr4 = m_ballText4.ToArray();
            m_ballText5.Add(Content.Load<Texture2D>("Fruits/b5"));
            m_ballText5.Add(Content.Load<Texture2D>("Fruits/b55"));
            m_ballArr5 = m_ballText5.ToArray();
            m_ballText6.Add(Content.Load<Texture2D>("Fruits/b6"));
            m_ballText6.Add(Content.Load<Texture2D>("Fruits/b66"));
            m_ballArr6 = m_ballText6.ToArray();
            m_score1 = Content.Load<Texture2D>("Buttons/s1");
            m_score50 = Content.Load<Texture2D>("Buttons/s50");
            m_balloonBreakText = Content.Load<Texture2D>("Fruits/balloonBreak");
            //For game buttons
            m_lifeBar = Content.Load<Texture2D>("Buttons/lifeBar");
            m_frame = Content.Load<Texture2D>("levelFrame");
            m_frame1 = Content.Load<Texture2D>("modesu1");
            m_frame2 = Content.Load<Texture2D>("modesu2");
            m_pause = Content.Load<Texture2D>("Buttons/play1");
            m_pauseStop = Content.Load<Texture2D>("Buttons/pause1");
            m_menu = Content.Load<Texture2D>("Buttons/menu");
            m_home = Content.Load<Texture2D>("Buttons/home");
            m_home1 = Content.Load<Texture2D>("Buttons/home1");
            m_instr1 = Content.Load<Texture2D>("Others/Ins1");
            m_menu1 = Content.Load<Texture2D>("Buttons/menu1");
            m_retry = Content.Load<Texture2D>("Buttons/retry1");
            m_retry1 = Content.Load<Texture2D>("Buttons/retry2"); 
            m_levelPause= Content.Load<Texture2D>("pause");
            m_levelSucc = Content.Load<Texture2D>("succ");
            m_levelFail = Content.Load<Texture2D>("fail");
            m_levelRetry= Content.Load<Texture2D>("retry");
            m_home = Content.Load<Texture2D>("Buttons/home");
            m_home1 = Content.Load<Texture2D>("Buttons/home1");
            m_exit1 = Content.Load<Texture2D>("exit1");
            m_exit2 = Content.Load<Texture2D>("exit2");
            m_resume1 = Content.Load<Texture2D>("res1");
            m_resume2 = Content.Load<Texture2D>("res2");
            m_continue1 = Content.Load<Texture2D>("cont1");
            m_continue2 = Content.Load<Texture2D>("cont2");
            m_failRetry1 = Content.Load<Texture2D>("r1");
            m_failRetry2 = Content.Load<Texture2D>("r2");
            m_next1 = Content.Load<Texture2D>("Buttons/n1");
            m_next2 = Content.Load<Texture2D>("Buttons/n2");
            m_rewind1 = Content.Load<Texture2D>("Buttons/rewind1");
            m_rewind2 = Content.Load<Texture2D>("Buttons/rewind2");
            m_ok1 = Content.Load<Texture2D>("ok");
            m_ok2 = Content.Load<Texture2D>("ok1");
            m_help1 = Content.Load<Texture2D>("Others/help1");
            m_help2 = Content.Load<Texture2D>("Others/help2");
            // Digit textures keyed by character, used by ScoreDraw to render numbers.
            m_scoreDict.Add('0', Content.Load<Texture2D>("Numbers/0"));
            m_scoreDict.Add('1', Content.Load<Texture2D>("Numbers/1"));
            m_scoreDict.Add('2', Content.Load<Texture2D>("Numbers/2"));
            m_scoreDict.Add('3', Content.Load<Texture2D>("Numbers/3"));
            m_scoreDict.Add('4', Content.Load<Texture2D>("Numbers/4"));
            m_scoreDict.Add('5', Content.Load<Texture2D>("Numbers/5"));
            m_scoreDict.Add('6', Content.Load<Texture2D>("Numbers/6"));
            m_scoreDict.Add('7', Content.Load<Texture2D>("Numbers/7"));
            m_scoreDict.Add('8', Content.Load<Texture2D>("Numbers/8"));
            m_scoreDict.Add('9', Content.Load<Texture2D>("Numbers/9"));
            // Bonus-life timer. Draw counts it down from one minute, and ReSetTime arms the bonus
            // pair when it reaches 50 seconds.
            m_lifeGameTime = TimeSpan.FromMinutes(1);
            // Bonus life pickup and its carrying balloon. Both stay inactive until ReSetTime
            // enables them. The life sits 63 reference pixels below the balloon, the same offset
            // RepositionLife uses.
            m_life = new Fruit(new ObjectParams{PositionX = (int)(700 * m_scalingFactX),
                PositionY = (int)(493 * m_scalingFactY) + Gap,
                Images = m_livesArr,
                ObjectName = "Life",
                IsObjectActive = false,
                Speed = 3,
                ObjectFall = false,
                IsHit = false});
            m_balloon = new Balloon(new ObjectParams{PositionX = (int)(696 * m_scalingFactX),
                PositionY = (int)(430 * m_scalingFactY) + Gap,
                Images = m_ballArr6,
                IsObjectActive = false,
                Speed = 3,
                IsHit = false});
            // Reference X of the challenge banner drawn by Draw.
            m_challPosX = 225;

            m_life.Initialize(Content, scalingX, scalingY);
            m_balloon.Initialize(Content, scalingX, scalingY);

            // Button hit rectangles. Several move later: m_resumeRect in the pause, success and
            // fail overlays, m_homeRect in the fail overlay, and home, menu and ok on the
            // mode-complete screen.
            m_next = new Rectangle((int)(597 * m_scalingFactX), (int)(190 * m_scalingFactY) + Gap, (int)(m_next1.Width * m_scalingFactX), (int)(m_next1.Height * m_scalingFactY));
            m_lifeBarRect = new Rectangle((int)(0 * m_scalingFactX), (int)(2 * m_scalingFactY) + Gap, (int)(m_lifeBar.Width * m_scalingFactX), (int)(m_lifeBar.Height * m_scalingFactY));
            m_pauseRect = new Rectangle((int)(945* m_scalingFactX), (int)(2 * m_scalingFactY) + Gap, (int)(m_pause.Width* m_scalingFactX), (int)(m_pause.Height* m_scalingFactY));
            m_frameRect = new Rectangle((int)(190 * m_scalingFactX), (int)(10 * m_scalingFactY) + Gap, (int)(m_frame.Width * m_scalingFactX), (int)(m_frame.Height * m_scalingFactY));
            m_levelPauseRect= new Rectangle((int)(410 * m_scalingFactX), (int)(70 *m_scalingFactY) + Gap, (int)(m_levelPause.Width * m_scalingFactX), (int)(m_levelPause.Height * m_scalingFactY));
            m_homeRect = new Rectangle((int)(357 * m_scalingFactX), (int)(190 * m_scalingFactY) + Gap, (int)(m_home1.Width * m_scalingFactX), (int)(m_home1.Height * m_scalingFactY));
            m_menuRect = new Rectangle((int)(597 * m_scalingFactX), (int)(190 * m_scalingFactY) + Gap, (int)(m_menu.Width * m_scalingFactX), (int)(m_menu.Height * m_scalingFactY));
            m_retryRect= new Rectangle((int)(477 * m_scalingFactX), (int)(190 * m_scalingFactY) + Gap, (int)(m_retry1.Width * m_scalingFactX), (int)(m_retry1.Height * m_scalingFactY));
            m_resumeRect = new Rectangle((int)(357 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_resume1.Width * m_scalingFactX), (int)(m_resume1.Height * m_scalingFactY));
            m_exitRect = new Rectangle((int)(597 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_exit1.Width * m_scalingFactX), (int)(m_exit1.Height * m_scalingFactY));
            m_instRect = new Rectangle((int)(512 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_help1.Width * m_scalingFactX), (int)(m_help1.Height * m_scalingFactY));
            // The ok rectangle serves the instruction page's Ok button and, after mode completion,
            // the next button.
            m_okRect= new Rectangle((int)(430 * m_scalingFactX), (int)(425* m_scalingFactY) + Gap, (int)(m_ok1.Width * m_scalingFactX), (int)(m_ok1.Height * m_scalingFactY));

            // Short sounds are loaded as Songs and played through MediaPlayer, so each one
            // replaces whatever MediaPlayer was playing. The life pickup is played as a
            // SoundEffect instead.
            m_tick = Content.Load<Song>("Sounds/tick");
            m_release = Content.Load<Song>("Sounds/release");
            m_appHit = Content.Load<Song>("Sounds/shot");
            m_baHit = Content.Load<Song>("Sounds/ballPop");
            m_bgSund = Content.Load<SoundEffect>("Sounds/bg");
            m_lifeCollected = Content.Load<SoundEffect>("Sounds/life");
        }
        /// <summary>
        /// Turns one gesture into state for the next Draw and never moves objects itself. The touch
        /// is a 10x10 square at the gesture point, tested against the button rectangles. Most
        /// buttons only set m_tappedButton and a highlight flag, and TouchRelease runs the action a
        /// few frames later.
        /// </summary>
        public virtual void Update(GestureSample gesture)
        {
            var touchLocation = new Rectangle((int)gesture.Position.X, (int)gesture.Position.Y, 10, 10);
            m_gest = gesture.Position;
            // Aiming is accepted only during active play: started, not paused, not won or failed,
            // and no instruction page showing.
            if (!LevelSuccess &&!m_pauseBgDraw && m_dragStart && !m_fail && !m_instructionShow)
            {
                // A free drag inside the lower-left aiming box (reference x up to 160, y between
                // 350 and 520) aims the bow, and m_againDrag blocks new aiming until the current
                // arrow leaves the screen. Example at scale 1 and Gap 0: arrow at 158,395 and
                // finger at y 450 give Atan2(55, 158), about 0.335 radians, used by both arrow and
                // bow.
                if (gesture.Position.X > 0 && gesture.Position.X <= 160 * m_scalingFactX && gesture.Position.Y > 350 * m_scalingFactY + Gap && gesture.Position.Y < 520 * m_scalingFactY + Gap && gesture.GestureType == GestureType.FreeDrag && !m_againDrag)
                {
                    m_dragCnt++;
                    m_timerShow = true;
                    m_dragRelease = true;
                    m_arrow.m_released = false;
                    m_arrow.m_angle = (float)Math.Atan2(gesture.Position.Y - m_arrow.GameParam.PositionY, m_arrow.GameParam.PositionX);
                    m_bow.m_angle = m_arrow.m_angle;
                    m_arrow.startFlight = 0.0f;
                    m_arrow.angleInDegreesR = 0.0f;
                    m_bow.m_touch = true;
                }
                // Release counts only after an accepted drag. It fires the arrow, sets m_againDrag
                // and adds two to the bow's freeze count.
                if (gesture.GestureType == GestureType.DragComplete && m_dragRelease)
                {
                    // The release sound is skipped once no arrows remain.
                    if (EnableSounds && m_numOfArrows != 0)
                    {
                        MediaPlayer.Play(m_release);
                    }
                    m_bow.m_released = true;
                    m_bow.m_touch = false;
                    m_dragRelease = false;
                    m_bow.m_bowFreezCount++;
                    m_arrow.m_released = true;
                    m_bow.m_bowFreezCount++;
                    m_againDrag = true;
                }
            }
            // Pause toggling. The else-if keeps the tap that opens the pause overlay from also
            // closing it in the same call.
            if (!m_fail && !LevelSuccess && !m_instructionShow)
            {
                if (touchLocation.Intersects(m_pauseRect) && !m_pauseBgDraw)
                {
                    TapSound();
                    m_pauseBgDraw = true;
                    m_pauseButtonOn = true;
                    m_timerShow = false;
                }
                else if (m_pauseBgDraw)
                {
                    if (touchLocation.Intersects(m_pauseRect))
                    {
                        TapSound();
                        m_pauseButtonOn = false;
                        m_pauseBgDraw = false;
                        m_timerShow = true;
                    }
                    // Help on the pause overlay hides the overlay and queues the Help action,
                    // which opens the instruction page after the release delay.
                    if(touchLocation.Intersects(m_instRect)){
                        m_pauseBgDraw = false;
                        TapSound();
                        m_tappedButton = "Help";
                        m_help = true;

                    }
                }
            }
            // Outside mode completion this queues Ok. On the mode-complete screen, where m_okRect
            // has moved to the next button, it ends the level at once for levels 10 and 20, with
            // no delay.
            if (touchLocation.Intersects(m_okRect))
            {
                if (!m_modecomplete)
                {
                    TapSound();
                    m_tappedButton = "Ok";
                    m_ok = true;
                }
                else
                {
                    m_modecomplete = false;
                    if(m_levelNumber==10){
                        RaiseEndLevelEvent(44,true);
                    }
                    else if(m_levelNumber==20){
                        RaiseEndLevelEvent(55,true);
                    }
                }
            }
		   // Home, Retry, Menu, Resume and Exit are hit-tested on every gesture, whatever overlay
		   // is showing.
		   if (touchLocation.Intersects(m_homeRect))
            {
				m_tappedButton = "Home";
				TapSound();
                m_homeTap = true;
            }
            if (touchLocation.Intersects(m_retryRect))
            {
				m_tappedButton = "Retry";
				TapSound();
                // The best score is updated here, before the Retry action ends the level.
                if (BestScore <= Score)
                {
                    BestScore = Score;
                }
				m_retryTap = true;
			}
            if (touchLocation.Intersects(m_menuRect))
            {
				m_tappedButton = "Menu";
				TapSound();
                m_menuTap = true;
            }
            // The resume rectangle is shared by three overlays, and the tag depends on state. When
            // more than one flag is set, the later check wins, so fail overrides success and
            // pause.
            if (touchLocation.Intersects(m_resumeRect))
            {
				TapSound();
                if (m_pauseBgDraw)
                {
                    m_tappedButton = "RePlay";
                    m_replayTap = true;
                }
				if (LevelSuccess)
                {
                    m_tappedButton = "Success";
                    m_nextTap = true;
                }
                if (m_fail)
                {
                    m_tappedButton = "Retry";
                    m_retryTap = true;
                }
            }
            if (touchLocation.Intersects(m_exitRect))
            {
                m_tappedButton = "Exit";
                TapSound();
                m_exit = true;
            }
        }
        /// <summary>
        /// Runs all per-frame work as well as drawing. It counts down the life timer and tests hits
        /// using the previous frame's positions. It then draws the scene back to front and starts
        /// play once no instruction page is up. After the pause or instruction overlays, it runs
        /// the button delays, the bonus pair and EvaluateChange, which draws effects and end
        /// screens on top.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
			// The life timer runs only after play has started.
			if( m_dragStart)
                m_lifeGameTime -= gameTime.ElapsedGameTime; 
            // Stores the batch so helpers that draw without a parameter, TouchRelease and
            // EvaluateChange, can use it.
            sprite = spriteBatch;
            EvaluateHit();
            spriteBatch.Draw(m_background, new Rectangle(0, Gap, spriteBatch.GraphicsDevice.Viewport.Width, (int)(552 * m_scalingFactY)), Color.White);
            spriteBatch.Draw(m_cloud, m_cloudRect, Color.White);
            spriteBatch.Draw(m_cloud1, m_cloudRect1, Color.White);
            spriteBatch.Draw(m_bg2, new Rectangle(0, (int)(Gap+2*m_scalingFactY), spriteBatch.GraphicsDevice.Viewport.Width, (int)(552 * m_scalingFactY)), Color.White);
            spriteBatch.Draw(m_base, new Rectangle((int)(-100 * m_scalingFactX), (int)(500 * m_scalingFactY)+ Gap, (int)(m_base.Width* m_scalingFactX), (int)(m_base.Height* m_scalingFactY)), Color.White);
            // Clouds move left at least one pixel per frame, because (int)(1 * scale) is 0 when
            // the scale is below 1. The first cloud wraps to reference x 1080 once its right edge
            // passes -100. The second wraps to 1280 once its left edge passes -200.
            m_cloudRect.X -= Math.Max(1, (int)(1 *m_scalingFactX));
            if (m_cloudRect.X + m_cloudRect.Width <= -100 * m_scalingFactX)
            {
                m_cloudRect.X = (int)(1080* m_scalingFactX);
            }
            m_cloudRect1.X -= Math.Max(1, (int)(1 * m_scalingFactX));
            if (m_cloudRect1.X <=-200 * m_scalingFactX)
            {
                m_cloudRect1.X = (int)(1280 * m_scalingFactX);
            }
            spriteBatch.Draw(m_stand, m_standRect, Color.White);
            // The fan turns 0.03 radians per frame about its center, a full turn in about 209
            // frames.
            spriteBatch.Draw(m_fan, m_fanRect, null, Color.White,m_fanRotation,new Vector2(m_fan.Width/2,m_fan.Height/2), SpriteEffects.None, 0);
            m_fanRotation -= 0.03f;
            spriteBatch.Draw(m_lifeBar, m_lifeBarRect, Color.White);

            m_bow.MoveObject(spriteBatch);
            // Only icons for remaining arrows are drawn; with 3 arrows, ids 1 to 3 show.
            foreach (LifeTime item in LifeTimes)
            {
                if(item.GameParam.ObjectId <= m_numOfArrows)
                    item.MoveObject(spriteBatch);
            }
            // Only pairs released so far, those with ObjectId up to m_objId, are moved.
            // m_nextPairCmngDecide ends up holding the Y of the last such balloon in list order,
            // which EvaluateChange uses to release the next pair.
            foreach (var item in Balloons)
            {
                if (item.GameParam.ObjectId <= m_objId)
                {
                    m_nextPairCmngDecide = item.GameParam.PositionY;
                    item.MoveObject(spriteBatch);
                }
            }
            m_arrow.MoveObject(spriteBatch);
            foreach (var item in Fruits)
            {
                if (item.GameParam.ObjectId <= m_objId)
                {
                    item.MoveObject(spriteBatch);
                }
            }
            // The bonus balloon and life are drawn only while ReSetTime has them enabled.
            if (m_lifeEnable)
            {
                m_balloon.MoveObject(spriteBatch);
                m_life.MoveObject(spriteBatch);
            }
            if(m_levelNumber!=33)
                spriteBatch.Draw(m_challenges, new Rectangle((int)(m_challPosX * m_scalingFactX), (int)(0 * m_scalingFactY) + Gap,(int)(m_challenges.Width * m_scalingFactX), (int)(m_challenges.Height * m_scalingFactY)), Color.White);
            
            // Play starts on the first frame with no instruction page and no pending Ok. That
            // frame sets every object moving and sets m_dragStart, which also starts the life
            // timer and allows aiming.
            if (!m_dragStart && !m_instructionShow && !m_blevelIns && !m_ok)
            {
                foreach (var item in Fruits)
                {
                    item.Move = true;
                }
                foreach (var item in Balloons)
                {
                    item.Move = true;
                }
                m_dragStart = true;
            }
            spriteBatch.Draw(m_pauseButtonOn ? m_pauseStop : m_pause, m_pauseRect, Color.White);
            // While paused, every object is stopped each frame and the pause menu is drawn. Level
            // 33 shows a next icon in the menu slot.
            if (m_pauseBgDraw)
            {
                m_timerShow = false;
                m_timeExhaust = false;
                // Resume sits at reference x 337 here, while Initialize and the fail overlay use
                // 357.
                m_resumeRect = new Rectangle((int)(337 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_resume1.Width * m_scalingFactX), (int)(m_resume1.Height * m_scalingFactY));
                foreach (var item in Fruits)
                {
                    item.Move = false;
                }
                foreach (var item in Balloons)
                {
                    item.Move = false;
                }
                    sprite.Draw(m_frame, m_frameRect, Color.White);
                    sprite.Draw(m_levelPause, m_levelPauseRect, Color.White);
                    sprite.Draw(m_homeTap ? m_home1 : m_home, m_homeRect, Color.White);
                    sprite.Draw(m_retryTap ? m_rewind2 : m_rewind1, m_retryRect, Color.White);
                    sprite.Draw(m_help? m_help2:m_help1, m_instRect, Color.White);
                    if(m_levelNumber!=33)
                        sprite.Draw(m_menuTap ? m_menu1 : m_menu, m_menuRect, Color.White);
                    else
                    {
                        sprite.Draw(m_menuTap ? m_next2 : m_next1, m_menuRect, Color.White);
                    }
                    sprite.Draw(m_replayTap ? m_resume2 : m_resume1, m_resumeRect, Color.White);
                    sprite.Draw(m_exit? m_exit1:m_exit2, m_exitRect, Color.White);
            }
            // The instruction page and its Ok button show while either instruction flag is set;
            // m_blevelIns is the one the Help action sets.
            if (m_instructionShow || m_blevelIns)
            {
                spriteBatch.Draw(m_levelsInstructionPage, new Rectangle((int)(240* m_scalingFactX), (int)(80 * m_scalingFactY) + Gap, (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY)), Color.White);
                sprite.Draw(m_ok? m_ok2:m_ok1, m_okRect, Color.White);

            }
            // Order matters: HandleFreezCnt may fire a delayed button action before SplLives and
            // EvaluateChange run and draw this frame's effects and end screens.
            HandleFreezCnt();
            SplLives();
            EvaluateChange();
        }
        /// <summary>
        /// Draws str with the digit textures. Character i goes at posX plus i glyph widths, in
        /// reference units scaled to the screen, and each glyph's offset uses its own texture
        /// width. The loop runs over the ten digits and, for each, over every position in str.
        /// Characters that are not digits are skipped but still take up a slot. Example at scale 1
        /// and Gap 0 with 30-pixel digits: "105" at posX 100 draws 1 at 100, 0 at 130 and 5 at 160.
        /// </summary>
        public virtual void ScoreDraw(SpriteBatch spriteBatch,string str, int posX, int posY)
        {
            foreach (var val in m_scoreDict.Keys)
            {
                Texture2D outVal;
                m_scoreDict.TryGetValue(val, out outVal);
                for (int i = 0; i < str.Length; i++)
                {
                    if (val == str[i])
                    {
                        spriteBatch.Draw(outVal, new Rectangle((int)(i*outVal.Width*m_scalingFactX+posX*m_scalingFactX), (int)(posY*m_scalingFactY) + Gap,(int)(outVal.Width * m_scalingFactX), (int)(outVal.Height * m_scalingFactY)), Color.White);
                    }
                }
            }
        }
        /// <summary>
        /// Holds a tapped button's highlight for a few frames, then lets TouchRelease run its
        /// action. Each call advances only the first set flag, checked in the order Exit, Home,
        /// Retry, Menu, Next, Replay, Help, Ok. When IsTouched clears a flag it leaves
        /// m_touchFreezCnt at 1, so the next call with no flags set reaches TouchRelease, which
        /// counts on from there.
        /// </summary>
        void HandleFreezCnt()
        {
			if (m_exit) {
				m_exit = IsTouched();
				return;
			}
			
			if (m_homeTap) {
				m_homeTap = IsTouched();
				return;
			}
			
			if (m_retryTap) {
				m_retryTap = IsTouched();
				return;
            }
            if (m_menuTap)
            {
                m_menuTap = IsTouched();
                return;
            }
			if (m_nextTap) {
				m_nextTap = IsTouched();
				return;
            }
            if (m_replayTap)
            {
                m_replayTap = IsTouched();
                return;
            }
            if (m_help)
            {
                m_help = IsTouched();
                return;
            }
            if (m_ok)
            {
                m_ok = IsTouched();
                return;
            }
			TouchRelease();
       }
        /// <summary>
        /// Reward for a fruit hit: one arrow back, up to the cap of 5, plus 50 points. It is
        /// virtual so a level can score differently. Example: with 5 arrows the count stays at 5,
        /// but Score still rises by 50.
        /// </summary>
        public virtual void ArrowIncDecide() 
        {
            if (m_numOfArrows < 5)
            {
                m_numOfArrows++;
            }
            Score += 50;
            m_scoreAftrHit = "+10";
        }
        /// <summary>
        /// Counts one frame of button highlight and returns true until m_touchFreezCnt passes 5.
        /// Trace from 0: calls 1 to 5 return true with the count at 1 to 5. Call 6 resets it to 0,
        /// then raises it to 1, and returns false, leaving the count above zero for TouchRelease.
        /// </summary>
        bool IsTouched()
        {
            bool isTouch = true;
            m_touchFreezCnt++;
            if (m_touchFreezCnt > 5)
            {
                m_touchFreezCnt = 0;
                isTouch = false;
                m_touchFreezCnt++;
            }
            return isTouch;
        }
        /// <summary>
        /// Runs the queued button action once the counter climbs past 5; starting from 1, that
        /// takes five more calls (2, 3, 4, 5, 6). Most cases then reset the counter to 0. While
        /// m_modecomplete is set, it also draws the mode-complete screen on every call.
        /// </summary>
        void TouchRelease()
        {
            if (m_touchFreezCnt > 0)
            {
                m_touchFreezCnt++;
                if (m_touchFreezCnt > 5)
                {
                    switch (m_tappedButton)
                    {
                        // Home ends the level with code 0 and success false.
                        case "Home":
                            RaiseEndLevelEvent(0, false);
                            m_touchFreezCnt = 0;
                            break;
                        // Retry reports the current level number with success false.
                        case "Retry":
                            RaiseEndLevelEvent(m_levelNumber, false);
                            m_touchFreezCnt = 0;
                            break;
                        // RePlay closes the pause overlay, shows the timer again and restarts
                        // movement.
                        case "RePlay":
                            m_pauseBgDraw = false;
                            m_pauseButtonOn = false;
                            m_timerShow = true;
                            foreach (var item in Fruits)
                            {
                                item.Move = true;
                            }
                            foreach (var item in Balloons)
                            {
                                item.Move = true;
                            }
                            m_touchFreezCnt = 0;
                            break;
                        // Levels below 10, and 11 to 19, end with success. Levels 10 and 20 show
                        // the mode-complete screen instead, and its next button then ends the
                        // level from Update. Other level numbers, such as 33, do nothing here.
                        case "Success":
                            if (m_levelNumber < 10)
                            {
                                RaiseEndLevelEvent(m_levelNumber, true);
                            }
                            else
                            {
                                if (m_levelNumber == 10)
                                {
                                    m_modecomplete = true;
                                }
                                else if (m_levelNumber < 20)
                                {
                                    RaiseEndLevelEvent(m_levelNumber, true);
                                }
                                else if(m_levelNumber == 20)
                                {
                                    m_modecomplete = true;
                                }
                            }
                            break;
                        // Level 33 reports 55 with success false. Levels below 11 report 55 and
                        // all others report 44, each with the current LevelSuccess.
                        case "Menu":
							if(m_levelNumber==33)
								RaiseEndLevelEvent(55,false);
							else if (m_levelNumber < 11)
                            {
                                RaiseEndLevelEvent(55, LevelSuccess);
                            }
                            else
                            {
                                RaiseEndLevelEvent(44, LevelSuccess);
                            }
                            break;
                        case "Exit":
                            RaiseExitEvent();
                            m_touchFreezCnt = 0;
                            break;
                        // Ok closes both instruction flags and any pause. The timer display
                        // returns only if the player has already made at least one accepted drag.
                        case "Ok":
                            m_blevelIns = false;
                            if (m_dragCnt > 0)
                            {
                                m_timerShow = true;
                            }
                            m_instructionShow = false;
                            m_pauseButtonOn = false;
                            m_pauseBgDraw = false;
                            m_touchFreezCnt = 0;
                            break;
                        // Help opens the instruction page by setting m_blevelIns.
                        case "Help":
                            m_blevelIns = true;
                            m_touchFreezCnt = 0;
                            break;
                        default:
                            break;
                    }
                }
            }
            // While set, this is drawn every frame. It moves home, menu and ok into a column at
            // reference x 725 so Update's hit tests follow the new layout, and the ok slot shows
            // the next icon.
            if (m_modecomplete)
            {
                if(m_levelNumber== 10)
                    sprite.Draw(m_frame2, new Rectangle((int)(240 * m_scalingFactX), (int)(80 * m_scalingFactY) + Gap, (int)(m_frame2.Width * m_scalingFactX), (int)(m_frame2.Height * m_scalingFactY)), Color.White);
                else if(m_levelNumber == 20)
                    sprite.Draw(m_frame1, new Rectangle((int)(240 * m_scalingFactX), (int)(80 * m_scalingFactY) + Gap, (int)(m_frame1.Width * m_scalingFactX), (int)(m_frame1.Height * m_scalingFactY)), Color.White);
                m_homeRect = new Rectangle((int)(725 * m_scalingFactX), (int)(180 * m_scalingFactY) + Gap, (int)(m_home.Width * m_scalingFactX), (int)(m_home.Height * m_scalingFactY));
                m_menuRect = new Rectangle((int)(725 * m_scalingFactX), (int)(275 * m_scalingFactY) + Gap, (int)(m_menu.Width * m_scalingFactX), (int)(m_menu.Height * m_scalingFactY));
                m_okRect = new Rectangle((int)(725 * m_scalingFactX), (int)(370 * m_scalingFactY) + Gap, (int)(m_next2.Width * m_scalingFactX), (int)(m_next2.Height * m_scalingFactY));
                sprite.Draw(m_homeTap ? m_home1 : m_home, m_homeRect, Color.White);
                sprite.Draw(m_menuTap ? m_menu1 : m_menu, m_menuRect, Color.White);
                sprite.Draw(m_ok?m_next2:m_next1, m_okRect, Color.White);
            }
            
        }
        /// <summary>
        /// Shared by every button tap in Update; plays only when sounds are enabled.
        /// </summary>
        void TapSound() {
            if (EnableSounds)
            {
                MediaPlayer.Play(m_tick);
            }
        }
        /// <summary>
        /// Tests the arrow against the bonus pair, every balloon and every fruit. The arrow's box
        /// is 10x14 reference pixels, placed at the arrow's position plus its x offset and minus
        /// its y offset. Hits only change flags and positions; the falling, recycling and arrow
        /// accounting happen afterward in SplLives and EvaluateChange.
        /// </summary>
        void EvaluateHit()
        {
            Rectangle arrowRect = new Rectangle((int)(m_arrow.GameParam.PositionX + m_arrow.x),
                                                (int)(m_arrow.GameParam.PositionY - m_arrow.y),
                                                (int)(10 * m_scalingFactX), (int)(14 * m_scalingFactY));

            // The bonus pair is tested only while enabled.
            if (m_lifeEnable)
            {
                Rectangle ballRect = new Rectangle((int)(m_balloon.GameParam.PositionX + (5 * m_scalingFactX)),
                                                   (int)(m_balloon.GameParam.PositionY + (5 * m_scalingFactY)),
                                                   (int)(40 * m_scalingFactX), (int)(55 * m_scalingFactY));
                if (arrowRect.Intersects(m_life.FruitRect) && m_life.GameParam.IsObjectActive)
                {
                    // Collecting the life gives two arrows, capped at 5: from 2 it goes to 4, from
                    // 4 to 5, and from 5 it does not change. m_lifeHit keeps the out-of-bounds
                    // check from charging this shot as a miss.
                    if (m_numOfArrows < 5)
                    {
                        m_numOfArrows = Math.Min(m_numOfArrows + 2, 5);
                    }
                    m_life.GameParam.IsObjectActive = false;
                    m_life.GameParam.IsHit = true;
                    m_lifeHit = true;
                    if (EnableSounds)
                    {
                        m_lifeCollected.Play();
                    }
                    if (m_lives)
                    {
                        m_livesCnt++;
                    }
                }
                // Popping the bonus balloon sets the life falling and shows the break effect at
                // the balloon's position. The life's active flag is left as it was, so it can
                // still be hit while falling.
                if (arrowRect.Intersects(ballRect) && m_balloon.GameParam.IsObjectActive)
                {
                    m_balloonVect = new Vector2(m_balloon.GameParam.PositionX, m_balloon.GameParam.PositionY);
                    m_balloonBreakHit = true;
                    m_balloon.GameParam.IsObjectActive = false;
                    m_balloon.GameParam.IsHit = true;
                    m_life.GameParam.ObjectFall = true;
                    
                    m_ballHit = true;
                    if (EnableSounds)
                    {
                        MediaPlayer.Play(m_baHit);
                    }
                }
            }
            // A balloon counts only inside the play band (below the top Gap, above reference y
            // 500, not past x 1024) and while it and the arrow are active and it is unhit. The
            // popped balloon's id is kept so the matching fruit starts falling in the fruit loop
            // below, and m_objId grows so one more pair is released.
            foreach (var item in Balloons)
            {
                var TempballRect = new Rectangle((int)(item.GameParam.PositionX + (5 * m_scalingFactX)),
                                                (int)(item.GameParam.PositionY + (5 * m_scalingFactY)),
                                                (int)(40 * m_scalingFactX), (int)(55 * m_scalingFactY));
                if (item.GameParam.PositionY > Gap && item.GameParam.PositionY < (500 * m_scalingFactY) + Gap && item.GameParam.PositionX <= (1024 * m_scalingFactX) && TempballRect.Intersects(arrowRect) && m_arrow.GameParam.IsObjectActive && item.GameParam.IsObjectActive && !item.GameParam.IsHit)
                {
                    if (EnableSounds)
                    {
                        MediaPlayer.Play(m_baHit);
                    }
                    m_objectId = item.GameParam.ObjectId;
                    m_ballHitAppleFall = true;
                    m_balloonPopped = true;
                    item.GameParam.IsHit = true;
                    item.GameParam.IsObjectActive = false;
                    m_objId++;
                    // A pop clears m_balloonHit, so a shot that only pops balloons still costs an
                    // arrow when it leaves the screen.
                    m_balloonHit = false;
                    m_balloonBreakHit = true;
                    item.GameParam.IsObjectActive = false;
                    m_hitObjId = item.GameParam.ObjectId;
                    // The break effect is tinted with the popped balloon's GameColor.
                    m_color = item.GameParam.GameColor;
                    m_balloonVect = new Vector2(item.GameParam.PositionX,item.GameParam.PositionY);
                    
                }
            }
            foreach (var item in Fruits)
            {
                // Uses the same play-band and activity checks as balloons. A fruit hit records its
                // position for the broken-apple image and the rising score, and calls
                // ArrowIncDecide unless the object is named Life.
                if (item.GameParam.PositionY > Gap && item.GameParam.PositionY < (500 * m_scalingFactY) + Gap && item.GameParam.PositionX <= (1024 * m_scalingFactX) && arrowRect.Intersects(item.FruitRect) && m_arrow.GameParam.IsObjectActive && item.GameParam.IsObjectActive && !item.GameParam.IsHit)
                {
                    item.GameParam.IsHit = true;
                    item.GameParam.IsObjectActive = false;
                    m_balloonHit = true;
                    m_fruitHit = true;
                    m_scoreShow = true;
                    m_fruitVect = new Vector2(item.GameParam.PositionX, item.GameParam.PositionY);
                    ObjectName = item.GameParam.ObjectName;
                    if (EnableSounds)
                    {
                        MediaPlayer.Play(m_appHit);
                    }

                    m_objId++;
                    if (ObjectName != "Life")
                    {
                        ArrowIncDecide();
                    }
                }
                // Starts the fall of the fruit whose balloon was popped; the flag clears at the
                // first matching fruit.
                if(m_ballHitAppleFall && m_objectId == item.GameParam.ObjectId)
                {
                    m_ballHitAppleFall = false;
                    item.GameParam.ObjectFall = true;
                }
            }
        }
        /// <summary>
        /// Per-frame rules that run after drawing. It recycles balloon-fruit pairs, charges arrows
        /// for missed shots, releases new pairs and sets failure when arrows run out. It also keeps
        /// objects moving and draws the hit effects, the floating score and the success or fail
        /// overlay.
        /// </summary>
        void EvaluateChange()
        {
            // Every balloon is compared with every fruit, but only pairs sharing an ObjectId are
            // recycled. A hit fruit is recycled once its balloon is inactive or above reference y
            // -10. A popped balloon's pair is recycled once the fruit falls below y 552. An unhit
            // pair is recycled once the balloon rises above y -120 with both still active.
            foreach (Balloon balloon in Balloons)
            {
                foreach (Fruit fruit in Fruits)
                {
                    if (fruit.GameParam.IsHit)
                    {
                        m_freezeCnt++;
                        if (fruit.GameParam.ObjectId == balloon.GameParam.ObjectId && (balloon.GameParam.PositionY <= -10 * m_scalingFactY + Gap || !balloon.GameParam.IsObjectActive))
                        {
                           RePositioning(fruit, balloon);
                        }
                    }
                    else if (balloon.GameParam.IsHit)
                    {
                        m_freezeCnt++;
                        if (balloon.GameParam.ObjectId == fruit.GameParam.ObjectId && fruit.GameParam.PositionY >= (552 * m_scalingFactY) + Gap)
                        {
                            RePositioning(fruit, balloon);
                        }
                    }
                    else if (balloon.GameParam.PositionY <= (-120 * m_scalingFactY) + Gap)
                    {
                        m_freezeCnt++;
                        if (balloon.GameParam.ObjectId == fruit.GameParam.ObjectId && balloon.GameParam.IsObjectActive && fruit.GameParam.IsObjectActive)
                        {
                            RePositioning(fruit, balloon);
                        }
                    }

                }

            }
            // When the arrow leaves the screen, a shot that hit no fruit costs one arrow, unless a
            // life was collected, in which case m_lifeHit is consumed instead. With m_hit1 set and
            // m_hitCnt at most 3, such a miss fails the level outright. Resetting m_againDrag lets
            // the player aim again.
            if (m_arrow.ArrowOutOfBounds)
            {
                if (!m_balloonHit)
                {
                    if (m_hit1 && m_hitCnt <= 3)
                    {
                        m_fail = true;
                    }
                    if (!m_lifeHit)
                    {
                        if (m_numOfArrows > 0)
                        {
                            m_numOfArrows -= 1;
                        }
                    }
                    else
                    {
                        m_lifeHit = false;
                    }
                }
                m_againDrag = false;   
                m_bow.m_released = false;
                m_balloonHit = false;
                m_arrow.ArrowOutOfBounds = false;
            }
            // Releases the next pair once the last visible balloon rises above reference y 150, up
            // to id 10. The check repeats every frame, so m_objId keeps rising while the condition
            // holds.
            if(m_nextPairCmngDecide<=(150* m_scalingFactY)+ Gap && m_objId<10)
            {
                m_objId++;
            }
            // During active play with arrows left, movement is switched back on every frame,
            // undoing stops made by earlier overlays.
            if (!LevelSuccess && !m_pauseBgDraw && !m_fail && m_numOfArrows > 0 && m_dragStart)
            {
                foreach (var item in Fruits)
                {
                    item.Move = true;
                }
                foreach (var item in Balloons)
                {
                    item.Move = true;
                }
            }
            // Running out of arrows fails the level.
            if (m_numOfArrows == 0)
            {
                m_fail = true;
            }
            //Logic to freez object for a f% seconds for arrow hit.
            if(m_fruitHit)
            {
                // The broken-apple image stays for 30 frames at the hit position, drawn at a fifth
                // of its texture size.
                m_freezeCnt2++;
                sprite.Draw(m_brokenApple, new Rectangle((int)m_fruitVect.X, (int)(m_fruitVect.Y) + Gap, (int)(m_brokenApple.Width / 5 * m_scalingFactX), (int)(m_brokenApple.Height / 5 * m_scalingFactY)), Color.White);
                if (m_freezeCnt2 >= 30)
                {
                    m_fruitHit = false;
                    m_freezeCnt2 = 0;
                }
            }
            if (m_balloonBreakHit)
            {
                // The balloon-break image stays for 30 frames, tinted with the popped balloon's
                // colour.
                m_freezeCnt3++;
                sprite.Draw(m_balloonBreakText, new Rectangle((int)m_balloonVect.X, (int)(m_balloonVect.Y) + Gap, (int)(m_balloonBreakText.Width * m_scalingFactX), (int)(m_balloonBreakText.Height * m_scalingFactY)), m_color);
                if (m_freezeCnt3 >= 30)
                {
                    m_balloonBreakHit = false;  
                    m_freezeCnt3 = 0;
                }
            }
            // The floating score rises 3 scaled pixels per frame and hides at reference y 50; from
            // y 400 at scale 1 that takes about 117 frames. m_scoreLevel picks m_score50 over
            // m_score1.
            if (m_scoreShow)
            {
                if (m_scoreLevel)
                {
                    sprite.Draw(m_score50, new Rectangle((int)(m_fruitVect.X - (50 * m_scalingFactX)), (int)m_fruitVect.Y + Gap, (int)(m_score50.Width * m_scalingFactX), (int)(m_score50.Height * m_scalingFactY)), Color.White);
                }
                else
                {
                    sprite.Draw(m_score1, new Rectangle((int)(m_fruitVect.X -(50*m_scalingFactX)), (int)m_fruitVect.Y + Gap, (int)(m_score1.Width * m_scalingFactX), (int)(m_score1.Height * m_scalingFactY)), Color.White);
                }

                m_fruitVect.Y -= (int)(3 * m_scalingFactY);
                if (m_fruitVect.Y <= (int)(50 * m_scalingFactY))
                {
                    m_scoreShow = false;
                }
            }
            
            // Success screen, with Continue in the resume slot. HandleFreezCnt runs again here, so
            // button delays advance twice per frame on this screen.
            if (!m_modecomplete && LevelSuccess)
            {
                m_resumeRect = new Rectangle((int)(337 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_resume1.Width * m_scalingFactX), (int)(m_resume1.Height * m_scalingFactY));
                m_timerShow = false;
                m_timeExhaust = false;
                sprite.Draw(m_frame, m_frameRect, Color.White);
                sprite.Draw(m_levelSucc, m_levelPauseRect, Color.White);
                sprite.Draw(m_homeTap ? m_home1 : m_home, m_homeRect, Color.White);
                sprite.Draw(m_retryTap ? m_retry1 : m_retry, m_retryRect, Color.White);
                sprite.Draw(m_menuTap ? m_menu1 : m_menu, m_menuRect, Color.White);
                sprite.Draw(m_nextTap ? m_continue2 : m_continue1, m_resumeRect, Color.White);
                sprite.Draw(m_exit ? m_exit1 : m_exit2, m_exitRect, Color.White);
                HandleFreezCnt();
            }
            // Fail screen. It moves Home to reference x 405 and Resume to 357, and uses the resume
            // slot for retry. HandleFreezCnt also runs a second time per frame here.
            if (m_fail)
            {
                m_timerShow = false;
                m_timeExhaust = false;
                sprite.Draw(m_frame, m_frameRect, Color.White);
                sprite.Draw(m_levelFail, m_levelPauseRect, Color.White);
                sprite.Draw(m_homeTap ? m_home1 : m_home, m_homeRect = new Rectangle((int)(405 * m_scalingFactX), (int)(190 * m_scalingFactY) + Gap, (int)(m_home.Width * m_scalingFactX), (int)(m_home.Height * m_scalingFactY)), Color.White);
                m_resumeRect = new Rectangle((int)(357 * m_scalingFactX), (int)(290 * m_scalingFactY) + Gap, (int)(m_resume1.Width * m_scalingFactX), (int)(m_resume1.Height * m_scalingFactY));
                if(m_levelNumber!=33)
                    sprite.Draw(m_menuTap ? m_menu1 : m_menu, m_menuRect, Color.White);
                else
					sprite.Draw(m_menuTap ? m_next2 : m_next1, m_menuRect, Color.White);
                sprite.Draw(m_retryTap ? m_failRetry2 : m_failRetry1, m_resumeRect, Color.White);
                sprite.Draw(m_exit ? m_exit1 : m_exit2, m_exitRect, Color.White);
                HandleFreezCnt();
            }
            
         }
        /// <summary>
        /// Sends a pair back below the screen and reactivates it. The fruit index advances before
        /// use and wraps after 8, so the slots go 1, 2, ..., 8, 0, 1. Example at scale 1 and Gap 0:
        /// index 1 gives fruit X 500 and balloon X 489. rand.Next(650, 900) returns 650 to 899; if
        /// it returns 700 for the balloon, the fruit goes 64 lower, at 764.
        /// </summary>
        void RePositioning(Fruit f, Balloon b)
        {

            f.GameParam.IsObjectActive = true;
            b.GameParam.IsObjectActive = true;
            m_fruitPosIndex++;
			if (m_fruitPosIndex > 8)
            {
				m_fruitPosIndex = 0;
			}
			f.GameParam.PositionX = (int)(m_fruitPosX[m_fruitPosIndex] * m_scalingFactX);
            b.GameParam.PositionX = f.GameParam.PositionX - (int)(11 * m_scalingFactX);
            b.GameParam.PositionY = (int)(rand.Next(650, 900) * m_scalingFactY) + Gap;
            f.GameParam.PositionY = b.GameParam.PositionY + (int)(64 * m_scalingFactY);
            f.GameParam.IsHit = false;
            b.GameParam.IsHit = false;
            f.GameParam.ObjectFall = false;
        }
        /// <summary>
        /// Recycles the bonus pair with the same three cases used for regular pairs, with two
        /// differences. A popped balloon waits for the life to fall below reference y 550 or go
        /// inactive, and an escaped pair is reset if either object is active. It then checks the
        /// timer through ReSetTime.
        /// </summary>
        void SplLives()
        {
            if (m_life.GameParam.IsHit)
            {
                if (m_balloon.GameParam.PositionY <= -10  * m_scalingFactY + Gap || !m_balloon.GameParam.IsObjectActive)
                {
                    RepositionLife();
                    m_life.GameParam.IsHit = false;
                }
            }
            else if (m_balloon.GameParam.IsHit)
            {
                if (m_life.GameParam.PositionY >= (550 * m_scalingFactY) + Gap || !m_life.GameParam.IsObjectActive)
                {
                    RepositionLife();
                    m_balloon.GameParam.IsHit = false;
                }
            }
            else if (m_balloon.GameParam.PositionY <= (-120 * m_scalingFactY) + Gap)
            {
                if (m_balloon.GameParam.IsObjectActive || m_life.GameParam.IsObjectActive)
                {
                    RepositionLife();
                }
            }
            ReSetTime();
        }
        /// <summary>
        /// Re-arms the bonus pair whenever it is disabled and the timer has dropped to 50 seconds,
        /// then restarts the timer at one minute, so the first appearance comes about 10 seconds
        /// after play starts. The timer keeps running while the pair is out, so a pair that stayed
        /// out 10 seconds or more reappears in the same SplLives call that disabled it.
        /// </summary>
        public virtual void ReSetTime()
        {
            if (m_lifeGameTime <= TimeSpan.FromSeconds(50) && !m_lifeEnable)
            {
                m_lifeEnable = true;
                m_lifeGameTime = TimeSpan.FromMinutes(1);
                m_life.GameParam.IsObjectActive = true;
                m_balloon.GameParam.IsObjectActive = true;
                m_life.Move = true;
                m_balloon.Move = true;
            }
        }
        /// <summary>
        /// Puts the bonus pair below the screen at a random one of the five slots. The life's Y is
        /// 600 to 799, the balloon sits 63 above it and 4 to the left (reference pixels), and both
        /// stay disabled until ReSetTime. Example at scale 1 and Gap 0: slot 590 and Y 700 give the
        /// life 590,700 and the balloon 586,637.
        /// </summary>
        void RepositionLife()
        {
            int i = rand.Next(0, m_livePosX.Length);
			m_life.GameParam.PositionX = (int)(m_livePosX[i] * m_scalingFactX);

            m_balloon.GameParam.PositionX = (int)(m_life.GameParam.PositionX - (4* m_scalingFactX));
            m_life.GameParam.PositionY = (int)(rand.Next(600, 800) * m_scalingFactY) + Gap;
            m_balloon.GameParam.PositionY = (int)(m_life.GameParam.PositionY - (63 * m_scalingFactY));
            m_life.GameParam.IsObjectActive = false;
            m_balloon.GameParam.IsObjectActive = false;
            m_life.Move = false;
            m_balloon.Move = false;
            m_lifeEnable = false;
        }
        /// <summary>
        /// With no handler attached, nothing happens. The first argument is 0 for Home, the level
        /// number for Retry and Success, and 44 or 55 from Menu and mode completion.
        /// </summary>
        protected void RaiseEndLevelEvent(int life, bool success)
        {
            if (EndLevelEvent != null)
                EndLevelEvent(life,success);
        }
        protected void RaiseNotifySoundOnOffEvent(bool activateOn)
        {
            if (NotifySoundOnOffEvent != null)
                NotifySoundOnOffEvent(activateOn);
        }
        protected void RaiseExitEvent()
        {
            if (ExitEvent != null)
                ExitEvent();
        }
        /// <summary>
        /// Arrow-count icons built in Initialize.
        /// </summary>
        private List<LifeTime> LifeTimes;
        //For background
        protected Texture2D m_challenges,
                            m_redApple,
                            m_greenApple,
                            m_enableGreen,
                            m_enableRed,
                            m_hat,
                            m_lifeTex,
                            m_bg2,
                            m_cloud,
                            m_cloud1,
                            m_frame,
                            m_levelPause,
                            m_levelFail;
        private Texture2D m_base,
                            m_fan,
                            m_stand,
                            m_brokenApple,
                            m_balloonBreakText,
                            m_levelSucc,
                            m_levelRetry,
                            m_frame1,
                            m_frame2;
        //For game buttons
        protected Texture2D m_home,
                            m_home1,
                            m_retry,
                            m_retry1,
                            m_scoreText,
                            m_replay,
                            m_instr1,
                            m_menu1,
                            m_hatText1,
                            m_hatText2,
                            m_hatText3,
                            m_next1,
                            m_next2,
                            m_exit1,
                            m_exit2,
                            m_resume1,
                            m_resume2,
                            m_failRetry1,
                            m_failRetry2;
        private Texture2D m_pause,
                            m_pauseStop,
                            m_lifeBar,
                            m_continue1,
                            m_continue2,
                            m_score1,
                            m_score10,
                            m_score50,
                            m_rewind1,
                            m_rewind2,
                            m_ok1,
                            m_ok2,
                            m_help1,
                            m_help2;
        protected Rectangle m_redRect,
                            m_rect1,
                            m_rect2,
                            m_rect3,
                            m_homeRect,
                            m_frameRect,
                            m_menuRect,
                            m_resumeRect,
                            m_retryRect,
                            m_next,
                            m_cloudRect,
                            m_cloudRect1,
                            m_levelPauseRect,
                            m_exitRect;
        private Rectangle m_pauseRect,
                            m_lifeBarRect,
                            m_standRect,
                            m_fanRect,
                            m_instRect,
                            m_okRect;
        /// <summary>
        /// Highlight flags for tapped buttons; HandleFreezCnt clears each one after a few frames.
        /// m_pauseBgDraw marks the pause overlay, and m_blevelIns marks the instruction page opened
        /// by Help.
        /// </summary>
        protected bool m_retryTap, m_homeTap, m_nextTap, m_menuTap, m_replayTap, m_pauseBgDraw, m_timeExhaust, m_exit, m_blevelIns;
        /// <summary>
        /// Swaps the pause button between its two textures.
        /// </summary>
        private bool m_pauseButtonOn;
        protected int m_width, m_height, m_randomFrame, m_frames, m_hatFreezCnt;
        /// <summary>
        /// m_tappedButton names the action TouchRelease runs: Home, Retry, RePlay, Success, Menu,
        /// Exit, Ok or Help.
        /// </summary>
        protected string m_levelIns, m_normalScore, m_bestScore, m_greenscore, m_redscore, m_tappedButton;
        protected string m_scoreString;
        protected Dictionary<char, Texture2D> m_scoreDict;
        protected int m_objectId;
        protected List<Texture2D> m_ballText1,
                                    m_ballText2,
                                    m_ballText3,
                                    m_ballText4,
                                    m_ballText5,
                                    m_ballText6,
                                    m_timerTextList;
        private List<Texture2D> m_livesText;
        //For Dragging
        protected int m_touchFreezCnt;
        /// <summary>
        /// Set once play begins in Draw; it gates aiming, the life timer and continued movement.
        /// </summary>
        protected bool m_dragStart;
        /// <summary>
        /// True between an accepted aiming drag and its release.
        /// </summary>
        private bool m_dragRelease = false;
        protected Bow m_bow;
        protected Arrow m_arrow;
        private Vector2 m_gest;
        protected int m_hitCnt;
        protected int m_levelNumber;
        /// <summary>
        /// Y of the last balloon drawn this frame, compared in EvaluateChange.
        /// </summary>
        private int m_nextPairCmngDecide;
        protected int[] m_fruitPosX, m_livePosX;
        protected int m_livesCnt;
        protected Random rand;
        protected bool m_balloonPopped;
        /// <summary>
        /// Blocks aiming from release until the arrow leaves the screen.
        /// </summary>
        private bool m_againDrag;
        protected Texture2D[] m_ballArr1,
                                m_ballArr2,
                                m_ballArr3,
                                m_ballArr4,
                                m_ballArr5,
                                m_ballArr6,
                                m_livesArr;
        private Vector2 m_fruitVect, m_balloonVect;
        protected bool m_ballHit;
        /// <summary>
        /// Number of accepted aiming drags; it is only checked for being above zero when Ok closes
        /// the instructions.
        /// </summary>
        private int m_dragCnt;
        protected SpriteBatch sprite;
        protected int m_redAppCnt, m_greenAppCnt;
        /// <summary>
        /// m_ballHitAppleFall carries a balloon pop to the fruit loop of the same EvaluateHit call.
        /// </summary>
        private bool m_fruitHit, m_ballHitAppleFall;
        protected int m_hatTrickCnt;
        private bool m_scoreShow;
        private string m_newFontsize;
        private int m_freezeCnt2, m_freezeCnt3;
        private bool m_balloonBreakHit;
        private Color m_color;
        /// <summary>
        /// Index into m_fruitPosX, from 0 to 8.
        /// </summary>
        private int m_fruitPosIndex;
        protected Balloon m_balloon;
        protected Fruit m_life;
        protected TimeSpan m_lifeGameTime;
        /// <summary>
        /// True while the bonus pair is out.
        /// </summary>
        protected bool m_lifeEnable;
        /// <summary>
        /// Set when the current shot collected the life, so the shot is not charged as a miss.
        /// </summary>
        protected bool m_lifeHit;
        protected bool m_timerShow;
        protected int m_challPosX;
        /// <summary>
        /// Highest ObjectId among the pairs released so far. It starts at 1 so only the first pair
        /// shows, and EvaluateChange stops releasing pairs on its own at 10.
        /// </summary>
        protected int m_objId = 1;

        protected Song m_tick;
        private Song m_release, m_appHit, m_baHit;
        private SoundEffect m_bgSund, m_lifeCollected;
        private float m_fanRotation;

        private bool m_ok,m_help;
        /// <summary>
        /// Set for levels 10 and 20 when Success fires. It shows the mode-complete screen and
        /// changes what the ok rectangle does.
        /// </summary>
        private bool m_modecomplete;
    }
}
