/*
 * Lets the user pick a source plot and the kinds of settings to copy from it onto one destination
 * plot. Either constructor fills the source list and stores the destination. btnOK_Click then
 * reads the selected source and the check boxes and calls one copy method on the destination for
 * each ticked kind, in a fixed order. Copying happens only in btnOK_Click, so Cancel or Esc copies
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyviRixPlus
{
    public class CopyPlotSettingsDialog : Form
    {
        private SolnoVik.Plot destinationPlot;
        /// <summary>
        /// Offers every plot in the list except the destination itself and preselects the first
        /// one. If the list holds only the destination, the combo stays empty and OK shows the
        /// selection prompt instead of copying.
        /// </summary>
        public CopyPlotSettingsDialog(List<SolnoVik.Plot> source, ref SolnoVik.Plot destination)
        {
            // This runs first so that the combo box and label exist before they are filled.
            InitializeComponent();
            if (source == null || destination == null)
            {
                throw new ArgumentNullException("CopyPlotSettingsDialog was given a null parameter");
            }
            destinationPlot = destination;
            lblDestination.Text = "To: " + destination;
            foreach (SolnoVik.Plot p in source) 
            { if (p != destination) {cboSourcePlot.Items.Add(p);} }
            if (cboSourcePlot.Items.Count > 0) { cboSourcePlot.SelectedIndex = 0; }
        }
        /// <summary>
        /// Fixes the source to one plot, which is also selected. It refuses a source that is the
        /// destination, so a copy never reads from and writes to the same plot.
        /// </summary>
        public CopyPlotSettingsDialog(SolnoVik.Plot source, ref SolnoVik.Plot destination)
        {
            InitializeComponent();
            if (source == null || destination == null)
            {
                throw new ArgumentNullException("CopyPlotSettingsDialog was given a null parameter");
            }
            if (source == destination)
            {
                throw new ArgumentException("CopyPlotSettingsDialog(): Cannot copy a Plot onto itself.");
            }
            destinationPlot = destination;
            cboSourcePlot.Items.Add(source);
            cboSourcePlot.SelectedItem = source;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            SolnoVik.Plot sourcePlot = cboSourcePlot.SelectedItem as SolnoVik.Plot;
            // With no selection the dialog stays open and DialogResult stays unset.
            if (sourcePlot == null)
            {
                MessageBox.Show("Please select a source Plot to copy from.");
                return;
            }

            // Each ticked box makes one copy call on the destination with the chosen source, in
            // this order.
            if (chkAnnotations.Checked) { destinationPlot.copyAnnotations(sourcePlot); }
            if (chkScales.Checked) { destinationPlot.copyScales(sourcePlot); }
            if (chkSurveySelections.Checked) { destinationPlot.copySurveySelections(sourcePlot); }
            if (chkZones.Checked) { destinationPlot.copyZones(sourcePlot); }
            if (chkCorrectionSettings.Checked) { destinationPlot.CopyCorrectionSettings(sourcePlot); }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The button's own DialogResult and the form's CancelButton setting also give Cancel, so
        /// Esc ends the dialog the same way without copying.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkScales = new System.Windows.Forms.CheckBox();
            this.chkZones = new System.Windows.Forms.CheckBox();
            this.chkSurveySelections = new System.Windows.Forms.CheckBox();
            this.chkAnnotations = new System.Windows.Forms.CheckBox();
            this.cboSourcePlot = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDestination = new System.Windows.Forms.Label();
            this.chkCorrectionSettings = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(163, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Copy these plot settings:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(19, 237);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 237);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkScales
            // 
            this.chkScales.AutoSize = true;
            this.chkScales.Location = new System.Drawing.Point(15, 41);
            this.chkScales.Name = "chkScales";
            this.chkScales.Size = new System.Drawing.Size(72, 21);
            this.chkScales.TabIndex = 3;
            this.chkScales.Text = "Scales";
            this.chkScales.UseVisualStyleBackColor = true;
            // 
            // chkZones
            // 
            this.chkZones.AutoSize = true;
            this.chkZones.Location = new System.Drawing.Point(15, 78);
            this.chkZones.Name = "chkZones";
            this.chkZones.Size = new System.Drawing.Size(70, 21);
            this.chkZones.TabIndex = 5;
            this.chkZones.Text = "Zones";
            this.chkZones.UseVisualStyleBackColor = true;
            // 
            // chkSurveySelections
            // 
            this.chkSurveySelections.AutoSize = true;
            this.chkSurveySelections.Location = new System.Drawing.Point(132, 78);
            this.chkSurveySelections.Name = "chkSurveySelections";
            this.chkSurveySelections.Size = new System.Drawing.Size(143, 21);
            this.chkSurveySelections.TabIndex = 6;
            this.chkSurveySelections.Text = "Survey Selections";
            this.chkSurveySelections.UseVisualStyleBackColor = true;
            // 
            // chkAnnotations
            // 
            this.chkAnnotations.AutoSize = true;
            this.chkAnnotations.Location = new System.Drawing.Point(15, 116);
            this.chkAnnotations.Name = "chkAnnotations";
            this.chkAnnotations.Size = new System.Drawing.Size(105, 21);
            this.chkAnnotations.TabIndex = 7;
            this.chkAnnotations.Text = "Annotations";
            this.chkAnnotations.UseVisualStyleBackColor = true;
            this.chkAnnotations.Visible = false;
            // 
            // cboSourcePlot
            // 
            this.cboSourcePlot.FormattingEnabled = true;
            this.cboSourcePlot.Location = new System.Drawing.Point(66, 158);
            this.cboSourcePlot.Name = "cboSourcePlot";
            this.cboSourcePlot.Size = new System.Drawing.Size(209, 24);
            this.cboSourcePlot.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 158);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "From:";
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(16, 196);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(29, 17);
            this.lblDestination.TabIndex = 10;
            this.lblDestination.Text = "To:";
            // 
            // chkCorrectionSettings
            // 
            this.chkCorrectionSettings.AutoSize = true;
            this.chkCorrectionSettings.Location = new System.Drawing.Point(132, 41);
            this.chkCorrectionSettings.Name = "chkCorrectionSettings";
            this.chkCorrectionSettings.Size = new System.Drawing.Size(150, 21);
            this.chkCorrectionSettings.TabIndex = 4;
            this.chkCorrectionSettings.Text = "Correction Settings";
            this.chkCorrectionSettings.UseVisualStyleBackColor = true;
            // 
            // CopyPlotSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.Controls.Add(this.chkCorrectionSettings);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboSourcePlot);
            this.Controls.Add(this.chkAnnotations);
            this.Controls.Add(this.chkSurveySelections);
            this.Controls.Add(this.chkZones);
            this.Controls.Add(this.chkScales);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Name = "CopyPlotSettingsDialog";
            this.Text = "Copy Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkScales;
        private System.Windows.Forms.CheckBox chkZones;
        private System.Windows.Forms.CheckBox chkSurveySelections;
        private System.Windows.Forms.CheckBox chkAnnotations;
        /// <summary>
        /// Holds Plot objects, so the list shows each plot's ToString text. btnOK_Click reads the
        /// selection back as a Plot.
        /// </summary>
        private System.Windows.Forms.ComboBox cboSourcePlot;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.CheckBox chkCorrectionSettings;
    }
}
