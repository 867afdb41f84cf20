/*
 * Sets up a level of five balloons, each lifting a fruit (three green, two red), and scores it by
 * hat tricks, meaning three green fruits hit in a row. ArrowIncDecide reads the inherited
 * ObjectName and compares it with the fruit names used here. It counts green hits in m_hitCnt,
 * adds or removes arrows, and sets m_fail when a red fruit is hit during a streak. Draw lights up
 * to three streak slots from m_hitCnt and keeps them lit for a short freeze after each hat trick
 * before clearing them. It sets LevelSuccess once m_hatTrickCnt reaches the target of five.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BalloonAndApple
{
    /// <summary>
    /// A level that adds a hat-trick rule on top of the shared Level behaviour.
    /// </summary>
    class Level13 : Level
    {
        /// <summary>
        /// A static constructor runs once, before the first use of Level13, so the instruction flag
        /// it sets is not set again when the level is replayed.
        /// </summary>
        static Level13()
        {
            m_instructionShow = true;
        }

        public override void Initialize(ContentManager content, float scaleX, float scaleY,int levelNum)
        {
            // Runs before any use below of the scaling factors, Gap, Content or the balloon image
            // arrays.
            base.Initialize(content, scaleX, scaleY,levelNum);
            // Positions are design units multiplied by the scaling factors, with Gap added to Y
            // only. Each fruit sits 11 units right of and 64 units below its balloon, and shares
            // that balloon's ObjectId and Speed. For example, balloon 1 at (389, 571) pairs with
            // fruit 1 at (400, 635).
            Balloons.Add(new Balloon(new ObjectParams
                {
                    PositionX = (int)(389 * m_scalingFactX),
                    PositionY = (int)(571 * m_scalingFactY + Gap),
                    Images = m_ballArr1,
                    IsObjectActive = true,
                    ObjectId = 1,
                    Speed = 3,
                    GameColor = new Color(232, 12, 72),
                    IsHit = false
                }));
            // Fruits 1, 3 and 5 are green and fruits 2 and 4 are red, so a hat trick can come only
            // from the three green ones.
            Fruits.Add(new Fruit(new ObjectParams
                {
                    PositionX = (int)(400 * m_scalingFactX),
                    PositionY = (int)(635 * m_scalingFactY + Gap),
                    Image = new string[1] { "Fruits/green" },
                    ObjectName = "Green",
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
                Images = m_ballArr3,
                IsObjectActive = true,
                ObjectId = 2,
                Speed = 4,
                GameColor = new Color(235, 88, 15),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(550 * m_scalingFactX),
                PositionY = (int)(558 * m_scalingFactY + Gap),
                Image = new string[1] { "Fruits/redap" },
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
                Images = m_ballArr5,
                IsObjectActive = true,
                ObjectId = 3,
                Speed = 5,
                GameColor = new Color(12, 139, 224),
                IsHit = false
            }));

            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(700 * m_scalingFactX),
                PositionY = (int)(495 * m_scalingFactY + Gap),
                Image = new string[1] { "Fruits/green" },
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
                Images = m_ballArr6,
                IsObjectActive = true,
                ObjectId = 4,
                Speed = 2,
                GameColor = new Color(121, 13, 228),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(790 * m_scalingFactX),
                PositionY = (int)(518 * m_scalingFactY + Gap),
                Image = new string[1] { "Fruits/redap" },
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
                Images = m_ballArr2,
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5,
                GameColor = new Color(231, 11, 11),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(950 * m_scalingFactX),
                PositionY = (int)(668 * m_scalingFactY + Gap),
                Image = new string[1] { "Fruits/green" },
                ObjectName = "Green",
                IsObjectActive = true,
                ObjectId = 5,
                Speed = 5,
                ObjectFall = false,
                IsHit = false
            }));
            // Each fruit and balloon is given the level's Gap before its own Initialize is called
            // with the screen size.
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

            // Counted in hat tricks (see m_hatTrickCnt in Draw), not in points.
            m_challengeTargets = 5;

            m_hat = Content.Load<Texture2D>("Buttons/gHat");
            m_enableGreen = Content.Load<Texture2D>("Buttons/gh");
            m_challenges = Content.Load<Texture2D>("Challenges/l13");

            // The three streak slots share a Y position and are 41 design units apart (145, 186,
            // 227). Each slot is as large as the scaled indicator texture.
            m_rect1 = new Rectangle((int)(145 * m_scalingFactX), (int)(79 * m_scalingFactY + Gap), (int)(m_enableGreen.Width * m_scalingFactX), (int)(m_enableGreen.Height * m_scalingFactY));
            m_rect2 = new Rectangle((int)(186 * m_scalingFactX), (int)(79 * m_scalingFactY + Gap), (int)(m_enableGreen.Width * m_scalingFactX), (int)(m_enableGreen.Height * m_scalingFactY));
            m_rect3 = new Rectangle((int)(227 * m_scalingFactX), (int)(79 * m_scalingFactY + Gap), (int)(m_enableGreen.Width * m_scalingFactX), (int)(m_enableGreen.Height * m_scalingFactY));
            m_hitCnt = 0;
            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/h3");
            m_levelsInstructionPageRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));
            // When the static flag is already cleared, the instruction page is skipped:
            // instructions are off, dragging is enabled and the paused background is not drawn.
            if (!m_instructionShow)
            {
                m_blevelIns = false;
                m_dragStart = true;
                m_instructionShow = false;
                m_pauseBgDraw = false;
            }
        }

        /// <summary>
        /// Draws the shared level first, then the hat icon, the hat-trick count and the streak
        /// slots on top. It also advances the post-hat-trick freeze and checks for success on every
        /// call.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The value shown next to the hat is the number of completed hat tricks.
            m_normalScore = m_hatTrickCnt.ToString();
            spriteBatch.Draw(m_hat, new Rectangle((int)(10 * m_scalingFactX), (int)(65 * m_scalingFactY + Gap), (int)(m_hat.Width * m_scalingFactX), (int)(m_hat.Height * m_scalingFactY)), Color.White);
            if (m_normalScore != null)
            {
                ScoreDraw(spriteBatch, m_normalScore, 35, 90);
            }
            // Slots fill left to right, one per consecutive green hit. A value of 0, or any value
            // above 3, draws no slots.
            switch (m_hitCnt)
            {
                case 1: spriteBatch.Draw(m_enableGreen, m_rect1, Color.White);
                    break;

                case 2: spriteBatch.Draw(m_enableGreen, m_rect1, Color.White);
                    spriteBatch.Draw(m_enableGreen, m_rect2, Color.White);
                    break;

                case 3: spriteBatch.Draw(m_enableGreen, m_rect1, Color.White);
                    spriteBatch.Draw(m_enableGreen, m_rect2, Color.White);
                    spriteBatch.Draw(m_enableGreen, m_rect3, Color.White);
                    break;
            }
            // m_hatFreezCnt counts frames. ArrowIncDecide raises it above zero after a hat trick,
            // and each Draw call then adds one. Once it passes 20, about twenty Draw calls later,
            // the slots are reset.
            if (m_hatFreezCnt > 0)
            {
                m_hatFreezCnt++;
                // The reset is skipped once the hat-trick total equals the target, so all three
                // slots stay lit at the end of the level.
                if (m_hatFreezCnt > 20 && (m_challengeTargets != m_hatTrickCnt))
                {
                    m_hatFreezCnt = 0;
                    // After a hat trick m_hitCnt is pinned at 3, so 3 % 3 gives 0 and every slot
                    // clears. If a further green was hit during the freeze, m_hitCnt is 4, and 4 %
                    // 3 leaves one slot lit, carrying that hit into the next streak.
                    if (m_hitCnt % 3 == 0)
                        m_hitCnt = 0;
                    else
                        m_hitCnt %= 3;
                }
            }
            // The !LevelSuccess test sets the flag only once, on the first frame the target is
            // met.
            if (m_challengeTargets == m_hatTrickCnt && !LevelSuccess)
            {
                LevelSuccess = true;
            }

        }

        /// <summary>
        /// Applies the effect of a hit on the fruit named by ObjectName.
        /// </summary>
        public override void ArrowIncDecide()
        {
            if (ObjectName == "Green")
            {
                m_hitCnt++;
                m_hit1 = true;
                // A green hit gives back one arrow, capped at 5.
                if (m_numOfArrows < 5)
                {
                    m_numOfArrows++;
                }
                m_scoreAftrHit = "+1";
            }
            else
            {
                // m_hit1 is set by each green hit and cleared by each hat trick. So a red hit
                // fails the level only while a streak is in progress, not right after a completed
                // hat trick.
                if (m_hit1)
                {
                    m_fail = true;
                }
                // A red hit costs an arrow, but the count never goes below zero.
                if (m_numOfArrows > 0)
                {
                    m_numOfArrows--;
                }
                m_scoreAftrHit = "";
            }

            // Tested after the increment. The third green in a row gives m_hitCnt 3, and 3 % 3 ==
            // 0 counts a hat trick. A fourth green during the freeze gives 4 and counts nothing,
            // while a sixth would give 6 and count another.
            if (ObjectName == "Green" && m_hitCnt % 3 == 0)
            {
                m_hit1 = false;
                m_hatTrickCnt++;
                // Pinned to 3 so that all three slots draw during the freeze, whatever multiple of
                // three was reached.
                m_hitCnt = 3;
                // Starts the freeze that Draw advances and then ends.
                m_hatFreezCnt++;
            }
        }
    }
}
