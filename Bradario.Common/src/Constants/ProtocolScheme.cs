/*
 * Network protocols, each carrying two strings: a short uppercase code in DefaultValue and the
 * spelled-out name in Description.
 */
using System.ComponentModel;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum ProtocolScheme
    {
        /// <summary>
        /// Every DefaultValue here is the member name upper-cased, as Smtp carries "SMTP", so the
        /// code differs from the member name only by case.
        /// </summary>
        [DefaultValue("DNS")]
        [Description("Domain Name Service")]
        Dns,

        [DefaultValue("FTP")]
        [Description("File Transfer Protocol")]
        Ftp,

        [DefaultValue("HTTP")]
        [Description("Hypertext Transfer Protocol")]
        Http,

        [DefaultValue("LDAP")]
        [Description("Lightweight Directory Access Protocol")]
        Ldap,

        [DefaultValue("POP")]
        [Description("Post Office Protocol")]
        Pop,

        [DefaultValue("SMTP")]
        [Description("Simple Mail Transfer Protocol")]
        Smtp,

        [DefaultValue("SNMP")]
        [Description("Simple Network Management Protocol")]
        Snmp
    }
}
