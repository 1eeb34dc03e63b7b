/*
 * Lets a user review and edit the list of actions on one tile through a menu. It works on cloned
 * actions, so nothing reaches the tile until Save. The view has three modes, chosen by state: an
 * open per-action editor (TileActionEditor set), the new-action type picker (IsAdding), or the
 * action menu itself. Update and Draw hand control to the first of these that applies. Editors
 * call back into this view, and the save, remove and reorder callbacks index WorkingTileActions by
 * Menu.SelectedIndex, so the selection must stay on the action being edited.
 */
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Model;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Editor.Components;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Extensions;
using Bradario.Framework.GDK.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using MGColor = Microsoft.Xna.Framework.Color;
using MGFont = Microsoft.Xna.Framework.Graphics.SpriteFont;
using MGGraphics = Microsoft.Xna.Framework.Graphics.GraphicsDevice;
using MGPoint = Microsoft.Xna.Framework.Point;
using MGRectangle = Microsoft.Xna.Framework.Rectangle;

namespace Bradario.Fentedex.Editor.Components;

public class ActionManagementView : WindowedSelectionView {
	// CONSTRUCTORS
	private ActionManagementView(MGRectangle bounds) : base(
		Defaults.TextFont,
		bounds,
		Defaults.BorderColor,
		Defaults.BackgroundColor,
		Defaults.TextColor,
		Defaults.SelectedTextColor
	) {
		// Both are turned off; the view is closed through the Save and Cancel menu options, which
		// call Deactivate.
		CloseOnBack = false;
		CloseOnSelect = false;
		Orientation = Orientation.Vertical;

		// This picker is shown while IsAdding is set. Its type list drops the enum's first member,
		// so ActionSelected adds 1 to the chosen index to get back the TileActionType.
		ActionSelectionView = new EditorView(
			bounds,
			Defaults.BorderColor,
			Defaults.BackgroundColor,
			Defaults.TextFont,
			Defaults.TextColor,
			Defaults.SelectedTextColor,
			"SELECT AN ACTION",
			new List<PropertyDefinition> {
				new PropertyDefinition(
					"Action Type",
					0,
					EnumAdapter.ToList<TileActionType>()
						.Select(t => t.ToString()).Skip(1).ToList()
				)
			},
			new () {
				new EditorViewAction("SAVE", ActionSelected),
				new EditorViewAction("CANCEL", ActionSelectionCancelled)
			}
		);
	}

	public ActionManagementView(
		MGRectangle bounds,
		Tile tile,
		List<TextScript> textScripts
	) : this(bounds) {
		// Editors are centred on this point, because SelectTileActionEditor subtracts half of each
		// editor's Size from it.
		CenterPosition = new MGPoint(
			ContentBounds.X + ContentBounds.Width / 2,
			ContentBounds.Y + ContentBounds.Height / 2
		);

		LoadedTile = tile;
		TextScripts = textScripts;
		// Edits go to these clones, so Cancel leaves the tile's own actions untouched; only
		// menuSave_Selected writes them back.
		WorkingTileActions = LoadedTile.TileActions.Select(a => a.Clone()).ToList();

		Menu = GetMenuForTileActions(WorkingTileActions);
	}

	/// <summary>
	/// Builds N action rows, then Add New Action at index N, a blank unselectable row, Save and
	/// Cancel, so Options.Count is N + 4. Other methods rely on this layout: Count - 4 is the Add
	/// row and Count - 5 the last action. With 3 actions, Count is 7, Add is at 3 and the last
	/// action at 2. Each rebuild resets SelectedIndex to 0.
	/// </summary>
	private Menu GetMenuForTileActions(
		List<TileAction> tileActions
	) {
		MenuOptions menuOptions = MenuOptions.Empty;

		foreach (TileAction tileAction in tileActions) {
			menuOptions.Add(
				new MenuOption(
					" - " + tileAction.Description,
					true,
					MenuAction_Selected
				)
			);
		}

		menuOptions.Add(
			new MenuOption(
				" - Add New Action",
				true,
				MenuAddNewAction_Selected
			)
		);

		menuOptions.Add(new MenuOption("", false));
		menuOptions.Add(new MenuOption(
			"Save",
			true,
			menuSave_Selected
		));
		menuOptions.Add(new MenuOption(
			"Cancel",
			true,
			menuCancel_Selected
		));

		return new Menu(
			"CURRENT ACTIONS:",
			menuOptions,
			null
		) {
			SelectedIndex = 0,
		};
	}
	private void MenuAddNewAction_Selected(object sender, EventArgs e) {
		// With N actions Count is N + 4, so this matches only the Add New Action row, which opens
		// the type picker instead of an editor.
		if (Menu.SelectedIndex == Menu.Options.Count - 4) {
			IsAdding = true;

			return;
		}

		TileActionEditor = SelectTileActionEditor(WorkingTileActions[Menu.SelectedIndex]);
	}
	private void MenuAction_Selected(object sender, EventArgs e) {
		TileActionEditor = SelectTileActionEditor(WorkingTileActions[Menu.SelectedIndex]);
	}

