/*
 * Runs the editor's main menu for one open world's map and sends each entry to a handler.
 * Component entries push a tile, race or class editor view and deactivate this one. Property
 * entries open an EditorView whose SAVE action writes the edited values back onto
 * SelectedWorld.Map. File actions save the map to PackagedMaps through MapAdapter, export the
 * whole world through WorldAdapter, or delete the map's file and folder. Every handler works on
 * the SelectedWorld given to the constructor, and property edits stay in memory until a save or
 * rename writes them out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Editor
{
    public class MapComponentSelectionView : SelectionView
    {
        #region Defaults
        private sealed class Defaults
        {
            public const int ScreenWidth = 700;
            public const int ScreenHeight = 600;
            /// <summary>
            /// This static readonly field is set no later than the first use of Defaults, so the
            /// "MenuFont" entry must already be loaded into GlobalObjects.Fonts before this view is
            /// built.
            /// </summary>
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
            public static readonly Color TextColor = Color.DarkGray;
            public static readonly Color SelectedTextColor = new Color(75, 0, 150);
        }
        #endregion

        /// <summary>
        /// The bounds have zero height, and the same default colors are reused by the
        /// save-or-export dialog further down.
        /// </summary>
        public MapComponentSelectionView(World world) : base(
            Defaults.TextFont, new Rectangle(125, 100, 350, 0), Defaults.TextColor, Defaults.SelectedTextColor)
        {
            this.SelectedWorld = world;

            MenuOptions options = MenuOptions.Empty;

            // Options built with false are the headings and blank spacer rows; every entry built
            // with true carries the handler it fires.
            options.Add(new MenuOption("---- MAP COMPONENTS ----", false));
            options.Add(new MenuOption("MAP TILES", true, this.MapTilesSelected));
            options.Add(new MenuOption("RACES", true, this.RacesSelected));
            options.Add(new MenuOption("CLASSES", true, this.ClassesSelected));
            options.Add(new MenuOption(string.Empty, false));
            options.Add(new MenuOption("---- MAP PROPERTIES ----", false));
            options.Add(new MenuOption("RENAME MAP", true, this.RenameMapSelected));
            options.Add(new MenuOption("EDIT MAP PROPERTIES", true, this.EditMapPropertiesSelected));
            options.Add(new MenuOption(string.Empty, false));
            options.Add(new MenuOption("---- WHOLE MAP ACTIONS ----", false));
            options.Add(new MenuOption("RELOAD MAP OBJECTS", true, this.Menu_ReloadMapObjectsSelected));
            options.Add(new MenuOption("SET STARING POINT", true, this.Menu_SetStartingPoint));
            options.Add(new MenuOption(string.Empty, false));
            options.Add(new MenuOption("---- FILE ACTIONS ----", false));
            options.Add(new MenuOption("DELETE MAP", true, this.DeleteMapSelected));
            options.Add(new MenuOption("SAVE/EXPORT MAP", true, this.SaveMapSelected));
            options.Add(new MenuOption("SAVE & CLOSE MAP", true, this.SaveAndCloseMapSelected));
            options.Add(new MenuOption("CLOSE MAP WITHOUT SAVING", true, this.BackSelected));

            this.Menu = new Menu("PLEASE MAKE A SELECTION\n", options);
            // Index 1 puts the cursor on MAP TILES, the first entry below the opening heading at
            // index 0.
            this.Menu.SelectedIndex = 1;

            // B and N are bound to move up and down; the save-or-export dialog gets the same
            // bindings.
            this.ControlScheme[Key.B] = KeyType.SingleKeyUp;
            this.ControlScheme[Key.N] = KeyType.SingleKeyDown;
            this.CloseOnBack = false;
        }

        private void ReloadTextScripts()
        {
            // For a map named "town" this is MapFiles/town/TextScripts, relative to the storage
            // device.
            string textScriptsPath = Path.Combine("MapFiles", this.SelectedWorld.Map.Name, "TextScripts");

            List<TextScript> updatedTextScripts = MapAdapter.TextScriptsFromDirectory(
                this.Game.StorageDevice, textScriptsPath);

            // Scripts read without an ID, whether null or Guid.Empty, get a fresh Guid so they can
            // be matched against the map's scripts.
            updatedTextScripts
                .Where(ts => (ts.ID ?? Guid.Empty) == Guid.Empty)
                .ToList()
                .ForEach(ts => ts.ID = Guid.NewGuid());

            // This query is lazy, so it rereads the map's list for each candidate during AddRange.
            // A second file carrying an ID that was added earlier in the same pass is therefore
            // skipped as well.
            IEnumerable<Guid> extantTextScriptIds =
                this.SelectedWorld.Map.TextScripts.Select(ts => ts.ID.Value);

            this.SelectedWorld.Map.TextScripts.AddRange(
                updatedTextScripts.Where(ts => !extantTextScriptIds.Contains(ts.ID.Value)));

            // The loose files are removed only after they have been read into memory; the merged
            // list is written back below.
            this.Game.StorageDevice.DeleteFilesInFolder(textScriptsPath, false);

            List<TextScript> textScripts = this.SelectedWorld.Map.TextScripts;

            // An empty list is replaced by a single TextScript.Empty, so the serialized output
            // always holds at least one script.
            if (textScripts.Count == 0)
            {
                textScripts.Add(TextScript.Empty);
            }

            MapAdapter.SerializeTextScripts(textScripts, this.Game.StorageDevice, Path.Combine("MapFiles", this.SelectedWorld.Map.Name));
        }

        /// <summary>
        /// Deletes the map's .map file in PackagedMaps and its folder in MapFiles. The storage device
        /// deletes neither, so their paths are taken from the stream it opens on the map file.
        /// </summary>
        private void DeleteMap(string mapName)
        {
            string mapFilePath;
            // FileMode.OpenOrCreate yields a stream even when the .map file is absent, so a full
            // path is always obtained.
            using (FileStream mapFile = this.Game.StorageDevice.OpenFile(Path.Combine("PackagedMaps", mapName + ".map"), FileMode.OpenOrCreate, FileAccess.Read))
            {
                mapFilePath = mapFile.Name;
            }
            File.Delete(mapFilePath);

            // Going up twice from root/PackagedMaps/town.map reaches root, which gives
            // root/MapFiles/town.
            string mapFolderPath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(mapFilePath)), "MapFiles", mapName);
            if (Directory.Exists(mapFolderPath))
            {
                // The recursive flag also removes the TextScripts subfolder and any other
                // contents.
                Directory.Delete(mapFolderPath, true);
            }
        }
        
        protected void MapTilesSelected(object sender, EventArgs e)
        {
            // Each component handler pushes its editor for the same world and then deactivates
            // this menu.
            this.Game.ActiveViews.Add(new ViewMapView(this.SelectedWorld));

            this.Deactivate();
        }

        protected void RacesSelected(object sender, EventArgs e)
        {
            this.Game.ActiveViews.Add(new RaceEditor(this.SelectedWorld));

            this.Deactivate();
        }

        protected void ClassesSelected(object sender, EventArgs e)
        {
            this.Game.ActiveViews.Add(new ClassEditor(this.SelectedWorld));

            this.Deactivate();
        }

        protected void RenameMapSelected(object sender, EventArgs e)
        {
            // The on-screen keyboard opens filled with the current name, and the lambda runs with
            // the name the user enters.
            this.Game.ActiveViews.Add(this.Game.GetKeyboardView(this.SelectedWorld.Map.Name, (string newWorldName) =>
            {
                string oldMapName = this.SelectedWorld.Map.Name;

                // Saves under the old name, renames, then saves again, so the map is written under
                // both names before the old name is passed to DeleteMap; an unchanged name keeps
                // its file.
                this.SaveMap("PackagedMaps");

                this.SelectedWorld.Map.Name = newWorldName;

                this.SaveMap("PackagedMaps");

                if (oldMapName != newWorldName)
                {
                    this.DeleteMap(oldMapName);
                }
            }));
        }

        protected void EditMapPropertiesSelected(object sender, EventArgs e)
        {
            // The variable is declared before construction so the SAVE and CANCEL lambdas can
            // capture it; they run only after the view exists.
            EditorView? mapPropertiesView = null;

            // The FloorTextureNames property names form the option list for the fill tile, and a
            // chosen index is turned back into a name through this same list.
            var textureNames = Bradario.Common.Adapters.ClassAdapter.ProperitesToList<string>(typeof(Bradario.Fentedex.Content.FloorTextureNames));

            // The order of the definitions sets the Properties indices read by SAVE: 0 is smooth
            // scrolling, 1 is size, 2 is walk speed and 3 is fill tile.
            mapPropertiesView = new EditorView(
                new Rectangle(100, 100, 400, 300),
                GlobalObjects.Fonts["MenuFont"],
                "SET STARTING POINT",
                new List<Bradario.Framework.GDK.Model.PropertyDefinition> {
                    new ("Smooth Scrolling", !this.SelectedWorld.Map.IsSmoothScrolling ? 1 : 0, new List<String>{ "YES", "NO" }),
                    new ("Map Size/Tile Radius", this.SelectedWorld.Map.MapSize, 5, 20),
                    new ("Walk Speed (Frames/Tile)", this.SelectedWorld.Map.WalkingSpeed, 1, 40),
                    new ("Fill Tile", textureNames.FindIndex(t => t == (this.SelectedWorld.Map?.FillTile?.FloorTextureName ?? string.Empty)), textureNames) },
                new List<EditorViewAction> {
                    new EditorViewAction(
                        "SAVE",
                        () => { 
                            // Option 0 is "YES", which is why the initial value maps true to 0 and
                            // this line maps 0 back to true.
                            bool isSmoothScrolling = mapPropertiesView.Properties[0].Value == 0;

                            int mapSize = mapPropertiesView.Properties[1].Value;

                            int walkingSpeed = mapPropertiesView.Properties[2].Value;

                            string fillTileName = textureNames[mapPropertiesView.Properties[3].Value];

                            // The values go only to the in-memory map; nothing is written to disk
                            // until a save.
                            UpdateMapProperties(isSmoothScrolling, mapSize, walkingSpeed, fillTileName);
    
                            // The view's Deactivate is handed to ShowAlert as its callback rather
                            // than being called here.
                            this.Game.ShowAlert("MAP PROPERTIES SAVED", () => mapPropertiesView.Deactivate());
                        }),
                    new EditorViewAction("CANCEL", () => mapPropertiesView.Deactivate()),
                });

            this.Game.ActiveViews.Add(mapPropertiesView);
        }

        private void UpdateMapProperties(bool isSmoothScrolling, int mapSize, int walkingSpeed, string fillTileName)
        {
            this.SelectedWorld.Map.IsSmoothScrolling = isSmoothScrolling;
            this.SelectedWorld.Map.MapSize = mapSize;
            this.SelectedWorld.Map.WalkingSpeed = walkingSpeed;
            // The previous FillTile is replaced by a new Tile built from the chosen texture name
            // alone.
            this.SelectedWorld.Map.FillTile = new Bradario.Fentedex.Model.Tile(fillTileName);
        }

        protected void Menu_ReloadMapObjectsSelected(object sender, EventArgs e)
        {
            // ReloadTextScripts writes its result to storage itself, so this action needs no
            // separate save.
            ReloadTextScripts();

            this.Game.ShowAlert("MAP OBJECTS HAVE BEEN RELOADED");
        }

        protected void Menu_SetStartingPoint(object sender, EventArgs e)
        {
            EditorView? startingPointView = null;

            // X ranges from 0 to the map's Width and Y from 0 to its Height, and each starts at
            // the current starting point.
            startingPointView = new EditorView(
                new Rectangle(100, 100, 400, 300),
                GlobalObjects.Fonts["MenuFont"],
                "SET STARTING POINT",
                new List<Bradario.Framework.GDK.Model.PropertyDefinition> {
                    new ("X", this.SelectedWorld.Map.StartingPoint.X, 0, this.SelectedWorld.Map.Width),
                    new ("Y", this.SelectedWorld.Map.StartingPoint.Y, 0, this.SelectedWorld.Map.Height) },
                new List<EditorViewAction> {
                    new EditorViewAction(
                        "SAVE",
                        () => {
                            int newX = startingPointView.Properties[0].Value;

                            int newY = startingPointView.Properties[1].Value;

                            this.UpdateMapStartingPoint(new Point(newX, newY));
    
                            // The alert reports the values just read, for example "STARTING POINT
                            // SAVED AS (3, 7)".
                            this.Game.ShowAlert($"STARTING POINT SAVED AS ({newX}, {newY})");

                            startingPointView.Deactivate();
                        }),
                    new EditorViewAction("CANCEL", () => startingPointView.Deactivate()),
                });

            this.Game.ActiveViews.Add(startingPointView);
        }

        private void UpdateMapStartingPoint(Point newStartingPoint)
        {
            this.SelectedWorld.Map.StartingPoint = newStartingPoint;
        }

        protected void DeleteMapSelected(object sender, EventArgs e)
        {
            string mapName = this.SelectedWorld.Map.Name;

            // The map name is read before DeleteMap runs, so the alert and the deletion both use
            // the same name.
            this.Game.ShowAlert(mapName.ToUpperInvariant() + " has been deleted.");

            this.DeleteMap(mapName);
        }

        private void SaveMapSelected(object sender, EventArgs e)
        {
            MenuOptions options = MenuOptions.Empty;

            options.Add(new MenuOption("SAVE MAP", true, this.Menu_ConfirmSaveMap));
            options.Add(new MenuOption("EXPORT TO GAME", true, this.Menu_ConfirmExportMap));
            // CANCEL is given no handler, so choosing it triggers no action from this view.
            options.Add(new MenuOption("CANCEL", true));

            Menu saveFoldersMenu = new Menu("   DO YOU WANT TO SAVE OR EXPORT?", options); 

            // Index 2 starts the cursor on CANCEL.
            saveFoldersMenu.SelectedIndex = 2;

            var saveFoldersView = new WindowedSelectionView(saveFoldersMenu,
                Defaults.TextFont, new Rectangle(150, 125, 400, 115),
                Color.White, Color.Black, Defaults.TextColor, Defaults.SelectedTextColor,
                true, true);
            
            // The three options are laid out side by side in the dialog.
            saveFoldersView.Orientation = Orientation.Horizontal;
            saveFoldersView.ControlScheme[Key.B] = KeyType.SingleKeyUp;
            saveFoldersView.ControlScheme[Key.N] = KeyType.SingleKeyDown;

            this.Game.ActiveViews.Add(saveFoldersView);
        }

        protected void Menu_ConfirmSaveMap(object sender, EventArgs e)
        {
            this.SaveMap("PackagedMaps");
        }

        protected void Menu_ConfirmExportMap(object sender, EventArgs e)
        {
            // Export writes outside the editor's own folder, to a path relative to the storage
            // device root; "PackagedMaps" is the editor's own copy. The game lists worlds, so the
            // map's settings and scripts go onto the world that holds it, its races and classes.
            World world = this.SelectedWorld;
            // These assignments change SelectedWorld itself, so the copied values stay on the
            // world after the export.
            world.Name = world.Map.Name;
            world.Description = world.Map.Description;
            world.TextScripts = world.Map.TextScripts;
            world.StartingPoint = world.Map.StartingPoint;
            world.IsSmoothScrolling = world.Map.IsSmoothScrolling;
            world.WalkingSpeed = world.Map.WalkingSpeed;
            world.FillTile = world.Map.FillTile;
            WorldAdapter.ToFile(world, this.Game.StorageDevice, "../Fentedex/Maps");
        }

        private void SaveAndCloseMapSelected(object sender, EventArgs e)
        {
            // The map is saved before LoadMapView is pushed and this menu is deactivated.
            this.SaveMap("PackagedMaps");

            this.Game.ActiveViews.Add(new LoadMapView());

            this.Deactivate();
        }

        protected void BackSelected(object sender, EventArgs e)
        {
            // Unlike SaveAndCloseMapSelected, this returns to the map list without writing the
            // map, so in-memory edits are not saved.
            this.Game.ActiveViews.Add(new LoadMapView());

            this.Deactivate();
        }

        private void SaveMap(string folder)
        {
            // Only the Map object is written here; the world that holds it is written only by the
            // export.
            MapAdapter.ToFile(this.SelectedWorld.Map, this.Game.StorageDevice, folder);
        }

        private World SelectedWorld { get; set; }

        public override void Activate()
        {
            // The window is resized to 700x600 before the base activation runs.
            this.Game.SetScreenSize(Defaults.ScreenWidth, Defaults.ScreenHeight);

            base.Activate();
        }


        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // Input handling is left entirely to the base SelectionView.
            base.Update(gameTime, pressedKeys, releasedKeys);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawing is left entirely to the base SelectionView.
            base.Draw(spriteBatch);
        }
    }
}
