using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Animation;
using SpaceSomething.Common.Constants;

namespace SpaceSomething.Common.Entities
{
    /// <summary>
    /// A ship drawn from an animated sprite, moving itself around inside the bounds it is given
    /// </summary>
    public class Ship
    {
        /// <summary>
        /// How many pixels a ship moves per action
        /// </summary>
        private const int Speed = 3;

        /// <summary>
        /// Constructs a new Ship at the top left, playing the sprite's first animation
        /// </summary>
        /// <param name="sprite"></param>
        public Ship(AnimatedSprite sprite)
        {
            Sprite = sprite;
            Animation = sprite.Animations[0];
            Animation.Start();
            Position = Point.Zero;
            CurrentAction = ShipAction.None;
        }

        /// <summary>
        /// Gets the sprite the ship is drawn from
        /// </summary>
        public AnimatedSprite Sprite { get; }

        /// <summary>
        /// Gets the animation the ship is drawn with
        /// </summary>
        public AnimatedImage Animation { get; }

        /// <summary>
        /// Gets or sets the top left corner of the ship
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// Gets or sets the move the ship keeps taking
        /// </summary>
        public ShipAction CurrentAction { get; set; }

        /// <summary>
        /// Gets or sets the kind of ship
        /// </summary>
        public ShipTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the ship
        /// </summary>
        public string ShipName { get; set; }

        /// <summary>
        /// Gets or sets where cannons can be mounted on the ship
        /// </summary>
        public CannonSlots AvailableCannonPositions { get; set; }

        /// <summary>
        /// Gets or sets whether the player flies the ship
        /// </summary>
        public bool IsPlayer { get; set; }

        /// <summary>
        /// Keeps the current move, turning to a random one about once in twenty calls or when
        /// none is picked
        /// </summary>
        /// <returns></returns>
        public ShipAction GetNextAction()
        {
            if (CurrentAction == ShipAction.None || Random.Shared.Next(0, 20) == 0)
            {
                CurrentAction = (ShipAction)Random.Shared.Next((int)ShipAction.MoveUp, (int)ShipAction.MoveRight + 1);
            }

            return CurrentAction;
        }

        /// <summary>
        /// Moves the ship, keeping the whole frame inside the bounds; a move that runs into an edge
        /// stops there and a new one is picked next
        /// </summary>
        /// <param name="action"></param>
        /// <param name="bounds"></param>
        public void TakeAction(ShipAction action, Rectangle bounds)
        {
            Point target = Position;

            switch (action)
            {
                case ShipAction.MoveUp:
                    target.Y -= Speed;
                    break;
                case ShipAction.MoveDown:
                    target.Y += Speed;
                    break;
                case ShipAction.MoveLeft:
                    target.X -= Speed;
                    break;
                case ShipAction.MoveRight:
                    target.X += Speed;
                    break;
            }

            Position = new Point(Math.Clamp(target.X, bounds.Left, bounds.Right - Sprite.FrameWidth),
                                 Math.Clamp(target.Y, bounds.Top, bounds.Bottom - Sprite.FrameHeight));

            if (Position != target)
            {
                CurrentAction = ShipAction.None;
            }
        }

        /// <summary>
        /// Advances the ship's animation
        /// </summary>
        public void Update()
        {
            Animation.Tick();
        }

        /// <summary>
        /// Draws the ship's current frame at its position
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            Animation.Draw(spriteBatch, Position);
        }
    }
}
