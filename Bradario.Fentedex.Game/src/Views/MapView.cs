/*
 * Runs the overworld screen: it keeps the party's position on a tile map split into square
 * sections of MapSize tiles, turns arrow keys into queued tile actions, and draws the section the
 * party is in. Each Update works in global tile coordinates, built from the section index and the
 * position inside it, then splits the result back into those two values at the end. Moves,
 * teleports, waits and text windows all pass through one action queue that persists across frames,
 * so a tile's actions run in order after the steps toward it. Menu and Accept push other views
 * onto the game's active view list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System.Collections.Generic;
using System.Linq;

namespace Bradario.Fentedex.Game.Views
{
    public class MapView : View
    {
        /// <summary>
        /// Sets up the state both constructors need: an empty action queue and no pending wait.
        /// </summary>
        private MapView()
        {
            this.QueuedActions = new Queue<TileAction>();
            this.WaitFramesRemaning = 0;
        }

        public MapView(World world, int mapSize, Point startingLocation)
            : this()
        {
            this.World = world;
            this.MapSize = mapSize;
            this.StartingLocation = startingLocation;
            // Splits the global start into a section index and an offset inside it; with MapSize
            // 16, start (37, 5) gives section (2, 0) and local position (5, 5).
            this.CurrentMapLocation = new Point(startingLocation.X / this.MapSize, startingLocation.Y / this.MapSize);
            this.CurrentLocation = new Point(startingLocation.X % this.MapSize, startingLocation.Y % this.MapSize);
            // The party sprite starts facing right; horizontal moves in Update swap it between the
            // left and right textures.
            this.PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
            // Every texture is sampled from its top-left TileSize square, for floors and the party
            // sprite alike.
            this.TileSourceRectangle = new Rectangle(0, 0, this.World.TileSize, this.World.TileSize);
        }

        /// <summary>
        /// Source of the tile grid, tile size and text scripts; Tiles is indexed row first, as
        /// Tiles[y][x].
        /// </summary>
        protected World World { get; set; }

        /// <summary>
        /// Width and height of one section in tiles; also the number of rows and columns Draw
        /// renders.
        /// </summary>
        protected int MapSize { get; set; }

        /// <summary>
        /// Global starting position in tiles, kept as given.
        /// </summary>
        protected Point StartingLocation { get; set; }

        /// <summary>
        /// Index of the section being shown, counted in sections rather than tiles.
        /// </summary>
        protected Point CurrentMapLocation { get; set; }

        /// <summary>
        /// Party position inside the current section, each coordinate in 0 to MapSize - 1.
        /// </summary>
        protected Point CurrentLocation { get; set; }

        /// <summary>
        /// Sprite drawn for the party at CurrentLocation, swapped on horizontal moves.
        /// </summary>
        protected Texture2D PartyTexture { get; set; }

        /// <summary>
        /// While set, a step is queued whatever the target tile's walkability.
        /// </summary>
        protected bool IsFlying { get; set; }

        /// <summary>
        /// Holds actions across frames; while it is not empty, Update takes no new directional
        /// input and keeps draining it instead.
        /// </summary>
        protected Queue<TileAction> QueuedActions { get; private set; }

        /// <summary>
        /// Number of coming frames during which Update does nothing except handle the Menu and
        /// Action keys.
        /// </summary>
        protected int WaitFramesRemaning { get; set; }

        protected Rectangle TileSourceRectangle { get; set; }

        private Point TranslateMapCoordinatesToGlobal(Point mapPosition, Point position)
        {
            // Inverse of the split done in the constructor and at the end of Update: section (2,
            // 0) and local (5, 5) with MapSize 16 give global (37, 5).
            return new Point(mapPosition.X * this.MapSize + position.X, mapPosition.Y * this.MapSize + position.Y);
        }

        public override void Activate()
        {
            // Only the active flag is set; position, queue and wait count stay as they were.
            this.IsActive = true;
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            if (pressedKeys.Contains(KeyType.Menu))
            {
                // The start menu is added before this view deactivates and the frame ends, so no
                // movement or action runs on the frame Menu is pressed.
                this.Game.ActiveViews.Add(new StartMenuView());
                this.Deactivate();
                return;
            }

            // Flying holds from the frame Action is pressed until the frame it is released, and
            // is read on every frame, so a release during a wait or a queued move is not missed.
            if (pressedKeys.Contains(KeyType.Action) == true)
            {
                this.IsFlying = true;
            }
            if (releasedKeys.Contains(KeyType.Action) == true)
            {
                this.IsFlying = false;
            }

            // A Wait action puts the whole screen on hold, including movement and the party menu,
            // for that many frames; the Menu key is checked above and still works.
            if (this.WaitFramesRemaning == 0)
            {
                // All movement in this frame is done on global coordinates, so a step can cross a
                // section edge; the split back into section and local position happens at the end.
                Point globalLocation = this.TranslateMapCoordinatesToGlobal(this.CurrentMapLocation, this.CurrentLocation);

                if (this.QueuedActions.Count == 0)
                {
                    // Starts as no direction; the pressed arrows are combined as flags and the
                    // target is offset once per arrow, so Left plus Up aims at the diagonal tile.
                    Direction? walkDirection = 0;
                    int walkToX = globalLocation.X;
                    int walkToY = globalLocation.Y;
                    if (pressedKeys.Contains(KeyType.Left) == true)
                    {
                        walkDirection |= Direction.Left;
                        walkToX -= 1;
                    }
                    if (pressedKeys.Contains(KeyType.Right) == true)
                    {
                        walkDirection |= Direction.Right;
                        walkToX += 1;
                    }
                    if (pressedKeys.Contains(KeyType.Up) == true)
                    {
                        walkDirection |= Direction.Up;
                        walkToY -= 1;
                    }
                    if (pressedKeys.Contains(KeyType.Down) == true)
                    {
                        walkDirection |= Direction.Down;
                        walkToY += 1;
                    }

                    // A step is considered only when an arrow is down and the target lies inside
                    // the map; rows can differ in length, so the column is checked against the
                    // target row.
                    if (walkDirection != 0
                        && this.World.Map.Tiles != null && walkToY >= 0 && this.World.Map.Tiles.Count > walkToY
                        && this.World.Map.Tiles[walkToY] != null && walkToX >= 0 && this.World.Map.Tiles[walkToY].Count > walkToX
                    )
                    {
                        Tile tile = this.World.Map.Tiles[walkToY][walkToX];
                        // Walkability is tested once, for the final target only, using an empty
                        // party member.
                        if (this.IsFlying == true || tile.IsWalkable(PartyMember.Empty))
                        {
                            // One single-tile move is queued per pressed direction, in the order
                            // left, right, up, down; pressing Left and Right at x = 5 queues both,
                            // ending back at x = 5 facing right.
                            if (walkDirection.Value.HasFlag(Direction.Left))
                            {
                                this.QueuedActions.Enqueue(new MoveTileAction()
                                {
                                    Direction = Direction.Left,
                                    Amount = 1
                                });
                            }
                            if (walkDirection.Value.HasFlag(Direction.Right))
                            {
                                this.QueuedActions.Enqueue(new MoveTileAction()
                                {
                                    Direction = Direction.Right,
                                    Amount = 1
                                });
                            }
                            if (walkDirection.Value.HasFlag(Direction.Up))
                            {
                                this.QueuedActions.Enqueue(new MoveTileAction()
                                {
                                    Direction = Direction.Up,
                                    Amount = 1
                                });
                            }
                            if (walkDirection.Value.HasFlag(Direction.Down))
                            {
                                this.QueuedActions.Enqueue(new MoveTileAction()
                                {
                                    Direction = Direction.Down,
                                    Amount = 1
                                });
                            }
                        }

                        // The target tile's own actions are queued after the moves whether or not
                        // the party may enter it; they are reached only through a directional
                        // press that aims inside the map.
                        if(tile.TileActions.Count > 0)
                        {
                            foreach (var action in tile.TileActions)
                            {
                                this.QueuedActions.Enqueue(action);
                            }
                        }
                    }
                }

                // Drains the queue in this same frame, so a step takes effect on the frame its key
                // is pressed; an action flagged to break stops the drain and leaves the rest for
                // the next frame that is not waiting.
                while (this.QueuedActions.Count > 0)
                {
                    TileAction currentAction = this.QueuedActions.Dequeue();
                    switch (currentAction.Type)
                    {
                        case TileActionType.Move:
                            {
                                MoveTileAction actionObject = (MoveTileAction)currentAction;
                                // Each move starts from the position left by the previous action,
                                // so queued diagonal steps apply one after the other: from (3, 3),
                                // Left then Up passes (2, 3) and ends at (2, 2).
                                Point newLocation = globalLocation;
                                switch (actionObject.Direction)
                                {
                                    case Direction.Up:
                                        newLocation.Y -= actionObject.Amount;
                                        break;
                                    case Direction.Down:
                                        newLocation.Y += actionObject.Amount;
                                        break;
                                    case Direction.Left:
                                        this.PartyTexture = GlobalObjects.CharacterTextures["FighterLeft"];
                                        newLocation.X -= actionObject.Amount;
                                        break;
                                    case Direction.Right:
                                        this.PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
                                        newLocation.X += actionObject.Amount;
                                        break;
                                    case Direction.None:
                                        break;
                                    default:
                                        break;
                                }

                                // Only map bounds are checked here, not walkability; a move that
                                // would leave the map is dropped and the position stays.
                                if (newLocation.Y >= 0 && this.World.Map.Tiles.Count > newLocation.Y
                                    && this.World.Map.Tiles[newLocation.Y] != null && newLocation.X >= 0 && this.World.Map.Tiles[newLocation.Y].Count > newLocation.X)
                                {
                                    globalLocation = newLocation;
                                }

                                break;
                            }
                        case TileActionType.MoveTo:
                            {
                                MoveToTileAction actionObject = (MoveToTileAction)currentAction;
                                // MoveTo carries an absolute global tile; a target outside the map
                                // is ignored.
                                if (actionObject.NewY >= 0 && this.World.Map.Tiles.Count > actionObject.NewY
                                    && this.World.Map.Tiles[actionObject.NewY] != null && actionObject.NewX >= 0 && this.World.Map.Tiles[actionObject.NewY].Count > actionObject.NewX)
                                {
                                    globalLocation = new Point(actionObject.NewX, actionObject.NewY);
                                }

                                break;
                            }
                        case TileActionType.Wait:
                            {
                                WaitTileAction actionObject = (WaitTileAction)currentAction;
                                // The countdown starts on the next frame; unless this action
                                // breaks, the rest of the queue and the end-of-frame update still
                                // run now.
                                this.WaitFramesRemaning = actionObject.Duration;
                                break;
                            }
                        case TileActionType.ShowText:
                            {
                                ShowTextTileAction actionObject = (ShowTextTileAction)currentAction;
                                // The action's script is matched by ID against the map's scripts;
                                // when none matches, no window opens.
                                TextScript script = this.World.Map.TextScripts.Where(ts => ts.ID == actionObject.TextScript.ID).FirstOrDefault();
                                if (script != null)
                                {
                                    SpriteFont font = GlobalObjects.Fonts["MenuFont"];
                                    // Fixed window rectangle in pixels, with colors shared by
                                    // every text window this view opens.
                                    Rectangle windowDimensions = new Rectangle(5, 380, 470, 93);
                                    Microsoft.Xna.Framework.Color windowBorderColor = Microsoft.Xna.Framework.Color.LightBlue;
                                    Microsoft.Xna.Framework.Color windowBackgroundColor = Microsoft.Xna.Framework.Color.White;
                                    Microsoft.Xna.Framework.Color windowTextColor = new Microsoft.Xna.Framework.Color(0, 0, 102);
                                    WindowedTextView windowedTextView = new WindowedTextView(font, windowDimensions, windowBorderColor, windowBackgroundColor, windowTextColor);
                                    windowedTextView.CharacterDelay = actionObject.CharacterDelay;
                                    windowedTextView.DisplayText(script.Content);
                                    // The text window is added alongside this view, which is not
                                    // deactivated.
                                    this.Game.ActiveViews.Add(windowedTextView);
                                }
                                break;
                            }
                        default:
                            break;
                    }

                    // CausesBreak is read after the action has run, so the breaking action itself
                    // still takes effect.
                    if (currentAction.CausesBreak == true)
                    {
                        break;
                    }
                }

                if (pressedKeys.Contains(KeyType.Accept) == true)
                {
                    // The party menu gets the position inside the section from before this frame's
                    // moves, because CurrentLocation is only updated below.
                    this.Game.ActiveViews.Add(new PartyMenuView(Party.Empty, this.CurrentLocation, this.World.TileSize));
                }
                // Bounds checks above keep globalLocation non-negative, so division and remainder
                // give a valid section and local position; with MapSize 16, global (32, 5) becomes
                // section (2, 0) and local (0, 5).
                this.CurrentMapLocation = new Point(globalLocation.X / this.MapSize, globalLocation.Y / this.MapSize);
                this.CurrentLocation = new Point(globalLocation.X % this.MapSize, globalLocation.Y % this.MapSize);
            }
            else
            {
                // A Wait of N frames makes the next N Update calls land here before input is read
                // again.
                this.WaitFramesRemaning--;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws only the current section: MapSize by MapSize tiles starting at its global
            // corner.
            Point startingMapTile = new Point(this.CurrentMapLocation.X * this.MapSize, this.CurrentMapLocation.Y * this.MapSize);
            // Rows and columns count from the section corner, while destinations are in pixels
            // from the view's top-left.
            for (int row = 0; row < this.MapSize; row++)
            {
                int tileRowIndex = startingMapTile.Y + row;
                int destinationY = row * this.World.TileSize;
                for (int column = 0; column < this.MapSize; column++)
                {
                    int tileColumnIndex = startingMapTile.X + column;
                    int destinationX = column * this.World.TileSize;

                    // Where the map ends inside the section, only the tiles that exist are drawn.
                    if (tileRowIndex >= this.World.Map.Tiles.Count || tileColumnIndex >= this.World.Map.Tiles[tileRowIndex].Count)
                    {
                        continue;
                    }

                    Tile tile = this.World.Map.Tiles[tileRowIndex][tileColumnIndex];
                    // The destination is shifted by half a tile because the origin is the tile's
                    // center, which lets the floor rotate about its center while its top-left
                    // still lands at (destinationX, destinationY); RotationAmount must hold a
                    // value.
                    spriteBatch.Draw(
                        GlobalObjects.TileTextures[tile.FloorTextureName],
                        new Rectangle(destinationX + this.World.TileSize / 2, destinationY + this.World.TileSize / 2, this.World.TileSize, this.World.TileSize),
                        this.TileSourceRectangle,
                        Color.White,
                        RotationAdapter.ToRadians(tile.RotationAmount.Value),
                        origin: new Vector2(this.World.TileSize / 2, this.World.TileSize / 2),
                        SpriteEffects.None, 1);

                    // The party is drawn at its local position after that tile's floor, without
                    // rotation and with a zero origin, so no half-tile shift is needed.
                    if (row == this.CurrentLocation.Y && column == this.CurrentLocation.X)
                    {
                        Rectangle positionRectangle = new Rectangle(destinationX, destinationY, this.World.TileSize, this.World.TileSize);
                        spriteBatch.Draw(this.PartyTexture, positionRectangle,
                            this.TileSourceRectangle, Color.White, 0, Vector2.Zero,
                            SpriteEffects.None, 1);
                    }
                }
            }
        }

        public override void Deactivate()
        {
            // Clears the flag set by Activate; Update's Menu branch calls this after pushing the
            // start menu.
            this.IsActive = false;
        }
    }
}
