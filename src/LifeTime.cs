/*
 * A game object that draws its right-facing texture at its current position, scaled by ScaleX and
 * ScaleY, and only while active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BalloonAndApple
{
    internal class LifeTime : GameObject
    {
        public Rectangle FruitRect;

        public LifeTime(ObjectParams objectparams) : base(objectparams)
        {
        }

        public override void MoveObject (SpriteBatch spriteBatch)
        {
            // The rectangle is rebuilt on every call, even when inactive, so FruitRect always
            // follows the current position.
            FruitRect = new Rectangle(GameParam.PositionX , GameParam.PositionY , (int)(TextureRight.Width * ScaleX),(int)(TextureRight.Height*ScaleY));
            if (GameParam.IsObjectActive) {
                spriteBatch.Draw (TextureRight, FruitRect, Color.White);
            }
        }
    }
}
