/*
 * Checks particle effects during play. It tests slot 9 of the per-element bullet effect arrays,
 * which serves as the element indicator, and the burst set off when a spell kills a monster.
 * Counts are taken inside Do steps and asserted after Run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ProjectMercury;
using Xunit;

namespace ElementalWizard.Tests
{
    public class ParticleTests
    {
        [Fact]
        public void HudIndicatorShowsTheCurrentElementsParticles()
        {
            Script game = Script.NewGame();
            int waterBefore = 0, airBefore = 0, airAfter = 0;
            ParticleEffect[] water = null, air = null;
            game.Play().NoNewMonsters().Do(() => water = game.Get<ParticleEffect[]>("ParticleWaterBullet"))
                .Do(() => air = game.Get<ParticleEffect[]>("ParticleAirBullet"))
                .Do(() => waterBefore = water[9].Particles.Count).Do(() => airBefore = air[9].Particles.Count)
                .Trigger(Pad.RightTrigger).Frames(60).Do(() => airAfter = air[9].Particles.Count).Run();

            Assert.True(waterBefore > 0);
            Assert.Equal(0, airBefore);
            Assert.True(airAfter > 0);
            Assert.Empty(water[9].Particles);
            Assert.Equal(Color.Aquamarine, water[9].ReleaseColour);
            Assert.Equal(Color.White, air[9].ReleaseColour);
            for (int i = 1; i < 9; i++)
            {
                // Slots 1 to 8 of the water effects stay empty throughout.
                Assert.Empty(water[i].Particles);
            }
        }

        [Fact]
        public void KillBurstsTheSpellsExplosionThatFadesAway()
        {
            Script game = Script.NewGame();
            ParticleEffect burst = null;
            int burstSize = 0;
            Sprite monster = null;
            game.Play().NoNewMonsters().Do(() => burst = game.Get<ParticleEffect>("myEffectWater"))
                .Do(() => monster = game.AddMonster(game.Wizard.Position + new Vector2(200, 0), 0, 1))
                .Hold(Pad.RightX, short.MaxValue).WaitUntil(() => (burstSize = burst.Particles.Count) > 0).Hold(Pad.RightX, 0)
                .Frames(120).Run();

            Assert.False(monster.Alive);
            // A single burst releases exactly ReleaseQuantity particles. After 120 more frames
            // they have all aged out.
            Assert.Equal(burst.ReleaseQuantity, burstSize);
            Assert.Empty(burst.Particles);
            Assert.Empty(game.Get<ParticleEffect>("myEffectAir").Particles);
        }
    }
}
