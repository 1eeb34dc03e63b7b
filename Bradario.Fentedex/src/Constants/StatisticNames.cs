/*
 * Defines the short string keys for a level value and eight statistics; StatisticCollection uses
 * the eight statistic keys as its dictionary keys.
 */
using System;

namespace Bradario.Fentedex.Constants
{
    public sealed class StatisticNames
    {
        #region Public Constants

        /// <summary>
        /// StatisticCollection has no Level entry; StatisticRequirement reads a mob's level from
        /// Mob.Level instead.
        /// </summary>
        public const String Level = "Level";
        public const String Strength = "STR";
        public const String Intelligence = "INT";
        public const String Wisdom = "WIS";
        public const String Dexterity = "DEX";
        public const String Agility = "AGI";
        public const String Constitution = "CON";
        public const String Charisma = "CHA";
        public const String Luck = "LUC";

        #endregion
    }
}
