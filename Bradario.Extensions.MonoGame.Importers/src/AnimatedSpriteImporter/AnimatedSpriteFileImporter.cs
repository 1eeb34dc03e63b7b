/*
 * Imports an .animatedsprite file by reading it whole as text and deserializing its JSON into an
 * AnimatedSpriteFile, which the pipeline hands to the processor named in the attribute. Property
 * matching is case-sensitive by default, so JSON keys must match the property names exactly.
 */
using System.Text.Json;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

[ContentImporter(
    ".animatedsprite",
    DefaultProcessor = "AnimatedSpriteFileProcessor",
    DisplayName = "Animated Sprite Importer - WeltaBex")]
public class AnimatedSpriteFileImporter : ContentImporter<AnimatedSpriteFile>
{
    #region Methods

    /// <summary>
    /// Any read or parse failure is logged and rethrown, so the build fails with its cause.
    /// </summary>
    public override AnimatedSpriteFile Import(string filename, ContentImporterContext context)
    {
        var fileContents = string.Empty;

        AnimatedSpriteFile? animatedSpriteContent;

        try
        {
            using (var reader = new StreamReader(filename))
            {
                fileContents = reader.ReadToEnd();
            }

            // A file holding only the JSON literal null deserializes to null, and that null is
            // returned as is rather than raising an error.
            animatedSpriteContent = JsonSerializer.Deserialize<AnimatedSpriteFile>(fileContents);
        }
        catch (Exception exception)
        {
            context.Logger.LogMessage(
                $"An exception occurred when importing the file: Exception:{exception.GetType()} Message:{exception.Message}");

            throw;
        }

        return animatedSpriteContent;
    }

    #endregion Methods
}
