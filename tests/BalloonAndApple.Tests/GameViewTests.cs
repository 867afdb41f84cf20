using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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
        /// <summary>
        /// The x of each mode's button on the mode choice, in design units; ChooseMode taps them at
        /// y 290.
        /// </summary>
        private const int Easy = 380, Medium = 520, Hard = 660;
        /// <summary>
        /// These must match Medium's m_levelPosX and m_levelPosY. TapLevel aims 40 right and 35
        /// down into a cell, because a tap on a cell's edge misses.
        /// </summary>
        private static readonly int[] GridX = { 290, 414, 538, 662, 290, 414, 538, 662, 290, 414 };
        private static readonly int[] GridY = { 155, 155, 155, 155, 250, 250, 250, 250, 345, 345 };

        private GameView m_game;

        /// <summary>
        /// Every test starts with no saved game, so progress and settings saved by an earlier test
        /// cannot leak in. The file is shared, so the tests do not run in parallel.
        /// </summary>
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
            // Saved before disposing, because the callers of Restart expect scores, progress and
            // settings to carry over into the next run.
            m_game.SaveGameData();
            m_game.Dispose();
            m_game = Start();
        }

        private ILevel Screen
        {
            get { return Field<ILevel>(m_game, "m_currentLevel"); }
        }

        private static T Field<T>(object owner, string name)
        {
            // If a field is renamed or missing, GetField returns null and the test fails with a
            // NullReferenceException at run time, not at build time.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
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
            // Converts from design space to pixels in float: on an 800x480 screen, 500 becomes
            // 390.625.
            var position = new Vector2(x * viewport.Width / 1024f, y * viewport.Height / 552f);
            // The gesture goes straight to the current screen's Update, not through the touch
            // panel.
            Screen.Update(new GestureSample(GestureType.Tap, TimeSpan.Zero, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
            // On Medium, 15 frames cover the six pressed frames plus the five before it acts.
            RunFrames(15);
        }

        //A drag with the mouse, read as the game reads it: pressed at the first point, moved through the
        //others and released at the last, then the frames in which the screen acts on it.
        private void Drag(params Point[] path)
        {
            var viewport = m_game.GraphicsDevice.Viewport;
            // The loop runs one step past the path, reading the last point again with the button
            // up: two points give pressed, pressed, released. The scaling here uses integer
            // division.
            for (var index = 0; index <= path.Length; index++)
            {
                var point = path[Math.Min(index, path.Length - 1)];
                m_game.ReadMouse(new MouseState(point.X * viewport.Width / 1024, point.Y * viewport.Height / 552, 0,
                    index < path.Length ? ButtonState.Pressed : ButtonState.Released,
                    ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            }
            RunFrames(5);
        }

        private void ChooseMode(int modeX)
        {
            Tap(500, 420);
            Tap(modeX, 290);
        }

        private void TapLevel(int level)
        {
            // Levels 11 to 20 use the same ten cells as levels 1 to 10.
            var index = (level - 1) % 10;
            Tap(GridX[index] + 40, GridY[index] + 35);
        }

        //The level is won; Continue on its success screen.
        private void WinLevel()
        {
            ((Level)Screen).LevelSuccess = true;
            // One frame lets the level react to LevelSuccess before Continue is tapped.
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

        [Fact]
        public void HomeFromTheModeChoiceLeavesNoExitBehindAndHomeFromAboutStillLetsPlayLeadOn()
        {
            var exited = false;
            Screen.ExitEvent += () => exited = true;
            //Play, Home on the mode choice, then a tap where its Exit stood.
            Tap(500, 420);
            Tap(790, 220);
            Tap(790, 370);
            Assert.False(exited);
            //About, then Home on its page.
            Tap(975, 30);
            Tap(820, 220);
            ChooseMode(Medium);
            Assert.IsType<Medium>(Screen);
        }

        //On a mode's level choice: a locked level keeps it, an open one starts.
        private void AssertStartsOnly(int open, int locked)
        {
            var mode = Screen;
            TapLevel(locked);
            Assert.Same(mode, Screen);
            TapLevel(open);
            Assert.Equal("Level" + open, Screen.GetType().Name);
        }

        [Theory]
        [InlineData(Medium, 1, 3)]
        [InlineData(Hard, 11, 12)]
        public void ModeStartsItsOpenLevelAndNotALockedOne(int modeX, int open, int locked)
        {
            ChooseMode(modeX);
            AssertStartsOnly(open, locked);
        }

        [Fact]
        public void LevelsWonInMixedOrderOpenTheNextLevelOfEachMode()
        {
            ChooseMode(Medium);
            TapLevel(1);
            WinLevel();
            PauseMenu(640, 230);
            //Next on Medium's level choice leads to Hard, and on Hard's back to Medium.
            Tap(790, 370);
            TapLevel(11);
            WinLevel();
            PauseMenu(640, 230);
            AssertStartsOnly(12, 13);
            PauseMenu(640, 230);
            Tap(790, 370);
            AssertStartsOnly(2, 3);
        }

        [Fact]
        public void MissedShotsCostAnArrowEachUntilTheFailPanelWhoseRetryStartsAfresh()
        {
            ChooseMode(Medium);
            TapLevel(1);
            Tap(470, 450);
            var level = (Level)Screen;
            //The shots fly low into the grass, once the first two balloons have risen clear of them.
            for (var frame = 0; frame < 600 && level.Balloons[1].GameParam.PositionY > 400 * m_game.GraphicsDevice.Viewport.Height / 552; frame++)
            {
                RunFrames(1);
            }
            // The level starts with five arrows and loses one per miss, so the count runs from 4
            // down to 0.
            for (var arrows = 4; arrows >= 0; arrows--)
            {
                //Pulled sideways high in the bow's area.
                Drag(new Point(150, 355), new Point(100, 352));
                RunFrames(15);
                Assert.Equal(arrows, Field<int>(level, "m_numOfArrows"));
            }
            Assert.True(Field<bool>(level, "m_fail"));
            //Retry on the fail panel.
            Tap(420, 330);
            Assert.IsType<Level1>(Screen);
            Assert.NotSame(level, Screen);
            Assert.Equal(5, Field<int>(Screen, "m_numOfArrows"));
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
            // Levels 1 to 19 are won in this loop; level 20 is won after it.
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
        public void SoundSettingReachesItsOwnPageTheNextScreenAndTheNextRun()
        {
            Assert.True(Screen.EnableSounds);
            //Settings, then the sound button once it has slid down.
            Tap(30, 30);
            // 30 frames let the settings buttons slide into place before the tap.
            RunFrames(30);
            Tap(35, 115);
            Assert.False(Screen.EnableSounds);
            ChooseMode(Medium);
            Assert.False(Screen.EnableSounds);

            Restart();
            Assert.False(Screen.EnableSounds);
        }

        [Fact]
        public void AboutTextScrollsUpOnADragDownAndBackOnADragUp()
        {
            Tap(975, 30);
            var top = Field<Rectangle>(Screen, "m_abtTextRect").Y;
            Drag(new Point(500, 200), new Point(500, 250), new Point(500, 300));
            Assert.True(Field<Rectangle>(Screen, "m_abtTextRect").Y < top);
            Drag(new Point(500, 300), new Point(500, 250), new Point(500, 200));
            Assert.Equal(top, Field<Rectangle>(Screen, "m_abtTextRect").Y);
        }
    }
}
