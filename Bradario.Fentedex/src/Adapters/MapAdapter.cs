/*
 * Converts maps between the in-memory Map model and JSON by way of a MapDTO, in two storage
 * layouts. One layout is a single ".map" file holding the whole DTO. The other is a folder per map
 * holding tiles.json, metadata.json and a TextScripts subfolder with one file per script. Writing
 * runs Map → ToDTO → JSON and reading runs JSON → MapDTO → ToMap. Text scripts must be in the DTO
 * before ToMap runs, because ShowText tile actions are resolved against that list by ID. All file
 * access goes through the IStorageDevice the caller passes in.
 */
using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Fentedex.Adapters.DTOs;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Bradario.Fentedex.Adapters
{
    public static class MapAdapter
    {
        #region Private Methods

        /// <summary>
        /// Keeps the jagged row-by-row shape of Tiles, converting each tile in place, and splits
        /// StartingPoint into separate X and Y fields.
        /// </summary>
        private static MapDTO ToDTO(Map map)
        {
            return new MapDTO
            {
                Name = map.Name,
                FileName = map.FileName,
                Description = map.Description,
                Tiles = map.Tiles.Select(r => r.Select(t => ToTileDTO(t)).ToList()).ToList(),
                TextScripts = map.TextScripts,
                StartingPointX = map.StartingPoint.X,
                StartingPointY = map.StartingPoint.Y,
                FillTile = ToTileDTO(map.FillTile),
                IsSmoothScrolling = map.IsSmoothScrolling,
                MapSize = map.MapSize,
                WalkingSpeed = map.WalkingSpeed,
            };
        }

        private static Map ToMap(MapDTO mapDTO)
        {
            // A missing script list becomes an empty one, so the tile lookups below always have a
            // list to search and the returned map never has null TextScripts. The same list is
            // both searched and stored, so ShowText actions point at entries of map.TextScripts.
            var textScripts = mapDTO.TextScripts ?? new List<TextScript>();
            // Tiles must be present, since Select on a null Tiles throws; FillTile may be null and
            // then stays null.
            return new Map
            {
                Name = mapDTO.Name,
                FileName = mapDTO.FileName,
                Description = mapDTO.Description ?? string.Empty,
                Tiles = mapDTO.Tiles.Select(r => r.Select(t => ToTile(t, textScripts)).ToList()).ToList(),
                TextScripts = textScripts,
                StartingPoint = new Microsoft.Xna.Framework.Point(mapDTO.StartingPointX, mapDTO.StartingPointY),
                FillTile = ToTile(mapDTO.FillTile, textScripts),
                IsSmoothScrolling = mapDTO.IsSmoothScrolling,
                MapSize = mapDTO.MapSize,
                WalkingSpeed = mapDTO.WalkingSpeed,
            };
        }

        /// <summary>
        /// Never returns null. A null tile is written with defaults: no object texture, floor
        /// "grass1", no requirements, no actions and no rotation.
        /// </summary>
        private static TileDTO? ToTileDTO(Tile? tile)
        {
            return new TileDTO
            {
                ObjectTextureName = tile?.ObjectTextureName ?? string.Empty,
                FloorTextureName = tile?.FloorTextureName ?? "grass1",
                Requirements = tile?.WalkableRequirements.Select(r => Requirement.FromRequirement(r)).ToList() ?? new List<Requirement>(),
                TileActions = ToTileActionsDTO(tile?.TileActions ?? new List<TileAction>()),
                RotationAmount = tile?.RotationAmount ?? Rotation.None,
            };
        }

        /// <summary>
        /// Keeps one array entry per action, so null or empty actions become null entries rather
        /// than being dropped.
        /// </summary>
        private static TileActionDTO[]? ToTileActionsDTO(List<TileAction> actions)
        {
            return actions.Select(a => ToTileActionDTO(a)).ToArray();
        }

        private static TileActionDTO? ToTileActionDTO(TileAction? action)
        {
            TileActionDTO? actionDTO = null;
            // Null actions and actions reporting IsEmpty are both stored as null. Parameters are
            // stored as their ToString text and parsed back by ToTileAction.
            if (action != null && !action.IsEmpty)
            {
                actionDTO = new TileActionDTO()
                {
                    Type = action.Type,
                    Parameters = action.Parameters.Select(p => p.ToString()).ToList(),
                };
            }
            return actionDTO;
        }

        /// <summary>
        /// Returns null only for a null DTO. A missing rotation reads back as Rotation.None.
        /// </summary>
        private static Tile? ToTile(TileDTO? tileDTO, List<TextScript> textScripts)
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
                    RotationAmount = tileDTO.RotationAmount ?? Rotation.None,
                };
            }
            return tile;
        }

        /// <summary>
        /// A null array yields an empty list. Otherwise the list has one entry per DTO, including
        /// null entries for DTOs that ToTileAction cannot turn into an action.
        /// </summary>
        private static List<TileAction> ToTileActions(TileActionDTO[]? dtos, List<TextScript> textScripts)
        {
            var actions = new List<TileAction>();
            
            if(dtos != null)
            {
                actions = dtos.Select(dto => ToTileAction(dto, textScripts)).ToList();
            }

            return actions;
        }

        private static TileAction? ToTileAction(TileActionDTO? dto, List<TextScript> textScripts)
        {
            TileAction? action = null;

            if (dto != null)
            {
                // Parameters are positional strings. Move reads a direction at index 0 and an
                // amount at index 1, MoveTo reads X and Y, Wait reads a duration, and Step reads a
                // direction. Any type not listed here leaves the action null.
                switch (dto.Type)
                {
                    case TileActionType.Move:
                        action = new MoveTileAction
                        {
                            Direction = dto.Parameters[0].ToEnum<Direction>(),
                            Amount = dto.Parameters[1].ToInt(),
                        };
                        break;
                    case TileActionType.MoveTo:
                        action = new MoveToTileAction
                        {
                            NewX = dto.Parameters[0].ToInt(),
                            NewY = dto.Parameters[1].ToInt(),
                        };
                        break;
                    case TileActionType.Wait:
                        action = new WaitTileAction
                        {
                            Duration = dto.Parameters[0].ToInt(),
                        };
                        break;
                    case TileActionType.Step:
                        action = new StepTileAction
                        {
                            Direction = dto.Parameters[0].ToEnum<Direction>(),
                        };
                        break;
                    case TileActionType.ShowText:

                        // The first parameter is the ID of a script in the map's own list, not the
                        // script text.
                        Guid storedTextScriptGuid = dto.Parameters[0].ToGuid();
                        // SingleOrDefault throws if two scripts share the ID. If no script
                        // matches, the action stays null and the tile loses it.
                        TextScript? storedTextScript = textScripts.Where(ts => ts.ID == storedTextScriptGuid).SingleOrDefault();

                        if(storedTextScript != null)
                        {
                            action = new ShowTextTileAction
                            {
                                TextScript = storedTextScript,
                                CharacterDelay = dto.Parameters.Count > 1 && !string.IsNullOrEmpty(dto.Parameters[1]) ? dto.Parameters[1].ToInt() : 0,
                            };
                        }
                        break;
                }
            }

            return action;
        }

        #endregion

        /// <summary>
        /// Scripts go into a "TextScripts" subfolder of the map folder, which is the path
        /// FromDirectory later reads them from.
        /// </summary>
        public static void SerializeTextScripts(List<TextScript> textScripts, IStorageDevice storage, string mapFolderBasePath)
        {
            string textScriptBasePath = Path.Combine(mapFolderBasePath, "TextScripts");
            storage.CreateFolder(textScriptBasePath);

            foreach (var textScript in textScripts)
            {
                SerializeTextScript(textScript, storage, textScriptBasePath);
            }
        }

        public static List<TextScript> TextScriptsFromDirectory(IStorageDevice storage, string textScriptDirectory)
        {
            List<TextScript> textScripts = new();
            // Every file the folder lists is parsed as a TextScript, whatever its extension. The
            // returned names are passed straight to OpenFile.
            var fileNames = storage.GetFilesInFolder(textScriptDirectory);
            foreach (var textScriptFile in fileNames)
            {
                string json = string.Empty;

                using (var reader = new StreamReader(storage.OpenFile(textScriptFile, FileMode.Open, FileAccess.Read)))
                {
                    json = reader.ReadToEnd();
                }

                textScripts.Add(JsonSerializer.Deserialize<TextScript>(json)!);
            }

            return textScripts;
        }

        private static void SerializeTextScript(TextScript script, IStorageDevice storage, string textScriptsBasePath)
        {
            // Files are named after the script, e.g. a script named "Intro" is written to
            // "Intro.TextScript". Two scripts with the same name therefore share one file, and
            // FileMode.Create leaves only the last one written.
            string fileName = script.Name + ".TextScript";
            string textScriptsFilePath = Path.Combine(textScriptsBasePath, fileName);

            string textScriptContent = JsonSerializer.Serialize(script);

            using (var writer = new StreamWriter((storage.OpenFile(textScriptsFilePath, FileMode.Create, FileAccess.ReadWrite))))
            {
                writer.Write(textScriptContent);
            }
        }

        #region JSON Serialization Methods

        public static string ToJSON(Map input)
        {
            MapDTO mapDTO = ToDTO(input);
            // The single-file format is written indented; the directory format below uses default
            // options.
            var options = new JsonSerializerOptions()
            {
                WriteIndented = true,
            };
            return JsonSerializer.Serialize(mapDTO, options);
        }

        public static Map FromJSON(string json)
        {
            // Scripts embedded in the single-file JSON are already in the DTO here, so ShowText
            // actions resolve against them.
            MapDTO? mapDTO = JsonSerializer.Deserialize<MapDTO>(json);
            return ToMap(mapDTO!);
        }

        #endregion

        #region Directory Serialization Methods

        public static void ToDirectory(Map inputMap, IStorageDevice storage)
        {
            // With an empty base path, Path.Combine yields just the map name, so the folder is
            // relative to the storage root.
            ToDirectory(inputMap, storage, string.Empty);
        }

        public static void ToDirectory(Map inputMap, IStorageDevice storage, string basePath)
        {
            storage.OpenDevice();

            string mapFolderPath = Path.Combine(basePath, inputMap.Name);
            storage.CreateFolder(mapFolderPath);
            // This runs before any file is written, so earlier contents of the map folder are
            // cleared rather than mixed with the new save.
            storage.DeleteFilesInFolder(mapFolderPath, true);

            string tilesFilePath = Path.Combine(mapFolderPath, "tiles.json");
            // Tiles are written as the same DTOs as in the single-file format.
            MapDTO mapDTO = ToDTO(inputMap);
            // Only the tile grid is written here, using default (unindented) options.
            string tilesContent = JsonSerializer.Serialize(mapDTO.Tiles);

            using (var writer = new StreamWriter((storage.OpenFile(tilesFilePath, FileMode.Create, FileAccess.ReadWrite))))
            {
                writer.Write(tilesContent);
            }

            string metadataFilePath = Path.Combine(mapFolderPath, "metadata.json");
            // Metadata holds the map's settings; its tiles and scripts have their own files.
            mapDTO.Tiles = null;
            mapDTO.TextScripts = null;
            string metadataContent = JsonSerializer.Serialize(mapDTO);

            using (var writer = new StreamWriter((storage.OpenFile(metadataFilePath, FileMode.Create, FileAccess.ReadWrite))))
            {
                writer.Write(metadataContent);
            }

            // Scripts come from the map itself, because the DTO's copy was cleared above.
            SerializeTextScripts(inputMap.TextScripts, storage, mapFolderPath);

        }

        public static Map? FromDirectory(string mapName, IStorageDevice storage)
        {
            return FromDirectory(mapName, storage, string.Empty);
        }

        public static Map? FromDirectory(string mapName, IStorageDevice storage, string basePath)
        {
            Map? map = null;

            string mapFolderPath = Path.Combine(basePath, mapName);
            var fileNames = storage.GetFilesInFolder(mapFolderPath);

            // A folder that lists no files yields null. Otherwise both metadata.json and
            // tiles.json are opened and expected to exist.
            if (fileNames.Count > 0)
            {
                string metadataFilePath = Path.Combine(mapFolderPath, "metadata.json");
                string metadataContent = string.Empty;
                using (var reader = new StreamReader(storage.OpenFile(metadataFilePath, FileMode.Open, FileAccess.Read)))
                {
                    metadataContent = reader.ReadToEnd();
                }
                MapDTO mapDTO = JsonSerializer.Deserialize<MapDTO>(metadataContent)!;

                using (var reader = new StreamReader(storage.OpenFile(Path.Combine(mapFolderPath, "tiles.json"), FileMode.Open, FileAccess.Read)))
                {
                    // The metadata has no Tiles, so the grid read from tiles.json is put in its
                    // place before conversion.
                    mapDTO.Tiles = JsonSerializer.Deserialize<List<List<TileDTO>>>(reader.ReadToEnd());
                }

                // Scripts are read before the tiles are converted, because ShowText actions refer
                // to them by ID.
                mapDTO.TextScripts = TextScriptsFromDirectory(storage, Path.Combine(mapFolderPath, "TextScripts"));
                map = ToMap(mapDTO);
            }

            return map;
        }

        #endregion

        #region Single File Serialization Methods

        public static void ToFile(Map map, IStorageDevice storage)
        {
            ToFile(map, storage, string.Empty);
        }

        public static void ToFile(Map map, IStorageDevice storage, string basePath)
        {
            string mapJSON = ToJSON(map);
            // The file is named after the map, e.g. a map named "Forest" is written to
            // "Forest.map" under basePath, replacing any existing file.
            string exportFile = Path.Combine(basePath, map.Name + ".map");
            using (var writer = new StreamWriter((storage.OpenFile(exportFile, FileMode.Create, FileAccess.ReadWrite))))
            {
                writer.Write(mapJSON);
            }
        }

        public static Map? FromFile(string mapName, IStorageDevice storage, string basePath)
        {
            string importFile = Path.Combine(basePath, mapName + ".map");
            string? mapJSON = null;
            // If the device returns no stream, mapJSON stays null and that null is what reaches
            // FromJSON.
            using (var stream = storage.OpenFile(importFile, FileMode.Open, FileAccess.Read))
            {
                if (stream != null)
                {
                    mapJSON = new StreamReader(stream).ReadToEnd();
                }
            }
            // The .map file holds a MapDTO written by ToJSON.
            return FromJSON(mapJSON!);
        }

        #endregion

    }
}
