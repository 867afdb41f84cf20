/*
 * Draws a level-selection screen for levels 11 to 20 and turns taps on it into level-end events.
 * Initialize loads textures and builds scaled hit rectangles from a 1024×552 layout. Update sets a
 * tapped-button name and a highlight flag. Each Draw renders the scene and then calls
 * HandleFreezCnt. That method keeps the highlight up for about five frames, and TouchRelease then
 * waits about five more before raising the event. The frame counter m_touchFreezCnt and the
 * m_tappedButton string tie Update to those later Draw calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;

namespace BalloonAndApple
{
	internal class Hard : Level
	{
		private Texture2D m_minBg;

		private Texture2D m_lock2;

		private Texture2D m_lock1;

		/// <summary>
		/// Level numbers passed in by the caller. The reference itself is stored, so later changes
		/// to the list show up in Update and Draw. Its last entry becomes m_highestLevel.
		/// </summary>
		private List<int> m_levelNumberList;

		/// <summary>
		/// Highlight textures for a tapped tile, indexed by level number minus 11.
		/// </summary>
		private List<Texture2D> m_levelEnableListClone = new List<Texture2D>();

		private List<Texture2D> m_levelEnableList = new List<Texture2D>();

		private bool m_levelClick;

		private bool m_lockEnableFalse;

		private int m_enterLevel;

		private Rectangle m_commonRect;

		private int m_freezeCnt5;

		private Rectangle m_minBgRect;

		private int m_highestLevel;

		/// <summary>
		/// Maps each tile's scaled hit rectangle to its level number, 11 to 20.
		/// </summary>
		private Dictionary<Rectangle, int> m_levelNumDict = new Dictionary<Rectangle, int>();

		private Rectangle m_homeButRect;

		private bool m_back;

		private Texture2D m_hard;

		private int m_homeFrezCnt;

		private Texture2D m_back1;

		private Texture2D m_back2;

		private Rectangle m_backRect;

		private Rectangle m_headerRect;
		
		private int m_backFrezCnt;

		private SpriteBatch m_sprite;

		private int[] m_levelPosX;

		private int[] m_levelPosY;

		public Hard(List<int> levelNumberList)
		{
			m_levelNumberList = levelNumberList;
		}

		public override void Initialize(ContentManager content, float scalingX, float scalingY, int levelNum)
		{
			Content = content;
			m_width = (int)scalingX;
			m_height = (int)scalingY;
			// Scale factors against the 1024×552 design size; a width of 2048 gives m_scalingFactX
			// = 2.
			m_scalingFactX = m_width / 1024f;
			m_scalingFactY = m_height / 552f;
			m_levelNumber = levelNum;
			m_tick = Content.Load<Song>("Sounds/tick");
			m_lock1 = Content.Load<Texture2D>("Locks/lock");
			m_lock2 = Content.Load<Texture2D>("Locks/lock1");
			m_home = Content.Load<Texture2D>("Buttons/home");
			m_home1 = Content.Load<Texture2D>("Buttons/home1");
			m_back1 = Content.Load<Texture2D>("Buttons/ba1");
			m_back2 = Content.Load<Texture2D>("Buttons/ba2");
			m_font = Content.Load<SpriteFont>("Others/sfont");
			m_hard = Content.Load<Texture2D>("hardL");
			m_minBg = Content.Load<Texture2D>("frame");
			m_cloud = Content.Load<Texture2D>("cloud");
			m_cloud1 = Content.Load<Texture2D>("cloud1");
			m_background = Content.Load<Texture2D>("bg1");
			m_bg2 = Content.Load<Texture2D>("bg2");
			for (int i = 0; i < 10; i++)
			{
				string assetName = $"Level/l{i + 1}";
				m_levelEnableList.Add(Content.Load<Texture2D>(assetName));
			}
			for (int i = 0; i < 10; i++)
			{
				string assetName = $"Locks/l{i + 1}";
				m_levelEnableListClone.Add(Content.Load<Texture2D>(assetName));
			}
			m_levelPosX = new int[10]
			{
				290,
				414,
				538,
				662,
				290,
				414,
				538,
				662,
				290,
				414
			};
			m_levelPosY = new int[10]
			{
				155,
				155,
				155,
				155,
				250,
				250,
				250,
				250,
				345,
				345
			};
			for (int i = 0; i < 10; i++)
			{
				// Tile i sits at design position (m_levelPosX[i], m_levelPosY[i]), pushed down by
				// Gap, and maps to level i + 11. For example, i = 5 at scale 2 gives X = 828 and
				// level 16.
				m_levelNumDict.Add(new Rectangle((int)(m_levelPosX[i] * m_scalingFactX), (int)((m_levelPosY[i] * m_scalingFactY) + Gap), (int)(m_lock1.Width * m_scalingFactX), (int)(m_lock1.Height * m_scalingFactY)), i + 1 + 10);
			}
			m_homeButRect = new Rectangle((int)(750f * m_scalingFactX), (int)((180f * m_scalingFactY) + Gap), (int)(m_home.Width * m_scalingFactX), (int)(m_home.Height * m_scalingFactY));
			m_minBgRect = new Rectangle((int)(200f * m_scalingFactX), (int)((15f * m_scalingFactY) + Gap), (int)(m_minBg.Width * m_scalingFactX), (int)(m_minBg.Height * m_scalingFactY));
			m_headerRect = new Rectangle((int)(400f * m_scalingFactX), (int)((40f * m_scalingFactY) + Gap), (int)(m_hard.Width * m_scalingFactX), (int)(m_hard.Height * m_scalingFactY));
			m_backRect = new Rectangle((int)(750f * m_scalingFactX), (int)((330f * m_scalingFactY) + Gap), (int)(m_back1.Width * m_scalingFactX), (int)(m_back1.Height * m_scalingFactY));
			m_cloudRect = new Rectangle((int)(1024f * m_scalingFactX), (int)((30f * m_scalingFactY) + Gap), (int)(m_cloud.Width * m_scalingFactX), (int)(m_cloud.Height * m_scalingFactY));
			m_cloudRect1 = new Rectangle((int)(1280f * m_scalingFactX), (int)((80f * m_scalingFactY) + Gap), (int)(m_cloud1.Width * m_scalingFactX), (int)(m_cloud1.Height * m_scalingFactY));
		}

		public override void Update(GestureSample gesture)
		{
			if (gesture.GestureType == GestureType.Tap)
			{
				Rectangle touchLocation = new Rectangle((int)gesture.Position.X, (int)gesture.Position.Y, 0, 0);
				// A zero-size rectangle at the touch point intersects a tile only when the point
				// lies strictly inside it.
				foreach (Rectangle key in m_levelNumDict.Keys)
				{
					if (touchLocation.Intersects(key))
					{
						TapSound();
						int value = 0;
						m_levelNumDict.TryGetValue(key, out value);
						m_enterLevel = value;
						// A tile opens if its level is in the list or comes right after
						// m_highestLevel. m_highestLevel is the value set during the previous
						// Draw.
						if (m_levelNumberList.Contains(m_enterLevel) || m_enterLevel - m_highestLevel == 1)
						{
							m_tappedButton = "LevelsCompleted";
							m_levelClick = true;
						}
						else if (m_enterLevel == 11)
						{
							// Level 11 outside the unlock rule ends the screen at once, without
							// the highlight delay.
							RaiseEndLevelEvent(11, false);
						}
						else
						{
							m_tappedButton = "LevelsNotCompleted";
							m_lockEnableFalse = true;
						}
						// Remembers the tapped tile so Draw and HandleFreezCnt can paint over it.
						m_commonRect = key;
					}
				}
				if (touchLocation.Intersects(m_homeButRect))
				{
					m_tappedButton = "Home";
					TapSound();
					m_homeTap = true;
				}
				if (touchLocation.Intersects(m_backRect))
				{
					m_tappedButton = "Back";
					TapSound();
					m_back = true;
				}
			}
		}

		private void TapSound()
		{
			if (EnableSounds)
			{
				MediaPlayer.Play(m_tick);
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			m_sprite = spriteBatch;
			spriteBatch.Draw(m_background, new Rectangle(0, Gap, spriteBatch.GraphicsDevice.Viewport.Width, (int)(552f * m_scalingFactY)), Color.White);
			spriteBatch.Draw(m_cloud, m_cloudRect, Color.White);
			spriteBatch.Draw(m_cloud1, m_cloudRect1, Color.White);
			spriteBatch.Draw(m_bg2, new Rectangle(0, (int)(Gap + (2f * m_scalingFactY)), spriteBatch.GraphicsDevice.Viewport.Width, (int)(552f * m_scalingFactY)), Color.White);
			// Clouds drift left by at least one pixel per frame, even at small scales. The first
			// wraps once its right edge passes -100 design units; the second wraps once its left
			// edge passes -200.
			m_cloudRect.X -= Math.Max(1, (int)(1f * m_scalingFactX));
			if ((m_cloudRect.X + m_cloudRect.Width) <= -100f * m_scalingFactX)
			{
				m_cloudRect.X = (int)(1080f * m_scalingFactX);
			}
			m_cloudRect1.X -= Math.Max(1, (int)(1f * m_scalingFactX));
			if (m_cloudRect1.X <= -200f * m_scalingFactX)
			{
				m_cloudRect1.X = (int)(1280f * m_scalingFactX);
			}
			spriteBatch.Draw(m_minBg, m_minBgRect, Color.White);
			spriteBatch.Draw(m_hard, m_headerRect, Color.White);
			spriteBatch.Draw(m_homeTap ? m_home1 : m_home, m_homeButRect, Color.White);
			spriteBatch.Draw(m_back ? m_back2 : m_back1, m_backRect, Color.White);
			// m_highestLevel takes the last entry of the list, which need not be the largest.
			if (m_levelNumberList.Count != 0)
			{
				foreach (int levelNumber in m_levelNumberList)
				{
					m_highestLevel = levelNumber;
				}
			}
			int value = 0;
			int count = 0;
			// count pairs each key with m_levelEnableList by its position in the enumeration.
			foreach (Rectangle key in m_levelNumDict.Keys)
			{
				if (key.Intersects(m_commonRect))
				{
					// The tapped tile shows its highlight texture, chosen by m_enterLevel - 11.
					spriteBatch.Draw(m_levelEnableListClone[m_enterLevel - 11], key, Color.White);
				}
				else
				{
					spriteBatch.Draw(m_levelEnableList[count], key, Color.White);
				}
				count++;
				m_levelNumDict.TryGetValue(key, out value);
				// Levels above 11 get a lock overlay unless they are completed or come right after
				// m_highestLevel. Level 11 never shows a lock.
				if (value > 11 && !m_levelNumberList.Contains(value))
				{
					if (value - m_highestLevel != 1)
					{
						spriteBatch.Draw(m_lock1, key, Color.White);
					}
				}
			}
			HandleFreezCnt();
		}

		/// <summary>
		/// Only one pending flag is served per frame, in the order home, back, open level, locked
		/// level. With no flag set, the delayed event is handled instead.
		/// </summary>
		private void HandleFreezCnt()
		{
			if (m_homeTap)
			{
				m_homeTap = IsTouched();
			}
			else if (m_back)
			{
				m_back = IsTouched();
			}
			else if (m_levelClick)
			{
				m_sprite.Draw(m_levelEnableListClone[m_enterLevel - 11], m_commonRect, Color.White);
				m_levelClick = IsTouched();
			}
			else if (m_lockEnableFalse)
			{
				m_sprite.Draw(m_lock2, m_commonRect, Color.White);
				m_lockEnableFalse = IsTouched();
			}
			else
			{
				TouchRelease();
			}
		}

		/// <summary>
		/// The counter rises from 0, and calls 1 to 5 return true. On call 6 the counter goes past
		/// 5, m_commonRect is cleared, and the count restarts at 1 so TouchRelease can go on.
		/// </summary>
		private bool IsTouched()
		{
			bool result = true;
			m_touchFreezCnt++;
			if (m_touchFreezCnt > 5)
			{
				m_commonRect = default(Rectangle);
				m_touchFreezCnt = 0;
				result = false;
				m_touchFreezCnt++;
			}
			return result;
		}

		/// <summary>
		/// Runs only after IsTouched has left the counter above zero. The counter climbs from 1 to
		/// 6, so the event fires on the fifth frame after the highlight ends.
		/// </summary>
		private void TouchRelease()
		{
			if (m_touchFreezCnt <= 0)
			{
				return;
			}
			m_touchFreezCnt++;
			if (m_touchFreezCnt > 5)
			{
				// Home raises 0 and Back raises 55. An open level raises its own number, while a
				// locked level just resets the counter.
				switch (m_tappedButton)
				{
				case "Home":
					RaiseEndLevelEvent(0, false);
					m_touchFreezCnt = 0;
					break;
				case "Back":
					RaiseEndLevelEvent(55, false);
					m_touchFreezCnt = 0;
					break;
				case "LevelsCompleted":
					RaiseEndLevelEvent(m_enterLevel, false);
					m_touchFreezCnt = 0;
					break;
				case "LevelsNotCompleted":
					m_touchFreezCnt = 0;
					break;
				}
			}
		}
	}
}
