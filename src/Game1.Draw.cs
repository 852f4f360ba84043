/*
 * Renders one frame by switching on mCurrentGameState and drawing that state's screen with the
 * shared spriteBatch and the particle renderers. The playing states draw in layers: a cross-faded
 * tiled floor and runestones, then cloud particles, then outlined HUD text and the sprite lists,
 * then the elemental and bullet particle effects, and last the pause, shop or upgrade overlays.
 * Bullets and dragon breath also trigger particle emitters while they are drawn, and those
 * emitters are rendered after the sprite batch ends, so the order of Begin, End and RenderEffect
 * decides what appears on top. Menu-style screens reuse the hat and title art and mostly finish
 * with the star trail effect, and base.Draw runs last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using ProjectMercury.Modifiers;
using ProjectMercury.Emitters;
using ProjectMercury;
using ProjectMercury.Renderers;
using System.IO.IsolatedStorage;


namespace ElementalWizard
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The framework calls this once per frame; it chooses the screen from mCurrentGameState
        /// and draws it from fields set elsewhere in the class.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {


            // Clearing to black first means no image from the previous frame remains, and any area
            // a state leaves undrawn, such as the menu backgrounds, shows as black.
            graphics.GraphicsDevice.Clear(Color.Black);


            // Stacked case labels with no body fall through to the next body, so the six labels
            // from NewLevel to ExitPause all share the playfield drawing below; where they differ,
            // the state is tested again inside it.
            switch (mCurrentGameState)
            {
               
                case CurrentGameState.NewLevel:


                case CurrentGameState.Paused:

                case CurrentGameState.Running:

                case CurrentGameState.Shop:


                case CurrentGameState.ExitShop:

                case CurrentGameState.ExitPause:


                    // Deferred mode draws sprites in call order and ignores layerDepth, so the
                    // order of the loops below decides what covers what, not the 0f and 1f depth
                    // values.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                    // Tiles the floor in 3 rows by 5 columns at quarter scale; the step is
                    // floor[0].Width / 4, so the tiles butt together. With a 1024 by 1024 texture,
                    // for example, each tile is 256 pixels and the grid covers 1280 by 768. Every
                    // floor texture is placed using floor[0]'s size, so all of them must share its
                    // dimensions.
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            // previousbackground and currentbackground both index floor, so both
                            // must stay within its bounds.
                            spriteBatch.Draw(floor[previousbackground], new Vector2(floor[0].Width / 4 * j,
                                                floor[0].Height / 4 * i), new Rectangle
                                                (0, 0, floor[0].Width, floor[0].Height),
                                                Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
                        }

                    }

                    // The current background is drawn over the previous one with its color scaled
                    // by alphachanger, so that value sets the blend: at 0 only the previous floor
                    // shows, at 1 the current one hides it completely.
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            spriteBatch.Draw(floor[currentbackground], new Vector2(floor[0].Width / 4 * j,
                                                floor[0].Height / 4 * i), new Rectangle
                                                (0, 0, floor[0].Width, floor[0].Height),
                                                Color.White * alphachanger, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 1f);
                        }

                    }

                    // Four runestones at half scale; runepositions must hold at least four
                    // entries.
                    for (int i = 0; i < 4; i++)
                    {
                        spriteBatch.Draw(runestone, runepositions[i], new Rectangle
                                        (0, 0, runestone.Width, runestone.Height),
                                        Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                    }

                    // Ending the batch here flushes the floor and runestones, so the cloud
                    // particles rendered next land on top of them and under the HUD and sprites of
                    // the following batch.
                    spriteBatch.End();

                    myRenderer.RenderEffect(myEffectCloud);


                    // The parameterless Begin uses deferred sorting and alpha blending, so this
                    // batch layers by call order just like the first one.
                    spriteBatch.Begin();

                    // Smart bomb counter: the top-left 64 by 64 frame of ballTextures[0] at 0.85
                    // scale, with the count drawn beside it.
                    spriteBatch.Draw(ballTextures[0],new Vector2(1080, 635),
                                        new Rectangle(0, 0, 64, 64),
                                        Color.White, 0f, Vector2.Zero, 0.85f, SpriteEffects.None, 0f);

                    // Concatenating with an empty string turns the number into text for
                    // DrawString.
                    spriteBatch.DrawString(font, "" + smartbombcount,
                                        new Vector2(1100, 643), Color.White);



                    // Blue copies at 2-pixel offsets around (100, 50) form an outline, and the
                    // white copy drawn last at the center sits on top of them because deferred
                    // mode keeps call order.
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 50), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 50), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 48), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 48), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 52), Color.Blue);

                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 50), Color.White);


                    // The lives counter uses the same outline technique, anchored 200 pixels in
                    // from the right edge so it follows ScreenWidth.
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 50), Color.Blue);


                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 52), Color.Blue);

                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 50), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 48), Color.Blue);

                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 50), Color.White);

                    // combochanger multiplies the alpha of every copy and combosize sets their
                    // scale; here the outline is white and the center blue, the reverse of the HUD
                    // text.
                    if (showcombo)
                    {

                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X + 2, comboposition.Y), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X, comboposition.Y + 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X - 2, comboposition.Y), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X, comboposition.Y - 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X + 2, comboposition.Y + 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);

                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X + 2, comboposition.Y + 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);

                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X - 2, comboposition.Y - 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(font, "COMBO !", new Vector2(comboposition.X - 2, comboposition.Y - 2), Color.White * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);

                        // The center copy is drawn last so it lands over the white outline copies.
                        spriteBatch.DrawString(font, "COMBO !", comboposition, Color.Blue * combochanger, 0f, Vector2.Zero, combosize, SpriteEffects.None, 1f);
                    }

                    // The wizard draws itself into the open batch; because it comes before the
                    // monsters here, a monster that overlaps the wizard covers it.
                    wizard.Draw(spriteBatch);

                    // Each monster whose Alive is true is drawn from its sprite sheet: the source
                    // rectangle picks column CurFrame.X and row CurFrame.Y of Width by Height
                    // cells. With 96 by 96 cells and CurFrame (2, 1), for example, the rectangle
                    // is (192, 96, 96, 96), and s.Scale then sizes it.
                    foreach (Sprite s in mummy)
                    {
                        if (s.Alive)
                        {
                            spriteBatch.Draw(s.Texture, s.Position,
                                new Rectangle(s.Width * s.CurFrame.X,
                                                    s.Height * s.CurFrame.Y,
                                                    s.Width, s.Height),
                                  Color.White, 0, Vector2.Zero, s.Scale, SpriteEffects.None, 0);
                        }   // end if (s.Alive)


                    }




                    // Balls use the same sheet lookup but are always drawn at scale 1, whatever
                    // their Scale holds.
                    foreach (Sprite s in ball)
                    {
                        if (s.Alive)
                        {
                            spriteBatch.Draw(s.Texture, s.Position,
                                new Rectangle(s.Width * s.CurFrame.X,
                                                    s.Height * s.CurFrame.Y,
                                                    s.Width, s.Height),
                                  Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        }   // end if (s.Alive)


                    }

                    // Point sprites are shifted 12 pixels right and 5 up from their stored
                    // Position.
                    foreach (Sprite s in points)
                    {
                        if (s.Alive)
                        {
                            spriteBatch.Draw(s.Texture, s.Position + new Vector2(12, -5),
                                new Rectangle(s.Width * s.CurFrame.X,
                                                    s.Height * s.CurFrame.Y,
                                                    s.Width, s.Height),
                                  Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        }   // end if (s.Alive)


                    }





                    // Bullets draw their whole texture (null source rectangle), rotated by
                    // s.Rotation about s.Center, so Position marks the bullet's center. Every
                    // bullet takes the one shared elementcolor tint.
                    foreach (Sprite s in bullets)
                    {
                        if (s.Alive)
                        {


                            spriteBatch.Draw(s.Texture, s.Position,
                                              null,
                                              elementcolor, s.Rotation, s.Center, 1f, SpriteEffects.None, 0);





                        }

                        // BulletType picks which element emitter leaves particles at the bullet: 0
                        // water, 1 air, 2 fire, each indexed by s.index; any other value triggers
                        // nothing. s.index must be a valid index into all three emitter arrays.
                        switch (s.BulletType)
                        {

                            case 0:

                                ParticleWaterBullet[s.index].Trigger(s.Position);
                                break;

                            case 1:

                                ParticleAirBullet[s.index].Trigger(s.Position);
                                break;

                            case 2:

                                ParticleFireBullet[s.index].Trigger(s.Position);
                                break;
                        }


                    }


                    // Dragon breath has no sprite drawn here; each live breath only emits fire
                    // particles, always into fire emitter slot 8, the same slot a bullet with
                    // index 8 uses.
                    foreach (Sprite s in dragonbreaths)
                    {
                        if (s.Alive)
                        {

                            ParticleFireBullet[8].Trigger(s.Position);

                        }
                    }



                    // The batch closes before the particle renderers run, so particles are drawn
                    // over the sprites and HUD.
                    spriteBatch.End();

                    // The shared effects render in this fixed order, so where they overlap later
                    // ones cover earlier ones: breath over smoke, smoke over air and water, and
                    // those over fire.
                    myRenderer.RenderEffect(myEffectFire);
                    myRenderer.RenderEffect(myEffectWater);
                    myRenderer.RenderEffect(myEffectAir);
                    myRenderer.RenderEffect(myEffectSmoke);
                    myRenderer.RenderEffect(myEffectSmoke1);
                    myRenderer.RenderEffect(myEffectBreath);

                    // Bullet emitters go through one renderer per slot, 0 to 9, with water, then
                    // air, then fire in each slot; this loop needs the three emitter arrays and
                    // BulletRenderer to hold at least 10 entries each.
                    for (int i = 0; i < 10; i++)
                    {
                        BulletRenderer[i].RenderEffect(ParticleWaterBullet[i]);
                        BulletRenderer[i].RenderEffect(ParticleAirBullet[i]);
                        BulletRenderer[i].RenderEffect(ParticleFireBullet[i]);
                    }

                    // The new-level effect renders only in the NewLevel state, after the bullet
                    // particles so it covers them.
                    if (mCurrentGameState == CurrentGameState.NewLevel) { myRenderer.RenderEffect(myEffectNewLevel); }


                    // A third batch for overlays, opened after all particles so anything drawn in
                    // it covers the whole playfield.
                    spriteBatch.Begin();

                    // DrawPaused and DrawShop run inside this open batch, so they must draw into
                    // spriteBatch without calling Begin or End themselves; the pause overlay also
                    // stays up during ExitPause.
                    if (mCurrentGameState == CurrentGameState.Paused || mCurrentGameState == CurrentGameState.ExitPause)
                    {
                        DrawPaused();
                    }

                    // The shop overlay likewise shows during ExitShop as well as Shop.
                    if (mCurrentGameState == CurrentGameState.Shop || mCurrentGameState == CurrentGameState.ExitShop)
                    {
                        DrawShop();
                    }

                    // && binds tighter than ||, so this reads: bullet level, OR (rate of fire AND
                    // intROF below 10), OR wizard speed, OR staff power. Each test is runepoints +
                    // 1 > level * 1000; with bulletlevel 2, for instance, it becomes runepoints +
                    // 1 > 2000, which a whole-number runepoints meets from 2000 up. Only the
                    // rate-of-fire test has a cap.
                    if (runepoints + 1 > bulletlevel * 1000 || runepoints + 1 > intROF * 1000 && intROF < 10 || runepoints + 1 > intCurrentWizardSpeedFactor * 1000 || runepoints + 1 > staffpower * 1000)
                    {
                        // showupgrade must also be true for the hint to appear, so another part of
                        // the class can turn the hint on and off apart from the rune check.
                        if (showupgrade)
                        {
                            // A single controllerfont glyph at 0.3 scale near (1160, 600) marks
                            // that an upgrade can be bought.
                            spriteBatch.DrawString(controllerfont, "(", new Vector2(1160, 600), Color.White,

                                                          0f, new Vector2(0, 0), 0.3F, SpriteEffects.None, 0f);
                        }
                    }
                    spriteBatch.End();


                    // All six playfield states end here; the state checks above were the only
                    // difference between them.
                    break;

                // After the wizard dies, the floor, runestones, HUD and living monsters are drawn
                // in one batch; no combo banner, smart bomb counter, balls, bullets or particle
                // effects are drawn in this state.
                case CurrentGameState.WizardDead:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            spriteBatch.Draw(floor[previousbackground], new Vector2(floor[0].Width / 4 * j,
                                                floor[0].Height / 4 * i), new Rectangle
                                                (0, 0, floor[0].Width, floor[0].Height),
                                                Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
                        }

                    }

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            spriteBatch.Draw(floor[currentbackground], new Vector2(floor[0].Width / 4 * j,
                                                floor[0].Height / 4 * i), new Rectangle
                                                (0, 0, floor[0].Width, floor[0].Height),
                                                Color.White * alphachanger, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 1f);
                        }

                    }

                    for (int i = 0; i < 4; i++)
                    {
                        spriteBatch.Draw(runestone, runepositions[i], new Rectangle
                                        (0, 0, runestone.Width, runestone.Height),
                                        Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                    }

                    // Same blue outline and white center as the score and lives in the playing
                    // states.
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 50), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 50), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 48), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 48), Color.Blue);
                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 52), Color.Blue);

                    spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 50), Color.White);


                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 50), Color.Blue);


                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 52), Color.Blue);

                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 50), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 48), Color.Blue);

                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                    spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 50), Color.White);

                    // Only monsters with Alive set are drawn, using the same sheet lookup as
                    // above.
                    foreach (Sprite s in mummy)
                    {
                        if (s.Alive)
                        {
                            spriteBatch.Draw(s.Texture, s.Position,
                                new Rectangle(s.Width * s.CurFrame.X,
                                                    s.Height * s.CurFrame.Y,
                                                    s.Width, s.Height),
                                  Color.White, 0, Vector2.Zero, s.Scale, SpriteEffects.None, 0);
                        }   // end if (s.Alive)


                    }

                    // Here the wizard is drawn after the monsters, so it appears on top of any it
                    // overlaps.
                    wizard.Draw(spriteBatch);
                    spriteBatch.End();

                    break;

                // Game over has two phases: until gameovertimer passes gameoverinterval the
                // playfield keeps being drawn with the game over sprite on top, and after that the
                // statistics screen replaces it.
                case CurrentGameState.GameOver:

                    if (gameovertimer > gameoverinterval)
                    {
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);


                        // The hat art is centered vertically at x 150, using integer division of
                        // the screen and texture heights.
                        spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                                 (0, 0, menuHat.Width, menuHat.Height),
                                 Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                        spriteBatch.Draw(title, new Vector2(600, 75), new Rectangle
                                       (0, 0, title.Width, title.Height),
                                       Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                        // GameOver here is a text member used as the heading, distinct from
                        // CurrentGameState.GameOver.
                        spriteBatch.DrawString(menufont, GameOver, new Vector2(600, 200), Color.White);

                        spriteBatch.DrawString(menufont, "Final Score " + score, new Vector2(550, 325), Color.White);

                        // totaltimeplayed is read as milliseconds: minutes are the whole number of
                        // 60000s, and seconds are what remains, divided by 1000 and truncated. For
                        // 125500 that gives 2 min and (125500 - 120000) / 1000 = 5 sec.
                        spriteBatch.DrawString(menufont, "Time Played " + (int)(totaltimeplayed) / 60000 + "min " + (int)((totaltimeplayed - ((int)totaltimeplayed / 60000) * 60000) / 1000) + "sec", new Vector2(800, 325), Color.White);

                        spriteBatch.DrawString(menufont, "Total spells cast  " + totalshots, new Vector2(550, 400), Color.White);

                        spriteBatch.DrawString(menufont, "Water spells  " + watershots, new Vector2(550, 425), Color.White);

                        spriteBatch.DrawString(menufont, "Air spells  " + airshots, new Vector2(550, 450), Color.White);

                        spriteBatch.DrawString(menufont, "Fire spells  " + fireshots, new Vector2(550, 475), Color.White);

                        spriteBatch.DrawString(menufont, "Monster Combos  " + monstercombos, new Vector2(550, 525), Color.White);


                        // MonsterCounter is read at indices 0 to 9 in the order of these labels,
                        // so each monster type's count must be stored at the index its label uses
                        // here; the statistics form two columns at x 550 and x 800.
                        spriteBatch.DrawString(menufont, "Skeletons Killed  " + MonsterCounter[0], new Vector2(800, 400), Color.White);

                        spriteBatch.DrawString(menufont, "Red Zombies Killed  " + MonsterCounter[1], new Vector2(800, 425), Color.White);

                        spriteBatch.DrawString(menufont, "Green Zombies Killed  " + MonsterCounter[2], new Vector2(800, 450), Color.White);

                        spriteBatch.DrawString(menufont, "Lava Trolls Killed  " + MonsterCounter[3], new Vector2(800, 475), Color.White);

                        spriteBatch.DrawString(menufont, "Mummies Killed  " + MonsterCounter[4], new Vector2(800, 500), Color.White);

                        spriteBatch.DrawString(menufont, "Orcs Killed  " + MonsterCounter[5], new Vector2(800, 525), Color.White);

                        spriteBatch.DrawString(menufont, "Ogres Killed  " + MonsterCounter[6], new Vector2(800, 550), Color.White);

                        spriteBatch.DrawString(menufont, "Trolls Killed  " + MonsterCounter[7], new Vector2(800, 575), Color.White);

                        spriteBatch.DrawString(menufont, "Demons Killed  " + MonsterCounter[8], new Vector2(800, 600), Color.White);

                        spriteBatch.DrawString(menufont, "Dragons Killed  " + MonsterCounter[9], new Vector2(800, 625), Color.White);

                        spriteBatch.End();


                        
                        // The star trail is drawn after the statistics batch closes, so its
                        // particles appear over the text.
                        myRenderer.RenderEffect(myEffectStarTrail);
                    }
                    else
                    {

                        // Before the interval passes, the playfield is redrawn much as in the
                        // playing states, but without the smart bomb counter, combo banner, cloud
                        // effect or upgrade hint, so the last moment of play stays visible behind
                        // the game over sprite.
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                spriteBatch.Draw(floor[previousbackground], new Vector2(floor[0].Width / 4 * j,
                                                    floor[0].Height / 4 * i), new Rectangle
                                                    (0, 0, floor[0].Width, floor[0].Height),
                                                    Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0f);
                            }

                        }

                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                spriteBatch.Draw(floor[currentbackground], new Vector2(floor[0].Width / 4 * j,
                                                    floor[0].Height / 4 * i), new Rectangle
                                                    (0, 0, floor[0].Width, floor[0].Height),
                                                    Color.White * alphachanger, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 1f);
                            }

                        }

                        for (int i = 0; i < 4; i++)
                        {
                            spriteBatch.Draw(runestone, runepositions[i], new Rectangle
                                            (0, 0, runestone.Width, runestone.Height),
                                            Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                        }

                        // In this branch the wizard is drawn before the HUD text, so the score and
                        // lives cover it where they overlap.
                        wizard.Draw(spriteBatch);

                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 50), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 52), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 50), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 48), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(102, 52), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 48), Color.Blue);
                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(98, 52), Color.Blue);

                        spriteBatch.DrawString(font, playername + "  " + score, new Vector2(100, 50), Color.White);


                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 50), Color.Blue);


                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 52), Color.Blue);

                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 50), Color.Blue);
                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 48), Color.Blue);

                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 + 2, 52), Color.Blue);
                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200 - 2, 48), Color.Blue);
                        spriteBatch.DrawString(font, "Lives: " + lives, new Vector2(ScreenWidth - 200, 50), Color.White);



                        foreach (Sprite s in mummy)
                        {

                            spriteBatch.Draw(s.Texture, s.Position,
                                new Rectangle(s.Width * s.CurFrame.X,
                                                    s.Height * s.CurFrame.Y,
                                                    s.Width, s.Height),
                                  Color.White, 0, Vector2.Zero, s.Scale, SpriteEffects.None, 0);



                        }




                        // Balls and point sprites are drawn as in the playing states, including
                        // the 12 right and 5 up offset for points.
                        foreach (Sprite s in ball)
                        {
                            if (s.Alive)
                            {
                                spriteBatch.Draw(s.Texture, s.Position,
                                    new Rectangle(s.Width * s.CurFrame.X,
                                                        s.Height * s.CurFrame.Y,
                                                        s.Width, s.Height),
                                      Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                            }   // end if (s.Alive)


                        }

                        foreach (Sprite s in points)
                        {
                            if (s.Alive)
                            {
                                spriteBatch.Draw(s.Texture, s.Position + new Vector2(12, -5),
                                    new Rectangle(s.Width * s.CurFrame.X,
                                                        s.Height * s.CurFrame.Y,
                                                        s.Width, s.Height),
                                      Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                            }   // end if (s.Alive)


                        }





                        // Bullets keep drawing and triggering their emitters in this phase, using
                        // the same element switch as above.
                        foreach (Sprite s in bullets)
                        {
                            if (s.Alive)
                            {


                                spriteBatch.Draw(s.Texture, s.Position,
                                                  null,
                                                  elementcolor, s.Rotation, s.Center, 1f, SpriteEffects.None, 0);





                            }

                            switch (s.BulletType)
                            {

                                case 0:

                                    ParticleWaterBullet[s.index].Trigger(s.Position);
                                    break;

                                case 1:

                                    ParticleAirBullet[s.index].Trigger(s.Position);
                                    break;

                                case 2:

                                    ParticleFireBullet[s.index].Trigger(s.Position);
                                    break;
                            }


                        }


                        // Dragon breath still feeds fire emitter slot 8 here, as in the playing
                        // states.
                        foreach (Sprite s in dragonbreaths)
                        {
                            if (s.Alive)
                            {

                                ParticleFireBullet[8].Trigger(s.Position);

                            }
                        }



                        // Drawn last in the batch so it covers the playfield; its top-left corner
                        // sits half the texture size back from the screen center, so a
                        // 400-pixel-wide sprite on a 1280-pixel screen starts at x 440.
                        spriteBatch.Draw(gameoversprite, new Vector2(ScreenWidth / 2 - gameoversprite.Width / 2, ScreenHeight / 2 - gameoversprite.Height / 2), new Rectangle
                                        (0, 0, gameoversprite.Width, gameoversprite.Height),
                                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);



                        spriteBatch.End();

                        // The particle effects render after the batch in the same order as during
                        // play, so they are drawn over the game over sprite; no star trail or
                        // cloud effect is drawn in this phase.
                        myRenderer.RenderEffect(myEffectFire);
                        myRenderer.RenderEffect(myEffectWater);
                        myRenderer.RenderEffect(myEffectAir);
                        myRenderer.RenderEffect(myEffectSmoke);
                        myRenderer.RenderEffect(myEffectSmoke1);
                        myRenderer.RenderEffect(myEffectBreath);

                        for (int i = 0; i < 10; i++)
                        {
                            BulletRenderer[i].RenderEffect(ParticleWaterBullet[i]);
                            BulletRenderer[i].RenderEffect(ParticleAirBullet[i]);
                            BulletRenderer[i].RenderEffect(ParticleFireBullet[i]);
                        }
                    }

                    break;

                // Menu and Buy share this screen.
                case CurrentGameState.Menu:


                case CurrentGameState.Buy:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                     (0, 0, title.Width, title.Height),
                                     Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                    // Each row is prefixed by its CurrentMenuSelection string, so the array must
                    // hold six entries, and whatever string is stored for a row is drawn in front
                    // of it; rows are 25 pixels apart.
                    spriteBatch.DrawString(menufont, CurrentMenuSelection[0] + "PLAY GAME ", new Vector2(600, 300), Color.White);

                    spriteBatch.DrawString(menufont, CurrentMenuSelection[1] + "INSTRUCTIONS", new Vector2(600, 325), Color.White);

                    if (device!=null)  
                    {
                        spriteBatch.DrawString(menufont, CurrentMenuSelection[2] + "HIGHEST SCORES (UNAVAILABLE)", new Vector2(600, 350), Color.Gray);
                    }
                    else
                    {
                        spriteBatch.DrawString(menufont, CurrentMenuSelection[2] + "HIGHEST SCORES", new Vector2(600, 350), Color.White);
                    }

                    spriteBatch.DrawString(menufont, CurrentMenuSelection[3] + "OPTIONS ", new Vector2(600, 375), Color.White);

                    spriteBatch.DrawString(menufont, CurrentMenuSelection[4] + "CREDITS ", new Vector2(600, 400), Color.White);

                    spriteBatch.DrawString(menufont, CurrentMenuSelection[5] + "EXIT GAME", new Vector2(600, 425), Color.White);

                    // Guide.IsTrialMode is checked every frame, so the buy prompt stops drawing
                    // once the licence is no longer a trial.
                    if (Guide.IsTrialMode)
                    {
                        spriteBatch.DrawString(menufont, "BUY FULL GAME", new Vector2(640, 500), Color.White);
                        // The controllerfont glyph beside the buy prompt is drawn at a third of
                        // its size.
                        spriteBatch.DrawString(controllerfont, "&", new Vector2(600, 485), Color.White,
                                                              0f, new Vector2(0, 0), 0.33F, SpriteEffects.None, 0f);
                    }
                    spriteBatch.End();

                    // Each menu-style screen except Options and High Scores ends with the star
                    // trail effect, rendered over the text after the batch closes.
                    myRenderer.RenderEffect(myEffectStarTrail);

                    break;

                // The start screen shows only the hat, the title and the start prompt.
                case CurrentGameState.Start:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                     (0, 0, title.Width, title.Height),
                                     Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                    spriteBatch.DrawString(menufont, "PRESS A TO START " , new Vector2(600, 400), Color.White);


                    spriteBatch.End();

                    myRenderer.RenderEffect(myEffectStarTrail);

                    break;

                // Credits are fixed text lines under the same hat and title layout.
                case CurrentGameState.Credits:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                             (0, 0, title.Width, title.Height),
                                             Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                    spriteBatch.DrawString(menufont, "CREDITS", new Vector2(600, 300), Color.White);

                    spriteBatch.DrawString(menufont, "Programming : JALSANIX ", new Vector2(600, 350), Color.White);

                    spriteBatch.DrawString(menufont, "Graphics : Jan Dekker", new Vector2(600, 400), Color.White);

                    spriteBatch.DrawString(menufont, "In Game Music : www.playonloop.com", new Vector2(600, 450), Color.White);

                    spriteBatch.DrawString(menufont, "Game Effects : Mercury Particle Engine", new Vector2(600, 475), Color.White);

                    spriteBatch.DrawString(menufont, "Sound Effects : Alex Marsh, Sam Porter (SoundBible)", new Vector2(600, 500), Color.White);


                    spriteBatch.End();

                    myRenderer.RenderEffect(myEffectStarTrail);

                    break;

                // The instructions screen has no hat; the title moves to the top left, and the
                // right side lists the monsters with an element's particle sample beside each one.
                case CurrentGameState.Instructions:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                    spriteBatch.Draw(title, new Vector2(100, 75), new Rectangle
                                   (0, 0, title.Width, title.Height),
                                   Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);


                    // Shows six frames of pointtextures[0], which are stacked vertically as 48 by
                    // 64 cells (frame i starts at y = i * 64), laid out side by side at x = 100 +
                    // 48 * i.
                    for (int i = 0; i < 6; i++)
                    {
                        spriteBatch.Draw(pointtextures[0], new Vector2(100 + (i * 48), 500), new Rectangle
                                        (0, i * 64 , 48, 64),
                                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    }

                    spriteBatch.DrawString(menufont, "Instructions", new Vector2(100, 205), Color.White);

                    // Each control hint pairs a controllerfont glyph, scaled between 0.33 and 0.5,
                    // with a menufont label placed a little lower so that the two line up.
                    spriteBatch.DrawString(controllerfont, " ", new Vector2(300, 240), Color.White,

                                                          0f, new Vector2(0, 0), 0.33F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Moves your Wizard", new Vector2(100, 250), Color.White);

                    spriteBatch.DrawString(controllerfont, "\"", new Vector2(355, 240), Color.White,

                                                          0f, new Vector2(0, 0), 0.33F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Fire Magic Bolts", new Vector2(410, 250), Color.White);


                    spriteBatch.DrawString(controllerfont, ",", new Vector2(335, 315), Color.White,

                                                          0f, new Vector2(0, 0), 0.4F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Fire Swirling Lavaball", new Vector2(100, 330), Color.White);


                    spriteBatch.DrawString(controllerfont, "+", new Vector2(390, 315), Color.White,

                                                          0f, new Vector2(0, 0), 0.4F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Change Element", new Vector2(440, 330), Color.White);

                   
                    spriteBatch.DrawString(controllerfont, "(", new Vector2(100, 385), Color.White,

                                                          0f, new Vector2(0, 0), 0.33F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Upgrade your Wizard and Staff", new Vector2(150, 400), Color.White);

                    spriteBatch.DrawString(controllerfont, "%", new Vector2(100, 415), Color.White,

                                                          0f, new Vector2(0, 0), 0.5F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Pause Game", new Vector2(150, 450), Color.White);
                    

                    
                    spriteBatch.DrawString(menufont, "Collect Runestones to upgrade your wizard in the shop", new Vector2(100, 550), Color.White);

                    // This line and the one above are fixed help text; nothing here reads the
                    // values they describe.
                    spriteBatch.DrawString(menufont, "Killing 5 enemies in a row with the right element gains you 8 seconds more runetime", new Vector2(100, 575), Color.White);



                    spriteBatch.DrawString(menufont, "Weakness", new Vector2(800, 75), Color.White);
                    spriteBatch.DrawString(menufont, "Weakness", new Vector2(1000, 75), Color.White);

                    // xpos is the x of the current monster column and xposr the row offset; they
                    // start with the left column and row 0.
                    int xpos = 700;
                    int xposr = 0;

                    // One element code per monster index, using the same codes as the bullet
                    // switch: 0 water, 1 air, 2 fire.
                    int[] Monsterweakness = new int[]{0,1,2,2,1,1,0,2,0,2};


                    // Monsters 0 to 4 fill the column at x 700 and monsters 5 to 9 the column at x
                    // 900, with (i - xposr) restarting the row count at 0. Rows are 90 pixels
                    // apart starting at y 100; monster 7, for instance, is drawn at (900, 280),
                    // with its particles at (1040, 323).
                    for (int i = 0; i < 10; i++)
                    {
                        if (i > 4)
                        {
                            xpos = 900;
                            xposr = 5;
                        }


                        // The last monster uses a 120 by 120 source frame instead of 96 by 96; at
                        // 0.75 scale it covers 90 pixels, a full row step, against 72 for the
                        // others.
                        if (i == 9)
                        {
                            spriteBatch.Draw(mummyTextures[i], new Vector2(900, ((i - xposr) * 90) + 100), new Rectangle
                                            (0, 0, 120, 120),
                                            Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            spriteBatch.Draw(mummyTextures[i], new Vector2(xpos, ((i - xposr) * 90) + 100), new Rectangle
                                            (0, 0, 96, 96),
                                            Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                        }

                        // Each monster row triggers the emitter slot that matches its own index i,
                        // so the ten slots of the bullet emitter arrays are reused here and
                        // rendered by the loop after the batch ends.
                        switch (Monsterweakness[i])
                        {
                            case 0:
                                ParticleWaterBullet[i].Trigger(new Vector2(xpos + 140, (((i - xposr) * 90) + 100)+43));
                                break;
                            case 1:
                                ParticleAirBullet[i].Trigger(new Vector2(xpos + 140, (((i - xposr) * 90) + 100) + 43));
                                break;
                            case 2:
                                ParticleFireBullet[i].Trigger(new Vector2(xpos + 140, (((i - xposr) * 90) + 100) + 43));
                                break;
                        }
                    }



                    // The batch ends before the bullet renderers run, so the sample particles are
                    // drawn over the monster images.
                    spriteBatch.End();

                    for (int i = 0; i < 10; i++)
                    {
                        BulletRenderer[i].RenderEffect(ParticleWaterBullet[i]);
                        BulletRenderer[i].RenderEffect(ParticleAirBullet[i]);
                        BulletRenderer[i].RenderEffect(ParticleFireBullet[i]);
                    }

                    myRenderer.RenderEffect(myEffectStarTrail);

                    break;

                // Options has no star trail and shows three rows: difficulty, sound effect volume
                // and music volume.
                case CurrentGameState.Options:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                     (0, 0, title.Width, title.Height),
                                     Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);




                    spriteBatch.DrawString(menufont, "Options", new Vector2(600, 275), Color.White);

                    spriteBatch.DrawString(menufont, CurrentOptionSelection[0] + "DIFFICULTY ", new Vector2(600, 325), Color.White);

                    // A row whose CurrentOptionSelection entry is exactly ">" counts as selected
                    // and shows its value between "<" and ">"; the other rows show the bare value.
                    if (CurrentOptionSelection[0] == ">")
                    {
                        // intCurrentDifficultySelection must be a valid index into
                        // CurrentDifficultySelection.
                        spriteBatch.DrawString(menufont, "< " + CurrentDifficultySelection[intCurrentDifficultySelection] + " >", new Vector2(900, 325), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(menufont, CurrentDifficultySelection[intCurrentDifficultySelection], new Vector2(900, 325), Color.White);
                    }

                    spriteBatch.DrawString(menufont, CurrentOptionSelection[1] + "SOUND EFFECTS VOLUME", new Vector2(600, 350), Color.White);

                    if (CurrentOptionSelection[1] == ">")
                    {
                        // The volumes are shown as plain integers; concatenating with a string
                        // converts each number to text.
                        spriteBatch.DrawString(menufont, "< " + intCurrentEffectVolume + " >", new Vector2(950, 350), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(menufont, "" + intCurrentEffectVolume, new Vector2(950, 350), Color.White);
                    }
                    spriteBatch.DrawString(menufont, CurrentOptionSelection[2] + "BACKGROUND MUSIC VOLUME", new Vector2(600, 375), Color.White);

                    if (CurrentOptionSelection[2] == ">")
                    {
                        spriteBatch.DrawString(menufont, "< " + intCurrentMusicVolume + " >", new Vector2(950, 375), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(menufont, "" + intCurrentMusicVolume, new Vector2(950, 375), Color.White);
                    }
                    spriteBatch.End();

                    break;

                // The score table is drawn only when userStorageDevice is set; otherwise a fixed
                // notice is shown instead.
                case CurrentGameState.HighScore:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                     (0, 0, title.Width, title.Height),
                                     Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);




                    spriteBatch.DrawString(menufont, "High Scores", new Vector2(600, 275), Color.White);

                    if (userStorageDevice != null)
                    {
                        bool containsCurrentPlayer = mScores.containsEntryForGamertag(0, playername);

                        int fullLeaderboardSize = mScores.getFullListSize(0);

                        spriteBatch.DrawString(menufont, "Rank", new Vector2(600, 325), Color.White);

                        spriteBatch.DrawString(menufont, "Gamer Tag", new Vector2(700, 325), Color.White);

                        spriteBatch.DrawString(menufont, "Score", new Vector2(900, 325), Color.White);

                        // A ten-slot page is filled from list 0 starting at rank index 0, so at
                        // most the top ten entries can show; any slot the call leaves unset stays
                        // null and is skipped below.
                        TopScoreEntry[] pageArray = new TopScoreEntry[10];

                        int pageStartsAtRankIndex = 0;

                        mScores.fillPageFromFullList(0, pageStartsAtRankIndex, pageArray);

                        // teller counts only the entries actually drawn, so rows pack at 20-pixel
                        // steps from y 350 even when a null slot sits between filled ones; the
                        // third entry drawn lands at y 390.
                        int teller = 0;

                        foreach (TopScoreEntry entry in pageArray)
                        {

                            if (entry != null)
                            {

                                spriteBatch.DrawString(menufont, "" + entry.RankAtLastPageFill, new Vector2(600, (350 + teller * 20)), Color.White);

                                spriteBatch.DrawString(menufont, "" + entry.Gamertag, new Vector2(700, (350 + teller * 20)), Color.White);

                                spriteBatch.DrawString(menufont, "" + entry.Score, new Vector2(900, (350 + teller * 20)), Color.White);

                                teller++;
                            }

                        }


                    }
                    else
                    {
                        spriteBatch.DrawString(menufont, "No high Scores Available" , new Vector2(600, 350), Color.White);
                    }
                    spriteBatch.End();


                    break;


                // The end-of-trial screen lists the full-game features and offers an exit, plus
                // either buying or continuing depending on trial mode.
                case CurrentGameState.EndofTrial:

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);




                    spriteBatch.Draw(menuHat, new Vector2(150, ScreenHeight / 2 - menuHat.Height / 2), new Rectangle
                             (0, 0, menuHat.Width, menuHat.Height),
                             Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    spriteBatch.Draw(title, new Vector2(600, 150), new Rectangle
                                     (0, 0, title.Width, title.Height),
                                     Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);



                    spriteBatch.DrawString(menufont, "Trial Time is complete" , new Vector2(600, 300), Color.White);

                    spriteBatch.DrawString(menufont, "Full Game Features " , new Vector2(600, 350), Color.White);

                    spriteBatch.DrawString(menufont, "- More Monsters" , new Vector2(600, 375), Color.White);

                    spriteBatch.DrawString(menufont, "- More Upgrades" , new Vector2(600, 400), Color.White);

                    spriteBatch.DrawString(menufont, "- High Score System" , new Vector2(600, 425), Color.White);

                    spriteBatch.DrawString(menufont, "You can play the trial as many time as you like" , new Vector2(600, 550), Color.White);

                    spriteBatch.DrawString(menufont, "by restarting the game." , new Vector2(600, 575), Color.White);









                    // The exit hint's glyph is drawn at half scale, larger than the hints on the
                    // menu screen.
                    spriteBatch.DrawString(controllerfont, ")", new Vector2(200, 500), Color.White,

                                                          0f, new Vector2(0, 0), 0.5F, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(menufont, "Exit the Game", new Vector2(250, 525), Color.White);

                    // If the licence is no longer a trial while this screen is showing, the buy
                    // option is replaced by a continue option with a different glyph.
                    if (Guide.IsTrialMode)
                    {
                        spriteBatch.DrawString(controllerfont, "&", new Vector2(200, 550), Color.White,
                                                              0f, new Vector2(0, 0), 0.5F, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(menufont, "Buy Full Game", new Vector2(250, 575), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(controllerfont, "'", new Vector2(200, 550), Color.White,
                                                              0f, new Vector2(0, 0), 0.5F, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(menufont, "Continue the game", new Vector2(250, 575), Color.White);

                    }
                    spriteBatch.End();

                    myRenderer.RenderEffect(myEffectStarTrail);

                    break;
            }


            // base.Draw lets the framework draw any registered drawable game components after
            // everything above, so they appear on top of this frame.
            base.Draw(gameTime);
        }
    }

}
