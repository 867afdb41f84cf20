/*
 * Runs a timed level in which only red apples count. Five balloon–fruit pairs are laid out as in
 * the other levels, with three red fruits and two green ones. The player has m_timeRemaing to
 * reach exactly m_challengeTargets red hits. Draw drives the countdown: while m_timerShow is on,
 * it subtracts elapsed game time, draws the red tally and an mm:ss clock, flashes the timer icon
 * in the last ten seconds, and sets m_fail or LevelSuccess. ArrowIncDecide rewards a red hit with
 * a tally point and an arrow, and takes an arrow away for any other ObjectName.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace BalloonAndApple
{
    class Level11 : Level
    {
        /// <summary>
        /// Sets the shared static m_instructionShow before the first Level11 is used, so the first
        /// Initialize does not take the skip block.
        /// </summary>
        static Level11()
        {
            m_instructionShow = true;
        }
        public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
        {
            base.Initialize(content, scaleX, scaleY, levelNum);
            // Design coordinates are scaled by m_scalingFactX and m_scalingFactY, with Gap added
            // to Y. Each fruit is 11 units right of and 64 below the balloon with the same
            // ObjectId and Speed.
            this.Balloons.Add(new Balloon(new ObjectParams()
            {
                PositionX = (int)(389 * m_scalingFactX),
                PositionY = (int)(571 * m_scalingFactY + Gap),
                Images = m_ballArr6,
                IsObjectActive = true,
                ObjectId = 1,
                Speed = 3f,
                GameColor = new Color(121, 13, 228),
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
                Images = m_ballArr3,
                IsObjectActive = true,
                ObjectId = 2,
                Speed = 4f,
                GameColor = new Color(235, 88, 15),
                IsHit = false
            }));

            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(550 * m_scalingFactX),
                PositionY = (int)(558 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/green" },
                ObjectName = "Green",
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
                Images = m_ballArr2,
                IsObjectActive = true,
                ObjectId = 3,
                Speed = 5f,
                GameColor = new Color(231, 11, 11),
                IsHit = false
            }));

            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(700 * m_scalingFactX),
                PositionY = (int)(495 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/redap" },
                ObjectName = "Red",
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
                Images = m_ballArr1,
                IsObjectActive = true,
                ObjectId = 4,
                Speed = 2f,
                GameColor = new Color(232, 12, 72),
                IsHit = false
            }));


            Fruits.Add(new Fruit(new ObjectParams()
            {
                PositionX = (int)(790 * m_scalingFactX),
                PositionY = (int)(518 * m_scalingFactY + Gap),
                Image = new string[] { "Fruits/green" },
                ObjectName = "Green",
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
                Image = new string[] { "Fruits/redap" },
                ObjectName = "Red",
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5f,
                ObjectFall = false,
                IsHit = false,
            }
               ));


            // Every object receives Gap before its own Initialize.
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
            // TimeSpan.FromMinutes(1.30) is 1.3 minutes, which is 78 seconds, so the clock reads
            // 01:18 on the first frame.
            m_timeRemaing = TimeSpan.FromMinutes(1.30);
            // Draw tests for equality with this value, so success needs exactly 15 red hits.
            m_challengeTargets = 15;
            m_challenges = Content.Load<Texture2D>("Challenges/l11");

            // Icon drawn beside the red tally at design x 620.
            m_redApple = Content.Load<Texture2D>("Buttons/ra");

            // Two icon frames. Draw shows index 0 while time is plentiful and alternates between
            // indexes 0 and 1 in the last ten seconds. The list is rebuilt on every Initialize.
            m_timerTextList = new List<Texture2D>();
            m_timerTextList.Add(Content.Load<Texture2D>("Buttons/timer"));
            m_timerTextList.Add(Content.Load<Texture2D>("Buttons/timer1"));

            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/h1");
            m_levelsInstructionPageRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

            // With m_instructionShow false, the instruction page and paused background are
            // switched off.
            if (!m_instructionShow)
            {
                m_blevelIns = false;
                m_instructionShow = false;
                m_pauseBgDraw = false;
            }
        }
        /// <summary>
        /// The clock advances inside Draw: each call subtracts gameTime.ElapsedGameTime, but only
        /// while m_timerShow is set. gameTime is not a parameter here.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (m_timerShow)
            {
                m_timeRemaing -= gameTime.ElapsedGameTime;
            }

            base.Draw(spriteBatch);

            m_normalScore = m_redAppCnt.ToString();
            string timerdisply;
            // The clock uses the Minutes and Seconds components, each padded to two digits. 78
            // seconds shows as "01:18"; 9.6 seconds shows as "00:09", because Seconds drops the
            // fraction.
            int time = m_timeRemaing.Minutes;
            timerdisply = time.ToString("00") + ":" + m_timeRemaing.Seconds.ToString("00");
            spriteBatch.Draw((m_redApple), new Rectangle((int)(620 * m_scalingFactX), (int)(8 * m_scalingFactY + Gap),
                                    (int)(m_redApple.Width * m_scalingFactX), (int)(m_redApple.Height * m_scalingFactY)), Color.White);


            if (m_normalScore != null)
            {
                ScoreDraw(spriteBatch, m_normalScore, 690, 28);
            }

            // In the last ten seconds, m_frames counts Draw calls, and every tenth call moves
            // m_randomFrame on. When it reaches 2 it is reset to 0, so the icon switches frames
            // every ten calls. Both frames are sized from frame 0.
            if (!m_timeExhaust)
            {
                spriteBatch.Draw((m_timerTextList[0]), new Rectangle((int)(15 * m_scalingFactX), (int)(60 * m_scalingFactY + Gap),
                                                           (int)(m_timerTextList[0].Width * m_scalingFactX), (int)(m_timerTextList[0].Height * m_scalingFactY)), Color.White);
            }
            else
            {
                m_frames++;
                spriteBatch.Draw((m_timerTextList[m_randomFrame]), new Rectangle((int)(15 * m_scalingFactX), (int)(60 * m_scalingFactY + Gap),
                                                           (int)(m_timerTextList[0].Width * m_scalingFactX), (int)(m_timerTextList[0].Height * m_scalingFactY)), Color.White);
                if (m_frames % 10 == 0)
                {
                    m_randomFrame++;
                }

                if (m_randomFrame > 1)
                {
                    m_randomFrame = 0;
                }
            }
            spriteBatch.DrawString(m_font, timerdisply, new Vector2(75 * m_scalingFactX, (78 * m_scalingFactY + Gap)), Color.White);

            // Once the clock is below zero, the level fails unless the red tally is exactly the
            // target. The clock is then pinned at zero, flashing stops, and the early return skips
            // the success check for that frame. While m_timerShow stays on, the next Draw takes
            // the clock below zero again and re-enters this branch.
            if (m_timeRemaing < TimeSpan.Zero)
            {
                if (m_challengeTargets != m_redAppCnt)
                {
                    m_fail = true;
                }
                m_timeRemaing = TimeSpan.Zero;
                m_timeExhaust = false;
                return;
            }

            // Starts the flashing icon at ten seconds or less. The flag is only set here, so this
            // happens once per countdown.
            if (m_timeRemaing <= TimeSpan.FromSeconds(10) && !m_timeExhaust)
            {
                m_timeExhaust = true;
            }

            // Equality, not a minimum: 15 red hits sets LevelSuccess, and the !LevelSuccess test
            // keeps the flag from being written again.
            if (m_challengeTargets == m_redAppCnt && !LevelSuccess)
            {
                LevelSuccess = true;
            }
        }

        /// <summary>
        /// A "Red" hit adds to m_redAppCnt, adds an arrow unless five are held, and shows "+1". Any
        /// other name clears the popup and removes an arrow but never goes below zero, so a green
        /// hit with no arrows leaves zero.
        /// </summary>
        public override void ArrowIncDecide()
        {
            if (ObjectName == "Red")
            {
                m_redAppCnt++;

                if (m_numOfArrows < 5)
                {
                    m_numOfArrows++;
                }
                m_scoreAftrHit ="+1";
            }
            else
            {
                m_scoreAftrHit = "";
                if (m_numOfArrows > 0)
                {
                    m_numOfArrows--;
                }
            }
        }
    }
}
