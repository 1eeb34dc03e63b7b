/*
 * Describes a game part that holds a flag name, a comparison string, a value to test and a failure
 * part ID. The comparison string maps to an EqualityType, the part serializes as indented JSON,
 * and its view builder returns null.
 */
using Bradario.Common.Constants;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Xna.Framework.Graphics;
namespace SpaceSomething.GameParts
{
    public class StringFlagConditionPart: GamePart
    {
        public override GamePartType Type => GamePartType.StringFlagConditionPart;

        /// <summary>
        /// Excluded from JSON; only "=" and "!=" map to a type, and any other string, including
        /// null, gives EqualityType.None.
        /// </summary>
        [JsonIgnore]
        private EqualityType EqualityType
        {
            get
            {
                EqualityType type = EqualityType.None;
                switch (ConditionString)
                {
                    case "=":
                        type = EqualityType.EqualTo;
                        break;
                    case "!=":
                        type = EqualityType.NotEqualTo;
                        break;
                }
                return type;
            }
        }
        public string FlagName { get; set; }
        public string ConditionString { get; set; }
        public string ValueToTest { get; set; }
        public string FailureGamePartId { get; set; }

        public override string ToJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions() { WriteIndented = true };
            return JsonSerializer.Serialize(this, options);
        }

        public override View GetViewForGamePart(IStorageDevice storage)
        {
            return null;
        }
    }
}
