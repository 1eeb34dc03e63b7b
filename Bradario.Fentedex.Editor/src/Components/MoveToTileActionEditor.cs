/*
 * Edits a move-to tile action as two numeric properties, New X and New Y, each bounded by 0 and
 * 399. The static GetPropertyDefinitionsForAction seeds the base view from the incoming action
 * before the constructor body runs. The constructor then adds the buttons and stores the caller's
 * callbacks. Each button handler passes this editor to its callback, which reads the edited values
 * back through Action or TileAction; these build a new MoveToTileAction from the current property
 * values.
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

public class MoveToTileActionEditor : EditorView, ITileActionEditor
{
    #region

    private sealed class Constants
    {
        public const int ComponentWidth  = 400;
        public const int ComponentHeight = 300;
        public const string Title        = "EDIT MOVE TO TILEACTION";
    }

    private sealed class Defaults
    {
        public static readonly Color BorderColor   = Color.White;
        public static readonly Color BackgroundColor = Color.Black;
        public static readonly Color TextColor     = Color.White;
        public static readonly Color SelectedTextColor = new Color(75, 0, 150);
        /// <summary>
        /// The font is looked up when Defaults is first used, so the MenuFont entry must already be
        /// in GlobalObjects.Fonts before an editor is built through the shorter constructor.
        /// </summary>
        public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
    }

    #endregion

    #region Constructors

    private MoveToTileActionEditor() : this(Rectangle.Empty, null, null, null, null, null, null)
    {
    }

    public MoveToTileActionEditor(
        Rectangle bounds, MoveToTileAction action, Action<ITileActionEditor> saveAction,
        Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction,
        Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction) : this(
        bounds, action, Defaults.BorderColor, Defaults.BackgroundColor,
        Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor,
        saveAction, removeAction,
        moveUpAction, moveDownAction, cancelAction)
    {
    }

    public MoveToTileActionEditor(
        Rectangle bounds, MoveToTileAction action, Color borderColor, Color backgroundColor, SpriteFont font,
        Color textColor, Color selectedTextColor, Action<ITileActionEditor> saveAction,
        Action<ITileActionEditor> removeAction, Action<ITileActionEditor> moveUpAction,
        Action<ITileActionEditor> moveDownAction, Action<ITileActionEditor> cancelAction) : base(
        bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, Constants.Title,
        GetPropertyDefinitionsForAction(action))
    {
        // Buttons are added in display order: SAVE and REMOVE always, MOVE UP and MOVE DOWN only
        // when their callbacks are non-null, and CANCEL always last.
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

    /// <summary>
    /// Static, so the 400 by 300 size is available without an instance.
    /// </summary>
    public static Size Size => new Size(Constants.ComponentWidth, Constants.ComponentHeight);

    private MoveToTileAction WorkingAction { get; set; }
    private Action<ITileActionEditor> SaveAction { get; }
    private Action<ITileActionEditor> RemoveAction { get; }
    private Action<ITileActionEditor> MoveUpAction { get; }
    private Action<ITileActionEditor> MoveDownAction { get; }
    private Action<ITileActionEditor> CancelAction { get; }

    /// <summary>
    /// Properties[0] and Properties[1] are read in the order GetPropertyDefinitionsForAction lists
    /// its definitions, so reordering that list would swap X and Y here. A new object is built on
    /// every read, and the action passed to the constructor is not written to.
    /// </summary>
    public MoveToTileAction Action => new MoveToTileAction { NewX = Properties[0].Value, NewY = Properties[1].Value };

    public TileAction TileAction => Action;

    #endregion

    private static List<PropertyDefinition> GetPropertyDefinitionsForAction(MoveToTileAction action)
    {
        // An action at (12, 40) opens with New X at 12 and New Y at 40, with 0 and 399 as the
        // bounds of each.
        return new List<PropertyDefinition>
        {
            new PropertyDefinition("New X", action.NewX, 0, 399),
            new PropertyDefinition("New Y", action.NewY, 0, 399)
        };
    }

    /// <summary>
    /// Each handler invokes through ?., so a button whose callback is null does nothing; SAVE and
    /// REMOVE are still shown in that case.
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
}
