/*
 * One animation entry in the sprite JSON; the importer fills it by property name, so JSON keys
 * must match these names exactly.
 */
namespace Bradario.Extensions.MonoGame.Importers.AnimatedSpriteImporter;

public class SpriteAnimationData
{
    #region Properties

    public string Name { get; set; }
    public int OriginX { get; set; }
    public int OriginY { get; set; }
    public int FrameCount { get; set; }
    public int FrameDuration { get; set; }
    public bool Loop { get; set; }
    public string Direction { get; set; }

    public bool FlipHorizontal { get; set; }

    #endregion Properties
}
