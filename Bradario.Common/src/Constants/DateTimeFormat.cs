/*
 * Catalogs date and time layouts. Each member's DefaultValue holds a .NET custom format string,
 * and its Description says whether the output length is fixed.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  public enum DateTimeFormat
  {
    /// <summary>
    /// Two-digit MM, dd and four-digit yyyy always give 10 characters, which is why this format
    /// counts as fixed.
    /// </summary>
    [DefaultValue("MM/dd/yyyy")]
    [Description("Default Date Format with a fixed length.")]
    DateDefaultAsFixed,
    [DefaultValue("yyyyMMdd")]
    [Description("Compact Date Format with a fixed length.")]
    DateCompactAsFixed,
    /// <summary>
    /// A single h drops the leading zero, so "1:05 PM" has 7 characters and "11:05 PM" has 8,
    /// making the length irregular.
    /// </summary>
    [DefaultValue("MM/dd/yyyy h:mm tt")]
    [Description("Default Date and Time Format with an irregular length.")]
    DateAndTimeDefaultAsIrregular,
    [DefaultValue("yyyyMMdd.hhmmss.ffff")]
    [Description("High precision Date and Time Format with a fixed length.")]
    DateAndTimePreciseFixed,
    [DefaultValue("yyyy.MM.dd.hh.mm.ss.fff")]
    [Description("File name safe, high precision Date and Time Format with a fixed length.")]
    DateAndTimeAsFileNameSafeAndFixed,
    [DefaultValue("yyyy/MM/dd hh:mm:ss tt")]
    [Description("Sortable Date and Time Format with a fixed length.")]
    DateAndTimeAsSortableAndFixed,
    [DefaultValue("hhmmss")]
    [Description("Compact Time Format with a fixed length.")]
    TimeAsCompactAndFixed,
    [DefaultValue("h:mm tt")]
    [Description("Default Time Format with an irregular length.")]
    TimeDefaultAsIrregular
  }
}
