/*
 * A fruit that either rises with its balloon while Move is set or drops by Speed when ObjectFall
 * is set. A falling fruit is deactivated once it reaches the bottom of the play area. Objects
 * named "Life" have no TextureRight, so they animate two frames from GameParam.Images instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BalloonAndApple
{
    class Fruit : GameObject
    {
        #region Constructors
        public Fruit(ObjectParams objectparams)
            : base(objectparams)
        {
        }
        #endregion
        #region Public Fields

        public Rectangle FruitRect;
        public bool Move;
        public int Gap;
        private int m_frames;
        private int m_selectedFrame;
        #endregion
        #region Public methods

        public override void MoveObject(SpriteBatch spriteBatch)
        {
            // FruitRect is rebuilt on every call, before the active check, so it tracks the
            // current position even when the fruit is not drawn.
            if (GameParam.ObjectName != "Life")
            {
                 FruitRect = new Rectangle(GameParam.PositionX, GameParam.PositionY, (int)(TextureRight.Width * ScaleX), (int)(TextureRight.Height * ScaleY));
            }
            else
            {
                 // "Life" objects take their size from Images[0], because GameObject.Initialize
                 // does not load a TextureRight for them.
                 FruitRect = new Rectangle(GameParam.PositionX, GameParam.PositionY, (int)(GameParam.Images[0].Width * ScaleX), (int)(GameParam.Images[0].Height * ScaleY));
            }

            if (GameParam.IsObjectActive)
            {
                SetPosition();
                
                if (GameParam.ObjectName != "Life")
                {
                    spriteBatch.Draw(TextureRight, FruitRect, Color.White);
                }
                else
                {
                    m_frames++;
                    spriteBatch.Draw(GameParam.Images[m_selectedFrame], FruitRect, Color.White);

                    // A "Life" object switches frames every seventh call, cycling 0, 1, 0. Images
                    // must hold at least two entries.
                    if (m_frames % 7 == 0)
                    {
                        m_selectedFrame++;
                        if (m_selectedFrame > 1)
                        {
                            m_selectedFrame = 0;
                        }
                    }
                }
            }
        }


        public override void SetPosition()
        {
            // Falling takes precedence, so a fruit that has started falling no longer follows
            // Move.
            if (GameParam.ObjectFall)
            {

                GameParam.PositionY = GameParam.PositionY + (int)GameParam.Speed;
                if (GameParam.ObjectName != "Life")
                {
                    // The limit is the scaled design height plus Gap. For example, ScaleY 1.5 and
                    // Gap 20 give 848. Reaching it stops the fall and hides the fruit.
                    if ((GameParam.PositionY >= (552*ScaleY)+Gap))
                    {
                        GameParam.ObjectFall = false;
                        GameParam.IsObjectActive = false;
                    }
                }
                else
                {
                    if ((GameParam.PositionY >= (552 * ScaleY)+Gap))
                    {
                        GameParam.ObjectFall = false;
                        GameParam.IsObjectActive = false;
                    }

                }
               
            }
            else if (Move)
            {

                // Subtracting Speed moves the fruit upward at the same rate as a balloon with
                // equal Speed.
                GameParam.PositionY = GameParam.PositionY - (int)GameParam.Speed;
            }

        }
        #endregion

    }

}
