/*
 * Lists the world's races as a menu and opens a RaceObjectEditor for the chosen race or for
 * Race.Empty. The editor's callback stores the result in World.Races, by replacing at the menu
 * index or by appending. It then rebuilds the menu from World so the list stays in step. BACK
 * opens the map component selection view and then deactivates this one.
 */
using Bradario.Common.Controls;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System;

namespace Bradario.Fentedex.Editor
{
    public class RaceEditor : SelectionView
    {
        private RaceEditor() { }
        public RaceEditor(Bradario.Fentedex.Model.World world)
            : this(world, GlobalObjects.Fonts["MenuFont"], new Microsoft.Xna.Framework.Rectangle(125, 100, 350, 350), Microsoft.Xna.Framework.Color.DarkGray,
                 new Microsoft.Xna.Framework.Color(75, 0, 150))
        {
        }

        private RaceEditor(Bradario.Fentedex.Model.World world, Microsoft.Xna.Framework.Graphics.SpriteFont font, Microsoft.Xna.Framework.Rectangle bounds,
            Microsoft.Xna.Framework.Color textColor, Microsoft.Xna.Framework.Color selectedTextColor)
            : base(font, bounds, textColor, selectedTextColor)
        {
            World = world;
            Menu = BuildMenuFromWorld(World);
            ControlScheme[Key.Left] = KeyType.Left;
            ControlScheme[Key.Right] = KeyType.Right;
            // Back does not close this view by itself; the BACK option handles leaving.
            CloseOnBack = false;
        }

        Bradario.Fentedex.Model.World World { get; set; }

        Menu BuildMenuFromWorld(Bradario.Fentedex.Model.World world)
        {
            var options = MenuOptions.Empty;
            foreach(var race in world.Races)
            {
                options.Add(new MenuOption(race.Name, true, RaceSelected));
            }
            options.Add(new MenuOption("----------", false));
            options.Add(new MenuOption("NEW RACE", true, NewSelected));
            options.Add(new MenuOption("BACK", true, BackSelected));
            var menu = new Menu("SELECT A RACE TO EDIT\n", options);
            // Race options come first, so a menu index equals a race index. With no races, index 0
            // is the disabled separator and selection starts on NEW RACE.
            menu.SelectedIndex = world.Races.Count == 0 ? 1 : 0;
            return menu;
        }

        private void RaceSelected(Object sender, EventArgs e)
        {
            Game.ActiveViews.Add(new RaceObjectEditor(Bounds, World.Races[Menu.SelectedIndex],
                (Race race) => {
                    // Menu.SelectedIndex is read when the editor calls back, not when the race was
                    // chosen.
                    World.Races[Menu.SelectedIndex] = race;
                    Menu = BuildMenuFromWorld(World);
                }));
        }

        private void BackSelected(object sender, EventArgs e)
        {
            Game.ActiveViews.Add(new MapComponentSelectionView(World));
            this.Deactivate();
        }

        private void NewSelected(Object sender, EventArgs e)
        {
            Game.ActiveViews.Add(new RaceObjectEditor(Bounds, Race.Empty,
                (Race race) => {
                    // A new race is appended, so it shows last among the race options after the
                    // rebuild.
                    World.Races.Add(race);
                    Menu = BuildMenuFromWorld(World);
                }));
        }
    }
}
