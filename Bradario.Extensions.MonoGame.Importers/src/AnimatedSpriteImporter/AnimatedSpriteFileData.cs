/*
 * Carries processed sprite content to AnimatedSpriteWriter, which writes the texture, animations
 * and frame size and needs AnimatedImagesData to be set.
 */
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

public class AnimatedSpriteFileData
{
    #region Properties

    public Texture2DContent? Texture { get; set; }
    public List<AnimatedImageData>? AnimatedImagesData { get; set; }
    public int FrameWidth { get; set; }
    public int FrameHeight { get; set; }

    #endregion Properties
}
