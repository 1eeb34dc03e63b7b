/*
 * Time zone abbreviations, each carrying its UTC offset as a signed "hh:mm" string in DefaultValue
 * and a readable name in Description. Offsets are fixed strings, so choosing the daylight or
 * standard member for a date is left to the caller.
 */
using System.ComponentModel;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum TimeZoneOffset
    {
        [DefaultValue("+00:00")]
        [Description("Universal Coordinated")]
        UT,

        [DefaultValue("+00:00")]
        [Description("Universal Coordinated")]
        UTC,

        /// <summary>
        /// A daylight member sits one hour ahead of its standard pair, EDT -04:00 against EST
        /// -05:00, so offsets repeat across zones: EST and CDT both carry -05:00, and an offset
        /// alone does not identify one member.
        /// </summary>
        [DefaultValue("-04:00")]
        [Description("(US) Eastern Daylight")]
        EDT,

        [DefaultValue("-05:00")]
        [Description("(US) Eastern Standard")]
        EST,

        [DefaultValue("-05:00")]
        [Description("(US) Central Daylight")]
        CDT,

        [DefaultValue("-06:00")]
        [Description("(US) Central Standard")]
        CST,

        [DefaultValue("-06:00")]
        [Description("(US) Mountain Daylight")]
        MDT,

        [DefaultValue("-07:00")]
        [Description("(US) Mountain Standard")]
        MST,

        [DefaultValue("-07:00")]
        [Description("(US) Pacific Daylight")]
        PDT,

        [DefaultValue("-08:00")]
        [Description("(US) Pacific Standard")]
        PST,

        [DefaultValue("-08:00")]
        [Description("Alaska Daylight Time")]
        AKDT,

        [DefaultValue("-09:00")]
        [Description("Alaska Standard Time")]
        AKST,

        [DefaultValue("-09:00")]
        [Description("Hawaii Daylight")]
        HDT,

        [DefaultValue("-10:00")]
        [Description("Hawaii Standard")]
        HST
    }
}
