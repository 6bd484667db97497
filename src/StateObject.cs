using System.Net.Sockets;

namespace EconConsole
{
    /// <summary>
    /// State of one asynchronous receive in TcpPooler.
    /// </summary>
    class StateObject
    {
        public Socket workSocket = null;
        public byte[] buffer = new byte[1048576];
    }
}
