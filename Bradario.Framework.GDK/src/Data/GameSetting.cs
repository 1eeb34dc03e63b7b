using System;

namespace Bradario.Framework.GDK.Data
{
    /// <summary>
    /// A convenience class to use as a model for a single setting
    /// inside of a class that is inherited from GameSettings.
    /// </summary>
    [Serializable]
    public class GameSetting : IGameSetting
    {
        #region Properties

        public static IGameSetting Empty => new GameSetting();

        /// <summary>
        /// A setting with no key counts as empty, which is what Empty returns.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(Key);

        public string Key { get; private set; }

        /// <summary>
        /// Allows using a user defined type to store a setting.
        /// Use with caution as you can cause deserialization issues.
        /// </summary>
        public object Value { get; set; }

        #endregion

        #region Constructor

        private GameSetting() : this(string.Empty, string.Empty) { }

        public GameSetting(string key, string value)
        {
            Key = key;
            Value = value;
        }

        #endregion
    }
}
