/*
 * Save-data contract with an emptiness flag, the current slot number, and a way to change slot.
 */
namespace Bradario.Framework.GDK.Data
{
    public interface IGameSaveData
    {
        bool IsEmpty { get; }
        int Slot { get; }
        void ChangeSlot(int newSlot);
    }
}
