/*
 * Cuts one texture into equal-width frames laid left to right, then draws the frame chosen by
 * SetFrame at Position and Rotation. The frame rectangles are built once in the constructor.
 * SetFrame does not check its index, so a value outside the frame count makes Draw fail on the
 * array.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ElementalWizard
{
    /// <summary>
    /// A strip of equal frames side by side, one of them drawn at a time (the wizard).
    /// </summary>
    public class FrameAnimation
    {
        private Texture2D texture;
        private Rectangle[] frames;
        private int currentFrame = 0;

        public Rectangle hitbox;

        public FrameAnimation(Texture2D texture, int frames)
        {
            this.texture = texture;
            this.frames = new Rectangle[frames];
            // Integer division means a 100-pixel strip with 3 frames gives 33-pixel frames, and
            // the last pixel column is never drawn.
            int frameWidth = texture.Width / frames;
            for (int i = 0; i < frames; i++)
            {
                this.frames[i] = new Rectangle(i * frameWidth, 0, frameWidth, texture.Height);
            }
        }

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }

        public void SetFrame(int frame)
        {
            currentFrame = frame;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // With Vector2.Zero as the origin, the frame turns about its top-left corner rather
            // than its middle.
            spriteBatch.Draw(texture, Position, frames[currentFrame], Color.White, Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }
    }
}
