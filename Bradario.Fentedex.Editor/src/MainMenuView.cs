/*
 * Shows a horizontal menu whose actions edit the world of the containing ViewMapView. The actions
 * mark tiles with the selected texture as unwalkable, refill the map from its top-left tile, open
 * a resize view, or close the map back to component selection. World is read through the
 * containing view on each access, so the menu acts on whatever world that view holds. Closing the
 * map also runs the supplied callback so the owner can close as well.
 */
using Bradario.Common.Controls;
using Bradario.Common.Model;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System;

namespace Bradario.Fentedex.Editor
{
    //230w 210h
    public class MainMenuView : WindowedSelectionView
    {
        public static Size Size { get { return new Size(Constants.ComponentWidth, Constants.ComponentHeight); } }

        private sealed class Constants
        {
            public const int ComponentWidth = 230;
            public const int ComponentHeight = 210;
        }

        private MainMenuView() : base( Defaults.TextFont, Microsoft.Xna.Framework.Rectangle.Empty, Defaults.BorderColor,
            Defaults.BackgroundColor, Defaults.TextColor, Defaults.SelectedTextColor)
        {
        }

        public MainMenuView(Microsoft.Xna.Framework.Rectangle bounds, ViewMapView containingView, Action closeMainViewAction)
            : base(Defaults.TextFont, bounds, Defaults.BorderColor, Defaults.BackgroundColor, Defaults.TextColor, Defaults.SelectedTextColor)
        {
            ContainingView = containingView;
            var options = MenuOptions.Empty;
            options.Add(new MenuOption("CLEAR MAP TO FIRST TILE", true, Menu_ClearMapToTile));
            options.Add(new MenuOption("MAKE SELECTED TILE UNWALKABLE", true, Menu_UnwalkableSelected));
            options.Add(new MenuOption("RESIZE MAP", true, Menu_ResizeMapSelected));
            options.Add(new MenuOption("CLOSE MAP", true, Menu_CloseMapSelected));
            options.Add(new MenuOption("CLOSE MENU", true, Menu_CloseSelected));
            Menu = new Menu("   MAIN MENU", options);
            // Starts at -1, an index outside the five options.
            Menu.SelectedIndex = -1;
            Orientation = Bradario.Common.Constants.Orientation.Horizontal;
            ControlScheme[Key.Left] = KeyType.Left;
            ControlScheme[Key.Right] = KeyType.Right;

            UpdateWhenNotFront = false;

            CloseMainViewAction = closeMainViewAction;
        }

        ViewMapView ContainingView { get; set; }

        Bradario.Fentedex.Model.World World { get { return ContainingView.World; } }
        Action CloseMainViewAction { get; set; }

        protected void Menu_UnwalkableSelected(object sender, EventArgs e)
        {
            string selectedTileName = ContainingView.TileSelectionView.SelectedTileName;
            // Every tile in every row whose floor texture matches the selected tile name gets an
            // ImpossibleRequirement. Choosing this option again adds another requirement to the
            // same tiles.
            World.Map.Tiles.ForEach(row => row.ForEach(tile => { if (tile.FloorTextureName == selectedTileName) tile.WalkableRequirements.Add(new ImpossibleRequirement()); }));
        }

        private void Menu_ClearMapToTile(object sender, EventArgs e)
        {
            // Clones the tile at row 0, column 0 so the fill uses a copy, which means the map
            // needs at least one row and one column here. The fill keeps the current height and
            // width.
            var fillTile = World.Map.Tiles[0][0].Clone();
            World.Map.FillTile = fillTile;
            World.Map.Fill(World.Map.Height, World.Map.Width);

            Game.ShowAlert("MAP FILLED WITH " + fillTile.FloorTextureName.ToUpperInvariant());
        }
        private void Menu_ResizeMapSelected(object sender, EventArgs e)
        {
            Game.ActiveViews.Add(new ResizeMapView(Defaults.ResizeMapViewBounds, World.Map));
        }
        private void Menu_CloseMapSelected(object sender, EventArgs e)
        {
            // The next view is added before this one deactivates, and then the owner's callback
            // runs if one was given.
            Game.ActiveViews.Add(new MapComponentSelectionView(World));
            this.Deactivate();
            if (CloseMainViewAction != null)
                CloseMainViewAction();
        }
        private void Menu_CloseSelected(object sender, EventArgs e)
        {
            this.Deactivate();
        }

        /// <summary>
        /// The static fields are set when Defaults is first used, so MenuFont must already be in
        /// GlobalObjects.Fonts before any MainMenuView is built; Game.Load adds it.
        /// </summary>
        private sealed class Defaults
        {

            public static Microsoft.Xna.Framework.Graphics.SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
            public static Microsoft.Xna.Framework.Color TextColor = Microsoft.Xna.Framework.Color.White;
            public static Microsoft.Xna.Framework.Color BackgroundColor = Microsoft.Xna.Framework.Color.Black;
            public static Microsoft.Xna.Framework.Color BorderColor = Microsoft.Xna.Framework.Color.White;
            public static Microsoft.Xna.Framework.Color SelectedTextColor = new Microsoft.Xna.Framework.Color(75, 0, 150);
            public static Microsoft.Xna.Framework.Rectangle ResizeMapViewBounds = new Microsoft.Xna.Framework.Rectangle(374, 67, 300, 150);
        }
    }
}
