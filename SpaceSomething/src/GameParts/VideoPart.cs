/*
 * Describes a game part that names a video and serializes itself, including its numeric Type, as
 * indented JSON; GetViewForGamePart returns null, so it produces no view.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Data;

namespace SpaceSomething.GameParts
{
    public class VideoPart : GamePart
    {

        public override GamePartType Type => GamePartType.VideoPart;
        public string VideoName { get; set; }

        public override string ToJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions() { WriteIndented = true };
            return JsonSerializer.Serialize<VideoPart>(this, options);
        }

        public override View GetViewForGamePart(IStorageDevice storage)
        {
            return null;
        }
    }
}
