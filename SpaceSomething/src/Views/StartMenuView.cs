using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Bradario.Framework.GDK.Animation;
using Bradario.Framework.GDK.Architecture;
using Bradario.Common.Controls;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Extensions;
using Bradario.Common.Constants;
using Bradario.Framework.GDK.Constants;
using SpaceSomething.Common.Entities;
using SpaceSomething.Common.Constants;
using SpaceSomething.Content;

namespace SpaceSomething.Views
{
    /// <summary>
    /// Start menu view for the game
    /// </summary>
    public class StartMenuView : WindowedSelectionView
    {
        /// <summary>
        /// Constructs a new StartMenuView
        /// </summary>
        public StartMenuView() : this(GlobalAssets.Fonts["MenuFont"], new Rectangle(150, 150, 250, 0),
                                      Color.DarkGray, new Color(75, 0, 150))
        {
        }

        /// <summary>
        /// Adds a tap toast to the view.
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="direction"></param>
        private void AddToast(Texture2D texture, Direction direction)
        {
            // Updates even when not in front, so the toast keeps moving while other views cover
            // it.
            ToastView toast = new ToastView(texture, direction);
            toast.UpdateWhenNotFront = true;
            Game.ActiveViews.Add(toast);
        }

        /// <summary>
        /// Constructs a new SelectionMenuView
        /// </summary>
        /// <returns></returns>
        private StartMenuView(SpriteFont font, Rectangle bounds,
                              Color textColor, Color selectedTextColor)
            : base(font, bounds, Color.Transparent, Color.Transparent, textColor, selectedTextColor)
        {
            #region menu

            // Set menu
            MenuOptions options = MenuOptions.Empty;
            // Choosing this option rebuilds the ship list in place without leaving the menu.
            options.Add(new MenuOption("RESET SHIPS", true, new EventHandler((object sender, EventArgs e) =>
            {
                ResetShips();
            })));
            options.Add(new MenuOption("EXIT", true, new EventHandler((object sender, EventArgs e) =>
            {
                Deactivate();
            })));

            // Options are set before Menu is built; index 0 must exist for the selection below.
            Menu = new Menu("  WELCOME TO SPACESOMETHING\n", options);
            // The first option starts selected so a key press has a target right away.
            Menu.Options[0].IsSelected = true;

            MenuChangeSound = GlobalAssets.Sounds["MenuChange"];
            MenuSelectedSound = GlobalAssets.Sounds["MenuSelected"];

            #endregion

            #region Textures

            Stars = new List<Star>();
            StarWait = 0;
            // With StarWait at 0, Next(0, 0) returns 0, so a star pair appears on the first
            // update.
            NextStar = Random.Shared.Next(0, StarWait);
            Rand = new Random();

            #endregion Textures

            // The back key does not close the start menu; only EXIT does.
            CloseOnBack = false;
        }

        /// <summary>
        /// Gets or sets the random number generator for the instance
        /// </summary>
        private Random Rand { get; set; }
        /// <summary>
        /// Gets or sets the countdown to the next star appearing
        /// </summary>
        private int NextStar { get; set; }
        /// <summary>
        /// Gets or sets the ships to display
        /// </summary>
        public List<Ship> Ships { get; set; }
        /// <summary>
        /// Gets or sets how long to wait between stars
        /// </summary>
        private int StarWait { get; set; }
        /// <summary>
        /// Gets or sets the delay before drawing the ship(s) and stars
        /// </summary>
        private int ShipDelay = 5;

        /// <summary>
        /// Gets or sets the active list of stars
        /// </summary>
        public IList<Star> Stars { get; set; }

        /// <summary>
        /// Replaces the list rather than clearing it, so the ships start again from their initial
        /// state.
        /// </summary>
        private void ResetShips()
        {
            Ships = GetShips();
        }

        /// <summary>
        /// Gets a list of ships to display
        /// </summary>
        /// <returns></returns>
        private List<Ship> GetShips()
        {
            // Built fresh on every call, so each reset gets new ship objects.
            return [
                new Ship(GlobalAssets.ShipSprites["DrillShip"])
                {
                    Type = ShipTypes.Drill,
                    ShipName = "DrillShip",
                    AvailableCannonPositions = CannonSlots.Top,
                    IsPlayer = false
                },
            ];
        }

