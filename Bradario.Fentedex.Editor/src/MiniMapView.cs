/*
 * Draws a scaled thumbnail of the world map inside fixed bounds, with a one-tile white frame and
 * an optional red outline around a selected rectangle of tiles. Draw works out one scale factor
 * for the framed map and turns it into a whole-pixel tile size. It centres the result in the
 * bounds, then draws every tile, frame cell and outline cell from the shared tile textures. Update
 * does nothing, so the picture changes only when World or SelectedRegion change.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Extensions;
using System.Collections.Generic;
using Bradario.Framework.GDK.Constants;

namespace Bradario.Fentedex.Editor
{
    public class MiniMapView : View
    {
        private MiniMapView()
        {
        }

        public MiniMapView(Rectangle bounds, Bradario.Fentedex.Model.World world)
        {
            Bounds = bounds;
            World = world;
            SelectedRegion = null;
        }

        Rectangle Bounds { get; set; }
        Bradario.Fentedex.Model.World World { get; set; }

        /// <summary>
        /// Given in map tile coordinates, not pixels; null draws no outline.
        /// </summary>
        public Rectangle? SelectedRegion { get; set; }

        /// <summary>
        /// Returns the scale that first fits the width, then also fits the height.
        /// Example: a 2000x1000 map in 500x400 bounds gives 0.25 for width, then 250 fits 400, so
        /// 0.25.
        /// </summary>
        float getRenderedMapDimensionAdjustmentFactor(Point renderedMapOrigin, Rectangle mapDetailsBounds, int renderedMapWidth, int renderedMapHeight)
        {
            float adjustmentFactor = 1f;
            //calculate the scaled-down size which will fit in the mapDetails bounds
            var renderedMapHeightAdjusted = renderedMapHeight; // RenderedMapHeight maintains the aspect ratio
            float heightAdjustmentFactor = 0f;
            if (renderedMapWidth > mapDetailsBounds.Width)
            {
                heightAdjustmentFactor = ((float)mapDetailsBounds.Width / renderedMapWidth);
                adjustmentFactor = heightAdjustmentFactor;
                renderedMapHeightAdjusted = (int)(renderedMapHeight * heightAdjustmentFactor);
            }
            if (renderedMapHeightAdjusted > mapDetailsBounds.Height)
            {
                // Example: a 1000x2000 map in 500x400 bounds gives 0.5 for width, but 1000 is
                // still taller than 400, so the factor becomes 0.5 * 0.4 = 0.2, a 200x400 map.
                var screenHeightConstrainedAdjustmentFactor = (float)mapDetailsBounds.Height / renderedMapHeightAdjusted;
                adjustmentFactor *= screenHeightConstrainedAdjustmentFactor;
            }
            return adjustmentFactor;
        }

        public override void Update(GameTime gameTime, System.Collections.Generic.IList<KeyType> pressedKeys, System.Collections.Generic.IList<KeyType> releasedKeys)
        {
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // The +2 adds the frame column or row on each side.
            var fullMapWidth = (World.Map.Width + 2) * World.TileSize;
            var fullMapHeight = (World.Map.Height + 2) * World.TileSize;
            var adjustmentFactor = getRenderedMapDimensionAdjustmentFactor(Bounds.GetLocation(), Bounds, fullMapWidth, fullMapHeight);

            // The tile size is truncated to whole pixels, so the minimap can be smaller than the
            // bounds. Example: a 10x6 map of 32-pixel tiles in 200x200 bounds is 384x256 framed,
            // giving a factor of 200/384 (about 0.52). That makes a tile size of 16, a 192x128
            // minimap and an offset of (4, 36) from the bounds corner.
            var miniMapTileSize = (int)(adjustmentFactor * World.TileSize);
            var miniMapSize = new Point((World.Map.Width + 2) * miniMapTileSize, (World.Map.Height + 2) * miniMapTileSize);
            var startingOffset = new Point((Bounds.Width - miniMapSize.X) / 2 + Bounds.X, (Bounds.Height - miniMapSize.Y) / 2 + Bounds.Y);

            var bottomFrameRow = World.Map.Height;
            // Each texture's top-left TileSize square is scaled into one minimap cell.
            var miniMapSourceRectangle = new Rectangle(0, 0, World.TileSize, World.TileSize);

            // Rows -1 and Height are the frame; map row y is drawn at cell y + 1.
            for (var y = -1; y <= World.Map.Height; y++)
            {
                var yLocation = ((y + 1) * miniMapTileSize) + startingOffset.Y;
                if ((y == -1) || (y == bottomFrameRow))
                {
                    for (var x = -1; x <= World.Map.Width; x++)
                    {
                        var xLocation = ((x + 1) * miniMapTileSize) + startingOffset.X;
                        spriteBatch.Draw(GlobalObjects.Tiles["white"], new Rectangle(xLocation, yLocation, miniMapTileSize, miniMapTileSize), miniMapSourceRectangle, Color.White);
                    }
                }
                else
                {
                    for (var x = -1; x <= World.Map.Width; x++)
                    {
                        var xLocation = ((x + 1) * miniMapTileSize) + startingOffset.X;
                        var location = new Rectangle(xLocation, yLocation, miniMapTileSize, miniMapTileSize);
                        var tileName = string.Empty;
                        if ((x == -1) || (x == World.Map.Width))
                        {
                            tileName = "white";
                        }
                        else
                        {
                            tileName = World.Map.Tiles[y][x].FloorTextureName ?? string.Empty;
                        }
                        // Tile names with no loaded texture, including null names turned into
                        // empty strings, fall back to black.
                        if (!GlobalObjects.Tiles.ContainsKey(tileName))
                        {
                            tileName = "black";
                        }
                        spriteBatch.Draw(GlobalObjects.Tiles[tileName], location, miniMapSourceRectangle, Color.White);
                    }
                }
            }

            if (SelectedRegion.HasValue)
            {
                // Walks the ring one cell outside the region, from -1 to Width and Height
                // inclusive, and draws only the border cells; the + 1 shifts past the frame.
                // Example: region (2, 3, 4, 2) outlines columns 1 to 6 and rows 2 to 5 of the map,
                // a ring 6 by 4 cells.
                for (int y = -1; y <= SelectedRegion.Value.Height; y++)
                {
                    var yLocation = (((y + SelectedRegion.Value.Y) + 1) * miniMapTileSize) + startingOffset.Y;
                    for (int x = -1; x <= SelectedRegion.Value.Width; x++)
                    {
                        if ((y == -1) || (x == -1) || (y == SelectedRegion.Value.Height) || (x == SelectedRegion.Value.Width))
                        {
                            var xLocation = (((x + SelectedRegion.Value.X) + 1) * miniMapTileSize) + startingOffset.X;
                            var usedRectangle = new Rectangle(xLocation, yLocation, miniMapTileSize, miniMapTileSize);
                            spriteBatch.Draw(GlobalObjects.Tiles["red"], usedRectangle, miniMapSourceRectangle, Color.White);
                        }
                    }
                }
            }
        }
    }
}
