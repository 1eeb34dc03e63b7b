using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bradario.Common.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Extensions;

namespace Bradario.Fentedex.Common.Views;

/// <summary>
/// Draws the map's floor tiles inside a one-tile white border, scaled down to fit Bounds and
/// centred in it, with a red outline around SelectedRegion.
/// </summary>
public class MiniMapView : View
{
    private MiniMapView() { }

    public MiniMapView(Rectangle bounds, Dictionary<string, Texture2D> tiles, Map map, int tileSize, Rectangle selectedRegion)
    {
        Bounds = bounds;
        Map = map;
        TileSize = tileSize;
        Tiles = tiles;
        SelectedRegion = selectedRegion;
    }

    public MiniMapView(MiniMapViewOptions options)
    {
        Bounds = options.Bounds;
        Map = options.Map;
        TileSize = options.TileSize;
        Tiles = options.Tiles;
        DisplayedRegion = options.DisplayedRegion;
        SelectedRegion = options.SelectedRegion;
    }

    public Rectangle Bounds { get; private set; }

    public Map Map { get; private set; }

    public int TileSize { get; private set; }

    public Dictionary<string, Texture2D> Tiles { get; private set; }

    public Rectangle DisplayedRegion { get; private set; }

    public Rectangle SelectedRegion { get; set; }

    #region Render Map

    /// <summary>
    /// Returns one scale factor for both axes. Example: a 1200x600 map in an 800x800 box scales
    /// width by 0.667 to 800x400, which fits, so 0.667 is returned; if the height still overflows,
    /// the factor shrinks further.
    /// </summary>
    private float getRenderedMapDimensionAdjustmentFactor(Point renderedMapOrigin, Rectangle mapDetailsBounds, int renderedMapWidth, int renderedMapHeight)
    {
        var factorX = 1f;
        var renderedHeight = renderedMapHeight;
        var factorY = 1f;
        //if the width exceeds the box, it must be adjusted
        if (renderedMapWidth > mapDetailsBounds.Width)
        {
            // Both axes take the same factor so tiles stay square.
            factorX = factorY = (float)mapDetailsBounds.Width / renderedMapWidth;
            renderedHeight = (int)(renderedMapHeight * factorX);
        }
        //if the height exceeds the box, it must be adjusted
        if (renderedHeight > mapDetailsBounds.Bottom - renderedMapOrigin.Y)
        {
            //we need to adjust the factor so that it takes into account portions that were already exceeding the map rectangle width.
            var adjF = (float)(mapDetailsBounds.Bottom - renderedMapOrigin.Y) / renderedHeight;
            // Multiplying instead of replacing keeps any width reduction already applied.
            factorY *= adjF;
        }

        return factorY;
    }

    private int AdjustedTileSize { get; set; }

    private Point RenderedMapOrigin { get; set; }

    private Rectangle SourceRectangle { get; set; }

    /// <summary>
    /// Must run before Draw; it computes the tile size and origin that Draw relies on.
    /// </summary>
    public override void Activate()
    {
        var drawnRegion = DisplayedRegion.IsEmpty ? new Size(Map.Width, Map.Height) : new Size(DisplayedRegion.Width, DisplayedRegion.Height);
        // The +2 leaves room for the border tile on each side. Example: 40 tiles wide at size 16
        // gives 42 * 16 = 672 pixels.
        var unscaledWidth = (drawnRegion.Width + 2) * TileSize;
        var unscaledHeight = (drawnRegion.Height + 2) * TileSize;
        var dimensionAdjustmentFactor = getRenderedMapDimensionAdjustmentFactor(Bounds.GetLocation(), Bounds, unscaledWidth, unscaledHeight);
        // Truncating to int can leave a gap of a few pixels; the centring below splits it evenly
        // on both sides.
        AdjustedTileSize = (int)(TileSize * dimensionAdjustmentFactor);

        var renderedMapSize = new Point((drawnRegion.Width + 2) * AdjustedTileSize, (drawnRegion.Height + 2) * AdjustedTileSize);
        RenderedMapOrigin = new Point((Bounds.Width - renderedMapSize.X) / 2 + Bounds.X, (Bounds.Height - renderedMapSize.Y) / 2 + Bounds.Y);
        SourceRectangle = new Rectangle(0, 0, TileSize, TileSize);
        base.Activate();
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
    }