        /// <summary>
        /// Activate the main menu view
        /// </summary>
        public override void Activate()
        {
            // Start the music
            if (GlobalObjects.GameSettings.IsMusicOn && MediaPlayer.State == MediaState.Stopped)
            {
                // The Intro1 key must be in MusicTracks, or the lookup throws when music is on.
                MediaPlayer.Play(GlobalAssets.MusicTracks["Intro1"]);
                MediaPlayer.IsRepeating = true;
            }

            // reset the ships
            ResetShips();

            // Ships are set before the base activation so Update and Draw never see a null list.
            base.Activate();
        }

        /// <summary>
        /// Update thing
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="pressedKeys"></param>
        /// <param name="releasedKeys"></param>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // Each ship picks and performs its own action inside the game bounds, then updates its
            // state.
            foreach (Ship ship in Ships)
            {
                ShipAction action = ship.GetNextAction();
                ship.TakeAction(action, Game.Bounds);
                ship.Update();
            }

            // Two stars are added each time the countdown reaches zero; with StarWait at 0 that is
            // every update.
            if (--NextStar <= 0)
            {
                Stars.Add(new Star(GlobalAssets.MiscTextures["Star"], Game.ScreenWidth));
                Stars.Add(new Star(GlobalAssets.MiscTextures["Star"], Game.ScreenWidth));

                NextStar = Random.Shared.Next(0, StarWait);
            }
            // Walks backward so RemoveAt does not skip the star that shifts into the freed index.
            for (int i = Stars.Count - 1; i >= 0; i--)
            {
                Stars[i].Tick();

                // Stars are removed once their top edge reaches the bottom of the screen.
                if (Stars[i].Position.Y >= Game.ScreenHeight)
                {
                    Stars.RemoveAt(i);
                }
            }

            base.Update(gameTime, pressedKeys, releasedKeys);
        }

        /// <summary>
        /// Draw things
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Clears to black first so stars and ships are drawn over a fresh frame.
            Game.ClearScreen(spriteBatch, Color.Black);

            for (int i = Stars.Count - 1; i >= 0; i--)
            {
                var star = Stars[i];
                // Each star is scaled to a square of its own size and tinted with its own color.
                spriteBatch.Draw(GlobalAssets.MiscTextures["Star"], new Rectangle(star.Position.X, star.Position.Y, star.Size, star.Size), null, star.Color, 0, new Vector2(0, 0), SpriteEffects.None, 1);
            }

            for (int i = Ships.Count - 1; i >= 0; i--)
            {
                Ships[i].Draw(spriteBatch);
            }

            // The base draws the menu last, so it sits above the stars and ships.
            base.Draw(spriteBatch);
        }

        /// <summary>
        /// Stops the music and clears the view's ships and stars
        /// </summary>
        public override void Deactivate()
        {
            // Music is only stopped while playing, leaving a paused track alone.
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Stop();
            }

            // Clears the lists in place; Activate builds a new ship list, while Stars is reused.
            Ships.Clear();
            Stars.Clear();
            StarWait = 0;
            // Resetting both counters makes stars start again at once on the next activation.
            NextStar = 0;
            IsActive = false;
        }

        private sealed class DefaultStyles
        {
            /// <summary>
            /// The default text color for an alert
            /// </summary>
            public static Color AlertTextColor = new Color(75, 0, 150);
            /// <summary>
            /// The default font for an alert
            /// </summary>
            public static SpriteFont AlertFont = GlobalAssets.Fonts["SmallMenuFont"];
            /// <summary>
            /// The default border color for an alert
            /// </summary>
            public static Color AlertBorderColor = new Color(75, 0, 150);
            /// <summary>
            /// The default alert background color
            /// </summary>
            public static Color AlertBackgroundColor = Color.LightGray;
            /// <summary>
            /// The default alert bounds
            /// </summary>
            public static Rectangle AlertBounds = new Rectangle(163, 200, 175, 70);
        }
    }
}
