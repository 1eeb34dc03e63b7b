using System.Collections.Generic;
using SpaceSomething.Common.Entities;
using SpaceSomething.Common.Data;

namespace SpaceSomething
{
    /// <summary>
    /// Holds global environment variables 
    /// </summary>
    static class GlobalObjects
    {
        /// <summary>
        /// Backing store for Flags; a setter may replace the whole dictionary, so callers should
        /// not cache it across a reset.
        /// </summary>
        private static Dictionary<string, string> flags;

        static GlobalObjects()
        {
            // Runs once on first use, so every property is non-null before any caller reads it.
            ResetForNewGame();
        }

        /// <summary>
        /// A dictionary of flags used for defining state
        /// </summary>
        public static Dictionary<string, string> Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        /// <summary>
        ///  A random number generator
        /// </summary>
        public static System.Random Rand { get; set; }

        /// <summary>
        /// A list of ships that has been purchased
        /// </summary>
        public static List<Ship> Hanger { get; set; }

        /// <summary>
        /// The game's settings
        /// </summary>
        public static SpaceSomethingSettings GameSettings { get; set; }

        /// <summary>
        /// Resets all fields in the class
        /// </summary>
        public static void ResetForNewGame()
        {
            // New instances rather than Clear, so any reference held to the old collections keeps
            // its old contents.
            Flags = new Dictionary<string, string>();
            Rand = new System.Random();
            Hanger = new List<Ship>();
            GameSettings = new SpaceSomethingSettings();
        }
    }
}
