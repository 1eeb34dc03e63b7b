/*
 * Runs the map editor screen for one World: a grid of tiles on the left and a side column on the
 * right. Update either scrolls the viewport or moves a cursor inside it, depending on a toggle
 * key. In cursor mode it paints floor textures, rotates tiles, marks tiles blocked or walkable,
 * and opens an action editor for the tile under the cursor. The tile selection and details panels
 * share the side column with a minimap, and only one set is drawn at a time. flipMap writes a
 * transposed copy of the map to a new file.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Model;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Common.IO;
using Bradario.Fentedex.Editor.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Bradario.Fentedex.Editor
{
    public class ViewMapView : View
    {
        private ViewMapView()
        {
        }

        /// <summary>
        /// World must be assigned before the tile source rectangle and the layout below, because
        /// both read World.TileSize.
        /// </summary>
        public ViewMapView(World world)
        {
            Console.WriteLine("Start loading control scheme");
            ControlScheme = View.DefaultControlScheme.Clone();
            ControlScheme[Key.R] = KeyType.Rotate;
            ControlScheme[Key.P] = KeyType.Paint;
            ControlScheme[Key.Space] = KeyType.CursorToggle;
            ControlScheme[Key.B] = KeyType.Block;
            ControlScheme[Key.Up] = KeyType.MenuUp;
            ControlScheme[Key.Down] = KeyType.MenuDown;
            ControlScheme[Key.E] = KeyType.EditCell;
            ControlScheme[Key.Left] = KeyType.MenuLeft;
            ControlScheme[Key.Right] = KeyType.MenuRight;
            // W moves up, as A, S and D move left, down and right.
            ControlScheme[Key.W] = KeyType.Up;
            ControlScheme[Key.Escape] = KeyType.MenuOpen;
            Console.WriteLine("Finished loading control scheme");
            Console.WriteLine("Start loading settings");
            UpdateWhenNotFront = false;
            World = world;
            Position = new Point(0, 0);
            CursorPosition = new Point(0, 0);
            TileCountX = 20;
            TileCountY = 20;
            IsCursorActive = false;
            TileSourceRectangle = new Rectangle(0, 0, World.TileSize, World.TileSize);
            SelectedTileGroupIndex = 0;
            SelectedTileGroupIndex = 0;
            MovingDirection = 0;
            MovingTimeout = 0;
            Console.WriteLine("Finished loading settings");
            
            // With a TileSize of 32 the width is 22*32 + 16 + 17*36 = 1332 and the height is 104 +
            // 32*20 = 744. The map area is the 20 visible columns plus one tile of margin on each
            // side.
            FullScreenSize = new Size((TileCountX+2)*World.TileSize + (Constants.ScreenWidthBuffer+(17*(World.TileSize+4))), Constants.ScreenHeightBuffer+(World.TileSize*20));

            // With a TileSize of 32 this gives 1332 - 23*32 = 596. The panel starts at x = 704, so
            // it ends at 1300 and leaves a one-tile margin on the right. Its height is 744 - 28 =
            // 716.
            int tileDetailsViewWidth = FullScreenSize.Width - (TileCountX+3)*World.TileSize;
            Rectangle sidePanelBounds = new Rectangle(World.TileSize * (TileCountX+2), 14, tileDetailsViewWidth, FullScreenSize.Height-28);
            // Zero-sized bounds are kept when there is no tile sections file, so the details panel
            // starts at the top of the column.
            Rectangle tileSelectionViewBounds = new Rectangle(sidePanelBounds.X, sidePanelBounds.Y, 0, 0);

            int componentSpacing = World.TileSize;
            int previousComponentHeight = 0;
            // If TileSections.json is missing, TileSelectionView stays null and the details panel
            // takes the whole side column; every use of TileSelectionView allows for null.
            if (File.Exists(Constants.TileSectionsFilePath))
            {
                List<TileGroup> tileGroups = new List<TileGroup>();
                string tileSectionsFileText = string.Empty;
                // FileShare.ReadWrite lets the file be read even while another process has it open
                // for writing.
                using (StreamReader reader = new StreamReader(new FileStream(Constants.TileSectionsFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    tileSectionsFileText = reader.ReadToEnd();
                }
                tileGroups = JsonSerializer.Deserialize<List<TileGroup>>(tileSectionsFileText);

                // With a TileSize of 32 the selection panel is 90 + 128 = 218 high. The details
                // panel then starts 218 + 32 = 250 lower, at y = 264, and is 716 - 250 = 466 high.
                tileSelectionViewBounds = new Rectangle(sidePanelBounds.X, sidePanelBounds.Y, sidePanelBounds.Width, 90 + world.TileSize * 4);
                TileSelectionView = new TileSelectionView(tileSelectionViewBounds, World.TileSize, tileGroups);
                previousComponentHeight = (tileSelectionViewBounds.Height + componentSpacing);
            }
            Rectangle TileDetailsViewBounds = new Rectangle(sidePanelBounds.X, sidePanelBounds.Y + previousComponentHeight, sidePanelBounds.Width, sidePanelBounds.Height-previousComponentHeight);
            TileDetailsView = new TileDetailsView(TileDetailsViewBounds, world);
            TileDetailsView.WithSelectedTile(TileSelectionView?.SelectedTileName ?? string.Empty);


            // The minimap window covers the whole side panel. Draw shows it only when the cursor
            // is off and shows the selection and details panels only when the cursor is on, so the
            // two sets take turns in the same space.
            MiniMapWindow = new WindowView(sidePanelBounds, Color.LightGray, Color.Transparent);
            MiniMapView = new MiniMapView(MiniMapWindow.ContentBounds, world);
            // The three overlay positions are centred horizontally and placed 92 pixels from the
            // top.
            MainMenuViewPosition = new Point((FullScreenSize.Width - MainMenuView.Size.Width) / 2, 92);
            ManageRequirementsPosition = new Point((FullScreenSize.Width - RequirementManagementView.Size.Width) / 2, 92);
            ActionManagementPosition = new Point((FullScreenSize.Width - ActionManagementView.Size.Width) / 2, 92);

        }
        public Size FullScreenSize { get; set; }
        public Point MainMenuViewPosition { get; set; }
        public Point ManageRequirementsPosition { get; set; }
        public Point ActionManagementPosition { get; set; }
        private MainMenuView MainMenuView { get; set; }
        public TileSelectionView TileSelectionView { get; private set; }
        private TileDetailsView TileDetailsView { get; set; }
        private MiniMapView MiniMapView { get; set; }
        private WindowView MiniMapWindow { get; set; }
        public World World { get; private set; }
        /// <summary>
        /// Position is the map tile at the top-left of the viewport. CursorPosition is measured
        /// from that tile, so it ranges over the visible grid, not the whole map.
        /// </summary>
        private Point Position { get; set; }
        private Point CursorPosition { get; set; }
        private Rectangle TileSourceRectangle { get; set; }
        private int TileCountX { get; set; }
        private int TileCountY { get; set; }
        private bool IsCursorActive { get; set; }
        private int SelectedTileGroupIndex { get; set; }
        private int SelectedTileIndex { get; set; }
        private bool IsCtrlPressed { get; set; }
        private bool IsPainting { get; set; }
        private bool IsPaintingWalkable { get; set; }
        private bool WalkablePaintValue { get; set; }
        /// <summary>
        /// Holds the held movement keys as combined flags. MovingTimeout counts the Update calls
        /// left until the next repeated step.
        /// </summary>
        private Direction MovingDirection { get; set; }
        private int MovingTimeout { get; set; }

        /// <summary>
        /// Keeps the viewport inside the map. For a map 50 wide, x stays within 0 to 30. The lower
        /// bound is checked second, so a map narrower than 20 columns gives a negative maximum and
        /// x ends at 0.
        /// </summary>
        private Point ClampMapPosition(int newX, int newY)
        {
            int x = newX;
            int y = newY;

            int maxX = World.Map.Width - TileCountX;
            if (x > maxX)
            {
                x = maxX;
            }
            if (x < 0)
            {
                x = 0;
            }

            int maxY = World.Map.Height - TileCountY;
            if (y > maxY)
            {
                y = maxY;
            }
            if (y < 0)
            {
                y = 0;
            }

            return new Point(x, y);
        }
        /// <summary>
        /// Keeps the cursor on a visible cell. For a map 12 wide, x stays within 0 to 11 even
        /// though the viewport has 20 columns.
        /// </summary>
        private Point ClampCursorPosition(int newX, int newY)
        {
            int x = newX;
            int y = newY;
            // A map smaller than the viewport shows only its own columns and rows.
            int columns = Math.Min(TileCountX, World.Map.Width);
            int rows = Math.Min(TileCountY, World.Map.Height);

            if (x < 0)
            {
                x = 0;
            }
            else if (x >= columns)
            {
                x = columns - 1;
            }

            if (y < 0)
            {
                y = 0;
            }
            else if (y >= rows)
            {
                y = rows - 1;
            }

            return new Point(x, y);
        }
        /// <summary>
        /// Transposes the map, so the tile at row i and column j becomes row j and column i, and
        /// the new map is built with height and width swapped. Only FloorTextureName is copied into
        /// each new tile, and WalkableRequirements is set to null. The JSON goes to the name
        /// FileHelpers.GetUniqueFilename returns for the current file name, and a popup then
        /// reports the new map.
        /// </summary>
        private void flipMap()
        {
            Map editMap = new Map(World.Map.Height, World.Map.Width, null);
            editMap.Name = World.Map.Name;
            editMap.Description = World.Map.Description;

            List<List<Tile>> flippedTiles = new List<List<Tile>>();
            for (int i = 0; i < World.Map.Tiles.Count; i++)
            {
                for (int j = 0; j < World.Map.Tiles[i].Count; j++)
                {
                    // Output rows are created as the first input row reaches each column, so row j
                    // exists before tiles are added to it.
                    if (j >= flippedTiles.Count)
                    {
                        flippedTiles.Add(new List<Tile>());
                    }
                    flippedTiles[j].Add(new Tile(World.Map.Tiles[i][j].FloorTextureName) { WalkableRequirements = null });

                }
            }
            editMap.Tiles = flippedTiles;

            string uniqueName = FileHelpers.GetUniqueFilename(World.Map.FileName);

            string mapJson = JsonSerializer.Serialize(editMap);
            using (StreamWriter mapFile = new StreamWriter(new FileStream(uniqueName, FileMode.Create, FileAccess.ReadWrite)))
            {
                mapFile.Write(mapJson);
            }

            WindowedTextView mapCreatedWindow = new WindowedTextView(GlobalObjects.Fonts["SmallMenuFont"], new Rectangle(250, 275, 200, 150), Color.Blue, Color.Black, Color.DarkGray);
            mapCreatedWindow.DisplayText("Map created!");
            Game.ActiveViews.Add(mapCreatedWindow);
        }

        public override void Activate()
        {
            // The screen is resized to this view's full size before base activation.
            Game.SetScreenSize(FullScreenSize.Width, FullScreenSize.Height);
            base.Activate();
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            if (pressedKeys.Contains(KeyType.CursorToggle))
            {
                IsCursorActive = !IsCursorActive;
            }
            if (pressedKeys.Contains(KeyType.ControlModifier))
            {
                IsCtrlPressed = true;
            }
            if (releasedKeys.Contains(KeyType.ControlModifier))
            {
                IsCtrlPressed = false;
            }

            int posX;
            int posY;
            if (IsCursorActive)
            {
                posX = CursorPosition.X;
                posY = CursorPosition.Y;
            }
            else
            {
                posX = Position.X;
                posY = Position.Y;
            }
            // Holding Ctrl moves the cursor 5 cells or the viewport 20 tiles per step; without
            // Ctrl each step is 1.
            int movespeed;
            if (IsCtrlPressed)
            {
                if (IsCursorActive)
                {
                    movespeed = 5;
                }
                else
                {
                    movespeed = 20;
                }
            }
            else
            {
                movespeed = 1;
            }

            // Presses set direction flags and releases toggle them off, so diagonals combine, for
            // example Up and Left together.
            if (pressedKeys.Contains(KeyType.Up))
            {
                MovingDirection |= Direction.Up;
            }
            if (pressedKeys.Contains(KeyType.Down))
            {
                MovingDirection |= Direction.Down;
            }
            if (pressedKeys.Contains(KeyType.Left))
            {
                MovingDirection |= Direction.Left;
            }
            if (pressedKeys.Contains(KeyType.Right))
            {
                MovingDirection |= Direction.Right;
            }
            if (releasedKeys.Contains(KeyType.Up))
            {
                MovingDirection ^= Direction.Up;
            }
            if (releasedKeys.Contains(KeyType.Down))
            {
                MovingDirection ^= Direction.Down;
            }
            if (releasedKeys.Contains(KeyType.Left))
            {
                MovingDirection ^= Direction.Left;
            }
            if (releasedKeys.Contains(KeyType.Right))
            {
                MovingDirection ^= Direction.Right;
            }

            // A step happens only when the timeout is 0, after which it is reset to 3 and reduced
            // to 2. Holding a key therefore moves on the 1st, 4th, 7th and later calls. With no
            // direction held the timeout is cleared, so the next press moves at once.
            if (MovingDirection != 0)
            {
                if (MovingTimeout == 0)
                {
                    MovingTimeout = Defaults.MovementDelay;
                    if (MovingDirection.HasFlag(Direction.Left))
                    {
                        posX -= movespeed;
                    }
                    if (MovingDirection.HasFlag(Direction.Right))
                    {
                        posX += movespeed;
                    }
                    if (MovingDirection.HasFlag(Direction.Up))
                    {
                        posY -= movespeed;
                    }
                    if (MovingDirection.HasFlag(Direction.Down))
                    {
                        posY += movespeed;
                    }
                }
                MovingTimeout--;
            }
            else
            {
                MovingDirection = 0;
                MovingTimeout = 0;
            }

            Point selectedTileCoordinates = new Point(-1, -1);
            // The cursor is relative to the viewport, so the map tile is the sum. With the
            // viewport at (30,10) and the cursor at (4,2) the tile is (34,12). In viewport mode
            // the details panel gets (-1,-1) instead.
            if (IsCursorActive)
            {
                CursorPosition = ClampCursorPosition(posX, posY);
                selectedTileCoordinates = CursorPosition + Position;
            }
            else
            {
                Position = ClampMapPosition(posX, posY);
                // The minimap highlight matches the visible area and is narrowed for maps smaller
                // than the viewport.
                MiniMapView.SelectedRegion = new Rectangle(Position.X, Position.Y, Math.Min(TileCountX, World.Map.Width), Math.Min(TileCountY, World.Map.Height));
            }
            TileDetailsView.Coordinates = selectedTileCoordinates;

            if (IsCursorActive)
            {
                // Tiles are indexed by row (Y) first, then column (X).
                Tile selectedTile = World.Map.Tiles[selectedTileCoordinates.Y][selectedTileCoordinates.X];
                // Changing the section or tile stops painting, so it resumes only when Paint is
                // pressed again.
                if (pressedKeys.Contains(KeyType.MenuLeft))
                {
                    TileSelectionView?.MoveSectionCursor(-1);
                    IsPainting = false;
                }
                if (pressedKeys.Contains(KeyType.MenuRight))
                {
                    TileSelectionView?.MoveSectionCursor(1);
                    IsPainting = false;
                }
                if (pressedKeys.Contains(KeyType.MenuUp))
                {
                    TileSelectionView?.MoveTileCursor(-1);
                    IsPainting = false;
                }
                if (pressedKeys.Contains(KeyType.MenuDown))
                {
                    TileSelectionView?.MoveTileCursor(1);
                    IsPainting = false;
                }
                if (pressedKeys.Contains(KeyType.Rotate))
                {
                    if (selectedTile.RotationAmount == Rotation.ThreeQuarters)
                    {
                        selectedTile.RotationAmount = Rotation.None;
                    }
                    else
                    {
                        // Steps to the next Rotation value and wraps from ThreeQuarters back to None.
                        // This assumes the values are consecutive integers. RotationAmount must
                        // not be null.
                        selectedTile.RotationAmount = selectedTile.RotationAmount.Value + 1;
                    }
                }
                // Texture painting and walkability painting cannot both start. Each stays on while
                // its key is held and applies to every tile the cursor passes over.
                if (!IsPaintingWalkable && pressedKeys.Contains(KeyType.Paint))
                {
                    IsPainting = true;
                }
                if (releasedKeys.Contains(KeyType.Paint))
                {
                    IsPainting = false;
                }

                // Paint is checked above, so texture painting applies on the same Update as the
                // key press.
                if (IsPainting)
                {
                    if (!string.IsNullOrEmpty(TileSelectionView?.SelectedTileName))
                    {
                        selectedTile.FloorTextureName = TileSelectionView.SelectedTileName;
                    }
                }
                else if (IsPaintingWalkable)
                {
                    selectedTile.WalkableRequirements.Clear();
                    if (WalkablePaintValue)
                    {
                        selectedTile.WalkableRequirements.Add(new ImpossibleRequirement());
                    }
                }

                TileSelectionView?.Update(gameTime, pressedKeys, releasedKeys);
                // The details panel is re-synced after the selection panel updates, so it shows
                // the tile chosen this frame.
                TileDetailsView.WithSelectedTile(TileSelectionView?.SelectedTileName ?? string.Empty);
                // The target value comes from the tile under the cursor: a tile with no
                // requirements makes the stroke block tiles, and any other tile makes it clear
                // them. This check runs after the walkability block above, so painting starts on
                // the next Update.
                if (!IsPainting && pressedKeys.Contains(KeyType.Block))
                {
                    IsPaintingWalkable = true;
                    WalkablePaintValue = (selectedTile.WalkableRequirements.Count == 0);
                }
                if (releasedKeys.Contains(KeyType.Block))
                {
                    IsPaintingWalkable = false;
                }

                if (pressedKeys.Contains(KeyType.EditCell))
                {
                    // Opens the action editor as an overlay for the tile under the cursor, passing
                    // the map's text scripts along with it.
                    Game.ActiveViews.Add(new ActionManagementView(new Rectangle(ActionManagementPosition.X, ActionManagementPosition.Y, ActionManagementView.Size.Width, ActionManagementView.Size.Height), selectedTile, World.Map.TextScripts));
                }
                TileDetailsView.Update(gameTime, pressedKeys, releasedKeys);
            }

            if (pressedKeys.Contains(KeyType.MenuOpen))
            {
                // The main menu gets this view and a callback that deactivates it.
                Game.ActiveViews.Add(new MainMenuView(new Rectangle(MainMenuViewPosition.X, MainMenuViewPosition.Y, MainMenuView.Size.Width, MainMenuView.Size.Height), this, () =>
                {
                    Deactivate();
                }));
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The grid is drawn one tile in from the top-left corner of the screen.
            Point mapPosition = new Point(World.TileSize, World.TileSize);
            // ClampMapPosition keeps the viewport inside the map; a map smaller than the viewport
            // draws only the rows and columns it has.
            for (int y = 0; y < TileCountY && Position.Y + y < World.Map.Height; y++)
            {
                int positionY = Position.Y + y;
                List<Tile> tiles = World.Map.Tiles[positionY];
                int screenY = mapPosition.Y + (y * World.TileSize);
                for (int x = 0; x < TileCountX && Position.X + x < World.Map.Width; x++)
                {
                    int positionX = Position.X + x;
                    Tile tile = tiles[positionX];
                    int screenX = mapPosition.X + (x * World.TileSize);

                    // Tiles with no texture name are drawn with the "black" texture.
                    string textureName = string.IsNullOrEmpty(tile.FloorTextureName) ? "black" : tile.FloorTextureName;
                    // The rectangle is shifted by half a tile because the draw origin is the
                    // tile's centre, so rotation pivots there. With a TileSize of 32 and x = 0,
                    // the rectangle starts at 48, and the origin of 16 puts the tile's left edge
                    // at 32.
                    Rectangle displayRectangle = new Rectangle(screenX + World.TileSize / 2, screenY + World.TileSize / 2, World.TileSize, World.TileSize);
                    spriteBatch.Draw(GlobalObjects.Tiles[textureName], displayRectangle, TileSourceRectangle, Color.White, RotationAdapter.ToRadians(tile.RotationAmount.Value), new Vector2(World.TileSize / 2, World.TileSize / 2), SpriteEffects.None, 1);
                    if (IsCursorActive)
                    {
                        if (CursorPosition.Y == y && CursorPosition.X == x)
                        {
                            // The highlight is drawn with a zero origin, so the half-tile shift is
                            // removed again.
                            Rectangle selectionDisplayRectangle = new Rectangle(displayRectangle.X - World.TileSize / 2, displayRectangle.Y - World.TileSize / 2, displayRectangle.Width, displayRectangle.Height);
                            spriteBatch.Draw(GlobalObjects.Tiles["selection"], selectionDisplayRectangle, TileSourceRectangle, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
                        }
                    }
                }
            }
            // The tile panels are shown in cursor mode and the minimap in viewport mode.
            if (IsCursorActive)
            {
                if (TileSelectionView != null)
                {
                    TileSelectionView.Draw(spriteBatch);
                }
                TileDetailsView.Draw(spriteBatch);
            }
            else
            {
                MiniMapView.Draw(spriteBatch);
                MiniMapWindow.Draw(spriteBatch);
            }

            if (MainMenuView != null)
            {
                MainMenuView.Draw(spriteBatch);
            }
        }

        private class Constants
        {
            public const int ScreenWidthBuffer = 16;
            public const int ScreenHeightBuffer = 104;

            /// <summary>
            /// A relative path, so the file is looked up from the process's working directory.
            /// </summary>
            public const string TileSectionsFilePath = "TileSections.json";
        }
        private class Defaults
        {
            /// <summary>
            /// The number of Update calls between repeated movement steps while a direction is
            /// held.
            /// </summary>
            public const int MovementDelay = 3;
        }
    }
}
