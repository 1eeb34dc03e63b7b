/*
 * Keeps a tile grid as a list of rows indexed [y][x], with height as the row count and width read
 * from the first row. Fill rebuilds the grid from scratch, while Resize rounds the requested size
 * up to multiples of 20 and then grows or trims rows before columns, padding with clones of a fill
 * tile. The world constructor starts from a one-tile grid.
 */
using Microsoft.Xna.Framework;

namespace Bradario.Fentedex.Model;

public class Map
{
    public Map()
    {
        Tiles = new List<List<Tile>>();
    }

    /// <summary>
    /// Starts with one row holding one clone of the fill tile, so the map is one tile wide and high
    /// and not empty.
    /// </summary>
    private Map(Tile fillTile)
    {
        Tiles = new List<List<Tile>> { new List<Tile> { fillTile.Clone() } };
        FillTile = fillTile;
    }

    public Map(World world) : this(world.FillTile)
    {
        World = world;
    }

    /// <summary>
    /// A height by width map of clones of the fill tile; with no fill tile, of empty tiles.
    /// </summary>
    public Map(int height, int width, Tile fillTile)
    {
        FillTile = fillTile ?? Tile.Empty;
        Tiles = new List<List<Tile>>();
        TextScripts = new List<TextScript>();
        Fill(height, width, FillTile);
    }

    public static Map Empty { get { return new Map(); } }

    public bool IsEmpty
    {
        get
        {
            bool ret = false;
            // A map counts as empty only when it has no rows.
            if (Tiles.Count == 0)
            {
                ret = true;
            }
            return ret;
        }
    }

    public World World { get; set; }

    public string Name { get; set; }

    public string FileName { get; set; }

    public string Description { get; set; }

    public int MapSize { get; set; }

    public int Height { get { return Tiles.Count; } }

    /// <summary>
    /// Width comes from the first row only, so every row is expected to hold the same number of
    /// tiles.
    /// </summary>
    public int Width
    {
        get
        {
            int ret = 0;
            if (Tiles.Count > 0)
            {
                ret = Tiles[0].Count;
            }
            return ret;
        }
    }

    public List<List<Tile>> Tiles { get; set; }

    public List<TextScript> TextScripts { get; set; }

    public Point StartingPoint { get; set; }

    public Tile FillTile { get; set; }

    public bool IsSmoothScrolling { get; set; }

    public int WalkingSpeed { get; set; }

    private void ResizeRows(int rowCountModification)
    {
        if (rowCountModification < 0)
        {
            RemoveRows(Math.Abs(rowCountModification));
        }
        else if (rowCountModification > 0)
        {
            AddRows(rowCountModification);
        }
    }

    private void ResizeColumns(int columnCountModification)
    {
        if (columnCountModification < 0)
        {
            RemoveColumns(Math.Abs(columnCountModification));
        }
        else if (columnCountModification > 0)
        {
            AddColumns(columnCountModification);
        }
    }

    private void AddRows(int rowCount)
    {
        AddRows(rowCount, FillTile);
    }

    private void AddRows(int rowCount, Tile fillTile)
    {
        for (int i = 0; i < rowCount; i++)
        {
            Tiles.Add(new List<Tile>());
            // Height - 1 is the row just appended; Width still reads the first row, so new rows
            // match the existing width, or stay empty when the grid started with no rows.
            int index = Height - 1;
            Tiles[index].Capacity = Width;
            for (int x = 0; x < Width; x++)
            {
                Tiles[index].Add(fillTile.Clone());
            }
        }
    }

    private void RemoveRows(int rowCount)
    {
        // Removing as many rows as exist, or more, empties the grid instead of passing RemoveRange
        // a range past the start.
        if (rowCount >= Height)
        {
            Tiles.Clear();
            return;
        }
        // Trims from the bottom: with 60 rows and 25 to remove, rows 35 through 59 go.
        Tiles.RemoveRange(Height - rowCount, rowCount);
    }

    private void AddColumns(int columnCount)
    {
        AddColumns(columnCount, FillTile);
    }

    private void AddColumns(int columnCount, Tile fillTile)
    {
        int newWidth = Width + columnCount;
        foreach (List<Tile> row in Tiles)
        {
            row.Capacity = newWidth;
            // Clone is called once per added cell, so the fill tile itself is never placed in a
            // row.
            row.AddRange(Enumerable.Repeat(fillTile, columnCount).Select(t => t.Clone()));
        }
    }

    private void RemoveColumns(int columnCount)
    {
        // Removing every column clears all rows as well, so Height drops to zero.
        if (Width <= columnCount)
        {
            Tiles.Clear();
            return;
        }

        // Width is captured first because it reads the first row, which the loop shortens on its
        // first pass.
        int width = Width;
        foreach (List<Tile> row in Tiles)
        {
            row.RemoveRange(width - columnCount, columnCount);
        }
    }

    public void Fill(int height, int width)
    {
        Fill(height, width, FillTile);
    }

    public void Fill(int height, int width, Tile fillTile)
    {
        // Existing rows are discarded; the new grid is height rows of width cells, with one Clone
        // per cell.
        Tiles.Clear();
        Tiles.Capacity = height;
        for (int rowCount = 0; rowCount < height; rowCount++)
        {
            var row = new List<Tile>();
            row.Capacity = width;
            for (int cellCount = 0; cellCount < width; cellCount++)
            {
                row.Add(fillTile.Clone());
            }
            Tiles.Add(row);
        }
    }

    public void Resize(int newHeight, int newWidth)
    {
        Resize(newHeight, newWidth, FillTile);
    }

    public void Resize(int newHeight, int newWidth, Tile fillTile)
    {
        // Rounds up to the next multiple of 20: a width of 45 has remainder 5, so it becomes 45 +
        // 15 = 60, while 40 stays 40.
        int adjustedWidth = newWidth % 20 != 0 ? newWidth + (20 - (newWidth % 20)) : newWidth;
        int adjustedHeight = newHeight % 20 != 0 ? newHeight + (20 - (newHeight % 20)) : newHeight;

        int newColumnsCount = adjustedWidth - Width;
        int newRowCount = adjustedHeight - Height;

        // Rows change before columns, so added rows take the old width and ResizeColumns then
        // widens them along with the rest.
        ResizeRows(newRowCount);
        ResizeColumns(newColumnsCount);
    }

    public void RemoveExtraneousObjects()
    {

    }
}
