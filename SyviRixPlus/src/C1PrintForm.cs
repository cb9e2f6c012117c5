/*
 * Shows a C1PrintDocument in a window holding a C1 print preview control; printDoc gets or
 * replaces the pane's document, and the constructor sets it once the controls are built.
 */
using System.Drawing.Printing;
using System.Media;
using System.Windows.Forms;
using C1.Win.C1Preview;
using C1.Win.C1Report;
using C1.Win.C1Chart;
using SolnoVik;
using BelteVio;
using C1.C1Report;
using C1.C1Preview;

namespace SyviRixPlus
{
    public partial class C1PrintForm : Form
    {
        public C1PrintDocument printDoc
        {
            get { return this.c1PrintPreviewControl1.PreviewPane.Document as C1PrintDocument; }
            set { this.c1PrintPreviewControl1.PreviewPane.Document = value; }
        }

        public C1PrintForm(C1PrintDocument Doc)
        {
            InitializeComponent();
            this.printDoc = Doc;
        }
    }
}
