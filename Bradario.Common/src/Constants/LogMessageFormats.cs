/*
 * Composite formats for log lines, each filled by string.Format with two arguments; internal, so
 * only this assembly sees them.
 */
namespace Bradario.Common.Constants
{
    internal sealed class LogMessageFormats
    {
        public const string BeginActionObject = "Begin {0} {1}.";
        public const string SuccessActionObject = "Success {0} {1}.";
        public const string FailureActionObject = "Failure {0} {1}.";
        public const string ErrorActionObject = "Error {0} {1}.";
        public const string EndActionObject = "End {0} {1}.";
    }
}
