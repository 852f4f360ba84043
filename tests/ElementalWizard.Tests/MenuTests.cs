/*
 * Drives the main menu and its screens with the virtual pad and checks the game's private fields
 * afterwards. It covers menu wrapping, the instructions and credits screens, difficulty choices
 * and volume settings. Values seen during the run are copied into locals by Do steps, because the
 * assertions run only after Run returns.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;
using ProjectMercury.Emitters;
using Xunit;

namespace ElementalWizard.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuSelectionWrapsBothWaysAndAOpensTheEntry()
        {
            Script game = Script.NewGame();
            List<int> selections = new List<int>();
            game.SignIn();
            for (int i = 0; i < 6; i++)
            {
                // Six Downs from entry 0 give 1 through 5 and then wrap to 0.
                game.Press(Pad.Down).Do(() => selections.Add(game.Get<int>("intCurrentMenuSelection")));
            }
            // Up from 0 wraps to 5. A full LeftY push reads as up and moves the selection to 4,
            // and A then opens entry 4, the Credits.
            game.Press(Pad.Up).Do(() => selections.Add(game.Get<int>("intCurrentMenuSelection")))
                .Hold(Pad.LeftY, short.MinValue).Hold(Pad.LeftY, 0).Do(() => selections.Add(game.Get<int>("intCurrentMenuSelection")))
                .Press(Pad.A).WaitFor("Credits").Run();

            Assert.Equal(new[] { 1, 2, 3, 4, 5, 0, 5, 4 }, selections);
            // The selected row holds the marker ">" and the other rows hold empty strings.
            Assert.Equal(">", game.Get<string[]>("CurrentMenuSelection")[4]);
            Assert.Equal("", game.Get<string[]>("CurrentMenuSelection")[5]);
        }

        [Fact]
        public void InstructionsOpenWithAAndReturnWithB()
        {
            Script game = Script.NewGame();
            Particle burst = null;
            float age = 0, aged = 0;
            // The two Do steps run on consecutive frames. The first records the age of the first
            // particle, and the second measures how much it aged in between.
            game.SignIn().Open(1).WaitFor("Instructions").Frames(2)
                .Do(() => { burst = game.Get<ParticleEffect[]>("ParticleWaterBullet")[0].Particles[0]; age = burst.Age; })
                .Do(() => aged = burst.Age - age).Press(Pad.B).WaitFor("Menu").Run();

            Assert.False(game.TimedOut);
            // The particle ages by one TargetElapsedTime per frame, to 4 decimal places.
            Assert.Equal((float)game.Game1.TargetElapsedTime.TotalSeconds, aged, 4);
        }

        [Fact]
        public void CreditsOpenWithAAndReturnWithB()
        {
            Script game = Script.NewGame();
            // Entry 4 of the menu is Credits.
            game.SignIn().Open(4).WaitFor("Credits").Frames(2).Press(Pad.B).WaitFor("Menu").Run();

            Assert.False(game.TimedOut);
        }

        [Fact]
        public void DifficultyWrapsAndShapesTheNextGame()
        {
            Script game = Script.NewGame();
            List<int> difficulties = new List<int>();
            int hardLevel = 0, expertLevel = 0, expertBombs = -1;
            game.SignIn().Open(3).WaitFor("Options");
            for (int i = 0; i < 3; i++)
            {
                // Three Rights give difficulties 1, 2, 0, wrapping after the last one.
                game.Press(Pad.Right).Do(() => difficulties.Add(game.Get<int>("intCurrentDifficultySelection")));
            }
            // A fourth Right leaves difficulty 1. The selection stays on entry 3 after B, so three
            // Ups reach entry 0 and start the game.
            game.Press(Pad.Right).Press(Pad.B).WaitFor("Menu").Press(Pad.Up).Press(Pad.Up).Press(Pad.Up).Press(Pad.A)
                .WaitFor("Running").Do(() => hardLevel = game.Get<int>("level"))
                .Press(Pad.Start).WaitFor("Paused").Press(Pad.X).WaitFor("Menu")
                .Open(3).WaitFor("Options").Press(Pad.Right).Press(Pad.B).WaitFor("Menu")
                .Press(Pad.Up).Press(Pad.Up).Press(Pad.Up).Press(Pad.A).WaitFor("Running")
                .Do(() => expertLevel = game.Get<int>("level")).Do(() => expertBombs = game.Get<int>("smartbombcount")).Run();

            Assert.Equal(new[] { 1, 2, 0 }, difficulties);
            Assert.Equal(5, hardLevel);
            Assert.Equal(10, expertLevel);
            // expertBombs starts at -1, so reading 0 shows the value was actually read from the
            // game.
            Assert.Equal(0, expertBombs);
        }

        [Fact]
        public void VolumesSetTheSoundsAndTheMusic()
        {
            Script game = Script.NewGame();
            MediaState silenced = MediaState.Stopped;
            // The second row is raised by one step, then the third row is lowered five times and
            // raised three times.
            game.SignIn().Open(3).WaitFor("Options").Press(Pad.Down).Press(Pad.Right).Press(Pad.Down);
            for (int i = 0; i < 5; i++)
            {
                game.Press(Pad.Left);
            }
            game.Do(() => silenced = MediaPlayer.State);
            for (int i = 0; i < 3; i++)
            {
                game.Press(Pad.Right);
            }
            game.Run();

            Assert.Equal(6, game.Get<int>("intCurrentEffectVolume"));
            Assert.Equal(0.6f, game.Get<SoundEffectInstance>("clickinstance").Volume, 3);
            Assert.Equal(0.7f, game.Get<SoundEffectInstance>("combosoundinstance").Volume, 3);
            // After the five Lefts the music is paused, and after the three Rights it plays again
            // at 0.3.
            Assert.Equal(MediaState.Paused, silenced);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal(0.3f, MediaPlayer.Volume, 3);
        }
    }
}
