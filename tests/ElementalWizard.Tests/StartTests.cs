/*
 * Checks the title screen, sign-in, the trial buy path and score recording, using a fresh game in
 * each test. One test gives the game its own temporary data folder so it can read the saved scores
 * back through TopScoreListContainer. Another redirects console output to capture a message the
 * game writes.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace ElementalWizard.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsOnTheTitleScreen()
        {
            Script game = Script.NewGame();
            // Waiting for a few draws lets the first frames render before the state and the 1280
            // by 720 viewport are checked.
            game.WaitUntil(() => game.Draws > 2).Run();

            Assert.False(game.TimedOut);
            Assert.Equal("Start", game.State);
            Assert.Equal(1280, game.Game1.GraphicsDevice.Viewport.Width);
            Assert.Equal(720, game.Game1.GraphicsDevice.Viewport.Height);
        }

        [Fact]
        public void FirstASignsInAndTheNextReachesTheMenuWithDefaultScoresSaved()
        {
            string dataHome = Directory.CreateTempSubdirectory("wizelly").FullName;
            Script game = Script.NewGame(dataHome);
            string stateAfterFirstA = null;
            game.Press(Pad.A).Do(() => stateAfterFirstA = game.State)
                .Press(Pad.A).WaitFor("Menu").Run();

            Assert.Equal("Start", stateAfterFirstA);
            Assert.Equal(Environment.UserName, game.Get<string>("playername"));
            Assert.True(game.Get<bool>("ControllingPlayerSignedIn"));
            string save = Path.Combine(dataHome, "SavedGames", "wizelly", "wizelly.txt");
            using (BinaryReader reader = new BinaryReader(File.OpenRead(save)))
            {
                // The saved list holds four default entries scored from 100000 down to 50000, and
                // the fifth slot of the page stays empty.
                TopScoreEntry[] page = new TopScoreEntry[5];
                new TopScoreListContainer(reader).fillPageFromFullList(0, 0, page);
                Assert.Equal(new[] { "Alex", "Sam", "Robin", "Casey" }, Array.ConvertAll(page[..4], e => e.Gamertag));
                Assert.Equal(new[] { 100000, 80000, 70000, 50000 }, Array.ConvertAll(page[..4], e => e.Score));
                Assert.Null(page[4]);
            }
        }

        [Fact]
        public void BuyingWithoutALiveProfileShowsTheMessageAndReturnsToTheMenu()
        {
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(console);
            Script game = Script.NewGame();
            string stateAfterX = null;
            // X is held down rather than pressed and is released only once the game is back at
            // Menu. The state seen on leaving Menu is Buy, and trial mode stays on.
            game.SignIn().Do(() => Pad.Button(Pad.X, true)).WaitUntil(() => (stateAfterX = game.State) != "Menu")
                .WaitFor("Menu").Do(() => Pad.Button(Pad.X, false)).Run();
            Console.SetOut(stdout);

            Assert.Equal("Buy", stateAfterX);
            Assert.Contains("Unable to Open Marketplace", console.ToString());
            Assert.True(Guide.IsTrialMode);
        }

        [Fact]
        public void SigningOutStopsTheGameOverScoreBeingRecorded()
        {
            Script game = Script.NewGame();
            bool signedInAfterSignOut = true;
            // A score of 90000 would rank between the 100000 and 80000 defaults. The list staying
            // at four entries after the game ends therefore shows that a signed-out player's score
            // is not recorded.
            game.Play().NoNewMonsters().Do(() => SignedInGamer.SignOut(Gamer.SignedInGamers[PlayerIndex.One]))
                .Do(() => signedInAfterSignOut = game.Get<bool>("ControllingPlayerSignedIn"))
                .Do(() => game.Set("score", 90000)).EndGame().Frames(5).Run();

            Assert.False(game.TimedOut);
            Assert.False(signedInAfterSignOut);
            Assert.Equal(4, game.Get<TopScoreListContainer>("mScores").getFullListSize(0));
        }
    }
}
