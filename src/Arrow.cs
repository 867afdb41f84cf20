/*
 * Draws a shot arrow and moves it along a projectile path. Once m_released is set, each MoveObject
 * call activates the arrow, advances its flight through SetPosition, and draws it at the launch
 * position plus the computed offset. The arrow is turned to match its current heading. SetPosition
 * works out the offset from elapsed flight time and the launch angle m_angle in radians. When the
 * arrow passes the right edge or the ground, SetPosition resets the flight and sets
 * ArrowOutOfBounds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BalloonAndApple
{
    public class Arrow : GameObject
    {

        #region Private Fields

        private const int Speed = 150;
        private const float Gravity = 9.8f;
        

        private const float Half = 0.5f;
       
        public Vector2 m_rotate = new Vector2();
        public double m_time=0;
        public float m_angle = 0;
        public double startFlight = 0;
        public double angleInDegreesR = 0;


        #endregion

        #region  Public Methods

        public bool m_released;
        public double x;
        public double y;
        public Rectangle ArrowRect;
        public bool ArrowOutOfBounds;
        public int Veclocity;
        public int Gap;

        #endregion

        #region Constructors
        public Arrow(ObjectParams objectparams)
            : base(objectparams)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Drawing happens only while GameParam.IsObjectActive is true. Release turns that flag on,
        /// and the out-of-bounds reset turns it off.
        /// </summary>
        public override void MoveObject(SpriteBatch spriteBatch)
        {
            if (m_released)
            {
                GameParam.IsObjectActive = true;
                SetPosition();
                
            }
            if (GameParam.IsObjectActive)
            {
                // x and y are converted from design units to screen pixels here, after SetPosition
                // has recomputed them for this frame.
                x = x * ScaleX;
                y = y * ScaleY;
                
                 // The offset is added to X but subtracted from Y, because y is a height and
                 // screen Y grows downward. ArrowRect is also what the bounds test in SetPosition
                 // reads on the next call.
                 ArrowRect= new Rectangle((int)(GameParam.PositionX + x), (int)(GameParam.PositionY - y), (int)(TextureRight.Width * ScaleX), (int)(TextureRight.Height * ScaleY));

                 // The factor converts degrees to radians. The 90-degree offset draws the texture
                 // unrotated when the heading is straight up, and turns it 90 degrees when the
                 // heading is level.
                 float rotation = (float)((90 - angleInDegreesR) * 0.0174533);


                // The origin is the texture's centre, so the arrow turns around its middle instead
                // of its top-left corner.
                Vector2 vect = new Vector2((float)TextureRight.Width / 2, (float)TextureRight.Height / 2);
                spriteBatch.Draw(TextureRight, ArrowRect, null, Color.White, rotation, vect, SpriteEffects.None, 0.0f);

            }
        }

        public override void SetPosition()
        {
            // Each call advances flight time by 0.2, so the arrow moves one fixed step per frame.
            startFlight += 0.2;

            
            // This is the projectile formula with launch speed 140 and 4.905 as half of 9.8. For
            // example, at angle 0 and t = 1 it gives x = 140 and y = -4.905.
            x = 140d * startFlight * Math.Cos(m_angle);
            y = 140d * startFlight * Math.Sin(m_angle) - 4.905 *startFlight * startFlight;



            // The position one step ahead is computed so that the direction of travel comes from
            // the difference between the two points. At angle 0 and t = 0.2 that difference is
            // (28, -0.5886), which gives a heading of about -1.2 degrees.
            double xx1 = 140d * (startFlight + 0.2) * Math.Cos(m_angle);
            double yy1 = 140d * (startFlight + 0.2) * Math.Sin(m_angle) - 4.905 * (startFlight + 0.2) * (startFlight + 0.2);

            double changeX = xx1 - x;
            double changeY = yy1 - y;
            angleInDegreesR = (Math.Atan2(changeY, changeX) * (180 / Math.PI));

            // The test uses ArrowRect from the previous draw. The right limit is design width 1024
            // and the bottom is design height 552 plus Gap. On either, the flight is cleared and
            // the rectangle is parked back at the launch spot.
            if ((ArrowRect.X > (int)(1024 * ScaleX)) || ((ArrowRect.Y >= (int)((552 * ScaleY) + Gap))))
            {
                startFlight = 0;
                angleInDegreesR = 0;
                m_released = false;
                GameParam.IsObjectActive = false;
                ArrowRect.X = (int)(158.00f * ScaleX);
                ArrowRect.Y = (int)((395.00f * ScaleY) + Gap);
                ArrowOutOfBounds = true;
               
            }
        }
       
        #endregion

    }
}
