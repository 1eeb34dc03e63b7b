/*
 * Turns an imported animated sprite description into the data handed to the content writer. It
 * builds the referenced texture as its own asset through TextureProcessor, then maps each
 * animation entry to an AnimatedImageData, turning its origin from frame units into pixel offsets
 * using the file-wide frame size. The result carries the texture, the per-animation list and that
 * frame size.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Bradario.Common.Adapters;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

[ContentProcessor(DisplayName = "AnimatedSprite - WeltaBex")]
public class AnimatedSpriteFileProcessor : ContentProcessor<AnimatedSpriteFile, AnimatedSpriteFileData>
{
    /// <summary>
    /// Errors, including a null description or missing AnimationData, are logged and rethrown,
    /// so the build stops with their cause.
    /// </summary>
    public override AnimatedSpriteFileData? Process(
        AnimatedSpriteFile animatedSpriteFile,
        ContentProcessorContext context)
    {
        AnimatedSpriteFileData animatedSpriteFileData;

        try
        {
            var textureContent = context.BuildAndLoadAsset<Texture2DContent, Texture2DContent>(
                new ExternalReference<Texture2DContent>(animatedSpriteFile.TextureFile),
                "TextureProcessor");

            var animatedImageDataList = new List<AnimatedImageData>();

            foreach (var animationData in animatedSpriteFile.AnimationData)
            {
                // The origin counts whole frames, so OriginX 3 with FrameWidth 32 gives
                // FrameOffsetX 96, and OriginY 1 with FrameHeight 48 gives FrameOffsetY 48. Every
                // animation shares the file's frame size. A Direction that StringAdapter.ToEnum
                // cannot convert ends up in the catch below like any other failure.
                animatedImageDataList.Add(new AnimatedImageData
                {
                    Name = animationData.Name,
                    FrameCount = animationData.FrameCount,
                    FrameDelay = animationData.FrameDuration,
                    Loop = animationData.Loop,
                    FrameOffsetX = animationData.OriginX * animatedSpriteFile.FrameWidth,
                    FrameOffsetY = animationData.OriginY * animatedSpriteFile.FrameHeight,
                    FrameOffsetWidth = animatedSpriteFile.FrameWidth,
                    FrameOffsetHeight = animatedSpriteFile.FrameHeight,
                    AnimationDirection = StringAdapter.ToEnum<Common.Constants.Direction>(animationData.Direction),
                    FlipHorizontal = animationData.FlipHorizontal
                });
            }

            // The frame size is stored again at the top level alongside the per-animation copies.
            animatedSpriteFileData = new AnimatedSpriteFileData
            {
                Texture = textureContent,
                AnimatedImagesData = animatedImageDataList,
                FrameWidth = animatedSpriteFile.FrameWidth,
                FrameHeight = animatedSpriteFile.FrameHeight
            };
        }
        catch (Exception exception)
        {
            context.Logger.LogMessage(
                $"An exception occurred when processing the file: Exception:{exception.GetType()} Message:{exception.Message}");

            throw;
        }

        return animatedSpriteFileData;
    }
}
