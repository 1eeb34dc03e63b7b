namespace Bradario.Framework.GDK.Data
{
    /// <summary>
    /// Convenience class to use as the base for custom
    /// GameSettings objects. These setting objects
    /// are passed into the GameData object.
    /// You can overload the definition of GameData settings
    /// and pass this object with custom settings of your
    /// own making.
    /// </summary>
    public abstract class GameSettingsBase
    {
        public bool IsSoundOn { get; set; }
        public bool IsMusicOn { get; set; }
        public int SoundVolume { get; set; }
        public int MusicVolume { get; set; }
        public int ScreenHeight { get; set; }
        public int ScreenWidth { get; set; }
    }
}
