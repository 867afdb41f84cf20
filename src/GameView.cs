using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace BalloonAndApple
{
    /// <summary>
    /// The game that the activity runs: it creates every screen, drives the current one and follows its events.
    /// </summary>
    public class GameView : Game
    {
        private const string SaveFileName = "BalloonAndApple.xml";
        private static readonly Func<ILevel>[] Levels =
        {
            () => new Level1(), () => new Level2(), () => new Level3(), () => new Level4(), () => new Level5(),
            () => new Level6(), () => new Level7(), () => new Level8(), () => new Level9(), () => new Level10(),
            () => new Level11(), () => new Level12(), () => new Level13(), () => new Level14(), () => new Level15(),
            () => new Level16(), () => new Level17(), () => new Level18(), () => new Level19(), () => new Level20()
        };

        private GraphicsDeviceManager m_graphics;
        private SpriteBatch m_spriteBatch;
        private ILevel m_currentLevel;
        private int m_levelNumber;
        private bool m_enableSounds = true;
        private int m_bestScore;
        private readonly List<int> m_completedLevels = new List<int>();
        private MouseState m_lastMouse;
        private GestureType m_mouseDrag = GestureType.None;

        public GameView()
        {
            //Fill the screen, as the game does on a device: a borderless window of the display's size, which
            //also fills a screen that has no window manager to honour a full screen request.
            Window.IsBorderless = true;
            m_graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width,
                PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height
            };
            Content.RootDirectory = "Content";
            //The saved progress is there from the first frame on.
            SendStartData();
        }

        /// <summary>
        /// The data that is kept between runs.
        /// </summary>
        public class SavedData
        {
            public List<int> CompletedLevels { get; set; }
            public bool EnableSounds { get; set; }
            public int BestScore { get; set; }
        }

        protected override void LoadContent()
        {
            m_spriteBatch = new SpriteBatch(GraphicsDevice);
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.FreeDrag | GestureType.DragComplete | GestureType.VerticalDrag;
            ShowLevel(new HomePage(m_enableSounds), 0);
        }

        protected override void Update(GameTime gameTime)
        {
            //Android's Back key, or Escape on the desktop.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                ShowLevel(new HomePage(m_enableSounds, true), 0);
            }
            while (TouchPanel.IsGestureAvailable)
            {
                m_currentLevel.Update(TouchPanel.ReadGesture());
            }
            ReadMouse(Mouse.GetState());
            base.Update(gameTime);
        }

        //Off Android the mouse stands in for the touch screen, which MonoGame's desktop build does not read:
        //a press and release is a Tap, a move while pressed (seen at the latest on the release) a drag, and
        //the release after it a DragComplete. As on the touch panel, a drag's first move decides its kind:
        //more than twice as vertical as horizontal is a VerticalDrag, else a FreeDrag.
        internal void ReadMouse(MouseState mouse)
        {
            var position = mouse.Position.ToVector2();
            if (m_lastMouse.LeftButton == ButtonState.Pressed && mouse.Position != m_lastMouse.Position)
            {
                var delta = position - m_lastMouse.Position.ToVector2();
                if (m_mouseDrag == GestureType.None)
                {
                    m_mouseDrag = Math.Abs(delta.Y) > 2 * Math.Abs(delta.X) ? GestureType.VerticalDrag : GestureType.FreeDrag;
                }
                if (m_mouseDrag == GestureType.VerticalDrag)
                {
                    delta.X = 0;
                }
                m_currentLevel.Update(new GestureSample(m_mouseDrag, TimeSpan.Zero, position, Vector2.Zero, delta, Vector2.Zero));
            }
            if (mouse.LeftButton == ButtonState.Released && m_lastMouse.LeftButton == ButtonState.Pressed)
            {
                var drag = m_mouseDrag != GestureType.None;
                m_currentLevel.Update(new GestureSample(drag ? GestureType.DragComplete : GestureType.Tap, TimeSpan.Zero, drag ? Vector2.Zero : position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
                m_mouseDrag = GestureType.None;
            }
            m_lastMouse = mouse;
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            m_currentLevel.gameTime = gameTime;
            m_spriteBatch.Begin();
            m_currentLevel.Draw(m_spriteBatch);
            m_spriteBatch.End();
            base.Draw(gameTime);
        }

        private void ShowLevel(ILevel level, int levelNumber)
        {
            KeepBestScore();
            //A screen may raise its end again in the frame it is left; only the current one is followed.
            if (m_currentLevel != null)
            {
                m_currentLevel.EndLevelEvent -= OnEndLevel;
            }
            level.EnableSounds = m_enableSounds;
            level.BestScore = m_bestScore;
            level.EndLevelEvent += OnEndLevel;
            level.NotifySoundOnOffEvent += OnSoundOnOff;
            level.ExitEvent += Exit;
            level.Initialize(Content, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, levelNumber);
            m_currentLevel = level;
            m_levelNumber = levelNumber;
        }

        private void OnEndLevel(int levelNumber, bool success)
        {
            if (success && !m_completedLevels.Contains(m_levelNumber))
            {
                m_completedLevels.Add(m_levelNumber);
            }
            //Continue on a success screen: on to the next level.
            if (success && levelNumber == m_levelNumber)
            {
                levelNumber++;
            }
            //Medium and Hard each open their next level from their own completed levels, in the order they were won.
            switch (levelNumber)
            {
                case 0:
                    ShowLevel(new HomePage(m_enableSounds), 0);
                    break;
                case 33:
                    ShowLevel(new Arcade(), 33);
                    break;
                case 44:
                    ShowLevel(new Hard(m_completedLevels.FindAll(level => level > 10)), 44);
                    break;
                case 55:
                    ShowLevel(new Medium(m_completedLevels.FindAll(level => level <= 10)), 55);
                    break;
                default:
                    ShowLevel(Levels[levelNumber - 1](), levelNumber);
                    break;
            }
        }

        private void OnSoundOnOff(bool activateOn)
        {
            m_enableSounds = activateOn;
            m_currentLevel.EnableSounds = activateOn;
        }

        private void KeepBestScore()
        {
            if (m_currentLevel is Arcade && m_currentLevel.BestScore > m_bestScore)
            {
                m_bestScore = m_currentLevel.BestScore;
            }
        }

        public void SaveGameData()
        {
            KeepBestScore();
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.CreateFile(SaveFileName))
            {
                new XmlSerializer(typeof(SavedData)).Serialize(stream, new SavedData
                {
                    CompletedLevels = m_completedLevels,
                    EnableSounds = m_enableSounds,
                    BestScore = m_bestScore
                });
            }
        }

        public void SendStopData()
        {
            //Android may end a stopped game without destroying it.
            SaveGameData();
        }

        public void SendStartData()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(SaveFileName))
                {
                    return;
                }
                using (var stream = store.OpenFile(SaveFileName, FileMode.Open))
                {
                    var data = (SavedData)new XmlSerializer(typeof(SavedData)).Deserialize(stream);
                    m_completedLevels.Clear();
                    m_completedLevels.AddRange(data.CompletedLevels);
                    m_enableSounds = data.EnableSounds;
                    m_bestScore = data.BestScore;
                }
            }
        }
    }
}
