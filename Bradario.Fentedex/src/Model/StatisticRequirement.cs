/*
 * Compares one mob value, its level or one of eight statistics, against a fixed limit using an
 * equality type. EvalRequirement first reads the mob's value for the chosen StatisticType and then
 * applies the comparison. Item1 and Item2 expose the statistic and the limit, and Clone rebuilds
 * the requirement from the same three settings.
 */
using System;
using Bradario.Fentedex.Constants;
using Bradario.Common.Constants;
using Bradario.Fentedex.Interfaces;
using Bradario.Common.Adapters;

namespace Bradario.Fentedex.Model
{
    public class StatisticRequirement : Requirement
    {
        #region Constructors

        private StatisticRequirement()
        {
        }

        /// <summary>
        /// Type is always RequirementType.Statistic here; the other three values are stored as
        /// given, without checks.
        /// </summary>
        public StatisticRequirement(EqualityType equality, StatisticType statisticType, Int32 limit)
        {
            Type = RequirementType.Statistic;
            Equality = equality;
            StatisticType = statisticType;
            Limit = limit;
        }

        #endregion
        #region Private Properties

        private StatisticType StatisticType { get; set; }

        private Int32 Limit { get; set; }

        #endregion
        #region Public Properties

        /// <summary>
        /// This is the enum member's name, such as "Strength", not a StatisticNames key such as
        /// "STR".
        /// </summary>
        public override Object Item1 => StatisticType.ToString();

        public override Object Item2 => Limit;

        #endregion
        #region Public Methods

        public override string ToString() => $"{StatisticType.ToDescription()} {Equality.ToDescription()} {Item2}";

        public override Boolean EvalRequirement(Mob mob)
        {
            // A StatisticType without a case below leaves mobValue at 0, and an Equality without a
            // case leaves retVal false.
            Boolean retVal = false;
            Int32 mobValue = 0;

            switch (StatisticType)
            {
                case StatisticType.Level:
                    mobValue = mob.Level;
                    break;
                case StatisticType.Strength:
                    mobValue = mob.Statistics[StatisticNames.Strength].Value;
                    break;
                case StatisticType.Intelligence:
                    mobValue = mob.Statistics[StatisticNames.Intelligence].Value;
                    break;
                case StatisticType.Wisdom:
                    mobValue = mob.Statistics[StatisticNames.Wisdom].Value;
                    break;
                case StatisticType.Agility:
                    mobValue = mob.Statistics[StatisticNames.Agility].Value;
                    break;
                case StatisticType.Dexterity:
                    mobValue = mob.Statistics[StatisticNames.Dexterity].Value;
                    break;
                case StatisticType.Constitution:
                    mobValue = mob.Statistics[StatisticNames.Constitution].Value;
                    break;
                case StatisticType.Charisma:
                    mobValue = mob.Statistics[StatisticNames.Charisma].Value;
                    break;
                case StatisticType.Luck:
                    mobValue = mob.Statistics[StatisticNames.Luck].Value;
                    break;
            }

            // Only strict comparisons exist here. For example, Strength GreaterThan 10 gives false
            // for a mob with STR 10, so "at least 10" needs GreaterThan 9.
            switch (Equality)
            {
                case EqualityType.EqualTo:
                    retVal = mobValue == Limit;
                    break;
                case EqualityType.NotEqualTo:
                    retVal = mobValue != Limit;
                    break;
                case EqualityType.LessThan:
                    retVal = mobValue < Limit;
                    break;
                case EqualityType.GreaterThan:
                    retVal = mobValue > Limit;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Goes through the public constructor, so the copy's Type is set to Statistic again.
        /// </summary>
        public override IRequirement Clone() => new StatisticRequirement(Equality, StatisticType, Limit);

        #endregion
    }
}
