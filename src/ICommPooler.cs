/*
 * Defines the contract for a text link: connect, disconnect, check status and send strings.
 */
using System;
using System.IO.Ports;

namespace EconConsole
{
    internal interface ICommPooler
    {
        void connect(String port);

        void disconnect();

        bool isConnected();

        void Write(string data);
    }
}
