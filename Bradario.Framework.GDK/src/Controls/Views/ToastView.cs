/*
 * Slides a texture onto the screen from one side, holds it there, then slides it back out the way
 * it came and deactivates once it is gone. Activate fixes the destination and an off-screen start
 * from the direction. Update runs a three-state machine on IsMovingOut: false while moving in,
 * null while holding, and true while moving out. Timing counts Update calls rather than elapsed
 * time. Each call turns MovePercent into Location as an offset from Start.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Extensions;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Controls.Views;

public class ToastView : View
{
    private ToastView()
    {
    }

    public ToastView(Texture2D contents, Direction moveInDirection) : this(
        contents, moveInDirection, default(Point?))
    {
    }

    public ToastView(Texture2D contents, Direction moveInDirection, Point? destination) : this(
        contents, moveInDirection, destination, Defaults.MoveFrameCount, Defaults.ShowFrameCount)
    {
    }

    /// <summary>
    /// The frame counts are numbers of Update calls, one for each slide and one for the hold.
    /// </summary>
    public ToastView(Texture2D contents, Direction moveInDirection, Point? destination, int moveFrameCount, int showFrameCount)
    {
        Contents = contents;
        MoveInDirection = moveInDirection;
        DestinationArg = destination;
        MoveFrameCount = moveFrameCount;
        ShowFrameCount = showFrameCount;
    }

    private Texture2D Contents { get; set; }
    private Direction MoveInDirection { get; set; }
    private Point? DestinationArg { get; set; }
    private Point Destination { get; set; }
    private int MoveFrameCount { get; set; }
    private int ShowFrameCount { get; set; }
    private int ShowFramesLeft { get; set; }
    private int MoveFramesLeft { get; set; }
    private bool? IsMovingOut { get; set; }
    /// <summary>
    /// Fraction of the path from Start to Destination that has been covered, from 0 to 1.
    /// </summary>
    private double MovePercent { get; set; }
    private Point Start { get; set; }
    private Point Location { get; set; }

    public override void Activate()
    {
        // Toast messages start off moving in
        IsMovingOut = false;

        MoveFramesLeft = MoveFrameCount;

        // Without an explicit destination, the texture ends flush with the edge it entered from,
        // or centred on an axis the direction does not name. For example, Right on an 800-pixel
        // screen with a 200-pixel texture gives X 600.
        if (DestinationArg == null)
        {
            int xBase = (Game.ScreenWidth - Contents.Bounds.Width) / 2;
            int yBase = (Game.ScreenHeight - Contents.Bounds.Height) / 2;

            Destination = new Point
            {
                X = MoveInDirection.Contains(Direction.Right)
                    ? Game.ScreenWidth - Contents.Bounds.Width
                    : MoveInDirection.Contains(Direction.Left)
                        ? 0
                        : xBase,
                Y = MoveInDirection.Contains(Direction.Up)
                    ? Game.ScreenHeight - Contents.Bounds.Height
                    : MoveInDirection.Contains(Direction.Down)
                        ? 0
                        : yBase
            };
        }
        else
        {
            Destination = (Point)DestinationArg;
        }

        // Start is just off-screen beyond the entry edge, so the first frames show the texture
        // sliding in; on an axis the direction does not name, it matches the destination.
        Start = new Point
        {
            X = MoveInDirection.Contains(Direction.Right)
                ? Game.ScreenWidth
                : MoveInDirection.Contains(Direction.Left)
                    ? 0 - Contents.Bounds.Width
                    : Destination.X,
            Y = MoveInDirection.Contains(Direction.Up)
                ? Game.ScreenHeight
                : MoveInDirection.Contains(Direction.Down)
                    ? 0 - Contents.Bounds.Height
                    : Destination.Y
        };

        Location = Start;

        base.Activate();
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        int deltaX;
        int deltaY;
        int offsetX;
        int offsetY;

        if (IsMovingOut == null)
        {
            // Holding keeps MovePercent at 1 so the texture stays at Destination. After
            // ShowFrameCount calls it switches to moving out with a fresh move count.
            MovePercent = 1.0f;
            ShowFramesLeft--;
            Location = Start;
            if (ShowFramesLeft <= 0)
            {
                IsMovingOut = true;
                MoveFramesLeft = MoveFrameCount;
            }
        }
        else if (IsMovingOut == false)
        {
            MoveFramesLeft--;

            if (MoveFramesLeft <= 0)
            {
                IsMovingOut = null;
                ShowFramesLeft = ShowFrameCount;
                MovePercent = 1.0f;
                Location = Start;
            }
            else
            {
                // Elapsed fraction: with MoveFrameCount 30, the first call leaves 29 frames and
                // gives 1/30; the final call reaches 0 frames and enters the hold instead.
                MovePercent = (MoveFrameCount - MoveFramesLeft) / (double)MoveFrameCount;
            }
        }
        else if (IsMovingOut == true)
        {
            MoveFramesLeft--;
            // Counts back down, so the texture retraces its path to Start and reaches it as the
            // view deactivates.
            MovePercent = MoveFramesLeft / (double)MoveFrameCount;

            if (MoveFramesLeft <= 0)
            {
                Deactivate();
            }
        }

        // Signed distance from Start to Destination. For Right with Start.X 800 and Destination.X
        // 600, deltaX is -200, and MovePercent 0.5 gives offsetX -100 and X 700. For Left the
        // offset is subtracted, which again moves the texture toward Destination.
        deltaX = MoveInDirection.Contains(Direction.Right) ? Destination.X - Start.X : Start.X - Destination.X;
        deltaY = MoveInDirection.Contains(Direction.Up) ? Destination.Y - Start.Y : Start.Y - Destination.Y;

        offsetX = (int)Math.Round(MovePercent * deltaX, MidpointRounding.AwayFromZero);
        offsetY = (int)Math.Round(MovePercent * deltaY, MidpointRounding.AwayFromZero);

        Location = new Point
        {
            X = MoveInDirection.Contains(Direction.Left)
                ? Start.X - offsetX
                : MoveInDirection.Contains(Direction.Right)
                    ? Start.X + offsetX
                    : Start.X,
            Y = MoveInDirection.Contains(Direction.Down)
                ? Start.Y - offsetY
                : MoveInDirection.Contains(Direction.Up)
                    ? Start.Y + offsetY
                    : Start.Y
        };
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        // Drawn at its own size at Location, with no tint.
        spriteBatch.Draw(Contents, new Rectangle(Location.X, Location.Y, Contents.Bounds.Width, Contents.Bounds.Height), Color.White);
    }

    private sealed class Defaults
    {
        public const int ShowFrameCount = 10;
        public const int MoveFrameCount = 30;
    }
}
