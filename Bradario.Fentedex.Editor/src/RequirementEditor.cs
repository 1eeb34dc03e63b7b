/*
 * Defines a base window for requirement editors: a fixed 400x400 frame placed at a given point, in
 * the shared white-on-black colors. Subclasses must expose the requirement they edit through the
 * abstract Requirement property. The base Update ignores all input. Draw only renders the window
 * frame. StatisticRequirementEditor builds on this base and reuses its protected Constants and
 * Defaults.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    public abstract class BaseRequirementEditor : WindowView
    {
        #region Constructors

        /// <summary>
        /// Being private, this constructor is out of reach for derived classes, so every editor has
        /// to go through the location-based constructor.
        /// </summary>
        private BaseRequirementEditor()
        {
        }

        /// <summary>
        /// The location sets only the top-left corner; the width and height always come from Size.
        /// </summary>
        protected BaseRequirementEditor(Point location) : 
            base(new Rectangle(location.X, location.Y, Size.Width, Size.Height), Defaults.BorderColor, Defaults.BackgroundColor)
        {
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// Protected so that subclasses can compute the same size without redefining the numbers.
        /// </summary>
        protected sealed class Constants
        {
            public const int ComponentWidth = 400;
            public const int ComponentHeight = 400;
        }

        /// <summary>
        /// Subclasses can refer to these values explicitly as BaseRequirementEditor.Defaults, even
        /// when they declare their own Defaults.
        /// </summary>
        protected sealed class Defaults
        {
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
            public static readonly Color TextColor = Color.White;
            public static readonly Color BorderColor = Color.White;
            public static readonly Color BackgroundColor = Color.Black;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each subclass supplies the requirement it represents.
        /// </summary>
        public abstract Requirement Requirement { get; }

        /// <summary>
        /// Creates a new 400x400 size on each read. The location constructor reads it to build the
        /// bounds.
        /// </summary>
        public static Bradario.Common.Model.Size Size { get => new(Constants.ComponentWidth, Constants.ComponentHeight); }

        #endregion

        #region Public Methods

        /// <summary>
        /// The body is empty and does not call base.Update, so keys pressed while an editor is
        /// active are not passed to the window.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
           
        }

        /// <summary>
        /// Only the base window frame is rendered here.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        #endregion
    }

    public class StatisticRequirementEditor : BaseRequirementEditor
    {
        #region Public Methods

        /// <summary>
        /// Hides the base Size but reads the same inherited Constants, so it also returns 400x400.
        /// </summary>
        public static Bradario.Common.Model.Size Size { get => new(Constants.ComponentWidth, Constants.ComponentHeight); }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains with a null requirement, so both overloads end in the same location-only base
        /// constructor.
        /// </summary>
        public StatisticRequirementEditor(Point location) :
                this(location, null)
        {
        }

        public StatisticRequirementEditor(Point location, StatisticRequirement requirement) :
            base(location)
        {
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// This nested Defaults hides the base one inside this class. Each field copies the
        /// matching base value explicitly, so the two stay identical.
        /// </summary>
        private sealed class Defaults
        {
            public static readonly SpriteFont TextFont = BaseRequirementEditor.Defaults.TextFont;
            public static readonly Color TextColor = BaseRequirementEditor.Defaults.TextColor;
            public static readonly Color BorderColor = BaseRequirementEditor.Defaults.BorderColor;
            public static readonly Color BackgroundColor = BaseRequirementEditor.Defaults.BackgroundColor;
        }

        #endregion

        #region Public Properties

        public override Requirement Requirement => null;

        #endregion
    }
}