    /// <summary>
    /// Renders at full TileSize from the top-left into a texture of Bounds' size, then puts back
    /// the on-screen layout so later Draw calls are unaffected.
    /// </summary>
    public Texture2D GetTexture(GraphicsDevice graphics)
    {
        WithGraphicsDevice(graphics);

        //backup the fields we're about to change
        var renderedMapOrigin = RenderedMapOrigin;
        RenderedMapOrigin = Point.Zero;
        var adjustedTileSize = AdjustedTileSize;
        AdjustedTileSize = TileSize;

        // Only the fields swapped above are altered here, so the restore below must cover all of
        // them.
        var tex = RenderTexture(Bounds.GetSize());

        //restore the original values
        RenderedMapOrigin = renderedMapOrigin;
        AdjustedTileSize = adjustedTileSize;

        return tex;
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        //if the DisplayedRegion isn't set, show the full map
        var drawnRegion = DisplayedRegion.IsEmpty ? new Size(Map.Width, Map.Height) : new Size(DisplayedRegion.Width, DisplayedRegion.Height);
        var displayRegionX = DisplayedRegion.IsEmpty ? 0 : DisplayedRegion.X;
        var displayRegionY = DisplayedRegion.IsEmpty ? 0 : DisplayedRegion.Y;

        // Rows -1 and Height are the top and bottom border rows, which is why every position is
        // shifted by one tile.
        for (var y = -1; y <= drawnRegion.Height; y++)
        {
            //0,0 is always the origin of the map for drawing because it's pre-determined by bounds that are larger than the map
            var renderY = ((y + 1) * AdjustedTileSize) + RenderedMapOrigin.Y;

            if (y == -1 || y == drawnRegion.Height)
            {
                for (var x = -1; x <= drawnRegion.Width; x++)
                {
                    //0,0 is always the origin of the map for drawing because it's pre-determined by bounds that are larger than the map
                    var renderX = ((x + 1) * AdjustedTileSize) + RenderedMapOrigin.X;
                    spriteBatch.Draw(Tiles["white"], new Rectangle(renderX, renderY, AdjustedTileSize, AdjustedTileSize), SourceRectangle, Color.White);
                }
            }
            else
            {
                for (var x = -1; x <= drawnRegion.Width; x++)
                {
                    //0,0 is always the origin of the map for drawing because it's pre-determined by bounds that are larger than the map
                    var renderX = ((x + 1) * AdjustedTileSize) + RenderedMapOrigin.X;
                    var drawRect = new Rectangle(renderX, renderY, AdjustedTileSize, AdjustedTileSize);
                    var texName = string.Empty;
                    if (x == -1 || x == drawnRegion.Width)
                    {
                        texName = "white";
                    }
                    else
                    {
                        // Rows are indexed [y][x]; DisplayedRegion offsets where reading starts in
                        // the map, while the drawing stays at the view's origin. A region past the
                        // map's edge wraps to the other side, as the scrolling map does.
                        var row = Map.Tiles[((y + displayRegionY) % Map.Height + Map.Height) % Map.Height];
                        texName = row[((x + displayRegionX) % row.Count + row.Count) % row.Count].FloorTextureName ?? string.Empty;
                    }
                    //make sure we have this tex identified so we don't crash.
                    if (!Tiles.ContainsKey(texName))
                    {
                        // Unknown or missing floor texture names fall back to "black"; "white",
                        // "black" and "red" must all exist in Tiles.
                        texName = "black";
                    }
                    var tex = Tiles[texName];
                    spriteBatch.Draw(tex, drawRect, SourceRectangle, Color.White);
                }
            }
        }

        //draw region that is currently selected
        if (!SelectedRegion.IsEmpty)
        {
            for (var y = -1; y <= SelectedRegion.Height; y++)
            {
                //0,0 is always the origin of the map for drawing because it's pre-determined by bounds that are larger than the map
                var renderY = ((y + SelectedRegion.Y + 1) * AdjustedTileSize) + RenderedMapOrigin.Y;
                for (var x = -1; x <= SelectedRegion.Width; x++)
                {
                    //0,0 is always the origin of the map for drawing because it's pre-determined by bounds that are larger than the map
                    var renderX = ((x + SelectedRegion.X + 1) * AdjustedTileSize) + RenderedMapOrigin.X;
                    // Only the ring just outside the selection is drawn, so the selected tiles
                    // stay visible.
                    if (y == -1 || x == -1 || y == SelectedRegion.Height || x == SelectedRegion.Width)
                    {
                        var drawRect = new Rectangle(renderX, renderY, AdjustedTileSize, AdjustedTileSize);
                        spriteBatch.Draw(Tiles["red"], drawRect, SourceRectangle, Color.White);
                    }
                }
            }
        }
    }

    #endregion

    public class MiniMapViewOptions
    {
        public Rectangle Bounds { get; set; }

        public Dictionary<string, Texture2D> Tiles { get; set; } = null!;

        public Map Map { get; set; } = null!;

        public int TileSize { get; set; }

        public Rectangle DisplayedRegion { get; set; }

        public Rectangle SelectedRegion { get; set; }
    }
}
