/*
 * Shows a map as a square window of MapSize by MapSize tiles and moves the party across it from
 * directional input. A position is kept as a window coordinate (CurrentMapLocation) plus a tile
 * inside that window (CurrentLocation). Update joins the two into one map coordinate, moves it,
 * then splits it back, and Draw renders the window that holds the party. Input becomes a queue of
 * tile actions: moves for the pressed directions and the actions attached to the tile being
 * entered. These run in order until the queue empties or an action asks to break. A Wait action
 * makes later frames count down before any input or queued action is handled.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;


namespace Bradario.Fentedex.Game.Views
{
  public class TiledMapView : View
  {
    /// <summary>
    /// Sets up an empty action queue and no wait; the public constructor chains here, so both are
    /// ready before Update runs.
    /// </summary>
    TiledMapView()
    {
      this.QueuedActions = new Queue<TileAction>();
      this.WaitFramesRemaning = 0;
    }

    #region Constructors
    public TiledMapView(Party party, World world, int mapSize, Point startingLocation) : this()
    {
      Party = party;
      World = world;
      MapSize = mapSize;
      StartingLocation = startingLocation;
      // Example: MapSize 20 and a start of (45, 12) give window (2, 0) and tile (5, 12) inside it;
      // TranslateMapCoordinatesToGlobal turns these back into 2×20+5 = 45 and 0×20+12 = 12.
      this.CurrentMapLocation = new Point(startingLocation.X / this.MapSize, startingLocation.Y / this.MapSize);
      this.CurrentLocation = new Point(startingLocation.X % this.MapSize, startingLocation.Y % this.MapSize);
      this.PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
      // One tile-sized source area at the texture's top-left, used for both floor and party
      // sprites.
      this.TileSourceRectangle = new Rectangle(0, 0, World.TileSize, World.TileSize);

      // Always starts on the world's first map; nothing else in this class assigns CurrentMap.
      this.CurrentMap = World.Maps[0];
    }

    #endregion

    #region Properties
    protected Party Party { get; set; }
    protected World World { get; set; }
    protected int MapSize { get; set; }
    protected Point StartingLocation { get; set; }
    protected Point CurrentMapLocation { get; set; }
    protected Point CurrentLocation { get; set; }
    protected Texture2D PartyTexture { get; set; }
    protected bool IsFlying { get; set; }
    protected Queue<TileAction> QueuedActions { get; private set; }
    protected int WaitFramesRemaning { get; set; }
    protected Rectangle TileSourceRectangle { get; set; }
    protected Map CurrentMap { get; set; }
    #endregion

    #region Methods
    private Point TranslateMapCoordinatesToGlobal(Point mapPosition, Point position) => new Point(mapPosition.X * this.MapSize + position.X, mapPosition.Y * this.MapSize + position.Y);
    #endregion


    public override void Activate()
    {
      this.IsActive = true;
    }
    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
      // Start opens the menu and returns at once, even during a wait, so nothing else moves the
      // party this frame.
      if (pressedKeys.Contains(KeyType.Start))
      {
        this.Game.ActiveViews.Add(new StartMenuView());
        Deactivate();
        return;
      }

      // Flying is read on every frame, so a release during a wait or queued actions is not missed.
      if (pressedKeys.Contains(KeyType.Fly))
      {
        this.IsFlying = true;
      }
      if (releasedKeys.Contains(KeyType.Fly))
      {
        this.IsFlying = false;
      }

      // While a Wait action's frame count runs down, other input, actions and the menu key are
      // ignored; each frame removes one from the count.
      if (this.WaitFramesRemaning == 0)
      {
        // Work is done on the full map coordinate, so a move across a window edge only changes
        // which window the split at the end selects.
        Point newLocation = TranslateMapCoordinatesToGlobal(this.CurrentMapLocation, this.CurrentLocation);

        // New input is read only after every queued action has been handled; while actions remain,
        // direction keys are ignored.
        if (this.QueuedActions.Count == 0)
        {
          //Calculate Total Actions from pressed keys. Dir variable holds all actions each character can take at this point.
          #region Generate Actions
          Bradario.Common.Constants.Direction dir = Bradario.Common.Constants.Direction.None;
          int testX = newLocation.X;
          int testY = newLocation.Y;

          // Directions combine: Left with Up tests the diagonal tile (x-1, y-1), while Left with
          // Right cancel out and test the current tile.
          if (pressedKeys.Contains(KeyType.Left))
          {
            dir |= Bradario.Common.Constants.Direction.Left;
            testX--;
          }
          if (pressedKeys.Contains(KeyType.Right))
          {
            dir |= Bradario.Common.Constants.Direction.Right;
            testX++;
          }
          if (pressedKeys.Contains(KeyType.Up))
          {
            dir |= Bradario.Common.Constants.Direction.Up;
            testY--;
          }
          if (pressedKeys.Contains(KeyType.Down))
          {
            dir |= Bradario.Common.Constants.Direction.Down;
            testY++;
          }

          // Added an extra check here to prevent accessing tiles that don't exist
          if (dir != Bradario.Common.Constants.Direction.None && this.CurrentMap.Tiles != null && testY >= 0 && this.CurrentMap.Tiles.Count > testY && this.CurrentMap.Tiles[testY] != null && testX >= 0 && this.CurrentMap.Tiles[testY].Count > testX)
          {
            Tile testTile = this.CurrentMap.Tiles[testY][testX];
            // Walkability is judged once, for the combined destination, with an empty party
            // member; flying skips the check. The single-step moves queued below are later checked
            // only against the map bounds.
            bool isWalkable = this.IsFlying || testTile.IsWalkable(PartyMember.Empty);
            if (isWalkable)
            {
              #region Queue Move Action
              // One single-tile move is queued per pressed direction, always in Left, Right, Up,
              // Down order, so a diagonal becomes two steps.
              if (dir.HasFlag(Bradario.Common.Constants.Direction.Left))
              {
                this.QueuedActions.Enqueue(new MoveTileAction { Direction = Bradario.Common.Constants.Direction.Left, Amount = 1 });
              }
              if (dir.HasFlag(Bradario.Common.Constants.Direction.Right))
              {
                this.QueuedActions.Enqueue(new MoveTileAction { Direction = Bradario.Common.Constants.Direction.Right, Amount = 1 });
              }
              if (dir.HasFlag(Bradario.Common.Constants.Direction.Up))
              {
                this.QueuedActions.Enqueue(new MoveTileAction { Direction = Bradario.Common.Constants.Direction.Up, Amount = 1 });
              }
              if (dir.HasFlag(Bradario.Common.Constants.Direction.Down))
              {
                this.QueuedActions.Enqueue(new MoveTileAction { Direction = Bradario.Common.Constants.Direction.Down, Amount = 1 });
              }
              #endregion
            }

            // The entered tile's own actions are queued even when the tile is not walkable, so a
            // blocked tile can still show text or run a MoveTo.
            if (testTile.TileActions.Count > 0)
            {
              foreach (var ta in testTile.TileActions)
              {
                this.QueuedActions.Enqueue(ta);
              }
            }
          }
          #endregion
        }

        //Popping actions when the Queue is Empty causes problems so only work on actions if they exist.
        while (this.QueuedActions.Count > 0)
        {
          #region Process Actions
          var action = this.QueuedActions.Dequeue();
          switch (action.Type)
          {
            case TileActionType.Move:
              // Each step starts from the result of earlier steps in the same run, so a queued
              // Left followed by Up ends one tile diagonally away.
              var moveAction = (MoveTileAction)action;
              Point updateLocation = newLocation;
              //Prepare Update by modifying based on move direction
              switch (moveAction.Direction)
              {
                case Bradario.Common.Constants.Direction.Up:
                  updateLocation.Y -= moveAction.Amount;
                  break;
                case Bradario.Common.Constants.Direction.Down:
                  updateLocation.Y += moveAction.Amount;
                  break;
                case Bradario.Common.Constants.Direction.Left:
                  // Only horizontal moves change the facing sprite; vertical moves keep the last
                  // one.
                  PartyTexture = GlobalObjects.CharacterTextures["FighterLeft"];
                  updateLocation.X -= moveAction.Amount;
                  break;
                case Bradario.Common.Constants.Direction.Right:
                  PartyTexture = GlobalObjects.CharacterTextures["FighterRight"];
                  updateLocation.X += moveAction.Amount;
                  break;
              }
              //Verify bounds of updated location then update.
              if (updateLocation.Y >= 0 && this.CurrentMap.Tiles.Count > updateLocation.Y && this.CurrentMap.Tiles[updateLocation.Y] != null && updateLocation.X >= 0 && this.CurrentMap.Tiles[updateLocation.Y].Count > updateLocation.X)
              {
                // A step that would leave the map is dropped and the location stays where it was,
                // without stopping later actions.
                newLocation = updateLocation;
              }
              break;
            case TileActionType.MoveTo:
              var moveToTileAction = (MoveToTileAction)action;
              if (moveToTileAction.NewY >= 0 && this.CurrentMap.Tiles.Count > moveToTileAction.NewY && this.CurrentMap.Tiles[moveToTileAction.NewY] != null && moveToTileAction.NewX >= 0 && this.CurrentMap.Tiles[moveToTileAction.NewY].Count > moveToTileAction.NewX)
              {
                // MoveTo values are whole-map coordinates, not a tile position inside the current
                // window.
                newLocation = new Point(moveToTileAction.NewX, moveToTileAction.NewY);
              }
              break;
            case TileActionType.Wait:
              var waitTileAction = (WaitTileAction)action;
              // Setting the count does not stop this loop; only CausesBreak does, and then the
              // remaining actions stay queued until the count runs out. Example: Duration 3 plus a
              // break makes the next three frames only count down, and the fourth resumes the
              // queue.
              this.WaitFramesRemaning = waitTileAction.Duration;
              break;
            case TileActionType.ShowText:
              var showTextAction = (ShowTextTileAction)action;
              // The script is looked up by ID among the world's scripts; an ID with no match shows
              // nothing.
              var textScript = this.World.TextScripts.Where(ts => ts.ID == showTextAction.TextScript.ID).FirstOrDefault(); ;
              if (textScript != null)
              {
                var textFont = GlobalObjects.Fonts["MenuFont"];
                var textBounds = new Rectangle(5, 380, 470, 93);
                var borderColor = Color.LightBlue;
                var backgroundColor = Color.White;
                var textColor = new Color(0, 0, 102);
                WindowedTextView textView = new WindowedTextView(textFont, textBounds, borderColor, backgroundColor, textColor);
                textView.CharacterDelay=showTextAction.CharacterDelay;
                textView.DisplayText(textScript.Content);
                this.Game.ActiveViews.Add(textView);
              }
              break;
          }
          // A break leaves later actions queued; because the queue is not empty on the next frame,
          // they run before any new input is read.
          if (action.CausesBreak)
            break;
          #endregion
        }

        if (pressedKeys.Contains(KeyType.Menu))
        {
          // Receives CurrentLocation as it was before this frame's movement, since the split below
          // comes afterwards.
          this.Game.ActiveViews.Add(new PartyMenuView(this.Party, this.CurrentLocation, this.World.TileSize));
        }

        //After moving and processing any tile actions set the new location.
        this.CurrentMapLocation = new Point(newLocation.X / this.MapSize, newLocation.Y / this.MapSize);
        // Example: with MapSize 20, stepping right from (39, 5) to (40, 5) switches the window
        // from (1, 0) to (2, 0) and places the party at tile (0, 5).
        this.CurrentLocation = new Point(newLocation.X % this.MapSize, newLocation.Y % this.MapSize);
      }
      else
      {
        // A waiting frame only decrements the count, but Fly presses and releases above are still
        // recorded.
        this.WaitFramesRemaning--;
      }
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
      // Top-left tile of the visible window, in whole-map coordinates.
      Point firstLocation = new Point(this.CurrentMapLocation.X * this.MapSize, this.CurrentMapLocation.Y * this.MapSize);

      for (int y = 0; y < this.MapSize; y++)
      {
        int mapLocationY = firstLocation.Y + y;
        int drawLocationY = y * World.TileSize;

        for (int x = 0; x < this.MapSize; x++)
        {
          int mapLocationX = firstLocation.X + x;
          int drawLocationX = x * World.TileSize;

          // Where the map ends inside the screen, only the tiles that exist are drawn.
          if (mapLocationY >= this.CurrentMap.Tiles.Count || mapLocationX >= this.CurrentMap.Tiles[mapLocationY].Count)
            continue;

          Tile currentTile = this.CurrentMap.Tiles[mapLocationY][mapLocationX];

          // Floor tiles are rotated about their centre. The destination is shifted by half a tile
          // and the origin set to half a tile, which keeps the rotated tile inside its grid cell.
          spriteBatch.Draw(GlobalObjects.TileTextures[currentTile.FloorTextureName], new Rectangle(drawLocationX + (World.TileSize / 2), drawLocationY + (World.TileSize / 2), World.TileSize, World.TileSize), this.TileSourceRectangle, Color.White, RotationAdapter.ToRadians(currentTile.RotationAmount.Value), new Vector2(World.TileSize / 2, World.TileSize / 2), SpriteEffects.None, 1);

          // The party is drawn over the floor of the cell that matches its position inside the
          // window.
          if (y == this.CurrentLocation.Y && x == this.CurrentLocation.X)
          {
            Rectangle partyRectangle = new Rectangle(drawLocationX, drawLocationY, World.TileSize, World.TileSize);
            spriteBatch.Draw(this.PartyTexture, partyRectangle, this.TileSourceRectangle, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
          }
        }
      }
    }
    public override void Deactivate() => this.IsActive = false;
  }
}
