// Stand-in for the SmartFox client API (Sfs2X): connection settings and disconnection reasons.
namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 9933;
        public string Zone { get; set; }
    }

    public static class ClientDisconnectionReason
    {
        public const string MANUAL = "manual";    // the client called Disconnect
        public const string UNKNOWN = "unknown";  // the server closed the connection, or it broke
    }
}
