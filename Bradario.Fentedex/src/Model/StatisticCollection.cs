/*
 * Keeps a mob's eight statistics in a dictionary keyed by their short names. Every collection
 * starts with all eight entries, built with 0, so a lookup by any of those keys finds an entry.
 * The array constructor runs the default constructor first and then overwrites values by position.
 * Clone builds a freshly filled collection and puts a cloned Statistic in each slot.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Bradario.Fentedex.Model
{
    [CollectionDataContract]
    [KnownType(typeof(Statistic))]
    public class StatisticCollection : Dictionary<string, Statistic>
    {
        /// <summary>
        /// Each key is passed both to Add and to its Statistic, so a new statistic must be added in
        /// both places; Add throws on a duplicate key.
        /// </summary>
        public StatisticCollection()
            : base()
        {
            this.Add(Constants.StatisticNames.Strength, new Statistic("Strength", Constants.StatisticNames.Strength, 0));
            this.Add(Constants.StatisticNames.Intelligence, new Statistic("Intelligence", Constants.StatisticNames.Intelligence, 0));
            this.Add(Constants.StatisticNames.Wisdom, new Statistic("Wisdom", Constants.StatisticNames.Wisdom, 0));
            this.Add(Constants.StatisticNames.Dexterity, new Statistic("Dexterity", Constants.StatisticNames.Dexterity, 0));
            this.Add(Constants.StatisticNames.Agility, new Statistic("Agility", Constants.StatisticNames.Agility, 0));
            this.Add(Constants.StatisticNames.Constitution, new Statistic("Constitution", Constants.StatisticNames.Constitution, 0));
            this.Add(Constants.StatisticNames.Charisma, new Statistic("Charisma", Constants.StatisticNames.Charisma, 0));
            this.Add(Constants.StatisticNames.Luck, new Statistic("Luck", Constants.StatisticNames.Luck, 0));
        }

        /// <summary>
        /// Positions map as 0 STR, 1 INT, 2 WIS, 3 DEX, 4 AGI, 5 CON, 6 CHA, 7 LUC, so {10, 8, ...}
        /// sets Strength 10 and Intelligence 8. Fewer than eight elements throws
        /// IndexOutOfRangeException, extra elements are ignored, and a null array throws.
        /// </summary>
        public StatisticCollection(int[] statisticValues): this()
        {
            this[Constants.StatisticNames.Strength].Value = statisticValues[0];
            this[Constants.StatisticNames.Intelligence].Value = statisticValues[1];
            this[Constants.StatisticNames.Wisdom].Value = statisticValues[2];
            this[Constants.StatisticNames.Dexterity].Value = statisticValues[3];
            this[Constants.StatisticNames.Agility].Value = statisticValues[4];
            this[Constants.StatisticNames.Constitution].Value = statisticValues[5];
            this[Constants.StatisticNames.Charisma].Value = statisticValues[6];
            this[Constants.StatisticNames.Luck].Value = statisticValues[7];
        }

        #region Public Properties

        /// <summary>
        /// Returns a new collection on every read, so changes made to it never carry over.
        /// </summary>
        public static StatisticCollection Empty
        {
            get { return new StatisticCollection(); }
        }

        #endregion
        #region Public Methods

        public StatisticCollection Clone()
        {
            StatisticCollection collection = new StatisticCollection();
            foreach (string key in Keys)
            {
                // All eight keys already exist in the new collection, so the indexer replaces
                // them; any extra key in this collection is added.
                collection[key] = this[key].Clone();
            }
            return collection;
        }

        #endregion
    }
}
