/*
 * Signals failed resource or file access; the constructors build the message from a resource name
 * or a format and keep the causing exception as InnerException.
 */
using System;

namespace Bradario.Common.Resources
{
    [Serializable]
    public class ResourceAccessException : Exception
    {
        #region Constructors

        public ResourceAccessException() { }

        public ResourceAccessException(String message)
            : base(message) { }

        /// <summary>
        /// The inner exception's message goes into the text, so a null innerException throws
        /// NullReferenceException during construction.
        /// </summary>
        public ResourceAccessException(Exception innerException, String resourceName)
            : base(String.Format(MessageFormats.ResourceAccessFailure, resourceName, innerException.Message), innerException) { }

        public ResourceAccessException(Exception innerException, String format, params Object[] args)
            : base(String.Format(format, args), innerException) { }

        #endregion Constructors

        #region Utilities

        private sealed class MessageFormats
        {
            public const String ResourceAccessFailure = "Failure accessing resource. (ResourceName='{0}', Message='{1}')";
        }

        #endregion Utilities
    }
}
