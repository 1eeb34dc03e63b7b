/*
 * Base for a screen that receives the graphics device and game through its With methods and keeps
 * its own copy of the control scheme. Key input can be buffered in a press/release map and
 * replayed later as one Update call, and RenderTexture draws the screen into an off-screen target
 * through the subclass's Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Bradario.Common.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls;
using System.Collections.Generic;
using System.Linq;

namespace Bradario.Framework.GDK.Architecture
{
	public abstract class View : IView
	{
		public static ControlScheme DefaultControlScheme { get; set; }
		protected Dictionary<KeyType, bool> QueuedKeyEvents { get; set; }
		public GraphicsDevice GraphicsDevice { get; private set; }
		public Game Game { get; protected set; }
		public bool IsActive { get; protected set; }
		public ControlScheme ControlScheme { get; set; }
		public bool QueueKeyPressesWhenNotFront { get; set; }
		public bool UpdateWhenNotFront { get; set; }
		public Song BackgroundMusic { get; set; }
		public List<SoundEffectInstance> SoudEffects { get; set; }

		/// <summary>
		/// DefaultControlScheme must be set before any view is built, including through the other
		/// constructor, which runs this one first; each view gets its own clone.
		/// </summary>
		protected View()
		{
			ControlScheme = DefaultControlScheme.Clone();
			QueuedKeyEvents = [];
			QueueKeyPressesWhenNotFront = false;
		}

		public View(ControlScheme controlScheme) : this()
		{
			ControlScheme = controlScheme;
		}

		public virtual void Activate()
		{
			IsActive = true;
		}

		public virtual void Deactivate()
		{
			IsActive = false;
		}

		public void WithGraphicsDevice(GraphicsDevice graphics)
		{
			GraphicsDevice = graphics;
		}

		public void WithGame(Game game)
		{
			Game = game;
		}

		/// <summary>
		/// Presses are recorded as true and releases as false, and an opposite event for a key
		/// already queued cancels it: pressing then releasing A in one call adds A as true, then
		/// removes it, leaving nothing. A repeated event of the same kind changes nothing.
		/// </summary>
		public void UpdateQueuedKeyEvents(IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
		{
			foreach (var pressedKey in pressedKeys)
			{
				if (!QueuedKeyEvents.ContainsKey(pressedKey))
				{
					QueuedKeyEvents.Add(pressedKey, true);
				}
				else if (!QueuedKeyEvents[pressedKey])
				{
					QueuedKeyEvents.Remove(pressedKey);
				}
			}

			foreach (var releasedKey in releasedKeys)
			{
				if (!QueuedKeyEvents.ContainsKey(releasedKey))
				{
					QueuedKeyEvents.Add(releasedKey, false);
				}
				else if (QueuedKeyEvents[releasedKey])
				{
					QueuedKeyEvents.Remove(releasedKey);
				}
			}
		}

		/// <summary>
		/// Splits the map into pressed and released lists and clears it before calling Update, so
		/// events queued during that Update are kept for the next run.
		/// </summary>
		public void RunQueuedKeyEvents(GameTime gameTime)
		{
			if (QueuedKeyEvents.Count > 0)
			{
				var pressedKeys = QueuedKeyEvents.Where(qke => qke.Value).Select(qke => qke.Key).ToList();
				var releasedKeys = QueuedKeyEvents.Where(qke => !qke.Value).Select(qke => qke.Key).ToList();
				QueuedKeyEvents.Clear();

				Update(gameTime, pressedKeys, releasedKeys);
			}
		}

		public abstract void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys);

		public abstract void Draw(SpriteBatch spriteBatch);

		public Texture2D RenderTexture(Size renderSurfaceSize)
		{
			return RenderTexture(renderSurfaceSize, Color.Black);
		}

		/// <summary>
		/// Leaves the device targeting the back buffer when done. The caller owns the returned
		/// render target and must dispose it; a new one is made on every call, and the SpriteBatch
		/// drawing into it is disposed before returning.
		/// </summary>
		public Texture2D RenderTexture(Size renderSurfaceSize, Color clearColor)
		{
			// A new target in the back buffer's format with a 24-bit depth buffer and no mipmaps;
			// everything Draw renders lands here instead of on screen.
			var renderTarget = new RenderTarget2D(GraphicsDevice, renderSurfaceSize.Width, renderSurfaceSize.Height, false, GraphicsDevice.PresentationParameters.BackBufferFormat, DepthFormat.Depth24);
			GraphicsDevice.SetRenderTarget(renderTarget);

			GraphicsDevice.Clear(clearColor);

			using var spriteBatch = new SpriteBatch(GraphicsDevice);
			spriteBatch.Begin();
			Draw(spriteBatch);
			spriteBatch.End();

			GraphicsDevice.SetRenderTarget(null);

			return renderTarget;
		}
	}
}
