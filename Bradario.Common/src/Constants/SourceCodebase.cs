/*
 * Names codebases; its single member Shared carries "Shared" as both its DefaultValue and its
 * Description.
 */
using System.ComponentModel;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum SourceCodebase
    {
        [DefaultValue("Shared")]
        [Description("Shared")]
        Shared
    }
}
