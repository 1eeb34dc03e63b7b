using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Bradario.Framework.GDK.Data
{
    /// <summary>
    /// Convenience class to provide a key/value pair holding class to
    /// persist game settings. You typically will inherit from GameSettings
    /// to provide your own properties for settings, then inherit GameData
    /// and assign your inheritance of GameSettings to the Settings property.
    /// </summary>
    [Serializable]
    public class GameSettings : KeyedCollection<string, IGameSetting>, IGameSettings
    {
        #region Properties

        /// <summary>
        /// Each read returns a new empty collection.
        /// </summary>
        public static IGameSettings Empty => new GameSettings();

        /// <summary>
        /// Hides the base Items property, exposing this collection itself as the list.
        /// </summary>
        public new IList<IGameSetting> Items => this;

        #endregion

        #region Constructors

        // To be able to serialize, a parameterless constructor
        // must be available.
        private GameSettings() { }

        #endregion

        #region Methods

        /// <summary>
        /// Each setting is stored under its Key, so adding a second setting with the same key
        /// throws.
        /// </summary>
        protected override string GetKeyForItem(IGameSetting item)
        {
            return item.Key;
        }

        /// <summary>
        /// Returns the setting stored under name, or an empty setting when there is none.
        /// </summary>
        public IGameSetting Lookup(string name)
        {
            IGameSetting output = Contains(name) ? this[name] : null;

            return output ?? GameSetting.Empty;
        }

        #endregion
    }
}
