/*
 * Error message formats for string.Format, each taking two arguments that fill its parenthesised
 * name='value' details.
 */
namespace Bradario.Common.Constants
{
    public sealed class SharedErrorMessages
    {
        public const string UnsupportedEnumValue = "Enumerated value not supported. (Enumeration='{0}', Value='{1}')";
        public const string CannotChangeStoppedStatus = "Operative status can not be changed once set to stopped. (OperativeStatus='{0}')";
    }
}
