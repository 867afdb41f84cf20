using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace BalloonAndApple
{
    // ReSharper disable once InconsistentNaming
    /// This Class Basically For 24-PiecesMode
    /// This Contains Some Apples In Balloons
    /// This Is Based On Some Score Challenge
    /// This Class contains Some Apples In Balloons
    /// If You Achieve This Challenge You Will Successfully Complete Level-6
    class Level6 : Level
    {        
        /// <summary>
        /// Runs once per process, before the first Level6 is created. It sets the shared
        /// m_instructionShow back to true, so the first visit to this level shows its instruction
        /// page.
        /// </summary>
        static Level6()
        {
            // We Assign Static Value For Static Property Instructions
            //That Show This Class is Called First Time
            m_instructionShow = true;
        }

        /// <summary>
        /// This Function Initiate Balloons,Fruits,Challenges,Instructions,Buttons,
        /// Score Or Sounds In Level6
        /// </summary>
        /// <param name="content"></param>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="levelNum"></param>
        public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
        {
            // This call must stay first, because the placements below read m_scalingFactX,
            // m_scalingFactY, Gap and the m_ballArr arrays.
            base.Initialize(content, scaleX, scaleY, levelNum);
            // The layout matches the other levels, but the apples alternate: ObjectIds 1, 3 and 5
            // are red and 2 and 4 are green. Only red apples score here, so changing an ObjectName
            // changes how many targets count.
            Balloons.Add(new Balloon(new ObjectParams
            {
                PositionX = (int)(389 * m_scalingFactX), 
                PositionY = (int)(571 * m_scalingFactY + Gap),
                Images = m_ballArr1, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 1,
                Speed = 3, 
                GameColor = new Color(232, 12, 72),
                IsHit = false
            }));
            // Sits 11 units right of and 64 below balloon 1 (389→400, 571→635), with the same
            // ObjectId and Speed. Keep the pair in step.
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
                GameColor = new Color(231, 11, 11),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(550 * m_scalingFactX), 
                PositionY = (int)(558 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/green" }, //Takes Image For Apple
                ObjectName = "Green", 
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
                Images = m_ballArr3, //Pass image for ArrayofBalloon
                IsObjectActive = true, 
                ObjectId = 3, 
                Speed = 5,
                GameColor = new Color(235, 88, 15),
                IsHit = false
            }));
            Fruits.Add(new Fruit(new ObjectParams
            {
                PositionX = (int)(700 * m_scalingFactX),
                PositionY = (int)(495 * m_scalingFactY + Gap), 
                Image = new string[1] { "Fruits/redap" }, //Takes Image For Apple
                ObjectName = "Red", 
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
                Image = new string[1] { "Fruits/green" }, //Takes Image For Apple
                ObjectName = "Green", 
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
                Image = new string[1] { "Fruits/redap" }, //Takes Image For Apple
                ObjectName = "Red", 
                IsObjectActive = true, 
                ObjectId = 5, 
                Speed = 5, 
                ObjectFall = false,
                IsHit = false
            }));
            // Gap is assigned before Initialize. Only objects added above this loop are
            // initialized, so new pairs must go before it.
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
            // The score goal. At 50 points per red apple, 10 red hits reach exactly 500.
            m_challengeTargets = 500;
            // Loads the challenge art for this level.
            m_challenges = Content.Load<Texture2D>("Challenges/l6");
            m_redApple = Content.Load<Texture2D>("Buttons/ra");
            m_scoreText = Content.Load<Texture2D>("score");
            // Marks this as a score-challenge level.
            m_scoreLevel = true;
            //Load Instruction Page For Level-6
            m_levelsInstructionPage = Content.Load<Texture2D>("Ins/ins6");
            // The page is anchored at (200, 15 + Gap) and sized from its texture times the scale
            // factors.
            m_levelsInstructionPageRect = new Rectangle((int)(200 * m_scalingFactX), (int)(15 * m_scalingFactY + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

            //If m_instructionShow Is false We Disable All Stuff and Enable Them When It Is Again True
            if (m_instructionShow == false)
            {
                // The instruction page is skipped: m_blevelIns and m_pauseBgDraw are cleared and
                // m_dragStart is set.
                m_blevelIns = false;
                m_dragStart = true;
                Level.m_instructionShow = false;
                m_pauseBgDraw = false;
            }
        }

        /// <summary>
        /// This Function Draws Balloons,Fruits,Challenges,Instructions,Buttons,
        /// Score Or Sounds In Level6
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The red-apple icon sits at x 630, and its counter is drawn at (690, 28) just to its
            // right.
            spriteBatch.Draw(m_redApple, new Rectangle((int)(630 * m_scalingFactX), (int)(8 * m_scalingFactY + Gap), (int)(m_redApple.Width * m_scalingFactX), (int)(m_redApple.Height * m_scalingFactY)), Color.White);
            // The "score" label sits at (15, 60), and the total is drawn at (90, 74) beside it.
            spriteBatch.Draw(m_scoreText, new Rectangle((int)(15 * m_scalingFactX), (int)(60 * m_scalingFactY + Gap), (int)(m_scoreText.Width * m_scalingFactX), (int)(m_scoreText.Height * m_scalingFactY)), Color.White);

            m_normalScore = m_redAppCnt.ToString();
            if (m_normalScore != null)
                ScoreDraw(spriteBatch, m_normalScore, 690, 28);

            m_bestScore = Score.ToString();
            if (m_bestScore != null)
                ScoreDraw(spriteBatch, m_bestScore, 90, 74);           
            // Uses >= so that overshooting, for example 550, still passes. The guard sets the flag
            // only once.
            if (Score >= m_challengeTargets && !LevelSuccess)
                LevelSuccess = true;
        }

        /// <summary>
        /// This Function Gives Back An Arrow And Adds Score When A Red Apple Is Hit,
        /// Otherwise It Takes An Arrow Away
        /// </summary>
        public override void ArrowIncDecide()
        {
            // An ordinal, case-sensitive match. It must equal the ObjectName given to the red
            // fruits above exactly.
            if (ObjectName == "Red")
            {
                // Arrows go back up to a maximum of five and never past it.
                if (m_numOfArrows < 5)
                    m_numOfArrows++;
                // Each red hit adds 50 to Score and 1 to the on-screen red count.
                Score += 50;
                m_redAppCnt++;
                m_scoreAftrHit = "+20";
            }
            else
            {
                // A green hit shows no popup and costs an arrow, but never takes the count below
                // zero.
                m_scoreAftrHit = "";
                if (m_numOfArrows > 0)
                    m_numOfArrows--;
            }
        }
       
    }
}
