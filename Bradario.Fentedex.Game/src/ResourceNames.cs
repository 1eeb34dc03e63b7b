/*
 * Holds the resource names of the overworld and HeroOfOlbanis map files as constants.
 */
namespace Bradario.Fentedex.Game
{
    internal sealed class ResourceNames
    {
        public const string OverworldMap = "Bradario.Fentedex.Game.Maps.Overworld.map";
        public const string HeroOfOlbanisMap = "Bradario.Fentedex.Game.Maps.HeroOfOlbanis.map";
    }
}
