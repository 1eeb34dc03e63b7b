/*
 * Draws a details panel for one map tile. Each Update reads the tile at Coordinates from the world
 * map into CurrentTile. Draw shows that tile in a left column and the tile name handed in through
 * WithSelectedTile in a right column. Each column shows a name over a 48 x 48 preview, followed by
 * the tile's coordinates, its walkable requirements and up to eight tile actions. Coordinates and
 * the selected name are set from outside, and Update must run after a change for the current tile
 * to follow it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Adapters;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Editor;

public class TileDetailsView : WindowView
{
    private sealed class Constants
    {
        public const int Padding = 3;
        public static readonly Color BorderColor = Color.LightGray;
        public static readonly Color BackgroundColor = Color.Black;
        /// <summary>
        /// Reads Defaults.TextFont, which makes Defaults initialize first, so the MenuFont entry
        /// must be loaded before either class is used.
        /// </summary>
        public static readonly int TextHeight = (int)Defaults.TextFont.MeasureString("A").Y;
    }

    private sealed class Defaults
    {
        public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
    }

    private TileDetailsView()
    { }

    public TileDetailsView(Rectangle bounds, World world) : base(bounds, Constants.BorderColor, Constants.BackgroundColor)
    {
        World = world;
        CurrentTile = Tile.Empty;
        SelectedTileName = string.Empty;
        Coordinates = new Point(0, 0);
        // Source rectangle for every preview: the first tile-sized square of a texture, e.g. 32 x
        // 32 at the origin for a 32-pixel world, stretched to 48 x 48 when drawn.
        TileSourceRectangle = new Rectangle(0, 0, world.TileSize, world.TileSize);

        FontHeight = (int)Math.Ceiling(Defaults.TextFont.MeasureString("A").Y);
    }

    private World World { get; set; }
    private Tile CurrentTile { get; set; }
    private int FontHeight { get; set; }

    private string SelectedTileName { get; set; }
    private Rectangle TileSourceRectangle { get; set; }

    public Point Coordinates { get; set; }

    /// <summary>
    /// Stores the name only. Draw looks it up in GlobalObjects.Tiles, so it must be a loaded tile
    /// texture key or empty.
    /// </summary>
    public void WithSelectedTile(string tileName)
    {
        this.SelectedTileName = tileName;
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        // Negative coordinates give Tile.Empty, and so does a null tile table, null row or null
        // tile through the null-conditional chain. Tiles is indexed row first, so Y picks the row
        // and X the column.
        if (Coordinates.X >= 0 && Coordinates.Y >= 0)
            this.CurrentTile = this.World.Map.Tiles?[Coordinates.Y]?[Coordinates.X] ?? Tile.Empty;
        else
            this.CurrentTile = Tile.Empty;
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        // Panel contents appear only for a non-empty current tile, so the selected tile is hidden
        // as well while the cursor is over nothing.
        if (this.CurrentTile is not null && !this.CurrentTile.IsEmpty)
        {
            const string currentTileLabelText = "CURRENT:";

            // The left column starts 6 pixels (twice the padding) inside the content area; the
            // right column starts at the horizontal midpoint of the whole window.
            var currentTileLabelLocation = new Point(this.ContentBounds.X + Constants.Padding * 2, Constants.Padding * 2 + ContentBounds.Y);

            var selectedTileLabelLocation = new Point(Bounds.X + Bounds.Width / 2, currentTileLabelLocation.Y);

            var floorTextureName = CurrentTile.FloorTextureName;
            var floorTextureSize = Defaults.TextFont.MeasureString(floorTextureName);

            var currentTileLabelSize = Defaults.TextFont.MeasureString(currentTileLabelText);

            var selectedTileLabelSize = Defaults.TextFont.MeasureString("SELECTED:");
            var selectedTileNameSize = Defaults.TextFont.MeasureString(SelectedTileName);

            spriteBatch.DrawString(Defaults.TextFont, currentTileLabelText, currentTileLabelLocation.ToVector2(), Color.White);
            var currentTileRectLocation = new Vector2(currentTileLabelLocation.X + Constants.Padding + (int)currentTileLabelSize.X, currentTileLabelLocation.Y + Constants.TextHeight);
            // Centres the name over the 48-pixel preview: a 30-pixel-wide name shifts (48 - 30) /
            // 2 = 9 pixels right, and a name wider than 48 pixels shifts left.
            spriteBatch.DrawString(Defaults.TextFont, floorTextureName, new Vector2(currentTileRectLocation.X + (48 - floorTextureSize.X) / 2, currentTileLabelLocation.Y + floorTextureSize.Y), Color.White);
            // The preview sits one text line plus padding below the name row; the floor texture
            // name must be a key in GlobalObjects.Tiles.
            spriteBatch.Draw(GlobalObjects.Tiles[CurrentTile.FloorTextureName], new Rectangle((int)currentTileRectLocation.X, (int)(currentTileRectLocation.Y + Constants.TextHeight + Constants.Padding), 48, 48), TileSourceRectangle, Color.White);

            spriteBatch.DrawString(Defaults.TextFont, "SELECTED:", new Vector2(selectedTileLabelLocation.X, currentTileLabelLocation.Y), Color.White);
            var selectedTileRectLocation = new Vector2(selectedTileLabelLocation.X + Constants.Padding + (int)selectedTileLabelSize.X, currentTileLabelLocation.Y + Constants.TextHeight);
            // With no selected name, the right column keeps only its label and no texture lookup
            // is attempted.
            if (!string.IsNullOrEmpty(SelectedTileName))
            {
                spriteBatch.DrawString(Defaults.TextFont, SelectedTileName, new Vector2(selectedTileRectLocation.X + (48 - (int)selectedTileNameSize.X) / 2, selectedTileRectLocation.Y), Color.White);
                spriteBatch.Draw(GlobalObjects.Tiles[SelectedTileName], new Rectangle((int)selectedTileRectLocation.X, (int)(selectedTileRectLocation.Y + Constants.TextHeight + Constants.Padding), 48, 48), TileSourceRectangle, Color.White);
            }

            // Places the coordinates line twice the padding below the previews. With 20-pixel text
            // and labels at L, the name row is at L+20, the preview runs from L+43 to L+91, and
            // this line starts at L+97.
            var coordinatesCursor = new Point(currentTileLabelLocation.X, (int)selectedTileRectLocation.Y + Constants.Padding + Constants.TextHeight + 48 + Constants.Padding + Constants.Padding);
            spriteBatch.DrawString(Defaults.TextFont, $"Coordinates: ({Coordinates.X}, {Coordinates.Y})", coordinatesCursor.ToVector2(), Color.White);

            var requirementsCursor = new Point(coordinatesCursor.X, coordinatesCursor.Y + Constants.TextHeight + Constants.Padding);
            spriteBatch.DrawString(Defaults.TextFont, "Requirements:", requirementsCursor.ToVector2(), Color.White);
            spriteBatch.DrawString(Defaults.TextFont, "Action:", new Vector2(selectedTileLabelLocation.X, requirementsCursor.Y), Color.White);

            var requirementsTextCursor = new Point(requirementsCursor.X, requirementsCursor.Y + Constants.TextHeight + Constants.Padding);
            // Requirements are listed one per line with no cap, each one text line plus padding
            // below the last.
            if (this.CurrentTile.WalkableRequirements.Count > 0)
            {
                var count = 0;
                foreach (var requirement in CurrentTile.WalkableRequirements)
                {
                    spriteBatch.DrawString(Defaults.TextFont, $"- {requirement.ToString()}", new Vector2(requirementsTextCursor.X, requirementsTextCursor.Y + ((Constants.TextHeight + Constants.Padding) * count)), Color.White);
                    count++;
                }
            }
            else
            {
                spriteBatch.DrawString(Defaults.TextFont, "- None", requirementsTextCursor.ToVector2(), Color.White);
            }

            if (this.CurrentTile.TileActions.Count > 0)
            {
                for (var i = 0; i < this.CurrentTile.TileActions.Count; i++)
                {
                    // Actions start on the requirements' first row but sit in the right column,
                    // capped at eight lines. With more than eight actions the eighth line shows
                    // "..." instead, so 12 actions give seven descriptions and "..."; exactly
                    // eight are all shown.
                    var text = i == 7 && this.CurrentTile.TileActions.Count > 8 ? "..." : this.CurrentTile.TileActions[i].Description;
                    Vector2 actionCursor = requirementsTextCursor.ToVector2() + new Vector2(0, (Constants.TextHeight + Constants.Padding) * i);

                    spriteBatch.DrawString(Defaults.TextFont, $"- {text}", new Vector2(selectedTileLabelLocation.X, actionCursor.Y), Color.White);

                    if (i >= 7)
                        break;
                }
            }
            else
            {
                spriteBatch.DrawString(Defaults.TextFont, "- None", new Vector2(selectedTileLabelLocation.X, requirementsTextCursor.Y), Color.White);
            }
        }
    }
}
