using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Framework.Utilities;
using SpaceSomething.Common.Data;
using SpaceSomething.Content;
using SpaceSomething.Views;
using Bradario.Common;
using Bradario.Common.Constants;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Animation;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Data;

namespace SpaceSomething
{
    public class Game1 : Bradario.Framework.GDK.Architecture.Game
    {

        #region Methods

        /// <summary>
        /// Get the serializer that can serialize this game's custom GameData.
        /// </summary>
        /// <returns></returns>
        protected override IGameSaveDataSerializer GetSaveGameDataSerializer()
        {
            // The serializer is typed to this game's save data so custom fields survive a save and
            // load.
            return new GameSaveDataSerializer<SpaceSomethingGameSaveData>();
        }

        /// <summary>
        /// Do initialization to the MainGame
        /// </summary>
        protected override void Initialize()
        {
            // Set game title
            GameTitle = "SpaceSomething!";

            // Set base screen size
            SetScreenSize(500, 500, Defaults.ScreenWidth, Defaults.ScreenHeight);

            // Set the letterboxing color
            Camera.LetterboxingColor = Microsoft.Xna.Framework.Color.LightBlue;

            // Set whether the mouse cursor should be visible
            ShowMouseCursor = false;

            // Set FrameRate
            FrameRate = Defaults.FramesPerSecond;

            // Initialize the game's audio settings
            SoundEffect.MasterVolume = (float)Defaults.SoundVolume / 100;

            // Set the directory to save the game file
            StorageIdentifier = "SpaceSomething";

            // Set defaults for GameData
            GameSaveData.WithEmptyObject((SpaceSomethingGameSaveData)GameSaveData.Empty);

            // Do the initialization of the Game instance
            base.Initialize();
        }

        /// <summary>
        /// Load content for the MainGame
        /// </summary>
        protected override void Load()
        {
            // Load all game textures
            GlobalAssets.MiscTextures.Add("Star", Content.Load<Texture2D>(@"images\Star"));
            // Each asset key here is what views look up later, so renaming a key breaks every
            // lookup by that name.
            GlobalAssets.ShipSprites.Add("DrillShip", Content.Load<AnimatedSprite>(@"sprites\DrillShip"));

            // HUDFont and SmallMenuFont load the same font file under two keys.
            GlobalAssets.Fonts.Add("HUDFont", Content.Load<SpriteFont>(@"fonts\Miramonte-Bold-10"));
            GlobalAssets.Fonts.Add("MenuFont", Content.Load<SpriteFont>(@"fonts\Terminal-Bold-10"));
            GlobalAssets.Fonts.Add("SmallMenuFont", Content.Load<SpriteFont>(@"fonts\Miramonte-Bold-10"));

            // Only sounds are guarded, because loading them can fail with no audio device while
            // textures and fonts still load.
            try
            {
                // Load all game sounds
                GlobalAssets.Sounds.Add("LaserShot", Content.Load<SoundEffect>(@"sounds\LaserShot"));
                GlobalAssets.Sounds.Add("GunShot", Content.Load<SoundEffect>(@"sounds\GunShot"));
                GlobalAssets.Sounds.Add("MenuChange", Content.Load<SoundEffect>(@"sounds\MenuChange"));
                // MenuSelected reuses the MenuChange sound file, so both menu events sound alike.
                GlobalAssets.Sounds.Add("MenuSelected", Content.Load<SoundEffect>(@"sounds\MenuChange"));
                GlobalAssets.Sounds.Add("LetterSound", Content.Load<SoundEffect>(@"sounds\LetterSound"));
            }
            catch (NoAudioHardwareException)
            {
                // Sounds added before the failure stay in the dictionary, so lookups must check
                // IsSoundOn rather than rely on a missing key.
                GlobalObjects.GameSettings.IsSoundOn = false;
            }

            // Load things for alerts
            WithDefaultAlertOptions(new AlertOptions() { DefaultAlertFont = Defaults.AlertFont, DefaultAlertBounds = Defaults.AlertBounds, DefaultAlertTextColor = Defaults.AlertTextColor, DefaultAlertBorderColor = Defaults.AlertBorderColor, DefaultAlertBackgroundColor = Defaults.AlertBackgroundColor });

            // Add the start menu
            ActiveViews.Add(new StartMenuView());
        }

        #endregion Methods


        /// <summary>
        /// Shared layout, timing and alert styling values for the game; the screen size here
        /// matches the size passed to SetScreenSize.
        /// </summary>
        public sealed class Defaults
        {
            /// <summary>
            /// The default screen width
            /// </summary>
            public const int ScreenWidth = 500;
            /// <summary>
            /// The default screen height
            /// </summary>
            public const int ScreenHeight = 500;
            /// <summary>
            /// The default music volume for the game on a scale from 0-50
            /// </summary>
            public const int MusicVolume = 50;
            /// <summary>
            /// The default sound volume for the game on a scale from 0-50
            /// </summary>
            public const int SoundVolume = 50;
            /// <summary>
            /// Number of frames per second for the game to play back
            /// </summary>
            public const int FramesPerSecond = 20;
            /// <summary>
            /// The default text color for an alert
            /// </summary>
            public readonly static Color AlertTextColor = new Color(75, 0, 150);
            /// <summary>
            /// The default font for an alert
            /// </summary>
            public static SpriteFont AlertFont => GlobalAssets.Fonts["SmallMenuFont"];
            /// <summary>
            /// The default border color for an alert
            /// </summary>
            public readonly static Color AlertBorderColor = new Color(75, 0, 150);
            /// <summary>
            /// The default alert background color
            /// </summary>
            public readonly static Color AlertBackgroundColor = Color.LightGray;
            /// <summary>
            /// The default alert bounds
            /// </summary>
            public readonly static Rectangle AlertBounds = new Rectangle(163, 200, 175, 70);

        }
    }
}
