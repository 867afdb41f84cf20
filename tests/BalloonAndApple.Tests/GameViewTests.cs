using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BalloonAndApple.Tests
{
    /// <summary>
    /// Plays a GameView as the activity creates it, a frame at a time, under Xvfb. Taps are given in the
    /// 1024x552 design space that the screens lay their buttons out in, and scaled to the screen.
    /// </summary>
    public class GameViewTests : IDisposable
    {
        private const int Easy = 380, Medium = 520, Hard = 660;
        private static readonly int[] GridX = { 290, 414, 538, 662, 290, 414, 538, 662, 290, 414 };
        private static readonly int[] GridY = { 155, 155, 155, 155, 250, 250, 250, 250, 345, 345 };

        private GameView m_game;

        public GameViewTests()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists("BalloonAndApple.xml"))
                {
                    store.DeleteFile("BalloonAndApple.xml");
                }
            }
            m_game = Start();
        }

        public void Dispose()
        {
            m_game.Dispose();
        }

        private static GameView Start()
        {
            var game = new GameView();
            game.RunOneFrame();
            return game;
        }

        //What the activity does when it is destroyed, then a new run.
        private void Restart()
        {
            m_game.SaveGameData();
            m_game.Dispose();
            m_game = Start();
        }

        private ILevel Screen
        {
            get { return (ILevel)typeof(GameView).GetField("m_currentLevel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_game); }
        }

        private void RunFrames(int count)
        {
            for (var frame = 0; frame < count; frame++)
            {
                m_game.RunOneFrame();
            }
        }

        //A tap, then the frames in which the screen shows the press and acts on its release.
        private void Tap(int x, int y)
        {
            var viewport = m_game.GraphicsDevice.Viewport;
            var position = new Vector2(x * viewport.Width / 1024f, y * viewport.Height / 552f);
            Screen.Update(new GestureSample(GestureType.Tap, TimeSpan.Zero, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
            RunFrames(15);
        }

        private void ChooseMode(int modeX)
        {
            Tap(500, 420);
            Tap(modeX, 290);
        }

        private void TapLevel(int level)
        {
            var index = (level - 1) % 10;
            Tap(GridX[index] + 40, GridY[index] + 35);
        }

        //The level is won; Continue on its success screen.
        private void WinLevel()
        {
            ((Level)Screen).LevelSuccess = true;
            RunFrames(1);
            Tap(400, 330);
        }

        //Ok on the level's instructions, pause, then a button of the pause menu.
        private void PauseMenu(int x, int y)
        {
            Tap(470, 450);
            Tap(975, 30);
            Tap(x, y);
        }

        [Theory]
        [InlineData(Easy, typeof(Arcade))]
        [InlineData(Medium, typeof(Medium))]
        [InlineData(Hard, typeof(Hard))]
        public void HomeLeadsToEachMode(int modeX, Type screen)
        {
            Assert.IsType<HomePage>(Screen);
            ChooseMode(modeX);
            Assert.IsType(screen, Screen);
            RunFrames(5);
        }

        [Theory]
        [InlineData(Medium, 1, 3)]
        [InlineData(Hard, 11, 12)]
        public void ModeStartsItsOpenLevelAndNotALockedOne(int modeX, int open, int locked)
        {
            ChooseMode(modeX);
            var mode = Screen;
            TapLevel(locked);
            Assert.Same(mode, Screen);
            TapLevel(open);
            Assert.Equal("Level" + open, Screen.GetType().Name);
        }

        [Fact]
        public void ContinueStartsTheNextLevelWhichMediumOpensNowAndInTheNextRun()
        {
            ChooseMode(Medium);
            TapLevel(1);
            WinLevel();
            Assert.IsType<Level2>(Screen);
            PauseMenu(640, 230);
            Assert.IsType<Medium>(Screen);
            TapLevel(2);
            Assert.IsType<Level2>(Screen);

            Restart();
            ChooseMode(Medium);
            TapLevel(2);
            Assert.IsType<Level2>(Screen);
        }

        [Fact]
        public void EveryLevelLeadsOnToTheNextThroughHardAndBackToMedium()
        {
            ChooseMode(Medium);
            TapLevel(1);
            for (var level = 1; level < 20; level++)
            {
                Assert.Equal("Level" + level, Screen.GetType().Name);
                WinLevel();
                if (level == 10)
                {
                    //Medium is complete: its panel's Next button leads to Hard.
                    Tap(770, 410);
                    Assert.IsType<Hard>(Screen);
                    TapLevel(11);
                }
            }
            WinLevel();
            Tap(770, 410);
            Assert.IsType<Medium>(Screen);
        }

        [Fact]
        public void RetryStartsArcadeAfreshWithItsBestScoreKeptForTheNextRun()
        {
            ChooseMode(Easy);
            var arcade = (Level)Screen;
            arcade.Score = 150;
            PauseMenu(520, 230);
            Assert.IsType<Arcade>(Screen);
            Assert.NotSame(arcade, Screen);
            Assert.Equal(150, Screen.BestScore);

            Restart();
            ChooseMode(Easy);
            Assert.Equal(150, Screen.BestScore);
        }

        [Fact]
        public void SoundSettingReachesTheNextScreenAndTheNextRun()
        {
            Assert.True(Screen.EnableSounds);
            //Settings, then the sound button once it has slid down.
            Tap(30, 30);
            RunFrames(30);
            Tap(35, 115);
            ChooseMode(Medium);
            Assert.False(Screen.EnableSounds);

            Restart();
            Assert.False(Screen.EnableSounds);
        }
    }
}
