/*
 * Drives MainWnd's device jobs end to end by reflection. Each test builds a window, calls its
 * private click and key handlers directly, and waits with Until, which pumps the Windows Forms
 * message loop so the window can take lines from the connection. The constructor gives every test
 * a fresh folder served by a Device on a loopback port, and saves that port as the entry "dev".
 * Scripted serves a socket whose answers a lambda writes, for replies a test must choose itself.
 * Steps that block on the device go through Worker, so the UI thread stays free to pump. Field and
 * method names are passed as strings, so a rename in MainWnd fails here only at run time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EconDevice;
using Xunit;
using static EconConsole.Tests.ProgramTests;

namespace EconConsole.Tests
{
    /// <summary>
    /// The jobs that need the controller, run through MainWnd against the device stand-in: Flash
    /// holds MAIN.LUA and OLD.TXT, SD holds DATA.BIN, and the saved entry "dev" points at it.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Path of the device's flash folder, kept so tests can check the files on disk after a
        /// job.
        /// </summary>
        string flash;
        /// <summary>
        /// 200 bytes, where byte i holds i*7 cut to its low 8 bits (i = 40 gives 280, stored as
        /// 24). They are written to SD as DATA.BIN and reused as upload data.
        /// </summary>
        byte[] data = Enumerable.Range(0, 200).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, device and
        /// saved entry. NewFolder also points the settings and working folders there, so
        /// IPHistory.save writes where this test's MainWnd will read.
        /// </summary>
        public DeviceTests()
        {
            string folder = NewFolder();
            int port = StartDevice(folder, "pw");
            flash = Path.Combine(folder, "flash");
            // 15 bytes: 'print(1)' and 'x=2', each with CRLF (8+2 plus 3+2). This is the size that
            // FDIR and the file list show.
            File.WriteAllText(Path.Combine(flash, "MAIN.LUA"), "print(1)\r\nx=2\r\n");
            File.WriteAllText(Path.Combine(flash, "OLD.TXT"), "old");
            File.WriteAllBytes(Path.Combine(folder, "sd", "DATA.BIN"), data);
            IPHistory history = new IPHistory();
            history.add("dev", "127.0.0.1", port, "pw");
            history.save();
        }

        /// <summary>
        /// Port 0 lets the system pick a free loopback port. The listener is started before the
        /// thread, so a client can connect at once, and the background thread keeps the serve loop
        /// from holding the test process open.
        /// </summary>
        static int StartDevice(string folder, string password)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Device device = new Device(folder, password);
            Thread serving = new Thread(() => device.serve(listener));
            serving.IsBackground = true;
            serving.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Polls the condition every 10 ms and pumps queued window messages between checks, so
        /// handlers posted to the UI thread can run. It fails the test after 15 seconds, but only
        /// when the condition is still false at a check.
        /// </summary>
        static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs a worker's step off the UI thread, as MainWnd's tasks do, while the UI thread
        /// takes the lines that the pooler hands to the console.
        /// </summary>
        static object Worker(Func<object> step)
        {
            Task<object> task = Task.Run(step);
            // Waiting with Until instead of a blocking wait keeps the message loop running. Result
            // is read only after completion, so an exception in the step comes out here wrapped in
            // an AggregateException.
            Until(() => task.IsCompleted);
            return task.Result;
        }

        /// <summary>
        /// Picks the port by its text in the Ports box and calls the Connect handler with a null
        /// sender. The connected flag must already be true when the call returns.
        /// </summary>
        static MainWnd Connected(string port)
        {
            MainWnd wnd = new MainWnd();
            wnd.Show();
            ((ToolStripComboBox)Member(wnd, "toolSerialPort")).SelectedItem = port;
            Call(wnd, "toolConnect_Click", null, EventArgs.Empty);
            Assert.True((bool)Member(wnd, "connected"));
            return wnd;
        }

        /// <summary>
        /// Connected through the saved entry "dev", once the password prompt has been answered, as
        /// a user sees it before typing.
        /// </summary>
        static MainWnd Dev()
        {
            MainWnd wnd = Connected("IP: dev");
            // The prompt reaches the console as a line of its own, so it is the first text once
            // the connection is up.
            Until(() => ConsoleText(wnd).StartsWith("Password ?"));
            return wnd;
        }

        static string ConsoleText(MainWnd wnd)
        {
            return ((RichTextBox)Member(wnd, "textConsole")).Text;
        }

        static string Files(MainWnd wnd)
        {
            // Name and size columns joined, e.g. 'MAIN.LUA 15|OLD.TXT 3', so a whole listing
            // compares as one string.
            return string.Join("|", ((ListView)Member(wnd, "listFiles")).Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
        }

        static void Refreshed(MainWnd wnd, string files)
        {
            Call(wnd, "toolRefresh_Click", null, EventArgs.Empty);
            // Waits for the Refresh button to be enabled again too, so the next step does not
            // start while the listing is still in progress.
            Until(() => Files(wnd) == files && ((ToolStripButton)Member(wnd, "toolRefresh")).Enabled);
        }

        static void Type(MainWnd wnd, string command)
        {
            ((TextBox)Member(wnd, "textCommand")).Text = command;
            // Calls the handler straight with a Return key, the path that sends the typed line to
            // the device.
            Call(wnd, "textCommand_KeyUp", null, new KeyEventArgs(Keys.Return));
        }

        [Fact]
        public void SavedEntryConnectsWithPasswordAndTypedCommandsAnswerAndComeBackWithUp()
        {
            using (MainWnd wnd = Dev())
            {
                Type(wnd, "FDIR;");
                // Console lines end in LF, not the device's CRLF, and each listing line carries
                // the size in brackets.
                Until(() => ConsoleText(wnd).Contains("FDIR:MAIN.LUA (15)\nFDIR:OLD.TXT (3)\nFDIR:OK\n"));
                Type(wnd, "VER;");
                // The newest entry comes back first, so the second Up press reaches FDIR;.
                Call(wnd, "textCommand_KeyUp", null, new KeyEventArgs(Keys.Up));
                Call(wnd, "textCommand_KeyUp", null, new KeyEventArgs(Keys.Up));
                Assert.Equal("FDIR;", ((TextBox)Member(wnd, "textCommand")).Text);
            }
        }

        [Fact]
        public void RefreshListsFlashThenSd()
        {
            using (MainWnd wnd = Dev())
            {
                Refreshed(wnd, "MAIN.LUA 15|OLD.TXT 3");
                ((ToolStripComboBox)Member(wnd, "toolSource")).SelectedIndex = 1;
                // Changing the source alone reloads the list; no Refresh click comes between.
                Until(() => Files(wnd) == "DATA.BIN 200");
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedFileAndTheListShowsIt()
        {
            using (MainWnd wnd = Dev())
            {
                Refreshed(wnd, "MAIN.LUA 15|OLD.TXT 3");
                ((ListView)Member(wnd, "listFiles")).Items[1].Selected = true;
                Call(wnd, "toolDelete_Click", null, EventArgs.Empty);
                Until(() => Files(wnd) == "MAIN.LUA 15");
                Assert.False(File.Exists(Path.Combine(flash, "OLD.TXT")));
            }
        }

        [Fact]
        public void DoubleClickPrintsTheFlashFile()
        {
            using (MainWnd wnd = Dev())
            {
                Refreshed(wnd, "MAIN.LUA 15|OLD.TXT 3");
                ((ListView)Member(wnd, "listFiles")).Items[0].Selected = true;
                // Sender and event arguments are both null; the selected row, MAIN.LUA, decides
                // the file.
                Call(wnd, "listFiles_MouseDoubleClick", null, null);
                // The console shows the command the window sent, then the file's lines with CRLF
                // turned into LF.
                Until(() => ConsoleText(wnd).Contains("LUA-MAIN.LUA;\nprint(1)\nx=2\n"));
            }
        }

        /// <summary>
        /// The upload's chunks, as toolUpload_Click sends them after its header: each taken, the
        /// file stored once its length is in; after Stop the next chunk is refused with -3.
        /// </summary>
        [Fact]
        public void UploadChunksAreStoredAndStopEndsTheUpload()
        {
            using (MainWnd wnd = Dev())
            {
                // storeToQueue is set by reflection and the header is written straight to the
                // pooler, so processFUP runs here without toolUpload_Click in front of it.
                typeof(MainWnd).GetField("storeToQueue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(wnd, true);
                ICommPooler pooler = (ICommPooler)Member(wnd, "pooler");
                pooler.Write(";\nFUP-NEW.BIN,15;");
                // 12 + 3 bytes match the declared length 15, so the second chunk completes the
                // file.
                Assert.Equal(0, Worker(() => Call(wnd, "processFUP", data, 12)));
                Assert.Equal(0, Worker(() => Call(wnd, "processFUP", data.Skip(12).ToArray(), 3)));
                Until(() => File.Exists(Path.Combine(flash, "NEW.BIN")));
                Assert.Equal(data.Take(15), File.ReadAllBytes(Path.Combine(flash, "NEW.BIN")));

                // HALF.BIN declares 24 bytes but gets only 12 before Stop, so the file never
                // appears.
                pooler.Write(";\nFUP-HALF.BIN,24;");
                Assert.Equal(0, Worker(() => Call(wnd, "processFUP", data, 12)));
                Call(wnd, "toolStop_Click", null, EventArgs.Empty);
                Assert.Equal(-3, Worker(() => Call(wnd, "processFUP", data, 12)));
                Assert.False(File.Exists(Path.Combine(flash, "HALF.BIN")));
            }
        }

        /// <summary>
        /// A chunk that keeps coming back FUP:CRC is sent six times, then given up with -4.
        /// </summary>
        [Fact]
        public void UploadChunkRefusedWithCrcIsSentSixTimesThenGivenUp()
        {
            int sent = 0;
            // The scripted device answers every ';'-ended piece with FUP:CRC, and sent counts
            // those pieces.
            using (MainWnd wnd = Connected(Scripted("crc", chunk => { sent++; return "FUP:CRC\r\n"; })))
            {
                typeof(MainWnd).GetField("storeToQueue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(wnd, true);
                // No header goes first here; the same chunk is resent on each CRC answer until the
                // tries run out.
                Assert.Equal(-4, Worker(() => Call(wnd, "processFUP", data, 12)));
                Assert.Equal(6, sent);
            }
        }

        /// <summary>
        /// Download of the selected SD file into the folder that its dialog gives.
        /// </summary>
        [Fact]
        public void DownloadSavesTheSelectedFile()
        {
            // A 'down' folder beside the device's flash and sd folders, given as the answer to the
            // folder dialog.
            string folder = Directory.CreateDirectory(Path.Combine(flash, "..", "down")).FullName;
            using (MainWnd wnd = Dev())
            {
                Refreshed(wnd, "MAIN.LUA 15|OLD.TXT 3");
                ((ToolStripComboBox)Member(wnd, "toolSource")).SelectedIndex = 1;
                Until(() => Files(wnd) == "DATA.BIN 200");
                ((ListView)Member(wnd, "listFiles")).Items[0].Selected = true;
                // No message box means the download ended without a complaint.
                Assert.Empty(Download(wnd, folder));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "DATA.BIN")));
            }
        }

        /// <summary>
        /// A device that falls silent in the middle of a file ends the download with "Timeout !",
        /// keeping the bytes that came.
        /// </summary>
        [Fact]
        public void DownloadFromASilentDeviceTimesOut()
        {
            string folder = Directory.CreateDirectory(Path.Combine(flash, "..", "down")).FullName;
            // Only the download command gets an answer: READY and one data line. After that the
            // device sends nothing more.
            string port = Scripted("quiet", chunk => chunk.EndsWith("FDN-DATA.BIN;") ? "FDN:READY\r\nFDN:01020306\r\n" : "");
            using (MainWnd wnd = Connected(port))
            {
                ((ListView)Member(wnd, "listFiles")).Items.Add(new ListViewItem(new[] { "DATA.BIN", "3" })).Selected = true;
                // The row is added by hand, because this device answers a listing with nothing.
                Assert.Equal(new[] { "Timeout !" }, Download(wnd, folder));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(folder, "DATA.BIN")));
            }
        }

        /// <summary>
        /// A device that echoes each command up to its ';' and adds the script's lines, saved as
        /// the entry <paramref name="name"/>; returns that entry's place in the Ports box.
        /// </summary>
        static string Scripted(string name, Func<string, string> script)
        {
            // One client is accepted and served on a background thread until its stream ends.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread device = new Thread(() => {
                NetworkStream stream = listener.AcceptTcpClient().GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                StringBuilder chunk = new StringBuilder();
                int c;
                // Read char by char, so each command is answered as soon as its ';' arrives, even
                // when several come in one write.
                while ((c = reader.Read()) >= 0)
                {
                    chunk.Append((char)c);
                    if (c == ';')
                    {
                        // Sends the echo of the command, CRLF, then the script's text. A script
                        // must end its own lines with CRLF, and an empty answer sends the echo
                        // alone.
                        byte[] answer = Encoding.ASCII.GetBytes(chunk + "\r\n" + script(chunk.ToString()));
                        stream.Write(answer, 0, answer.Length);
                        chunk.Clear();
                    }
                }
            });
            device.IsBackground = true;
            device.Start();
            IPHistory history = new IPHistory();
            // Saved with this port and an empty password, replacing any earlier entry of the same
            // name.
            history.add(name, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "");
            history.save();
            return "IP: " + name;
        }

        /// <summary>
        /// Clicks Download and answers its dialogs as a user would: the folder dialog with
        /// <paramref name="folder"/>, each message box with OK. Returns the messages shown once
        /// the toolbar is back.
        /// </summary>
        static List<string> Download(MainWnd wnd, string folder)
        {
            List<string> messages = new List<string>();
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // The folder dialog runs inside a private form type of the Windows Forms assembly, and
            // its owner field holds the FolderBrowserDialog. Both are found by name, so this
            // depends on that assembly's internals.
            FieldInfo owner = typeof(Form).Assembly.GetType("System.Windows.Forms.CommonDialog+DialogForm").GetField("owner", hidden);
            // A UI timer keeps ticking while Until pumps messages and while a modal dialog runs
            // its own loop, so it can answer dialogs from the UI thread every 50 ms.
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += (s, e) => {
                    for (int i = 0; i < Application.OpenForms.Count; i++)
                    {
                        Form form = Application.OpenForms[i];
                        if (owner.DeclaringType.IsInstanceOfType(form) && form.Visible)
                        {
                            ((FolderBrowserDialog)owner.GetValue(form)).SelectedPath = folder;
                            // Setting DialogResult on a modal form closes it and returns OK to the
                            // code that opened the dialog.
                            form.DialogResult = DialogResult.OK;
                        }
                        // Message boxes are told apart by their private msgbox_text field. Tag
                        // marks a box already recorded, so a box still open at the next tick is
                        // not counted twice.
                        FieldInfo text = form.GetType().GetField("msgbox_text", hidden);
                        if (text != null && form.Visible && form.Tag == null)
                        {
                            form.Tag = messages;
                            messages.Add((string)text.GetValue(form));
                            // Closed through BeginInvoke, so it closes after the tick handler has
                            // returned.
                            form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.OK));
                        }
                    }
                };
                answer.Start();
                Call(wnd, "toolDownload_Click", null, EventArgs.Empty);
                // The Download button comes back enabled once the job has ended, and only then are
                // the messages returned.
                Until(() => ((ToolStripButton)Member(wnd, "toolDownload")).Enabled);
            }
            return messages;
        }

        /// <summary>
        /// Connect and Disconnect on a serial port: a pseudo terminal that socat links to a device
        /// without password. Mono opens it with stubs/ptyserial.so preloaded (see README).
        /// </summary>
        [Fact]
        public void SerialPortConnectsRunsCommandsAndDisconnects()
        {
            int port = StartDevice(NewFolder(), null);
            // socat gives its pseudo terminal this link name, so the window finds it among the
            // serial ports.
            string link = "/dev/ttyUSB98";
            using (Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + link + " tcp:127.0.0.1:" + port))
            {
                try
                {
                    // The link exists only once socat has set up the terminal.
                    Until(() => File.Exists(link));
                    using (MainWnd wnd = new MainWnd())
                    {
                        // A new window lists the link among its ports from the start.
                        Assert.Contains(link, Ports(wnd));
                    }
                    using (MainWnd wnd = Connected(link))
                    {
                        Type(wnd, "SDIR;");
                        // The echoed command, then SDIR:OK with no files, since the fresh SD
                        // folder is empty.
                        Until(() => ConsoleText(wnd).Contains("SDIR;\nSDIR:OK\n"));
                        // A second click on Connect disconnects; both the window's flag and the
                        // pooler must report it.
                        Call(wnd, "toolConnect_Click", null, EventArgs.Empty);
                        Assert.False((bool)Member(wnd, "connected"));
                        Assert.False(((ICommPooler)Member(wnd, "pooler")).isConnected());
                    }
                }
                finally
                {
                    // The link is deleted too, so a later run can create it again.
                    socat.Kill();
                    File.Delete(link);
                }
            }
        }

        /// <summary>
        /// Collects the pooler's callbacks in a blocking queue, so a test can wait for each line
        /// with a timeout. An error is queued as the line 'error', so it keeps its place among the
        /// lines.
        /// </summary>
        class Lines : ICommPoolerCallback
        {
            public BlockingCollection<string> received = new BlockingCollection<string>();

            public void onLineRecived(string line)
            {
                received.Add(line);
            }

            public void onError()
            {
                received.Add("error");
            }
        }

        /// <summary>
        /// TcpPooler answers the adapter's prompt once, flushes the prompt as a line, joins lines
        /// split across reads and strips what stands before a lone CR or LF.
        /// </summary>
        [Fact]
        public void TcpPoolerAnswersThePasswordOnceAndSplitsLines()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Lines lines = new Lines();
            // The test's listener plays the network adapter on a loopback port, with the password
            // pw.
            TcpPooler pooler = new TcpPooler(lines, IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, "pw");
            pooler.connect("");
            using (TcpClient adapter = listener.AcceptTcpClient())
            {
                NetworkStream stream = adapter.GetStream();
                Action<string> send = text => {
                    byte[] bytes = Encoding.ASCII.GetBytes(text);
                    stream.Write(bytes, 0, bytes.Length);
                    // The pause makes each text arrive as its own read, so the split cases cross
                    // read boundaries.
                    Thread.Sleep(100);
                };
                send(TcpPooler.LANTRONIX_PASSWORD);
                // ' AB' comes out as AB, and 'C' is held until 'D\r\n' completes CD.
                send(" AB\r\nC");
                // 'noise' before the lone CR is dropped, leaving E.
                send("D\r\nnoise\rE\r\n");
                // The second prompt is not answered again, and stays in the text of its line.
                send(TcpPooler.LANTRONIX_PASSWORD + "F\r\n");
                List<string> got = Enumerable.Range(0, 5).Select(i => { string l; Assert.True(lines.received.TryTake(out l, 5000)); return l; }).ToList();
                Assert.Equal(new[] { "Password ?", "AB", "CD", "E", "Password ? F" }, got);
                pooler.disconnect();
                // After disconnect the adapter has received a single 'pw\r', the answer to the
                // first prompt.
                Assert.Equal("pw\r", new StreamReader(stream, Encoding.ASCII).ReadToEnd());
            }
        }
    }
}
