/*
 * Converts a game world between its model objects and serializable DTOs, and saves or loads it
 * through an IStorageDevice with System.Text.Json. Two layouts are supported: a single
 * "<name>.world" file holding the whole world, or a folder holding metadata.json plus Maps,
 * TextScripts, Races and Classes subfolders with one JSON file per object. The private To…DTO
 * methods flatten the model: tiles become texture names plus action type and parameter strings,
 * and parent classes become names. The To… methods rebuild the model from those DTOs. When
 * loading, text scripts must exist before maps, because ShowText tile actions are resolved by
 * script ID, and classes are rebuilt as one group so that parent names can be linked.
 */
using Microsoft.Xna.Framework;
using Bradario.Common.Adapters;
using Bradario.Fentedex.Adapters.DTOs;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Bradario.Fentedex.Adapters
{
	/// <summary>
	/// Holds no state of its own: every method works only on the world, DTOs, storage device and
	/// paths passed to it.
	/// </summary>
	public static class WorldAdapter
	{
		#region "DTO Converters"
		/// <summary>
		/// With onlyMetadata false this builds the full DTO that ToJSON writes. With true it builds
		/// the settings-only DTO that ToDirectory writes to metadata.json; the fill tile is
		/// included in both cases.
		/// </summary>
		private static WorldDTO ToWorldDTO(World world, bool onlyMetadata= false)
		{
			TileDTO? fillTileDTO = WorldAdapter.ToTileDTO(world.FillTile);
			List<MapDTO>? mapsDTO = null;
            List<ClassDTO>? classesDTO = null;
            List<RaceDTO>? racesDTO = null;
            List<TextScriptDTO>? textScriptsDTO = null;
            // In metadata-only mode the maps, classes, races and scripts are left null, so they
            // are left out of the JSON.
            if (!onlyMetadata)
			{
                mapsDTO = WorldAdapter.ToMapsDTO(world.Maps);
                classesDTO = WorldAdapter.ToClassesDTO(world.Classes);
                racesDTO = WorldAdapter.ToRacesDTO(world.Races);
                // A null script list is turned into an empty one, so a full DTO always carries a
                // TextScripts list and never null.
                textScriptsDTO = WorldAdapter.ToTextScriptsDTO(world.TextScripts ?? new List<TextScript>());
            }
            return new WorldDTO
			{
				Name = world.Name,
				Description = world.Description,
				TileSize = world.TileSize,
                StartingPointX = world.StartingPoint.X,
                StartingPointY = world.StartingPoint.Y,
                StartingPartySize = world.StartingPartySize,
				IsSmoothScrolling = world.IsSmoothScrolling,
                WalkingSpeed = world.WalkingSpeed,
				FillTile = fillTileDTO,
				Maps = mapsDTO,
				Classes = classesDTO,
				Races = racesDTO,
                TextScripts = textScriptsDTO
            };
		}
        /// <summary>
        /// Keeps the list order, which is the order the maps come back in when a .world file is
        /// loaded.
        /// </summary>
        private static List<MapDTO> ToMapsDTO(List<Map> maps)
        {
            List<MapDTO> mapsDTO = [];
            foreach (Map map in maps)
            {
                mapsDTO.Add(ToMapDTO(map));
            }
            return mapsDTO;
        }
        private static MapDTO ToMapDTO(Map map)
        {
            // Tiles are kept as nested lists in the same shape as the map, a list of rows each
            // holding a list of tiles. Every tile goes through ToTileDTO, so a null tile is
            // written as a default DTO rather than as null.
            return new MapDTO
            {
                Name = map.Name,
                FileName = map.FileName,
                Description = map.Description,
                Tiles = map.Tiles.Select(r =>
                    r.Select(t =>
                        ToTileDTO(t)).ToList()).ToList(),
                MapSize = map.MapSize
            };
        }
        /// <summary>
        /// Never returns null: a null tile yields a DTO with an empty object texture, floor
        /// "grass1", no requirements, no actions and no rotation. On load ToTile turns that DTO
        /// into a real Tile, so a null cell comes back as a grass tile.
        /// </summary>
        private static TileDTO? ToTileDTO(Tile? tile)
        {
            return new TileDTO
            {
                ObjectTextureName = tile?.ObjectTextureName ?? string.Empty,
                FloorTextureName = tile?.FloorTextureName ?? "grass1",
                Requirements = tile?.WalkableRequirements.Select(r => Requirement.FromRequirement(r)).ToList() ?? [],
                TileActions = ToTileActionsDTO(tile?.TileActions ?? []),
                RotationAmount = tile?.RotationAmount ?? Framework.GDK.Constants.Rotation.None
            };
        }
        /// <summary>
        /// Keeps one array slot per action, so a list of three actions always yields an array of
        /// three entries, some of which may be null.
        /// </summary>
        private static TileActionDTO[] ToTileActionsDTO(List<TileAction> actions)
        {
            return actions.Select(a => ToTileActionDTO(a)).ToArray();
        }
        private static TileActionDTO? ToTileActionDTO(TileAction? action)
        {
            TileActionDTO? result = null;
            // Null actions and actions marked IsEmpty are written as null entries, and
            // ToTileAction turns those back into null actions on load.
            if (action != null && !action.IsEmpty)
            {
                result = new TileActionDTO
                {
                    Type = action.Type,
                    Parameters = action.Parameters.Select(p => p.ToString()).ToList()
                };
            }
            return result;
        }
        /// <summary>
        /// Keeps the input order and maps each script to one DTO.
        /// </summary>
        private static List<TextScriptDTO> ToTextScriptsDTO(List<TextScript> textScripts)
        {
            return textScripts.Select(ts => ToTextScriptDTO(ts)).ToList();
        }
        private static TextScriptDTO ToTextScriptDTO(TextScript textScript)
        {
            return new TextScriptDTO
            {
                ID = textScript.ID.ToString(),
                Name = textScript.Name,
                Content = textScript.Content
            };
        }
        /// <summary>
        /// Maps each modifier to a DTO with the same type, name and value, keeping the list order.
        /// </summary>
        private static List<ModifierDTO> ToModifiersDTO(List<Modifier> modifiers)
        {
            return modifiers.Select(m => ToModifierDTO(m)).ToList();
        }
        private static ModifierDTO ToModifierDTO(Modifier modifier)
        {
            return new ModifierDTO
            {
                Type = modifier.Type,
                Name = modifier.Name,
                Value = modifier.Value,
            };
        }
        /// <summary>
        /// Keeps the class order; each class stores only the name of its parent, and ToClasses
        /// relinks parents by name.
        /// </summary>
        private static List<ClassDTO> ToClassesDTO(List<Class> classes)
        {
            return classes.Select(c => ToClassDTO(c)).ToList();
        }
        private static ClassDTO ToClassDTO(Class c)
        {
            return new ClassDTO
            {
                Name = c.Name,
                Description = c.Description,
                ParentClassName = c.ParentClass?.Name ?? string.Empty,
                Requirements = c.Requirements.Select(r => Requirement.FromRequirement(r)).ToList(),
                HP = c.HP,
                MP = c.MP,
                Statistics = c.Statistics.Values.Select(s => s.Value).ToArray()
            };
        }
        private static List<RaceDTO> ToRacesDTO(List<Race> races)
        {
            return races.Select(r => ToRaceDTO(r)).ToList();
        }
        /// <summary>
        /// Stores the name, HP, MP and the statistic values as a positional array, in the same way
        /// as ToClassDTO.
        /// </summary>
        private static RaceDTO ToRaceDTO(Race race)
        {
            return new RaceDTO
            {
                Name = race.Name,
                HP = race.HP,
                MP = race.MP,
                Statistics = race.Statistics.Values.Select(v => v.Value).ToArray()
            };
        }
        #endregion
        #region "Converters"
        /// <summary>
        /// Turns a full or metadata-only DTO back into a World. Missing script, race or class lists
        /// become empty collections, which FromDirectory then fills from their own folders.
        /// </summary>
        private static World ToWorld(WorldDTO world)
        {
            // Scripts are converted first because the fill tile's ShowText actions look them up by
            // ID.
            var textScripts = ToTextScripts(world.TextScripts);
            var resultant = new World
            {
                Name = world.Name,
                Description = world.Description,
                IsSmoothScrolling = world.IsSmoothScrolling,
                WalkingSpeed = world.WalkingSpeed,
                StartingPoint = new Point(world.StartingPointX, world.StartingPointY),
                StartingPartySize = world.StartingPartySize,
                TextScripts = textScripts,
                TileSize = world.TileSize,
                FillTile = ToTile(world.FillTile, textScripts),
                Classes = ToClasses(world.Classes),
                Races = ToRaces(world.Races),
            };
            // Maps are built after the world exists, because each map is constructed with its
            // world and reads world.TextScripts. A metadata-only DTO has no maps.
            resultant.Maps = ToMaps(world.Maps ?? [], resultant);
            return resultant;
        }
        private static List<Map> ToMaps(List<MapDTO> maps, World world)
        {
			List<Map> mapsResult = new List<Map>();
            foreach (MapDTO map in maps)
            {
                mapsResult.Add(ToMap(map, world));
            }
            return mapsResult;
        }
        /// <summary>
        /// Builds a map bound to its world. Tile actions are resolved against world.TextScripts, so
        /// that list must already be filled.
        /// </summary>
        private static Map ToMap(MapDTO mapDTO, World world)
        {
            return new Map(world)
            {
                Name = mapDTO.Name,
                FileName = mapDTO.FileName,
                Description = mapDTO.Description ?? string.Empty,
                Tiles = mapDTO.Tiles.Select(r => r.Select(t => ToTile(t, world.TextScripts)).ToList()).ToList(),
                MapSize = mapDTO.MapSize
            };
        }
        /// <summary>
        /// Returns null only for a null DTO; any other DTO yields a tile with its requirements and
        /// actions rebuilt.
        /// </summary>
        private static Tile? ToTile(TileDTO? tileDTO, List<TextScript>? textScripts)
        {
            Tile? tile = null;
            if (tileDTO != null)
            {
                tile = new Tile
                {
                    FloorTextureName = tileDTO.FloorTextureName,
                    ObjectTextureName = tileDTO.ObjectTextureName,
                    WalkableRequirements = new Requirements(tileDTO.Requirements.Select(r => Requirement.FromRequirement(r))),
                    TileActions = ToTileActions(tileDTO.TileActions, textScripts),
                    RotationAmount = tileDTO.RotationAmount ?? Framework.GDK.Constants.Rotation.None
                };
            }

            return tile;
        }
        /// <summary>
        /// A null action array yields an empty list. Otherwise each position is kept, and null
        /// entries stay null.
        /// </summary>
        private static List<TileAction> ToTileActions(TileActionDTO[]? dtos, List<TextScript>? textScripts)
        {
            List<TileAction>? list = null;
            if (dtos != null)
            {
                list = dtos.Select(dto => ToTileAction(dto, textScripts)).ToList();
            }
            return list ?? [];
        }
        private static TileAction? ToTileAction(TileActionDTO? dto, List<TextScript>? textScripts)
        {
            TileAction? result = null;
            if (dto != null)
            {
                // Only the five listed action types are rebuilt. Any other type value, or a
                // ShowText whose script cannot be found, gives a null action in that slot.
                switch (dto.Type)
                {
                    case Constants.TileActionType.Move:
                        result = new MoveTileAction
                        {
                            Direction = StringAdapter.ToEnum<Bradario.Common.Constants.Direction>(dto.Parameters[0]),
                            Amount = StringAdapter.ToInt(dto.Parameters[1])
                        };
                        break;
                    case Constants.TileActionType.MoveTo:
                        // MoveTo takes the target X from parameter 0 and the target Y from
                        // parameter 1.
                        result = new MoveToTileAction
                        {
                            NewX = StringAdapter.ToInt(dto.Parameters[0]),
                            NewY = StringAdapter.ToInt(dto.Parameters[1])
                        };
                        break;
                    case Constants.TileActionType.Wait:
                        // Wait needs only parameter 0, the duration.
                        result = new WaitTileAction
                        {
                            Duration = StringAdapter.ToInt(dto.Parameters[0])
                        };
                        break;
                    case Constants.TileActionType.Step:
                        result = new StepTileAction
                        {
                            Direction = StringAdapter.ToEnum<Bradario.Common.Constants.Direction>(dto.Parameters[0])
                        };
                        break;
                    case Constants.TileActionType.ShowText:
                        // The first parameter is the ID of the script to show, written by
                        // ToTextScriptDTO's Guid format.
                        Guid storedTextScriptGuid = StringAdapter.ToGuid(dto.Parameters[0]);

                        // SingleOrDefault throws if two scripts share the ID and returns null if
                        // none has it. A null textScripts list makes Where throw
                        // ArgumentNullException, so callers pass the world's list for ShowText
                        // actions.
                        var textScript = textScripts.Where(ts => ts.ID == storedTextScriptGuid).SingleOrDefault();
                        if (textScript != null)
                        {
                            result = new ShowTextTileAction
                            {
                                TextScript = textScript,
                                CharacterDelay = dto.Parameters.Count > 1 && !String.IsNullOrEmpty(dto.Parameters[1]) ? StringAdapter.ToInt(dto.Parameters[1]) : 0
                            };
                        }
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// A null list yields an empty list, which is what ToWorld gets from a metadata-only DTO.
        /// </summary>
        private static List<TextScript> ToTextScripts(List<TextScriptDTO>? textScriptDtos)
        {
            List<TextScript>? resultant = null;
            if (textScriptDtos != null)
            {
                resultant = textScriptDtos.Select(textScript => ToTextScript(textScript)).ToList();
            }
            return resultant ?? [];
        }

        /// <summary>
        /// Guid.Parse throws FormatException when the stored ID is not a valid Guid, so a malformed
        /// script file stops the whole load.
        /// </summary>
        private static TextScript ToTextScript(TextScriptDTO textScriptDTO)
        {
            return new TextScript
            {
                ID = Guid.Parse(textScriptDTO.ID),
                Name = textScriptDTO.Name,
                Content = textScriptDTO.Content,
            };
        }
        /// <summary>
        /// A null list yields a new empty list; otherwise each DTO maps to one modifier in order.
        /// </summary>
        private static List<Modifier> ToModifiers(List<ModifierDTO>? modifierDTOs)
        {
            List<Modifier>? resultant = null;
            if (modifierDTOs != null)
            {
                resultant = modifierDTOs.Select(dto => ToModifier(dto)).ToList();
            }
            return resultant ?? new List<Modifier>();
        }
        private static Modifier ToModifier(ModifierDTO modifierDTO)
        {
            return new Modifier
            {
                Name = modifierDTO.Name,
                Type = modifierDTO.Type,
                Value = modifierDTO.Value
            };
        }
        /// <summary>
        /// Builds every class first and links parents afterwards, so the result does not depend on
        /// the order of the DTOs. A null list yields Classes.Empty, while an empty list yields a
        /// new collection with no classes.
        /// </summary>
        private static Classes ToClasses (List<ClassDTO> classDTOs)
        {
            Classes? results = null;
            if (classDTOs != null)
            {
                // ToDictionary throws on two classes with the same name, so class names must be
                // unique. A ParentClassName must also name a class in this same list, or the
                // classesByName lookup below throws.
                var classesByName = classDTOs.ToDictionary(
                    dto => dto.Name,
                    c => (c.ParentClassName, new Class
						{
							Name = c.Name,
							Description = c.Description,
							Requirements = new Requirements(c.Requirements.Select(r => Requirement.FromRequirement(r))),
							HP = c.HP,
							MP = c.MP,
							Statistics = new StatisticCollection(c.Statistics),
                        }));
				// This runs after every class exists so a parent can be found whatever its
				// position in the list. A class with no parent is hung under a new empty class of
				// its own, as Class.Empty makes one on every read.
				foreach(var entry in classesByName.Values)
				{
					entry.Item2.ParentClass = !String.IsNullOrEmpty(entry.Item1) ? classesByName[entry.Item1].Item2 : Class.Empty;
					entry.Item2.ParentClass.Children.Add(entry.Item2);
                }
				// The collection holds every class, root classes and child classes alike, in the
				// order of the dictionary's values.
				results = new Classes(classesByName.Values.Select(v => v.Item2));
            }
            return results ?? Classes.Empty;
        }

        /// <summary>
        /// A null list yields an empty list, as for a metadata-only DTO.
        /// </summary>
        private static List<Race> ToRaces(IList<RaceDTO>? races)
        {
            List<Race>? resultant = null;
            if (races != null)
            {
                resultant = races.Select(r => ToRace(r)).ToList();
            }
            return resultant ?? [];
        }
        private static Race ToRace(RaceDTO race)
        {
            return new Race
            {
                Name = race.Name,
                HP = race.HP,
                MP = race.MP,
                Statistics = new StatisticCollection(race.Statistics)
            };
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Reads every file in the folder as a bare TextScript JSON object, in the order the
        /// storage device lists them, with no filtering by extension.
        /// </summary>
        public static List<TextScript> TextScriptsFromDirectory(IStorageDevice storage, string textScriptDirectory)
        {
            var scripts = new List<TextScript>();
            var files = storage.GetFilesInFolder(textScriptDirectory);
            foreach (var file in files)
            {
                var json = String.Empty;
                using (var sr = new StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
                {
                    json = sr.ReadToEnd();
                }
                scripts.Add(JsonSerializer.Deserialize<TextScript>(json));
            }
            return scripts;
        }
		/// <summary>
		/// Matches on the short type name only, so any type called TextScript, Race or Class maps
		/// to its DTO. Every other type yields null.
		/// </summary>
		public static Type GetDTOTypeForMapObject(Type mapObjectType)
		{
            Type result = null;
            switch (mapObjectType.Name)
			{
				case "TextScript":
					result = typeof(TextScriptDTO);
					break;
				case "Race":
					result = typeof(RaceDTO);
					break;
				case "Class":
					result = typeof(ClassDTO);
					break;
			}
			return result;
		}
		/// <summary>
		/// Converts only TextScript and Race DTOs; any other DTO type returns null.
		/// </summary>
		public static object? ConvertToMapObject(DTO dto)
		{
			object? resultant = null;
			switch(dto.DTOType)
			{
				case DTOType.TextScript:
					resultant = WorldAdapter.ToTextScript((TextScriptDTO)dto);
					break;
                case DTOType.Race:
                    resultant = WorldAdapter.ToRace((RaceDTO)dto);
                    break;
            }
			return resultant;
		}
		/// <summary>
		/// Deserializes every file in the folder as DTOType and then builds the objects. Classes go
		/// through ToClasses as one group, so their parents are linked and an empty folder gives an
		/// empty collection. Other types are converted one by one, and an empty folder gives null
		/// instead of an empty list.
		/// </summary>
		public static object? MapObjectCollectionFromDirectory<MapObjectType, DTOType>(IStorageDevice storage, string objectDirectory) where DTOType : DTO
		{
			object? result = null;
			List<DTOType> dtos = new List<DTOType>();
			var files = storage.GetFilesInFolder(objectDirectory);
			foreach (var file in files)
			{
				var json = String.Empty;
				using (var sr = new StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
				{
					json = sr.ReadToEnd();
				}
				dtos.Add(JsonSerializer.Deserialize<DTOType>(json));
			}
			if (typeof(MapObjectType).Name == "Class")
			{
				result = WorldAdapter.ToClasses(dtos.Cast<ClassDTO>().ToList());
			}
			else
			{
				var mapObjects = new List<MapObjectType>();
				foreach(var dto in dtos)
				{
					// ConvertToMapObject returns object, so the cast relies on MapObjectType
					// matching the DTO type that was read.
					mapObjects.Add((MapObjectType)WorldAdapter.ConvertToMapObject(dto));
				}
				if (mapObjects.Count > 0)
				{
					result = mapObjects;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes each DTO as indented JSON to "&lt;Name&gt;.json". FileMode.Create overwrites an
		/// existing file, so two DTOs with the same name leave only the later one.
		/// </summary>
		private static void _WriteDTOsToFiles(IStorageDevice storage, string objectDirectory, IEnumerable<DTO> dtos)
		{
			foreach (var dto in dtos)
			{
				var json = JsonSerializer.Serialize(dto, new JsonSerializerOptions { WriteIndented = true });
				var filePath = Path.Combine(objectDirectory, dto.Name + ".json");
				using (var sw = new StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
				{
					sw.WriteLine(json);
				}
			}
		}
		/// <summary>
		/// Replaces the folder's contents with one indented JSON file per object.
		/// mapObjectCollection must have the runtime type that matches dtoType: Classes,
		/// List&lt;TextScript&gt;, List&lt;Race&gt; or List&lt;Map&gt;. Otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		public static void MapObjectCollectionToDirectory(IStorageDevice storage, string objectDirectory, object mapObjectCollection, DTOType dtoType)
		{
			// The folder is emptied first, so objects removed from the world do not linger as
			// files and get reloaded.
			storage.DeleteFilesInFolder(objectDirectory, true);
			switch (dtoType)
			{
				case DTOType.Class:
					var classDto = ToClassesDTO((Classes)mapObjectCollection);
					foreach(var c in classDto)
					{
						var json = JsonSerializer.Serialize(c, new JsonSerializerOptions { WriteIndented = true });
						// Classes, scripts and races are named by their Name, so same-named
						// objects overwrite each other's file.
						var filePath = Path.Combine(objectDirectory, c.Name + ".json");
						using (var sw = new StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
						{
							sw.WriteLine(json);
						}
					}
					break;
				case DTOType.TextScript:
					var textScriptDtos = ToTextScriptsDTO((List<TextScript>)mapObjectCollection);
					foreach (var t in textScriptDtos)
					{
                        var json = JsonSerializer.Serialize(t, new JsonSerializerOptions { WriteIndented = true });
                        var filePath = Path.Combine(objectDirectory, t.Name + ".json");
						using (var sw = new StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
						{
							sw.WriteLine(json);
						}
					}
					break;
                case DTOType.Race:
                    var raceDtos = ToRacesDTO((List<Race>)mapObjectCollection);
                    foreach (var r in raceDtos)
                    {
                        var json = JsonSerializer.Serialize(r, new JsonSerializerOptions { WriteIndented = true });
                        var filePath = Path.Combine(objectDirectory, r.Name + ".json");
                        using (var sw = new StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
                        {
                            sw.WriteLine(json);
                        }
                    }
                    break;
                case DTOType.Map:
                    List<Map> mapCollection = (List<Map>)mapObjectCollection;
                    for (int i = 0; i < mapCollection.Count; i++)
					{
						var map = mapCollection[i];
                        var json = JsonSerializer.Serialize(ToMapDTO(map), new JsonSerializerOptions { WriteIndented = true });
                        // Maps are named by their 1-based position: three maps give 1.json, 2.json
                        // and 3.json. FromDirectory sorts on this number to restore the order.
                        var filePath = Path.Combine(objectDirectory, $"{i + 1}.json");
                        using (var sw = new StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
                        {
                            sw.WriteLine(json);
                        }
                    }
                    break;
			}

		}
		/// <summary>
		/// Writes the TextScript model itself, not its DTO, as compact JSON to
		/// "&lt;Name&gt;.TextScript", replacing any existing file.
		/// </summary>
		private static void SerializeTextScript(TextScript script, IStorageDevice storage, string textScriptsBasePath)
		{
			var fileName = script.Name + ".TextScript";
			var path = System.IO.Path.Combine(textScriptsBasePath, fileName);
			var json = JsonSerializer.Serialize(script);
			using (var sw = new System.IO.StreamWriter(storage.OpenFile(path, FileMode.Create, FileAccess.ReadWrite)))
			{
				sw.Write(json);
			}
		}
        #endregion
        #region "Whole World"
        /// <summary>
        /// Serializes the full DTO, including maps, classes, races and scripts, as indented JSON;
        /// FromJSON reads it back.
        /// </summary>
        public static string ToJSON(World input)
        {
            WorldDTO dto = WorldAdapter.ToWorldDTO(input);
            JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };
            return JsonSerializer.Serialize(dto, options);
        }
        /// <summary>
        /// The JSON must have a string Version property at its root, or GetProperty or GetString
        /// throws before any world is built.
        /// </summary>
        public static World FromJSON(string json)
        {
            string? version;
            using var jsonDoc = JsonDocument.Parse(json);
            var root = jsonDoc.RootElement;
            root = root.GetProperty("Version");
            version = root.GetString();
            return WorldAdapter.ToWorld(JsonSerializer.Deserialize<WorldDTO>(json));
        }
        public static void ToDirectory(World inputWorld, IStorageDevice storage)
        {
			ToDirectory(inputWorld, storage, String.Empty);
        }
        /// <summary>
        /// Lays the world out under basePath/&lt;world name&gt;/, with metadata.json next to the
        /// Maps, TextScripts, Races and Classes folders.
        /// </summary>
        public static void ToDirectory(World inputWorld, IStorageDevice storage, string basePath)
        {
            // The device is opened before any folder or file operation.
            storage.OpenDevice();

            var worldBasePath = Path.Combine(basePath, inputWorld.Name);
            storage.CreateFolder(worldBasePath);

            // Clears anything left from an earlier save; each collection folder is emptied again
            // when it is written.
            storage.DeleteFilesInFolder(worldBasePath, true);

            // The maps
            MapObjectCollectionToDirectory(storage, Path.Combine(worldBasePath, "Maps"), inputWorld.Maps, DTOType.Map);

            // The simple file
            var filePath = System.IO.Path.Combine(worldBasePath, "metadata.json");
            // Only the settings and fill tile go into metadata.json. Maps, scripts, races and
            // classes are left null here and are written to their own folders.
            var json = JsonSerializer.Serialize(WorldAdapter.ToWorldDTO(inputWorld, true));
            using (var sw = new System.IO.StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.ReadWrite)))
            {
                sw.Write(json);
            }

            // The text scripts
            var textScripts = inputWorld.TextScripts;
            // An empty script list gets TextScript.Empty added, so the TextScripts folder always
            // holds at least one file. This also changes the list on the world that was passed in.
            if (textScripts.Count == 0)
            {
                textScripts.Add(TextScript.Empty);
            }
            MapObjectCollectionToDirectory(storage, Path.Combine(worldBasePath, "TextScripts"), textScripts, DTOType.TextScript);

            // The races
            MapObjectCollectionToDirectory(storage, Path.Combine(worldBasePath, "Races"), inputWorld.Races, DTOType.Race);

            // The classes
            MapObjectCollectionToDirectory(storage, Path.Combine(worldBasePath, "Classes"), inputWorld.Classes, DTOType.Class);
        }
        public static World FromDirectory(string worldName, IStorageDevice storage)
        {
            return FromDirectory(worldName, storage, string.Empty);
        }
        /// <summary>
        /// Rebuilds a world saved by ToDirectory. It returns null when the world folder has no
        /// files, and otherwise expects metadata.json to be there.
        /// </summary>
        public static World FromDirectory(string worldName, IStorageDevice storage, String basePath)
        {
            World? result = null;
            var worldBasePath = Path.Combine(basePath, worldName);

            // The check counts files directly in the world folder, which after a save includes
            // metadata.json.
            if (storage.GetFilesInFolder(worldBasePath).Count > 0)
            {
                var filePath = System.IO.Path.Combine(worldBasePath, "metadata.json");
                using (var sr = new System.IO.StreamReader(storage.OpenFile(filePath, FileMode.Open, FileAccess.Read)))
                {
                    // metadata.json holds the settings and fill tile; text scripts, maps, races and
                    // classes are then added from their own folders.
                    result = WorldAdapter.ToWorld(JsonSerializer.Deserialize<WorldDTO>(sr.ReadToEnd()));
                }

                // The text scripts
                var textScriptsBasePath = Path.Combine(worldBasePath, "TextScripts");
                // Script files are read as bare TextScript JSON and appended to the list that
                // ToWorld created from the metadata.
                var textScriptsFiles = storage.GetFilesInFolder(textScriptsBasePath);
                foreach (var file in textScriptsFiles)
                {
                    using (var sr = new System.IO.StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
                    {
                        result.TextScripts.Add(JsonSerializer.Deserialize<TextScript>(sr.ReadToEnd()));
                    }
                }

                // The maps, in the order of their numbered files and after the text scripts that
                // their ShowText actions refer to
                var mapsFiles = storage.GetFilesInFolder(Path.Combine(worldBasePath, "Maps")).OrderBy(file => StringAdapter.ToInt(Path.GetFileNameWithoutExtension(file)));
                // Files are sorted by their numeric name, so 1.json, 10.json and 2.json load as 1,
                // 2, 10 rather than in text order. A name that is not a number depends on what
                // StringAdapter.ToInt returns for it.
                foreach (var file in mapsFiles)
                {
                    using (var sr = new System.IO.StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
                    {
                        // Each map is bound to the world being built and resolves its ShowText
                        // actions against the scripts loaded just above.
                        result.Maps.Add(WorldAdapter.ToMap(JsonSerializer.Deserialize<MapDTO>(sr.ReadToEnd()), result));
                    }
                }

                // The races
                var racesBasePath = Path.Combine(worldBasePath, "Races");
                // Races are appended in the order the storage device lists the files.
                var racesFiles = storage.GetFilesInFolder(racesBasePath);
                foreach (var file in racesFiles)
                {
                    var racesJson = string.Empty;
                    RaceDTO raceDTO = null;
                    using (var sr = new System.IO.StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
                    {
                        racesJson = sr.ReadToEnd();
                    }
                    raceDTO = JsonSerializer.Deserialize<RaceDTO>(racesJson);
                    result.Races.Add(WorldAdapter.ToRace(raceDTO));
                }

                // The classes
                var classesBasePath = Path.Combine(worldBasePath, "Classes");
                var classesFiles = storage.GetFilesInFolder(classesBasePath);
                // Class DTOs are collected from every file before conversion, so ToClasses can
                // link parents that live in other files.
                List<ClassDTO> classDtos = [];
                foreach (var file in classesFiles)
                {
                    var classesJson = string.Empty;
                    using (var sr = new System.IO.StreamReader(storage.OpenFile(file, FileMode.Open, FileAccess.Read)))
                    {
                        classesJson = sr.ReadToEnd();
                    }
                    classDtos.Add(JsonSerializer.Deserialize<ClassDTO>(classesJson));
                }
                // Replaces whatever class collection ToWorld made from the metadata.
                result.Classes = ToClasses(classDtos);
            }
            return result;
        }
        public static void ToFile(World world, IStorageDevice storage)
        {
            ToFile(world, storage, String.Empty);
        }
        /// <summary>
        /// Writes the whole world, as produced by ToJSON, to basePath/&lt;world name&gt;.world,
        /// replacing an existing file.
        /// </summary>
        public static void ToFile(World world, IStorageDevice storage, string basePath)
        {
            string json = WorldAdapter.ToJSON(world);
            var filePath = System.IO.Path.Combine(basePath, world.Name + ".world");
            using (var sw = new System.IO.StreamWriter(storage.OpenFile(filePath, FileMode.Create, FileAccess.ReadWrite)))
            {
                sw.Write(json);
            }           

        }
        /// <summary>
        /// Reads basePath/&lt;worldName&gt;.world and rebuilds it through FromJSON; it is the
        /// counterpart of ToFile.
        /// </summary>
        public static World FromFile(string worldName, IStorageDevice storage, string basePath)
        {
            var worldBasePath = Path.Combine(basePath, worldName + ".world");
            String? json = null;
			using (var fs = storage.OpenFile(worldBasePath, FileMode.Open, FileAccess.Read))
			{
				if (fs != null)
				{
					using (var sr = new System.IO.StreamReader(fs))
					{
						json = sr.ReadToEnd();
					}
				}
			}
            // If the opened stream is null, json stays null and FromJSON throws.
            return WorldAdapter.FromJSON(json);
        }
        #endregion
    }
}
