using Newtonsoft.Json;

namespace Xtream.Client.XtreamConnectionInfo
{
    /// <summary>
    /// Server address and credentials of one Xtream account; a server typed as host:port is read
    /// as http://host:port, and a trailing '/' is dropped.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(string server, string username, string password)
        {
            Server = (server.Contains("://") ? server : "http://" + server).TrimEnd('/');
            Username = username;
            Password = password;
        }

        public string Server { get; }
        public string Username { get; }
        public string Password { get; }
    }
}
