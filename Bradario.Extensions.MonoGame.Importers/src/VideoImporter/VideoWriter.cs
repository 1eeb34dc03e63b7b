/*
 * Serializes VideoFileData into compiled content as an Int32 frame count, each frame texture as an
 * object, then the sound. GetRuntimeType and GetRuntimeReader tell the runtime to load this data
 * as a Video through VideoReader.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

[ContentTypeWriter]
public class VideoWriter : ContentTypeWriter<VideoFileData>
{
    #region Methods

    /// <summary>
    /// Field order here is the contract with VideoReader; change both together.
    /// </summary>
    protected override void Write(ContentWriter writer, VideoFileData input)
    {
        var numberOfFrames = input.VideoFrames.Count;

        // The count goes first so the reader knows how many frame objects to read before the
        // sound.
        writer.Write(numberOfFrames);

        for (var i = 0; i < numberOfFrames; ++i)
        {
            writer.WriteObject(input.VideoFrames[i]);
        }

        writer.WriteObject(input.Sound);
    }

    public override string GetRuntimeType(TargetPlatform platform)
    {
        return typeof(Video).AssemblyQualifiedName!;
    }

    public override string GetRuntimeReader(TargetPlatform platform)
    {
        return typeof(VideoReader).AssemblyQualifiedName!;
    }

    #endregion Methods
}