	// PROPERTIES
	public static Size Size => new Size(
		Constants.ComponentWidth,
		Constants.ComponentHeight
	);

	private Tile LoadedTile { get; set; }
	private List<TextScript> TextScripts { get; set; }
	private List<TileAction> WorkingTileActions { get; set; }
	private ITileActionEditor TileActionEditor { get; set; }
	private MGPoint CenterPosition { get; set; }
	private EditorView ActionSelectionView { get; set; }
	private PropertyDefinition ActionSelectionProperty { get; set; }
	private bool IsAdding { get; set; }

	// METHODS
	private ITileActionEditor SelectTileActionEditor(TileAction tileAction) {
		ITileActionEditor tileActionEditor = null;

		Action<ITileActionEditor> onTileActionMoveUp = null;
		// Move up is offered for every action but the first. Move down is offered only below Count
		// - 5, the last action's index: with 3 actions Count is 7, so only indexes 0 and 1 get it.
		if (Menu.SelectedIndex > 0) {
			onTileActionMoveUp = TileActionMoveUp;
		}

		Action<ITileActionEditor> onTileActionMoveDown = null;
		if (Menu.SelectedIndex < Menu.Options.Count - 5) {
			onTileActionMoveDown = TileActionMoveDown;
		}

		// Any type without a case here (Step) has no editor, so null is returned.
		switch (tileAction.Type) {
			case TileActionType.Move:
				tileActionEditor = new MoveTileActionEditor(
					MGRectangle.Empty.FromParts(
						new MGPoint(
							CenterPosition.X - MoveTileActionEditor.Size.Width / 2,
							CenterPosition.Y - MoveTileActionEditor.Size.Height / 2
						),
						MoveTileActionEditor.Size
					),
					tileAction as MoveTileAction,
					TileActionSaved,
					TileActionRemove,
					onTileActionMoveUp,
					onTileActionMoveDown,
					TileActionEditCancelled
				);

				break;

			case TileActionType.MoveTo:
				tileActionEditor = new MoveToTileActionEditor(
					MGRectangle.Empty.FromParts(
						new MGPoint(
							CenterPosition.X - MoveToTileActionEditor.Size.Width / 2,
							CenterPosition.Y - MoveToTileActionEditor.Size.Height / 2
						),
						MoveToTileActionEditor.Size
					),
					tileAction as MoveToTileAction,
					TileActionSaved,
					TileActionRemove,
					onTileActionMoveUp,
					onTileActionMoveDown,
					TileActionEditCancelled
				);

				break;

			case TileActionType.Wait:
				tileActionEditor = new WaitTileActionEditor(
					MGRectangle.Empty.FromParts(
						new MGPoint(
							CenterPosition.X - MoveToTileActionEditor.Size.Width / 2,
							CenterPosition.Y - MoveToTileActionEditor.Size.Height / 2
						),
						MoveToTileActionEditor.Size
					),
					tileAction as WaitTileAction,
					TileActionSaved,
					TileActionRemove,
					onTileActionMoveUp,
					onTileActionMoveDown,
					TileActionEditCancelled
				);

				break;

			case TileActionType.ShowText:
				tileActionEditor = new ShowTextTileActionEditor(
					MGRectangle.Empty.FromParts(
						new MGPoint(
							CenterPosition.X - MoveToTileActionEditor.Size.Width / 2,
							CenterPosition.Y - MoveToTileActionEditor.Size.Height / 2
						),
						MoveToTileActionEditor.Size
					),
					tileAction as ShowTextTileAction,
					TextScripts,
					TileActionSaved,
					TileActionRemove,
					onTileActionMoveUp,
					onTileActionMoveDown,
					TileActionEditCancelled
				);

				break;
		}

		// The editor gets the same Game as this view; null passes through for types with no
		// editor.
		tileActionEditor?.WithGame(Game);

		return tileActionEditor;
	}

	/// <summary>
	/// Must only be called while an editor is open, since Deactivate is called on it directly.
	/// Rebuilding the menu makes its rows show the changed list and resets the selection to 0.
	/// </summary>
	private void CloseEditor() {
		TileActionEditor.Deactivate();
		// Clearing the editor returns Update and Draw to the menu.
		TileActionEditor = null;

		FlipActionOverviewView();
	}
	private void FlipActionOverviewView() {
		Menu = GetMenuForTileActions(WorkingTileActions);
	}

	private void ActionSelected() {
		// The picker's index is one less than the enum value because the list skipped the first
		// member, so picking the first listed type (index 0) creates type 1.
		TileAction tileActionToAdd = TileAction.CreateTileActionFromType((TileActionType)(ActionSelectionView.Properties[0].Value + 1));
		WorkingTileActions.Add(tileActionToAdd);

		// Menu.SelectedIndex is still on the Add row, index N, which is exactly where the new
		// action now sits, so the editor's save and remove callbacks reach it. At Count - 4 it
		// gets move up but no move down.
		TileActionEditor = SelectTileActionEditor(tileActionToAdd);

		IsAdding = false;

		// An action with no editor is listed as it was created.
		if (TileActionEditor == null) {
			FlipActionOverviewView();
		}
	}
	private void ActionSelectionCancelled() {
		IsAdding = false;
		FlipActionOverviewView();
	}

