/*
 * Runs a fresh game in each test through the pause, shop and trial-end screens. It chains scripted
 * pad input, waits on the game's state name and writes named fields directly, then checks states
 * and fields once Run returns. Values needed mid-run are copied into locals by Do or WaitUntil
 * steps, because the assertions only run afterwards. Each test calls NoNewMonsters so that spawns
 * cannot disturb the screens under test.
 */
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace ElementalWizard.Tests
{
    public class PauseShopTrialTests
    {
        [Fact]
        public void StartPausesAndACountsDownBackToPlay()
        {
            Script game = Script.NewGame();
            float countdown = 0;
            game.Play().NoNewMonsters().Press(Pad.Start).WaitFor("Paused").Press(Pad.A).WaitFor("ExitPause")
                .WaitUntil(() =>
                {
                    if (game.State != "ExitPause")
                    {
                        return true;
                    }
                    countdown = game.Get<float>("exitpausetimer");
                    return false;
                }).Run();

            Assert.Equal("Running", game.State);
            Assert.True(countdown > 2900);
        }

        [Fact]
        public void XFromPauseQuitsToTheMenu()
        {
            Script game = Script.NewGame();
            game.Play().NoNewMonsters().Press(Pad.Start).WaitFor("Paused").Press(Pad.X).WaitFor("Menu").Run();

            Assert.False(game.TimedOut);
            Assert.Empty(game.Get<System.Collections.Generic.List<Sprite>>("mummy"));
        }

        [Fact]
        public void DisconnectedPadPausesTheGame()
        {
            Script game = Script.NewGame();
            game.Play().NoNewMonsters().Do(Pad.Detach).WaitFor("Paused").Do(() => Pad.Attach()).Run();

            Assert.False(game.TimedOut);
        }

        [Fact]
        public void ShopSellsSpellsOnScreenForItsLevelInRunePoints()
        {
            Script game = Script.NewGame();
            int bought = 0, leftPoints = -1;
            // Level 3 costs exactly the 2000 points given, leaving 0. With 2999 points the second
            // A buys nothing, so level 4 costs more than 2999.
            game.Play().NoNewMonsters().Do(() => game.Set("runepoints", 2000)).Press(Pad.Y).WaitFor("Shop").Press(Pad.A)
                .Do(() => bought = game.Get<int>("bulletlevel")).Do(() => leftPoints = game.Get<int>("runepoints"))
                .Do(() => game.Set("runepoints", 2999)).Press(Pad.A)
                .Press(Pad.B).WaitFor("ExitShop").WaitFor("Running").Run();

            Assert.Equal(3, bought);
            Assert.Equal(0, leftPoints);
            Assert.Equal(3, game.Get<int>("bulletlevel"));
            Assert.Equal(2999, game.Get<int>("runepoints"));
        }

        [Fact]
        public void RateOfFireStopsAtTen()
        {
            Script game = Script.NewGame();
            // Down selects rate of fire. The first A spends 9000 of the 20000 points to go from 9
            // to 10, and the second spends nothing because ten is the cap.
            game.Play().NoNewMonsters().Do(() => game.Set("runepoints", 20000)).Do(() => game.Set("intROF", 9))
                .Press(Pad.Y).WaitFor("Shop").Press(Pad.Down).Press(Pad.A).Press(Pad.A).Run();

            Assert.Equal(10, game.Get<int>("intROF"));
            Assert.Equal(11000, game.Get<int>("runepoints"));
            Assert.Equal(10f, game.Get<float>("ROFFactor"));
        }

        [Fact]
        public void TrialEndsAfterFourMinutesAndBExits()
        {
            Script game = Script.NewGame();
            // 239990 ms is 10 ms short of four minutes, so the trial ends within a frame or two.
            // WaitUntil(() => false) never finishes by itself, so the run only avoids timing out
            // if B closes the game.
            game.Play().NoNewMonsters().Do(() => game.Set("totaltrialtime", 239990f)).WaitFor("EndofTrial").Frames(2)
                .Press(Pad.B).WaitUntil(() => false).Run();

            Assert.False(game.TimedOut);
        }

        [Fact]
        public void FullGameContinuesFromTheEndScreen()
        {
            Script game = Script.NewGame();
            game.Play().NoNewMonsters().Do(() => game.Set("totaltrialtime", 239990f)).WaitFor("EndofTrial")
                .Do(() => Guide.IsTrialMode = false).Press(Pad.A).WaitFor("Running").Run();

            Assert.False(game.TimedOut);
            Assert.Equal(0f, game.Get<float>("totaltrialtime"));
        }
    }
}
