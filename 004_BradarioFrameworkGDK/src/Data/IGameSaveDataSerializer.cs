using System.IO;

namespace Bradario.Framework.GDK.Data
{
    /// <summary>
    /// Writes and reads saved games to and from streams.
    /// </summary>
    public interface IGameSaveDataSerializer
    {
        bool IsEmpty { get; }
        void Serialize(Stream stream, object target);
        IGameSaveData Deserialize(Stream stream);
    }
}
