/*
 * Builds the tenth level. It uses the same five balloon–fruit positions and speeds as the first
 * level, with a different mix of colours, and adds a lives counter. Initialize loads the
 * challenge, apple and lives textures and sets m_lives. Draw shows the red, green and lives counts
 * and marks success only when at least 50 apples have been hit and m_livesCnt is at least 10.
 * ArrowIncDecide tallies each hit by colour. ReSetTime reactivates the m_life and m_balloon
 * objects once m_lifeGameTime is at or under 57 seconds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BalloonAndApple
{
    class Level10 : Level
    {
        /// <summary>
        /// Text form of m_livesCnt. It is rebuilt on every Draw and drawn at design x 800.
        /// </summary>
        private String m_livesStr;
        /// <summary>
        /// Sets the shared static m_instructionShow before the first Level10 is used, so the skip
        /// block in Initialize is not taken on that first run.
        /// </summary>
        static Level10()
        {
            m_instructionShow = true;
        }
        public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
        {
            base.Initialize(content, scaleX, scaleY, levelNum);
            // Placement works as in the other levels: design coordinates times the scale factors,
            // with Gap added to Y. Each fruit is 11 units right of and 64 units below its balloon
            // and shares that balloon's ObjectId and Speed.
            this.Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(389 * m_scalingFactX),
                PositionY = (int)(571 * m_scalingFactY + Gap),
                Images = m_ballArr1,
                IsObjectActive = true,
                ObjectId = 1,
                Speed = 3f,
                GameColor = new Color(232, 12, 72),
                IsHit = false
            }));


            this.Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(400 * m_scalingFactX),
                PositionY = (int)(635 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/redap" },
                ObjectName = "Red",
                IsObjectActive = true,
                ObjectId = 1,
                Speed = 3f,
                ObjectFall = false,
                IsHit = false,
            }
                ));

            Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(539 * m_scalingFactX),
                PositionY = (int)(494 * m_scalingFactY + Gap),
                Images = m_ballArr6,
                IsObjectActive = true,
                ObjectId = 2,
                Speed = 4f,
                GameColor = new Color(121, 13, 228),
                IsHit = false
            }));

            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(550 * m_scalingFactX),
                PositionY = (int)(558 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/redap" },
                ObjectName = "Red",
                IsObjectActive = true,
                ObjectId = 2,
                Speed = 4f,
                ObjectFall = false,
                IsHit = false,
            }
                ));

            Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(689 * m_scalingFactX),
                PositionY = (int)(431 * m_scalingFactY + Gap),
                Images = m_ballArr4,
                IsObjectActive = true,
                ObjectId = 3,
                Speed = 5f,
                GameColor = new Color(153, 226, 9),
                IsHit = false
            }));

            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(700 * m_scalingFactX),
                PositionY = (int)(495 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/green" },
                ObjectName = "Green",
                IsObjectActive = true,
                ObjectId = 3,
                Speed = 5f,
                ObjectFall = false,
                IsHit = false,
            }
               ));

            Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(779 * m_scalingFactX),
                PositionY = (int)(454 * m_scalingFactY + Gap),
                Images = m_ballArr3,
                IsObjectActive = true,
                ObjectId = 4,
                Speed = 2f,
                GameColor = new Color(235, 88, 15),
                IsHit = false
            }));


            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(790 * m_scalingFactX),
                PositionY = (int)(518 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/redap" },
                ObjectName = "Red",
                IsObjectActive = true,
                ObjectId = 4,
                Speed = 2f,
                ObjectFall = false,
                IsHit = false,
            }
                ));



            Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(939 * m_scalingFactX),
                PositionY = (int)(604 * m_scalingFactY + Gap),
                Images = m_ballArr5,
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5f,
                GameColor = new Color(12, 139, 224),
                IsHit = false
            }));


            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(950 * m_scalingFactX),
                PositionY = (int)(668 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/green" },
                ObjectName = "Green",
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5f,
                ObjectFall = false,
                IsHit = false,
            }
               ));


            // Gap is copied onto each fruit and balloon before its Initialize call.
            foreach (Fruit fruit in Fruits)
            {
                fruit.Gap = Gap;
                fruit.Initialize(Content, m_width, m_height);
            }

            foreach (Balloon ball in Balloons)
            {
                ball.Gap = Gap;
                ball.Initialize(Content, m_width, m_height);
            }

            m_challenges = Content.Load<Texture2D>("Challenges/l10");

            m_lifeTex = Content.Load<Texture2D>("Buttons/lives");
            // Both icons are loaded here because Draw sizes them from their Width and Height on
            // every frame.
            m_apples = Content.Load<Texture2D>("Buttons/gra");
            m_lives = true;

            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/ins10");
            // The panel is placed at design point (200, 15) and sized from its texture dimensions
            // times the scale factors.
            m_levelsInstructionPageRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

            // With m_instructionShow false, the instructions and paused background are turned off
            // and m_dragStart is turned on, so play starts immediately.
            if (!m_instructionShow)
            {
                m_blevelIns = false;
                m_dragStart = true;
                m_instructionShow = false;
                m_pauseBgDraw = false;
            }
        }
        /// <summary>
        /// All three counters are converted to strings every frame. The apple icon is at design x
        /// 580, green at 600, red at 690, the lives icon at 740 and the lives count at 800, all
        /// near the top of the screen.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            m_normalScore = m_redAppCnt.ToString();
            m_bestScore = m_greenAppCnt.ToString();
            m_livesStr = m_livesCnt.ToString();

            spriteBatch.Draw(m_apples, new Rectangle((int)(580 * m_scalingFactX), (int)(8 * m_scalingFactY + Gap),
                                    (int)(m_apples.Width * m_scalingFactX), (int)(m_apples.Height * m_scalingFactY)), Color.White);

            spriteBatch.Draw(m_lifeTex, new Rectangle((int)(740 * m_scalingFactX), (int)(8 * m_scalingFactY + Gap),
                                   (int)(m_lifeTex.Width * m_scalingFactX), (int)(m_lifeTex.Height * m_scalingFactY)), Color.White);

            if (m_normalScore != null)
            {
                ScoreDraw(spriteBatch, m_normalScore, 690, 28);
            }
            if (m_bestScore != null)
            {
                ScoreDraw(spriteBatch, m_bestScore, 600, 28);
            }
            if (m_livesStr != null)
            {
                ScoreDraw(spriteBatch, m_livesStr, 800, 28);
            }

            // The target here is the literal 50, not m_challengeTargets, and both conditions must
            // hold in the same frame. 50 apples with 9 lives does not finish the level; 30 green
            // plus 20 red with 10 lives does.
            if (!LevelSuccess && ((m_greenAppCnt + m_redAppCnt) >= 50) && (m_livesCnt >= 10))
            {

                LevelSuccess = true;
            }
        }
        /// <summary>
        /// Adds an arrow unless five are held, then credits green when ObjectName is "Green" and
        /// red otherwise. This version sets no popup text, and it clears ObjectName afterwards, so
        /// a repeated call with no new name counts as red.
        /// </summary>
        public override void ArrowIncDecide()
        {
            if (m_numOfArrows < 5)
            {
                m_numOfArrows++;
            }

            if (ObjectName == "Green")
            {
                m_greenAppCnt++;
            }
            else
            {
                m_redAppCnt++;
            }

            ObjectName = string.Empty;
        }
        /// <summary>
        /// The body runs only when m_lifeGameTime is 57 seconds or less and m_lifeEnable is off. It
        /// sets m_lifeEnable, sets m_lifeGameTime back to one minute, and makes m_life and
        /// m_balloon active and moving. Later calls skip the body for as long as m_lifeEnable stays
        /// true.
        /// </summary>
        public override void ReSetTime()
        {
            if (m_lifeGameTime <= TimeSpan.FromSeconds(57) && !m_lifeEnable)
            {
                m_lifeEnable = true;
                m_lifeGameTime = TimeSpan.FromMinutes(1);
                m_life.GameParam.IsObjectActive = true;
                m_balloon.GameParam.IsObjectActive = true;

                m_life.Move = true;
                m_balloon.Move = true;
            }
        }
    }
}
