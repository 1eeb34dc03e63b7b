/*
 * Lists the world's character classes as a menu and opens a ClassObjectEditor for the chosen class
 * or for a new empty one. Each editor gets a callback that writes the edited class back into
 * World.Classes, by replacing at the menu index or by appending. The callback then rebuilds the
 * menu so the names and count stay current. BACK opens the map component selection view and
 * deactivates this one.
 */
using Bradario.Common.Controls;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System;

namespace Bradario.Fentedex.Editor
{
    public class ClassEditor : SelectionView
    {
        private ClassEditor() { }
        /// <summary>
        /// Uses the MenuFont, a 350x350 box at (125, 100), dark gray text and the (75, 0, 150)
        /// highlight colour.
        /// </summary>
        public ClassEditor(Bradario.Fentedex.Model.World world)
            : this(world, GlobalObjects.Fonts["MenuFont"], new Microsoft.Xna.Framework.Rectangle(125, 100, 350, 350), Microsoft.Xna.Framework.Color.DarkGray,
                 new Microsoft.Xna.Framework.Color(75, 0, 150))
        {
        }

        private ClassEditor(Bradario.Fentedex.Model.World world, Microsoft.Xna.Framework.Graphics.SpriteFont font, Microsoft.Xna.Framework.Rectangle bounds,
            Microsoft.Xna.Framework.Color textColor, Microsoft.Xna.Framework.Color selectedTextColor)
            : base(font, bounds, textColor, selectedTextColor)
        {
            World = world;
            Menu = BuildMenuFromWorld(World);
            ControlScheme[Key.Left] = KeyType.Left;
            ControlScheme[Key.Right] = KeyType.Right;
            // Back does not close this editor on its own; leaving goes through the BACK option,
            // which opens the next view first.
            CloseOnBack = false;
        }

        Bradario.Fentedex.Model.World World { get; set; }

        Menu BuildMenuFromWorld(Bradario.Fentedex.Model.World world)
        {
            var options = MenuOptions.Empty;
            foreach (var characterClass in world.Classes)
            {
                options.Add(new MenuOption(characterClass.Name, true, ClassSelected));
            }
            options.Add(new MenuOption("----------", false));
            options.Add(new MenuOption("NEW CLASS", true, NewSelected));
            options.Add(new MenuOption("BACK", true, BackSelected));
            var menu = new Menu("SELECT A CLASS TO EDIT\n", options);
            // Class options come first, so a menu index equals a class index. With no classes,
            // index 0 is the disabled separator, so selection starts at 1, which is NEW CLASS.
            menu.SelectedIndex = world.Classes.Count == 0 ? 1 : 0;
            return menu;
        }

        private void ClassSelected(Object sender, EventArgs e)
        {
            // The callback reads Menu.SelectedIndex when it runs, replaces the class at that index
            // and rebuilds the menu from World.
            Game.ActiveViews.Add(new ClassObjectEditor(Bounds, World.Classes[Menu.SelectedIndex],
                (Bradario.Fentedex.Model.Class c) => {
                    World.Classes[Menu.SelectedIndex] = c;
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
            Game.ActiveViews.Add(new ClassObjectEditor(Bounds, Bradario.Fentedex.Model.Class.Empty,
                (Bradario.Fentedex.Model.Class c) =>
                {
                    World.Classes.Add(c);
                    Menu = BuildMenuFromWorld(World);
                }));
        }
    }
}
