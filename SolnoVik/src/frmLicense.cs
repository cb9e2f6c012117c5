using System.Windows.Forms;

namespace SolnoVik
{
    /// <summary>
    /// Asks for the password that deactivates the licence shown.
    /// </summary>
    public partial class frmLicense : Form
    {
        public string LabelCode { set { lblCode.Text = value; } }

        public string getPassword { get { return txtPassword.Text; } }

        public frmLicense()
        {
            InitializeComponent();
        }
    }
}
