using Bradario.Framework.GDK.Data;

namespace SpaceSomething.Common.Data
{
    /// <summary>
    /// The game's save data; it holds nothing beyond GDK's GameSaveData yet.
    /// </summary>
    public class SpaceSomethingGameSaveData : GameSaveData
    {
    }
}
