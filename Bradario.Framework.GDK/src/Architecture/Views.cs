/*
 * Holds the active views and hands each added view the shared graphics device and game before
 * activating it.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Architecture
{
	public class Views : List<IView>, IViews
	{
		private Views()
		{
		}

		public Views(GraphicsDevice graphics, Game game)
		{
			GraphicsDevice = graphics;
			Game = game;
		}

		public static IViews Empty
		{
			get
			{
				return new Views();
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Reports empty when there is no GraphicsDevice, even while views are held, as
				// with the instance from Empty.
				return GraphicsDevice == null || Count == 0;
			}
		}

		public IList<IView> Items
		{
			get
			{
				return this;
			}
		}

		public new int Count
		{
			get
			{
				return base.Count;
			}
		}

		public GraphicsDevice GraphicsDevice { get; private set; }
		public Game Game { get; private set; }

		/// <summary>
		/// Null views are skipped. The device and game go in before the view joins the list, and
		/// Activate runs only once it is in.
		/// </summary>
		public new void Add(IView view)
		{
			if (view != null)
			{
				view.WithGraphicsDevice(GraphicsDevice);
				view.WithGame(Game);

				base.Add(view);

				view.Activate();
			}
		}

		public new void AddRange(IEnumerable<IView> views)
		{
			foreach (var view in views)
			{
				Add(view);
			}
		}

		/// <summary>
		/// Affects only views added afterwards; ones already held keep the device they were given.
		/// </summary>
		public void WithGraphicsDevice(GraphicsDevice graphics)
		{
			GraphicsDevice = graphics;
		}

		public void WithGame(Game game)
		{
			Game = game;
		}

		public void DeactivateAll()
		{
			foreach (var view in Items)
			{
				view.Deactivate();
			}
		}
	}
}
