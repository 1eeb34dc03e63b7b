/*
 * Shows the party on a top-down tile map that wraps at its edges, and moves it by queued tile
 * actions. Each Update first tracks held arrows and the Interact key; once the frame wait reaches
 * zero and the queue is empty, it turns the held directions into step actions, enqueued when the
 * target tile is walkable or the party is flying, and adds that tile's own actions. The queue then
 * runs until it is empty or an action breaks it. Steps and waits set a frame countdown that pauses
 * the queue, and Draw uses the same countdown to slide the tiles toward their new place. Activate
 * shrinks the screen to the visible square of tiles and Deactivate restores the saved size. Start
 * replaces this view with a start menu, and Back while idle opens the party menu above it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Common.Constants;

namespace Bradario.Fentedex.Game.Views
{
    /// <summary>
    /// Keeps the party at CurrentLocation on CurrentMap and draws a square of tiles centred on it,
    /// TileRadius tiles each way.
    /// </summary>
    public class ScrollingMapView : View
    {
        /// <summary>
        /// Sets up the action queue and the frame countdown that the public constructor relies on
        /// through its this() call.
        /// </summary>
        private ScrollingMapView()
        {
            this.QueuedActions = new Queue<TileAction>();
            this.WaitFramesRemaning = 0;
        }

        public ScrollingMapView(Party party, World world, int tileRadius, Point startingLocation) : this()
        {
            this.Party = party;
            this.World = world;
            this.TileRadius = tileRadius;
            // The visible side length in tiles, e.g. radius 4 gives 9.
            this.MapSize = (tileRadius * 2) + 1;
            this.StartingLocation = startingLocation;
            this.CurrentLocation = new Point(startingLocation.X, startingLocation.Y);
            // The party starts out facing right; only left and right moves change this texture
            // afterwards.
            this.PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
            this.TileSourceRectangle = new Rectangle(0, 0, World.TileSize, World.TileSize);
            // The view always starts on the first map of the world, whatever map startingLocation
            // was meant for.
            this.CurrentMap = World.Maps[0];
        }

        protected Party Party { get; set; }

        protected World World { get; set; }

        protected int TileRadius { get; set; }

        protected int MapSize { get; set; }

        protected Point StartingLocation { get; set; }

        protected Point CurrentLocation { get; set; }

        protected Texture2D PartyTexture { get; set; }

        /// <summary>
        /// While true, steps are queued without checking whether the target tile is walkable.
        /// </summary>
        protected bool IsFlying { get; set; }

        /// <summary>
        /// Pending actions, run in first-in first-out order by Update; while any remain, no new
        /// steps are taken from the held directions.
        /// </summary>
        protected Queue<TileAction> QueuedActions { get; private set; }

        /// <summary>
        /// Frames left before the queue runs again; set by step and wait actions and lowered by one
        /// each Update, and Draw also reads it to work out how far a step has slid.
        /// </summary>
        protected int WaitFramesRemaning { get; set; }

        protected Rectangle TileSourceRectangle { get; set; }

        /// <summary>
        /// Direction of the step in progress, used only by Draw for the scrolling offset and
        /// cleared by ResetActionState once the wait has run out.
        /// </summary>
        private Direction WalkingDirection { get; set; }

        /// <summary>
        /// Flag set with at most one vertical and one horizontal direction, kept that way by
        /// ProcessHeldDirection.
        /// </summary>
        protected Direction HeldDirection { get; set; }

        protected Map CurrentMap { get; set; }

        /// <summary>
        /// Screen size saved by Activate so that Deactivate can put it back.
        /// </summary>
        private Point GameScreenSize { get; set; }

        /// <summary>
        /// Must run before Deactivate, because Deactivate restores the size saved here.
        /// </summary>
        public override void Activate()
        {
            this.GameScreenSize = new Point(this.Game.ScreenWidth, this.Game.ScreenHeight);
            // The square of visible tiles in pixels, e.g. 32-pixel tiles with radius 4 give 9 * 32
            // = 288 pixels a side.
            var screenSize = World.TileSize * ((TileRadius * 2) + 1);
            this.Game.SetScreenSize(this.Game.ScreenWidth, this.Game.ScreenHeight, screenSize, screenSize);
            var offset = (float)World.TileSize;
            // Moves the camera back by one tile on both axes, matching the extra tile that Draw
            // lays down in front of the radius before the party's tile.
            this.Game.Camera.Position = this.Game.Camera.Position - new Vector2(offset, offset);
            this.IsActive = true;
        }

        /// <summary>
        /// Runs each time the wait has reached zero, so Draw stops offsetting tiles once a step has
        /// finished sliding.
        /// </summary>
        private void ResetActionState()
        {
            WalkingDirection = Direction.None;
        }

        /// <summary>
        /// Works on a local copy and writes it back once at the end; pressing one direction of an
        /// axis drops the opposite one, and if both are pressed in the same frame Up beats Down and
        /// Left beats Right.
        /// </summary>
        private void ProcessHeldDirection(IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            var heldDirection = this.HeldDirection;
            if (pressedKeys.Contains(KeyType.Up))
            {
                heldDirection |= Direction.Up;
                heldDirection &= ~Direction.Down;
            }
            else if (pressedKeys.Contains(KeyType.Down))
            {
                heldDirection |= Direction.Down;
                heldDirection &= ~Direction.Up;
            }
            if (pressedKeys.Contains(KeyType.Left))
            {
                heldDirection |= Direction.Left;
                heldDirection &= ~Direction.Right;
            }
            else if (pressedKeys.Contains(KeyType.Right))
            {
                heldDirection |= Direction.Right;
                heldDirection &= ~Direction.Left;
            }
            // Releases come after presses, so a key pressed and released in one frame ends up not
            // held.
            if (releasedKeys.Contains(KeyType.Up))
            {
                heldDirection &= ~Direction.Up;
            }
            if (releasedKeys.Contains(KeyType.Down))
            {
                heldDirection &= ~Direction.Down;
            }
            if (releasedKeys.Contains(KeyType.Left))
            {
                heldDirection &= ~Direction.Left;
            }
            if (releasedKeys.Contains(KeyType.Right))
            {
                heldDirection &= ~Direction.Right;
            }
            this.HeldDirection = heldDirection;
        }

        /// <summary>
        /// Runs once per frame; input is tracked every frame, but new moves and queued actions are
        /// handled only on frames where the wait countdown is zero.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // The start menu is added before this view deactivates, and the return skips the rest
            // of the frame's input.
            if (pressedKeys.Contains(KeyType.Start))
            {
                this.Game.ActiveViews.Add(new StartMenuView());
                this.Deactivate();
                return;
            }

            this.ProcessHeldDirection(pressedKeys, releasedKeys);

            // Flying lasts only while Interact is held; like the held direction it is read on
            // every frame, so a release during a step or wait is not missed.
            if (pressedKeys.Contains(KeyType.Interact))
            {
                IsFlying = true;
            }
            if (releasedKeys.Contains(KeyType.Interact))
            {
                IsFlying = false;
            }

            // While a step or wait is still counting down, input handling and the queue pause.
            // Held directions and flying are still tracked so that a move can follow straight on.
            if (WaitFramesRemaning == 0)
            {
                // Clearing the walking direction here means a step that has just finished draws
                // without offset unless the queue starts a new one this frame.
                ResetActionState();
                // New moves are read only when nothing is queued, so leftover actions from a tile
                // always finish before the party takes another step.
                if (QueuedActions.Count == 0)
                {
                    // Offsets can be diagonal, e.g. Up plus Left gives (-1, -1), and only that
                    // diagonal target tile is checked below.
                    var horizontalOffset = 0;
                    var verticalOffset = 0;
                    if (HeldDirection.HasFlag(Direction.Left))
                    {
                        horizontalOffset -= 1;
                    }
                    if (HeldDirection.HasFlag(Direction.Right))
                    {
                        horizontalOffset += 1;
                    }
                    if (HeldDirection.HasFlag(Direction.Up))
                    {
                        verticalOffset -= 1;
                    }
                    if (HeldDirection.HasFlag(Direction.Down))
                    {
                        verticalOffset += 1;
                    }
                    if (this.HeldDirection != Direction.None)
                    {
                        // The target wraps around the map, e.g. from row 0 going up on a 30-row
                        // map gives row -1 + 30 = 29; the column wraps against the length of the
                        // target row, since rows are checked one by one and may differ in length.
                        var verticalIndex = CurrentLocation.Y + verticalOffset;
                        if (verticalIndex < 0)
                        {
                            verticalIndex += CurrentMap.Tiles.Count;
                        }
                        else if (verticalIndex >= CurrentMap.Tiles.Count)
                        {
                            verticalIndex -= CurrentMap.Tiles.Count;
                        }
                        var horizontalIndex = CurrentLocation.X + horizontalOffset;
                        if (horizontalIndex < 0)
                        {
                            horizontalIndex += CurrentMap.Tiles[verticalIndex].Count;
                        }
                        else if (horizontalIndex >= CurrentMap.Tiles[verticalIndex].Count)
                        {
                            horizontalIndex -= CurrentMap.Tiles[verticalIndex].Count;
                        }
                        var newTile = CurrentMap.Tiles[verticalIndex][horizontalIndex];
                        // Walkability is asked for with an empty party member rather than any real
                        // member of the party.
                        if (IsFlying || newTile.IsWalkable(PartyMember.Empty))
                        {
                            // A diagonal move becomes two single steps, horizontal queued before
                            // vertical.
                            if (HeldDirection.HasFlag(Direction.Left))
                            {
                                QueuedActions.Enqueue(new StepTileAction { Direction = Direction.Left });
                            }
                            if (HeldDirection.HasFlag(Direction.Right))
                            {
                                QueuedActions.Enqueue(new StepTileAction { Direction = Direction.Right });
                            }
                            if (HeldDirection.HasFlag(Direction.Up))
                            {
                                QueuedActions.Enqueue(new StepTileAction { Direction = Direction.Up });
                            }
                            if (HeldDirection.HasFlag(Direction.Down))
                            {
                                QueuedActions.Enqueue(new StepTileAction { Direction = Direction.Down });
                            }
                        }

                        // The target tile's actions are queued even when it is not walkable and no
                        // step was queued, so a blocked tile can still show text or move the
                        // party.
                        if (newTile.TileActions.Count > 0)
                        {
                            foreach (var tileAction in newTile.TileActions)
                            {
                                QueuedActions.Enqueue(tileAction);
                            }
                        }
                    }
                }

                // Keeps running actions in this same Update until the queue is empty or an action
                // has CausesBreak set; anything left runs on a later frame once the wait is back
                // to zero.
                while (QueuedActions.Count > 0)
                {
                    var tileAction = QueuedActions.Dequeue();
                    switch (tileAction.Type)
                    {
                        case TileActionType.Move:
                            {
                                // Move shifts the party by Amount tiles and wraps at most one map
                                // length, e.g. 3 left from column 1 of a 40-wide row gives -2 + 40
                                // = 38.
                                var moveTileAction = (MoveTileAction)tileAction;
                                var newPosition = CurrentLocation;
                                switch (moveTileAction.Direction)
                                {
                                    case Direction.Up:
                                        newPosition.Y -= moveTileAction.Amount;
                                        break;
                                    case Direction.Down:
                                        newPosition.Y += moveTileAction.Amount;
                                        break;
                                    case Direction.Left:
                                        PartyTexture = GlobalObjects.CharacterTextures["FighterLeft"];
                                        newPosition.X -= moveTileAction.Amount;
                                        break;
                                    case Direction.Right:
                                        PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
                                        newPosition.X += moveTileAction.Amount;
                                        break;
                                }
                                if (newPosition.Y < 0)
                                {
                                    newPosition.Y += CurrentMap.Tiles.Count;
                                }
                                else if (newPosition.Y >= CurrentMap.Tiles.Count)
                                {
                                    newPosition.Y -= CurrentMap.Tiles.Count;
                                }
                                if (newPosition.X < 0)
                                {
                                    newPosition.X += CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                else if (newPosition.X >= CurrentMap.Tiles[newPosition.Y].Count)
                                {
                                    newPosition.X -= CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                CurrentLocation = newPosition;
                            }
                            break;
                        // MoveTo jumps to absolute coordinates on the current map, wrapped by one
                        // map length the same way as a move.
                        case TileActionType.MoveTo:
                            {
                                var moveToTileAction = (MoveToTileAction)tileAction;
                                var newPosition = new Point(moveToTileAction.NewX, moveToTileAction.NewY);
                                if (newPosition.Y < 0)
                                {
                                    newPosition.Y += CurrentMap.Tiles.Count;
                                }
                                else if (newPosition.Y >= CurrentMap.Tiles.Count)
                                {
                                    newPosition.Y -= CurrentMap.Tiles.Count;
                                }
                                if (newPosition.X < 0)
                                {
                                    newPosition.X += CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                else if (newPosition.X >= CurrentMap.Tiles[newPosition.Y].Count)
                                {
                                    newPosition.X -= CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                CurrentLocation = newPosition;
                            }
                            break;
                        // A wait sets the countdown but does not stop the loop by itself; actions
                        // after it still run this frame unless it has CausesBreak set.
                        case TileActionType.Wait:
                            {
                                var waitTileAction = (WaitTileAction)tileAction;
                                WaitFramesRemaning = waitTileAction.Duration;
                            }
                            break;
                        // The script is looked up in the world by ID; when none matches, the
                        // action does nothing and the held direction is kept.
                        case TileActionType.ShowText:
                            var actionObject = (ShowTextTileAction)tileAction;
                            var textScript = World.TextScripts.Where(ts => ts.ID == actionObject.TextScript.ID).FirstOrDefault();
                            if (textScript != null)
                            {
                                var windowFont = GlobalObjects.Fonts["MenuFont"];
                                // The text window is fixed at 470 by 93 pixels at (5, 380),
                                // whatever screen size Activate set.
                                var dimensions = new Rectangle(5, 380, 470, 93);
                                var borderColor = Color.LightBlue;
                                var backgroundColor = Color.White;
                                var textColor = new Color(0, 0, 102);
                                var view = new WindowedTextView(windowFont, dimensions, borderColor, backgroundColor, textColor)
                                {
                                    CharacterDelay = actionObject.CharacterDelay
                                };
                                view.DisplayText(textScript.Content);
                                this.Game.ActiveViews.Add(view);
                                // The text window gets the key releases while it is open, so the
                                // held direction is dropped here instead of walking on after it.
                                this.HeldDirection = Direction.None;
                            }
                            break;
                        case TileActionType.Step:
                            {
                                // Like a move of one tile, but it also starts the slide: the
                                // location changes now and Draw shifts tiles back by the remaining
                                // wait.
                                var stepTileAction = (StepTileAction)tileAction;
                                var newPosition = CurrentLocation;
                                switch (stepTileAction.Direction)
                                {
                                    case Direction.Up:
                                        newPosition.Y--;
                                        break;
                                    case Direction.Down:
                                        newPosition.Y++;
                                        break;
                                    case Direction.Left:
                                        PartyTexture = GlobalObjects.CharacterTextures["FighterLeft"];
                                        newPosition.X--;
                                        break;
                                    case Direction.Right:
                                        PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
                                        newPosition.X++;
                                        break;
                                }
                                if (newPosition.Y < 0)
                                {
                                    newPosition.Y += CurrentMap.Tiles.Count;
                                }
                                else if (newPosition.Y >= CurrentMap.Tiles.Count)
                                {
                                    newPosition.Y -= CurrentMap.Tiles.Count;
                                }
                                if (newPosition.X < 0)
                                {
                                    newPosition.X += CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                else if (newPosition.X >= CurrentMap.Tiles[newPosition.Y].Count)
                                {
                                    newPosition.X -= CurrentMap.Tiles[newPosition.Y].Count;
                                }
                                CurrentLocation = newPosition;
                                // Each step takes WalkingSpeed frames before the queue runs again,
                                // e.g. a speed of 8 allows one tile every 9 Updates, counting the
                                // frame that starts the step.
                                WaitFramesRemaning = World.WalkingSpeed;
                                WalkingDirection = stepTileAction.Direction;
                            }
                            break;
                    }
                     
                    if (tileAction.CausesBreak)
                    {
                        break;
                    }
                }
                // The party menu opens only while no direction is held and no wait is running; its
                // grid cell is TileRadius + 1 on both axes, the same tile index at which Draw
                // places the party.
                if (HeldDirection == Direction.None && pressedKeys.Contains(KeyType.Back))
                {
                    this.Game.ActiveViews.Add(new PartyMenuView(Party, new Point(TileRadius + 1, TileRadius + 1), World.TileSize));
                }
            }
            else
            {
                // Only the countdown moves on this frame; the queue and new moves wait until it
                // reaches zero.
                WaitFramesRemaning--;
            }
        }

        /// <summary>
        /// Draws tiles from one tile beyond the radius on the top and left, so index TileRadius + 1
        /// is the party's tile, then the party, then the black border on top.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            var textureOffset = TileRadius + 1;
            // Tile index 0 matches map cell CurrentLocation minus (TileRadius + 1) on each axis,
            // wrapped per row below.
            Point firstTile = new Point(CurrentLocation.X - textureOffset, CurrentLocation.Y - textureOffset);
            // Pixel slide left in the current step, e.g. wait 6 of speed 8 with 32-pixel tiles
            // gives (6 / 8) * 32 = 24, falling to 0 as the countdown runs out.
            var offset = (int)((WaitFramesRemaning / (double)World.WalkingSpeed) * World.TileSize);
            var middle = textureOffset * 2;
            // Walking up or left shifts tiles by a negative amount, which leaves a gap on the far
            // side, so one more row and column is drawn in that case.
            var boundaryExtension = (WalkingDirection.HasFlag(Direction.Up) || WalkingDirection.HasFlag(Direction.Left)) ? 1 : 0;
            var upperBound = middle + boundaryExtension;

            for (var verticalIndex = 0; verticalIndex < upperBound; verticalIndex++)
            {
                // Rows wrap by one map length, so tiles past the map's top or bottom edge come
                // from the other side.
                var mapVerticalIndex = firstTile.Y + verticalIndex;
                if (mapVerticalIndex < 0)
                {
                    mapVerticalIndex += CurrentMap.Tiles.Count;
                }
                else if (mapVerticalIndex >= CurrentMap.Tiles.Count)
                {
                    mapVerticalIndex -= CurrentMap.Tiles.Count;
                }
                // Since CurrentLocation has already moved, tiles are pushed back toward where the
                // party was, e.g. walking down they are drawn offset pixels lower and rise to
                // their place as offset shrinks.
                var vertical = (verticalIndex * World.TileSize) + (WalkingDirection.HasFlag(Direction.Down) ? offset : (WalkingDirection.HasFlag(Direction.Up) ? -offset : 0));

                for (var horizontalIndex = 0; horizontalIndex < upperBound; horizontalIndex++)
                {
                    var mapHorizontalIndex = firstTile.X + horizontalIndex;
                    if (mapHorizontalIndex < 0)
                    {
                        mapHorizontalIndex += CurrentMap.Tiles[mapVerticalIndex].Count;
                    }
                    else if (mapHorizontalIndex >= CurrentMap.Tiles[mapVerticalIndex].Count)
                    {
                        mapHorizontalIndex -= CurrentMap.Tiles[mapVerticalIndex].Count;
                    }
                    // Walking right pushes tiles right by offset, and walking left pushes them
                    // left, mirroring the vertical case.
                    var horizontal = (horizontalIndex * World.TileSize) + (WalkingDirection.HasFlag(Direction.Right) ? offset : (WalkingDirection.HasFlag(Direction.Left) ? -offset : 0));
                    var tile = CurrentMap.Tiles[mapVerticalIndex][mapHorizontalIndex];
                    // The origin is the tile's centre so rotation turns the tile in place; adding
                    // half a tile to the destination makes up for that origin, so the unrotated
                    // tile still covers its cell.
                    spriteBatch.Draw(GlobalObjects.TileTextures[tile.FloorTextureName], new Rectangle(horizontal + (World.TileSize / 2), vertical + (World.TileSize / 2), World.TileSize, World.TileSize), TileSourceRectangle, Color.White, RotationAdapter.ToRadians(tile.RotationAmount.Value), new Vector2(World.TileSize / 2, World.TileSize / 2), SpriteEffects.None, 1f);
                }
            }
            // The party always stays on the centre tile; only the map slides under it.
            Rectangle partyRectangle = new Rectangle(textureOffset * World.TileSize, textureOffset * World.TileSize, World.TileSize, World.TileSize);
            spriteBatch.Draw(this.PartyTexture, partyRectangle, TileSourceRectangle, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            // Drawn last so it covers the tiles that slide in at the edges during a step.
            this.drawBorder(spriteBatch);
        }

        /// <summary>
        /// Draws a square ring of black tiles at indices 0 and 2 * (TileRadius + 1), e.g. radius 4
        /// gives indices 0 and 10, an 11 by 11 ring of 40 tiles.
        /// </summary>
        private void drawBorder(SpriteBatch spriteBatch)
        {
            var borderOffset = (TileRadius + 1) * 2;
            for (var x = 0; x <= borderOffset; x++)
            {
                for (var y = 0; y <= borderOffset; y++)
                {
                    // Only cells on the outer rows and columns are drawn; the inner square is left
                    // to the map and party.
                    if (x == 0 || x == borderOffset || y == 0 || y == borderOffset)
                    {
                        spriteBatch.Draw(GlobalObjects.TileTextures["black"], new Rectangle(x * World.TileSize, y * World.TileSize, World.TileSize, World.TileSize), TileSourceRectangle, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Also called from the Start branch of Update, after the start menu has been added, so the
        /// screen size is restored in the same frame.
        /// </summary>
        public override void Deactivate()
        {
            // Puts back the screen size that Activate changed, for the views that follow the map.
            this.Game.SetScreenSize(this.GameScreenSize.X, this.GameScreenSize.Y);
            this.IsActive = false;
        }
    }
}
