using System.Windows.Forms;

namespace EconConsole {
    /// <summary>
    /// About box with the program's name and version.
    /// </summary>
    public partial class AboutConsole : Form {

        public AboutConsole() {
            InitializeComponent();
            labelProduct.Text = Application.ProductName + " " + Application.ProductVersion;
        }
    }
}
