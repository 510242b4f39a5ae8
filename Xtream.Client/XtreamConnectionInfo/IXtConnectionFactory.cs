/*
 * Contract with one method that supplies a ConnectionInfo holding a server address and
 * credentials.
 */
using System.Net.Sockets;

namespace Xtream.Client.XtreamConnectionInfo
{
    public interface IXtConnectionFactory 
    { 
        ConnectionInfo Create();
    }
}
