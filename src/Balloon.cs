/*
 * A balloon that rises at its own speed while Move is set and flips between two animation frames.
 * Its images come from GameParam.Images instead of a loaded texture, so Initialize only computes
 * the scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;



namespace BalloonAndApple
{
    class Balloon : GameObject
    {
        #region Private fields

        private int m_frames;
        private int m_selectedFrame;

        #endregion
        #region Constructors
        public Balloon(ObjectParams objectparams)
            : base(objectparams)
        {
        }
        #endregion
        #region Public Fields
        public bool Move;
        public int Gap;
        #endregion
        #region Public methods
        
        /// <summary>
        /// For Loading the objects,textures,backgrounds,images.
        /// </summary>
        public override void Initialize(ContentManager content, float scaleX, float scaleY)
        {

            // Scale is the screen size divided by the 1024x552 design size. For example, a width
            // of 2048 gives ScaleX = 2.
            ScaleX = scaleX / 1024;
            ScaleY = scaleY / 552;

           
        }

        public override void MoveObject(SpriteBatch spriteBatch)
        {

            if (GameParam.IsObjectActive)
            {
                SetPosition();

                m_frames++;
                // The size is always taken from Images[0], so both animation frames are drawn at
                // the same size.
                spriteBatch.Draw(GameParam.Images[m_selectedFrame], new Rectangle(GameParam.PositionX, GameParam.PositionY, (int)(GameParam.Images[0].Width * ScaleX), (int)(GameParam.Images[0].Height * ScaleY)), Color.White);//draw the new image instead 

                // The frame index steps 0, 1, 0 on every eighth call. Images must hold at least
                // two entries.
                if (m_frames % 8 == 0)//increment the second 8, it animates at 60 fps (see Game.TargetElapsedTime)
                {
                    m_selectedFrame++;
                    if (m_selectedFrame > 1)
                    {
                        m_selectedFrame = 0;
                    }
                }
            }
        }


        public override void SetPosition()
        {
            if (Move)
            {

                // Y decreases, so the balloon moves up the screen. The cast truncates Speed, so
                // 3.7 would move only 3 pixels per frame.
                GameParam.PositionY = GameParam.PositionY - (int)GameParam.Speed;
            }

        }
        #endregion

    }
}
