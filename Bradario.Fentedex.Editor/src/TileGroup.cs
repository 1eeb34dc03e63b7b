/*
 * Plain data holder: a name, a description, a ModelTile string and a list of tile strings.
 */
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    public class TileGroup
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ModelTile { get; set; }
        public List<string> Tiles { get; set; }
    }
}
