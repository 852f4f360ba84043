/*
 * Holds the state of one game object as plain settable properties that other code reads and
 * writes. Only Alive is guarded, and it changes solely through Create and Kill. A new Sprite
 * starts with Alive false, so Create must be called before the object counts as live.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ElementalWizard
{
    /// <summary>
    /// A moving game object: monster, spell, lavaball or rune stone.
    /// </summary>
    public class Sprite
    {
        public int index;

        public Sprite(Texture2D texture)
        {
            Texture = texture;
        }

        public Texture2D Texture { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 Velocity { get; set; }
        public Vector2 Origin { get; set; }
        public Vector2 Center
        {
            // This is half the texture size in local pixels, not a world position. Integer
            // division rounds down, so a 33-pixel-wide texture gives 16.
            get { return new Vector2(Texture.Width / 2, Texture.Height / 2); }
        }
        /// <summary>
        /// Index wraps the public index field, so both names read and write the same value.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Frame { get; set; }
        public int FrameSet { get; set; }
        public int Weakness { get; set; }
        public int Hitpoints { get; set; }
        public int PointValue { get; set; }
        public int Type { get; set; }
        public int MonsterType { get; set; }
        public int BulletType { get; set; }
        public Point CurFrame { get; set; }
        public Rectangle Hitbox { get; set; }
        public float Scale { get; set; }
        public float Rotation { get; set; }
        public float DistanceFromCentre { get; set; }
        public float Path { get; set; }
        public float Angle { get; set; }
        public float SpeedFactor { get; set; }
        public float TimeAlive { get; set; }
        public bool Alive { get; private set; }

        public void Create()
        {
            Alive = true;
        }

        public void Kill()
        {
            Alive = false;
        }
    }
}
