/*
 * Checks MainWnd, IPHistory and the two dialogs without a device. It also holds the reflection
 * helpers that DeviceTests imports with using static: Member reads a private instance field, Call
 * invokes a method by name, and Ports lists the port box. Each test starts in a fresh folder from
 * NewFolder, which changes process-wide state: an environment variable and the current directory.
 * The assembly attribute turns off parallel runs so no test moves another's folder mid-run.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EconConsole.Tests
{
    /// <summary>
    /// The jobs that run without the device and without a modal dialog. Saved connections go to
    /// a fresh application-data folder and the log to a fresh working folder for each test.
    /// </summary>
    public class ProgramTests
    {
        public ProgramTests()
        {
            NewFolder();
        }

        /// <summary>
        /// A fresh folder that is both the application-data folder and the working folder.
        /// </summary>
        internal static string NewFolder()
        {
            // A GUID in the name keeps folders apart between tests and runs; nothing here deletes
            // them.
            string folder = Path.Combine(Path.GetTempPath(), "econ-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // On Unix the application-data folder follows XDG_CONFIG_HOME, so saved connections
            // land here. The current directory receives the log file.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Environment.CurrentDirectory = folder;
            return folder;
        }

        internal static object Member(object target, string name)
        {
            // Looks only at non-public instance fields; a wrong name gives a null field, and the
            // next call then throws.
            FieldInfo field = target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return field.GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            // Found by name alone, so the method must not be overloaded. Arguments pass as given,
            // null sender included, and exceptions come wrapped in TargetInvocationException.
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        internal static string[] Ports(MainWnd wnd)
        {
            // Items as strings, in box order.
            return ((ToolStripComboBox)Member(wnd, "toolSerialPort")).Items.Cast<object>().Select(Convert.ToString).ToArray();
        }

        [Fact]
        public void StartListsIpThenSavedEntriesThenSerialPorts()
        {
            IPHistory saved = new IPHistory();
            saved.add("dev", "127.0.0.1", 5555, "pw");
            saved.save();

            using (MainWnd wnd = new MainWnd())
            {
                // IP first, then each saved entry as 'IP: name', then the system's serial ports.
                string[] expected = new[] { "IP", "IP: dev" }.Concat(SerialPort.GetPortNames()).ToArray();
                Assert.Equal(expected, Ports(wnd));
            }
        }

        [Fact]
        public void SavedConnectionsComeBackAfterRestartAndAddReplacesByName()
        {
            IPHistory history = new IPHistory();
            history.add("dev", "10.0.0.1", 1, "a");
            // A second add under 'dev' replaces the first, so two keys remain and dev holds the
            // later values.
            history.add("dev", "127.0.0.1", 2, "b");
            history.add("last", "127.0.0.2", 3, "");
            history.save();

            IPHistory restarted = new IPHistory();
            restarted.load();
            Assert.Equal(new[] { "dev", "last" }, restarted.keys().ToArray());
            IPrecord rec = restarted.get("dev");
            Assert.Equal("127.0.0.1", rec.IP);
            Assert.Equal(2, rec.PORT);
            Assert.Equal("b", rec.PASSWORD);
            // An unknown name gives null.
            Assert.Null(restarted.get("none"));
        }

        [Fact]
        public void SettingsDeleteIsSavedAndLeavesThePortsList()
        {
            IPHistory history = new IPHistory();
            history.add("dev", "127.0.0.1", 5555, "pw");
            history.add("lab", "127.0.0.1", 5556, "pw");
            history.save();

            using (MainWnd wnd = new MainWnd())
            using (IpManagement settings = new IpManagement((IPHistory)Member(wnd, "history")))
            {
                settings.Show();
                ((ListView)Member(settings, "listConnections")).Items[0].Selected = true;
                // The dialog shares the window's own history object, so its delete shows in the
                // Ports box once Enumerate rebuilds it.
                Call(settings, "buttonDelete_Click", null, EventArgs.Empty);
                Call(wnd, "toolEnumerate_Click", null, EventArgs.Empty);
                // 'dev' was row 0, so deleting it leaves lab next to IP.
                Assert.Equal(new[] { "IP", "IP: lab" }, Ports(wnd).Take(2));
            }
            // A fresh window reloads from disk, which shows the delete was saved.
            using (MainWnd restarted = new MainWnd())
            {
                Assert.DoesNotContain("IP: dev", Ports(restarted));
            }
        }

        [Fact]
        public void IpDialogGivesTheParsedAddressAndPort()
        {
            using (IPAddressDialog dialog = new IPAddressDialog(true))
            {
                ((TextBox)Member(dialog, "textIP")).Text = " 127.0.0.1 ";
                ((TextBox)Member(dialog, "textPort")).Text = "5555";
                Call(dialog, "buttonOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // The spaces around the address are trimmed, and NAME stays empty when none was
                // typed.
                Assert.Equal("127.0.0.1", dialog.IP.ToString());
                Assert.Equal(5555, dialog.PORT);
                Assert.Equal("", dialog.NAME);
            }
        }

        [Fact]
        public void CommandBoxColourTellsKnownUnknownAndUnfinishedCommands()
        {
            using (MainWnd wnd = new MainWnd())
            {
                TextBox box = (TextBox)Member(wnd, "textCommand");
                box.Text = "fdir;";
                // Lower case still matches a known command.
                Assert.Equal(Color.PaleGreen, box.BackColor);
                box.Text = "XYZ;";
                Assert.Equal(Color.LemonChiffon, box.BackColor);
                // Without its ';' a command is unfinished, and commandValid drops to 0.
                box.Text = "FDIR";
                Assert.Equal(Color.MistyRose, box.BackColor);
                Assert.Equal(0, (int)Member(wnd, "commandValid"));
            }
        }

        [Fact]
        public void LogToFileAppendsConsoleTextOnlyWhileChecked()
        {
            using (MainWnd wnd = new MainWnd())
            {
                wnd.AppendConsole("before\n");
                ((CheckBox)Member(wnd, "checkLog")).Checked = true;
                wnd.AppendConsole("FDIR:OK\n");
                wnd.AppendConsole("second\n");
                // 'before' was written ahead of the tick and is missing. The file path is relative
                // to the current folder that NewFolder set.
                Assert.Equal("FDIR:OK\nsecond\n", File.ReadAllText("EconConsole.log"));
            }
        }
    }
}
