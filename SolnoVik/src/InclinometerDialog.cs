/*
 * Builds a fixed layout of a property grid above OK and Cancel buttons, with Enter and Escape
 * mapped to them; the caller reads the outcome from DialogResult.
 */
using System;
using System.Windows.Forms;

namespace SolnoVik
{
    /// <summary>
    /// Edits an installation's properties in a property grid. The grid writes straight into the
    /// Inclinometer it was given, so the importers go on with the edited object; Cancel only tells
    /// them to stop.
    /// </summary>
    public class InclinometerDialog : Form
    {
        public InclinometerDialog(Inclinometer inst)
        {
            InitializeComponent();
            // The title joins the site and installation name, so a null inst throws here before
            // the grid is bound.
            this.Text = "Inclinometer " + inst.Site + " " + inst.InclinometerName;
            this.pgInclinometer.SelectedObject = inst;
        }

        private void InitializeComponent()
        {
            this.pgInclinometer = new System.Windows.Forms.PropertyGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pgInclinometer
            // 
            this.pgInclinometer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pgInclinometer.Location = new System.Drawing.Point(8, 8);
            this.pgInclinometer.Name = "pgInclinometer";
            this.pgInclinometer.Size = new System.Drawing.Size(376, 400);
            this.pgInclinometer.TabIndex = 0;
            this.pgInclinometer.ToolbarVisible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(228, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(309, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // InclinometerDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 450);
            this.Controls.Add(this.pgInclinometer);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "InclinometerDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PropertyGrid pgInclinometer;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
