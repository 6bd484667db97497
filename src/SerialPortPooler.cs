using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace EconConsole
{
    /// <summary>
    /// ICommPooler over a serial port at 115200 8N1. A reading thread hands whole lines on, as
    /// TcpPooler does; it takes the place of DataReceived, which Mono may not raise.
    /// </summary>
    class SerialPortPooler : ICommPooler
    {
        ICommPoolerCallback callback;
        SerialPort serialPort;
        string serialBuffer = "";
        string newLine = "\r\n";

        public SerialPortPooler(ICommPoolerCallback callback)
        {
            if (callback == null)
            {
                throw new NullReferenceException("Callback can't be null");
            }

            this.callback = callback;
        }

        public void connect(string port)
        {
            serialPort = new SerialPort(port, 115200, Parity.None, 8, StopBits.One);
            serialPort.Open();
            Thread reader = new Thread(read);
            reader.IsBackground = true;
            reader.Start(serialPort);
        }

        private void read(object state)
        {
            SerialPort port = (SerialPort)state;
            byte[] buffer = new byte[4096];
            try
            {
                while (true)
                {
                    int bytesRead = port.Read(buffer, 0, buffer.Length);
                    serialBuffer += Encoding.ASCII.GetString(buffer, 0, bytesRead);
                    int index = serialBuffer.IndexOf(newLine);
                    while (index >= 0)
                    {
                        string line = serialBuffer.Substring(0, index);
                        serialBuffer = serialBuffer.Remove(0, index + newLine.Length);
                        if (callback != null)
                        {
                            callback.onLineRecived(line.Trim());
                        }
                        index = serialBuffer.IndexOf(newLine);
                    }
                }
            }
            catch (Exception)
            {
                // disconnect clears the callback first, so closing the port reports nothing.
                if (callback != null)
                {
                    callback.onError();
                }
            }
        }

        public void disconnect()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                callback = null;
                serialPort.Close();
                serialPort = null;
            }
        }

        public bool isConnected()
        {
            return serialPort != null && serialPort.IsOpen;
        }

        /// <summary>
        /// Does nothing when the port is not open; text is sent as ASCII.
        /// </summary>
        public void Write(string data)
        {
            if (isConnected())
            {
                serialPort.Write(data);
            }
        }
    }
}
