/*
 * Enumerates months numbered 1 to 12, matching DateTime.Month. Each month carries a three-letter
 * Description and a DefaultValue equal to its number.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  public enum CalendarMonth
  {
    /// <summary>
    /// Numbering starts at 1, so default(CalendarMonth) is 0, which matches no named member.
    /// </summary>
    [DefaultValue(1)]
    [Description("JAN")]
    January = 1,
    [DefaultValue(2)]
    [Description("FEB")]
    February = 2,
    [DefaultValue(3)]
    [Description("MAR")]
    March = 3,
    [DefaultValue(4)]
    [Description("APR")]
    April = 4,
    [DefaultValue(5)]
    [Description("MAY")]
    May = 5,
    [DefaultValue(6)]
    [Description("JUN")]
    June = 6,
    [DefaultValue(7)]
    [Description("JUL")]
    July = 7,
    [DefaultValue(8)]
    [Description("AUG")]
    August = 8,
    [DefaultValue(9)]
    [Description("SEP")]
    September = 9,
    [DefaultValue(10)]
    [Description("OCT")]
    October = 10,
    [DefaultValue(11)]
    [Description("NOV")]
    November = 11,
    [DefaultValue(12)]
    [Description("DEC")]
    December = 12
  };
}
