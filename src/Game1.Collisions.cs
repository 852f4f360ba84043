/*
 * Runs the per-frame movement and collision logic for the game's moving objects (spiralling bombs,
 * collectible points, chasing monsters, player bullets and dragon breath) and holds two drawing
 * helpers. Each Update method moves the sprites in its list and tests their hitboxes against the
 * wizard or against other sprites. A hit calls Kill(), and dead sprites are removed afterwards in
 * an index loop that steps back after each RemoveAt so no element is skipped. Hits change shared
 * state: score, lives, MonstersDead, runepoints, the combo counters and mCurrentGameState. A
 * wizard hit sets WizardDead or GameOver, and CheckWizardMonster reads that state so no further
 * contact counts as a wizard hit.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace ElementalWizard
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Moves the bombs in the ball list outward along spirals around their Origin until
        /// balltimer passes balllife. At that point every bomb is killed, removed at the end of
        /// this call, and the timer restarts from zero.
        /// </summary>
        private void UpdateBombs(GameTime gameTime)
        {
            // Index of the bomb in the list, used to make neighbouring bombs turn in opposite
            // directions.
            int count = 0;
            balltimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // The lifetime is shared by the whole list, so all bombs expire in the same frame
            // however late each one was added.
            if (balltimer > balllife)
            {
                foreach(Sprite currentball in ball)
                {
                    currentball.Kill();
                }
                balltimer = 0;
            }
            else
            {
                foreach (Sprite currentball in ball)
                {
                    // Polar to screen position, with Path in degrees. For example,
                    // DistanceFromCentre 100, Path 90 and Origin (400,300) give (400,400). The
                    // position uses the radius and angle from before this frame's increments
                    // below.
                    double ballx = (currentball.DistanceFromCentre * Math.Cos((currentball.Path) * Math.PI / 180)) + currentball.Origin.X;
                    double bally = (currentball.DistanceFromCentre * Math.Sin((currentball.Path) * Math.PI / 180)) + currentball.Origin.Y;

                    // The radius grows 0.5 per call, so the spiral rate depends on the frame rate
                    // rather than on elapsed time.
                    currentball.DistanceFromCentre = currentball.DistanceFromCentre + 0.5f;
                    // Odd-indexed bombs turn +2 degrees per call and even-indexed bombs turn -2,
                    // so pairs of bombs spiral in opposite directions.
                    if ((count % 2) != 0)
                    {
                        currentball.Path += 2;
                    }
                    else
                    {
                        currentball.Path -= 2;
                    }
                    // Wraps the angle into 0..360. A step past 360 snaps to 0 rather than carrying
                    // the remainder, so a bomb loses up to 2 degrees at the wrap.
                    if (currentball.Path > 360)
                    {
                        currentball.Path = 0;
                    }
                    if (currentball.Path < 0)
                    {
                        currentball.Path = 360;
                    }

                    Vector2 mynewpos = new Vector2((float)ballx, (float)bally);
                    currentball.Position = mynewpos;

                    myEffectFire.Trigger(mynewpos);
                    // The hitbox is a fixed 55x55 square offset 9 pixels from the sprite position.
                    // MummyBallCollision tests monsters against it.
                    currentball.Hitbox = new Rectangle((int)currentball.Position.X + 9, (int)currentball.Position.Y + 9, 55, 55);
                    count++;
                }
            }
            // Runs after both branches, so bombs killed by the timer or killed elsewhere are
            // dropped here. The i-- keeps the next element from being skipped after RemoveAt.
            for (int i = 0; i < ball.Count; i++)
            {
                if (!ball[i].Alive)
                {
                    ball.RemoveAt(i);
                    i--;
                }
            }
        
        }
        /// <summary>
        /// Circles each sprite in the ball list at a fixed radius of 5 around its Origin, turning
        /// alternate entries +3 and -3 degrees per call. It does not update hitboxes.
        /// </summary>
        private void UpdateBombIndicator(GameTime gameTime, int Element)
        {
            // indicatortimer is only accumulated here and is not compared against anything in this
            // method.
            indicatortimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            int count = 0;
            foreach(Sprite currentball in ball)
            {
                
                // Uses the constant 5 rather than DistanceFromCentre, so the radius increment
                // below does not move the sprite in this method. It only carries over to
                // UpdateBombs if that method later runs on the same sprites.
                double ballx = (5 * Math.Cos((currentball.Path) * Math.PI / 180)) + currentball.Origin.X;
                double bally = (5 * Math.Sin((currentball.Path) * Math.PI / 180)) + currentball.Origin.Y;

                currentball.DistanceFromCentre = currentball.DistanceFromCentre + 0.5f;
                if ((count % 2) != 0)
                {
                    currentball.Path += 3;
                }
                else
                {
                    currentball.Path -= 3;
                }
                if (currentball.Path > 360)
                {
                    currentball.Path = 0;
                }
                if (currentball.Path < 0)
                {
                    currentball.Path = 360;
                }

                currentball.Position = new Vector2((float)ballx, (float)bally);
                count++;
            }
                
        }
            /// <summary>
            /// Collects point pickups that the wizard touches. Each pickup's PointValue is added to
            /// both runepoints and runelevelpoints, then the pickup is killed and removed in the
            /// same call.
            /// </summary>
            private void UpdatePoints(GameTime gameTime)
        {
            foreach (Sprite currentpoints in points)
            {
                // Touching pickups are only killed inside the loop, because removing them while
                // enumerating with foreach would throw.
                if (PointsWizardCollision(currentpoints))
                {
                    runepoints += currentpoints.PointValue;
                    runelevelpoints += currentpoints.PointValue;
                    bonuspointsinstance.Play();
                    myEffectSmoke1.Trigger(currentpoints.Position);
                    currentpoints.Kill();
                }

            }
            for (int i = 0; i < points.Count; i++)
            {
                if (!points[i].Alive)
                {
                    points.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Advances the monster list in discrete steps. The elapsed time builds up in timer, and
        /// the movement, contact and kill logic runs only when timer exceeds interval. Removal of
        /// dead monsters and the level-complete check run every call.
        /// </summary>
        private void UpdateMonsters(GameTime gameTime)
        {
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // chasetimer is accumulated here but not read in this method.
            chasetimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (timer > interval)
            {
                foreach (Sprite currentmummy in mummy)
                {
                    float xdir;
                    float ydir;
                    int raninta;
                    int ranintb;
                    // Adds the time gathered since the last step, which is at least interval, so
                    // TimeAlive grows in step-sized chunks.
                    currentmummy.TimeAlive += timer;
                    // Only the sign of the offset to the wizard is kept, on each axis, giving a
                    // unit step of -1, 0 or 1. Positions are truncated to int first, so an offset
                    // under one pixel counts as 0.
                    xdir = (int)wizard.Position.X - (int)currentmummy.Position.X;
                    ydir = (int)wizard.Position.Y - (int)currentmummy.Position.Y;
                    if (xdir > 0)
                    {
                        xdir = 1;
                    }
                    else if (xdir == 0)
                    {
                        xdir = 0;
                    }
                    else
                    {
                        xdir = -1;
                    }
                    if (ydir > 0)
                    {
                        ydir = 1;
                    }
                    else if (ydir == 0)
                    {
                        ydir = 0;
                    }
                    else
                    {
                        ydir = -1;
                    }

                    // Picks the facing animation from the direction to the wizard, one FrameSet
                    // for each of the eight directions. When the monster sits on the wizard (both
                    // 0), the previous FrameSet is kept. The facing is set before the random
                    // change below, so it shows the chase direction rather than the actual step.
                    if (xdir == 0 && ydir == -1)
                    {
                        currentmummy.FrameSet = 1;
                    }
                    if (xdir == 1 && ydir == -1)
                    {
                        currentmummy.FrameSet = 2;
                    }
                    if (xdir == 1 && ydir == 0)
                    {
                        currentmummy.FrameSet = 0;
                    }
                    if (xdir == 1 && ydir == 1)
                    {
                        currentmummy.FrameSet = 5;
                    }
                    if (xdir == 0 && ydir == 1)
                    {
                        currentmummy.FrameSet = 4;
                    }
                    if (xdir == -1 && ydir == 1)
                    {
                        currentmummy.FrameSet = 6;
                    }
                    if (xdir == -1 && ydir == 0)
                    {
                        currentmummy.FrameSet = 7;
                    }
                    if (xdir == -1 && ydir == -1)
                    {
                        currentmummy.FrameSet = 3;
                    }


                    // About half the time one axis keeps chasing the wizard and the other axis is
                    // replaced by a random -1, 0 or 1. A ranintb other than 1 or 2 gives +1, so
                    // whatever GetRandomInt returns outside those values biases that axis towards
                    // +1.
                    raninta = GetRandomInt(0, 100);
                    ranintb = GetRandomInt(0, 3);
                    if (raninta > 50)
                    {
                        if (ranintb == 1)
                        {
                            ydir = -1;
                        }
                        else if (ranintb == 2)
                        {
                            ydir = 0;
                        }
                        else
                        {
                            ydir = 1;
                        }
                    }
                    else
                    {
                        if (ranintb == 1)
                        {
                            xdir = -1;
                        }
                        else if (ranintb == 2)
                        {
                            xdir = 0;
                        }
                        else
                        {
                            xdir = 1;
                        }
                    }
                    // Both axes use the same speed, 0.5 + SpeedFactor, and the vector is not
                    // normalised, so a diagonal step is longer by about 1.41 times. For example,
                    // SpeedFactor 0.5 and direction (1,-1) move (1,-1) per step.
                    currentmummy.Velocity = new Vector2(xdir, ydir) * new Vector2(0.5f + currentmummy.SpeedFactor, 0.5f + currentmummy.SpeedFactor);
                    currentmummy.Position += currentmummy.Velocity;
                    // intCounty is overwritten for each monster, so after the loop it holds the Y
                    // of the last monster in the list.
                    intCounty = (int)currentmummy.Position.Y;
                    // Type 9 gets a larger hitbox, 30x78 at offset (57,70), than the others, which
                    // get 20x52 at offset (38,22). The hitbox is built from the position before
                    // the screen wrap below, so a wrapped monster's hitbox catches up on the next
                    // step.
                    if (currentmummy.Type == 9)
                    {
                        currentmummy.Hitbox = new Rectangle((int)currentmummy.Position.X + 57, (int)currentmummy.Position.Y + 70, 30, 78);
                    }
                    else
                    {
                        currentmummy.Hitbox = new Rectangle((int)currentmummy.Position.X + 38, (int)currentmummy.Position.Y + 22, 20, 52);
                    }

                    // Wraps a monster that has left the screen completely to the opposite edge, on
                    // each axis on its own.
                    if (currentmummy.Position.X + currentmummy.Width < 0)
                        currentmummy.Position = new Vector2(ScreenWidth, currentmummy.Position.Y);
                    if (currentmummy.Position.Y + currentmummy.Height < 0)
                        currentmummy.Position = new Vector2(currentmummy.Position.X, ScreenHeight);
                    if (currentmummy.Position.X - currentmummy.Width > ScreenWidth)
                        currentmummy.Position = new Vector2(0, currentmummy.Position.Y);
                    if (currentmummy.Position.Y - currentmummy.Height > ScreenHeight)
                        currentmummy.Position = new Vector2(currentmummy.Position.X, 0);
                    // CheckWizardMonster returns false once the state is WizardDead, so only the
                    // first monster to touch the wizard in a step costs a life.
                    if (currentmummy.Alive && CheckWizardMonster(currentmummy))
                    {
                        lives = lives - 1;
                        // Contact resets the level's creation and kill counts. Dragon-breath hits
                        // in UpdateDragonBreath do not.
                        levelmonsterscreated= 0;
                        MonstersDead = 0;
                        mCurrentGameState = CurrentGameState.WizardDead;
                        dyingsoundinstance.Play();
                        if (lives < 1)
                        {
                            mCurrentGameState = CurrentGameState.GameOver;
                        }
                    }
            }
                timer = 0;
                
                // A second pass after every monster has moved. A monster touching the wizard or a
                // bomb is killed, unless the wizard has just died this step. The ||
                // short-circuits, so MummyBallCollision runs only for monsters not touching the
                // wizard. When it reports a hit it also adds to MonstersDead and score, whether or
                // not the monster is killed here.
                foreach (Sprite currentmummy in mummy)
                {
                    if (MummyWizardCollision(currentmummy) || MummyBallCollision(currentmummy))
                    {
                        if (mCurrentGameState != CurrentGameState.WizardDead)
                        {
                            currentmummy.Kill();
                        }
                    }
                    else
                        if (currentmummy.MonsterType == 9)
                    {
                        CreateDragonBreath(currentmummy, gameTime);
                    }

                }
            }
            // Dead monsters are kept in the list while the state is WizardDead or GameOver, so the
            // list stays as it was when the wizard died.
            if (mCurrentGameState != CurrentGameState.WizardDead)
            {
                for (int i = 0; i < mummy.Count; i++)
                {
                    if (!mummy[i].Alive && mCurrentGameState != CurrentGameState.GameOver)
                    {
                        mummy.RemoveAt(i);
                        i--;
                    }
                }
            }
            // The level ends only when the list is empty and at least MonstersPerLevel kills were
            // counted. For example, with MonstersPerLevel 20, MonstersDead must reach 20 because
            // 20 > 19. This runs every call, so the fanfare plays again on each call while the
            // condition still holds.
            if (mummy.Count == 0 && MonstersDead > MonstersPerLevel - 1)
            {
                
                mCurrentGameState = CurrentGameState.NewLevel;
                fanfaresoundinstance.Play();
            }
            else
            {
                
            }
        }
        /// <summary>
        /// Increments level when no monster in the list is alive, which includes an empty list. The
        /// local flag has the same name as the method.
        /// </summary>
        private void AllDead()
        {
            bool AllDead = true;
            foreach (Sprite currentmummy in mummy)
            {
                if (currentmummy.Alive) AllDead = false;
            }
            if (AllDead == true)
            {
                level = level + 1;
            }
        }
        /// <summary>
        /// True only when the wizard's hitbox overlaps the given sprite's Hitbox and the wizard is
        /// neither already dead nor at game over. Both monster contact and dragon breath use it, so
        /// hits stop counting once a death has been registered.
        /// </summary>
        private bool CheckWizardMonster(Sprite breath)
        {
            if (mCurrentGameState != CurrentGameState.WizardDead && mCurrentGameState != CurrentGameState.GameOver && wizard.hitbox.Intersects(breath.Hitbox))
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Applies one bullet hit to a monster. It returns true only when the hit kills the
        /// monster, and leaves killing the monster and the bullet to the caller. A non-lethal hit
        /// kills the bullet here and knocks the monster back.
        /// </summary>
        private bool BulletMummyCollision(Sprite mummy, Sprite bullet)

        {
            if (mummy.Hitbox.Intersects(bullet.Hitbox)) 
            {
                hitsoundinstance.Play();
                // A bullet whose BulletType matches the monster's Weakness does five times
                // staffpower in damage. It also triples PointValue on every such hit, so two
                // matching hits on a value of 10 raise it to 90 before the kill is scored.
                if (bullet.BulletType == mummy.Weakness)
                {
                    mummy.Hitpoints = mummy.Hitpoints - (staffpower * 5);
                    mummy.PointValue = mummy.PointValue * 3;
                }
                else
                {
                    mummy.Hitpoints = mummy.Hitpoints - staffpower;
                }
                // Hitpoints below 1 counts as a kill.
                if (mummy.Hitpoints < 1)
                {

                    // Plays the burst matching the bullet's element at the monster position offset
                    // by 48 on each axis. killbonuscounter counts consecutive kills made with the
                    // monster's weakness and resets on any other kill. A BulletType outside 0..2
                    // matches no case and leaves the counter unchanged.
                    switch (bullet.BulletType)
                    {
                        case 0:
                            myEffectWater.Trigger(new Vector2(mummy.Position.X + 48, mummy.Position.Y + 48));
                            if (mummy.Weakness == 0)
                            {
                                killbonuscounter++;
                            }
                            else
                            {
                                killbonuscounter = 0;
                            }
                            break;
                        case 1:
                            myEffectAir.Trigger(new Vector2(mummy.Position.X + 48, mummy.Position.Y + 48));
                            if (mummy.Weakness == 1)
                            {
                                killbonuscounter++;
                            }
                            else
                            {
                                killbonuscounter = 0;
                            }
                            break;
                        case 2:
                            myEffectFire.Trigger(new Vector2(mummy.Position.X + 48, mummy.Position.Y + 48));
                            if (mummy.Weakness == 2)
                            {
                                killbonuscounter++;
                            }
                            else
                            {
                                killbonuscounter = 0;
                            }
                            break;
                    }
                    
                    
                    MonstersDead++;
                    // The fifth consecutive weakness kill makes a combo and resets the counter. If
                    // the rune timer is still running (runetimer < runetimeout), 10000 ms is added
                    // to its limit. Otherwise the limit restarts at 10000 ms with runetimer at 0.
                    if (killbonuscounter > 4)
                    {
                        monstercombos++;
                        if (runetimer < runetimeout)
                        {
                            runetimeout += 10000f;
                        }
                        else
                        {
                            runetimeout = 10000f;
                            runetimer = 0;
                        }
                        showcombo = true;
                        comboposition = wizard.Position;
                        combosize = 0.75f;
                        killbonuscounter = 0;
                        combosoundinstance.Play();
                    }
                    else
                    {
                        killsoundinstance.Play();
                    }
                    // Type indexes MonsterCounter directly, so it must fall within that array's
                    // bounds.
                    MonsterCounter[mummy.Type]++;
                    // Scores the PointValue after any tripling from weakness hits.
                    score = score + mummy.PointValue;
                    return true;
                 }
                else
                {
                    // A non-lethal hit pushes the monster back ten times its last velocity,
                    // against the direction it was moving, and uses up the bullet.
                    mummy.Position = mummy.Position + (mummy.Velocity * -10);
                    hitsoundinstance.Play();
                    bullet.Kill();
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Reports whether any bomb overlaps the monster. It stops at the first overlap, plays a
        /// fire burst there, and counts a kill and the monster's score at once. It kills neither
        /// the monster nor the bomb, so the caller must do that.
        /// </summary>
        private bool MummyBallCollision(Sprite mummy)
        {
            foreach (Sprite currentball in ball)
            {
                if (mummy.Hitbox.Intersects(currentball.Hitbox))
                {
                    myEffectFire.Trigger(new Vector2(mummy.Position.X + 48, mummy.Position.Y + 48));
                    MonstersDead++;
                    score = score + mummy.PointValue;
                    return true;
                }
            }   
            return false;
        }
        /// <summary>
        /// Per-pixel overlap test over the rectangle shared by two sprites. A hit is any position
        /// where both colour arrays have a non-zero alpha. If the rectangles do not overlap, top
        /// &gt;= bottom or left &gt;= right, the loops do not run and the result is false.
        /// </summary>
        private bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB, Sprite bullet, Sprite mummy)

        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {

                    // These fields are left holding the B-side column offset, row offset and
                    // frame-adjusted row index of the last pixel examined.
                    intleft = x + (96 * mummy.CurFrame.X) - rectangleB.Left;
                    intright = y - rectangleB.Top;
                    intbottom = ((y + (96 * mummy.CurFrame.Y) - rectangleB.Top)) * rectangleB.Width;

                    // dataA is read relative to rectangleA's top-left, with rectangleA.Width as
                    // the row length.
                    Color colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    // dataB is read as a sheet of 96-pixel frames, shifted by the monster's
                    // current frame column and row and using rectangleB.Width as the row length.
                    Color colorB = dataB[(x + (96 * mummy.CurFrame.X) - rectangleB.Left) + ((y + (96 * mummy.CurFrame.Y) - rectangleB.Top)) * rectangleB.Width];
                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then a per-pixel collision has occurred.
                        return true;
                    }
                }
            }

            // If no collision occurred by now, we're clear.
            return false;
        }
        /// <summary>
        /// Plain hitbox overlap between the wizard and a monster. Unlike CheckWizardMonster, it
        /// ignores the game state, so it still reports contact after the wizard has died.
        /// </summary>
        private bool MummyWizardCollision (Sprite mummy)
        {
            
            if (wizard.hitbox.Intersects(mummy.Hitbox))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Plain hitbox overlap between the wizard and a pickup, with no game-state check.
        /// </summary>
        private bool PointsWizardCollision(Sprite points)
        {

            if (wizard.hitbox.Intersects(points.Hitbox))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Moves each bullet by its velocity and tests it against every live monster. Any bullet
        /// that is dead or has left the screen is removed after a smoke burst.
        /// </summary>
        private void UpdateBullets(GameTime gameTime)
        {
            List<Sprite> mummyToKill = new List<Sprite>();
            foreach (Sprite currentbullet in bullets)
            {
                currentbullet.Position = currentbullet.Position + currentbullet.Velocity;
                // The bullet hitbox is a 24x24 square at the bullet's position.
                currentbullet.Hitbox = new Rectangle((int)currentbullet.Position.X, (int)currentbullet.Position.Y, 24, 24);
                foreach (Sprite currentmummy in mummy)
                {
                    // Once a hit kills the bullet, whether lethal or just knockback, later
                    // monsters are skipped, so a bullet affects at most one monster.
                    if (currentmummy.Alive && currentbullet.Alive)
                    {
                        if (BulletMummyCollision(currentmummy, currentbullet))
                        {
                            currentmummy.Kill();
                            mummyToKill.Add(currentmummy);
                            currentbullet.Kill();
                        }
                    }
                }
                // Kills a bullet that has passed any screen edge. Bullets killed by a hit are also
                // checked, which changes nothing.
                if (currentbullet.Position.X < 0)
                    currentbullet.Kill();
                else
                    if (currentbullet.Position.Y > ScreenHeight)
                    currentbullet.Kill();
                else
                    if (currentbullet.Position.X > ScreenWidth)
                    currentbullet.Kill();
                else
                    if (currentbullet.Position.Y < 0)
                    currentbullet.Kill();
            }
            // CreateMonsters is called once per call however many monsters died, not once per
            // kill.
            if (mummyToKill.Count != 0)
            {
                CreateMonsters(gameTime);
            }

            for (int i = 0; i < bullets.Count; i++)
            {
                if (!bullets[i].Alive)
                {
                    // The smoke burst marks where each dead bullet ended, whether it hit a monster
                    // or left the screen.
                    myEffectSmoke.Trigger(bullets[i].Position);
                    bullets.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Moves each dragon-breath sprite and checks it against the wizard. A hit costs a life,
        /// and dead or off-screen breath is removed.
        /// </summary>
        private void UpdateDragonBreath(GameTime gameTime)
        {
            List<Sprite> mummyToKill = new List<Sprite>();
            foreach (Sprite currentbreath in dragonbreaths)
            {
                currentbreath.Position = currentbreath.Position + currentbreath.Velocity;
                // Breath uses the same 24x24 hitbox as player bullets.
                currentbreath.Hitbox = new Rectangle((int)currentbreath.Position.X, (int)currentbreath.Position.Y, 24, 24);
                if (currentbreath.Alive)
                {
                    // The state check inside CheckWizardMonster means only the first breath to
                    // reach the wizard in a frame costs a life.
                    if (CheckWizardMonster(currentbreath))
                    {
                        currentbreath.Kill();
                        // Unlike monster contact, a breath hit does not reset levelmonsterscreated
                        // or MonstersDead.
                        lives--;
                        mCurrentGameState = CurrentGameState.WizardDead;
                        dyingsoundinstance.Play();
                        if (lives < 1)
                        {
                            mCurrentGameState = CurrentGameState.GameOver;
                        }
                    
                    }
                }
                if (currentbreath.Position.X < 0)
                    currentbreath.Kill();
                else
                    if (currentbreath.Position.Y > ScreenHeight)
                    currentbreath.Kill();
                else
                    if (currentbreath.Position.X > ScreenWidth)
                    currentbreath.Kill();
                else
                    if (currentbreath.Position.Y < 0)
                    currentbreath.Kill();
            }
            if (mummyToKill.Count != 0)
            {
                CreateMonsters(gameTime);
            }

            for (int i = 0; i < dragonbreaths.Count; i++)
            {
                if (!dragonbreaths[i].Alive)
                {
                    dragonbreaths.RemoveAt(i);
                    i--;
                }
            }
        }
        #region Utility Methods

        /// <summary>
        /// Builds a square texture filled with the given colour, with a one-pixel white circle
        /// outline of the given radius.
        /// </summary>
        public Texture2D CreateCircle(int radius, Color color)
        {
            // Two extra pixels leave room for the +1 column shift below, because the rounded
            // outline coordinates run from 0 to 2*radius.
            int diameter = radius * 2 +2 ;
            Texture2D texture = new Texture2D(GraphicsDevice, diameter, diameter);
            Color[] colorData = new Color[diameter * diameter];

            for (int i = 0; i < colorData.Length; i++)
                colorData[i] = color;
            
            // Steps the angle by 1/radius radians, about one pixel of arc per step. For radius 10
            // this gives a 22x22 texture and 63 outline points.
            for (double step = 1f / radius, dbl = 0; dbl < Math.PI * 2; dbl += step)
            
            {
                int x = (int)Math.Round(radius + radius * Math.Cos(dbl));
                int y = (int)Math.Round(radius + radius * Math.Sin(dbl));

                // Points on the outline are shifted one column right, so the circle sits one pixel
                // in from the left edge but touches the top.
                colorData[x + 1 + y * diameter] = Color.White;
            }

            texture.SetData(colorData);
            return texture;
        }
        /// <summary>
        /// Draws the pause screen over the game. It expects spriteBatch to be open when called. It
        /// ends the batch partway to render the bullet particle effects and reopens it with default
        /// Begin settings before returning.
        /// </summary>
        public void DrawPaused()
        {
            // Two equal boxes sit side by side, vertically centred, the second 50 pixels right of
            // the first.
            Vector2 TextBoxStart = new Vector2(125, ScreenHeight / 2 - textbox.Height / 2);
            Vector2 TextBoxStart1 = new Vector2(TextBoxStart.X + textbox.Width + 50, ScreenHeight / 2 - textbox.Height / 2);
            spriteBatch.Draw(textbox, TextBoxStart, new Rectangle(0, 0, textbox.Width, textbox.Height), Color.White, 0f, Vector2.Zero, 1, SpriteEffects.None, 0f);
            spriteBatch.Draw(textbox, TextBoxStart1, new Rectangle(0, 0, textbox.Width, textbox.Height), Color.White, 0f, Vector2.Zero, 1, SpriteEffects.None, 0f);
            //Title
            spriteBatch.Draw(title, new Vector2(TextBoxStart.X + (textbox.Width - (title.Width * 0.25f)) / 2, TextBoxStart.Y + 10), new Rectangle(0, 0, title.Width, title.Height), Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
            spriteBatch.Draw(title, new Vector2(TextBoxStart1.X + (textbox.Width - (title.Width * 0.25f)) / 2, TextBoxStart1.Y + 10), new Rectangle(0, 0, title.Width, title.Height), Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
            //Paused
            spriteBatch.Draw(paused, new Vector2(TextBoxStart.X + (textbox.Width - (paused.Width * 0.25f)) / 2, TextBoxStart.Y + (title.Height * 0.25f) + 10), new Rectangle(0, 0, paused.Width, paused.Height), Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
            //Variables
            spriteBatch.DrawString(menufont, "Rune Points Available : " + runepoints, new Vector2(TextBoxStart.X + 100, TextBoxStart.Y + (title.Height * 0.25f) + (paused.Height * 0.25f) + 20), Color.White);
            spriteBatch.DrawString(menufont, "Current Level : " + level, new Vector2(TextBoxStart.X + 100, TextBoxStart.Y + (title.Height * 0.25f) + (paused.Height * 0.25f) + 40), Color.White);
            // While leaving pause, a countdown replaces the button hints. exitpausetimer above
            // 2000 ms shows 1, above 1000 ms shows 2, otherwise 3. For example, 1500 ms shows 2.
            if (mCurrentGameState == CurrentGameState.ExitPause)
            {
                int ExitInt = 0;
                if (exitpausetimer > 2000f)
                {
                    ExitInt = 1;
                }
                else
                    if (exitpausetimer > 1000f)
                    {
                        ExitInt = 2;
                    }
                    else
                    {
                        ExitInt = 3;
                    }
                spriteBatch.DrawString(menufont, "Exiting Pause in " + ExitInt + "..", new Vector2(TextBoxStart.X + 170, TextBoxStart.Y + textbox.Height - 55), Color.White);
            }
            else
            {
                // The glyphs come from controllerfont at one third scale, drawn beside each text
                // label.
                spriteBatch.DrawString(controllerfont, "'", new Vector2(TextBoxStart.X + 60, TextBoxStart.Y + textbox.Height - 70), Color.White, 0f, new Vector2(0, 0), 0.33f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(menufont, "Continue", new Vector2(TextBoxStart.X + 60 + 30, TextBoxStart.Y + textbox.Height - 55), Color.White);
                spriteBatch.DrawString(controllerfont, "&", new Vector2(TextBoxStart.X + 230, TextBoxStart.Y + textbox.Height - 70), Color.White, 0f, new Vector2(0, 0), 0.33f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(menufont, "Exit to Main Menu", new Vector2(TextBoxStart.X + 200 + 60, TextBoxStart.Y + textbox.Height - 55), Color.White);
            }
            // Lays out the ten monster portraits in two columns. Indices 0 to 4 go at x 750 and
            // indices 5 to 9 at x 950, both starting at y 175 with 85-pixel spacing.
            int PauseX = 750;
            int PauseY = 0;
            // Element for each portrait index, matching the switch below: 0 water, 1 air, 2 fire.
            int[] Elements = { 0, 1, 2, 2, 1, 1, 0, 2, 0, 2 };
            for (int i = 0; i < 10; i++)
            {
                if (i > 4)
                {
                    PauseX = 950;
                    PauseY = 5;
                }
                // Index 9 is drawn from a 120x120 source region and the rest from 96x96, all at
                // 0.75 scale. Index 9 ignores PauseX but lands at 950 anyway, because PauseX is
                // already 950 by then.
                if (i == 9)
                {
                    spriteBatch.Draw(mummyTextures[i], new Vector2(950, ((i - PauseY) * 85) + 175), new Rectangle(0, 0, 120, 120), Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(mummyTextures[i], new Vector2(PauseX, ((i - PauseY) * 85) + 175), new Rectangle(0, 0, 96, 96), Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                }
                int bulletadjust = 43;
                switch (Elements[i])
                {
                    // Each index has its own set of effects. The particle row uses 90-pixel
                    // spacing plus 155 and 43, so its offset from the portrait changes from row to
                    // row.
                    case 0:
                        // Water
                        ParticleWaterBullet[i].Trigger(new Vector2(PauseX + 140, (((i - PauseY) * 90) + 155) + bulletadjust));
                        break;
                    case 1:
                        // Air
                        ParticleAirBullet[i].Trigger(new Vector2(PauseX + 140, (((i - PauseY) * 90) + 155) + bulletadjust));
                        break;
                    case 2:
                        // Fire
                        ParticleFireBullet[i].Trigger(new Vector2(PauseX + 140, (((i - PauseY) * 90) + 155) + bulletadjust));
                        break;
                }
            }
            // The batch is ended here because the particle renderers draw outside it. The caller's
            // batch is reopened afterwards.
            spriteBatch.End();
            for (int i = 0; i < 10; i++)
            {
                // All three element effects are rendered for every index, but only the one
                // triggered above receives new particles on this call.
                BulletRenderer[i].RenderEffect(ParticleWaterBullet[i]);
                BulletRenderer[i].RenderEffect(ParticleAirBullet[i]);
                BulletRenderer[i].RenderEffect(ParticleFireBullet[i]);
            }
            spriteBatch.Begin();
        }
        #endregion
    }
}
