using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace BalloonAndApple
{
    /// <summary>
    /// Callers pass 0 for Home, a level number, or 44 or 55.
    /// </summary>
    delegate void EndLevel(int levelNumber, bool success);
    delegate void SoundOnOff(bool activateOn);
    delegate void Exit();

    /// <summary>
    /// A screen of the game: the home page, a mode's level choice or a level. GameView drives the current one.
    /// </summary>
    interface ILevel
    {
        event EndLevel EndLevelEvent;
        event SoundOnOff NotifySoundOnOffEvent;
        event Exit ExitEvent;
        bool EnableSounds { get; set; }
        int BestScore { get; set; }
        /// <summary>
        /// Must be set before Draw, because Level.Draw reads its elapsed time.
        /// </summary>
        GameTime gameTime { get; set; }
        /// <summary>
        /// scalingX and scalingY are the screen width and height; implementations divide them by
        /// 1024 and 552.
        /// </summary>
        void Initialize(ContentManager content, float scalingX, float scalingY, int levelNum);
        void Update(GestureSample gesture);
        void Draw(SpriteBatch spriteBatch);
    }
}
