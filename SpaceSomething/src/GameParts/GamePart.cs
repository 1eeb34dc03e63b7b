/*
 * Defines the abstract base for game parts and a factory that rebuilds them from JSON. Each
 * subclass reports a fixed GamePartType, writes itself with ToJson and builds its own View from a
 * storage device. FromJson reads the numeric Type property first, then deserializes the whole text
 * again as the matching subclass.
 */
using System;
using System.Text.Json;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Data;

namespace SpaceSomething.GameParts
{
    public abstract class GamePart
    {
        public abstract GamePartType Type { get; }
        public int ID { get; set; }
        public string Name { get; set; }

        public abstract string ToJson();

        public int NextGamePartId { get; set; }

        public static GamePart FromJson(string json)
        {
            GamePart part = null;
            // A missing Type property makes GetProperty throw KeyNotFoundException, and a
            // non-integer value makes GetInt32 throw.
            JsonElement root = JsonSerializer.Deserialize<JsonDocument>(json).RootElement;
            JsonElement typeElement = root.GetProperty("Type");
            int typeValue = typeElement.GetInt32();
            switch ((GamePartType)typeValue)
            {
                case GamePartType.SetFlagPart:
                    part = JsonSerializer.Deserialize<SetFlagPart>(json);
                    break;
                case GamePartType.VideoPart:
                    part = JsonSerializer.Deserialize<VideoPart>(json);
                    break;
                case GamePartType.StringFlagConditionPart:
                    part = JsonSerializer.Deserialize<StringFlagConditionPart>(json);
                    break;
            }

            // Types with no case, such as None or MissionPart, return null.
            return part;
        }
        public abstract View GetViewForGamePart(IStorageDevice storage);
    }

    /// <summary>
    /// Members run from 0 (None) to 7 in declaration order, and saved JSON stores these numbers, so
    /// reordering changes how it is read.
    /// </summary>
    public enum GamePartType
    {
        None,
        VideoPart,
        MissionPart,
        SetFlagPart,
        BasePart,
        ZonePart,
        GameActionPart,
        StringFlagConditionPart
    }
}
