// Small working replacement for ProjectMercury, the Mercury Particle Engine, which no registry
// serves: an effect releases a burst of particles at a point, moves and ages them, and drops
// them when their life is over; the SpriteBatchRenderer draws them, fading with their age.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;

namespace ProjectMercury
{
    public class ParticleEffect
    {
        private static readonly Random random = new Random();

        internal List<Particle> Particles = new List<Particle>();

        // The effect data, read from the effect's content file.
        public int ReleaseQuantity { get; set; }
        public float Lifetime { get; set; }
        public float ReleaseSpeed { get; set; }
        public Color ReleaseColour { get; set; }
        public float ReleaseScale { get; set; }
        public string ParticleTextureAssetName { get; set; }

        [ContentSerializerIgnore]
        public Texture2D ParticleTexture { get; private set; }

        public ParticleEffect DeepCopy()
        {
            ParticleEffect copy = (ParticleEffect)MemberwiseClone();
            copy.Particles = new List<Particle>();
            return copy;
        }

        public void LoadContent(ContentManager content)
        {
            ParticleTexture = content.Load<Texture2D>(ParticleTextureAssetName);
        }

        public void Initialise()
        {
            Particles.Clear();
        }

        public void Trigger(Vector2 position)
        {
            for (int i = 0; i < ReleaseQuantity; i++)
            {
                double angle = random.NextDouble() * Math.PI * 2;
                float speed = ReleaseSpeed * (float)random.NextDouble();
                Vector2 velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed;
                Particles.Add(new Particle(position, velocity));
            }
        }

        public void Update(float seconds)
        {
            foreach (Particle particle in Particles)
            {
                particle.Age += seconds;
                particle.Position += particle.Velocity * seconds;
            }
            Particles.RemoveAll(particle => particle.Age >= Lifetime);
        }
    }
}

namespace ProjectMercury.Emitters
{
    public class Particle
    {
        public Particle(Vector2 position, Vector2 velocity)
        {
            Position = position;
            Velocity = velocity;
        }

        public Vector2 Position;
        public Vector2 Velocity;
        public float Age;
    }
}

namespace ProjectMercury.Modifiers
{
}

namespace ProjectMercury.Renderers
{
    public abstract class Renderer
    {
        public IGraphicsDeviceService GraphicsDeviceService { get; set; }

        public abstract void LoadContent(ContentManager content);

        public abstract void RenderEffect(ParticleEffect effect);
    }

    public class SpriteBatchRenderer : Renderer
    {
        private SpriteBatch spriteBatch;

        public override void LoadContent(ContentManager content)
        {
            spriteBatch = new SpriteBatch(GraphicsDeviceService.GraphicsDevice);
        }

        public override void RenderEffect(ParticleEffect effect)
        {
            if (effect.Particles.Count == 0)
            {
                return;
            }
            Texture2D texture = effect.ParticleTexture;
            Vector2 origin = new Vector2(texture.Width / 2, texture.Height / 2);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            foreach (Particle particle in effect.Particles)
            {
                float fade = 1f - particle.Age / effect.Lifetime;
                spriteBatch.Draw(texture, particle.Position, null, effect.ReleaseColour * fade, 0f, origin, effect.ReleaseScale, SpriteEffects.None, 0f);
            }
            spriteBatch.End();
        }
    }
}
