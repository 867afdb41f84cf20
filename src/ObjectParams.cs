using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BalloonAndApple
{
    #region ObjectParams Class

    /// <summary>
    /// A mutable bag of settings shared by reference with GameObject. GameObject writes position,
    /// activity, speed and freeze into it, so each object needs its own instance.
    /// </summary>
    public class ObjectParams
    {
        #region Constructors
        /// <summary>
        /// Until members are assigned, numbers are zero, bools are false, and references such as
        /// Image, Images and ObjectName are null.
        /// </summary>
        public ObjectParams()
        {
        }
        #endregion

        #region Public field
        /// <summary>
        /// This is the backing store for this class's TextureRight. It is separate from
        /// GameObject.TextureRight, which is the texture Fruit draws.
        /// </summary>
        private  Texture2D m_objectTextureRight;
        private  Texture2D m_objectTextureLeft;
        /// <summary>
        /// For Getting and Setting SpriteBatch
        /// </summary>
        public SpriteBatch Sprite { get; set; }
        /// <summary>
        /// For Getting and Setting X position.
        /// </summary>
        public int PositionX { get; set; }
        /// <summary>
        /// For Getting and Setting Y position.
        /// </summary>
        public int PositionY { get; set; }
        /// <summary>
        /// Fruit reads indexes 0 and 1 for "Life" objects.
        /// </summary>
        public Texture2D[] Images { get; set;}
        /// <summary>
        /// For TextureLeft is enable or disable .
        /// </summary>
        public bool TextureCBD { get; set; }
        public bool IsRight { get; set; }
        /// <summary>
        /// For getting and setting the object name.
        /// </summary>
        public string ObjectName { get; set; }
        /// <summary>
        /// For getting and setting the object isative or not.
        /// </summary>
        public bool IsObjectActive { get; set; }
        /// <summary>
        /// For getting and setting back up .
        /// </summary>
        public ContentManager BackUp { get; set; }
        /// <summary>
        /// For getting and setting graphicsdevice.
        /// </summary>
        public GraphicsDeviceManager GraphicsDevice { get; set; }
        /// <summary>
        /// For getting and setting  Content.
        /// </summary>
        public ContentManager Content { get; set; }
        /// <summary>
        /// For getting and setting speed.
        /// </summary>
        public float Speed { get; set; }
        /// <summary>
        /// For getting and setting Image.
        /// </summary>
        public string[] Image { get; set; }
        /// <summary>
        /// For balloon is fall.
        /// </summary>
        public bool ObjectFall { get; set; }
        public Vector2 Vect { get; set; }
        /// <summary>
        /// m_Rect is a property that returns a struct. Its members cannot be assigned through it,
        /// so assign a whole new Rectangle. The same applies to Vect.
        /// </summary>
        public Rectangle m_Rect { get; set; }
        public Direction Direction { get; set; }
        /// <summary>
        /// For allocating Object id .
        /// </summary>
        public int ObjectId { get; set; }
        /// <summary>
        /// For alloting hit score .
        /// </summary>
        public int HitScore { get; set; }
        /// <summary>
        /// Enable detection for detection.
        /// </summary>
        public bool IsCollisionDetectionEnabled { get; set; }
        /// <summary>
        /// For getting and setting count
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// For getting and setting angle
        /// </summary>
        public float Angle { get; set; }
        /// <summary>
        /// For getting and setting Ballon type
        /// </summary>
        public Balloncolor Ballontype { get; set; }
        /// <summary>
        /// For getting and setting Freese
        /// </summary>
        public bool Freeze { get; set; }
        /// <summary>
        /// Rotation is a double while the other angles are floats, so it must be converted before
        /// passing it to SpriteBatch.Draw.
        /// </summary>
        public double Rotation { get; set; }
        public float BUllRotate { get; set; }
        public float BUllRotate1 { get; set; }
        /// <summary>
        /// For setting and setting  color .
        /// </summary>
        public Color GameColor { get; set; }
        /// <summary>
        /// For setting  and getting TextureLeft.
        /// </summary>
        public Texture2D TextureLeft
        {
            get
            {
                return m_objectTextureLeft;
            }
            set
            {
                m_objectTextureLeft = value;
            } 
        }
         /// <summary>
         /// These are floats stored separately from the int PositionX and PositionY. Setting one
         /// pair does not change the other.
         /// </summary>
         public float m_X{get;set;}
        public float m_Y { get; set; }
        /// <summary>
        /// For setting and getting TextureRight.
        /// </summary>
        public Texture2D TextureRight
        {
            get
            {
                return m_objectTextureRight;
            }
            set
            {
                m_objectTextureRight = value;
            }
        }
        /// <summary>
        /// These are plain public fields. IsHit here is separate from GameObject.IsHit.
        /// </summary>
        public bool ReIntialize;
        public bool IsHit;
       
        #endregion

    }
    #endregion
}
