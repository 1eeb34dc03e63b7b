/*
 * Describes a game part whose view stores FlagValue under FlagName in the global flag dictionary;
 * it serializes itself as indented JSON.
 */
using System.Text.Json;
using SpaceSomething.Views;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Data;

namespace SpaceSomething.GameParts
{
    public class SetFlagPart : GamePart
    {
        public SetFlagPart() : base()
        {
        }

        public override GamePartType Type => GamePartType.SetFlagPart;
        public string FlagName { get; set; }
        public string FlagValue { get; set; }

        public override string ToJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions() { WriteIndented = true };
            return JsonSerializer.Serialize<SetFlagPart>(this, options);
        }

        public override View GetViewForGamePart(IStorageDevice storage)
        {
            // The flag is set only when the ActionView activates; the indexer adds a missing key
            // or overwrites an existing one.
            return new ActionView(actionView => {
                GlobalObjects.Flags[FlagName] = FlagValue;
            });
        }
    }
}
