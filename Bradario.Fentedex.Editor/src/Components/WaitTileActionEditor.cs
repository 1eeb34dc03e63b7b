/*
 * Edits a wait tile action as a single Duration choice from a list of labels.
 * GetPropertyDefinitionsForAction converts the stored Duration to an option index by dividing it
 * by 15. Action converts the selected index back by multiplying it by 15. The list position is the
 * only link between a label and the value saved.
 */
#region

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Bradario.Common.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Model;

#endregion

namespace Bradario.Fentedex.Editor.Components;

public class WaitTileActionEditor : EditorView, ITileActionEditor
{
    #region

    private sealed class Constants
    {
        public const int ComponentWidth  = 400;
        public const int ComponentHeight = 300;
        public const string Title        = "EDIT WAIT TILEACTION";
    }

    private sealed class Defaults
    {
        public static readonly Color BorderColor   = Color.White;
        public static readonly Color BackgroundColor = Color.Black;
        public static readonly Color TextColor     = Color.White;
        public static readonly Color SelectedTextColor = new Color(75, 0, 150);
        public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
    }

    #endregion

    #region Constructors

    private WaitTileActionEditor() : this(Rectangle.Empty, null, null, null, null, null, null)
    {
    }

    public WaitTileActionEditor(
        Rectangle bounds, WaitTileAction action, Action<ITileActionEditor> saveAction,
        Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction,
        Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction) : this(
        bounds, action, Defaults.BorderColor, Defaults.BackgroundColor,
        Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor,
        saveAction, removeAction,
        moveUpAction, moveDownAction, cancelAction)
    {
    }

    public WaitTileActionEditor(
        Rectangle bounds, WaitTileAction action, Color borderColor, Color backgroundColor, SpriteFont font,
        Color textColor, Color selectedTextColor, Action<ITileActionEditor> saveAction,
        Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction,
        Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction) : base(
        bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, Constants.Title,
        GetPropertyDefinitionsForAction(action))
    {
        // SAVE, REMOVE and CANCEL always appear, while the move buttons appear only when their
        // callbacks are given.
        Actions.Add(new EditorViewAction("SAVE", OnSave));
        Actions.Add(new EditorViewAction("REMOVE", OnRemove));

        if (moveUpAction != null)
        {
            Actions.Add(new EditorViewAction("MOVE UP", OnMoveUp));
        }

        if (moveDownAction != null)
        {
            Actions.Add(new EditorViewAction("MOVE DOWN", OnMoveDown));
        }

        Actions.Add(new EditorViewAction("CANCEL", OnCancel));

        SaveAction   = saveAction;
        RemoveAction = removeAction;
        MoveUpAction = moveUpAction;
        MoveDownAction = moveDownAction;
        CancelAction = cancelAction;
    }
    #endregion

    #region Properties

    public static Size Size => new Size(Constants.ComponentWidth, Constants.ComponentHeight);

    private WaitTileAction WorkingAction { get; set; }
    private Action<ITileActionEditor> SaveAction { get; }
    private Action<ITileActionEditor> RemoveAction { get; }
    private Action<ITileActionEditor> MoveUpAction { get; }
    private Action<ITileActionEditor> MoveDownAction { get; }
    private Action<ITileActionEditor> CancelAction { get; }

    /// <summary>
    /// Index i becomes Duration i * 15. The label "1.0" at index 2 saves 30, and the last label
    /// "15.0" at index 30 saves 450.
    /// </summary>
    public WaitTileAction Action => new WaitTileAction { Duration = Properties[0].Value * 15 };

    public TileAction TileAction => Action;

    #endregion

    private static List<PropertyDefinition> GetPropertyDefinitionsForAction(WaitTileAction action)
    {
        // The list holds thirty-one labels, from "0.0" to "15.0" in steps of 0.5. Label i reads i
        // / 2, so one label unit equals 30 Duration units.
        List<string> durationOptions = new();

        for (int i = 0; i <= 30; i++)
        {
            // InvariantCulture keeps "." as the decimal separator whatever the machine's culture
            // is, and F1 always shows exactly one decimal place.
            durationOptions.Add((i / 2.0f).ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
        }

        return new List<PropertyDefinition>
        {
            new PropertyDefinition("Duration", action.Duration / 15, durationOptions)
        };
    }

    #region Methods

    /// <summary>
    /// A null callback makes the matching button do nothing, since each handler invokes it with ?.
    /// </summary>
    private void OnSave()
    {
        SaveAction?.Invoke(this);
    }

    private void OnRemove()
    {
        RemoveAction?.Invoke(this);
    }

    private void OnMoveUp()
    {
        MoveUpAction?.Invoke(this);
    }

    private void OnMoveDown()
    {
        MoveDownAction?.Invoke(this);
    }

    private void OnCancel()
    {
        CancelAction?.Invoke(this);
    }

    #endregion
}
