using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace BalloonAndApple
{
    /// <summary>
    /// Base sprite type. Subclasses override the empty virtual methods they need.
    /// </summary>
    public class GameObject
    {
        #region Private Fields

        private ObjectParams m_objectInitial;
        private Texture2D m_objectTextureRight;
        private List<GameObject> m_collisionObjectList=new List<GameObject>();

        #endregion
        
        #region Public Fields
        
        /// <summary>
        /// For Setting and getting the object texture right side.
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
        /// For Getting and setting the game parameters
        /// </summary>
        public ObjectParams GameParam { get; set; }
        /// <summary>
        /// For Getting  and setting the reference in game object.
        /// </summary>
        public GameObject ReferenceObject { get; set; }
        /// <summary>
        /// For getting and setting drag  complete.
        /// </summary>
        public bool DragComplete { get; set; }
        /// <summary>
        /// For getting and setting NewX
        /// </summary>
        public float NewX { get; set; }
        /// <summary>
        /// For getting and setting NewY
        /// </summary>
        public float NewY { get; set; }
        /// <summary>
        /// For getting and setting isHit
        /// </summary>
        public bool IsHit { get; set; }
        /// <summary>
        /// For getting and setting scalex.
        /// </summary>
        public float ScaleX { get; set; }
        /// <summary>
        /// For getting and setting scaley.
        /// </summary>
        public float ScaleY { get; set; }
        #endregion
        #region Constructors
        public GameObject(ObjectParams parameters)
        {
            // Both fields point to the same ObjectParams instance. Changes made through GameParam
            // also appear in m_objectInitial, so it does not keep the starting values.
            GameParam = parameters;
            m_objectInitial = parameters;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// For adding the collision reference 
        /// </summary>
        public void AddCollisionReference(GameObject obj)
        {
            // Duplicate entries and null are both accepted.
            m_collisionObjectList.Add(obj);
        }
        /// <summary>
        /// For Loading the objects,textures,backgrounds,images.
        /// </summary>
        public virtual void Initialize(ContentManager content, float scaleX, float scaleY)
        {

            // Scales are relative to a 1024x552 design layout. A 1280x720 screen gives ScaleX 1.25
            // and ScaleY about 1.304. Design coordinates and texture sizes are multiplied by these
            // values.
            ScaleX = scaleX/1024;
            ScaleY = scaleY/552;

            // "Life" objects leave TextureRight null and draw from Images instead. A null
            // ObjectName counts as not "Life".
            if (GameParam.ObjectName != "Life")
            {
                // Only the first entry of Image is loaded. Image must be non-null and non-empty
                // for every object that is not "Life".
                TextureRight = content.Load<Texture2D>(GameParam.Image[0]);
              
            }

        }
        public virtual void Initialize(float width, float height)
        {
        }
        public virtual void MoveObject(SpriteBatch sprite)
        {
        }
        public virtual void SetPosition()
        {

        }
        public virtual void update()
        {
        }
        public virtual void MoveObject()
        {
        }
        public void SetActive(bool status)
        {
            GameParam.IsObjectActive = status;
        }
        /// <summary>
        /// Speed is stored as a float, but this setter only accepts whole numbers.
        /// </summary>
        public virtual void SetSpeed(int speed)
        {
            GameParam.Speed = speed;
        }
        public void SetFreeze(bool enable)
        {
            GameParam.Freeze = enable;
        }

        #endregion

    }

}
