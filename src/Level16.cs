/*
 * Sets up a level of five balloon and fruit pairs and scores it by hat tricks. ArrowIncDecide
 * counts each hit, and every third hit adds to m_hatTrickCnt and starts the m_hatFreezCnt frame
 * counter. Draw shows the hat, the hat-trick score and one red marker per hit in the current run.
 * It keeps the three markers up for about twenty frames, then clears the run, and marks the level
 * won once six hat tricks are reached. Initialize must run before Draw, because it loads the
 * textures and builds the marker rectangles that Draw uses.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BalloonAndApple
{
	internal class Level16 : Level
	{
		/// <summary>
		/// A static constructor runs once, before the type is first used, so the shared instruction
		/// flag is set at that point and not again on later Initialize calls.
		/// </summary>
		static Level16()
		{
			Level.m_instructionShow = true;// default value for first level start
		}

		public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
		{
			base.Initialize(content, scaleX, scaleY, levelNum);
			// Each balloon is paired with the fruit added after it by ObjectId and Speed, and the
			// fruit sits 11 design units right of and 64 below its balloon (389,571 gives
			// 400,635). Coordinates are scaled first, then Gap is added to Y and the result is
			// truncated to int.
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(389f * m_scalingFactX),
				PositionY = (int)((571f * m_scalingFactY) + Gap),
				Images = m_ballArr1,
				IsObjectActive = true,
				ObjectId = 1,
				Speed = 3f,
				GameColor = new Color(232, 12, 72),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(400f * m_scalingFactX),
				PositionY = (int)((635f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/redap" },
				ObjectName = "Red",
				IsObjectActive = true,
				ObjectId = 1,
				Speed = 3f,
				ObjectFall = false,
				IsHit = false
			
			}));
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(539f * m_scalingFactX),
				PositionY = (int)((494f * m_scalingFactY) + Gap),
				Images = m_ballArr2,
				IsObjectActive = true,
				ObjectId = 2,
				Speed = 4f,
				GameColor = new Color(231, 11, 11),
				IsHit = false,
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(550f * m_scalingFactX),
				PositionY = (int)((558f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/green" },
				ObjectName = "Green",
				IsObjectActive = true,
				ObjectId = 2,
				Speed = 4f,
				ObjectFall = false,
				IsHit = false,
			}));
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(689f * m_scalingFactX),
				PositionY = (int)((431f * m_scalingFactY) + Gap),
				Images = m_ballArr3,
				IsObjectActive = true,
				ObjectId = 3,
				Speed = 5f,
				GameColor = new Color(235, 88, 15),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(700f * m_scalingFactX),
				PositionY = (int)((495f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/redap" },
				ObjectName = "Red",
				IsObjectActive = true,
				ObjectId = 3,
				Speed = 5f,
				ObjectFall = false,
				IsHit = false,
			}));
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(779f * m_scalingFactX),
				PositionY = (int)((454f * m_scalingFactY) + Gap),
				Images = m_ballArr4,
				IsObjectActive = true,
				ObjectId = 4,
				Speed = 2f,
				GameColor = new Color(153, 226, 9),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(790f * m_scalingFactX),
				PositionY = (int)((518f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/green" },
				ObjectName = "Green",
				IsObjectActive = true,
				ObjectId = 4,
				Speed = 2f,
				ObjectFall = false,
				IsHit = false,
			}));
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(939f * m_scalingFactX),
				PositionY = (int)((604f * m_scalingFactY) + Gap),
				Images = m_ballArr5,
				IsObjectActive = true,
				ObjectId = 5,
				Speed = 5f,
				GameColor = new Color(12, 139, 224),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(950f * m_scalingFactX),
				PositionY = (int)((668f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/redap" },
				ObjectName = "Red",
				IsObjectActive = true,
				ObjectId = 5,
				Speed = 5f,
				ObjectFall = false,
				IsHit = false
			}));

			// Gap is assigned before each Initialize call, so every object already holds it during
			// that call.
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
			// Six hat tricks win the level, and Draw compares m_hatTrickCnt with this value every
			// frame.
			m_challengeTargets = 6;
			m_challenges = Content.Load<Texture2D>("Challenges/l16");
            m_hat = Content.Load<Texture2D>("Buttons/rHat");
			m_enableRed = Content.Load<Texture2D>("Buttons/rh");
			// Three marker slots, 41 design units apart at x 145, 186 and 227, each sized to the
			// scaled red marker texture; Draw fills them from left to right as m_hitCnt rises.
			m_rect1 = new Rectangle((int)(145f * m_scalingFactX), (int)((79f * m_scalingFactY) + Gap), (int)(m_enableRed.Width * m_scalingFactX), (int)(m_enableRed.Height * m_scalingFactY));
			m_rect2 = new Rectangle((int)(186f * m_scalingFactX), (int)((79f * m_scalingFactY) + Gap), (int)(m_enableRed.Width * m_scalingFactX), (int)(m_enableRed.Height * m_scalingFactY));
			m_rect3 = new Rectangle((int)(227f * m_scalingFactX), (int)((79f * m_scalingFactY) + Gap), (int)(m_enableRed.Width * m_scalingFactX), (int)(m_enableRed.Height * m_scalingFactY));
			m_hitCnt = 0;

			m_levelsInstructionPage = Content.Load<Texture2D>("Ins/h6");
			m_levelsInstructionPageRect = new Rectangle((int)(200f * m_scalingFactX), (int)((15f * m_scalingFactY) + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

			// When the shared flag is already false, this sets the fields so the level opens past
			// the instruction state: m_blevelIns and m_pauseBgDraw are cleared and m_dragStart is
			// set.
			if (!m_instructionShow)
			{
				m_blevelIns = false;
				m_dragStart = true;
				m_instructionShow = false;
				m_pauseBgDraw = false;
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			spriteBatch.Draw(m_hat, new Rectangle((int)(10f * m_scalingFactX), (int)((65f * m_scalingFactY) + Gap), (int)(m_hat.Width * m_scalingFactX), (int)(m_hat.Height * m_scalingFactY)), Color.White);
			m_normalScore = m_hatTrickCnt.ToString();
			if (m_normalScore != null)
				ScoreDraw(spriteBatch, m_normalScore, 30, 87);
			// Counts above 3 can be reached by hits during the freeze; they match no case, so no
			// markers are drawn for them.
			switch (m_hitCnt)
			{
				case 1:
					spriteBatch.Draw(m_enableRed, m_rect1, Color.White);
					break;
				case 2:
					spriteBatch.Draw(m_enableRed, m_rect1, Color.White);
					spriteBatch.Draw(m_enableRed, m_rect2, Color.White);
					break;
				case 3:
					spriteBatch.Draw(m_enableRed, m_rect1, Color.White);
					spriteBatch.Draw(m_enableRed, m_rect2, Color.White);
					spriteBatch.Draw(m_enableRed, m_rect3, Color.White);
					break;
			}

			// A positive m_hatFreezCnt counts frames since a hat trick. Once it passes 20 the run
			// is cleared, unless the target has been met, in which case the three markers stay up.
			if (m_hatFreezCnt > 0)
			{
				m_hatFreezCnt++;
				if (m_hatFreezCnt > 20 && m_challengeTargets != m_hatTrickCnt)
				{
					// A count of 3 clears to 0, while hits made during the freeze carry over: 4
					// becomes 1 and 5 becomes 2.
					if (m_hitCnt % 3 == 0)
					{
						m_hitCnt = 0;
					}
					else
						m_hitCnt = m_hitCnt % 3;
					m_hatFreezCnt = 0;
				}

			}
			// The check on LevelSuccess means the flag is written only once, and later frames skip
			// the assignment.
			if (m_challengeTargets == m_hatTrickCnt && !LevelSuccess)
				LevelSuccess = true;

		}

		/// <summary>
		/// Runs for each hit. It counts the hit, shows "+1" and adds an arrow only while fewer than
		/// 5 are held, so this path never takes the count above 5.
		/// </summary>
		public override void ArrowIncDecide()
		{
			m_hitCnt++;
			m_hit1 = true;
			if (m_numOfArrows < 5)
			{
				m_numOfArrows++;
			}
			m_scoreAftrHit = "+1";
			// Every third hit forms a hat trick. The count is pinned to 3 so all three markers
			// show, and incrementing m_hatFreezCnt starts Draw's frame count. A sixth hit during
			// the freeze also gives 6 % 3 == 0 and scores again.
			if (m_hitCnt % 3 == 0)
			{
				m_hitCnt = 3;
				m_hit1 = false;
				m_hatFreezCnt++;
				m_hatTrickCnt++;
			}
		}
	}
}
