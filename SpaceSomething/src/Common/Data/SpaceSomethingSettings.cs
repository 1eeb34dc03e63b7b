using Bradario.Framework.GDK.Data;

namespace SpaceSomething.Common.Data
{
    /// <summary>
    /// The game's settings; GDK's GameSettingsBase holds the sound and music switches.
    /// </summary>
    public class SpaceSomethingSettings : GameSettingsBase
    {
    }
}
