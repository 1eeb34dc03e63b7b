/*
 * Sets up the editor window, loads the fonts and tile textures into GlobalObjects, and sets the
 * shared alert and on-screen keyboard defaults. It then opens the start menu as the first active
 * view. The fonts must be registered first, because the alert and keyboard options read them from
 * GlobalObjects and the editor views read them when they are built. Saving uses an empty
 * serializer for the base save data type.
 */
using Microsoft.Xna.Framework;
using Bradario.Common.Adapters;
using Bradario.Fentedex.Content;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Data;
using System.ComponentModel.Design;

namespace Bradario.Fentedex.Editor
{
    public class Game : Bradario.Framework.GDK.Architecture.Game
    {
        public Game()
        {
            GameTitle = "Project FENTEDEX Map Editor";
            ScreenHeight = 600;
            ScreenWidth = 1000;
            StorageIdentifier = "FentedexEditor";
        }

        protected override void Load()
        {
            GlobalObjects.Fonts.Add("MenuFont", Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Terminal-Bold-10"));
            GlobalObjects.Fonts.Add("SmallMenuFont", Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Miramonte-Bold-10"));
            GlobalObjects.Fonts.Add("TinyMenuFont", Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Miramonte-Bold-8"));
            GlobalObjects.Fonts.Add("KeyboardFont", Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Miramonte-Bold-14"));

            // Each property name of FloorTextureNames becomes a texture name loaded from the Tiles
            // folder into GlobalObjects.Tiles; MiniMapView later looks up white, black and red
            // there.
            LoadTexturesFromList(ClassAdapter.ProperitesToList<string>(typeof(FloorTextureNames)), "Tiles\\", GlobalObjects.Tiles, Content);

            WithDefaultAlertOptions(new AlertOptions()
            {
                DefaultAlertBackgroundColor = Microsoft.Xna.Framework.Color.Black,
                DefaultAlertBorderColor = Microsoft.Xna.Framework.Color.Blue,
                DefaultAlertFont = GlobalObjects.Fonts["MenuFont"],
                DefaultAlertTextColor = Microsoft.Xna.Framework.Color.White,
                DefaultAlertBounds = new Microsoft.Xna.Framework.Rectangle(100, 100, 300, 200)
            });

            // The keyboard spans the full width along the bottom and takes 60 percent of the
            // screen height: (600 / 2) * 1.2 = 360 tall, starting at y = 240.
            var keyboardHeight = (int)((ScreenHeight / 2) * 1.2);
            var keyboardBounds = new Microsoft.Xna.Framework.Rectangle(0, ScreenHeight - keyboardHeight, ScreenWidth, keyboardHeight);
            WithDefaultKeyboardViewOptions(new KeyboardViewOptions()
            {
                NormalCharacters = "1234567890qwertyuiopasdfghjkl'zxcvbnm,./",
                ShiftCharacters = "!@#$%^&*()QWERTYUIOPASDFGHJKL\"ZXCVBNM<>?",
                PlaceholderColor = Microsoft.Xna.Framework.Color.Gray,
                TextColor = Microsoft.Xna.Framework.Color.White,
                KeyBorderColor = Microsoft.Xna.Framework.Color.Silver,
                KeyBackgroundColor = Microsoft.Xna.Framework.Color.White,
                Bounds = keyboardBounds,
                Font = GlobalObjects.Fonts["KeyboardFont"]
            });

            ActiveViews.Add(new StartMenuView());
        }

        protected override IGameSaveDataSerializer GetSaveGameDataSerializer()
        {
            return GameSaveDataSerializer<Bradario.Framework.GDK.Data.GameSaveData>.Empty;
        }
    }
}
