/*
 * Holds game settings and an optional save slot. LoadFromFile reads them from an XML file and
 * falls back to a fresh empty instance when the file is missing or yields nothing.
 */
using System.IO;
using System.Xml.Serialization;

namespace Bradario.Framework.GDK.Data
{
    public class GameData
    {
        #region Properties

        public IGameSettings Settings { get; private set; }
        public int? SaveSlot { get; private set; }

        #endregion

        #region Constructor

        private GameData()
        {
            Settings = GameSettings.Empty;
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Builds a new instance on every access, so changes to one empty object never reach
        /// another.
        /// </summary>
        public static GameData Empty => new();

        public static GameData LoadFromFile(string filename)
        {
            GameData data = null;
            var xmlSerializer = new XmlSerializer(typeof(GameData));
            if (File.Exists(filename))
            {
                FileStream dataStream = null;
                try
                {
                    // Opened for reading with FileShare.None, so opening fails while another handle
                    // holds the file.
                    dataStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None);
                    data = xmlSerializer.Deserialize(dataStream) as GameData;
                }
                finally
                {
                    dataStream?.Close();
                }
            }

            // A missing file, or a deserialized object that is not a GameData, ends here as Empty;
            // deserialization exceptions still propagate after the stream is closed.
            return data ?? Empty;
        }

        #endregion

        #region Methods

        public void WithSaveSlot(int newSlot)
        {
            SaveSlot = newSlot;
        }

        #endregion
    }
}
