/*
 * C2: standard currency format, culture symbol, two decimals.
 */
namespace Bradario.Common.Constants
{
    public sealed class NumberFormats
    {
        public const string DollarFormat = "C2";
    }
}
