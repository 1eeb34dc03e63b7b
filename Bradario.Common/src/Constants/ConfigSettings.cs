/*
 * Names a custom configuration group and its three sections as constants, nested in sealed classes
 * that serve only as naming scopes.
 */
namespace Bradario.Common.Constants
{
    public sealed class ConfigSettings
    {
        public sealed class GroupNames
        {
            public const string CustomBradarioSettings = "custom.settings.bradario";
        }

        public  sealed class SectionNames
        {
            public const string FrameworkWeb = "framework.web";
            public const string DataConnection = "data.connection";
            public const string InternalWeb = "internal.web";
        }
    }
}
