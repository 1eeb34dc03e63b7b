/*
 * Edits a show-text tile action through two properties: the text script to show, picked by name
 * from a list, and a character delay from 0 to 10. The script choice is stored as an index. The
 * option list built in the static GetPropertyDefinitionsForAction and the TextScripts list built
 * in the constructor must therefore hold the same scripts in the same order. Both are built the
 * same way, with a TextScript.Empty placeholder when no scripts are given. Action turns the
 * current selection back into a ShowTextTileAction.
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

public class ShowTextTileActionEditor : EditorView, ITileActionEditor
{
    #region

    private sealed class Constants
    {
        public const int ComponentWidth  = 400;
        public const int ComponentHeight = 300;
        public const string Title        = "EDIT SHOWTEXT TILEACTION";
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

    private ShowTextTileActionEditor() : this(Rectangle.Empty, null, null, null, null, null, null, null)
    {
    }

    public ShowTextTileActionEditor(
        Rectangle bounds, ShowTextTileAction action, List<TextScript> textScripts,
        Action<ITileActionEditor> saveAction, Action<ITileActionEditor> removeAction,
        Action<ITileActionEditor> moveUpAction, Action<ITileActionEditor> moveDownAction,
        Action<ITileActionEditor> cancelAction) : this(
        bounds, action, textScripts, Defaults.BorderColor, Defaults.BackgroundColor,
        Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor,
        saveAction, removeAction,
        moveUpAction, moveDownAction, cancelAction)
    {
    }

    public ShowTextTileActionEditor(
        Rectangle bounds, ShowTextTileAction action, List<TextScript> textScripts, Color borderColor,
        Color backgroundColor, SpriteFont font, Color textColor, Color selectedTextColor,
        Action<ITileActionEditor> saveAction, Action<ITileActionEditor> removeAction,
        Action<ITileActionEditor> moveUpAction, Action<ITileActionEditor> moveDownAction,
        Action<ITileActionEditor> cancelAction) : base(
        bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, Constants.Title,
        GetPropertyDefinitionsForAction(action, textScripts))
    {
        // Button order and the conditional MOVE UP and MOVE DOWN entries work as in the other tile
        // action editors, and each callback receives this editor.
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

        // The list is rebuilt here rather than shared with GetPropertyDefinitionsForAction,
        // because that static method runs as a base constructor argument before this body can
        // store anything. With no scripts given, index 0 is the TextScript.Empty placeholder, so
        // the Script property still has one option.
        List<TextScript> ts = new List<TextScript>();

        if (textScripts.Count == 0)
        {
            ts.Add(TextScript.Empty);
        }

        // Action returns the Clone() results held here, not items taken straight from the list
        // passed in.
        ts.AddRange(textScripts.Select(textScript => textScript.Clone()));

        TextScripts = ts;
    }
    #endregion

    #region Properties


    private List<TextScript> TextScripts { get; }
    private Action<ITileActionEditor> SaveAction { get; }
    private Action<ITileActionEditor> RemoveAction { get; }
    private Action<ITileActionEditor> MoveUpAction { get; }
    private Action<ITileActionEditor> MoveDownAction { get; }
    private Action<ITileActionEditor> CancelAction { get; }

    /// <summary>
    /// Properties[0].Value is an index into TextScripts. For scripts A and B with the second one
    /// selected, the value 1 yields the B entry. The same TextScripts entry comes back on every
    /// read, while the ShowTextTileAction wrapping it is new each time.
    /// </summary>
    public ShowTextTileAction Action => new ShowTextTileAction
    {
        TextScript = TextScripts[Properties[0].Value], CharacterDelay = Properties[1].Value
    };

    public TileAction TileAction => Action;

    #endregion

    private static List<PropertyDefinition> GetPropertyDefinitionsForAction(
        ShowTextTileAction action, List<TextScript> textScripts)
    {
        List<TextScript> ts = new List<TextScript>();

        if (textScripts.Count == 0)
        {
            ts.Add(TextScript.Empty);
        }

        ts.AddRange(textScripts.Select(textScript => textScript.Clone()));

        return new List<PropertyDefinition>
        {
            new PropertyDefinition("Script", ts.FindIndex(ts => ts.ID == action.TextScript?.ID),
                                   ts.Select(ts => ts.Name).ToList()),
            new PropertyDefinition("Delay", action.CharacterDelay, 0, 10)
        };
    }

    #region Methods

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
