/*
 * Gathers shared literal values in nested sealed classes used only as naming scopes: placeholder
 * labels, HTML color strings, .NET format strings, HTML entities, regular expressions, an
 * end-of-day time span and output-file settings. The const members are copied into calling
 * assemblies at compile time, so changing one needs those callers rebuilt. The static readonly
 * members, such as the Regex objects and the character array, are created once when their nested
 * class is first used.
 */
using System;
using System.Text.RegularExpressions;

namespace Bradario.Common.Constants
{
    public sealed class Defaults
    {
        public const string All = "(All)";
        public const string Empty = "(Empty)";
        public const string None = "(None)";
        public const string NotAvailable = "(N/A)";
        public const string Other = "(Other)";
        public const string SelectOne = "(Select One)";
        public const string Undefined = "(Undefined)";
        public const string Unknown = "(Unknown)";
        public const string UnableToResolve = "(Unable to Resolve)";

        public sealed class Colors
        {
            public sealed class Html
            {
                public const string Transparent = "";
                /// <summary>
                /// Some colors carry eight hex digits with a leading FF and others six, so
                /// consumers must accept both lengths.
                /// </summary>
                public const string Black = "#FF000000";
                public const string Blue = "#FF0000FF";
                public const string White = "#FFFFFFFF";
                public const string Gray = "#FF666666";
                public const string Red = "#FFFF0000";
                public const string Silver = "#FFC0C0C0";
                public const string LightGray = "#FFD3D3D3";
                public const string BilbaoDark = "#327C14";
                public const string BilbaoMedium = "#85BF5C";
                public const string CobaltDark = "#3D59AB";
                public const string CobaltMedium = "#90A7D9";
                public const string GoldDark = "#FFD700";
                public const string GoldMedium = "#FFEE00";
                public const string MexicanRedDark = "#A72525";
                public const string MexicanRedMedium = "#D77676";
                public const string Orchid4Dark = "#68228B";
                public const string Orchid4Medium = "#B272C8";
                public const string BroomYellowDark = "#FFEC13";
                public const string LimeGreenDark = "#32CD32";
                public const string BambooOrangeDark = "#DA6304";
                public const string BambooOrangeLight = "#FAE1B4";
                public const string InputInvalidBackground = "#FFF9D9D0";
            }

            public sealed class Rgb
            {

            }
        }

        public sealed class Formats
        {
            /// <summary>
            /// Custom numeric format: 1234.5 renders as "$1,234.50", and zero as "$0.00".
            /// </summary>
            public const string Currency = "$###,###,###,##0.00";
            public const string Date = "MM/dd/yyyy";
            public const string DateDisplay = "dd MMM yyyy";
            /// <summary>
            /// "s" and "u" are standard DateTime specifiers for the sortable and universal sortable
            /// patterns.
            /// </summary>
            public const string DateTimeSortable = "s";
            public const string DateTimeSortableUniversal = "u";
            public const string MonthDay = "MM/dd";
            public const string MonthYear = "MM/yyyy";
            public const string ShortMonthYear = "MMM-yy";
            /// <summary>
            /// D2 pads an integer to at least two digits (7 gives "07"), while N2 adds group
            /// separators and two decimals.
            /// </summary>
            public const string Decimal = "D2";
            public const string Number = "N2";
            public const string Time = "h:mm tt";
            /// <summary>
            /// The section after the semicolon applies to negatives, so -1234 shows as "($1,234)"
            /// with no minus sign.
            /// </summary>
            public const string CurrenyInDollars = "$#,0.;($#,0.)";
            /// <summary>
            /// Three sections for positive, negative and zero; the escaped \% is a literal sign,
            /// not a scale by 100, so 5 gives "+5%", -3 gives "-3%" and 0 gives "0%".
            /// </summary>
            public const string PercentChange = @"+0.\%;-0.\%;0\%";
            public const string DateTime = "MM/dd/yyyy h:mm tt";
        }

        public sealed class Html
        {
            public const string NonBreakingSpace = "&nbsp;";

            public const string Degrees = "&deg;";
        }

        public sealed class Json
        {
            /// <summary>
            /// '[' and '{' are the characters that begin a JSON array or object.
            /// </summary>
            public static readonly char[] OpeningCharacters = { '[', '{' };
        }

        public sealed class Display
        {
            public const string Null = "[null]";
            public const string Empty = "[Ø]";
        }

        public sealed class RegularExpressions
        {
            #region Email Address

            // Strict is the standard validation approach where only the .com, .edu,.info, 
            // .gov, .int, .mil, .net, .org, .biz, .name, .museum, .coop, .aero, 
            // .pro, .tv, or any two-letter country domain are supported. 

            public static readonly Regex EmailAddressStrict = new Regex(@"^[-a-zA-Z0-9][-.a-zA-Z0-9]*@[-.a-zA-Z0-9]+(\.[-.a-zA-Z0-9]+)*\.(com|edu|info|gov|int|mil|net|org|biz|name|museum|coop|aero|pro|tv|[a-zA-Z]{2})$");
            /// <summary>
            /// Accepts letters, digits, '_', '-' and '.' before the @, then either a bracketed
            /// prefix of three dotted numbers or one or more dot-ended labels, then a 2–4 letter
            /// suffix or a 1–3 digit final number, with an optional closing bracket.
            /// </summary>
            public static readonly Regex EmailAddressLenient = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))" + @"([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

            #endregion

            public sealed class Negation
            {
                /// <summary>
                /// Matches one character that is not an ASCII letter, digit or underscore.
                /// </summary>
                public static readonly Regex NotWordBased = new Regex(@"[^a-zA-Z0-9_]");
            }
        }

        public sealed class TimeSpans
        {
            /// <summary>
            /// Adding this to midnight gives 23:59:59.997, three milliseconds before the next day.
            /// </summary>
            public static readonly TimeSpan EndOfDay = new TimeSpan(0, 23, 59, 59, 997); // Days, Hours, Minutes, Seconds, Milliseconds
        }

        public sealed class Output
        {
            internal sealed class Formats
            {
                /// <summary>
                /// Each Dated* format below repeats one of these three values; hh is the 12-hour
                /// clock and ffff gives four fractional-second digits.
                /// </summary>
                public const string EntryDateTime = "yyyy/MM/dd hh:mm:ss tt";
                public const string FolderDate = "yyyyMMdd";
                public const string FileDateTime = "yyyyMMdd.hhmmss.ffff";

                public const string DatedTimedEntry = "yyyy/MM/dd hh:mm:ss tt";
                public const string DatedFolder = "yyyyMMdd";
                public const string DatedTimedFile = "yyyyMMdd.hhmmss.ffff";
            }

            internal sealed class Extension
            {
                public const FileExtension Audit = FileExtension.Audit;
                public const FileExtension Log = FileExtension.Log;
                public const FileExtension Out = FileExtension.Out;
                public const FileExtension Trace = FileExtension.Trace;
            }

            public const bool CreateNewOutputFileDaily = true;
            public const int CutoverSizeInMegabytes = 10;
            /// <summary>
            /// Evaluated at compile time: 10 × 1024 = 10240.
            /// </summary>
            public const long CutoverSizeInKilobytes = CutoverSizeInMegabytes * 1024;
        }

        public sealed class Tooltips
        {
            public const string Required = "Required";
        }

        public sealed class WhiteSpace
        {
            public const string Tab = "\t";
        }
    }
}
