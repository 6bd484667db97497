/*
 * Connects over TCP to a remote device, answers its password prompt once, and splits incoming
 * ASCII text into lines for the callback. connect posts one asynchronous receive. Each completion
 * appends to serialBuffer, hands every finished CRLF-terminated line to the callback, then posts
 * the next receive, so only one read is pending at a time. Write sends synchronously on the same
 * socket, and disconnect clears both the socket and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace EconConsole
{
    class TcpPooler : ICommPooler
    {
        ICommPoolerCallback callback;
        IPAddress ip;
        int port;
        Socket client;
        string serialBuffer = "";
        char[] newLineChars = new char[] { '\r', '\n' };
        string newLine;
        string password;
        bool passwordEntered = false;
        /// <summary>
        /// The prompt is searched for in the whole accumulated buffer, so it is still found when it
        /// arrives split across several reads.
        /// </summary>
        public static String LANTRONIX_PASSWORD = "\n\rPassword ? ";

        /// <summary>
        /// The socket is created only here, so an instance cannot reconnect once disconnect has set
        /// it to null.
        /// </summary>
        public TcpPooler(ICommPoolerCallback callback, IPAddress ip, int port, string password)
        {
            if (callback == null)
            {
                throw new NullReferenceException("Callback can't be null");
            }

            if (ip == null)
            {
                throw new NullReferenceException("IP address can't be null");
            }

            this.callback = callback;
            this.ip = ip;
            this.port = port;
            serialBuffer = "";
            this.password = password;
            newLine = new string(newLineChars);

            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public void connect(string port)
        {
            IPEndPoint remoteEP = new IPEndPoint(ip, this.port);
            client.Connect(remoteEP);
            StateObject ls = new StateObject();
            ls.workSocket = client;
            client.BeginReceive(ls.buffer, 0, 1048576, SocketFlags.None, new AsyncCallback(ReceiveCallback), ls);
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;
                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);
                // A zero-byte read means the peer closed the connection, so no further receive is
                // posted and nothing is reported.
                if (bytesRead > 0)
                {
                    serialBuffer = serialBuffer + System.Text.Encoding.ASCII.GetString(state.buffer, 0, bytesRead);
                    // The password is sent once. Appending CRLF turns the unterminated prompt into
                    // a line, so "\n\rPassword ? " reaches the callback as "Password ?" after the
                    // CR/LF stripping below.
                    if (!passwordEntered && serialBuffer.Contains(LANTRONIX_PASSWORD))
                    {
                        Write(password + '\r');
                        serialBuffer += newLine;
                        passwordEntered = true;
                    }
                    int index = serialBuffer.IndexOf(newLine);
                    while (index >= 0)
                    {
                        string line = serialBuffer.Substring(0, index);
                        // Drops the line plus its two-character CRLF terminator, and any
                        // unfinished text stays in the buffer for the next read.
                        serialBuffer = serialBuffer.Remove(0, index + 2);
                        //remove CR
                        int lastCR = line.LastIndexOf('\r');
                        // Only the text after the last bare CR or LF inside the line is kept; for
                        // example, "abc\rdef" yields "def".
                        if(lastCR >=0)
                        {
                            line = line.Remove(0, lastCR + 1);
                        }
                        //remove LF
                        int lastLF = line.LastIndexOf('\n');
                        if(lastLF >= 0)
                        {
                            line = line.Remove(0, lastLF + 1);
                        }
                        
                        if (callback != null)
                        {
                            callback.onLineRecived(line.Trim());
                        }
                        index = serialBuffer.IndexOf(newLine);
                    }
                    // Get the rest of the data.
                    client.BeginReceive(state.buffer, 0, 1048576, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
                }
            }
            catch (Exception)
            {
                // disconnect sets the callback to null, so failures that occur after it are not
                // reported.
                if (callback != null)
                {
                    callback.onError();
                }
            }
        }

        public void disconnect()
        {
            if(client != null)
            {
                if(client.Connected)
                {
                    client.Shutdown(SocketShutdown.Both);
                }
                client.Close();
                client.Dispose();
                client = null;
                // Clearing the callback silences the receive loop, which may still complete after
                // the socket is closed.
                callback = null;
            }
        }

        public bool isConnected()
        {
            if (client == null)
            {
                return false;
            }
            else
            {
                return client.Connected;
            }
        }

        public void Write(string data)
        {
            // Data is silently dropped when the socket is not connected, and ASCII encoding turns
            // non-ASCII characters into '?'.
            if(client != null && client.Connected)
            {
                byte[] byteData = System.Text.Encoding.ASCII.GetBytes(data);
                // Send the data to the remote device.
                client.Send(byteData);
            }
        }
    }
}
