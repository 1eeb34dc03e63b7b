/*
 * Server variable names that carry the client address, directly or through proxy forwarding
 * headers.
 */
namespace Bradario.Common.Constants
{
    public sealed class ServerVariableNames
    {
        public const string HttpXClusterClientIp = "HTTP_X_CLUSTER_CLIENT_IP";
        public const string HttpXForwardedFor = "HTTP_X_FORWARDED_FOR";
        public const string RemoteAddr = "REMOTE_ADDR";
    }
}
