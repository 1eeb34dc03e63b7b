/*
 * Builds the editor panel for one MoveTileAction: a direction picked from four named choices and a
 * numeric amount, plus a button row. The constructors turn the given action into two property
 * definitions for the base EditorView and add buttons that forward to the caller's callbacks.
 * Reading Action or TileAction rebuilds a new MoveTileAction from the current property values, so
 * the caller gets the edited result through the editor passed to its callback.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Common.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Model;

using System;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor.Components
{
    public class MoveTileActionEditor : EditorView, ITileActionEditor
    {
        private MoveTileActionEditor()
            : this(Rectangle.Empty, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Uses the Defaults colours and font. Because Defaults.TextFont is a static field read
        /// from GlobalObjects.Fonts["MenuFont"], that font must be loaded before this constructor
        /// first runs.
        /// </summary>
        public MoveTileActionEditor(Rectangle bounds, MoveTileAction action, Action<ITileActionEditor> saveAction, Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction, Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction)
            : this(bounds, action, Defaults.BorderColor, Defaults.BackgroundColor, Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor, saveAction, removeAction, moveUpAction, moveDownAction, cancelAction)
        {
        }

        public MoveTileActionEditor(Rectangle bounds, MoveTileAction action, Color borderColor, Color backgroundColor, SpriteFont font, Color textColor, Color selectedTextColor, Action<ITileActionEditor> saveAction, Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction, Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction)
            : base(bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, Constants.Title, GetPropertyDefinitionsForAction(action))
        {
            // Buttons appear in the order they are added: SAVE, REMOVE, the optional move buttons,
            // then CANCEL.
            Actions.Add(new EditorViewAction("SAVE", OnSave));
            Actions.Add(new EditorViewAction("REMOVE", OnRemove));
            // MOVE UP and MOVE DOWN are shown only when their callbacks are given, so a caller
            // passing null hides those buttons.
            if (moveUpAction != null)
            {
                Actions.Add(new EditorViewAction("MOVE UP", OnMoveUp));
            }
            if (moveDownAction != null)
            {
                Actions.Add(new EditorViewAction("MOVE DOWN", OnMoveDown));
            }
            Actions.Add(new EditorViewAction("CANCEL", OnCancel));

            // The handlers read these properties only when a button fires, so storing them after
            // the buttons are added is enough.
            SaveAction = saveAction;
            RemoveAction = removeAction;
            MoveUpAction = moveUpAction;
            MoveDownAction = moveDownAction;
            CancelAction = cancelAction;
        }

        /// <summary>
        /// Returns a new 400 by 300 size on each read, for callers that lay out editors before
        /// creating them.
        /// </summary>
        public static Size Size { get { return new Size(Constants.ComponentWidth,Constants.ComponentHeight); } }
        private MoveTileAction WorkingAction { get; set; }
        private Action<ITileActionEditor> SaveAction { get; set; }
        private Action<ITileActionEditor> RemoveAction { get; set; }
        private Action<ITileActionEditor> MoveUpAction { get; set; }
        private Action<ITileActionEditor> MoveDownAction { get; set; }
        private Action<ITileActionEditor> CancelAction { get; set; }
        /// <summary>
        /// Builds a new action on every read: Properties[0].Value indexes the direction choices and
        /// that name is converted back to the Direction enum, and Properties[1].Value becomes
        /// Amount. The action given to the constructor is not changed.
        /// </summary>
        public MoveTileAction Action
        {
            get {
                return new MoveTileAction()
                {
                    Direction = StringAdapter.ToEnum<Direction>(Properties[0].Selections[Properties[0].Value]),
                    Amount = Properties[1].Value
                };
            }
        }
        public TileAction TileAction { get { return Action; } }

        /// <summary>
        /// The order of this list sets the indexes Action reads: 0 is Direction and 1 is Amount.
        /// </summary>
        private static List<PropertyDefinition> GetPropertyDefinitionsForAction(MoveTileAction action)
        {
            return new List<PropertyDefinition>()
            {
                new PropertyDefinition("Direction", (int)Math.Log2((int)(action.Direction)), new List<string>() { "UP", "DOWN", "LEFT", "RIGHT" }),
                new PropertyDefinition("Amount", action.Amount, 1, 480)
            };
        }
        /// <summary>
        /// Each handler passes this editor to the caller's callback and does nothing if that
        /// callback is null.
        /// </summary>
        private void OnSave()
        {
            if (SaveAction != null)
            {
                SaveAction(this);
            }
        }
        private void OnRemove()
        {
            if (RemoveAction != null)
            {
                RemoveAction(this);
            }
        }
        private void OnMoveUp()
        {
            if (MoveUpAction != null)
            {
                MoveUpAction(this);
            }
        }
        private void OnMoveDown()
        {
            if (MoveDownAction != null)
            {
                MoveDownAction(this);
            }
        }
        private void OnCancel()
        {
            if (CancelAction != null)
            {
                CancelAction(this);
            }
        }

        private class Constants
        {
            public const int ComponentWidth = 400;
            public const int ComponentHeight = 300;

            public const string Title = "EDIT MOVE TILEACTION";
        }
        private class Defaults
        {
            public static readonly Color BorderColor = Color.White;
            public static readonly Color BackgroundColor = Color.Black;
            public static readonly Color TextColor = Color.White;
            public static readonly Color SelectedTextColor = new Color(75, 0, 150);
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
        }
    }
}
