/*
 * Plays a frame animation cut from one horizontal strip of a sprite sheet. Tick runs a countdown
 * and advances the frame index while the status is Playing, and every Draw overload funnels into
 * one SpriteBatch call that picks the current frame's source rectangle. Start, Stop, Restart and
 * Pause only change the status, frame and countdown that Tick reads, and AnimatedImageData is the
 * flat form one constructor reads and GetSerializeableData writes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Bradario.Common.Constants;

namespace Bradario.Framework.GDK.Animation
{
	public class AnimatedImage
	{
		public delegate void AnimationCallback();

        public Texture2D Image { get; set; }
		public int FrameCount { get; set; }
		public int FrameDelay { get; set; }
		public bool Loop { get; set; }
		public Rectangle FrameOffset { get; set; }
		public Point OriginOffset { get; set; }
		public AnimationCallback Callback { get; set; }

		public AnimationStatus CurrentStatus { get; set; }
		public int CurrentFrame { get; set; }

		/// <summary>
		/// Ticks left before the next frame change. It starts at 0, so the first Tick after Start
		/// moves straight to frame 1 instead of holding frame 0 for FrameDelay ticks; Restart
		/// avoids that by loading FrameDelay.
		/// </summary>
		public int NextFrame { get; set; }

		public AnimatedImage()
		{
			FrameCount = 0;
			FrameDelay = 0;
			Loop = false;
			OriginOffset = Point.Zero;

			CurrentStatus = AnimationStatus.Stopped;
			CurrentFrame = 0;
			NextFrame = 0;
		}

		/// <summary>
		/// Leaves Callback null, and the caller supplies the texture rather than it being found
		/// from SpriteSheetTextureName.
		/// </summary>
		public AnimatedImage(Texture2D image, AnimatedImageData data)
		{
			Image = image;
			FrameCount = data.FrameCount;
			FrameDelay = data.FrameDelay;
			FrameOffset = new Rectangle(data.FrameOffsetX, data.FrameOffsetY, data.FrameOffsetWidth, data.FrameOffsetHeight);
			Loop = data.Loop;
			OriginOffset = new Point(data.OriginOffsetX, data.OriginOffsetY);

			CurrentStatus = AnimationStatus.Stopped;
			CurrentFrame = 0;
			NextFrame = 0;
		}

		public AnimatedImage(Texture2D image, int frameCount, int frameDelay, bool loop, Point originOffset, Rectangle frameOffset, AnimationCallback callback = null) : this()
		{
			Image = image;
			FrameCount = frameCount;
			FrameDelay = frameDelay;
			Loop = loop;
			OriginOffset = originOffset;
			FrameOffset = frameOffset;
			Callback = callback;
		}

		public AnimatedImage(Texture2D image, int frameCount, int frameDelay, bool loop, Rectangle frameOffset, AnimationCallback callback = null) : this(image, frameCount, frameDelay, loop, Point.Zero, frameOffset, callback)
		{
		}

		/// <summary>
		/// Does nothing unless Playing and FrameCount is positive. With FrameCount 3, FrameDelay 2
		/// and Loop after Restart, ticks 2 and 4 move to frames 1 and 2, and tick 6 wraps to 0 and
		/// calls Callback.
		/// </summary>
		public void Tick()
		{
			if (CurrentStatus == AnimationStatus.Playing && FrameCount > 0)
			{
				if (--NextFrame <= 0)
				{
					if (++CurrentFrame >= FrameCount && Loop)
					{
						CurrentFrame = 0;
						if (Callback != null)
						{
							Callback();
						}
					}
					else if (CurrentFrame >= FrameCount)
					{
						// Without Loop the index is held on the last frame, but the status stays
						// Playing, so each later countdown expiry lands here and calls Callback
						// again.
						CurrentFrame = FrameCount - 1;
						if (Callback != null)
						{
							Callback();
						}
					}
					else if (NextFrame < -1)
					{
						// Reached only when NextFrame was already below zero before this Tick's
						// decrement, such as after a negative FrameDelay; the frame has advanced
						// by then.
						Pause();
					}

					NextFrame = FrameDelay;
				}
			}
		}

		private Rectangle ConvertLocationToDestinationRectangle(Point location)
		{
			return new Rectangle(location.X, location.Y, FrameOffset.Width, FrameOffset.Height);
		}

		public void Draw(SpriteBatch spriteBatch, Rectangle destination, Color color, int layer, bool flipHorizontally)
		{
			// Frames sit side by side: frame n is read from x = FrameOffset.X + n ×
			// FrameOffset.Width, so with X 16 and Width 32, frame 2 comes from x 80. No rotation,
			// zero origin, and layer becomes the layer depth.
			spriteBatch.Draw(Image, new Rectangle(destination.X, destination.Y, destination.Width, destination.Height), new Rectangle(FrameOffset.Width * CurrentFrame + FrameOffset.X, FrameOffset.Y, FrameOffset.Width, FrameOffset.Height), color, 0f, new Vector2(0, 0), flipHorizontally ? SpriteEffects.FlipHorizontally : SpriteEffects.None, layer);
		}

		public void Draw(SpriteBatch spriteBatch, Rectangle destination, Color? color = default, int layer = 1)
		{
			Draw(spriteBatch, destination, color ?? Color.White, layer, false);
		}

		public void Draw(SpriteBatch spriteBatch, Vector2 offset, Color color, int layer = 1)
		{
			// The float position is cast to int, dropping any fraction, and the frame's own width
			// and height set the size.
			Draw(spriteBatch, new Rectangle((int)(offset.X), (int)(offset.Y), FrameOffset.Width, FrameOffset.Height), color, layer);
		}

		public void Draw(SpriteBatch spriteBatch, Point location, bool flipHorizontally)
		{
			Draw(spriteBatch, ConvertLocationToDestinationRectangle(location), Color.White, 1, flipHorizontally);
		}

		public void Draw(SpriteBatch spriteBatch, Point location)
		{
			Draw(spriteBatch, location, false);
		}

		public void Draw(AnimatedImageDrawOptions options)
		{
			Draw(options.SpriteBatch, ConvertLocationToDestinationRectangle(options.Location), options.Color, options.Layer, options.FlipHorizontally);
		}

		public void Start()
		{
			CurrentStatus = AnimationStatus.Playing;
		}

		public void Stop()
		{
			CurrentFrame = 0;
			NextFrame = FrameDelay;
			CurrentStatus = AnimationStatus.Stopped;
		}

		public void Restart()
		{
			CurrentFrame = 0;
			CurrentStatus = AnimationStatus.Playing;
			NextFrame = FrameDelay;
		}

		/// <summary>
		/// Unlike Stop, keeps CurrentFrame and NextFrame, so a later Start resumes where it left
		/// off.
		/// </summary>
		public void Pause()
		{
			CurrentStatus = AnimationStatus.Stopped;
		}

		/// <summary>
		/// Image must be set since its Name is read; Name, AnimationDirection and FlipHorizontal of
		/// the result stay at defaults.
		/// </summary>
		public AnimatedImageData GetSerializeableData()
		{
			return new AnimatedImageData
			{
				SpriteSheetTextureName = Image.Name,
				FrameCount = FrameCount,
				FrameDelay = FrameDelay,
				FrameOffsetX = FrameOffset.X,
				FrameOffsetY = FrameOffset.Y,
				FrameOffsetWidth = FrameOffset.Width,
				FrameOffsetHeight = FrameOffset.Height,
				Loop = Loop,
				OriginOffsetX = OriginOffset.X,
				OriginOffsetY = OriginOffset.Y
			};
		}
	}

	public class AnimatedImageData
	{
		public string Name { get; set; }
		public string SpriteSheetTextureName { get; set; }
		public int FrameCount { get; set; }
		public int FrameDelay { get; set; }
		public bool Loop { get; set; }
		public int FrameOffsetX { get; set; }
		public int FrameOffsetY { get; set; }
		public int FrameOffsetWidth { get; set; }
		public int FrameOffsetHeight { get; set; }
		public int OriginOffsetX { get; set; }
		public int OriginOffsetY { get; set; }
		public Direction AnimationDirection { get; set; }
		public bool FlipHorizontal { get; set; }
	}

	public class AnimatedSprite
	{
		public Texture2D BaseTexture { get; set; }
		public List<AnimatedImage> Animations { get; set; }
		public int FrameWidth { get; set; }
		public int FrameHeight { get; set; }
	}
}
