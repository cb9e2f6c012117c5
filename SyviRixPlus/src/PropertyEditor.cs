/*
 * Hosts a resizable property grid with one OK button that is both accept and cancel button, so
 * Enter, Escape and the button all close the form with OK.
 */
using System;
using System.Windows.Forms;

namespace SyviRixPlus
{
    /// <summary>
    /// Shows any object (a chart label, a report) in a property grid. Changes go straight into the
    /// object; the caller redraws after ShowDialog returns.
    /// </summary>
    public class PropertyEditor : Form
    {
        public PropertyEditor(object target)
        {
            InitializeComponent();
            this.pgObject.SelectedObject = target;
        }

        private void InitializeComponent()
        {
            this.pgObject = new System.Windows.Forms.PropertyGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pgObject
            // 
            this.pgObject.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pgObject.Location = new System.Drawing.Point(8, 8);
            this.pgObject.Name = "pgObject";
            this.pgObject.Size = new System.Drawing.Size(376, 400);
            this.pgObject.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(309, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // PropertyEditor
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(392, 450);
            this.Controls.Add(this.pgObject);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "PropertyEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PropertyGrid pgObject;
        private System.Windows.Forms.Button btnOK;
    }
}
