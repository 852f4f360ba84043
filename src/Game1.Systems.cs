using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
using System.IO;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;

namespace ElementalWizard
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //Event triggered when the controlling player signs out.
        //This will only occur if the download content offer is
        //abandoned and the player has chosen not to sign in.
        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (e.Gamer.PlayerIndex == controllingPlayer)
            {
                ControllingPlayerSignedIn = false;
            }
        }

        //Event triggered when a player has signed in.  This method checks to
        //see if the gamer is the controlling player and, if so, sets
        //the field to indicate the state.
        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            if (e.Gamer.PlayerIndex == controllingPlayer &&
                !ControllingPlayerSignedIn)
            {
                ControllingPlayerSignedIn = true;
            }
        }	
		
        /// <summary>
        /// This method is called when the storage device has been asynchronously requested
        /// up and is ready to go.  Note that the parameter result is being passed to 
        /// the storage device's EndShowSelector method.  
        /// 
        /// It is EndShowSelector's job to double-check that the storage device is ready to go
        /// or else we need to request it again.
        /// </summary>
        /// <param name="result"></param>
        private void StorageRequestCallback(IAsyncResult result)
        {
            if (result != null)
            {
                if (result.IsCompleted)
                {
                    //storage device has been selected
                    userStorageDevice = StorageDevice.EndShowSelector(result);
                }
            }

            //check if storage device is ready to go.
            if (userStorageDevice != null)
            {
                if (userStorageDevice.IsConnected)
                {
                    try
                    {
                        DoCreate(userStorageDevice);
                    }
                    catch
                    {
                        userStorageDevice = null;
                    }
                }
            }
        }

        /// <summary>
        /// This method is called when the storage device has been asynchronously requested
        /// up and is ready to go.  Note that the parameter result is being passed to 
        /// the storage device's EndShowSelector method.  
        /// 
        /// It is EndShowSelector's job to double-check that the storage device is ready to go
        /// or else we need to request it again.
        /// </summary>
        /// <param name="result"></param>
        private void StorageRequestCallback2(IAsyncResult result)
        {
            if (result != null)
            {
                if (result.IsCompleted)
                {
                    //storage device has been selected
                    device = StorageDevice.EndShowSelector(result);
                }
            }

            //check if storage device is ready to go.
            if (device != null)
            {
                if (device.IsConnected)
                {
                    //Save Game
                    DoWrite(device, mScores);
                }
            }
        }

        private void UpdateMusic(float volume)
        {
            if (volume == 0.0f)
            {
                MediaPlayer.Pause();                
            }
            else
            {
                if (MediaPlayer.State == MediaState.Paused)
                {
                    MediaPlayer.Resume();                   
                }

                MediaPlayer.Volume = volume;
            }
        }

        private void UpdateEffects(float volume)
        {
            clickinstance.Volume = volume;
            fireballinstance.Volume = volume;
            bonuspointsinstance.Volume = volume;
            killsoundinstance.Volume = volume;
            hitsoundinstance.Volume = volume;

            if (volume + 0.1f > 1.0f)
            {
                combosoundinstance.Volume = volume;
            }
            else
            {
                combosoundinstance.Volume = volume + 0.1f;
            }
            
            dyingsoundinstance.Volume = volume;
            fanfaresoundinstance.Volume = volume;
        }

        private void DoCreate(StorageDevice device)
        {
            // Open or create the file.
            IAsyncResult result =
                device.BeginOpenContainer("wizelly",
                    null, null);
            result.AsyncWaitHandle.WaitOne();
                // Wait for the WaitHandle to become signaled.            
            StorageContainer container =
                device.EndOpenContainer(result);
            // Close the wait handle.
            result.AsyncWaitHandle.Close();
            if (!container.FileExists(strfilename))
            {
                Stream stream = container.CreateFile(strfilename);
                stream.Close();
                savegamefileexists = false;

                // Start score synchronisation over XBOX LIVE
                if ( !Guide.IsTrialMode && gamer !=  null)
                {
                    if (mPlayer.IsSignedInToLive && mPlayer.Privileges.AllowOnlineSessions)
                        mSyncManager.start(mPlayer, mScores);
                }

                mScores = new TopScoreListContainer(1, 1000);
                TopScoreEntry dummyEntry = new TopScoreEntry("Alex", 100000);
                mScores.addEntry(0, dummyEntry, mSyncManager);
                dummyEntry = new TopScoreEntry("Sam", 80000);
                mScores.addEntry(0, dummyEntry, mSyncManager);
                dummyEntry = new TopScoreEntry("Robin", 70000);
                mScores.addEntry(0, dummyEntry, mSyncManager);
                dummyEntry = new TopScoreEntry("Casey", 50000);
                mScores.addEntry(0, dummyEntry, mSyncManager);
                
                stream = container.OpenFile(strfilename, FileMode.Open);
                BinaryWriter bw = new BinaryWriter(stream);
                mScores.save(bw);

                bw.Close();
            }
            else
            {
                Stream stream = container.OpenFile(strfilename, FileMode.Open);
                BinaryReader br = new BinaryReader(stream);
                mScores = new TopScoreListContainer(br);

                br.Close();
                savegamefileexists = true;
            }

            container.Dispose();
        }

        private void DoSave(StorageDevice device)
        {
            if (device.IsConnected)
            {
                IAsyncResult result =
            device.BeginOpenContainer("wizelly",
                null, null);

                // Wait for the WaitHandle to become signaled.
                result.AsyncWaitHandle.WaitOne();

                StorageContainer container =
                    device.EndOpenContainer(result);

                // Close the wait handle.
                result.AsyncWaitHandle.Close();



                Stream stream = container.OpenFile(strfilename, FileMode.Open);
                BinaryWriter bw = new BinaryWriter(stream);
                mScores.save(bw);

                bw.Close();
                container.Dispose();
            }
        }

        protected bool CheckBuy()
        {
            if ( !Guide.IsTrialMode)
            {
                return false;
            }
            else
            {
                return false;
            }
        }


        private static void DoWrite(StorageDevice device, TopScoreListContainer mScores)
        {
            // Open or create the file.
            IAsyncResult result =
                device.BeginOpenContainer("wizelly",
                    null, null);
            result.AsyncWaitHandle.WaitOne();
            // Wait for the WaitHandle to become signaled.            
            StorageContainer container =
                device.EndOpenContainer(result);
            // Close the wait handle.
            result.AsyncWaitHandle.Close();
            string filename = "wizelly.txt";
            if (container.FileExists(filename))
            {
                Stream stream = container.OpenFile(filename, FileMode.Open);
                BinaryWriter bw = new BinaryWriter(stream);
                mScores.save(bw);

                bw.Close();
                stream.Close();
            }

            container.Dispose();
        }

        private void UpdateInput(GameTime gameTime)
        {
            GamePadState gamePadState = GamePad.GetState(controllingPlayer);

            padx = gamePadState.ThumbSticks.Right.X;
            pady = gamePadState.ThumbSticks.Right.Y;

            //ending game logic
            if (gamePadState.IsConnected == false)
            {
                mCurrentGameState = CurrentGameState.Paused;
            }
            // Update the background
            mPosition = mPosition + new Vector2(1, 0);
            if (mPosition.X > ScreenWidth)
            {
                mPosition.X = 0;
            }

            if ((gamePadState.IsConnected == true) && (gamePadState.Triggers.Right == 1) && (LastState.Triggers.Right == 1) == false)
            {
                if (intElement == 2) { intElement = 0; }
                else
                {
                    intElement++;
                }
            }
            //Control Logic                        
            if ((gamePadState.IsConnected == true) && (gamePadState.Buttons.Start == ButtonState.Pressed) && (LastState.Buttons.Start == ButtonState.Pressed) == false)
            {
                mCurrentGameState = CurrentGameState.Paused;
            }

            if ((gamePadState.IsConnected == true) && (gamePadState.Buttons.Y == ButtonState.Pressed) && (LastState.Buttons.Y == ButtonState.Pressed) == false)
            {
                mCurrentGameState = CurrentGameState.Shop;
            }
            //auto pause if guide is vissible
#if XBOX360
            if (Guide.IsVisible == true)
            {
                mCurrentGameState = CurrentGameState.Paused;
            }
#endif
            //wizard movement logic
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y == 0))
            {
                wizard.Position = wizard.Position + new Vector2(gamePadState.ThumbSticks.Left.X * wizardspeed, 0);
                DirectionX = 1;
                DirectionY = 0;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y == 0))
            {
                wizard.Position = wizard.Position + new Vector2(gamePadState.ThumbSticks.Left.X * wizardspeed, 0);
                DirectionX = -1;
                DirectionY = 0;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X == 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(0, gamePadState.ThumbSticks.Left.Y * -1 * wizardspeed);
                DirectionX = 0;
                DirectionY = -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X == 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.SetFrame(4);
                wizard.Position = wizard.Position + new Vector2(0, gamePadState.ThumbSticks.Left.Y * -1 * wizardspeed);
                DirectionX = 0;
                DirectionY = gamePadState.ThumbSticks.Left.Y * -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(1 * wizardspeed, -1 * wizardspeed);
                DirectionX = 1;
                DirectionY = -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.Position = wizard.Position + new Vector2(1 * wizardspeed, 1 * wizardspeed);
                DirectionX = 1;
                DirectionY = 1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.Position = wizard.Position + new Vector2(-1 * wizardspeed, 1 * wizardspeed);
                DirectionX = -1;
                DirectionY = 1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(-1 * wizardspeed, -1 * wizardspeed);
                DirectionX = -1;
                DirectionY = -1;
            }

            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y == 0))
            {
                wizard.SetFrame(2);
                wizard.Position = wizard.Position + new Vector2(gamePadState.ThumbSticks.Left.X * wizardspeed, 0);
                DirectionX = 1;
                DirectionY = 0;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y == 0))
            {
                wizard.Position = wizard.Position + new Vector2(gamePadState.ThumbSticks.Left.X * wizardspeed, 0);
                DirectionX = -1;
                DirectionY = 0;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X == 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(0, gamePadState.ThumbSticks.Left.Y * -1 * wizardspeed);
                DirectionX = 0;
                DirectionY = -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X == 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.Position = wizard.Position + new Vector2(0, gamePadState.ThumbSticks.Left.Y * -1 * wizardspeed);
                DirectionX = 0;
                DirectionY = gamePadState.ThumbSticks.Left.Y * -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(1 * wizardspeed, -1 * wizardspeed);
                DirectionX = 1;
                DirectionY = -1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X > 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.Position = wizard.Position + new Vector2(1 * wizardspeed, 1 * wizardspeed);
                DirectionX = 1;
                DirectionY = 1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y < 0))
            {
                wizard.Position = wizard.Position + new Vector2(-1 * wizardspeed, 1 * wizardspeed);
                DirectionX = -1;
                DirectionY = 1;
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Left.X < 0) && (gamePadState.ThumbSticks.Left.Y > 0))
            {
                wizard.Position = wizard.Position + new Vector2(-1 * wizardspeed, -1 * wizardspeed);
                DirectionX = -1;
                DirectionY = -1;
            }

            //animate wizard to show bullet direction
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X > 0) && (gamePadState.ThumbSticks.Right.Y == 0))
            {
                wizard.SetFrame(2);
                DirectionX = 1;
                DirectionY = 0;
                BulletPosition = new Vector2(84, 48);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X < 0) && (gamePadState.ThumbSticks.Right.Y == 0))
            {
                wizard.SetFrame(6);
                DirectionX = -1;
                DirectionY = 0;
                BulletPosition = new Vector2(12, 48);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X == 0) && (gamePadState.ThumbSticks.Right.Y > 0))
            {
                wizard.SetFrame(0);
                DirectionX = 0;
                DirectionY = -1;
                BulletPosition = new Vector2(48, -12);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X == 0) && (gamePadState.ThumbSticks.Right.Y < 0))
            {
                wizard.SetFrame(4);
                DirectionX = 0;
                DirectionY = gamePadState.ThumbSticks.Right.Y * -1;
                BulletPosition = new Vector2(48, 48 + 42);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X > 0) && (gamePadState.ThumbSticks.Right.Y > 0))
            {
                wizard.SetFrame(1);
                DirectionX = 1;
                DirectionY = -1;
                BulletPosition = new Vector2(48 + 36, 0 + 12);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X > 0) && (gamePadState.ThumbSticks.Right.Y < 0))
            {
                wizard.SetFrame(3);
                DirectionX = 1;
                DirectionY = 1;
                BulletPosition = new Vector2(48 + 36, 48 + 36);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X < 0) && (gamePadState.ThumbSticks.Right.Y < 0))
            {
                wizard.SetFrame(5);
                DirectionX = -1;
                DirectionY = 1;
                BulletPosition = new Vector2(0 + 12, 12 + 72);
            }
            if ((gamePadState.IsConnected == true) && (gamePadState.ThumbSticks.Right.X < 0) && (gamePadState.ThumbSticks.Right.Y > 0))
            {
                wizard.SetFrame(7);
                DirectionX = -1;
                DirectionY = -1;
                BulletPosition = new Vector2(0 + 12, 0 + 12);
            }


            //Position Check for wizard to stay on screen
            CheckWizardPosition(wizard);
            myEffectCloud.Trigger(new Vector2(wizard.Position.X + 45, wizard.Position.Y + 72));
            //trigger smart bomb
            if ((gamePadState.IsConnected == true) && gamePadState.Triggers.Left == 1 && LastState.Triggers.Left == 1 == false)
            {
                CreateBomb();
            }

            //fire bullet
            if ((gamePadState.IsConnected == true) && ((gamePadState.ThumbSticks.Right.X != 0) || (gamePadState.ThumbSticks.Right.Y != 0)))
            {
                DirectionX = -1;
                DirectionY = -1;
                BulletPosition = new Vector2(0 + 12, 0 + 12);
                Vector2 temp = gamePadState.ThumbSticks.Right;
                temp.Normalize();
                temp.X = temp.X * 5;
                temp.Y = temp.Y * -5;
                FireBullet(temp, gameTime);
            }

            wizard.hitbox = new Rectangle((int)wizard.Position.X + 33, (int)wizard.Position.Y + 19, 30, 58);
            inttop = (int)wizard.Position.Y;

            LastState = gamePadState;
        }

        #region Shooting Bullets
        private void FireBullet(Vector2 Direction, GameTime gameTime)
        {
            timerbullet += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (timerbullet > (bulletinterval - ROFFactor))
            {
                if (bullets.Count < bulletlevel)
                {
                    Sprite newBullet = new Sprite(bullet.Texture);
                    newBullet.Velocity = Direction;
                    newBullet.Width = bullet.Texture.Width;
                    newBullet.Height = bullet.Texture.Height;
                    newBullet.BulletType = intElement;
                    newBullet.Position = wizard.Position + new Vector2(12 * 4, 12 * 4);
                    newBullet.Hitbox = new Rectangle((int)newBullet.Position.X, (int)newBullet.Position.Y, 24, 24);
                    newBullet.Create();
                    ++totalshots;
                    switch (intElement)
                    {
                        case 0: ++watershots; break;
                        case 1: ++airshots; break;
                        case 2: ++fireshots; break;
                    }
                    timerbullet = 0.0f;
                    bullets.Add(newBullet);
                    fireball.Play();
                }

            }
        }

        #endregion

        #region Check Position

        private void CheckWizardPosition(FrameAnimation wizard)
        {
            if (wizard.Position.X > ScreenWidth - 100)
            {
                wizard.Position = new Vector2(ScreenWidth - 100, wizard.Position.Y);
            }

            if (wizard.Position.X < 10)
            {
                wizard.Position = new Vector2(10, wizard.Position.Y);
            }

            if (wizard.Position.Y > ScreenHeight - 100)
            {
                wizard.Position = new Vector2(wizard.Position.X, ScreenHeight - 100);
            }

            if (wizard.Position.Y < 10)
            {
                wizard.Position = new Vector2(wizard.Position.X, 10);
            }
        }

        #endregion

        #region Dragon Bullets
        private void CreateDragonBreath(Sprite Dragon, GameTime gameTime)
        {

            Sprite dnewBullet;
            float dragonx, dragony;
            Vector2 dmovedir;

            if (dragonbreaths.Count < 1)
            {
                dnewBullet = new Sprite(dragonbreath.Texture);
                dragonx = Dragon.Position.X - wizard.Position.X;
                dragony = Dragon.Position.Y - wizard.Position.Y;
                dmovedir = new Vector2(dragonx, dragony);
                dmovedir.Normalize();
                dnewBullet.Velocity = dmovedir * -3;
                dnewBullet.Width = bullet.Texture.Width;
                dnewBullet.Height = bullet.Texture.Height;
                dnewBullet.BulletType = intElement;
                dnewBullet.Position = Dragon.Position + new Vector2(12 * 4, 12 * 4);
                dnewBullet.Create();
                dragonbreaths.Add(dnewBullet);
                fireball.Play();
            }
        }
        #endregion

        #region Generate Random Int
        protected int GetRandomInt(int min, int max)
        {
            return rnd.Next(min, max);
        }
        #endregion

        #region Monsters

        private void CreateMonsters(GameTime gameTime)
        {
            mtimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            monsterpersectimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (monsterpersectimer > monsterpersecinterval)
            {
                ++monsterpersec;
                monsterpersectimer = 0;
            }

            if (mtimer > monsterinterval && mummy.Count < (maxmonsterperlevel * level) - 1)
            {
                if (MonstersPerLevel > levelmonsterscreated)
                {
                    ++levelmonsterscreated;
                    for (int j = 0; j < monsterpersec; ++j)
                    {
                        int curindex = mummy.Count;
                        int monsterweak;
                        float monsterscale;
                        int newvalue = GetRandomInt(0, 100);
                        if (newvalue > -1 && newvalue < 30) { newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton; }
                        else if (newvalue > 29 && newvalue < 51)
                        {
                            if (level < 3)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }
                            else
                            {
                                newvalue = 1; monsterweak = 1; monsterscale = 1.0f; mMonsterType = MonsterType.RedZombie;
                            }
                        }
                        else if (newvalue > 50 && newvalue < 61)
                        {
                            if (level < 5)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }
                            else
                            {
                                newvalue = 2; monsterweak = 2; monsterscale = 1.0f; mMonsterType = MonsterType.GreenZombie;
                            }
                        }
                        else if (newvalue > 60 && newvalue < 71)
                        {
                            if (level < 6)
                            {
                                newvalue = 1; monsterweak = 1; monsterscale = 1.0f; mMonsterType = MonsterType.RedZombie;
                            }

                            else
                            {
                                newvalue = 3; monsterweak = 2; monsterscale = 1.0f; mMonsterType = MonsterType.LavaTroll;
                            }
                        }
                        else if (newvalue > 70 && newvalue < 78)
                        {
                            if (level < 7)
                            {
                                newvalue = 2; monsterweak = 2; monsterscale = 1.0f; mMonsterType = MonsterType.GreenZombie;
                            }

                            else
                            {
                                newvalue = 4; monsterweak = 1; monsterscale = 1.0f; mMonsterType = MonsterType.Mummy;
                            }
                        }
                        else if (newvalue > 77 && newvalue < 85)
                        {
                            if (level < 8)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }

                            else
                            {
                                newvalue = 5; monsterweak = 1; monsterscale = 1.0f; mMonsterType = MonsterType.Orc;
                            }
                        }
                        else if (newvalue > 84 && newvalue < 90)
                        {
                            if (level < 9)
                            {
                                newvalue = 2; monsterweak = 2; monsterscale = 1.0f; mMonsterType = MonsterType.GreenZombie;
                            }

                            else
                            {
                                newvalue = 6; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Ogre;
                            }
                        }
                        else if (newvalue > 89 && newvalue < 95)
                        {
                            if (level < 10)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }

                            else
                            {
                                newvalue = 7; monsterweak = 2; monsterscale = 1.0f; mMonsterType = MonsterType.Troll;
                            }
                        }
                        else if (newvalue > 94 && newvalue < 99)
                        {
                            if (level < 11)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }

                            else
                            {
                                newvalue = 8; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Devil;
                            }
                        }
                        else
                        {
                            if (level < 12)
                            {
                                newvalue = 0; monsterweak = 0; monsterscale = 1.0f; mMonsterType = MonsterType.Skeleton;
                            }

                            else
                            {
                                newvalue = 9; monsterweak = 2; monsterscale = 1.5f; mMonsterType = MonsterType.Dragon;
                            }
                        }

                        Sprite newMonster = new Sprite(mummyTextures[newvalue]);
                        mummy.Add(newMonster);
                        mummy[curindex].Index = 0;
                        mummy[curindex].Weakness = monsterweak;
                        switch (newvalue)
                        {
                            case 8: mummy[curindex].Hitpoints = 15; break;
                            case 9: mummy[curindex].Hitpoints = 30; break;
                            default: mummy[curindex].Hitpoints = monsterhp; break;
                        }
                        mummy[curindex].PointValue = (newvalue * 10) + (level * 10);
                        mummy[curindex].Width = mummyTextures[newvalue].Width / 8;
                        mummy[curindex].Height = mummyTextures[newvalue].Height / 8;
                        if (newvalue == 9)
                        {
                            mummy[curindex].Hitbox = new Rectangle((int)mummy[curindex].Position.X + 38, (int)mummy[curindex].Position.Y + 22, 60 / 3, 156 / 3);
                        }
                        else
                        {
                            mummy[curindex].Hitbox = new Rectangle((int)mummy[curindex].Position.X + 38, (int)mummy[curindex].Position.Y + 22, 60 / 3, 156 / 3);
                        }
                        mummy[curindex].FrameSet = 1;
                        mummy[curindex].Scale = monsterscale;

                        mummy[curindex].Type = newvalue;

                        mummy[curindex].MonsterType = (int)mMonsterType;
                        mummy[curindex].CurFrame = new Point(mummy[curindex].Frame, mummy[curindex].FrameSet);
                        do
                        {
                            switch (GetRandomInt(0, 4))
                            {
                                case 0:
                                    float bottomX = GetRandomInt(0, ScreenWidth);
                                    mummy[curindex].Position = new Vector2(bottomX, ScreenHeight - 20);
                                    break;
                                case 1:
                                    float topX = GetRandomInt(0, ScreenWidth);
                                    mummy[curindex].Position = new Vector2(topX, 0 + 20);
                                    break;
                                case 2:
                                    float rightY = GetRandomInt(0, ScreenHeight);
                                    mummy[curindex].Position = new Vector2(ScreenWidth - 20, rightY);
                                    break;
                                case 3:
                                    float leftY = GetRandomInt(0, ScreenHeight);
                                    mummy[curindex].Position = new Vector2(0 + 20, leftY);
                                    break;
                            }
                        } while (Vector2.Distance(mummy[curindex].Position, wizard.Position) < 100);
                        mummy[curindex].Velocity = new Vector2(1, 1);
                        mummy[curindex].Rotation = 0.0f;
                        mummy[curindex].Create();

                    }
                    mtimer = 0;
                }
            }

        }
        #endregion

        #region HUD
        private void UpdateHUD()
        {
            float radius = 30.0f;
            float x = (float)(radius * Math.Cos((HUDdegrees * Math.PI / 180))) + 1170;
            float y = (float)(radius * Math.Sin((HUDdegrees * Math.PI / 180))) + 630;

            if (HUDdegrees > 360)
            {
                HUDdegrees = 0;
            }
            if (HUDdegrees < 0)
            {
                HUDdegrees = 360;
            }
            HUDdegrees += 4;

            switch (intElement)
            {
                case 0: ParticleWaterBullet[9].Trigger(new Vector2(x, y)); break;
                case 1: ParticleAirBullet[9].Trigger(new Vector2(x, y)); break;
                case 2: ParticleFireBullet[9].Trigger(new Vector2(x, y)); break;
            }
        }
        #endregion

        #region BOMBS
        private void CreateBomb()
        {
            if (smartbombcount > 0)
            {
                int newvalue;
                for (int j = 0; j < 1; ++j)
                {
                    int curindex = ball.Count;
                    newvalue = GetRandomInt(10, 50);

                    Sprite newBall = new Sprite(ballTextures[0]);
                    ball.Add(newBall);
                    ball[curindex].DistanceFromCentre = 5.0f;
                    ball[curindex].Index = 0;

                    ball[curindex].Angle = 0.0f;
                    ball[curindex].Weakness = 4;
                    ball[curindex].Hitpoints = level;
                    ball[curindex].PointValue = (newvalue * 10) + (level * 10);

                    ball[curindex].Width = 64;
                    ball[curindex].Height = 64;
                    ball[curindex].Hitbox = new Rectangle((int)ball[curindex].Position.X + 9, (int)ball[curindex].Position.Y + 9, 55, 55);
                    ball[curindex].FrameSet = 1;
                    newvalue = GetRandomInt(0, 23);
                    ball[curindex].Frame = newvalue;
                    ball[curindex].CurFrame = new Point(ball[curindex].Frame, 2);
                    newvalue = GetRandomInt(0, 360);

                    float topX = (wizard.Position.X - (12 * 4)) - (j + 1) * 64;
                    float leftY = wizard.Position.Y;
                    ball[curindex].DistanceFromCentre = 30.0f;
                    ball[curindex].Path = newvalue;
                    ball[curindex].Position = new Vector2(topX, leftY);
                    ball[curindex].Origin = wizard.Position;
                    ball[curindex].Velocity = new Vector2(0, 0) + new Vector2(12 * 4, 12 * 4);
                    ball[curindex].Create();
                    --smartbombcount;
                }


            }
        }
        #endregion

        private void CreatePoints()
        {
            if (points.Count == 0 && runetimeout > runetimer)
            {
                    int curindex = points.Count;
                    int newvalue = GetRandomInt(0, 6);

                    Sprite newball = new Sprite(pointtextures[0]);
                    points.Add(newball);
                    points[curindex].DistanceFromCentre = 5.0f;
                    points[curindex].Index = 0;
                    points[curindex].Weakness = 4;
                    switch (newvalue)
                    {
                        case 0: points[curindex].PointValue = 50; break;
                        case 1: points[curindex].PointValue = 100; break;
                        case 2: points[curindex].PointValue = 200; break;
                        case 3: points[curindex].PointValue = 300; break;
                        case 4: points[curindex].PointValue = 500; break;
                        case 5: points[curindex].PointValue = 1000; break;
                    }



                    points[curindex].Width = 48;
                    points[curindex].Height = 64;
                    points[curindex].FrameSet = newvalue;
                    points[curindex].Frame = 0;
                    points[curindex].CurFrame = new Point(points[curindex].Frame, 2);
                    newvalue = GetRandomInt(0, 4);
                    points[curindex].Position = runepositions[newvalue];
                    points[curindex].Hitbox = new Rectangle((int)points[curindex].Position.X, (int)points[curindex].Position.Y, 48, 64);
                    points[curindex].Velocity = new Vector2(0, 0);
                    points[curindex].Create();
            }
        }


        #region Velocity

        private Vector2 RandomVelocity()
        {
            float velocityX = (float)((random.NextDouble() * 2.0) + 0.5);
            float velocityY = (float)((random.NextDouble() * 2.0) + 0.5);
            if (random.Next(2) == 1) velocityX *= -1.0f;
            if (random.Next(2) == 1) velocityY *= -1.0f;

            return new Vector2(velocityX, velocityY);
        }

        #endregion


    }
}
