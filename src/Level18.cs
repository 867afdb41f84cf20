/*
 * Runs a timed level in which the goal is to bring m_livesCnt up to ten before a three-minute
 * clock runs out. Initialize places five balloon and fruit pairs and loads the lives icon and the
 * two timer images. Each Draw call takes the elapsed game time off the clock and shows the lives
 * count and the time as mm:ss. In the last ten seconds it flickers the timer icon. At zero, the
 * level fails unless the lives count has reached the target. ReSetTime turns the life and balloon
 * objects back on once m_lifeGameTime drops to 57 seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;


namespace BalloonAndApple
{
	internal class Level18 : Level
	{
		static Level18()
		{
			// Runs once, before the type is first used, so the shared flag is set only then and
			// not on every Initialize.
			Level.m_instructionShow = true;// default value for first level start
		}

		public override void Initialize(ContentManager content, float scaleX, float scaleY, int levelNum)
		{
			base.Initialize(content, scaleX, scaleY, levelNum);
			// Each balloon is paired with the next fruit by ObjectId and Speed, and the fruit is
			// offset 11 units right and 64 down (689,431 gives 700,495). Y is scaled, then Gap is
			// added and the result is truncated.
			Balloons.Add(new Balloon(new ObjectParams
			{
				PositionX = (int)(389f * m_scalingFactX),
				PositionY = (int)((571f * m_scalingFactY) + Gap),
				Images = m_ballArr3,
				IsObjectActive = true,
				ObjectId = 1,
				Speed = 3f,
				GameColor = new Color(235, 88, 15),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(400f * m_scalingFactX),
				PositionY = (int)((635f * m_scalingFactY)+Gap),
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
				Image = new string[] { "Fruits/redap" },
				ObjectName = "Red",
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
				Images = m_ballArr1,
				IsObjectActive = true,
				ObjectId = 3,
				Speed = 5f,
				GameColor = new Color(232, 12, 72),
				IsHit = false
			}));
			Fruits.Add(new Fruit(new ObjectParams
			{
				PositionX = (int)(700f * m_scalingFactX),
				PositionY = (int)((495f * m_scalingFactY) + Gap),
				Image = new string[] { "Fruits/green" },
				ObjectName = "Green",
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
				Image = new string[] { "Fruits/redap" },
				ObjectName = "Red",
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
				Image = new string[] { "Fruits/green" },
				ObjectName = "Green",
				IsObjectActive = true,
				ObjectId = 5,
				Speed = 5f,
				ObjectFall = false,
				IsHit = false
			}));

			// Gap is assigned before each Initialize call, so every object holds it during that
			// call.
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
			// Here the target is compared with m_livesCnt, not with hat tricks, in both the
			// success check and the fail check.
			m_challengeTargets = 10;
			m_lifeTex = Content.Load<Texture2D>("Buttons/lives");
			m_lives = true;
			// The countdown starts at 3:00 and is reduced in Draw.
			m_timeRemaing = TimeSpan.FromMinutes(3.0);
			m_challenges = Content.Load<Texture2D>("Challenges/l18");

			// Index 0 is the steady timer icon, and both entries are candidates for the flicker in
			// the last ten seconds.
			m_timerTextList = new List<Texture2D>();
			m_timerTextList.Add(Content.Load<Texture2D>("Buttons/timer"));
			m_timerTextList.Add(Content.Load<Texture2D>("Buttons/timer1"));

			m_levelsInstructionPage = Content.Load<Texture2D>("Ins/h8");
			m_levelsInstructionPageRect = new Rectangle((int)(200f * m_scalingFactX), (int)((15f * m_scalingFactY) + Gap), (int)(m_levelsInstructionPage.Width * m_scalingFactX), (int)(m_levelsInstructionPage.Height * m_scalingFactY));

			// If the shared flag is already false, the level starts past the instruction state:
			// m_blevelIns and m_pauseBgDraw are cleared and m_dragStart is set.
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
			// The clock runs only while m_timerShow is set. Because it is reduced per Draw call,
			// it advances with each frame's ElapsedGameTime.
			if (m_timerShow)
			{
				m_timeRemaing -= gameTime.ElapsedGameTime;
			}
			// Only minutes and seconds are formatted, each padded to two digits, so 125 seconds
			// left shows as "02:05".
			string timeString = m_timeRemaing.Minutes.ToString("00") + ":" + m_timeRemaing.Seconds.ToString("00");

			spriteBatch.Draw(m_lifeTex, new Rectangle((int)(570f * m_scalingFactX), (int)((8f * m_scalingFactY) + Gap), (int)(m_lifeTex.Width * m_scalingFactX), (int)(m_lifeTex.Height * m_scalingFactY)), Color.White);
			string livesStr = m_livesCnt.ToString();
			if (livesStr != null)
				ScoreDraw(spriteBatch, livesStr, 635, 28);

			if (!m_timeExhaust)
			{
				spriteBatch.Draw(m_timerTextList[0], new Rectangle((int)(15f * m_scalingFactX), (int)((60f * m_scalingFactY) + Gap), (int)(m_timerTextList[0].Width * m_scalingFactX), (int)(m_timerTextList[0].Height * m_scalingFactY)), Color.White);
			}
			else
			{
				// In the last ten seconds a new image index is picked every third frame, from 0 up
				// to Count - 1, which gives a flicker. The rectangle keeps the size of image 0.
				m_frames++;
				if (m_frames % 3 == 0)
					m_randomFrame = rand.Next(0, m_timerTextList.Count);
				spriteBatch.Draw(m_timerTextList[m_randomFrame], new Rectangle((int)(15f * m_scalingFactX), (int)((60f * m_scalingFactY) + Gap), (int)(m_timerTextList[0].Width * m_scalingFactX), (int)(m_timerTextList[0].Height * m_scalingFactY)), Color.White);
			}
			spriteBatch.DrawString(m_font, timeString, new Vector2(75 * m_scalingFactX, 78 * m_scalingFactY + Gap), Color.White);

			// Once the clock passes zero it is clamped to zero. The level fails if the lives count
			// is short of the target, and the early return skips the success check on that frame.
			if (m_timeRemaing < TimeSpan.Zero)
			{
				if (m_challengeTargets != m_livesCnt)
				{
					m_fail = true;
				}
				m_timeRemaing = TimeSpan.Zero;
				return;
			}
			else if (m_timeRemaing <= TimeSpan.FromSeconds(10.0) && !m_timeExhaust)
				m_timeExhaust = true;
			if (m_challengeTargets == m_livesCnt && !LevelSuccess)
				LevelSuccess = true;

		}
		/// <summary>
		/// This level counts no hits here. It only adds an arrow, and only while fewer than 5 are
		/// held.
		/// </summary>
		public override void ArrowIncDecide()
		{
			if (m_numOfArrows < 5)
			{
				m_numOfArrows++;
			}
		}
		public override void ReSetTime()
		{
			// Acts only once m_lifeGameTime is at or under 57 seconds and m_lifeEnable is false.
			// It sets m_lifeEnable, which blocks repeats until that flag is cleared, restores one
			// minute, and reactivates the life and balloon objects and sets them moving.
			if (m_lifeGameTime <= TimeSpan.FromSeconds(57.0) && !m_lifeEnable)
			{
				m_lifeEnable = true;
				m_lifeGameTime = TimeSpan.FromMinutes(1.0);
				m_life.GameParam.IsObjectActive = true;
				m_balloon.GameParam.IsObjectActive = true;
				m_life.Move = true;
				m_balloon.Move = true;
			}

		}

	}
}
