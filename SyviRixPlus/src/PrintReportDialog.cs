/*
 * Gathers print choices as four read-only flags that the caller reads after the form closes. Two
 * radio buttons choose page or plot, and two check boxes add data tables and preview.
 */
using System;
using System.Windows.Forms;

namespace SyviRixPlus
{
    /// <summary>
    /// Asks what to print from a report: the whole page or the selected plot, with or without its
    /// data, printed or previewed first.
    /// </summary>
    public class PrintReportDialog : Form
    {
        /// <summary>Preview before printing.</summary>
        public bool Preview { get { return chkPreview.Checked; } }
        /// <summary>Print the report page.</summary>
        public bool printPage { get { return rdoPage.Checked; } }
        /// <summary>Print the selected plot.</summary>
        public bool printPlot { get { return rdoPlot.Checked; } }
        /// <summary>Print the data tables with the page or plot.</summary>
        public bool printData { get { return chkData.Checked; } }

        /// <summary>
        /// withPreview only presets the Preview box; the user can still change it before pressing
        /// OK.
        /// </summary>
        public PrintReportDialog(bool withPreview)
        {
            InitializeComponent();
            this.chkPreview.Checked = withPreview;
        }

        /// <summary>
        /// Report page starts checked and both radio buttons sit on the form as one group, so
        /// exactly one of printPage and printPlot is true.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdoPage = new System.Windows.Forms.RadioButton();
            this.rdoPlot = new System.Windows.Forms.RadioButton();
            this.chkData = new System.Windows.Forms.CheckBox();
            this.chkPreview = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rdoPage
            // 
            this.rdoPage.AutoSize = true;
            this.rdoPage.Checked = true;
            this.rdoPage.Location = new System.Drawing.Point(12, 12);
            this.rdoPage.Name = "rdoPage";
            this.rdoPage.TabIndex = 0;
            this.rdoPage.TabStop = true;
            this.rdoPage.Text = "Report page";
            // 
            // rdoPlot
            // 
            this.rdoPlot.AutoSize = true;
            this.rdoPlot.Location = new System.Drawing.Point(12, 36);
            this.rdoPlot.Name = "rdoPlot";
            this.rdoPlot.TabIndex = 1;
            this.rdoPlot.Text = "Selected plot";
            // 
            // chkData
            // 
            this.chkData.AutoSize = true;
            this.chkData.Location = new System.Drawing.Point(12, 68);
            this.chkData.Name = "chkData";
            this.chkData.TabIndex = 2;
            this.chkData.Text = "With data tables";
            // 
            // chkPreview
            // 
            this.chkPreview.AutoSize = true;
            this.chkPreview.Location = new System.Drawing.Point(12, 92);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.TabIndex = 3;
            this.chkPreview.Text = "Preview";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(40, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(121, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // PrintReportDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(208, 158);
            this.Controls.Add(this.rdoPage);
            this.Controls.Add(this.rdoPlot);
            this.Controls.Add(this.chkData);
            this.Controls.Add(this.chkPreview);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "PrintReportDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rdoPage;
        private System.Windows.Forms.RadioButton rdoPlot;
        private System.Windows.Forms.CheckBox chkData;
        private System.Windows.Forms.CheckBox chkPreview;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
