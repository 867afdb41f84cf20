/*
 * Sets up and runs the score-based level on top of Level. Initialize loads the score, best-score
 * and apple-count textures, then places five balloon-and-fruit pairs whose ObjectId and Speed
 * match. Each fruit sits 11 units right of and 64 units below its balloon in design coordinates;
 * for example, balloon 1 at 339,571 carries fruit 1 at 350,635. Draw paints the level and then the
 * score, best score and green and red apple counts. ArrowIncDecide is the per-hit scoring step: it
 * adds points, refills arrows up to a cap and counts the hit apple by colour.
 */
using System;


using System.Xml.Serialization;
using System.IO.IsolatedStorage;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


namespace BalloonAndApple
{
    class Arcade : Level
    {
        #region private fields

        private Texture2D m_bestScoreText;

        #endregion

        #region constructors

        /// <summary>
        /// Runs once, before the first use of Arcade. m_instructionShow is reached through Level,
        /// so the value it sets belongs to Level rather than to this class alone.
        /// </summary>
        static Arcade()
        {
            Level.m_instructionShow = true;
          
        }

        #endregion

        #region public methods

        /// <summary>
        /// For Loading the objects,textures,backgrounds,images.
        /// </summary>
        public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
        {

            // Called first because the lines below read Content, m_scalingFactX/Y, Gap, m_next1
            // and m_ballArr1..5, and this class sets none of them.
            base.Initialize(content, scaleX, scaleY, levelNum);

            m_scoreText = Content.Load<Texture2D>("score");
            m_bestScoreText = Content.Load<Texture2D>("bestScore");
            m_apples = Content.Load<Texture2D>("Buttons/gra");
            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/basic");

            // Every placement here follows one pattern: a design coordinate is multiplied by the
            // scaling factor, and Gap is added to Y. For example, with m_scalingFactX = 1.5 the
            // page's left edge is at 200 * 1.5 = 300. The size is the texture's own size scaled
            // the same way.
            m_levelsInstructionPageRect = new Rectangle((int)(200.0f * m_scalingFactX), (int)((15.0f * m_scalingFactY) + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));
            m_levelNumber = 33;
            m_scoreLevel = true;

            // The next-button rectangle takes its size from the m_next1 texture. Only its position
            // is fixed in design units.
            m_next = new Rectangle((int)(597.0f * m_scalingFactX), (int)((190.0f * m_scalingFactY) + Gap), (int)(m_next1.Width * m_scalingFactX), (int)(m_next1.Height * m_scalingFactY));

            // Each balloon is added just before its fruit, and both get the same ObjectId and
            // Speed. This lets the pair rise together at the same rate, for example 3 pixels per
            // frame for pair 1.
            Balloons.Add(new Balloon(new ObjectParams { PositionX = (int)(339.0f * m_scalingFactX), PositionY = (int)((571.0f * m_scalingFactY) + Gap), Images = m_ballArr1, IsObjectActive = true, ObjectId = 1, Speed = 3f, GameColor = new Color(232, 12, 72), IsHit = false }));
            // ObjectName "Green" or "Red" is the value that ArrowIncDecide later compares against
            // "Green" to choose which counter to raise.
            Fruits.Add(new Fruit(new ObjectParams { PositionX = (int)(350.0f * m_scalingFactX), PositionY = (int)((635.0f * m_scalingFactY) + Gap), Image = new string[] { "Fruits/green" }, ObjectName = "Green", IsObjectActive = true, ObjectId = 1, Speed = 3f, ObjectFall = false, IsHit = false }));
            Balloons.Add(new Balloon(new ObjectParams { PositionX = (int)(539.0f * m_scalingFactX), PositionY = (int)((494.0f * m_scalingFactY) + Gap), Images = m_ballArr2, IsObjectActive = true, ObjectId = 2, Speed = 4f, GameColor = new Color(231, 11, 11), IsHit = false }));
            Fruits.Add(new Fruit(new ObjectParams { PositionX = (int)(550.0f * m_scalingFactX), PositionY = (int)((558.0f * m_scalingFactY) + Gap), Image = new string[] { "Fruits/redap" }, ObjectName = "Red", IsObjectActive = true, ObjectId = 2, Speed = 4f, ObjectFall = false, IsHit = false }));
            Balloons.Add(new Balloon(new ObjectParams { PositionX = (int)(739.0f * m_scalingFactX), PositionY = (int)((431.0f * m_scalingFactY) + Gap), Images = m_ballArr3, IsObjectActive = true, ObjectId = 3, Speed = 5f, GameColor = new Color(235, 88, 15), IsHit = false }));
            Fruits.Add(new Fruit(new ObjectParams { PositionX = (int)(750.0f * m_scalingFactX), PositionY = (int)((495.0f * m_scalingFactY) + Gap), Image = new string[] { "Fruits/green" }, ObjectName = "Green", IsObjectActive = true, ObjectId = 3, Speed = 5f, ObjectFall = false, IsHit = false }));
            Balloons.Add(new Balloon(new ObjectParams { PositionX = (int)(939.0f * m_scalingFactX), PositionY = (int)((454.0f * m_scalingFactY) + Gap), Images = m_ballArr4, IsObjectActive = true, ObjectId = 4, Speed = 2f, GameColor = new Color(153, 226, 9), IsHit = false }));
            Fruits.Add(new Fruit(new ObjectParams { PositionX = (int)(950.0f * m_scalingFactX), PositionY = (int)((518.0f * m_scalingFactY) + Gap), Image = new string[] { "Fruits/redap" }, ObjectName = "Red", IsObjectActive = true, ObjectId = 4, Speed = 2f, ObjectFall = false, IsHit = false }));
            Balloons.Add(new Balloon(new ObjectParams { PositionX = (int)(439.0f * m_scalingFactX), PositionY = (int)((604.0f * m_scalingFactY) + Gap), Images = m_ballArr5, IsObjectActive = true, ObjectId = 5, Speed = 5f, GameColor = new Color(12, 139, 224), IsHit = false }));
            Fruits.Add(new Fruit(new ObjectParams { PositionX = (int)(450.0f * m_scalingFactX), PositionY = (int)((668.0f * m_scalingFactY) + Gap), Image = new string[] { "Fruits/green" }, ObjectName = "Green", IsObjectActive = true, ObjectId = 5, Speed = 5f, ObjectFall = false, IsHit = false }));


            // Gap is copied into each object before Initialize runs. Fruit.SetPosition uses Gap in
            // its bottom-edge test. m_width and m_height are divided by 1024 and 552 inside
            // Initialize to produce the per-object scale.
            foreach (Fruit f in Fruits)
            {
                f.Gap = Gap;
                f.Initialize(Content, m_width, m_height);
            }
            foreach (Balloon b in Balloons)
            {
                b.Gap = Gap;
                b.Initialize(Content, m_width, m_height);
            }
        }

