/*
 * Draws the upgrade shop panel centred on screen: a background box, a quarter-scale title, the
 * player's rune points and level, then a four-row table of upgrades showing each one's level and
 * cost, where cost is always level times 1000. CurrentShopSelection supplies a text prefix for
 * each row, and a row whose prefix is exactly ">" and whose cost is affordable also gets a
 * controller-font glyph beside it. The footer depends on mCurrentGameState: Shop shows an exit
 * prompt, and ExitShop shows a countdown derived from exitshoptimer. The method issues only
 * spriteBatch draw calls and changes no game state, so it must run between the sprite batch's
 * Begin and End.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;

namespace ElementalWizard
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region DrawShop
        public void DrawShop()
        {

            // Centres the box by taking half the box size from half the screen size; for example,
            // a 500-pixel-wide box on an 800-pixel-wide screen gives X = 400 - 250 = 150.
            Vector2 Position = new Vector2(ScreenWidth / 2 - textbox.Width / 2, ScreenHeight / 2 - textbox.Height / 2);

            spriteBatch.Draw(textbox,
                              Position, 
                              new Rectangle(0, 0, textbox.Width, textbox.Height),
                              Color.White,
                              0,
                              Vector2.Zero,
                              1,
                              SpriteEffects.None,
                              0);
            //updates the title positon for resolution
            spriteBatch.Draw(title, new Vector2(Position.X + ((textbox.Width - (title.Width*0.25f))/ 2), Position.Y + 10),
                      new Rectangle(0, 0, title.Width, title.Height),
                      Color.White,
                      0,
                      Vector2.Zero,
                      0.25f,
                      SpriteEffects.None,
                      0);

            // These lines sit below the title's scaled height (a quarter of the texture), so they
            // move if the title texture or its 0.25 scale changes.
            spriteBatch.DrawString( menufont, "Rune Points Available : " + runepoints, new Vector2(Position.X + 50, Position.Y + 20 + (title.Height * 0.25f)), Color.White);
            spriteBatch.DrawString( menufont, "Current Level : " + level, new Vector2(Position.X + 50, Position.Y + 40 + (title.Height * 0.25f)), Color.White);

            // The message appears only when rune points fall below all four costs. For example,
            // with levels 2, 3, 1 and 4 and 900 points, every cost (2000, 3000, 1000, 4000)
            // exceeds 900.
            if (runepoints < (bulletlevel * 1000) && runepoints < (intROF * 1000) && runepoints < (intCurrentWizardSpeedFactor * 1000) && runepoints < (staffpower * 1000))
            {
                spriteBatch.DrawString(menufont, "No Upgrades available", new Vector2(Position.X + 50, Position.Y + (title.Height * 0.25f) + 80), Color.White);
                spriteBatch.DrawString(menufont, "Gather more Rune Stone Points", new Vector2(Position.X + 50, Position.Y + (title.Height * 0.25f) + 100), Color.White);
            }

            // Headers and rows use fixed Y values from 325 to 425, while X follows the box, so the
            // table does not shift vertically with resolution as the lines above do.
            spriteBatch.DrawString(menufont, "POWER", new Vector2(Position.X + 50, 325), Color.White);
            spriteBatch.DrawString(menufont, "LEVEL", new Vector2(Position.X + 250, 325), Color.White);
            spriteBatch.DrawString(menufont, "COST", new Vector2(Position.X + 350, 325), Color.White);

            // The prefix from CurrentShopSelection is drawn before the label, so the marker shows
            // in the text itself.
            spriteBatch.DrawString(menufont, CurrentShopSelection[0] + "Spells On Screen", new Vector2(Position.X + 50, 350), Color.White);
            // For whole numbers, runepoints + 1 > cost means the same as runepoints >= cost. For
            // example, 1000 points at level 1 gives 1001 > 1000, so the row is affordable. Both
            // branches draw the same level and cost; the only difference is the added glyph.
            if (CurrentShopSelection[0] == ">" && runepoints + 1 > (bulletlevel * 1000))
            {
                spriteBatch.DrawString(menufont, bulletlevel.ToString(), new Vector2(Position.X + 250, 350), Color.White);
                spriteBatch.DrawString(menufont, ((bulletlevel) * 1000).ToString(), new Vector2(Position.X + 350, 350), Color.White);
                // The glyph is drawn at 0.3 scale, 15 pixels above the row's text Y, to the right
                // of the cost column.
                spriteBatch.DrawString(controllerfont, "'", new Vector2(Position.X + 450, 335), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(menufont, bulletlevel.ToString(), new Vector2(Position.X + 250, 350), Color.White);
                spriteBatch.DrawString(menufont, (bulletlevel * 1000).ToString(), new Vector2(Position.X + 350, 350), Color.White);
            }

            spriteBatch.DrawString(menufont, CurrentShopSelection[1] + "Rate of fire", new Vector2(Position.X + 50, 375), Color.White);
            // Only rate of fire also needs intROF below 10, so at level 10 or more its glyph never
            // appears, however many points the player has.
            if (CurrentShopSelection[1] == ">" && runepoints + 1 > (intROF * 1000) && intROF < 10 )
            {
                spriteBatch.DrawString(menufont, intROF.ToString(), new Vector2(Position.X + 250, 375), Color.White);
                spriteBatch.DrawString(menufont, ((intROF) * 1000).ToString(), new Vector2(Position.X + 350, 375), Color.White);
                spriteBatch.DrawString(controllerfont, "'", new Vector2(Position.X + 450, 360), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(menufont, intROF.ToString(), new Vector2(Position.X + 250, 375), Color.White);
                spriteBatch.DrawString(menufont, (intROF * 1000).ToString(), new Vector2(Position.X + 350, 375), Color.White);
            }

            spriteBatch.DrawString(menufont, CurrentShopSelection[2] + "Wizard Speed", new Vector2(Position.X + 50, 400), Color.White);
            // Follows the same pattern as the first row, using intCurrentWizardSpeedFactor as both
            // the level and the cost base.
            if (CurrentShopSelection[2] == ">" && runepoints + 1 > (intCurrentWizardSpeedFactor * 1000))
            {
                spriteBatch.DrawString(menufont, intCurrentWizardSpeedFactor.ToString(), new Vector2(Position.X + 250, 400), Color.White);
                spriteBatch.DrawString(menufont, (intCurrentWizardSpeedFactor *1000).ToString(), new Vector2(Position.X + 350, 400), Color.White);
                spriteBatch.DrawString(controllerfont, "'", new Vector2(Position.X + 450, 385), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(menufont, intCurrentWizardSpeedFactor.ToString(), new Vector2(Position.X + 250, 400), Color.White);
                spriteBatch.DrawString(menufont, (intCurrentWizardSpeedFactor * 1000).ToString(), new Vector2(Position.X + 350, 400), Color.White);
            }
            
            spriteBatch.DrawString(menufont, CurrentShopSelection[3] + "Staff Power", new Vector2(Position.X + 50, 425), Color.White);
            // Follows the same pattern again, using staffpower.
            if (CurrentShopSelection[3] == ">" && runepoints + 1 > (staffpower * 1000))
            {
                spriteBatch.DrawString(menufont, staffpower.ToString(), new Vector2(Position.X + 250, 425), Color.White);
                spriteBatch.DrawString(menufont, (staffpower  * 1000).ToString(), new Vector2(Position.X + 350, 425), Color.White);
                spriteBatch.DrawString(controllerfont, "'", new Vector2(Position.X + 450, 410), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(menufont, staffpower.ToString(), new Vector2(Position.X + 250, 425), Color.White);
                spriteBatch.DrawString(menufont, (staffpower  * 1000).ToString(), new Vector2(Position.X + 350, 425), Color.White);
            }
            
            // The exit prompt draws only in Shop state; in ExitShop it gives way to the countdown
            // below, in the same row.
            if (mCurrentGameState == CurrentGameState.Shop)
            {
                // The ")" glyph sits 70 pixels above the box bottom and 15 pixels above the "Exit
                // Shop" text that follows it.
                spriteBatch.DrawString(controllerfont, ")", new Vector2(Position.X + 200, Position.Y + textbox.Height - 70), Color.White, 0f, Vector2.Zero, 0.33f, SpriteEffects.None, 0);
                spriteBatch.DrawString(menufont, "Exit Shop", new Vector2(Position.X + 230, Position.Y + textbox.Height - 55), Color.White);
            }

            if (mCurrentGameState == CurrentGameState.ExitShop)
            {
                int intShopExitCounter =0;
               
                
                // The shown number falls as exitshoptimer rises: above 2000 it shows 1, above 1000
                // it shows 2, and otherwise 3. For example, 1500 displays "2".
                if (exitshoptimer > 2000)
                {
                    intShopExitCounter = 1;
                }
                else if (exitshoptimer > 1000)
                {
                    intShopExitCounter = 2;
                  
                }
                else
                {
                    intShopExitCounter = 3;
                    
                }
                // The countdown text starts at X + 170, further left than the prompt's 230,
                // because it is the longer string.
                spriteBatch.DrawString(menufont, "Exiting Shop in " + intShopExitCounter + "..", new Vector2(Position.X +170, Position.Y + textbox.Height - 55), Color.White);


            }

        }
        #endregion
    }
}
