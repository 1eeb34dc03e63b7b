/*
 * Presents the title menu, with one entry per loaded world between NEW GAME and EXIT, and starts
 * play from the chosen world. Activate rebuilds the menu from LoadedWorlds. Update keeps
 * SelectedMap in step with the highlighted entry on every frame. Menu_MapSelected reads that field
 * to open a map view for the world's first map, then one character creation view per starting
 * party member, all filling one shared Party. Each handler that leaves the menu pushes its next
 * views before deactivating this one.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Bradario.Common.Controls;
using Bradario.Common.Extensions;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;


namespace Bradario.Fentedex.Game.Views
{
  public class StartMenuView : WindowedSelectionView
  {
    public StartMenuView() : this(GlobalObjects.Fonts["MenuFont"], StartMenuView.Defaults.Bounds, Color.DarkGray, new Color(75, 0, 150)) { }
    private StartMenuView(SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) : base(font, bounds, Color.Transparent, Color.Black, textColor, selectedTextColor)
    {
      this.Rand = new Random();
      this.LoadedWorlds = new List<World>();
      this.CloseOnBack = false;
      this.PointerTexture = GlobalObjects.UtilityTextures["HandCursor"];
    }
    #region Fields
    private sealed class Defaults
    {
      public static readonly Rectangle Bounds = new Rectangle(150, 150, 490, 490);
    }
    #endregion

    #region Properties
    private Random Rand { get; set; }
    private List<World> LoadedWorlds { get; set; }
    private int? SelectedMapIndex { get; set; }
    private Map SelectedMap { get; set; }
    #endregion

    #region Methods
    #region Event Handlers
    private void Menu_NewGameSelected(object sender, EventArgs e)
    {
      this.Game.ActiveViews.Add(new WorldSelectionView());
      Deactivate();
    }
    private void Menu_LoadGameSelected(object sender, EventArgs e) { }
    protected void Menu_TestKeyboardSelected(object sender, EventArgs e) => Game.ActiveViews.Add(Game.GetKeyboardView("This is a really long default string. Hopefully it's big enough to fill the field.", (s) => { }));
    protected void Menu_QuitSelected(object sender, EventArgs e) => Deactivate();
    /// <summary>
    /// Does nothing when no world entry is highlighted, because Update clears SelectedMap for NEW
    /// GAME, EXIT or an empty world list. A MapSize of 0 falls back to 7 tiles for smooth scrolling
    /// worlds and 20 for tiled ones.
    /// </summary>
    private void Menu_MapSelected(object sender, EventArgs e)
    {
      if (this.SelectedMap != null)
      {
        Party party = new Party();
        if (this.SelectedMap.World.IsSmoothScrolling)
          this.Game.ActiveViews.Add(new ScrollingMapView(party, this.SelectedMap.World, this.SelectedMap.MapSize == 0 ? 7 : this.SelectedMap.MapSize, this.SelectedMap.World.StartingPoint));
        else
          this.Game.ActiveViews.Add(new TiledMapView(party, this.SelectedMap.World, this.SelectedMap.MapSize == 0 ? 20 : this.SelectedMap.MapSize, this.SelectedMap.World.StartingPoint));

        // Counts down from StartingPartySize to 1 and adds one creator view per member; a size of
        // 0 or less adds none and leaves the party empty.
        for (int i = this.SelectedMap.World.StartingPartySize; i > 0; i--)
        {
          // Every iteration shares the loop variable, so the callback captures this copy;
          // otherwise each alert would report the value i holds after the loop, 0.
          int characterNumber = i;
          // Declared as null first because the callback refers to the view it belongs to, and a
          // local cannot be read inside its own initializer.
          CharacterCreationView characterCreationView = null;
          characterCreationView = new CharacterCreationView($"Character Creator {i}", this.SelectedMap.World, () =>
          {
            var pm = characterCreationView.GetCharacter();
            // An invalid character keeps its creator open and shows an alert; only a valid one
            // joins the party and closes its own view.
            if (pm.IsValid)
            {
              party.Members.Add(pm);
              characterCreationView.Deactivate();
            }
            else
            {
              this.Game.ShowAlert($"Please enter a name and select a Race for character {characterNumber}");
            }
          });
          this.Game.ActiveViews.Add(characterCreationView);
        }
        Deactivate();
      }
    }
    #endregion

    public override void Activate()
    {
      MenuOptions menuItems = MenuOptions.Empty;
      menuItems.Add(new MenuOption("NEW GAME", true, Menu_NewGameSelected));
      for (int i = 0; i < this.LoadedWorlds.Count; i++)
      {
        var currentWorld = this.LoadedWorlds[i];
        // Example: with two worlds, the options are NEW GAME at index 0, the worlds at 1 and 2,
        // and EXIT at 3. A null name leaves just the number, because concatenating null adds
        // nothing.
        menuItems.Add(new MenuOption(i + 1 + ". " + currentWorld.Name?.TruncateToLength(20, "..."), true, Menu_MapSelected));
      }
      menuItems.Add(new MenuOption("EXIT", true, Menu_QuitSelected));
      this.Menu = new Menu("  WELCOME TO" + "\n PROJECT FENTEDEX", menuItems, null);
      this.Menu.SelectedIndex = 0;
      base.Activate();
    }
    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
      base.Update(gameTime, pressedKeys, releasedKeys);

      // Menu index 0 is NEW GAME, so option i+1 is world i and the last option is EXIT.
      if (this.LoadedWorlds.Count > 0 && this.Menu.SelectedIndex > 0 && this.Menu.SelectedIndex <= this.LoadedWorlds.Count)
      {
        this.SelectedMapIndex = this.Menu.SelectedIndex - 1;
        this.SelectedMap = this.LoadedWorlds[this.SelectedMapIndex.Value].Maps[0];
      }
      else
      {
        this.SelectedMapIndex = null;
        this.SelectedMap = null;
      }
    }
    public override void Draw(SpriteBatch spriteBatch) => base.Draw(spriteBatch);
    #endregion
  }
}
