/*
 * The answer is only the DialogResult set by the three buttons: Enter picks Save Report (Yes) and
 * Escape picks Cancel.
 */
using System;
using System.Windows.Forms;

namespace SyviRixPlus
{
    /// <summary>
    /// Asks how to save a report: Yes saves it as a report, No as a template, Cancel not at all.
    /// </summary>
    public class SaveReportDialog : Form
    {
        public SaveReportDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AutoSize lets the form grow to fit the long prompt label.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnTemplate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(12, 12);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Save this report with its inclinometer and surveys, or as a template for any inclinometer?";
            // 
            // btnReport
            // 
            this.btnReport.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnReport.Location = new System.Drawing.Point(12, 44);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(110, 23);
            this.btnReport.TabIndex = 1;
            this.btnReport.Text = "Save Report";
            // 
            // btnTemplate
            // 
            this.btnTemplate.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnTemplate.Location = new System.Drawing.Point(128, 44);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(110, 23);
            this.btnTemplate.TabIndex = 2;
            this.btnTemplate.Text = "Save Template";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(244, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // SaveReportDialog
            // 
            this.AcceptButton = this.btnReport;
            this.CancelButton = this.btnCancel;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(366, 80);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.btnTemplate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "SaveReportDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save Report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnTemplate;
        private System.Windows.Forms.Button btnCancel;
    }
}
