/*
 * Query string parameter names shared as constants, so callers read and build URLs with the same
 * keys.
 */
namespace Bradario.Common.Constants
{
    public sealed class QueryStringNames
    {
        public const string Image = "image";
        public const string Script = "script";
        public const string Stylesheet = "stylesheet";
        public const string Template = "template";
        public const string Username = "username";
    }
}
