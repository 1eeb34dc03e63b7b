/*
 * Serializes AnimatedSpriteFileData as the texture, an animation count, each AnimatedImageData,
 * then frame width and height. GetRuntimeType and GetRuntimeReader tell the runtime to load this
 * as an AnimatedSprite using AnimatedSpriteReader.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

[ContentTypeWriter]
public class AnimatedSpriteWriter : ContentTypeWriter<AnimatedSpriteFileData>
{
    #region Methods

    protected override void Write(ContentWriter writer, AnimatedSpriteFileData input)
    {
        writer.WriteObject(input.Texture);

        // The count goes before the entries so the reader knows how many objects to read; a null
        // AnimatedImagesData throws here.
        var numberOfAnimations = input.AnimatedImagesData!.Count;

        writer.Write(numberOfAnimations);

        foreach (var animatedImageData in input.AnimatedImagesData)
        {
            writer.WriteObject(animatedImageData);
        }

        writer.Write(input.FrameWidth);
        writer.Write(input.FrameHeight);
    }

    public override string GetRuntimeType(TargetPlatform platform)
    {
        return typeof(AnimatedSprite).AssemblyQualifiedName!;
    }

    public override string GetRuntimeReader(TargetPlatform platform)
    {
        return typeof(AnimatedSpriteReader).AssemblyQualifiedName!;
    }

    #endregion Methods
}
