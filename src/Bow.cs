/*
 * Draws the archer's body and the bow head turned by m_angle. The bow texture depends on state:
 * the release texture after a shot, the drag texture while touched, and the base texture
 * otherwise. After a release the bow stays inactive until a frame counter reaches 30.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace BalloonAndApple
{
    class Bow : GameObject
    {
        #region Constructors
        public Bow(ObjectParams objectparams)
            : base(objectparams)
        {
        }
        #endregion
        #region Public Fields
        private int m_barrow = 9;
        public bool m_released;
        public int m_bowFreezCount;
        public bool m_touch;

        public float m_angle = 0;
        private Texture2D m_normalBow;
        private Texture2D m_body;
        private Texture2D TextureLeft;
        private Texture2D m_norBow;
        public int Gap;

        #endregion
        #region Public methods

        public override void Initialize(ContentManager content, float screenWidth, float screenHeight)
        {


            // The base call sets ScaleX/Y from the 1024x552 design and loads TextureRight from
            // GameParam.Image[0]. The extra head and body textures are loaded after it.
            base.Initialize(content, screenWidth, screenHeight);
            GameParam.IsObjectActive = true;
            TextureLeft = content.Load<Texture2D>("HeadDrag");
            m_normalBow = content.Load<Texture2D>("HeadRelease");
            m_body = content.Load<Texture2D>("body");
            // TouchPanel.EnabledGestures is a static setting, so this line sets which gestures the
            // whole game receives.
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.DragComplete | GestureType.FreeDrag | GestureType.VerticalDrag;

        }

        public override void MoveObject(SpriteBatch spriteBatch)
        {
            // The body is drawn first at a fixed design position, so the rotating head is painted
            // over it.
            spriteBatch.Draw(m_body ,new Rectangle((int)(115.0f * ScaleX), (int)((305.0f * ScaleY) + Gap), (int)(m_body.Width * ScaleX), (int)(m_body.Height * ScaleY)), Color.White);

            if (m_released || m_barrow == 0)
            {
                // The angle is negated because XNA rotates clockwise on screen. (45, 94) is the
                // pivot in texture pixels that the head turns around.
                spriteBatch.Draw(m_normalBow, new Rectangle(GameParam.PositionX, GameParam.PositionY, (int)(m_normalBow.Width * ScaleX), (int)(m_normalBow.Height * ScaleY)), null, Color.White, -m_angle, new Vector2(45, 94), SpriteEffects.None, 0f);
            }
            else
            {

                // While touched, the drag texture is shown. Otherwise the base texture
                // TextureRight is used.
                m_norBow = m_touch ? TextureLeft : TextureRight;
                spriteBatch.Draw(m_norBow, new Rectangle(GameParam.PositionX, GameParam.PositionY, (int)(m_norBow.Width * ScaleX), (int)(m_norBow.Height * ScaleY)), null, Color.White, -m_angle, new Vector2(45, 94), SpriteEffects.None, 0f);
            }


            if (m_released)
            {
                GameParam.IsObjectActive = false;
                // The counter only advances once something else has made it positive. Starting
                // from 1, it reaches 30 after 29 draws, and the bow is then re-enabled and the
                // counter reset.
                if (m_bowFreezCount > 0)
                {
                    m_bowFreezCount++;
                    if (m_bowFreezCount == 30)
                    {
                        m_released = false;
                        GameParam.IsObjectActive = true;
                        m_bowFreezCount = 0;

                    }
                }

            }
        }
        #endregion

    }

}
