/*
 * Plain data that the JSON importer fills from an .animatedsprite file: texture path, frame size
 * and the list of animations.
 */
namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

public class AnimatedSpriteFile
{
    #region Properties

    public string TextureFile { get; set; }
    public int FrameWidth { get; set; }
    public int FrameHeight { get; set; }
    public List<SpriteAnimationData> AnimationData { get; set; }

    #endregion Properties
}
