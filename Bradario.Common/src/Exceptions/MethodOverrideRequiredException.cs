/*
 * Exception raised when a derived class must override a base method; most constructors build the
 * message with string.Format from a format and arguments.
 */
using System;
using System.Reflection;

namespace Bradario.Common.Exceptions
{
    [Serializable]
    public class MethodOverrideRequiredException : Exception
    {
        private sealed class MessageFormats
        {
            public const string MustOverrideMethod = "The derived class must override the base class method. (BaseClass='{0}', Method='{1}')";
        }

        public MethodOverrideRequiredException() { }

        public MethodOverrideRequiredException(string message) : base(message) { }

        public MethodOverrideRequiredException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// {0} receives the instance itself, so string.Format prints its ToString, and {1} the
        /// method name.
        /// </summary>
        public MethodOverrideRequiredException(object instance, MethodBase method)
            : this("The derived class must override the base class method. (BaseClass='{0}', Method='{1}')"
                  , instance, method.Name)
        {
        }

        /// <summary>
        /// Braces in format are format items; a lone message string binds to the single-string
        /// constructor instead and is not formatted.
        /// </summary>
        public MethodOverrideRequiredException(string format, params object[] args)
            : base(string.Format(format, args))
        {

        }

        public MethodOverrideRequiredException(Exception innerException, string format, params object[] args)
            : base(string.Format(format, args), innerException)
        {

        }


        public void DefineMessageFormats()
        {

        }
    }
}
