/*
 * Format for an unexpected error: {0} takes the exception message, {1} its details.
 */
using System;

namespace Bradario.Common.Logging
{
    internal sealed class SharedMessageFormats
    {
        public const String LogUnexpectedError = "Unexpected application error has occurred string. (Message='{0}', Details='{1}')";
    }
}
