/*
 * Serializes save data as JSON using type T. The GameDataBase instantiation acts as an empty
 * serializer that writes nothing and always deserializes to GameSaveData.Empty. Both directions
 * block on the async JsonSerializer calls.
 */
using System.IO;
using System.Text.Json;
using System.Threading;

namespace Bradario.Framework.GDK.Data
{
    public interface IGameSaveDataSerializer
    {
        bool IsEmpty { get; }

        IGameSaveData Deserialize(Stream stream);

        void Serialize(Stream stream, object target);
    }

    public class GameSaveDataSerializer<T> : IGameSaveDataSerializer
    {
        // This constructor is required to get
        // JsonSerializer.DeserializeAsync<GameSaveData>(stream); to work
        public GameSaveDataSerializer() { }

        public static IGameSaveDataSerializer Empty => new GameSaveDataSerializer<GameDataBase>();

        public bool IsEmpty => typeof(T) == typeof(GameDataBase);

        public void Serialize(Stream stream, object target)
        {
            if (!IsEmpty)
            {
                var serializeTask = JsonSerializer.SerializeAsync(stream, target, typeof(T), default(JsonSerializerOptions), new CancellationToken());
                serializeTask.Wait();
            }
        }

        public IGameSaveData Deserialize(Stream stream)
        {
            IGameSaveData savedData = null;
            if (!IsEmpty)
            {
                var deserializeTask = JsonSerializer.DeserializeAsync(stream, typeof(T), default(JsonSerializerOptions), new CancellationToken());
                // Result blocks until done, and failures arrive wrapped in AggregateException; a T
                // that does not implement IGameSaveData throws on the cast, and a JSON null
                // becomes GameSaveData.Empty below.
                savedData = (IGameSaveData)deserializeTask.Result;
            }

            return savedData ?? GameSaveData.Empty;
        }
    }
}