        /// <summary>
        /// For Displaying the objects,textures,backgrounds,images
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The base level is drawn first, so the HUD sprites below are drawn after it in the
            // same batch.
            base.Draw(spriteBatch);

            // The display strings are rebuilt from the live values on every frame, so score and
            // count changes appear on the next draw.
            m_normalScore = Score.ToString();
            m_bestScore = BestScore.ToString();
            m_greenscore = m_greenAppCnt.ToString();
            m_redscore = m_redAppCnt.ToString();


            spriteBatch.Draw(m_apples, new Rectangle((int)(5.0f * m_scalingFactX), (int)((60.0f * m_scalingFactY) + Gap), (int)(m_apples.Width * m_scalingFactX), (int)(m_apples.Height * m_scalingFactY)), Color.White);
            spriteBatch.Draw(m_scoreText, new Rectangle((int)(230.0f * m_scalingFactX), (int)((7.0f * m_scalingFactY) + Gap), (int)(m_scoreText.Width * m_scalingFactX), (int)(m_scoreText.Height * m_scalingFactY)), Color.White);
            spriteBatch.Draw(m_bestScoreText, new Rectangle((int)(424.0f * m_scalingFactX), (int)((7.0f * m_scalingFactY) + Gap), (int)(m_bestScoreText.Width * m_scalingFactX), (int)(m_bestScoreText.Height * m_scalingFactY)), Color.White);

            if (m_normalScore != null)
            {
                ScoreDraw(spriteBatch, m_normalScore, 305, 21);
            }
            // Once m_fail is set and the current score has reached or passed the best, the best
            // score is raised to match. The string is refreshed so this same frame shows it. For
            // example, Score 400 with BestScore 350 gives BestScore 400.
            if (m_fail && BestScore <= Score)
            {
                BestScore = Score;
                m_bestScore = BestScore.ToString();
            }
            if (m_bestScore != null)
            {
                ScoreDraw(spriteBatch, m_bestScore, 544, 22);
            }

            if (m_greenscore != null)
            {
                ScoreDraw(spriteBatch, m_greenscore, 11, 80);
            }
            if (m_redscore != null)
            {
                ScoreDraw(spriteBatch, m_redscore, 110, 80);
            }
        }

        /// <summary>
        /// Called when a hit scores, and relies on ObjectName having been set to the hit fruit's
        /// name beforehand. Each call adds 50 points.
        /// </summary>
        public override void ArrowIncDecide()
        {
            Score += 50;
            // Arrows are refilled by one per hit but capped at 5. So 4 becomes 5, and 5 stays at
            // 5.
            if (m_numOfArrows < 5)
            {
                m_numOfArrows++;
            }
            // Only the exact string "Green" raises the green count. Any other value, including an
            // empty string, is counted as red.
            if (ObjectName == "Green")
            {
                m_greenAppCnt++;
            }
            else
            {
                m_redAppCnt++;
            }

            m_scoreAftrHit = "+1";
            // ObjectName is cleared once the hit is counted, so a later call sees an empty name
            // unless it is set again.
            ObjectName = String.Empty;


        }
        #endregion
    }

}