	public void TileActionSaved(
		ITileActionEditor editor
	) {
		// The entry is replaced rather than mutated, so whatever instance the editor returns
		// becomes the list entry.
		WorkingTileActions[Menu.SelectedIndex] = editor.TileAction;

		CloseEditor();
	}

	public void TileActionRemove(
		ITileActionEditor editor
	) {
		WorkingTileActions.RemoveAt(Menu.SelectedIndex);

		CloseEditor();
	}

	public void TileActionMoveUp(
		ITileActionEditor editor
	) {
		// The menu is not rebuilt during moves, so its Count still matches the list length and the
		// bounds here stay valid.
		int currentIndex = Menu.SelectedIndex;

		if (currentIndex > 0) {
			TileAction tileActionToMove = WorkingTileActions[currentIndex];
			WorkingTileActions.RemoveAt(currentIndex);
			WorkingTileActions.Insert(currentIndex - 1, tileActionToMove);

			// The selection follows the moved action, and a fresh editor is built so the move up
			// and move down choices match its new position; it starts from the open editor's
			// values, so unsaved edits carry over.
			Menu.SelectedIndex--;

			TileActionEditor = SelectTileActionEditor(editor.TileAction);
		}
	}

	public void TileActionMoveDown(
		ITileActionEditor editor
	) {
		int currentIndex = Menu.SelectedIndex;

		// This is the same bound as in SelectTileActionEditor: only actions above the last one can
		// move down.
		if (currentIndex < Menu.Options.Count - 5) {
			TileAction tileActionToMove = WorkingTileActions[currentIndex];
			WorkingTileActions.RemoveAt(currentIndex);
			WorkingTileActions.Insert(currentIndex + 1, tileActionToMove);

			Menu.SelectedIndex++;

			TileActionEditor = SelectTileActionEditor(editor.TileAction);
		}
	}

	public void TileActionEditCancelled(
		ITileActionEditor editor
	) {
		CloseEditor();
	}

	/// <summary>
	/// Unlike TileActionRemove, this leaves the editor open and the menu unrebuilt, so the rows no
	/// longer match the list until the menu is next built.
	/// </summary>
	public void TileActionRemoved(ITileActionEditor editor) {
		WorkingTileActions.RemoveAt(Menu.SelectedIndex);
	}

	public void menuSave_Selected(object sender, EventArgs e) {
		// The working list itself is handed to the tile, not a copy, so the tile now shares it
		// with this view.
		LoadedTile.TileActions = WorkingTileActions;

		Deactivate();
	}
	public void menuCancel_Selected(object sender, EventArgs e) {
		// Discards the clones; the tile's actions were never changed.
		Deactivate();
	}

	public override void Update(
		Microsoft.Xna.Framework.GameTime gameTime,
		IList<KeyType> pressedKeys,
		IList<KeyType> releasedKeys
	) {
		// An open editor takes all input, ahead of both the picker and the menu.
		if (TileActionEditor != null) {
			TileActionEditor.Update(
				gameTime,
				pressedKeys,
				releasedKeys
			);

			return;
		}

		if (IsAdding && ActionSelectionView != null) {
			ActionSelectionView.Update(
				gameTime,
				pressedKeys,
				releasedKeys
			);

			return;
		}

		base.Update(
			gameTime,
			pressedKeys,
			releasedKeys
		);
	}

	public override void Draw(SpriteBatch spriteBatch) {
		// Drawing follows the same priority as Update, so only one mode is visible at a time.
		if (TileActionEditor != null) {
			TileActionEditor.Draw(spriteBatch);

			return;
		}

		if (IsAdding && ActionSelectionView != null) {
			ActionSelectionView.Draw(spriteBatch);

			return;
		}

		base.Draw(spriteBatch);
	}

	private sealed class Constants {
		public const int ComponentWidth = 360;
		public const int ComponentHeight = 550;
	}
	private sealed class Defaults {
		public const int Padding = 3;

		public readonly static MGColor BorderColor = Microsoft.Xna.Framework.Color.White;
		public readonly static MGColor BackgroundColor = Microsoft.Xna.Framework.Color.Black;
		public readonly static MGColor TextColor = Microsoft.Xna.Framework.Color.White;
		/// <summary>
		/// This is read when Defaults is first used, so the MenuFont entry must already be in
		/// GlobalObjects.Fonts by then.
		/// </summary>
		public readonly static MGFont TextFont = GlobalObjects.Fonts["MenuFont"];
		public readonly static MGColor SelectedTextColor = new Microsoft.Xna.Framework.Color(75, 0, 150);
		/// <summary>
		/// Height of one text line: the font's measured height of "X" plus Padding.
		/// </summary>
		public readonly static int LineSize = (int)TextFont.MeasureString("X").Y + Padding;
	}
}
