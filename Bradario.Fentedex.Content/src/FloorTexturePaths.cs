/*
 * Declares two matching tables of string constants for tile textures, one holding short keys and
 * one holding locations under a Tiles folder. Both classes define the same identifiers, and each
 * path is Tiles, a backslash, then the key with the same identifier, so Beach1 pairs beach1 with
 * Tiles\beach1. Nothing in code ties the tables together, so adding, renaming or removing a tile
 * means editing both classes in step. Every member is const, so its value is copied into each
 * assembly that reads it when that assembly compiles, and changing a value needs those assemblies
 * rebuilt.
 */
namespace Bradario.Fentedex.Content;

/// <summary>
/// Sealed rather than static, so the type can still be instantiated, but an instance carries
/// nothing: C# allows constants to be read only through the type name, as in
/// FloorTextureNames.Grass1.
/// </summary>
public sealed class FloorTextureNames
{
    /// <summary>
    /// Unlike CharacterTextureNames, values here are literals with a lowercase first letter rather
    /// than nameof results, so Beach1 holds beach1, and an ordinal comparison with the identifier
    /// text Beach1 would not match.
    /// </summary>
    public const string Beach1 = "beach1";
    public const string Beach2 = "beach2";
    public const string Beach3 = "beach3";
    public const string Beach4 = "beach4";
    public const string Beach5 = "beach5";
    public const string Beach6 = "beach6";
    public const string Beach7 = "beach7";
    public const string Beach8 = "beach8";
    public const string Beach9 = "beach9";
    public const string Bed1 = "bed1";
    public const string Black = "black";
    public const string Blue = "blue";
    /// <summary>
    /// Counter keys follow two spellings: the two corner keys put the digit straight after Counter,
    /// while the H and V keys end in 1, and the V keys add a Floor1 or Floor2 suffix; each must be
    /// copied exactly.
    /// </summary>
    public const string Counter1TopLeftCorner = "counter1TopLeftCorner";
    public const string Counter1TopRightCorner = "counter1TopRightCorner";
    public const string CounterHBottomLeftCorner1 = "counterHBottomLeftCorner1";
    public const string CounterHBottomRightCorner1 = "counterHBottomRightCorner1";
    public const string CounterHLeftEnd1 = "counterHLeftEnd1";
    public const string CounterHMiddle1 = "counterHMiddle1";
    public const string CounterHRightEnd1 = "counterHRightEnd1";
    /// <summary>
    /// CounterVMiddle1 comes only with Floor1, whereas the left and right V keys each come with
    /// both Floor1 and Floor2.
    /// </summary>
    public const string CounterVLeft1Floor1 = "counterVLeft1Floor1";
    public const string CounterVLeft1Floor2 = "counterVLeft1Floor2";
    public const string CounterVMiddle1Floor1 = "counterVMiddle1Floor1";
    public const string CounterVRight1Floor1 = "counterVRight1Floor1";
    public const string CounterVRight1Floor2 = "counterVRight1Floor2";
    public const string Desert1 = "desert1";
    public const string Desert2 = "desert2";
    public const string Door1 = "door1";
    /// <summary>
    /// Keys without a trailing digit, such as equip, exit and item, share the table with numbered
    /// terrain keys; the order of declarations is only for reading and has no effect on any value.
    /// </summary>
    public const string Equip = "equip";
    public const string Exit = "exit";
    public const string Floor1 = "floor1";
    public const string Floor2 = "floor2";
    /// <summary>
    /// Numbered runs have different lengths: beach stops at 9, grass at 8, lava at 7 and sea at 14,
    /// so a key built from a prefix and a number, such as grass plus 9, has no constant here.
    /// </summary>
    public const string Grass1 = "grass1";
    public const string Grass2 = "grass2";
    public const string Grass3 = "grass3";
    public const string Grass4 = "grass4";
    public const string Grass5 = "grass5";
    public const string Grass6 = "grass6";
    public const string Grass7 = "grass7";
    public const string Grass8 = "grass8";
    public const string Green = "green";
    public const string Item = "item";
    public const string Lava1 = "lava1";
    public const string Lava2 = "lava2";
    public const string Lava3 = "lava3";
    public const string Lava4 = "lava4";
    public const string Lava5 = "lava5";
    public const string Lava6 = "lava6";
    public const string Lava7 = "lava7";
    public const string Load = "load";
    public const string Log = "log";
    public const string Magic = "magic";
    public const string Mountain1 = "mountain1";
    public const string Picture1 = "picture1";
    public const string Port = "port";
    public const string Red = "red";
    public const string Save = "save";
    public const string Sea1 = "sea1";
    public const string Sea2 = "sea2";
    public const string Sea3 = "sea3";
    public const string Sea4 = "sea4";
    public const string Sea5 = "sea5";
    public const string Sea6 = "sea6";
    public const string Sea7 = "sea7";
    public const string Sea8 = "sea8";
    public const string Sea9 = "sea9";
    public const string Sea10 = "sea10";
    public const string Sea11 = "sea11";
    public const string Sea12 = "sea12";
    public const string Sea13 = "sea13";
    public const string Selection = "selection";
    public const string Shadow = "shadow";
    /// <summary>
    /// Sea14 is declared after Shadow instead of after Sea13; the position of a const changes
    /// nothing, and its value follows the same lowercase pattern as the rest of the sea run.
    /// </summary>
    public const string Sea14 = "sea14";
    /// <summary>
    /// Keys keep their inner capitals, as in shopKeep2 and the wall keys, so the casing of the
    /// whole string matters, not only the first letter.
    /// </summary>
    public const string ShopKeep2 = "shopKeep2";
    public const string Sign = "sign";
    public const string Status = "status";
    public const string Town1 = "town1";
    public const string Tree1 = "tree1";
    public const string Tree2 = "tree2";
    /// <summary>
    /// Wall keys are built from position words, shape words and digits, and several end in Floor1
    /// or Floor2, as in wallLeft2Floor1; each one must stay character-for-character equal to the
    /// tail of its FloorTexturePaths entry.
    /// </summary>
    public const string Wall1 = "wall1";
    public const string WallBottom1 = "wallBottom1";
    public const string WallBottomLeft1 = "wallBottomLeft1";
    public const string WallBottomLeft2Floor1 = "wallBottomLeft2Floor1";
    public const string WallBottomLeft2Floor2 = "wallBottomLeft2Floor2";
    public const string WallBottomLeftCorner1 = "wallBottomLeftCorner1";
    public const string WallBottomLeftEdge1 = "wallBottomLeftEdge1";
    public const string WallBottomRight1 = "wallBottomRight1";
    public const string WallBottomRight2Floor1 = "wallBottomRight2Floor1";
    public const string WallBottomRight2Floor2 = "wallBottomRight2Floor2";
    public const string WallBottomRightCorner1 = "wallBottomRightCorner1";
    public const string WallBottomRightEdge1 = "wallBottomRightEdge1";
    public const string WallBottomT1 = "wallBottomT1";
    public const string WallDoubleSide1 = "wallDoubleSide1";
    public const string WallLeft1 = "wallLeft1";
    public const string WallLeft2 = "wallLeft2";
    public const string WallLeft2Floor1 = "wallLeft2Floor1";
    public const string WallLeft2Floor2 = "wallLeft2Floor2";
    public const string WallRight1 = "wallRight1";
    public const string WallRight2 = "wallRight2";
    public const string WallRight2Floor1 = "wallRight2Floor1";
    public const string WallRight2Floor2 = "wallRight2Floor2";
    public const string WallTop1 = "wallTop1";
    public const string WallTopLeft1 = "wallTopLeft1";
    public const string WallTopLeft2Floor1 = "wallTopLeft2Floor1";
    public const string WallTopLeft2Floor2 = "wallTopLeft2Floor2";
    public const string WallTopRight1 = "wallTopRight1";
    public const string WallTopRight2 = "wallTopRight2";
    public const string WallTopRight2Floor1 = "wallTopRight2Floor1";
    public const string WallTopRight2Floor2 = "wallTopRight2Floor2";
    /// <summary>
    /// WallTopT has two variants, T1 and T2, while WallBottomT has only T1.
    /// </summary>
    public const string WallTopT1 = "wallTopT1";
    public const string WallTopT2 = "wallTopT2";
    public const string Well = "well";
    public const string White = "white";
    public const string Window1 = "window1";
}

