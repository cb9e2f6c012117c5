using System.Windows.Forms;

namespace SolnoVik.Licensing
{
    /// <summary>
    /// Tells the user where the licence request file was written and what to do with it.
    /// </summary>
    public partial class RequestLicenseForm : Form
    {
        public string FileName { set { labelFile.Text = value; } }

        public RequestLicenseForm()
        {
            InitializeComponent();
        }
    }
}
