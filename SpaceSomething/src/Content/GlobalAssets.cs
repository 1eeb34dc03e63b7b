using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Bradario.Framework.GDK.Animation;
using Video = Bradario.Framework.GDK.Animation.Video;

namespace SpaceSomething.Content
{
    /// <summary>
    /// A class holding the games assets as well as helper methods for loading
    /// </summary>
    public static class GlobalAssets
    {
        /// <summary>
        /// Every dictionary is created here so loading code can add to it without null checks.
        /// </summary>
        static GlobalAssets()
        {
            GameTextures = new Dictionary<string, Texture2D>();
            ShipTextures = new Dictionary<string, Texture2D>();
            MiscTextures = new Dictionary<string, Texture2D>();
            ItemTextures = new Dictionary<string, Texture2D>();
            LetterTextures = new Dictionary<string, Texture2D>();
            Sounds = new Dictionary<string, SoundEffect>();
            MusicTracks = new Dictionary<string, Song>();
            Fonts = new Dictionary<string, SpriteFont>();
            Videos = new Dictionary<string, Video>();
            MissionViewCharacters = new Dictionary<string, AnimatedImage>();
            GUIImages = new Dictionary<string, AnimatedImage>();
            ShipSprites = new Dictionary<string, AnimatedSprite>();
        }


        /// <summary>
        /// Gets the ship textures dictionary
        /// </summary>
        public static Dictionary<string, Texture2D> ShipTextures
        {
            get;
        }

        /// <summary>
        /// Gets the game textures dictionary
        /// </summary>
        public static Dictionary<string, Texture2D> GameTextures
        {
            get;
        }

        /// <summary>
        /// Gets the misc textures dictionary
        /// </summary>
        public static Dictionary<string, Texture2D> MiscTextures
        {
            get;
        }

        /// <summary>
        /// Gets the item textures dictionary
        /// </summary>
        public static Dictionary<string, Texture2D> ItemTextures
        {
            get;
        }

        /// <summary>
        /// Gets the letter textures dictionary
        /// </summary>
        public static Dictionary<string, Texture2D> LetterTextures
        {
            get;
        }

        /// <summary>
        /// Gets the sounds dictionary
        /// </summary>
        public static Dictionary<string, SoundEffect> Sounds
        {
            get;
        }

        /// <summary>
        /// Gets the music tracks dictionary
        /// </summary>
        public static Dictionary<string, Song> MusicTracks
        {
            get;
        }

        /// <summary>
        /// Gets the fonts dictionary
        /// </summary>
        public static Dictionary<string, SpriteFont> Fonts
        {
            get;
        }

        /// <summary>
        /// Gets the video dictionary
        /// </summary>
        public static Dictionary<string, Video> Videos
        {
            get;
        }

        /// <summary>
        /// Gets the mission view characters dictionary
        /// </summary>
        public static Dictionary<string, AnimatedImage> MissionViewCharacters
        {
            get;
        }

        /// <summary>
        /// Keyed by name like the other asset dictionaries.
        /// </summary>
        public static Dictionary<string, AnimatedImage> GUIImages
        {
            get;
        }

        /// <summary>
        /// Animated ship sprites, separate from the ship textures; StartMenuView reads the
        /// DrillShip key.
        /// </summary>
        public static Dictionary<string, AnimatedSprite> ShipSprites
        {
            get;
        }
    }
}
