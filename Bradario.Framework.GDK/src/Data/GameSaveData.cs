namespace Bradario.Framework.GDK.Data
{
    /// <summary>
    /// Use to inherit when you want to have a serializable
    /// save object that persists changes about the current
    /// game the player is playing.
    /// </summary>
    public abstract class GameSaveData : IGameSaveData
    {
        /// <summary>
        /// Gets an instance of IGameSaveData that
        /// represents an empty instance of a class
        /// that has inherited from IGameSaveData.
        /// </summary>
        public static IGameSaveData Empty { get; private set; }

        /// <summary>
        /// Tells whether this instance of IGameSaveData has
        /// actually loaded a valid save file or not.
        /// </summary>
        public virtual bool IsEmpty => Slot == 0;

        /// <summary>
        /// The save slot to use when accessing/restoring this object.
        /// </summary>
        public int Slot { get; set; }

        /// <summary>
        /// Tells this instance of the class that
        /// inherits from IGameSaveData what the object
        /// to use to represent an empty instance is.
        /// </summary>
        /// <param name="emptyObject">An instance that implements IGameSaveData.</param>
        public static void WithEmptyObject(GameSaveData emptyObject) => Empty = emptyObject;

        /// <summary>
        /// Changes the slot this save system represents.
        /// </summary>
        /// <param name="newSlot">The save slot to ultimately use when saving and loading files.</param>
        public virtual void ChangeSlot(int newSlot)
        {
            Slot = newSlot;
        }
    }
}
