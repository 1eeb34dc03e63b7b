/*
 * Holds process-wide shared state: one Random, a ResourceProvider over this assembly that logs to
 * an empty log writer, and name-keyed dictionaries for textures, sounds, music and fonts. The
 * static constructor creates them all, empty, before any member is first used. Game.Load then
 * fills the texture and font dictionaries, and views read fonts and the Random from here. Keys are
 * case-sensitive, and Add rejects duplicates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Bradario.Common.Logging;
using Bradario.Common.Resources;

namespace Bradario.Fentedex.Game
{
    internal static class GlobalObjects
    {
        public static ResourceProvider Resources;
        public static Dictionary<string, Texture2D> TileTextures;
        public static Dictionary<string, Texture2D> GameTextures;
        public static Dictionary<string, Texture2D> UtilityTextures;
        public static Dictionary<string, Texture2D> CharacterTextures;
        public static Dictionary<string, SoundEffect> Sounds;
        public static Dictionary<string, Song> Music;
        public static Dictionary<string, SpriteFont> Fonts;
        public static Random Rand;

        static GlobalObjects()
        {
            Rand = new Random();
            Resources = new ResourceProvider(Assembly.GetAssembly(typeof(GlobalObjects)), LogManager.EmptyLogWriter);
            TileTextures = new Dictionary<string, Texture2D>();
            GameTextures = new Dictionary<string, Texture2D>();
            UtilityTextures = new Dictionary<string, Texture2D>();
            CharacterTextures = new Dictionary<string, Texture2D>();
            Sounds = new Dictionary<string, SoundEffect>();
            Music = new Dictionary<string, Song>();
            Fonts = new Dictionary<string, SpriteFont>();
        }
    }
}
