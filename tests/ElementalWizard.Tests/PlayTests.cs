/*
 * Plays a fresh game in each test and checks in-play rules by placing monsters, holding stick or
 * trigger input and writing named fields directly. The rules covered are movement limits, how a
 * spell's element meets a monster, scoring, lives and timed events. Conditions are polled with
 * WaitUntil, and anything read mid-run is copied into locals, because the assertions only run
 * after Run returns. The nested FixedRandom replaces the game's random source so that each monster
 * roll gives a known result.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace ElementalWizard.Tests
{
    public class PlayTests
    {
        [Fact]
        public void LeftStickMovesTheWizardAndTheScreenEdgesStopIt()
        {
            Script game = Script.NewGame();
            float startX = 0, movedX = 0;
            // Holding right for 20 frames must raise X. The wizard is then placed 5 pixels inside
            // the left stop at 10 and pushed left for 20 frames, so the final position shows X
            // held at 10 with Y untouched.
            game.Play().NoNewMonsters().Do(() => startX = game.Wizard.Position.X)
                .Hold(Pad.LeftX, short.MaxValue).Frames(20).Do(() => movedX = game.Wizard.Position.X)
                .Do(() => game.Wizard.Position = new Vector2(1175, 300)).Frames(20)
                .Hold(Pad.LeftX, short.MinValue).Do(() => game.Wizard.Position = new Vector2(15, 300)).Frames(20)
                .Hold(Pad.LeftX, 0).Run();

            Assert.True(movedX > startX);
            Assert.Equal(new Vector2(10, 300), game.Wizard.Position);
        }

        [Fact]
        public void RightStickCastsUpToBulletLevelSpellsOfTheElement()
        {
            Script game = Script.NewGame();
            // One right-trigger pull selects element 1 before casting. After 60 frames of holding
            // right, the bullet list holds exactly two spells of type 1 and airshots counts two.
            game.Play().NoNewMonsters().Trigger(Pad.RightTrigger).Hold(Pad.RightX, short.MaxValue).Frames(60).Run();

            List<Sprite> bullets = game.Get<List<Sprite>>("bullets");
            Assert.Equal(2, bullets.Count);
            Assert.All(bullets, b => Assert.Equal(1, b.BulletType));
            Assert.Equal(2, game.Get<int>("airshots"));
        }

        [Fact]
        public void RightTriggerCyclesWaterAirFire()
        {
            Script game = Script.NewGame();
            List<int> elements = new List<int>();
            game.Play().NoNewMonsters();
            for (int i = 0; i < 3; i++)
            {
                // The element read after each pull goes 1, 2, then 0, so the three elements wrap
                // back to the starting 0.
                game.Trigger(Pad.RightTrigger).Do(() => elements.Add(game.Get<int>("intElement")));
            }
            game.Run();

            Assert.Equal(new[] { 1, 2, 0 }, elements);
        }

        [Fact]
        public void WeaknessSpellKillsForTriplePointsAndFiveMakeACombo()
        {
            Script game = Script.NewGame();
            int firstKills = 0;
            // Five type 0 monsters are stacked 200 pixels right of the wizard and shot with the
            // starting element 0. The first poll that sees any kill sees exactly one. Five kills
            // at 300 each give the 1500 score, fill MonsterCounter[0], make one combo and set
            // runetimeout to 20000.
            game.Play().NoNewMonsters().Do(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    game.AddMonster(game.Wizard.Position + new Vector2(200, 0), 0, 1);
                }
            }).Hold(Pad.RightX, short.MaxValue).WaitUntil(() => (firstKills = game.Get<int>("MonstersDead")) > 0)
                .WaitUntil(() => game.Get<int>("MonstersDead") == 5).Hold(Pad.RightX, 0).Run();

            Assert.Equal(1, firstKills);
            Assert.Equal(1500, game.Get<int>("score"));
            Assert.Equal(5, game.Get<int[]>("MonsterCounter")[0]);
            Assert.Equal(1, game.Get<int>("monstercombos"));
            Assert.True(game.Get<bool>("showcombo"));
            Assert.Equal(20000f, game.Get<float>("runetimeout"));
        }

        [Fact]
        public void OtherElementOnlyWoundsAndPushesTheMonsterBack()
        {
            Script game = Script.NewGame();
            Sprite monster = null;
            // A type 1 monster with 3 hitpoints, hit by element 0, loses one hitpoint and stays
            // alive, and no score or kill bonus is added.
            game.Play().NoNewMonsters().Do(() => monster = game.AddMonster(game.Wizard.Position + new Vector2(200, 0), 1, 3))
                .Hold(Pad.RightX, short.MaxValue).WaitUntil(() => monster.Hitpoints < 3).Hold(Pad.RightX, 0).Run();

            Assert.Equal(2, monster.Hitpoints);
            Assert.True(monster.Alive);
            Assert.Equal(0, game.Get<int>("score"));
            Assert.Equal(0, game.Get<int>("killbonuscounter"));
        }

        [Fact]
        public void ASpellInFlightKeepsItsElementWhenTheWizardSwitches()
        {
            Script game = Script.NewGame();
            Sprite monster = null;
            // The stick is released once one spell exists, and the element is switched to 1 while
            // it flies. The type 0 monster still dies outright from 3 hitpoints and scores 300, so
            // the spell kept element 0.
            game.Play().NoNewMonsters().Do(() => monster = game.AddMonster(game.Wizard.Position + new Vector2(500, 0), 0, 3))
                .Hold(Pad.RightX, short.MaxValue).WaitUntil(() => game.Get<List<Sprite>>("bullets").Count == 1).Hold(Pad.RightX, 0)
                .Trigger(Pad.RightTrigger).WaitUntil(() => monster.Hitpoints < 3).Run();

            Assert.Equal(1, game.Get<int>("intElement"));
            Assert.False(monster.Alive);
            Assert.Equal(300, game.Get<int>("score"));
        }

        [Fact]
        public void TouchingTheRuneStoneAddsItsValue()
        {
            Script game = Script.NewGame();
            Sprite rune = null;
            int runepoints = 0;
            // Each poll stores runepoints before checking the stone. The value kept is therefore
            // the one read on the frame the stone is found dead, and it must equal the stone's
            // PointValue.
            game.Play().NoNewMonsters().WaitUntil(() => game.Get<List<Sprite>>("points").Count == 1)
                .Do(() => rune = game.Get<List<Sprite>>("points")[0])
                .Do(() => game.Wizard.Position = rune.Position)
                .WaitUntil(() => { runepoints = game.Get<int>("runepoints"); return !rune.Alive; }).Run();

            Assert.Equal(rune.PointValue, runepoints);
        }

        [Fact]
        public void KillingTheLevelsMonstersStartsTheNextLevel()
        {
            Script game = Script.NewGame();
            bool sawNewLevel = false;
            // The assignment inside WaitUntil both records and returns whether NewLevel was
            // reached. Ten kills are enough to move on, and level 2 starts with a quota of 10 and
            // the dead count reset to 0.
            game.Play().NoNewMonsters().Do(() =>
            {
                for (int i = 0; i < 10; i++)
                {
                    game.AddMonster(game.Wizard.Position + new Vector2(200, 0), 0, 1);
                }
            }).Hold(Pad.RightX, short.MaxValue).WaitUntil(() => sawNewLevel = game.State == "NewLevel").Hold(Pad.RightX, 0)
                .WaitFor("Running").Run();

            Assert.True(sawNewLevel);
            Assert.Equal(2, game.Get<int>("level"));
            Assert.Equal(10, game.Get<int>("MonstersPerLevel"));
            Assert.Equal(0, game.Get<int>("MonstersDead"));
        }

        [Fact]
        public void LavaballKillsAMonsterItTouchesAndUsesTheSmartBomb()
        {
            Script game = Script.NewGame();
            List<Sprite> ball = null;
            // The element is still 0 and the monster is type 1, so its death comes from the
            // lavaball and not from a matching spell. The left trigger also uses up the smart
            // bomb, leaving 0, and no life is lost.
            game.Play().NoNewMonsters().Trigger(Pad.LeftTrigger).Do(() => ball = game.Get<List<Sprite>>("ball"))
                .WaitUntil(() => ball[0].DistanceFromCentre > 200)
                .Do(() => game.AddMonster(ball[0].Position + new Vector2(-12, -11), 1, 1))
                .WaitUntil(() => game.Get<int>("MonstersDead") == 1).Run();

            Assert.Equal(0, game.Get<int>("smartbombcount"));
            Assert.Empty(game.Get<List<Sprite>>("mummy"));
            Assert.Equal(3, game.Get<int>("lives"));
        }

        [Fact]
        public void MonsterOnTheWizardCostsALifeAndHeRespawnsAtTheCentre()
        {
            Script game = Script.NewGame();
            bool spun = false;
            Sprite bystander = null;
            Vector2 pushed = Vector2.Zero;
            // The bystander is read on the WizardDead frame at X 1184, which is 96 short of the
            // 1280 width. After respawn the wizard sits at (640, 360), the centre of the 1280 by
            // 720 screen.
            game.Play().NoNewMonsters().Do(() => bystander = game.AddMonster(new Vector2(700, 650), 0, 1))
                .Do(() => game.AddMonster(game.Wizard.Position, 0, 1))
                .WaitUntil(() => spun = game.State == "WizardDead").Do(() => pushed = bystander.Position).WaitFor("Running").Run();

            Assert.True(spun);
            Assert.Equal(1280 - 96, pushed.X);
            Assert.Equal(2, game.Get<int>("lives"));
            Assert.Equal(new Vector2(640, 360), game.Wizard.Position);
        }

        [Fact]
        public void TwoMonstersAndTwoBreathsOnTheWizardInOneUpdateCostOneLife()
        {
            Script game = Script.NewGame();
            List<Sprite> monsters = new List<Sprite>();
            // Both monsters and both breaths are placed on the wizard before the same update, yet
            // lives fall only from 3 to 2.
            game.Play().NoNewMonsters().Do(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    monsters.Add(game.AddMonster(game.Wizard.Position, 0, 1));
                    Sprite breath = new Sprite(game.Get<Sprite>("dragonbreath").Texture);
                    breath.Position = game.Wizard.Position + new Vector2(40, 40);
                    breath.Create();
                    game.Get<List<Sprite>>("dragonbreaths").Add(breath);
                }
                game.Set("timer", 1000f);
            }).WaitFor("WizardDead").WaitFor("Running").Run();

            Assert.Equal(2, game.Get<int>("lives"));
            Assert.False(game.TimedOut);
            Assert.All(monsters, m => Assert.True(m.TimeAlive >= 1000f));
        }

        [Fact]
        public void LastLifeLostEndsTheGame()
        {
            Script game = Script.NewGame();
            // With one life left, a single monster on the wizard reaches GameOver and leaves lives
            // at 0.
            game.Play().NoNewMonsters().Do(() => game.Set("lives", 1)).Do(() => game.AddMonster(game.Wizard.Position, 0, 1))
                .WaitFor("GameOver").Run();

            Assert.False(game.TimedOut);
            Assert.Equal(0, game.Get<int>("lives"));
        }

        [Fact]
        public void DragonsFromLevelTwelveBreatheFireThatCostsALife()
        {
            Script game = Script.NewGame();
            Sprite dragon = null;
            // The maximum roll takes the top of every range. Waiting for the first spawn before
            // NoNewMonsters lets that dragon appear, and it is then moved 300 pixels right of the
            // wizard.
            game.Play().Do(() => game.Set("level", 12)).Do(() => game.Set("rnd", new FixedRandom(int.MaxValue)))
                .WaitUntil(() => game.Get<List<Sprite>>("mummy").Count == 1).NoNewMonsters()
                .Do(() => dragon = game.Get<List<Sprite>>("mummy")[0])
                .Do(() => dragon.Position = game.Wizard.Position + new Vector2(300, 0))
                .WaitUntil(() => game.Get<List<Sprite>>("dragonbreaths").Count == 1)
                .WaitFor("WizardDead").Run();

            Assert.Equal(9, dragon.Type);
            Assert.Equal(9, dragon.MonsterType);
            Assert.Equal(2, game.Get<int>("lives"));
        }

        [Fact]
        public void EachRollSpawnsItsMonsterWithTheChartsWeakness()
        {
            Script game = Script.NewGame();
            Sprite redZombie = null, greenZombie = null;
            List<Sprite> mummy = null;
            // The list is cleared before each roll so that index 0 is the new monster. Roll 30 at
            // level 12 gives type 1, and roll 75 at level 1 gives type 2, each with a matching
            // weakness.
            game.Play().Do(() => mummy = game.Get<List<Sprite>>("mummy"))
                .Do(() => { mummy.Clear(); game.Set("level", 12); game.Set("rnd", new FixedRandom(30)); })
                .WaitUntil(() => mummy.Count > 0).Do(() => redZombie = mummy[0])
                .Do(() => { mummy.Clear(); game.Set("level", 1); game.Set("rnd", new FixedRandom(75)); game.Set("levelmonsterscreated", 0); })
                .WaitUntil(() => mummy.Count > 0).Do(() => greenZombie = mummy[0]).NoNewMonsters().Run();

            Assert.Equal(1, redZombie.Type);
            Assert.Equal(1, redZombie.Weakness);
            Assert.Equal(2, greenZombie.Type);
            Assert.Equal(2, greenZombie.Weakness);
        }

        [Fact]
        public void ExtraSmartBombPastFiftyThousandPoints()
        {
            Script game = Script.NewGame();
            // A score just past 50000 gives a second smart bomb within two frames and moves the
            // next award to 150000.
            game.Play().NoNewMonsters().Do(() => game.Set("score", 50001)).Frames(2).Run();

            Assert.Equal(2, game.Get<int>("smartbombcount"));
            Assert.Equal(150000, game.Get<int>("smartbombaward"));
        }

        [Fact]
        public void BackgroundFadesToTheNextFloorEveryFortySeconds()
        {
            Script game = Script.NewGame();
            // 39990 ms is 10 ms short of forty seconds, so within two frames the background index
            // becomes 1 and a change is flagged.
            game.Play().NoNewMonsters().Do(() => game.Set("backgroundtimer", 39990f)).Frames(2).Run();

            Assert.Equal(1, game.Get<int>("currentbackground"));
            Assert.True(game.Get<bool>("changebackground"));
        }

        // Always the same roll, kept in range: int.MaxValue gives the rarest monster (a dragon from level 12) on the left edge.
        private class FixedRandom : System.Random
        {
            private readonly int roll;

            public FixedRandom(int roll)
            {
                this.roll = roll;
            }

            /// <summary>
            /// Clamping to maxValue - 1 keeps the result below Next's exclusive upper bound. For
            /// Next(0, 100), roll 30 returns 30, int.MaxValue returns 99, and a roll below minValue
            /// returns minValue. Only this two-argument overload is replaced.
            /// </summary>
            public override int Next(int minValue, int maxValue)
            {
                return System.Math.Clamp(roll, minValue, maxValue - 1);
            }
        }
    }
}