/// <summary>
/// Each value is the matching FloorTextureNames key prefixed with Tiles and one backslash; the
/// doubled backslash in the source is a C# escape, so Tiles\beach1 holds 12 characters: 5 for
/// Tiles, 1 separator and 6 for beach1.
/// </summary>
public sealed class FloorTexturePaths
{
    /// <summary>
    /// Values carry no file extension; a verbatim literal written as @ followed by the quoted
    /// Tiles\beach1 would produce the same string.
    /// </summary>
    public const string Beach1 = "Tiles\\beach1";
    public const string Beach2 = "Tiles\\beach2";
    public const string Beach3 = "Tiles\\beach3";
    public const string Beach4 = "Tiles\\beach4";
    public const string Beach5 = "Tiles\\beach5";
    public const string Beach6 = "Tiles\\beach6";
    public const string Beach7 = "Tiles\\beach7";
    public const string Beach8 = "Tiles\\beach8";
    public const string Beach9 = "Tiles\\beach9";
    public const string Bed1 = "Tiles\\bed1";
    public const string Black = "Tiles\\black";
    public const string Blue = "Tiles\\blue";
    public const string Counter1TopLeftCorner = "Tiles\\counter1TopLeftCorner";
    public const string Counter1TopRightCorner = "Tiles\\counter1TopRightCorner";
    public const string CounterHBottomLeftCorner1 = "Tiles\\counterHBottomLeftCorner1";
    public const string CounterHBottomRightCorner1 = "Tiles\\counterHBottomRightCorner1";
    public const string CounterHLeftEnd1 = "Tiles\\counterHLeftEnd1";
    public const string CounterHMiddle1 = "Tiles\\counterHMiddle1";
    public const string CounterHRightEnd1 = "Tiles\\counterHRightEnd1";
    public const string CounterVLeft1Floor1 = "Tiles\\counterVLeft1Floor1";
    public const string CounterVLeft1Floor2 = "Tiles\\counterVLeft1Floor2";
    public const string CounterVMiddle1Floor1 = "Tiles\\counterVMiddle1Floor1";
    public const string CounterVRight1Floor1 = "Tiles\\counterVRight1Floor1";
    public const string CounterVRight1Floor2 = "Tiles\\counterVRight1Floor2";
    public const string Desert1 = "Tiles\\desert1";
    public const string Desert2 = "Tiles\\desert2";
    public const string Door1 = "Tiles\\door1";
    public const string Equip = "Tiles\\equip";
    public const string Exit = "Tiles\\exit";
    /// <summary>
    /// Floor1 and Floor2 here are standalone tiles; the same words inside counter and wall keys are
    /// only part of those longer strings, so editing one of these constants leaves the others
    /// untouched.
    /// </summary>
    public const string Floor1 = "Tiles\\floor1";
    public const string Floor2 = "Tiles\\floor2";
    public const string Grass1 = "Tiles\\grass1";
    public const string Grass2 = "Tiles\\grass2";
    public const string Grass3 = "Tiles\\grass3";
    public const string Grass4 = "Tiles\\grass4";
    public const string Grass5 = "Tiles\\grass5";
    public const string Grass6 = "Tiles\\grass6";
    public const string Grass7 = "Tiles\\grass7";
    public const string Grass8 = "Tiles\\grass8";
    public const string Green = "Tiles\\green";
    public const string Item = "Tiles\\item";
    public const string Lava1 = "Tiles\\lava1";
    public const string Lava2 = "Tiles\\lava2";
    public const string Lava3 = "Tiles\\lava3";
    public const string Lava4 = "Tiles\\lava4";
    public const string Lava5 = "Tiles\\lava5";
    public const string Lava6 = "Tiles\\lava6";
    public const string Lava7 = "Tiles\\lava7";
    public const string Load = "Tiles\\load";
    public const string Log = "Tiles\\log";
    public const string Magic = "Tiles\\magic";
    public const string Mountain1 = "Tiles\\mountain1";
    public const string Picture1 = "Tiles\\picture1";
    public const string Port = "Tiles\\port";
    public const string Red = "Tiles\\red";
    public const string Save = "Tiles\\save";
    /// <summary>
    /// Sea numbers are written without padding, so Sea10 yields Tiles\sea10, and an ordinal sort of
    /// these strings would place sea10 and sea11 before sea2.
    /// </summary>
    public const string Sea1 = "Tiles\\sea1";
    public const string Sea2 = "Tiles\\sea2";
    public const string Sea3 = "Tiles\\sea3";
    public const string Sea4 = "Tiles\\sea4";
    public const string Sea5 = "Tiles\\sea5";
    public const string Sea6 = "Tiles\\sea6";
    public const string Sea7 = "Tiles\\sea7";
    public const string Sea8 = "Tiles\\sea8";
    public const string Sea9 = "Tiles\\sea9";
    public const string Sea10 = "Tiles\\sea10";
    public const string Sea11 = "Tiles\\sea11";
    public const string Sea12 = "Tiles\\sea12";
    public const string Sea13 = "Tiles\\sea13";
    /// <summary>
    /// Here Sea14 follows Sea13 in numeric order, unlike its place in FloorTextureNames, and its
    /// value still has the Tiles prefix plus sea14.
    /// </summary>
    public const string Sea14 = "Tiles\\sea14";
    public const string Selection = "Tiles\\selection";
    public const string Shadow = "Tiles\\shadow";
    public const string ShopKeep2 = "Tiles\\shopKeep2";
    public const string Sign = "Tiles\\sign";
    public const string Status = "Tiles\\status";
    public const string Town1 = "Tiles\\town1";
    public const string Tree1 = "Tiles\\tree1";
    public const string Tree2 = "Tiles\\tree2";
    /// <summary>
    /// Wall paths repeat the wall keys one for one; since these are plain strings, the compiler
    /// cannot notice if a key and its path name different tiles.
    /// </summary>
    public const string Wall1 = "Tiles\\wall1";
    public const string WallBottom1 = "Tiles\\wallBottom1";
    public const string WallBottomLeft1 = "Tiles\\wallBottomLeft1";
    public const string WallBottomLeft2Floor1 = "Tiles\\wallBottomLeft2Floor1";
    public const string WallBottomLeft2Floor2 = "Tiles\\wallBottomLeft2Floor2";
    public const string WallBottomLeftCorner1 = "Tiles\\wallBottomLeftCorner1";
    public const string WallBottomLeftEdge1 = "Tiles\\wallBottomLeftEdge1";
    public const string WallBottomRight1 = "Tiles\\wallBottomRight1";
    public const string WallBottomRight2Floor1 = "Tiles\\wallBottomRight2Floor1";
    public const string WallBottomRight2Floor2 = "Tiles\\wallBottomRight2Floor2";
    public const string WallBottomRightCorner1 = "Tiles\\wallBottomRightCorner1";
    public const string WallBottomRightEdge1 = "Tiles\\wallBottomRightEdge1";
    public const string WallBottomT1 = "Tiles\\wallBottomT1";
    public const string WallDoubleSide1 = "Tiles\\wallDoubleSide1";
    public const string WallLeft1 = "Tiles\\wallLeft1";
    public const string WallLeft2 = "Tiles\\wallLeft2";
    public const string WallLeft2Floor1 = "Tiles\\wallLeft2Floor1";
    public const string WallLeft2Floor2 = "Tiles\\wallLeft2Floor2";
    public const string WallRight1 = "Tiles\\wallRight1";
    public const string WallRight2 = "Tiles\\wallRight2";
    public const string WallRight2Floor1 = "Tiles\\wallRight2Floor1";
    public const string WallRight2Floor2 = "Tiles\\wallRight2Floor2";
    public const string WallTop1 = "Tiles\\wallTop1";
    public const string WallTopLeft1 = "Tiles\\wallTopLeft1";
    public const string WallTopLeft2Floor1 = "Tiles\\wallTopLeft2Floor1";
    public const string WallTopLeft2Floor2 = "Tiles\\wallTopLeft2Floor2";
    public const string WallTopRight1 = "Tiles\\wallTopRight1";
    public const string WallTopRight2 = "Tiles\\wallTopRight2";
    public const string WallTopRight2Floor1 = "Tiles\\wallTopRight2Floor1";
    public const string WallTopRight2Floor2 = "Tiles\\wallTopRight2Floor2";
    public const string WallTopT1 = "Tiles\\wallTopT1";
    public const string WallTopT2 = "Tiles\\wallTopT2";
    /// <summary>
    /// Single-word tiles such as well, white and window1 use the same prefix rule as the terrain
    /// runs, for example Tiles\white for the White key.
    /// </summary>
    public const string Well = "Tiles\\well";
    public const string White = "Tiles\\white";
    public const string Window1 = "Tiles\\window1";
}
