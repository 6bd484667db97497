/*
 * A console window for a device reached over a serial port or TCP, driven through an ICommPooler
 * whose received lines arrive in onLineRecived and are shown in a console capped at 1000 lines.
 * Typed commands are coloured by validity, sent with Enter or Send, and kept for Up/Down recall
 * and autocomplete. Refresh, download, upload and delete each run on a Task. The task sets
 * storeToQueue so that incoming lines are also put in lineQueue, writes a command, and then polls
 * the queue with waitToString, waitToStringStart or getStringFromQueue for the echo, a READY line
 * or data lines. Refresh, download and upload finish by clearing storeToQueue and calling
 * EnableToolbar, while delete ends by starting a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Z.IconLibrary.FarmFresh16;
using IconLibrary = Z.IconLibrary.FarmFresh16.Icon;

namespace EconConsole {
    public partial class MainWnd : Form, ICommPoolerCallback {

        /// <summary>
        /// Milliseconds the queue-wait helpers sleep when lineQueue is empty, which sets how
        /// quickly they notice a new line.
        /// </summary>
        public static int SLEEP_DELAY_MS = 2;

        /// <summary>
        /// True from a successful connect in toolConnect_Click until the disconnect branch runs;
        /// toolRefresh_Click, generateStop and textConsole_Enter check it.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// The active link, replaced on every connect and null until the first one;
        /// buttonSend_Click, the workers and the double-click handler all call Write on it.
        /// </summary>
        private ICommPooler pooler = null;

        // known commands, input starting with one of them is highlighted as valid
        List<string> econCommands = new List<string> { "SDSTATUS;", "DETECTID;", "CONSOLE", "DETECT;", "RESET;", "LSTOP;", "LIST;", "FDIR;", "SDIR;",
                                                       "LCMD", "HELP", "TIME", "DUSE", "GVAL", "SVAL", "SAVE", "RPWM", "FDEL", "LUAC",
                                                       "ADD", "DEL", "PUT", "GET", "VER", "BUZ", "GTP", "NMD", "PWM", "SET", "NTF", "GFC", "SFC",
                                                       "TCR", "TSR", "RMP", "TMI", "FUP", "FDN", "SDN", "LUA", "SB", "CB", "SI", "CI" };

        /// <summary>
        /// Bound to textCommand as its AutoCompleteCustomSource in the constructor, so every sent
        /// command becomes a suggestion.
        /// </summary>
        AutoCompleteStringCollection commandHistory = new AutoCompleteStringCollection();

        /// <summary>
        /// Written by textCommand_TextChanged; textCommand_KeyUp sends on Enter only when it is
        /// above 0, and buttonSend_Click picks the echo colour from it.
        /// </summary>
        int commandValid = 0; // 0-not valid/no action  1-valid  2-valid command

        /// <summary>
        /// Mirrors checkAutoscroll; AppendConsole and buttonSend_Click jump to the end of the
        /// console only when it is set.
        /// </summary>
        bool autoscroll = true;

        /// <summary>
        /// Filled on the pooler's callback thread while storeToQueue is set and drained by the
        /// worker tasks; each Enqueue, Dequeue and Clear is done under lock(lineQueue).
        /// </summary>
        Queue<string> lineQueue = new Queue<string>();
        /// <summary>
        /// While false, received lines go only to the console and nothing is queued.
        /// </summary>
        bool storeToQueue = false;

        /// <summary>
        /// Mirrors checkTimestamp; AppendConsole prefixes each appended text with the current time
        /// when it is set.
        /// </summary>
        bool showTimestamp = false;

        /// <summary>
        /// Sent commands in order, for Up/Down recall; position is the index of the next recall and
        /// is set to Count after each send.
        /// </summary>
        List<string> commands = new List<string>();
        int position = 0;

        /// <summary>
        /// Mirrors checkBoxHidden; while false, queued transfer and listing lines are kept out of
        /// the console.
        /// </summary>
        bool showHidden = false;

        public MainWnd() {
            // Must come first, because every later line sets properties on controls it creates.
            // Selecting source index 0 next raises toolSource_SelectedIndexChanged and so
            // toolRefresh_Click, which returns at once because connected is still false.
            InitializeComponent();
            // Default source - Flash
            toolSource.SelectedIndex = 0;
            // Buttons Imags
            toolRefresh.Image = IconLibrary.refresh.GetImage();
            // These icon-library images replace the images InitializeComponent loaded from
            // resources.
            toolEnumerate.Image = IconLibrary.search_01.GetImage();
            toolConnect.Image = IconLibrary.connection_establish_01.GetImage();
            toolDownload.Image = IconLibrary.inbox_01.GetImage();
            toolUpload.Image = IconLibrary.download_01.GetImage();
            toolDelete.Image = IconLibrary.document_cross_01.GetImage();
            toolStop.Image = IconLibrary.stop.GetImage();
            // Disconnected icon; toolConnect_Click swaps it for the connected one and back.
            statusConnect.Image = IconLibrary.connection_nb.GetImage();
            buttonSend.Image = IconLibrary.go_01.GetImage();
            toolClearConsole.Image = IconLibrary.trash_empty_01.GetImage();
            toolAbout.Image = IconLibrary.add_01.GetImage();
            settingsButton.Image = IconLibrary.console_template_customize.GetImage();

            //see logic in setButtonsState() declaration
            setButtonsState(0);

            // Load saved IP history
            history = new IPHistory();
            // The history has to be loaded before the enumeration below, which adds one "IP: name"
            // entry per stored record.
            history.load();

            // Initial Serial-Port enumeration
            toolEnumerate_Click(null, null);

            // Every command later added to commandHistory by buttonSend_Click shows up as a
            // suggestion here.
            textCommand.AutoCompleteCustomSource = commandHistory;
            // Puts the caret in the command box at start-up, although setButtonsState(0) has left
            // it read-only until a connection exists.
            textCommand.Focus();

            // Worker tasks read the file list and the source box directly from background
            // threads, which this setting allows. They change statusProgress and statusFileName
            // through Invoke, as Mono's painting fails when a status item changes on another thread.
            CheckForIllegalCrossThreadCalls = false;

        }

        /// <summary>
        /// Store states of button enable/disable logic into one point in code to make it more maintainable
        /// </summary>
        /// <param name="code"></param>
        private void setButtonsState(int code) {
            // Codes other than 0 and 1 change nothing.
            if(code==0) {
                // 0: bez spojenia
                toolEnumerate.Enabled = true;
                toolSerialPort.Enabled = true;
                // At construction this runs before toolEnumerate_Click fills the box, so Connect
                // starts disabled and the enumeration then enables it.
                if(toolSerialPort.Items.Count > 0) {
                    toolConnect.Enabled = true;
                }
                else {
                    toolConnect.Enabled = false;
                }
                toolSource.Enabled = false;
                toolRefresh.Enabled = false;
                toolDownload.Enabled = false;
                toolUpload.Enabled = false;
                toolDelete.Enabled = false;
                toolStop.Enabled = false;
                // The box stays enabled but read-only, so nothing can be typed while disconnected,
                // and Send is disabled.
                textCommand.Enabled = true;
                textCommand.ReadOnly = true;
                buttonSend.Enabled = false;
            }
            // Connected state: the port picker and enumeration are locked, the file tools are on,
            // and Stop stays off until a transfer enables it.
            if(code==1) {
                // 1: connected
                toolEnumerate.Enabled = false;
                toolSerialPort.Enabled = false;
                // Connect stays usable because the same button performs Disconnect.
                if(toolSerialPort.Items.Count > 0) {
                    toolConnect.Enabled = true;
                }
                else {
                    toolConnect.Enabled = false;
                }
                toolSource.Enabled = true;
                toolRefresh.Enabled = true;
                toolDownload.Enabled = true;
                toolUpload.Enabled = true;
                toolDelete.Enabled = true;
                toolStop.Enabled = false;
                textCommand.ReadOnly = false;
                textCommand.Enabled = true;
                textCommand.Focus();
                buttonSend.Enabled = true;
            }
        }

        #region ICommPoolerCallback Members

        /// <summary>
        /// May be called on the pooler's thread; AppendConsole moves the actual write onto the UI
        /// thread.
        /// </summary>
        public void onLineRecived(string line) {
            if(storeToQueue) {
                lock(lineQueue) lineQueue.Enqueue(line);
                // With showHidden off, lines beginning SDN, FDN, SDIR, FDIR or FUP are queued for
                // the worker but not printed, so the hex data lines of a download do not flood the
                // console.
                if(showHidden || (!showHidden && !line.StartsWith("SDN") && !line.StartsWith("FDN") && !line.StartsWith("SDIR") && !line.StartsWith("FDIR") && !line.StartsWith("FUP"))) {
                    AppendConsole(line + "\n");
                }
            }
            else {
                // Outside a worker operation every line is printed.
                AppendConsole(line + "\n");
            }
        }

        public void onError() {
        }

        /// <summary>
        /// Append data into console. limit the size of data into console to 1000 lines
        /// </summary>
        /// <param name="value"></param>
        public void AppendConsole(string value) {
            // Invoke runs the same method on the UI thread and blocks the calling thread until it
            // has finished.
            if(InvokeRequired) {
                this.Invoke(new Action<string>(AppendConsole), new object[] { value });
                return;
            }

            // The prefix uses day.month, then year and 24-hour time in square brackets, followed
            // by a space.
            if(showTimestamp) {
                value = DateTime.Now.ToString("[dd.MM yyyy HH:mm:ss] ") + value;
            }

            textConsole.AppendText(value);
            // "Log to file" keeps a copy of the console in the working folder.
            if(checkLog.Checked) {
                // The relative name resolves against the process's current directory, and the
                // timestamped text is what gets logged.
                File.AppendAllText("EconConsole.log", value);
            }
            // The box is made writable only for the trimming loop and is set back to read-only
            // right after it.
            textConsole.ReadOnly = false;

            while(textConsole.Lines.Length > 1000) {
                textConsole.Select(0, textConsole.GetFirstCharIndexFromLine(1));
                textConsole.SelectedText = "";
            }

            textConsole.ReadOnly = true;
            // Moving the caret to the end and scrolling to it keeps the newest text in view.
            if(autoscroll) {
                textConsole.SelectionStart = textConsole.Text.Length;
                textConsole.ScrollToCaret();
            }
        }

        /// <summary>
        /// Milliseconds derived from DateTime.Now ticks, with 10,000 ticks per millisecond. It is
        /// based on the local clock and is used only for elapsed-time differences.
        /// </summary>
        private long getMilis() {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Dequeues and discards lines until one equals str exactly, then returns it; it returns
        /// null once timeOut ms pass without a match. Lines dequeued before the match are lost. The
        /// clock is only read while the queue is empty, so a run of non-matching lines does not
        /// count against the timeout.
        /// </summary>
        private string waitToString(String str, long timeOut) {
            long startMili = getMilis();
            long curTimeMilis = startMili;

            string rs;

            do {
                rs = null;
                if(lineQueue.Count > 0) {
                    lock(lineQueue) rs = lineQueue.Dequeue();
                }
                else {
                    Thread.Sleep(SLEEP_DELAY_MS);
                    curTimeMilis = getMilis();
                }
            } while(str.Equals(rs) ? false : (curTimeMilis - startMili) < timeOut);

            if(str.Equals(rs)) {
                return rs;
            }
            return null;

        }

        /// <summary>
        /// Returns the first queued line whatever its content, or null after timeOut ms with an
        /// empty queue; the upload uses it to read the line right after the echo.
        /// </summary>
        private string getStringFromQueue(long timeOut) {
            long startMili = getMilis();
            long curTimeMilis = startMili;

            string rs = null;
            do {
                rs = null;
                if(lineQueue.Count > 0) {
                    lock(lineQueue) rs = lineQueue.Dequeue();
                    break;
                }
                else {
                    Thread.Sleep(SLEEP_DELAY_MS);
                    curTimeMilis = getMilis();
                }

            } while((curTimeMilis - startMili) < timeOut);

            return rs;

        }

        /// <summary>
        /// Returns the first dequeued line that starts with str and drops any other line. Unlike
        /// waitToString, the clock is read on every pass, so non-matching lines also use up the
        /// timeout.
        /// </summary>
        private string waitToStringStart(String str, long timeOut) {
            long startMili = getMilis();
            long curTimeMilis = startMili;

            do {
                string rs = null;
                if(lineQueue.Count > 0) {
                    lock(lineQueue) rs = lineQueue.Dequeue();
                    if(rs.StartsWith(str)) {
                        return rs;
                    }
                }
                else {
                    Thread.Sleep(SLEEP_DELAY_MS);
                }
                curTimeMilis = getMilis();
            } while((curTimeMilis - startMili) < timeOut);

            return null;
        }

        /// <summary>
        /// Lets worker tasks add rows; the call blocks until the UI thread has added the row.
        /// </summary>
        public void AddListViewItem(ListViewItem value) {
            if(InvokeRequired) {
                this.Invoke(new Action<ListViewItem>(AddListViewItem), new object[] { value });
                return;
            }
            listFiles.Items.Add(value);
        }

        public void ClearListView() {
            if(InvokeRequired) {
                this.Invoke(new Action(ClearListView), new object[] { });
                return;
            }
            listFiles.Items.Clear();
        }

        /// <summary>
        /// End-of-operation toolbar state. Unlike setButtonsState(1), it leaves the port picker,
        /// enumeration and command box as they are.
        /// </summary>
        public void EnableToolbar() {
            if(InvokeRequired) {
                this.Invoke(new Action(EnableToolbar), new object[] { });
                return;
            }
            toolStop.Enabled = false;
            toolConnect.Enabled = true;
            toolRefresh.Enabled = true;
            toolSource.Enabled = true;
            toolDownload.Enabled = true;
            toolUpload.Enabled = true;
            toolDelete.Enabled = true;
        }

        #endregion

        private void toolRefresh_Click(object sender, EventArgs e) {
            // Also reached through toolSource_SelectedIndexChanged, including the constructor's
            // default selection, which is why this check is needed.
            if(!connected) {
                return;
            }

            //Disable Button
            toolConnect.Enabled = false;
            toolRefresh.Enabled = false;
            toolSource.Enabled = false;
            toolDownload.Enabled = false;
            toolUpload.Enabled = false;
            toolDelete.Enabled = false;

            //Run
            Task.Run(() => {
                try {
                    ClearListView();
                    // Old lines are cleared before storeToQueue is set, so the echo wait below
                    // only sees replies to this listing.
                    lock(lineQueue) lineQueue.Clear();

                    storeToQueue = true; //Open new terminal and all callback will write recived data into Queue "lineQueue"
                    // Index 0 (Flash) lists with FDIR and any other index lists with SD; the combo
                    // is read from the worker thread.
                    string cmd = (toolSource.SelectedIndex == 0) ? "FDIR" : "SDIR";
                    // For Flash, ";\nFDIR;" is sent and the echo "FDIR;" is awaited for up to 1 s.
                    // Without the echo, str is null, the loop is skipped and the list stays empty.
                    pooler.Write(";\n" + cmd + ";");
                    string str = waitToString(cmd + ";", 1000);
                    while(str != null) {

                        // Each "FDIR:..." line is one entry until "FDIR:OK". A 1 s gap returns
                        // null, which ends the loop.
                        str = waitToStringStart(cmd + ":", 1000);

                        //File list end
                        if((cmd + ":OK").Equals(str)) {
                            break;
                        }

                        //If is File ! Not END
                        if(str != null) {
                            // Example: "FDIR:MAIN.LUA (1234)" becomes "MAIN.LUA (1234)"; the last
                            // '(' is at index 9, giving size "1234)" trimmed to "1234", and
                            // Remove(8) leaves "MAIN.LUA". Five characters fit both the FDIR: and
                            // SDIR: prefixes. A line without '(' makes Remove throw, and the catch
                            // below reports it.
                            string data = str.Substring(5);
                            int idxFileSize = data.LastIndexOf('(');
                            string filesize = data.Substring(idxFileSize + 1);
                            filesize = filesize.Remove(filesize.Length - 1);
                            data = data.Remove(idxFileSize - 1);

                            ListViewItem item = new ListViewItem();
                            item.Text = data;
                            item.SubItems.Add(filesize);

                            AddListViewItem(item);

                        }

                    }
                    storeToQueue = false;

                    EnableToolbar();
                }
                catch(Exception ex) {
                    storeToQueue = false;
                    MessageBox.Show("File list refresh : " + ex.Message);
                    EnableToolbar();
                }
            });
        }

        /// <summary>
        /// Created in the constructor. The enumeration and connect code read it, and settings_Click
        /// passes it to IpManagement.
        /// </summary>
        IPHistory history;

        /// <summary>
        /// The list order is "IP" first (which prompts for an address), then "IP: name" for each
        /// history key with a record, then the serial port names. Because "IP" is always present,
        /// the Connect button ends up enabled.
        /// </summary>
        private void toolEnumerate_Click(object sender, EventArgs e) {
            List<string> list = new List<string>();
            list.Add("IP");
            // Keys whose record comes back null are left out of the list.
            foreach(string h in history.keys()) {
                IPrecord rec = history.get(h);
                if(rec != null) {
                    list.Add("IP: " + h);
                }
            }
            list.AddRange(SerialPort.GetPortNames());
            toolSerialPort.ComboBox.DataSource = list;

            if(toolSerialPort.Items.Count > 0) {
                toolConnect.Enabled = true;
            }
            else {
                toolConnect.Enabled = false;
            }
        }

        /// <summary>
        /// Connects when not connected and an item is selected; the else branch disconnects the
        /// current pooler and resets the UI to state 0.
        /// </summary>
        private void toolConnect_Click(object sender, EventArgs e) {
            if(!connected && toolSerialPort.Items.Count > 0 && toolSerialPort.SelectedItem != null) {
                try {
                    // Connecting...
                    storeToQueue = false;
                    // Drops queued lines left over from an earlier session before a new link
                    // starts.
                    lock(lineQueue) lineQueue.Clear();
                    string ifName = Convert.ToString(toolSerialPort.SelectedItem);
                    // "IP" asks for a new address in a dialog, "IP: name" uses a stored record,
                    // and anything else is taken as a serial port name.
                    if("IP".Equals(ifName) || ifName.StartsWith("IP:")) {

                        String name = null;

                        //Direct history IP connection
                        if(ifName.StartsWith("IP:")) {
                            // Substring(4) removes "IP: " including its space, so "IP: office"
                            // looks up "office".
                            name = ifName.Substring(4);
                            IPrecord rec = history.get(name);
                            System.Net.IPAddress ip;
                            // Stored records keep the address as text, so it is parsed before the
                            // TCP pooler is built.
                            if(System.Net.IPAddress.TryParse(rec.IP, out ip)) {
                                pooler = new TcpPooler(this, ip, rec.PORT, rec.PASSWORD);
                                // connect gets the port number as text, just as the serial pooler
                                // gets the port name.
                                pooler.connect(rec.PORT.ToString());
                            }
                        }
                        else {

                            IPAddressDialog ip = new IPAddressDialog(true);
                            DialogResult ipDtlRs = ip.ShowDialog(this);
                            if(ipDtlRs == DialogResult.OK) {
                                pooler = new TcpPooler(this, ip.IP, ip.PORT, ip.PASSWORD);
                                pooler.connect(ip.PORT.ToString());
                                // A record saved without a name is stored under the key "last",
                                // and the history is written out at once.
                                history.add(String.IsNullOrEmpty(ip.NAME) ? "last" : ip.NAME, ip.IP.ToString(), ip.PORT, ip.PASSWORD);
                                history.save();
                            }
                            else {
                                // A cancelled dialog leaves everything disconnected and the
                                // buttons unchanged.
                                return;
                            }
                        }

                    }
                    else {
                        // For a serial entry the item text itself is the port name passed to
                        // connect.
                        pooler = new SerialPortPooler(this);
                        pooler.connect(ifName);
                    }

                    // Reached only if no exception was thrown; any exception while connecting goes
                    // to the catch, and the state stays disconnected.
                    connected = true;
                    toolConnect.Text = "Disconnect";
                    toolConnect.Image = IconLibrary.full_range_nb.GetImage();
                    statusConnect.Image = IconLibrary.full_nb.GetImage();
                    statusConnect.Text = "Connected to " + toolSerialPort.SelectedItem.ToString();

                    setButtonsState(1);

                }
                catch(Exception ex) {
                    MessageBox.Show("Chyba serioveho portu: " + Convert.ToString(toolSerialPort.SelectedItem) + "\nMessage: " + ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else {
                pooler.disconnect();
                connected = false;
                toolConnect.Text = "Connect";
                toolConnect.Image = IconLibrary.connection_establish_01.GetImage();
                statusConnect.Image = IconLibrary.connection_nb.GetImage();
                statusConnect.Text = "Disconnected";
                setButtonsState(0);

            }
        }

        /// <summary>
        /// Example: "list;" uppercases to "LIST;", matches a known command and ends with ';',
        /// giving PaleGreen and commandValid 2. "foo;" ends with ';' but matches nothing, giving
        /// LemonChiffon and 1. "list" lacks the ';' and becomes MistyRose with 0, as does any text
        /// shorter than two characters.
        /// </summary>
        private void textCommand_TextChanged(object sender, EventArgs e) {
            commandValid = 0;
            if((textCommand.Text != null) && (textCommand.Text.Length > 1)) {
                // default (non valid command)
                Color color = Color.LemonChiffon;
                // The match is a prefix test with no break, so "SETX;" also counts as known
                // because it starts with "SET".
                foreach(string c in econCommands) {
                    if(textCommand.Text.ToUpper().StartsWith(c)) {
                        //valid command
                        color = Color.PaleGreen;
                        commandValid = 2;
                    }
                }
                // Only text ending in ';' counts as sendable; anything else falls through to the
                // reset below.
                if(textCommand.Text.EndsWith(";")) {
                    // change "send" button color according to command
                    textCommand.BackColor = color;

                    if(commandValid == 0) commandValid = 1; // valid but not in list

                    return;
                }
            }

            commandValid = 0;
            textCommand.BackColor = Color.MistyRose;
        }

        private void buttonSend_Click(object sender, EventArgs e) {
            textConsole.SelectionColor = Color.Black;
            // The echo gets a background colour from commandValid; the colours are restored right
            // after, so later console text keeps the console's own colours. This echo bypasses
            // AppendConsole, so it gets no timestamp, no log entry and no line trimming.
            textConsole.SelectionBackColor = commandValid == 2 ? Color.PaleGreen : Color.LemonChiffon;
            textConsole.AppendText(textCommand.Text + "\n");
            textConsole.SelectionBackColor = textConsole.BackColor;
            textConsole.SelectionColor = textConsole.ForeColor;
            if(autoscroll) {
                textConsole.SelectionStart = textConsole.Text.Length;
                textConsole.ScrollToCaret();
            }
            // The command is sent exactly as typed, after a newline.
            pooler.Write("\n" + textCommand.Text);
            commandHistory.Add(textCommand.Text);
            commands.Add(textCommand.Text);
            // Pointing position past the end makes the first Up recall the newest command.
            position = commands.Count;
            // Clearing the text raises TextChanged, which resets commandValid to 0 and the colour
            // to MistyRose.
            textCommand.Text = "";
        }

        /// <summary>
        /// Example with commands [A,B,C] and position 3: Up shows C (2), Up shows B (1), Down shows
        /// C (2), and another Down stops because 2 is not below Count-1.
        /// </summary>
        private void textCommand_KeyUp(object sender, KeyEventArgs e) {

            // send data with "Enter"
            if(commandValid > 0 && e.KeyCode == Keys.Return) {
                // Enter sends only when the text ends with ';', which is what gives commandValid a
                // value above 0.
                buttonSend_Click(null, null);
            }
            // command history from last to first
            else if(e.KeyCode == Keys.Up && position > 0) {
                textCommand.Text = commands[--position];
            }
            // command histrory from first command to last
            else if(e.KeyCode == Keys.Down && position < commands.Count - 1) {
                textCommand.Text = commands[++position];
            }
        }

        private void fontSize_ValueChanged(object sender, EventArgs e) {
            Font font = textConsole.Font;

            // Keeps the family and style and applies the chosen size, which the designer limits to
            // 4 to 30.
            textConsole.Font = new System.Drawing.Font(font.FontFamily, (float)fontSize.Value, font.Style);
        }

        private void toolClearConsole_Click(object sender, EventArgs e) {
            // Clears only the console view; the log file and the command history are kept.
            textConsole.Clear();
            textCommand.Focus();
        }

        private void checkAutoscroll_CheckedChanged(object sender, EventArgs e) {
            autoscroll = checkAutoscroll.Checked;

            if(autoscroll) {
                // Turning autoscroll on jumps straight to the newest text.
                textConsole.SelectionStart = textConsole.Text.Length;
                textConsole.ScrollToCaret();
            }
        }

        private void textConsole_Enter(object sender, EventArgs e) {
            // While connected with autoscroll on, focus is sent back to the command box. With
            // autoscroll off the console keeps focus, so its text can be selected.
            if(connected && autoscroll) {
                textCommand.Focus();
            }
        }

        private void toolSource_SelectedIndexChanged(object sender, EventArgs e) {
            // A change of source lists the newly chosen storage.
            toolRefresh_Click(null, null);
        }

        /// <summary>
        /// Thread controlled callback function
        /// </summary>
        /// <param name="lstview"></param>
        /// <returns></returns>
        public ListView.ListViewItemCollection GetFileListSelection(ListView lstview) {
            if(listFiles.InvokeRequired) {
                // Worker threads get here through Invoke with the GetItems delegate, so the
                // selection is read on the UI thread.
                return (ListView.ListViewItemCollection)this.Invoke(new GetItems(GetFileListSelection), new object[] { lstview });
            }
            // The clones go into a collection owned by a new, unseen ListView, so a worker can
            // iterate them while the user changes the real selection.
            ListView.ListViewItemCollection retVal = new ListView.ListViewItemCollection(new ListView());
            // A clone keeps Selected, and Mono fails to add a selected item to a list never laid
            // out, so the clones go in unselected.
            foreach(ListViewItem item in lstview.SelectedItems) {
                ListViewItem clone = (ListViewItem)item.Clone();
                clone.Selected = false;
                retVal.Add(clone);
            }
            return retVal;
        }

        /// <summary>
        /// Ak sa vyskytne chyba, pokus sa o vygenerovanie "STOP" termina, ktory ukonci FUP/FDN a vrati ;!STOP
        /// </summary>
        private void generateStop() {
            // The leading ";\n" comes before STOP, as it does before other commands.
            if(connected) {
                pooler.Write(";\nSTOP;");
            }
        }

        private void toolDownload_Click(object sender, EventArgs e) {

            // Nothing happens without at least one selected file.
            ListView.SelectedListViewItemCollection items = listFiles.SelectedItems;
            if(!(items.Count > 0))
                return;

            // The folder is chosen on the UI thread before any worker starts; the task reads
            // ofd.SelectedPath afterwards.
            FolderBrowserDialog ofd = new FolderBrowserDialog();
            DialogResult dr = ofd.ShowDialog();
            if(dr == DialogResult.OK && ofd.SelectedPath != null && ofd.SelectedPath.Length > 0) {
                Console.WriteLine("Selected path: " + ofd.SelectedPath);
            }
            else {
                return;
            }

            //Disable
            toolStop.Enabled = true;
            toolConnect.Enabled = false;
            toolRefresh.Enabled = false;
            toolSource.Enabled = false;
            toolDownload.Enabled = false;
            toolUpload.Enabled = false;
            toolDelete.Enabled = false;

            Task.Run(() => {
                BinaryWriter fs = null;
                try {
                    // Works on a snapshot of the selection taken through the UI thread.
                    ListView.ListViewItemCollection lvi = GetFileListSelection(listFiles);
                    lock(lineQueue) lineQueue.Clear();

                    storeToQueue = true; //Open new terminal and all callback will write recived data into Queue "lineQueue"
                    foreach(ListViewItem item in lvi) {

                        FileInfo info = new FileInfo(ofd.SelectedPath + "\\" + item.Text);

                        // Skips names that resolve outside the chosen folder, such as one
                        // containing "..\".
                        if(!isInsideFolder(ofd.SelectedPath, info.FullName)) {
                            MessageBox.Show("Nepovoleny nazov suboru: " + item.Text, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue; // Next file
                        }

                        if(info.Exists) {
                            DialogResult rs = MessageBox.Show("Subor uz existuje: " + info.FullName + "\nChcete ho prepisat ?", "Upozornenie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if(rs != DialogResult.Yes) {
                                continue; // Next file
                            }
                        }

                        this.Invoke(new Action(() => {
                            statusFileName.Text = item.Text;
                            statusProgress.Value = 0;
                            // The progress maximum comes from the size column text; a non-numeric
                            // size throws, and the catch ends the whole download.
                            statusProgress.Maximum = Convert.ToInt32(item.SubItems[1].Text);
                        }));

                        string cmd = (toolSource.SelectedIndex == 0) ? "FDN" : "SDN";
                        // Example: a Flash file "main.lua" sends ";\nFDN-MAIN.LUA;", waits 5 s for
                        // that echo and then 2.5 s for "FDN:READY". If either is missing, STOP is
                        // sent and the file is skipped.
                        string comm = cmd + "-" + item.Text.ToUpper() + ";";
                        pooler.Write(";\n" + comm);
                        string str = waitToString(comm, 5000);
                        if(str == null) {
                            generateStop();
                            continue;
                        }
                        else {
                            str = waitToString(cmd + ":READY", 2500);
                            if(str == null) {
                                generateStop();
                                continue;
                            }
                        }

                        // FileMode.Create truncates any file the user agreed to overwrite.
                        fs = new BinaryWriter(File.Open(info.FullName, FileMode.Create));

                        long starttime = getMilis();
                        bool timeout = false;

                        do {

                            str = waitToStringStart(cmd + ":", 2500);
                            if(str != null && !str.Equals(cmd + ":OK") && !str.Equals(cmd + ":STOP")) { // Prisli sme SD:? A nie a je to uplny koniec !!! OK alebo STOP
                                starttime = getMilis();
                                // Each data line is the prefix and ':' followed by hex pairs whose
                                // last byte is a checksum. Example: "FDN:414283" has 6 hex
                                // characters, giving bytes 0x41, 0x42 and 0x83; 0x41+0x42 is 0x83,
                                // so the two bytes "AB" are written.
                                int count = str.Length - 4;
                                if(count % 2 != 0) {
                                    generateStop();
                                    MessageBox.Show("Zla dlzka dat: " + count.ToString() + "\nMessage: " + str, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    str = null; // break
                                    break;
                                }

                                // subdata.CRC sa bude porovnavat s CRC1+CRC2+...+CRC63. Pri vypocte je CRC inicializovane 0!
                                byte[] subdata = new byte[64];
                                for(int i = 0; i < 64; i++)
                                    subdata[i] = 0;
                                count = count / 2;
                                // The byte sum wraps modulo 256, and the checksum byte itself is
                                // not added.
                                byte crc = 0;
                                for(int i = 0; i < count; i++) {
                                    string hex = str.Substring(4 + i * 2, 2);
                                    subdata[i] = Convert.ToByte(hex, 16);
                                    if(i < (count - 1)) crc += subdata[i];
                                }

                                this.Invoke(new Action(() => {
                                    // Progress counts payload bytes without the checksum byte and
                                    // is clamped at Maximum.
                                    if((statusProgress.Value + (count - 1)) < statusProgress.Maximum) { // Znizenie o CRC bajt;
                                        statusProgress.Value += (count - 1);
                                    }
                                    else {
                                        statusProgress.Value = statusProgress.Maximum;
                                    }

                                    statusFileName.Text = item.Text + " (" + statusProgress.Value.ToString() + ")";
                                }));

                                if(crc == subdata[count - 1]) {
                                    fs.Write(subdata, 0, count - 1); // bez CRC bytu -1
                                }
                                else {
                                    generateStop();
                                    MessageBox.Show("CRC error: " + crc.ToString() + "\nMessage: " + str, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    str = null; // break
                                    break;
                                }
                            }

                            // "OK" and "STOP" end this file; any other prefixed line is a data
                            // chunk. No prefixed line within 2.5 s is a timeout.
                            if(str != null && (str.Equals(cmd + ":OK") || str.Equals(cmd + ":STOP"))) {
                                break;
                            }
                            else if(str == null || (getMilis() - starttime) > 10000) {
                                timeout = true;
                                break;
                            }

                        } while(str != null);

                        if(timeout) {
                            generateStop();
                            MessageBox.Show("Timeout !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Each file is closed before the next one starts; on an exception the
                        // finally block closes fs again.
                        fs.Flush();
                        fs.Close();
                    }
                    this.Invoke(new Action(() => {
                        statusFileName.Text = "";
                    }));
                }
                catch(Exception ex) {
                    // Any exception stops the device side before the message box blocks this
                    // worker.
                    generateStop();
                    MessageBox.Show("Download file error: " + ex.Message);
                }
                finally {
                    if(fs != null) fs.Close();
                    // Clearing the flag in finally means later received lines go only to the
                    // console, whichever way the loop ended.
                    storeToQueue = false;
                    EnableToolbar();
                }
            });

        }

        private void toolStop_Click(object sender, EventArgs e) {
            // The device ends a running FUP/FDN on STOP; the worker then reads "FDN:STOP" and ends
            // the file, or gets -3 from processFUP.
            generateStop();
        }

        private static bool isInsideFolder(string folder, string path) {
            string baseFull = Path.GetFullPath(folder);
            // The trailing separator stops a folder like "C:\out" from matching "C:\outside\x".
            if(!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                baseFull += Path.DirectorySeparatorChar;
            }
            // The comparison ignores case and is made on fully resolved paths.
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds "FUP-" followed by uppercase hex bytes and a wrapping byte-sum checksum; for
        /// example, bytes 0x41 and 0x42 give "FUP-414283;". It returns 0 on "FUP:LOK", -1 if there
        /// is no echo within 2 s, -2 if no "FUP:" reply comes within 1.5 s, -3 on "FUP:STOP", and
        /// -4 on any other reply or too many CRC replies.
        /// </summary>
        private int processFUP(byte[] array, int size) {
            string cmd = "FUP-";
            byte CRC = 0;
            for(int i = 0; i < size; i++) {
                CRC += array[i];
                cmd += String.Format("{0:X2}", array[i]);
            }
            cmd += String.Format("{0:X2};", CRC);

            int attempt = 0;
            string str = null;
            // "FUP:CRC" makes the same chunk go out again. attempt runs 1..6, so a chunk is sent at
            // most six times before giving up with -4.
            do {
                attempt++;
                // The chunk is written without the ";\n" prefix that the opening FUP command uses.
                pooler.Write(cmd);
                str = waitToString(cmd, 2000);
                if(str == null) { // Echo from ECON
                    return -1;
                }
                str = waitToStringStart("FUP:", 1500);
                if(str == null) { // ACK
                    return -2;
                }
                if(str.Equals("FUP:STOP")) { // User termination
                    return -3;
                }
                if(!str.Equals("FUP:CRC") && !str.Equals("FUP:LOK")) { // Not locked and CRC failed
                    return -4;
                }
            } while(!str.Equals("FUP:LOK") && (attempt <= 5));
            if((attempt > 5) && !str.Equals("FUP:LOK")) {
                return -4;
            }

            return 0;
        }

        private void toolUpload_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();

            DialogResult dr = ofd.ShowDialog();

            if(dr != DialogResult.OK || ofd.FileName == null || !(ofd.FileName.Length > 0)) {
                return;
            }
            Console.Out.WriteLine("Vybral si subor: " + ofd.FileName);

            //Check file :
            FileInfo file = new FileInfo(ofd.FileName);
            if(!file.Exists) {
                MessageBox.Show("Neexistujuci subor: " + ofd.FileName, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Accepts 1 to 131072 bytes (128 KiB); empty files are refused as well.
            if(file.Length > 131072 || !(file.Length > 0)) {
                MessageBox.Show("Prekrocena velkost suboru (max 128kB, alebo 0): " + file.Length, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The device name is the local file name, trimmed and uppercased; names starting with
            // '.', '/' or '\' are refused.
            string FNAME = file.Name.Trim().ToUpper();
            if(FNAME.StartsWith(".") || FNAME.StartsWith("/") || FNAME.StartsWith("\\")) {
                MessageBox.Show("Nepovoleny nazov suboru: " + FNAME, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Disable
            toolStop.Enabled = true;
            toolConnect.Enabled = false;
            toolRefresh.Enabled = false;
            toolSource.Enabled = false;
            toolDownload.Enabled = false;
            toolUpload.Enabled = false;
            toolDelete.Enabled = false;

            Task.Run(() => {
                try {
                    this.Invoke(new Action(() => {
                        statusFileName.Text = FNAME;
                        statusProgress.Value = 0;
                        statusProgress.Maximum = Convert.ToInt32(file.Length);
                    }));

                    lock(lineQueue) lineQueue.Clear();

                    storeToQueue = true; //Open new terminal and all callback will write recived data into Queue "lineQueue"

                    // Example: a 1234-byte "main.lua" announces itself as "FUP-MAIN.LUA,1234;".
                    string cmd = "FUP-" + FNAME + "," + file.Length.ToString() + ";";
                    pooler.Write(";\n" + cmd);
                    string str = waitToString(cmd, 2000);
                    if(str == null) {
                        generateStop();
                        MessageBox.Show("File upload error!");
                        return;
                    }

                    // The very next line after the echo must be exactly "FUP:READY"; any other
                    // line aborts the upload.
                    str = getStringFromQueue(1000);
                    if(str == null || !str.Equals("FUP:READY")) {
                        generateStop();
                        MessageBox.Show("File upload - FUP not ready!");
                        return;
                    }

                    using(BinaryReader fs = new BinaryReader(File.Open(ofd.FileName, FileMode.Open))) {

                        // Data goes in 12-byte chunks; a 30-byte file sends two full chunks and
                        // then a 6-byte remainder.
                        long pages = file.Length / 12;
                        long lastsize = file.Length % 12;

                        for(int i = 0; i < pages; i++) {

                            byte[] array = fs.ReadBytes(12);

                            int rs = processFUP(array, 12);
                            if(rs != 0) {
                                // On -3 the device has already stopped, so no further STOP is
                                // sent.
                                if(rs != -3) { generateStop(); }
                                MessageBox.Show("Upload file error: " + rs.ToString() + " ,page: " + i.ToString());
                                return;
                            }
                            this.Invoke(new Action(() => {
                                statusProgress.Value += 12;
                                statusFileName.Text = FNAME + " (" + statusProgress.Value.ToString() + ")";
                            }));
                        }

                        if(lastsize > 0) {
                            byte[] array = fs.ReadBytes((int)lastsize);
                            int rs = processFUP(array, (int)lastsize);
                            if(rs != 0) {
                                if(rs != -3) { generateStop(); }
                                MessageBox.Show("Upload file error: " + rs.ToString() + " on last page size: " + lastsize.ToString());
                                return;
                            }
                            this.Invoke(new Action(() => {
                                statusProgress.Value += (int)lastsize;
                                statusFileName.Text = FNAME + " (" + statusProgress.Value.ToString() + ")";
                            }));
                        }

                        fs.Close();
                    }
                }
                catch(Exception ex) {
                    generateStop();
                    MessageBox.Show("Download file error: " + ex.Message);
                }
                finally {
                    // finally also runs after the early returns above, so the file label, the
                    // queue flag and the toolbar are reset on every path.
                    this.Invoke(new Action(() => {
                        statusFileName.Text = "";
                    }));
                    storeToQueue = false;
                    EnableToolbar();
                }
            });
        }

        private void toolAbout_Click(object sender, EventArgs e) {
            AboutConsole about = new AboutConsole();
            about.ShowDialog();
        }

        private void toolDelete_Click(object sender, EventArgs e) {

            ListView.SelectedListViewItemCollection files = listFiles.SelectedItems;
            if(!(files.Count > 0))
                return;

            // The task iterates the live SelectedItems collection from a worker thread; the
            // toolbar is not disabled for deletes.
            Task.Run(() => {
                // FDEL- is used for Flash and SDEL- for the SD card.
                string cmd = (toolSource.SelectedIndex == 0) ? "FDEL-" : "SDEL-";

                storeToQueue = true;
                this.Invoke(new Action(() => {
                    statusProgress.Value = 0;
                    statusProgress.Maximum = files.Count;
                }));

                try {
                    foreach(ListViewItem item in files) {
                        string filename = item.Text.ToUpper();
                        string comm = cmd + filename + ";";

                        this.Invoke(new Action(() => {
                            statusProgress.Value += 1;
                            statusFileName.Text = filename + " (" + statusProgress.Value.ToString() + ")";
                        }));

                        pooler.Write(";\n" + comm);
                        // The echo is awaited for 1 s, and if it is missing one more line is
                        // taken; neither reply is checked before moving on.
                        string str = waitToString(comm, 1000);
                        if(str == null) {
                            str = getStringFromQueue(1000);
                        }
                    }
                }
                finally {
                    // The flag is cleared even if a write throws partway through the files.
                    storeToQueue = false;
                }

                this.Invoke(new Action(() => {
                    statusFileName.Text = "";
                }));

                // Re-reading the directory afterwards is what shows which files were actually
                // removed. It starts on the UI thread, as it sets the toolbar.
                this.Invoke(new Action(() => {
                    toolSource_SelectedIndexChanged(sender, e);
                }));
            });

        }

        private void checkTimestamp_CheckedChanged(object sender, EventArgs e) {
            showTimestamp = checkTimestamp.Checked;
        }

        private void checkBoxHidden_CheckedChanged(object sender, EventArgs e) {
            showHidden = checkBoxHidden.Checked;
        }

        /// <summary>
        /// Double click on selected file will list its content to console
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listFiles_MouseDoubleClick(object sender, MouseEventArgs e) {
            // Only for the Flash source: "LUA-name;" is sent for the first selected file, and the
            // listing then arrives through onLineRecived into the console.
            if(toolSource.SelectedIndex == 0) { // Flash source
                ListView.ListViewItemCollection lvi = GetFileListSelection(listFiles);
                foreach(ListViewItem item in lvi) {
                    pooler.Write("\nLUA-" + item.Text + ";");
                    break; // Only one file can be printed in console
                }
            }
        }

        /// <summary>
        /// Open settings windows description see class IpManagement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settings_Click(object sender, EventArgs e) {

            // The dialog edits the shared history object; rebuilding the connection list
            // afterwards shows added or removed IP entries.
            IpManagement sm = new IpManagement(history);
            sm.ShowDialog();
            toolEnumerate_Click(sender, e);

        }
    }
}
