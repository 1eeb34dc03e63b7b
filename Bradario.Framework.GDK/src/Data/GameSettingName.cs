/*
 * Constant strings naming the sound, music and screen-height settings, so that game code refers to
 * each setting by one shared name.
 */
namespace Bradario.Framework.GDK.Data
{
    public static class GameSettingName
    {
        public const string IsSoundOn = "IsSoundOn";
        public const string IsMusicOn = "IsMusicOn";
        public const string SoundVolume = "SoundVolume";
        public const string MusicVolume = "MucisVolume";
        public const string ScreenHeight = "ScreenHeight";
    }
}
