/*
 * Rebuilds an AnimatedSprite at run time from compiled content by reading the texture, the
 * animation count, each animation's data, then frame width and height. This is the exact order
 * AnimatedSpriteWriter writes them, so changing either side means changing both.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

public class AnimatedSpriteReader : ContentTypeReader<AnimatedSprite>
{
    #region Methods

    protected override AnimatedSprite Read(ContentReader input, AnimatedSprite? existingInstance)
    {
        var baseTexture = input.ReadObject<Texture2D>();
        var numberOfAnimations = input.ReadInt32();

        var animations = new List<AnimatedImage>();

        for (var i = 0; i < numberOfAnimations; ++i)
        {
            var animationData = input.ReadObject<AnimatedImageData>();

            // Null entries are skipped, so Animations can hold fewer items than the count, but
            // every entry is still read so the stream stays aligned for the two frame sizes that
            // follow.
            if (animationData is null)
            {
                continue;
            }

            animations.Add(new AnimatedImage(baseTexture, animationData));
        }

        var frameWidth = input.ReadInt32();
        var frameHeight = input.ReadInt32();

        return new AnimatedSprite
        {
            BaseTexture = baseTexture,
            Animations = animations,
            FrameWidth = frameWidth,
            FrameHeight = frameHeight
        };
    }

    #endregion Methods
}
