/*
 * Runs the real game through its menus and short plays to check the high-score list kept in the
 * mScores field. It checks how a finished score takes its rank, when scores are written to the
 * save folder and read back by a second game on that folder, and how an empty save file is
 * handled. Score checks read the first ten entries of list 0 through Page.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace ElementalWizard.Tests
{
    public class HighScoreTests
    {
        private static TopScoreEntry[] Page(Script game)
        {
            // Ten slots are filled from rank 0 of list 0. Slots past the end of the list come back
            // null and are dropped, so the length is the entry count, up to ten.
            TopScoreEntry[] page = new TopScoreEntry[10];
            game.Get<TopScoreListContainer>("mScores").fillPageFromFullList(0, 0, page);
            return Array.FindAll(page, entry => entry != null);
        }

        [Fact]
        public void HighScoresShowTheDefaultListBestFirst()
        {
            Script game = Script.NewGame();
            // Open(2) reaches the high score screen. The two frames let the screen run before the
            // game exits.
            game.SignIn().Open(2).WaitFor("HighScore").Frames(2).Run();

            Assert.NotNull(game.Get<StorageDevice>("userStorageDevice"));
            TopScoreEntry[] page = Page(game);
            Assert.Equal(new[] { "Alex", "Sam", "Robin", "Casey" }, Array.ConvertAll(page, e => e.Gamertag));
            Assert.Equal(new[] { 100000, 80000, 70000, 50000 }, Array.ConvertAll(page, e => e.Score));
            // The ranks are 1-based, set by fillPageFromFullList while it fills the page.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Array.ConvertAll(page, e => e.RankAtLastPageFill));
        }

        [Fact]
        public void FinishedFullGameScoreTakesItsRankAndIsReadBackAfterARestart()
        {
            string dataHome = Directory.CreateTempSubdirectory("wizelly").FullName;
            Script game = Script.NewGame(dataHome);
            // Trial mode is turned off before the game ends so the score is saved. A is held down
            // until the game is back at the Menu, then released.
            game.Play().NoNewMonsters().Do(() => Guide.IsTrialMode = false).Do(() => game.Set("score", 75000))
                .EndGame().Do(() => Pad.Button(Pad.A, true)).WaitFor("Menu").Do(() => Pad.Button(Pad.A, false)).Run();
            // The restarted game only signs in on the same folder, so its list can come only from
            // the saved file.
            Script restarted = Script.NewGame(dataHome);
            restarted.SignIn().Run();

            string player = Environment.UserName;
            // 75000 sorts below 80000 and above 70000, so the player lands third in both games.
            Assert.Equal(new[] { "Alex", "Sam", player, "Robin", "Casey" }, Array.ConvertAll(Page(game), e => e.Gamertag));
            Assert.Equal(new[] { "Alex", "Sam", player, "Robin", "Casey" }, Array.ConvertAll(Page(restarted), e => e.Gamertag));
            Assert.Equal(3, Page(restarted)[2].RankAtLastPageFill);
            Assert.Equal(75000, Page(restarted)[2].Score);
        }

        [Fact]
        public void TrialScoreIsListedButNotSaved()
        {
            string dataHome = Directory.CreateTempSubdirectory("wizelly").FullName;
            Script game = Script.NewGame(dataHome);
            // Trial mode is still on from NewGame. The score of 60000 sorts between 70000 and
            // 50000, which is index 3.
            game.Play().NoNewMonsters().Do(() => game.Set("score", 60000)).EndGame().Run();
            Script restarted = Script.NewGame(dataHome);
            restarted.SignIn().Run();

            Assert.Equal(Environment.UserName, Page(game)[3].Gamertag);
            // The restarted game has only the four default entries, so the trial score was never
            // written.
            Assert.Equal(4, Page(restarted).Length);
        }

        [Fact]
        public void UnreadableSaveFileLeavesNoHighScores()
        {
            string dataHome = Directory.CreateTempSubdirectory("wizelly").FullName;
            // An empty wizelly.txt is placed where the game looks for its save.
            Directory.CreateDirectory(Path.Combine(dataHome, "SavedGames", "wizelly"));
            File.WriteAllBytes(Path.Combine(dataHome, "SavedGames", "wizelly", "wizelly.txt"), new byte[0]);
            Script game = Script.NewGame(dataHome);
            game.SignIn().Open(2).WaitFor("HighScore").Frames(2).Run();

            Assert.False(game.TimedOut);
            // The run must end without timing out and with no storage device kept.
            Assert.Null(game.Get<StorageDevice>("userStorageDevice"));
        }

        [Fact]
        public void ExitGameEndsTheRun()
        {
            Script game = Script.NewGame();
            // Up from the first entry wraps to the last one. WaitUntil(() => false) never
            // finishes, so only the game exiting by itself can end the run without a timeout.
            game.SignIn().Press(Pad.Up).Press(Pad.A).WaitUntil(() => false).Run();

            Assert.False(game.TimedOut);
        }
    }
}
