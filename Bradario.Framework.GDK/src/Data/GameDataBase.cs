/*
 * Abstract base holding settings and an optional save slot as fields.
 */
namespace Bradario.Framework.GDK.Data
{
    public abstract class GameDataBase
    {
        public IGameSettings GameSettings;
        public int? SaveSlot;
    }
}
