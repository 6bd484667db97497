using System;
using System.Windows.Forms;

namespace EconConsole {
    /// <summary>
    /// Lists the saved IP connections and adds, changes and deletes them; every change is saved at once.
    /// </summary>
    public partial class IpManagement : Form {

        IPHistory history;

        public IpManagement(IPHistory history) {
            InitializeComponent();
            this.history = history;
            fillList();
        }

        private void fillList() {
            listConnections.Items.Clear();
            foreach(string name in history.keys()) {
                IPrecord rec = history.get(name);
                ListViewItem item = new ListViewItem(name);
                item.SubItems.Add(rec.IP);
                item.SubItems.Add(rec.PORT.ToString());
                listConnections.Items.Add(item);
            }
        }

        /// <summary>
        /// Opens IPAddressDialog for a new entry (name null) or to change the named one. An
        /// unnamed entry is saved as "last", as MainWnd does; a changed name replaces the old entry.
        /// </summary>
        private void edit(string name) {
            IPAddressDialog dialog = new IPAddressDialog(false);
            if(name != null) {
                dialog.fill(name, history.get(name));
            }
            if(dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            if(name != null) {
                history.remove(name);
            }
            history.add(String.IsNullOrEmpty(dialog.NAME) ? "last" : dialog.NAME, dialog.IP.ToString(), dialog.PORT, dialog.PASSWORD);
            history.save();
            fillList();
        }

        private void buttonAdd_Click(object sender, EventArgs e) {
            edit(null);
        }

        private void buttonChange_Click(object sender, EventArgs e) {
            if(listConnections.SelectedItems.Count > 0) {
                edit(listConnections.SelectedItems[0].Text);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e) {
            foreach(ListViewItem item in listConnections.SelectedItems) {
                history.remove(item.Text);
            }
            history.save();
            fillList();
        }
    }
}
