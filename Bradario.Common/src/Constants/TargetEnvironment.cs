/*
 * Deployment environments, each with a readable name in its Description attribute; Dev and Prod
 * carry the full words "Development" and "Production".
 */
using System.ComponentModel;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum TargetEnvironment
    {
        [Description("Local")]
        Local,

        [Description("Development")]
        Dev,

        [Description("Testing")]
        Testing,

        [Description("Production")]
        Prod
    }
}
