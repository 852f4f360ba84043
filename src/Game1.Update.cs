/*
 * Runs one frame of the game as a state machine keyed on mCurrentGameState. Some work is shared by
 * every state and runs first: a scrolling x counter, a smart-bomb award check and a read of the
 * controlling player's gamepad. Then exactly one switch case runs for the current screen or play
 * phase, and after it the HUD and every particle system advance by the elapsed seconds. Most
 * button checks compare the current pad state with LastState, which is only stored at the very
 * end, so a press counts on the frame the button goes down and not while it is held. A state
 * change is just an assignment to mCurrentGameState; the new state's case first runs on the next
 * call, and the Running case drives play through the Create and Update helpers.
 */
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

namespace ElementalWizard
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA calls this once per frame. The order inside matters: pad state is read before the
        /// switch, effects update after it, and LastState is written last.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Seconds since the last frame, used only by the particle updates at the end; the
            // per-state timers below count milliseconds instead.
            float timeDelta = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // px moves 4 pixels per call, not per second, so its speed depends on frame rate; once
            // past ScreenWidth it restarts at 1.
            px += 4;

            if (px > ScreenWidth) px = 1;
            // Only the controlling player's pad is read here; the Start case polls all four pads
            // itself because no controller has been chosen yet.
            GamePadState currentState = GamePad.GetState(controllingPlayer);
            // The test is strictly greater, and the threshold rises by 100000 on each award, so at
            // most one bomb is given per frame. For example, with smartbombaward 100000 and score
            // 250000, one frame awards a bomb and moves the threshold to 200000, the next awards
            // another and moves it to 300000, then awards stop.
            if (score > smartbombaward)
            {
                smartbombcount++;
                smartbombaward = smartbombaward + 100000;
            }
            switch (mCurrentGameState)
            {
                // Buy is entered from the menu's X press and opens the marketplace once per
                // request.
                case CurrentGameState.Buy:

                    // Once the game is no longer a trial, the buy screen is left and the trial
                    // clock is zeroed so play is not cut off later.
                    if (!Guide.IsTrialMode)
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                        totaltrialtime = 0;
                    }
                    // readytobuy is set only by the menu's X handler and is cleared at the end of
                    // this case, so the marketplace or error box is attempted a single time per
                    // request.
                    if (readytobuy)
                    {
                        // The && operands are evaluated left to right, so SignedInGamers is only
                        // indexed after ControllingPlayerSignedIn is true. The purchase needs the
                        // content-purchase privilege and a Live sign-in.
                        if ((Guide.IsTrialMode) && ControllingPlayerSignedIn && Gamer.SignedInGamers[controllingPlayer].Privileges.AllowPurchaseContent && Gamer.SignedInGamers[controllingPlayer].IsSignedInToLive)
                        {
                            try
                            {
                                // If the game is still a trial after the call, the state returns
                                // to the menu and the trial clock restarts. A
                                // GuideAlreadyVisibleException is swallowed and leaves the state
                                // as it is.
                                Guide.ShowMarketplace(controllingPlayer);
                                if (Guide.IsTrialMode)
                                {
                                    mCurrentGameState = CurrentGameState.Menu;
                                    totaltrialtime = 0;
                                }
                            }
                            catch (GuideAlreadyVisibleException ex)
                            { }
                        }
                        else
                        {
                            // The state is set to Menu before the box is shown, so the screen
                            // changes even if showing the box throws.
                            string message = "You must be logged in to a LIVE-enabled profile to purchase the game.";
                            mCurrentGameState = CurrentGameState.Menu;
                            try
                            {
                                // The message box is shown asynchronously with no callback or
                                // state object, so its result is never read; OK is the only button
                                // and index 0 is its default.
                                Guide.BeginShowMessageBox("Unable to Open Marketplace",
                                        message,
                                        new List<string> { "OK" },
                                        0,
                                        MessageBoxIcon.Alert,
                                        null,
                                        null);
                            }
                            catch (GuideAlreadyVisibleException ex)
                            { }
                        }
                    }
                    // Cleared every Buy frame, whether or not the branch above ran.
                    readytobuy = false;
                    break;
                // End of the trial. A resumes play only once the game is no longer a trial, B
                // exits the game, and X offers the purchase.
                case CurrentGameState.EndofTrial:

                    // The outer if governs the whole if/else pair below it. A button already down
                    // last frame matches the empty first branch and does nothing, so only a fresh
                    // press reaches the else branch and resumes play.
                    if (!Guide.IsTrialMode)
                        if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed));
                        else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                        {

                            // Zeroing totaltrialtime keeps the Running case from sending the
                            // player straight back here.
                            mCurrentGameState = CurrentGameState.Running;
                            totaltrialtime = 0;
                        }
                    // The same held-versus-fresh pattern is used for B; a fresh press ends the
                    // game.
                    if ((currentState.IsConnected) && (currentState.Buttons.B == ButtonState.Pressed && LastState.Buttons.B == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed)))
                    {
                        this.Exit();
                    }

                    // A fresh X press starts the purchase path, using the same sign-in and
                    // privilege gate as the Buy state.
                    if ((currentState.IsConnected) && (currentState.Buttons.X == ButtonState.Pressed && LastState.Buttons.X == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.X == ButtonState.Pressed) && (LastState.Buttons.X != ButtonState.Pressed)))
                    {
                        if (Guide.IsTrialMode)
                        {
                            if ((Guide.IsTrialMode) && ControllingPlayerSignedIn && Gamer.SignedInGamers[controllingPlayer].Privileges.AllowPurchaseContent && Gamer.SignedInGamers[controllingPlayer].IsSignedInToLive)
                            {
                                try
                                {
                                    // Unlike the Buy state, no state change follows the
                                    // marketplace here. The player stays on this screen, and A
                                    // becomes usable once IsTrialMode turns false.
                                    Guide.ShowMarketplace(controllingPlayer);
                                }
                                catch (GuideAlreadyVisibleException ex)
                                { }
                            }
                            else
                            {
                                // This failure path leaves the state at EndofTrial and only
                                // reports the problem.
                                string message = "You must be logged in to a LIVE-enabled profile to purchase the game.";
                                try
                                {
                                    Guide.BeginShowMessageBox("Unable to Open Marketplace",
                                            message,
                                            new List<string> { "OK" },
                                            0,
                                            MessageBoxIcon.Alert,
                                            null,
                                            null);
                                }
                                catch (GuideAlreadyVisibleException ex)
                                { }
                            }
                        }
                    }

                    break;
                // Main menu. It handles deferred saving, star-trail decoration, selection movement
                // and A-press dispatch.
                case CurrentGameState.Menu:
                    // Clearing currentlysaving here lets the next GameOver add a score entry and
                    // save again.
                    currentlysaving = false;
                    // A queued save runs only in the full game, with a signed-in player and a
                    // storage device already chosen. Any exception from DoSave is swallowed, and
                    // ReadyToSave is cleared either way, so a failed save is not retried.
                    if (GlobalVar.ReadyToSave && userStorageDevice != null && !Guide.IsTrialMode && ControllingPlayerSignedIn)
                    {
                        try
                        {
                            DoSave(userStorageDevice);
                        }
                        catch { }

                        GlobalVar.ReadyToSave = false;
                    }
                    // CheckBuy is called each frame, but both branches give six entries, so the
                    // selection wraps over indices 0 to 5.
                    if (CheckBuy())
                    {
                        intMaxMenuSelect = 6;
                    }
                    else
                    {
                        intMaxMenuSelect = 6;
                    }
                    // A random point is picked on each frame, but a star trail is only triggered
                    // there once the shared timer passes 100 ms, which gives about ten trails a
                    // second.
                    int x, y;
                    x = GetRandomInt(10, ScreenWidth - 100);
                    y = GetRandomInt(10, ScreenHeight - 100);
                    // timer is shared by the menu-like screens, GameOver and NewLevel, so its
                    // value carries over between these states.
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(x, y));
                    }

                    // A fresh X press in the trial queues one marketplace attempt and switches to
                    // Buy, where readytobuy is consumed.
                    if ((currentState.IsConnected) && (currentState.Buttons.X == ButtonState.Pressed && LastState.Buttons.X == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.X == ButtonState.Pressed) && (LastState.Buttons.X != ButtonState.Pressed)))
                    {

                        if (Guide.IsTrialMode)
                        {
                            readytobuy = true;
                            mCurrentGameState = CurrentGameState.Buy;
                        }

                    }
                    // && binds tighter than ||, so this reads as (connected and stick newly at
                    // exactly -1) or (connected and D-pad down newly pressed). The stick must
                    // reach full deflection; a partial push does not move the selection.
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == -1) && (LastState.ThumbSticks.Left.Y != -1)) || (currentState.IsConnected) && ((currentState.DPad.Down == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Down == ButtonState.Released)))
                    {
                        clickinstance.Play();
                        // Moving down from the last entry wraps around: at 5, the increment gives
                        // 6, which equals intMaxMenuSelect, so the selection becomes 0.
                        intCurrentMenuSelection++;
                        if (intCurrentMenuSelection == intMaxMenuSelect)
                        {
                            intCurrentMenuSelection = 0;
                        }
                        // Every marker is blanked, then ">" is placed on the selected entry.
                        // CurrentMenuSelection must have at least intMaxMenuSelect slots.
                        for (int i = 0; i < intMaxMenuSelect; i++)
                        {
                            CurrentMenuSelection[i] = "";
                        }
                        CurrentMenuSelection[intCurrentMenuSelection] = ">";
                    }
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == 1) && (LastState.ThumbSticks.Left.Y != 1)) || (currentState.IsConnected) && ((currentState.DPad.Up == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Up == ButtonState.Released)))
                    {
                        clickinstance.Play();
                        // Moving up from the first entry wraps to the last: 0 becomes -1, then
                        // intMaxMenuSelect - 1, which is 5.
                        intCurrentMenuSelection--;
                        if (intCurrentMenuSelection < 0)
                        {
                            intCurrentMenuSelection = intMaxMenuSelect - 1;
                        }
                        for (int i = 0; i < intMaxMenuSelect; i++)
                        {
                            CurrentMenuSelection[i] = "";
                        }
                        CurrentMenuSelection[intCurrentMenuSelection] = ">";
                    }

                    // A fresh A press acts on the highlighted entry; a held A is ignored by the
                    // empty first branch.
                    if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                    {

                        switch (intCurrentMenuSelection)
                        {
                            case 0:
                                // Start sets bStartGame false on the frame it picks a controller
                                // and enters the menu, and the end of each Menu frame sets it true
                                // again. On that first Menu frame, choosing entry 0 therefore does
                                // not start a game.
                                if (bStartGame)
                                {
                                    // InitializeGame runs before entering Running, so each new
                                    // game starts from freshly set-up state.
                                    InitializeGame();
                                    mCurrentGameState = CurrentGameState.Running;
                                }
                                break;
                            case 1:
                                mCurrentGameState = CurrentGameState.Instructions;
                                break;
                            case 2:
                                mCurrentGameState = CurrentGameState.HighScore;
                                break;
                            case 3:
                                mCurrentGameState = CurrentGameState.Options;
                                break;
                            case 4:
                                mCurrentGameState = CurrentGameState.Credits;
                                break;
                            case 5:
                                // Exit is not called directly here; it is passed as a callback to
                                // mSyncManager.stop along with true, so the game ends when that
                                // callback is invoked.
                                mSyncManager.stop(() =>
                                {
                                    this.Exit();
                                }, true);
                                break;
                            case 6:
                                
                                break;

                        }
                    }
                    // From here on, entry 0 can start a game.
                    bStartGame = true;
                    break;
                // Active play. Timers advance, the trial limit is checked, sprites animate, input
                // and game objects update, and the background and combo text fade.
                case CurrentGameState.Running:
                    #region Running

                    // ElapsedGameTime.Milliseconds is the millisecond component of the TimeSpan,
                    // so for frames under a second it is the truncated whole milliseconds. For
                    // example, a 16.67 ms frame adds 16 to each timer.
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    pointstimer = pointstimer + gameTime.ElapsedGameTime.Milliseconds;
                    backgroundtimer = backgroundtimer + gameTime.ElapsedGameTime.Milliseconds;
                    upgradetimer = upgradetimer + gameTime.ElapsedGameTime.Milliseconds;
                    runetimer = runetimer + gameTime.ElapsedGameTime.Milliseconds;
                    // Trial time only accumulates while Running. When it passes 240000 ms, the
                    // state becomes EndofTrial; at 16 ms per frame that takes 15001 frames.
                    if (Guide.IsTrialMode)
                    {
                        totaltrialtime = totaltrialtime + gameTime.ElapsedGameTime.Milliseconds;

                        if (totaltrialtime > 240000)
                        {
                            mCurrentGameState = CurrentGameState.EndofTrial;
                        }
                    }
                    // CreatePoints is called every Running frame, before the monster and bullet
                    // updates.
                    CreatePoints();
                    // showupgrade flips each time upgradetimer passes upgradeinterval, which gives
                    // an on/off blink, and the timer then restarts from 0.
                    if (upgradetimer > upgradeinterval)
                    {
                        if (showupgrade)
                        {
                            showupgrade = false;
                        }
                        else
                        {
                            showupgrade = true;
                        }
                        upgradetimer = 0;
                    }

                    // Animation steps once every animationdelay frames. The check is for equality,
                    // so animationcount has to start below animationdelay or the step is never
                    // reached.
                    animationcount++;

                    if (animationcount == animationdelay)
                    {

                        animationcount = 0;
                        // Sprite frames only advance while mCurrentState is Walking; otherwise
                        // they hold their current frame.
                        if (mCurrentState == State.Walking)
                        {
                            foreach (Sprite sprite in mummy)
                            {
                                // Mummy and point sprites cycle through frames 0 to 7, and balls
                                // cycle 0 to 22. CurFrame is the column (Frame) and row (FrameSet)
                                // within the sprite sheet.
                                sprite.Frame += 1;
                                if (sprite.Frame >= 8) sprite.Frame = 0;
                                sprite.CurFrame = new Point(sprite.Frame, sprite.FrameSet);
                                if (sprite.FrameSet >= 2)
                                {
                                    // frameSize is a single shared value, so the last sprite with
                                    // FrameSet 2 or more processed in this pass sets it.
                                    frameSize = new Point(sprite.Width, sprite.Height);
                                }
                            }
                            foreach (Sprite sprite in points)
                            {
                                sprite.Frame += 1;
                                if (sprite.Frame >= 8) sprite.Frame = 0;
                                sprite.CurFrame = new Point(sprite.Frame, sprite.FrameSet);
                                if (sprite.FrameSet >= 2)
                                {
                                    frameSize = new Point(sprite.Width, sprite.Height);
                                }
                            }
                            foreach (Sprite sprite in ball)
                            {
                                sprite.Frame += 1;
                                if (sprite.Frame >= 23) sprite.Frame = 0;
                                sprite.CurFrame = new Point(sprite.Frame, sprite.FrameSet);
                                if (sprite.FrameSet >= 2)
                                {
                                    frameSize = new Point(sprite.Width, sprite.Height);
                                }
                            }
                        }
                    }
                    // Input is read first so this frame's bullets and movement come before
                    // spawning and the other updates.
                    UpdateInput(gameTime);
                    // When every mummy is gone, interval drops by 2 and CreateMonsters is called
                    // here and again on the next line, so it runs twice that frame.
                    if (mummy.Count == 0)
                    {
                        interval = interval - 2;
                        CreateMonsters(gameTime);
                    }
                    CreateMonsters(gameTime);
                    // Bullets and dragon breath move before monsters update, and points and the
                    // bomb indicator update after them.
                    UpdateBullets(gameTime);
                    UpdateDragonBreath(gameTime);
                    UpdateMonsters(gameTime);
                    UpdatePoints(gameTime);
                    UpdateBombIndicator(gameTime, intElement);

                    // The background index steps through 0 to 8 and wraps: at 8 the increment
                    // gives 9, which becomes 0. Each step also starts a cross-fade.
                    if (backgroundtimer > backgroundinterval)
                    {
                        backgroundcount++;
                        changebackground = true;
                        if (backgroundcount > 8) backgroundcount = 0;
                        backgroundtimer = 0;
                        currentbackground = backgroundcount;
                    }
                    // The fade advances 0.003 per frame, not per second, so going from 0 past 1
                    // takes 334 frames (333 steps reach only 0.999).
                    if (changebackground)
                    {
                        alphachanger = alphachanger + 0.003f;

                    }

                    // At the end of the fade, the alpha resets and previousbackground catches up
                    // with the new index, ready for the next cross-fade.
                    if (alphachanger > 1f)
                    {
                        alphachanger = 0f;
                        changebackground = false;
                        previousbackground = backgroundcount;
                        if (previousbackground < 0)
                        {
                            previousbackground = 8;
                        }

                    }
                    // Combo text fades 0.003 per frame and rises 0.75 pixels per frame. Starting
                    // from 1, it hides after 334 frames, about 250 pixels higher. Its size shrinks
                    // by 0.001 per frame while still positive.
                    if (showcombo)
                    {
                        combochanger = combochanger - 0.003f;
                        comboposition += new Vector2(0, -0.75f);

                        if (combosize > 0)
                        {
                            combosize = combosize - 0.001f;
                        }
                        if (combochanger < 0)
                        {
                            // combochanger is reset to 1 here, so the next combo starts fully
                            // opaque.
                            combochanger = 1;
                            showcombo = false;
                        }
                    }
                    // Bombs are only updated while at least one exists.
                    if (ball.Count > 0)
                    {
                        UpdateBombs(gameTime);

                    }

                    // intElement 2 gives red and 1 gives white; 0 or any other value gives
                    // aquamarine.
                    if (intElement == 2)
                    {
                        elementcolor = Color.Red;
                    }
                    else if (intElement == 1)
                    {
                        elementcolor = Color.White;
                    }
                    else
                    {
                        elementcolor = Color.Aquamarine;
                    }
                    #endregion

                    break;
                // The wizard has died. It spins upward for 100 frames, then play resumes with the
                // monsters cleared.
                case CurrentGameState.WizardDead:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;

                    // After RemoveAt, the next bullet shifts into slot i, so i is stepped back to
                    // check that slot again rather than skip it.
                    for (int i = 0; i < bullets.Count; i++)
                    {
                        if (!bullets[i].Alive)
                        {
                            bullets.RemoveAt(i);
                            i--;
                        }
                    }
                    // The spin frame cycles 0 to 7 while the wizard rises one pixel per frame and
                    // wizardspindistance counts down from 100.
                    wizard.SetFrame(wizardspincount);
                    wizardspincount++;
                    wizardspindistance--;
                    if (wizardspincount == 8) wizardspincount = 0;
                    wizard.Position += new Vector2(0, -1);

                    // Ten frames before the end, a fire burst fires at the wizard position offset
                    // by 48 on each axis.
                    if (wizardspindistance == 10)
                    {
                        myEffectFire.Trigger(new Vector2(wizard.Position.X + 48, wizard.Position.Y + 48));
                    }
                    if (wizardspindistance == 0)
                    {
                        if (mCurrentGameState != CurrentGameState.GameOver)
                        {
                            // Each pass removes index 0 and steps back to 0, so the loop empties
                            // the whole mummy list.
                            for (int i = 0; i < mummy.Count; i++)
                            {
                                mummy.RemoveAt(i);
                                i--;
                            }
                        }
                        mCurrentGameState = CurrentGameState.Running;

                        // Resetting the distance to 100 sets the length of the next death
                        // animation; SetupWizard then places the wizard afresh.
                        wizardspindistance = 100;
                        SetupWizard();
                    }
                    // A mummy in the lower-right quarter is snapped to the nearer of the right or
                    // bottom edge, less 96 pixels. For example, with a 1280 by 720 screen and a
                    // mummy at (1100, 600), xratio is 180/1280 ≈ 0.14 and yratio is
                    // (720-600+96)/720 = 0.3. Because xratio is not larger, Y becomes 624. Mummies
                    // in any other quarter are left where they are.
                    foreach (Sprite sprite in mummy)
                    {
                        if (sprite.Position.X > ScreenWidth / 2)
                        {
                            float xratio = (ScreenWidth - sprite.Position.X) / ScreenWidth;

                            if (sprite.Position.Y > ScreenHeight / 2)
                            {
                                float yratio = (ScreenHeight - sprite.Position.Y + 96) / ScreenHeight;
                                if (xratio > yratio)
                                {
                                    sprite.Position = new Vector2(ScreenWidth - 96, sprite.Position.Y);
                                }
                                else
                                {
                                    sprite.Position = new Vector2(sprite.Position.X, ScreenHeight - 96);
                                }
                            }


                        }


                    }

                    break;
                // After gameoverinterval ms, the score is recorded once, the play lists are
                // emptied, and A returns to the menu.
                case CurrentGameState.GameOver:
                    gameovertimer = gameovertimer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (gameovertimer > gameoverinterval)
                    {
                        // currentlysaving is set before the entry is added, so the score is added
                        // once per game over rather than every frame. It is cleared again on the
                        // next Menu frame.
                        if (!currentlysaving)
                        {
                            if (userStorageDevice != null && ControllingPlayerSignedIn)
                            {
                                currentlysaving = true;
                                TopScoreEntry newEntry = new TopScoreEntry(playername, score);
                                // The entry goes in through mScores with mSyncManager. The save to
                                // the storage device happens only in the full game.
                                mScores.addEntry(0, newEntry, mSyncManager);
                                if (!Guide.IsTrialMode)
                                {
                                    DoSave(userStorageDevice);
                                }
                            }
                        }
                        // Each of these loops empties its list by repeatedly removing index 0;
                        // they run every frame after the interval, so the lists stay empty.
                        for (int i = 0; i < mummy.Count; i++)
                        {
                            mummy.RemoveAt(i);
                            i--;
                        }
                        for (int i = 0; i < bullets.Count; i++)
                        {
                            bullets.RemoveAt(i);
                            i--;
                        }
                        for (int i = 0; i < dragonbreaths.Count; i++)
                        {
                            dragonbreaths.RemoveAt(i);
                            i--;
                        }
                        // MonstersPerLevel is put back to 10 for the next game.
                        MonstersPerLevel = 10;
                        x = GetRandomInt(10, ScreenWidth - 100);
                        y = GetRandomInt(10, ScreenHeight - 100);
                        timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        // Unlike the other screens, this check does not compare with LastState, so
                        // an A held from before also returns to the menu.
                        if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed))
                        {                            
                            mCurrentGameState = CurrentGameState.Menu;                           
                        }

                    }
                    break;
                // Title screen. InitializeGame runs every frame while it waits for any pad to
                // press A.
                case CurrentGameState.Start:
                    InitializeGame();
                    int xm, ym;
                    xm = GetRandomInt(10, ScreenWidth - 100);
                    ym = GetRandomInt(10, ScreenHeight - 100);
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(xm, ym));
                    }

                    // All four pads are polled because the controlling player is not known yet.
                    // The loop stops at the lowest-numbered pad with A down. The edge test uses
                    // LastState, which was read from the previously stored controllingPlayer.
                    for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
                    {
                        if ((GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed))
                        {
                            controllingPlayer = playerIndex;
                            bStartGame = false;

                            // The signed-in collection is indexed by pad, and an entry without a
                            // signed-in profile is null, which decides ControllingPlayerSignedIn.
                            SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];
                            if (gamer != null)
                            {
                                ControllingPlayerSignedIn = true;
                            }
                            else
                            {
                                ControllingPlayerSignedIn = false;
                            }
                            if (gamer != null)
                            {
                                playername = gamer.Gamertag;

                                mCurrentGameState = CurrentGameState.Menu;
                                // The storage device selector opens asynchronously, and its result
                                // is delivered to StorageRequestCallback. Menu is already active
                                // while the selector is up.
                                StorageDevice.BeginShowSelector(controllingPlayer, StorageRequestCallback, null);
                            }
                            else
                            {
                                // With no profile on the pad, the sign-in guide is shown for one
                                // pane with online profiles only, and only if no guide is already
                                // visible. Any exception in this block is swallowed and the state
                                // stays Start.
                                try
                                {
                                    if (!Guide.IsVisible)
                                    {
                                        Guide.ShowSignIn(1, true);
                                        playername = gamer.Gamertag;
                                        mCurrentGameState = CurrentGameState.Menu;
                                        StorageDevice.BeginShowSelector(controllingPlayer, StorageRequestCallback, null);
                                    }
                                }
                                catch
                                { }

                            }
                            // This break leaves only the for loop, so later pads are not checked
                            // once one has been chosen.
                            break;
                        }


                    }
                    break;
                // Paused. A fresh A press goes to ExitPause, a countdown before play resumes. A
                // fresh X press clears mummies and bullets, reinitialises the game and returns to
                // the menu.
                case CurrentGameState.Paused:
                    if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                    {
                        mCurrentGameState = CurrentGameState.ExitPause;
                    }
                    
                    if ((currentState.IsConnected) && (currentState.Buttons.X == ButtonState.Pressed && LastState.Buttons.X == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.X == ButtonState.Pressed) && (LastState.Buttons.X != ButtonState.Pressed)))
                    {
                        for (int i = 0; i < mummy.Count; i++)
                        {
                            mummy.RemoveAt(i);
                            i--;
                        }
                        for (int i = 0; i < bullets.Count; i++)
                        {
                            bullets.RemoveAt(i);
                            i--;
                        }
                        InitializeGame();
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    break;
                // ExitShop and ExitPause are delays that still count toward totaltimeplayed. Each
                // zeroes its own timer when it returns to Running, so the next delay starts from
                // 0.
                case CurrentGameState.ExitShop:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    exitshoptimer = exitshoptimer + gameTime.ElapsedGameTime.Milliseconds;
                    if (exitshoptimer > exitshoptimerinterval)
                    {
                        exitshoptimer = 0;
                        mCurrentGameState = CurrentGameState.Running;
                    }
                    break;
                
                case CurrentGameState.ExitPause:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    exitpausetimer = exitpausetimer + gameTime.ElapsedGameTime.Milliseconds;
                    if (exitpausetimer > exitpausetimerinterval)
                    {
                        exitpausetimer = 0;
                        mCurrentGameState = CurrentGameState.Running;
                    }
                    break;
                // Upgrade shop. B leaves through the ExitShop delay, A buys the highlighted
                // upgrade, and up/down move the highlight.
                case CurrentGameState.Shop:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;

                    if ((currentState.IsConnected) && (currentState.Buttons.B == ButtonState.Pressed && LastState.Buttons.B == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed)))
                    {
                        mCurrentGameState = CurrentGameState.ExitShop;
                    }
                    if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                    {

                        switch (intCurrentShopSelection)
                        {
                            case 0:
                                // Each upgrade costs its current level times 1000 rune points, and
                                // runepoints + 1 > cost means runepoints >= cost when the values
                                // are whole numbers. For example, with bulletlevel 2 and 2500
                                // points, 2000 is spent, leaving 500, and bulletlevel becomes 3,
                                // so the next purchase costs 3000.
                                if (runepoints + 1 > bulletlevel * 1000)
                                {
                                    runepoints = runepoints - (bulletlevel * 1000);
                                    bulletlevel++;
                                }
                                break;
                            case 1:
                                // Rate of fire stops at level 10, and each purchase adds 10 to
                                // ROFFactor.
                                if ((runepoints + 1 > intROF * 1000) && (intROF < 10))
                                {
                                    runepoints = runepoints - (intROF * 1000);
                                    intROF++;
                                    ROFFactor = ROFFactor + 10;
                                }
                                break;
                            case 2:
                                // Each speed level adds 0.1 to wizardspeed.
                                if (runepoints + 1 > intCurrentWizardSpeedFactor * 1000)
                                {
                                    runepoints = runepoints - (intCurrentWizardSpeedFactor * 1000);
                                    intCurrentWizardSpeedFactor++;
                                    wizardspeed = wizardspeed + 0.1f;
                                }
                                break;
                            case 3:
                                if (runepoints + 1 > staffpower * 1000)
                                {
                                    runepoints = runepoints - (staffpower * 1000);
                                    staffpower++;
                                }
                                break;

                        }
                    }
                    // Shop selection wraps between 0 and intMaxShopSelect - 1, like the main menu,
                    // and CurrentShopSelection needs that many slots.
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == -1) && (LastState.ThumbSticks.Left.Y != -1)) || (currentState.IsConnected) && ((currentState.DPad.Down == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Down == ButtonState.Released)))
                    {
                        clickinstance.Play();
                        intCurrentShopSelection++;
                        if (intCurrentShopSelection == intMaxShopSelect)
                        {
                            intCurrentShopSelection = 0;
                        }
                        for (int i = 0; i < intMaxShopSelect; i++)
                        {
                            CurrentShopSelection[i] = "";
                        }
                        CurrentShopSelection[intCurrentShopSelection] = ">";
                    }
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == 1) && (LastState.ThumbSticks.Left.Y != 1)) || (currentState.IsConnected) && ((currentState.DPad.Up == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Up == ButtonState.Released)))
                    {
                        clickinstance.Play();
                        intCurrentShopSelection--;
                        if (intCurrentShopSelection < 0)
                        {
                            intCurrentShopSelection = intMaxShopSelect - 1;
                        }
                        for (int i = 0; i < intMaxShopSelect; i++)
                        {
                            CurrentShopSelection[i] = "";
                        }
                        CurrentShopSelection[intCurrentShopSelection] = ">";
                    }


                    break;
                // Instructions. It shows the same star-trail decoration, and a fresh A or B
                // returns to the menu.
                case CurrentGameState.Instructions:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    x = GetRandomInt(10, ScreenWidth - 100);
                    y = GetRandomInt(10, ScreenHeight - 100);
                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(x, y));
                    }

                    if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    if ((currentState.IsConnected) && (currentState.Buttons.B == ButtonState.Pressed && LastState.Buttons.B == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed)))
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    break;
                // Credits. A fresh press of A or B, tested in a single condition, returns to the
                // menu.
                case CurrentGameState.Credits:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    x = GetRandomInt(10, ScreenWidth - 100);
                    y = GetRandomInt(10, ScreenHeight - 100);
                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(x, y));
                    }
                    if ((currentState.IsConnected) && (((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)) || ((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed))))
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    break;
                // High scores work the same way as Credits: a fresh A or B returns to the menu.
                case CurrentGameState.HighScore:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    x = GetRandomInt(10, ScreenWidth - 100);
                    y = GetRandomInt(10, ScreenHeight - 100);
                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(x, y));
                    }
                    if ((currentState.IsConnected) && (((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)) || ((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed))))
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    break;
                // Pause between levels. Bullets are cleared and the level effect is triggered each
                // frame until newlevelinterval ms pass on the shared timer.
                case CurrentGameState.NewLevel:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    bool reset = false;

                    for (int i = 0; i < bullets.Count; i++)
                        {
                            bullets.RemoveAt(i);
                            i--;
                        }
                    if (!reset)
                    {
                        myEffectNewLevel.Trigger(new Vector2(ScreenWidth / 2, ScreenHeight / 2));
                    }
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    // When the wait ends, the next level's values are set from the new level
                    // number. For example, going to level 5 gives runetimeout 40000 and
                    // MonstersPerLevel 25, and monsterhp rises by 1 because 5 % 5 is 0; level 6
                    // gives 48000 and 30, with no hp change.
                    if (timer > newlevelinterval)
                    {
                        // timer is zeroed here because the menu screens reuse the same field.
                        timer = 0;
                        reset = true;
                        level++;
                        runetimer = 0;
                        runetimeout = level * 8000;
                        MonstersDead = 0;
                        MonstersPerLevel = level * 5;
                        runelevelpoints = 0;
                        if ((level % 5) == 0)
                        {
                            monsterhp++;
                        }

                        levelmonsterscreated = 0;
                        mCurrentGameState = CurrentGameState.Running;
                    }
                    break;

                // Options screen with three rows: intCurrentDifficultySelection, effect volume and
                // music volume. Up/down picks the row and left/right changes its value.
                case CurrentGameState.Options:
                    totaltimeplayed = totaltimeplayed + gameTime.ElapsedGameTime.Milliseconds;
                    x = GetRandomInt(10, ScreenWidth - 100);
                    y = GetRandomInt(10, ScreenHeight - 100);
                    if ((currentState.IsConnected) && ((currentState.Buttons.B == ButtonState.Pressed && LastState.Buttons.B == ButtonState.Pressed))) ;
                    else if ((currentState.IsConnected) && (((currentState.Buttons.B == ButtonState.Pressed) && (LastState.Buttons.B != ButtonState.Pressed))))
                    {
                        mCurrentGameState = CurrentGameState.Menu;
                    }
                    timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (timer > 100)
                    {
                        timer = 0;
                        myEffectStarTrail.Trigger(new Vector2(x, y));
                    }
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == -1) && (LastState.ThumbSticks.Left.Y != -1)) || (currentState.IsConnected) && ((currentState.DPad.Down == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Down == ButtonState.Released)))
                    {
                        click.Play();
                        intCurrentOptionSelection++;
                        // Rows wrap from 2 back to 0 going down and from 0 to 2 going up.
                        if (intCurrentOptionSelection > 2)
                        {
                            intCurrentOptionSelection = 0;
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            CurrentOptionSelection[i] = "";
                        }
                        CurrentOptionSelection[intCurrentOptionSelection] = ">";
                    }
                    if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.Y == 1) && (LastState.ThumbSticks.Left.Y != 1)) || (currentState.IsConnected) && ((currentState.DPad.Up == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Up == ButtonState.Released)))
                    {
                        clickinstance.Play();
                        intCurrentOptionSelection--;
                        if (intCurrentOptionSelection < 0)
                        {
                            intCurrentOptionSelection = 2;
                        }
                        // This loop clears four markers where the downward path clears three, so
                        // CurrentOptionSelection must have at least four slots.
                        for (int i = 0; i < 4; i++)
                        {
                            CurrentOptionSelection[i] = "";
                        }
                        CurrentOptionSelection[intCurrentOptionSelection] = ">";
                    }
                    switch (intCurrentOptionSelection)
                    {
                        case 0:

                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == 1) && (LastState.ThumbSticks.Left.X != 1)) || (currentState.IsConnected) && ((currentState.DPad.Right == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Right == ButtonState.Released)))
                            {
                                clickinstance.Play();
                                // The difficulty value wraps within 0 to 2 in both directions.
                                intCurrentDifficultySelection++;
                                if (intCurrentDifficultySelection == 3)
                                {
                                    intCurrentDifficultySelection = 0;
                                }
                            }
                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == -1) && (LastState.ThumbSticks.Left.X != -1)) || (currentState.IsConnected) && ((currentState.DPad.Left == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Left == ButtonState.Released)))
                            {
                                clickinstance.Play();
                                intCurrentDifficultySelection--;
                                if (intCurrentDifficultySelection < 0)
                                {
                                    intCurrentDifficultySelection = 2;
                                }
                            }
                            break;
                        case 1:
                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == 1) && (LastState.ThumbSticks.Left.X != 1)) || (currentState.IsConnected) && ((currentState.DPad.Right == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Right == ButtonState.Released)))
                            {
                                click.Play();
                                // Volumes step through 0 to 10 and wrap: right from 10 gives 0,
                                // left from 0 gives 10.
                                intCurrentEffectVolume++;
                                if (intCurrentEffectVolume == 11)
                                {
                                    intCurrentEffectVolume = 0;
                                }
                            }
                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == -1) && (LastState.ThumbSticks.Left.X != -1)) || (currentState.IsConnected) && ((currentState.DPad.Left == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Left == ButtonState.Released)))
                            {
                                clickinstance.Play();
                                intCurrentEffectVolume--;
                                if (intCurrentEffectVolume < 0)
                                {
                                    intCurrentEffectVolume = 10;

                                }
                            }
                            // The cast to float comes before dividing by 10, so a volume of 7
                            // passes 0.7 rather than an integer 0. UpdateEffects is called every
                            // frame while this row is highlighted, not only on change.
                            UpdateEffects((float)intCurrentEffectVolume / 10);
                            break;
                        case 2:
                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == 1) && (LastState.ThumbSticks.Left.X != 1)) || (currentState.IsConnected) && ((currentState.DPad.Right == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Right == ButtonState.Released)))
                            {
                                click.Play();
                                intCurrentMusicVolume++;
                                if (intCurrentMusicVolume == 11)
                                {
                                    intCurrentMusicVolume = 0;
                                }
                            }
                            if ((currentState.IsConnected) && ((currentState.ThumbSticks.Left.X == -1) && (LastState.ThumbSticks.Left.X != -1)) || (currentState.IsConnected) && ((currentState.DPad.Left == ButtonState.Pressed) && (currentState.IsConnected) && (LastState.DPad.Left == ButtonState.Released)))
                            {
                                click.Play();
                                intCurrentMusicVolume--;
                                if (intCurrentMusicVolume < 0)
                                {
                                    intCurrentMusicVolume = 10;
                                }
                            }
                            // The music volume is scaled the same way and is reapplied every frame
                            // while row 2 is highlighted.
                            UpdateMusic((float)intCurrentMusicVolume / 10);
                            break;
                        // Rows 3 and 4 have no handling; the selection never leaves the range 0 to
                        // 2.
                        case 3:
                            break;
                        case 4:
                            break;
                    }

                    if ((currentState.IsConnected) && (currentState.Buttons.A == ButtonState.Pressed && LastState.Buttons.A == ButtonState.Pressed)) ;
                    else if ((currentState.IsConnected) && ((currentState.Buttons.A == ButtonState.Pressed) && (LastState.Buttons.A != ButtonState.Pressed)))
                    {

                        // A here dispatches on the main menu's intCurrentMenuSelection, which
                        // still holds the entry used to open Options. With entry 3 still selected,
                        // A sets the state back to Options.
                        switch (intCurrentMenuSelection)
                        {
                            case 0:
                                if (bStartGame)
                                {
                                    InitializeGame();
                                    mCurrentGameState = CurrentGameState.Running;
                                }
                                break;
                            case 1:
                                mCurrentGameState = CurrentGameState.Instructions;
                                break;
                            case 2:
                                mCurrentGameState = CurrentGameState.Menu;
                                break;
                            case 3:
                                mCurrentGameState = CurrentGameState.Options;
                                break;
                            case 4:
                                mCurrentGameState = CurrentGameState.Credits;
                                break;
                            case 5:
                                this.Exit();
                                break;


                        }
                    }
                    bStartGame = true;
                    break;
            }
            // After the switch, the HUD and all particle systems update in every state, so effects
            // keep animating on menus, pauses and the death sequence.
            UpdateHUD();

            myEffectNewLevel.Update(timeDelta);
            myEffectFire.Update(timeDelta);
            myEffectAir.Update(timeDelta);
            myEffectWater.Update(timeDelta);
            myEffectSmoke.Update(timeDelta);
            myEffectSmoke1.Update(timeDelta);
            myEffectStarTrail.Update(timeDelta);
            myEffectCloud.Update(timeDelta);
            myEffectBreath.Update(timeDelta);

            // Each element has ten bullet particle systems, so the three arrays need at least ten
            // entries each.
            for (int i = 0; i < 10; i++)
            {
                ParticleWaterBullet[i].Update(timeDelta);
                ParticleAirBullet[i].Update(timeDelta);
                ParticleFireBullet[i].Update(timeDelta);
            }
            // LastState must be stored after all input handling so that the next frame's edge
            // checks compare against this frame.
            LastState = currentState;

            // The base call lets XNA update any registered game components after the game's own
            // logic.
            base.Update(gameTime);
        }




    }
}
