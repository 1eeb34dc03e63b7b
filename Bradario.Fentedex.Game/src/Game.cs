/*
 * Configures and starts the Fentedex game on top of the framework's Game base class. The
 * constructor fixes a 640 by 640 screen at 30 frames per second, and Initialize applies that size
 * with a black letterbox. Load fills the shared dictionaries in GlobalObjects with textures and
 * fonts, then sets default keyboard and alert options from those fonts. After that it binds the
 * controls and shows the start menu. Save data goes through the Empty serializer for GameSaveData.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Data;
using Bradario.Framework.GDK.Extensions;
using Bradario.Fentedex.Content;
using Bradario.Fentedex.Game.Views;

namespace Bradario.Fentedex.Game
{
    public class Game : Framework.GDK.Architecture.Game
    {
        public Game()
        {
            GameTitle = "Project FENTEDEX";
            ScreenHeight = 640;
            ScreenWidth = 640;
            FrameRate = 30;
            StorageIdentifier = "Fentedex";
        }

        /// <summary>
        /// Builds one scheme that maps keyboard keys and gamepad buttons onto the same logical
        /// KeyType, so views react to KeyType alone; for example Enter and ButtonA both give
        /// Confirm, and Up and DPadUp both give Up. The scheme is also stored on View, so views
        /// share it.
        /// </summary>
        private void SetControls()
        {
            DefaultControlScheme = new ControlScheme();

            DefaultControlScheme.Add(Key.Tilde, KeyType.Menu); //VK_OEM_3 (0xC0) - http://msdn.microsoft.com/en-us/library/dd375731(VS.85).aspx
            DefaultControlScheme.Add(Key.Escape, KeyType.Cancel); //VK_ESCAPE http://msdn.microsoft.com/en-us/library/dd375731(VS.85).aspx
            DefaultControlScheme.Add(Key.Backspace, KeyType.Backspace); //VK_BACK http://msdn.microsoft.com/en-us/library/dd375731(VS.85).aspx
            DefaultControlScheme.Add(Key.Enter, KeyType.Confirm);

            DefaultControlScheme.Add(Key.ButtonA, KeyType.Confirm);
            DefaultControlScheme.Add(Key.ButtonSelect, KeyType.Menu);
            DefaultControlScheme.Add(Key.ButtonB, KeyType.Cancel);
            DefaultControlScheme.Add(Key.ButtonBack, KeyType.Backspace);

            DefaultControlScheme.Add(Key.ButtonLeftTrigger, KeyType.Shift);
            DefaultControlScheme.Add(Key.ButtonRightTrigger, KeyType.Control);
            DefaultControlScheme.Add(Key.Shift, KeyType.Shift);
            DefaultControlScheme.Add(Key.Control, KeyType.Control);

            DefaultControlScheme.Add(Key.Z, KeyType.Special1);
            DefaultControlScheme.Add(Key.X, KeyType.Special2);
            DefaultControlScheme.Add(Key.ButtonX, KeyType.Special1);
            DefaultControlScheme.Add(Key.ButtonY, KeyType.Special2);

            DefaultControlScheme.Add(Key.Up, KeyType.Up);
            DefaultControlScheme.Add(Key.Down, KeyType.Down);
            DefaultControlScheme.Add(Key.Left, KeyType.Left);
            DefaultControlScheme.Add(Key.Right, KeyType.Right);
            DefaultControlScheme.Add(Key.DPadUp, KeyType.Up);
            DefaultControlScheme.Add(Key.DPadDown, KeyType.Down);
            DefaultControlScheme.Add(Key.DPadLeft, KeyType.Left);
            DefaultControlScheme.Add(Key.DPadRight, KeyType.Right);

            DefaultControlScheme.Add(Key.ButtonLeftShoulder, KeyType.PageLeft);
            DefaultControlScheme.Add(Key.ButtonRightShoulder, KeyType.PageRight);
            DefaultControlScheme.Add(Key.A, KeyType.PageLeft);
            DefaultControlScheme.Add(Key.S, KeyType.PageRight);

            DefaultControlScheme.Add(Key.ButtonLeftStick, KeyType.Previous);
            DefaultControlScheme.Add(Key.ButtonRightStick, KeyType.Next);
            DefaultControlScheme.Add(Key.Q, KeyType.Previous);
            DefaultControlScheme.Add(Key.W, KeyType.Next);

            View.DefaultControlScheme = DefaultControlScheme;
        }

        protected override void Initialize()
        {
            // Passes ScreenWidth and ScreenHeight for both argument pairs; the constructor has
            // already set each of them to 640.
            SetScreenSize(ScreenWidth, ScreenHeight, ScreenWidth, ScreenHeight);
            Camera.LetterboxingColor = Color.Black;

            base.Initialize();
        }

        protected override void Load()
        {
            // Sets the master volume of all XNA sound effects to half.
            SoundEffect.MasterVolume = .5f;

            // Loads the tile textures listed by FloorTextureNames, from the Tiles folder, into
            // GlobalObjects.TileTextures.
            LoadTexturesFromList(typeof(FloorTextureNames).ProperitesToList<string>(), @"Tiles\", GlobalObjects.TileTextures, Content);

            // Dictionary.Add throws on a key that is already present, so each name may be added
            // only once. The fonts must be added before the option blocks below look them up by
            // name.
            GlobalObjects.CharacterTextures.Add("FighterLeft", Content.Load<Texture2D>(@"Characters\fighter-left"));
            GlobalObjects.CharacterTextures.Add("FighterRight", Content.Load<Texture2D>(@"Characters\fighter-right"));
            GlobalObjects.Fonts.Add("MenuFont", Content.Load<SpriteFont>(@"Fonts\Terminal-Bold-10"));
            GlobalObjects.Fonts.Add("SmallMenuFont", Content.Load<SpriteFont>(@"Fonts\Miramonte-Bold-10"));
            GlobalObjects.Fonts.Add("KeyboardFont", Content.Load<SpriteFont>(@"Fonts\Miramonte-Bold-14"));

            GlobalObjects.UtilityTextures.Add("HandCursor", Content.Load<Texture2D>(@"Utilities\HandCursor"));

            // Both character strings hold 40 characters in four rows of ten, and the shifted
            // string matches the normal one position by position; for example, index 0 is 1 and !,
            // and index 39 is / and ?.
            WithDefaultKeyboardViewOptions(new KeyboardViewOptions
            {
                Font = GlobalObjects.Fonts["KeyboardFont"],
                Bounds = Bounds.GetLowerHalf(),
                NormalCharacters = "1234567890qwertyuiopasdfghjkl'zxcvbnm,./",
                ShiftCharacters = "!@#$%^&*()QWERTYUIOPASDFGHJKL\"ZXCVBNM<>?",
                PlaceholderColor = Color.Gray,
                TextColor = Color.White,
                KeyBorderColor = Color.Silver,
                KeyBackgroundColor = Color.White
            });

            // The default alert rectangle starts at (100, 100) and is 300 wide and 200 tall, so it
            // ends at (400, 300), inside the 640 by 640 screen.
            WithDefaultAlertOptions(new AlertOptions
            {
                DefaultAlertBackgroundColor = Color.Black,
                DefaultAlertBorderColor = Color.Blue,
                DefaultAlertFont = GlobalObjects.Fonts["SmallMenuFont"],
                DefaultAlertTextColor = Color.White,
                DefaultAlertBounds = new Rectangle(100, 100, 300, 200)
            });

            // Controls are bound before StartMenuView is constructed, so View.DefaultControlScheme
            // is already set when the first view is created.
            SetControls();
            ActiveViews.Add(new StartMenuView());
        }

        protected override IGameSaveDataSerializer GetSaveGameDataSerializer()
        {
            return GameSaveDataSerializer<GameSaveData>.Empty;
        }
    }
}
