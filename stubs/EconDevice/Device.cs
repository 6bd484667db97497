// Stands in for the controller: serves its console protocol on 127.0.0.1 from the files in <folder>/flash and <folder>/sd.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EconDevice
{
    public class Device
    {
        public static string PASSWORD_PROMPT = "\n\rPassword ? ";

        string flash;
        string sd;
        string password;
        NetworkStream stream;
        string input;
        string uploadPath;
        int uploadLength;
        MemoryStream upload;

        /// <summary>
        /// EconDevice &lt;folder&gt; &lt;port&gt; [password]
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: EconDevice <folder> <port> [password]");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("EconDevice on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Device(args[0], args.Length > 2 ? args[2] : null).serve(listener);
            return 0;
        }

        /// <summary>
        /// Without a password the device serves at once, as over a serial cable.
        /// </summary>
        public Device(string folder, string password)
        {
            flash = Directory.CreateDirectory(Path.Combine(folder, "flash")).FullName;
            sd = Directory.CreateDirectory(Path.Combine(folder, "sd")).FullName;
            this.password = password;
        }

        /// <summary>
        /// Serves one connection after another, for ever.
        /// </summary>
        public void serve(TcpListener listener)
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // An echo and its answer go out at once, not held back for the echo's ACK.
                    client.NoDelay = true;
                    stream = client.GetStream();
                    input = "";
                    upload = null;
                    try
                    {
                        if (password == null || askPassword())
                        {
                            string cmd;
                            while ((cmd = nextCommand(true)) != null)
                            {
                                execute(cmd);
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Prompts until the password followed by '\r' comes; false when the connection closes.
        /// </summary>
        bool askPassword()
        {
            while (true)
            {
                write(PASSWORD_PROMPT);
                int end;
                while ((end = input.IndexOf('\r')) < 0)
                {
                    if (!read(true))
                    {
                        return false;
                    }
                }
                string typed = input.Substring(0, end);
                input = input.Remove(0, end + 1);
                if (typed == password)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Reads into input; without block only what has already come. False when nothing was read.
        /// </summary>
        bool read(bool block)
        {
            if (!block && !stream.DataAvailable)
            {
                return false;
            }
            byte[] buffer = new byte[4096];
            int count = stream.Read(buffer, 0, buffer.Length);
            input += Encoding.ASCII.GetString(buffer, 0, count);
            return count > 0;
        }

        /// <summary>
        /// The next command, from its first non-blank character up to and including ';'. A bare ';'
        /// is passed over. Null when the connection closes or, without block, nothing whole has come.
        /// </summary>
        string nextCommand(bool block)
        {
            while (true)
            {
                int end = input.IndexOf(';');
                if (end >= 0)
                {
                    string cmd = input.Substring(0, end + 1).TrimStart();
                    input = input.Remove(0, end + 1);
                    if (cmd != ";")
                    {
                        return cmd;
                    }
                }
                else if (!read(block))
                {
                    return null;
                }
            }
        }

        void write(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        void send(string line)
        {
            write(line + "\r\n");
        }

        /// <summary>
        /// The file of that name in the folder, ignoring case, or null.
        /// </summary>
        static string find(string folder, string name)
        {
            return Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
        }

        static string argument(string cmd, string prefix)
        {
            return cmd.Substring(prefix.Length, cmd.Length - prefix.Length - 1);
        }

        void execute(string cmd)
        {
            send(cmd);
            string tag = cmd.StartsWith("S") ? "S" : "F";
            if (cmd == "FDIR;" || cmd == "SDIR;")
            {
                foreach (string file in Directory.GetFiles(tag == "F" ? flash : sd).OrderBy(f => f))
                {
                    send(tag + "DIR:" + Path.GetFileName(file) + " (" + new FileInfo(file).Length + ")");
                }
                send(tag + "DIR:OK");
            }
            else if (cmd.StartsWith("FDN-") || cmd.StartsWith("SDN-"))
            {
                download(tag + "DN", find(tag == "F" ? flash : sd, argument(cmd, "FDN-")));
            }
            else if (cmd.StartsWith("FDEL-") || cmd.StartsWith("SDEL-"))
            {
                string file = find(tag == "F" ? flash : sd, argument(cmd, "FDEL-"));
                if (file != null)
                {
                    File.Delete(file);
                }
                send(tag + "DEL:" + (file != null ? "OK" : "ERR"));
            }
            else if (cmd.StartsWith("FUP-"))
            {
                fup(argument(cmd, "FUP-"));
            }
            else if (cmd.StartsWith("LUA-"))
            {
                string file = find(flash, argument(cmd, "LUA-"));
                foreach (string line in file != null ? File.ReadAllLines(file) : new[] { "LUA:ERR" })
                {
                    send(line);
                }
            }
            else if (cmd == "STOP;")
            {
                // The upload's next chunk is answered FUP:STOP.
                upload = null;
            }
        }

        /// <summary>
        /// "tag:READY", lines of at most 63 bytes and their checksum byte in hex, then "tag:OK". A
        /// STOP that comes first among the commands read between two lines ends it with "tag:STOP".
        /// </summary>
        void download(string tag, string file)
        {
            if (file == null)
            {
                send(tag + ":ERR");
                return;
            }
            send(tag + ":READY");
            byte[] data = File.ReadAllBytes(file);
            for (int offset = 0; offset < data.Length; offset += 63)
            {
                string cmd = nextCommand(false);
                if (cmd == "STOP;")
                {
                    send(cmd);
                    send(tag + ":STOP");
                    return;
                }
                if (cmd != null)
                {
                    // Served after the transfer.
                    input = cmd + input;
                }
                StringBuilder line = new StringBuilder(tag + ":");
                byte sum = 0;
                for (int i = offset; i < Math.Min(offset + 63, data.Length); i++)
                {
                    line.Append(data[i].ToString("X2"));
                    sum += data[i];
                }
                send(line.Append(sum.ToString("X2")).ToString());
            }
            send(tag + ":OK");
        }

        /// <summary>
        /// "NAME,LENGTH" starts an upload into Flash; a chunk of hex bytes and its checksum byte is
        /// answered LOK, CRC when the checksum is wrong, or STOP when no upload runs. The file is
        /// written once LENGTH bytes have come.
        /// </summary>
        void fup(string arg)
        {
            int comma = arg.IndexOf(',');
            if (comma >= 0)
            {
                uploadPath = Path.Combine(flash, Path.GetFileName(arg.Substring(0, comma).ToUpperInvariant()));
                upload = int.TryParse(arg.Substring(comma + 1), out uploadLength) && uploadLength > 0 ? new MemoryStream() : null;
                send(upload != null ? "FUP:READY" : "FUP:ERR");
                return;
            }
            if (upload == null)
            {
                send("FUP:STOP");
                return;
            }
            byte[] chunk = new byte[arg.Length / 2];
            bool parsed = arg.Length % 2 == 0 && chunk.Length > 1;
            for (int i = 0; parsed && i < chunk.Length; i++)
            {
                parsed = byte.TryParse(arg.Substring(i * 2, 2), NumberStyles.HexNumber, null, out chunk[i]);
            }
            byte sum = 0;
            for (int i = 0; parsed && i < chunk.Length - 1; i++)
            {
                sum += chunk[i];
            }
            if (!parsed || sum != chunk[chunk.Length - 1])
            {
                send("FUP:CRC");
                return;
            }
            upload.Write(chunk, 0, chunk.Length - 1);
            send("FUP:LOK");
            if (upload.Length >= uploadLength)
            {
                File.WriteAllBytes(uploadPath, upload.ToArray());
                upload = null;
            }
        }
    }
}
