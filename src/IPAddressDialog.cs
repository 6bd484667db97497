using System;
using System.Net;
using System.Windows.Forms;

namespace EconConsole {
    /// <summary>
    /// Asks for the IP address, port, password and name of a TCP connection. Opened to connect
    /// (the OK button reads "Connect") or from IpManagement to add or change a saved entry ("Save").
    /// </summary>
    public partial class IPAddressDialog : Form {

        public IPAddress IP { get; private set; }

        public int PORT { get; private set; }

        public string PASSWORD {
            get { return textPassword.Text; }
        }

        public string NAME {
            get { return textName.Text.Trim(); }
        }

        public IPAddressDialog(bool connect) {
            InitializeComponent();
            buttonOK.Text = connect ? "Connect" : "Save";
        }

        /// <summary>
        /// Fills the fields with the saved entry that is being changed.
        /// </summary>
        public void fill(string name, IPrecord rec) {
            textName.Text = name;
            textIP.Text = rec.IP;
            textPort.Text = rec.PORT.ToString();
            textPassword.Text = rec.PASSWORD;
        }

        /// <summary>
        /// An IP address or a port that does not parse keeps the dialog open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            IPAddress ip;
            int port;
            if(!IPAddress.TryParse(textIP.Text.Trim(), out ip)) {
                MessageBox.Show("Invalid IP address: " + textIP.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if(!int.TryParse(textPort.Text.Trim(), out port)) {
                MessageBox.Show("Invalid port: " + textPort.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            IP = ip;
            PORT = port;
            DialogResult = DialogResult.OK;
        }
    }
}
