using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace BalloonAndApple
{
    // ReSharper disable once InconsistentNaming
    // This Class Basically For 24-PiecesMode
    // This Contains Some Apples In Balloons &
    // This Contains Life On The Arrows
    // This Is Based On Some Lives Challenge
    // If You Achieve This Challenge You Will Successfully Complete Level-5
    class Level5 : Level
    {   

        /// <summary>
        /// Runs once per process, before the first Level5 is created. m_instructionShow is a static
        /// reached through Level, so every level class shares it; the first entry to each level
        /// class sets it back to true.
        /// </summary>
        static Level5()
        {
            // We Assign Static Value For Static Property Instructions
            //That Show This Class is Called First Time
            m_instructionShow = true;
        }

        /// <summary>
        /// This Function Initiate Balloons,Fruits,Challenges,Instructions,Buttons,
        /// Score Or Sounds In Level5
        /// </summary>
        /// <param name="content"></param>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="levelNum"></param>
        public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
        {
            // This call must stay first. Every placement below reads m_scalingFactX,
            // m_scalingFactY, Gap and the m_ballArr image arrays.
            base.Initialize(content, scaleX, scaleY, levelNum);
            // Positions are in design units, scaled and then offset by Gap. For example, at a
            // scale of 1.5 and Gap 0 this is X = (int)(389 * 1.5) = 583 and Y = (int)(571 * 1.5) =
            // 856. The cast truncates the whole sum, Gap included.
            Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(389 * m_scalingFactX), 
                PositionY = (int)(571 * m_scalingFactY + Gap),
                Images = m_ballArr3, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 1, 
                Speed = 3, 
                GameColor = new Color(232,12,72),
                IsHit = false
            }));
            // Each apple sits 11 units right of and 64 units below its balloon (389→400, 571→635).
            // It carries the same ObjectId and Speed, so keep all three in step when editing a
            // pair.
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(400 * m_scalingFactX), 
                PositionY = (int)(635 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/redap" }, //Takes Image For Apple
                ObjectName = "Red", 
                IsObjectActive = true, 
                ObjectId = 1, 
                Speed = 3,
                ObjectFall = false,
                IsHit = false
            }));
            Balloons.Add(new Balloon(new ObjectParams
            {
                PositionX = (int)(539 * m_scalingFactX), 
                PositionY = (int)(494 * m_scalingFactY + Gap),
                Images = m_ballArr2, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 2, 
                Speed = 4,
                GameColor = new Color(231,11,11),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(550 * m_scalingFactX), 
                PositionY = (int)(558 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/redap" }, //Takes Image For Apple
                ObjectName = "Red", 
                IsObjectActive = true, 
                ObjectId = 2, 
                Speed = 4,
                ObjectFall = false,
                IsHit = false
            }));
            Balloons.Add(new Balloon(new ObjectParams
            {
                PositionX = (int)(689 * m_scalingFactX), 
                PositionY = (int)(431 * m_scalingFactY + Gap), 
                Images = m_ballArr1, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 3, 
                Speed = 5, 
                GameColor = new Color(232, 12, 72),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(700 * m_scalingFactX), 
                PositionY = (int)(495 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/green" }, //Takes Image For Apple
                ObjectName = "Green", 
                IsObjectActive = true, 
                ObjectId = 3, 
                Speed = 5, 
                ObjectFall = false,
                IsHit = false
            }));
            Balloons.Add(new Balloon(new ObjectParams
            {
                PositionX = (int)(779 * m_scalingFactX),
                PositionY = (int)(454 * m_scalingFactY + Gap),
                Images = m_ballArr4, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 4, 
                Speed = 2,
                GameColor = new Color(153, 226, 9),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(790 * m_scalingFactX), 
                PositionY = (int)(518 * m_scalingFactY + Gap),
                Image = new string[1] { "Fruits/redap" }, //Takes Image For Apple
                ObjectName = "Red", 
                IsObjectActive = true, 
                ObjectId = 4,
                Speed = 2, 
                ObjectFall = false,
                IsHit = false
            }));
            Balloons.Add(new Balloon(new ObjectParams
            {
                PositionX = (int)(939 * m_scalingFactX), 
                PositionY = (int)(604 * m_scalingFactY + Gap),
                Images = m_ballArr5, //Pass image for ArrayofBalloon
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5,
                GameColor = new Color(12, 139, 224),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(950 * m_scalingFactX), 
                PositionY = (int)(668 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/green" }, //Takes Image For Apple
                ObjectName = "Green", 
                IsObjectActive = true, 
                ObjectId = 5, 
                Speed = 5, 
                ObjectFall = false,
                IsHit = false
            }));
            // Gap is set before Initialize for every object. Only objects added above this loop
            // get initialized, so any new balloon or fruit must be added before it.
            foreach (Fruit fruit in Fruits)
            {
                fruit.Gap = Gap;
                fruit.Initialize(Content, m_width, m_height);
            }
            foreach (Balloon balloon in Balloons)
            {
                balloon.Gap = Gap;
                balloon.Initialize(Content, m_width, m_height);
            }
            // The goal is five lives. Draw compares this value with m_livesCnt.
            m_challengeTargets = 5;
            m_challenges = Content.Load<Texture2D>("Challenges/l5"); // This Will Load Challenge For Level-5
            // After Hit This Animation Will Add On Arrows For Give Lives
            m_lifeTex = Content.Load<Texture2D>("Buttons/lives");
            // Switches this level to the lives challenge rather than a score challenge.
            m_lives = true;
            //Load Instruction Page For Level-5
            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/ins5");
            // The page is anchored at (200, 15) and sized from its texture. For example, a 600×400
            // texture at a scale of 0.5 gives a 300×200 rectangle at (100, 7 + Gap).
            m_levelsInstructionPageRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

            //If m_instructionShow Is false We Disable All Stuff and Enable Them When It Is Again True
            if (m_instructionShow == false)
            {
                // The instruction page is skipped: m_blevelIns and m_pauseBgDraw are cleared and
                // m_dragStart is set, so play starts at once.
                m_blevelIns = false;
                m_dragStart = true;
                Level.m_instructionShow = false;
                m_pauseBgDraw = false;
            }
        }

        /// <summary>
        /// This Function Draws Balloons,Fruits,Challenges,Instructions,Buttons,
        /// Score Or Sounds In Level5
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The lives icon sits at x 440, and the count that follows is drawn at (500, 28) just
            // to its right.
            spriteBatch.Draw(m_lifeTex, new Rectangle((int)(440 * m_scalingFactX), (int)(8 * m_scalingFactY + Gap), (int)(m_lifeTex.Width * m_scalingFactX), (int)(m_lifeTex.Height * m_scalingFactY)), Color.White);

            m_normalScore = m_livesCnt.ToString();
            if (m_normalScore != null)
                ScoreDraw(spriteBatch, m_normalScore, 500, 28);
            
            // Uses >= so that overshooting still counts. The !LevelSuccess guard makes the flag
            // get set only once, not on every frame.
            if (m_livesCnt >= m_challengeTargets && !LevelSuccess)
                LevelSuccess = true;
        }

        /// <summary>
        /// This Function Clears The Hit Score Text And Gives Back An Arrow After A Hit
        /// </summary>
        public override void ArrowIncDecide()
        {
            // Clears the hit text, so a hit in this level shows no score popup.
            m_scoreAftrHit = "";
            // Every hit gives back one arrow, up to a maximum of five. At five, the count stays at
            // five.
            if (m_numOfArrows < 5)
                m_numOfArrows++;
        }

        /// <summary>
        /// This Override Funtion Reseting Time ,For Challenges Of Life
        /// </summary>
        public override void ReSetTime()
        {
            // Fires only while the life challenge is off and the timer is at or below 57 seconds.
            if ( m_lifeGameTime <= System.TimeSpan.FromSeconds(57) && !m_lifeEnable)
            {
                // Once m_lifeEnable is true this branch is closed until something else clears it.
                m_lifeEnable = true;
                // Resetting to one minute also puts the timer back above the 57-second threshold.
                m_lifeGameTime = System.TimeSpan.FromMinutes(1.0);
                // The life object and its balloon are activated and set moving together.
                m_life.GameParam.IsObjectActive = true;
                m_balloon.GameParam.IsObjectActive = true;
                m_life.Move = true;
                m_balloon.Move = true;
                return;
            }           
        }

    }
}
