/*
 * Presents a tile picker in two grids: a row of 16 section cells, one per tile group, and a 3 x 16
 * grid of the tiles in the group under the section cursor. MoveSectionCursor and MoveTileCursor
 * only change the two cursor positions, each wrapping at the grid edges. Update then turns the
 * cursors into SelectedTileGroup and SelectedTileName, which Draw reads. Cells past the end of the
 * group list or of a group's tiles draw as black and yield an empty name. The selected cell in
 * each grid is framed in red and the rest in white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Editor;

public class TileSelectionView : WindowView
{
    private sealed class Constants
    {
        public const int SectionRowCount = 1;
        public const int SectionColumnCount = 16;
        public const int TileRowCount = 3;
        public const int TileColumnCount = 16;
        public const int SectionSpacing = 2;
        public const int TileSpacing = 2;

        public static int TextHeight = (int)Defaults.TextFont.MeasureString("A").Y;
    }

    private sealed class Defaults
    {
        public static Color BorderColor = Color.White;
        public static Color BackgroundColor = Color.Transparent;
        public static SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
    }

    private TileSelectionView()
    { }

    /// <summary>
    /// The initial name is resolved immediately, so SelectedTileName is set before the first
    /// Update.
    /// </summary>
    public TileSelectionView(Rectangle bounds, int tileSize, IList<TileGroup> tileGroups) : base(bounds, Defaults.BorderColor, Defaults.BackgroundColor)
    {
        this.TileGroups = tileGroups;

        this.SectionCursorPosition = new Point(0, 0);
        this.TileCursorPosition = new Point(0, 0);
        this.SelectedTileName = GetTileName(SectionCursorPosition, TileCursorPosition);

        this.TileSize = tileSize;
        this.TileSourceRectangle = new Rectangle(0, 0, tileSize, tileSize);
        // Each cell is the tile plus a 2-pixel frame (TileSpacing) on every side, e.g. 36 pixels
        // for 32-pixel tiles.
        this.FullTileSize = 4 + tileSize;
    }

    private IList<TileGroup> TileGroups { get; set; }
    private Point SectionCursorPosition { get; set; }
    private Point TileCursorPosition { get; set; }

    private TileGroup SelectedTileGroup { get; set; }
    private int TileSize { get; set; }
    private Rectangle TileSourceRectangle { get; set; }
    private int FullTileSize { get; set; }

    public string SelectedTileName { get; set; }

    private string GetTileName(Point sectionSelection, Point tileSelection)
    {
        var selectedTileName = string.Empty;

        // The constructor sets the section cursor's Y to 0 and MoveSectionCursor keeps it there,
        // so this index reduces to X. An index outside the group list yields an empty name.
        var sectionIndex = sectionSelection.Y * Constants.SectionRowCount + sectionSelection.X;
        if (sectionIndex > -1 && sectionIndex < TileGroups.Count)
        {
            var group = TileGroups[sectionIndex];
            // Row-major index over 16 columns, e.g. cursor (3, 2) selects tile 2 * 16 + 3 = 35. An
            // index beyond the group's tile count, or a null entry, gives an empty name.
            var tileIndex = tileSelection.Y * Constants.TileColumnCount + (tileSelection.X);
            if (tileIndex > -1 && tileIndex < group.Tiles.Count)
                selectedTileName = group.Tiles[tileIndex] ?? string.Empty;
        }

        return selectedTileName;
    }

    /// <summary>
    /// Wraps over all 16 section cells, even cells with no group: moving -1 from 0 gives -1 % 16 =
    /// -1, which is corrected to 15. The tile cursor returns to (0, 0) for the new section.
    /// </summary>
    public void MoveSectionCursor(int amount)
    {
        var newCursorXPosition = (SectionCursorPosition.X + amount) % Constants.SectionColumnCount;

        if (newCursorXPosition < 0)
            newCursorXPosition += Constants.SectionColumnCount;

        SectionCursorPosition = new Point(newCursorXPosition, SectionCursorPosition.Y);
        TileCursorPosition = new Point(0, 0);  // Reset the cursor position
    }

    public void MoveTileCursor(int amount)
    {
        // The column wraps modulo 16 and the quotient carries into the row: from (15, 0), a move
        // of +1 gives column 0 and overflow 1, so the cursor lands on row 1.
        var newCursorXPosition = (TileCursorPosition.X + amount) % Constants.TileColumnCount;
        var overflow = (TileCursorPosition.X + amount) / Constants.TileColumnCount;

        // Correct newCursorXPosition if it's negative, adjusting overflow accordingly
        if (newCursorXPosition < 0)
        {
            // C# % and / truncate toward zero, so from (0, 0) a move of -1 gives column -1 and
            // overflow 0; this corrects them to column 15 and overflow -1.
            newCursorXPosition += Constants.TileColumnCount;
            overflow--;
        }

        // Ensure that newCursorYPosition wraps around properly for both positive and negative overflow
        var newCursorYPosition = (TileCursorPosition.Y + overflow) % Constants.TileRowCount;
        // Row -1 from that example becomes 2, so stepping back from the first cell lands on the
        // last cell (15, 2). Stepping forward from (15, 2) likewise wraps to row 0.
        if (newCursorYPosition < 0)
        {
            newCursorYPosition += Constants.TileRowCount;
        }

        TileCursorPosition = new Point(newCursorXPosition, newCursorYPosition);
    }

    /// <summary>
    /// Recomputes the selection from the cursors each frame, so a Move call shows in
    /// SelectedTileName only after the next Update. A section cursor past the last group leaves
    /// SelectedTileGroup null, which Draw renders as an all-black tile grid.
    /// </summary>
    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        // We're treating the overall group as one array, and jumping to the tile name based on the TileCursorPosition's values.

        if (SectionCursorPosition.X > -1 && SectionCursorPosition.X < TileGroups.Count)
            SelectedTileGroup = TileGroups[SectionCursorPosition.X];
        else
            SelectedTileGroup = null;

        SelectedTileName = GetTileName(SectionCursorPosition, TileCursorPosition);
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        var textCursor = new Point(this.ContentBounds.X + 2, ContentBounds.Y + 2);
        spriteBatch.DrawString(Defaults.TextFont, "Sections:", textCursor.ToVector2(), Color.White);

        // Centres the 16 section cells in the content area, less the spacing: with 600 pixels of
        // content and 36-pixel cells, (600 - 16 * 36) / 2 - 2 = 10 pixels, which is added to the
        // text margin.
        var sectionCursorX = (this.ContentBounds.Width - Constants.SectionColumnCount * FullTileSize) / 2 - Constants.SectionSpacing;

        var sectionCursor = new Point(textCursor.X + sectionCursorX, textCursor.Y + Constants.TextHeight + Constants.SectionSpacing);
        for (var i = 0; i < Constants.SectionColumnCount; i++)
        {
            TileGroup group = null;

            if (i < TileGroups.Count)
                group = TileGroups[i];

            // draw white outline rectangle onto spritebatch
            var cellPosition = sectionCursor + new Point(FullTileSize * i, 0);

            // if current item in a row, draw a red outline and draw the actual name
            string outlineColor = SectionCursorPosition.X == i ? "red" : "white";

            // The frame is a whole cell filled with the "red" or "white" texture. The tile drawn 2
            // pixels inside covers its middle and leaves a 2-pixel border. These keys and "black"
            // must exist in GlobalObjects.Tiles.
            spriteBatch.Draw(GlobalObjects.Tiles[outlineColor], new Rectangle(cellPosition.X, cellPosition.Y, FullTileSize, FullTileSize), TileSourceRectangle, Color.White);

            // draw the actual tile
            var tileName = !string.IsNullOrEmpty(group?.ModelTile) ? group.ModelTile : "black";
            // A group is shown by its ModelTile; groups without one, and cells past the last
            // group, show the black texture.
            spriteBatch.Draw(GlobalObjects.Tiles[tileName], new Rectangle(cellPosition.X + Constants.TileSpacing, cellPosition.Y + Constants.TileSpacing, TileSize, TileSize), TileSourceRectangle, Color.White);
        }

        var tileLabelCursor = new Point(textCursor.X, sectionCursor.Y + FullTileSize + Constants.SectionSpacing * 2);
        spriteBatch.DrawString(Defaults.TextFont, "Tiles:", tileLabelCursor.ToVector2(), Color.White);

        // The tile grid shares the section row's X origin, so the 16 columns of both grids line
        // up.
        var tileCursor = new Point(sectionCursor.X, tileLabelCursor.Y + Constants.TextHeight + Constants.TileSpacing);

        for (var y = 0; y < Constants.TileRowCount; y++)
        {
            for (var x = 0; x < Constants.TileColumnCount; x++)
            {
                // flatten x,y coordinates into a 1D array index (16 columns per row)
                var tileIndex = y * Constants.TileColumnCount + x;

                var cellPosition = new Point(x * FullTileSize + tileCursor.X, y * FullTileSize + tileCursor.Y);

                var cursorColor = TileCursorPosition.X == x && TileCursorPosition.Y == y ? "red" : "white";

                spriteBatch.Draw(GlobalObjects.Tiles[cursorColor], new Rectangle(cellPosition.X, cellPosition.Y, FullTileSize, FullTileSize), TileSourceRectangle, Color.White);

                var tileName = "black";
                if (SelectedTileGroup != null)
                {
                    // Check if the index is within bounds of the tiles array and the tile is not null
                    if (tileIndex > -1 && tileIndex < SelectedTileGroup.Tiles.Count && !string.IsNullOrEmpty(SelectedTileGroup.Tiles[tileIndex]))
                        tileName = SelectedTileGroup.Tiles[tileIndex];
                }
                // Drawn inset like the section cells; empty, null or out-of-range entries stay
                // black.
                spriteBatch.Draw(GlobalObjects.Tiles[tileName], new Rectangle(cellPosition.X + Constants.TileSpacing, cellPosition.Y + Constants.TileSpacing, TileSize, TileSize), TileSourceRectangle, Color.White);
            }
        }

        // window border
        base.Draw(spriteBatch);
    }
}
