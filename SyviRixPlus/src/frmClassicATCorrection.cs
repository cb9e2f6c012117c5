/*
 * Builds a corrected copy of one inclinometer survey, with its readings shifted by a depth offset
 * of up to one reading spacing, and stores it beside the original. The two-argument constructor
 * loads the instrument and its inclinometer surveys into the form. Load then sizes the offset box
 * from the instrument's depth interval, and OK turns the offset and the direction into a signed
 * value for CorrectData. CorrectData copies the survey's settings, blends each reading with a
 * neighbouring record by the offset's share of the spacing, and saves the result, asking before it
 * overwrites.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelteVio;

namespace SyviRixPlus
{
    public class frmClassicATCorrection : Form
    {
        /// <summary>
        /// Set only by LoadSurveys and read by Load and CorrectData. While it is null, Load leaves
        /// the offset box at its designer settings.
        /// </summary>
        SolnoVik.Inclinometer inst;
        public SolnoVik.SolnoVikbase DigiDB { get; set; }
        public SolnoVik.Survey TargetSurvey { get; set; }
        public SolnoVik.Survey ExpandedSurvey { get; private set; }

        public frmClassicATCorrection()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chaining to the parameterless constructor builds the controls before LoadSurveys fills
        /// them.
        /// </summary>
        public frmClassicATCorrection(SolnoVik.SolnoVikbase db, SolnoVik.Survey thisSurvey)
            : this()
        {
            DigiDB = db;
            LoadSurveys(thisSurvey);
        }

        private void frmClassicATCorrection_Load(object sender, EventArgs e)
        {
            if (inst != null)
            {
                lblUnits.Text = inst.DepthUnits.ToString();
                if (inst.DepthUnits == SolnoVik.Inclinometer.MeasurementUnits.Feet)
                {
                    nudOffset.DecimalPlaces = 2;
                }
                else
                {
                    nudOffset.DecimalPlaces = 1;
                }
                // Maximum is set before Value because NumericUpDown rejects a Value outside its
                // range. An interval of 2 allows offsets up to 2 and starts at 1.
                nudOffset.Maximum = (decimal)inst.DepthInterval;
                nudOffset.Value = (decimal)(inst.DepthInterval / 2f);
            }
        }

        /// <summary>
        /// Only inclinometer (Digitilt) surveys are offered. If the passed survey is not among them, the last
        /// listed survey is preselected.
        /// </summary>
        private void LoadSurveys(SolnoVik.Survey thisSurvey)
        {
            inst = DigiDB.GetInclinometerWithData(thisSurvey.InstID);
            if (inst != null)
            {
                txtInclinometer.Text = inst.InclinometerName;
                txtSite.Text = inst.Site;

                cboCurrentSurvey.Items.Clear();
                foreach (SolnoVik.Survey s in inst.Surveys)
                {
                    if (s.SurveyType == SolnoVik.Survey.SensorType.Inclinometer)
                    {
                        cboCurrentSurvey.Items.Add(s);
                        // The passed survey is matched by SurveyID rather than by object identity.
                        if (thisSurvey.SurveyID == s.SurveyID) { cboCurrentSurvey.SelectedItem = s; }
                    }
                }

                // With no inclinometer surveys, a placeholder string fills the combo and OK is
                // disabled. CorrectData's as-cast would turn that string into null anyway.
                if (cboCurrentSurvey.Items.Count == 0)
                {
                    btnOK.Enabled = false;
                    cboCurrentSurvey.Items.Add("No Digitilt Surveys to correct");
                    cboCurrentSurvey.SelectedIndex = 0;
                    cboCurrentSurvey.Enabled = false;
                }
                else if (cboCurrentSurvey.SelectedItem == null)
                {
                    cboCurrentSurvey.SelectedIndex = cboCurrentSurvey.Items.Count - 1;
                }
            }
            // Checking rdoDown clears rdoUp, the designer default, because both sit in the same
            // container. Any other Actl_Cnst keeps the upward default.
            if (thisSurvey.Actl_Cnst == 100000) { rdoDown.Checked = true; }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            float offsetValue = (float)nudOffset.Value;
            // Shift up becomes a negative offset, which CorrectData blends toward the previous
            // record. Shift down stays positive and blends toward the next record.
            if (rdoUp.Checked) { offsetValue *= -1; }
            try
            {
                CorrectData(offsetValue);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception theEx)
            {
                MessageBox.Show("An error occurred while trying to apply cable depth correction.", "Depth Correction Error");
                StatusLog.addToStatusLog("Error correcting for Depth Offset: " + theEx, StatusLog.LogLevel.ERROR);
                // A failed correction shows a message and sets Abort; setting DialogResult on a
                // modal form ends ShowDialog with that value.
                DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
        }
        private void CorrectData(float depthOffset)
        {
            SolnoVik.Survey theSurvey = cboCurrentSurvey.SelectedItem as SolnoVik.Survey;
            SolnoVik.Survey newSurvey = new SolnoVik.Survey(inst);
            // The sign picks the neighbour: +1 reads record i+1 and -1 reads record i-1.
            int dirFactor = (depthOffset < 0 ? -1 : 1);
            float multiplier = 1.0f;
            float intervalDist = inst.DepthInterval;

            // A missing selection shows a message and returns before anything is copied or saved.
            if (theSurvey == null) { MessageBox.Show("Missing a survey selection."); return; }
                newSurvey.Actl_Cnst = theSurvey.Actl_Cnst;
                newSurvey.InstID = theSurvey.InstID;
                newSurvey.TranslationA = theSurvey.TranslationA;
                newSurvey.TranslationB = theSurvey.TranslationB;
                newSurvey.Num_Depths = theSurvey.Num_Depths;
                newSurvey.NumPasses = theSurvey.NumPasses;
                newSurvey.Offset_A = theSurvey.Offset_A;
                newSurvey.Offset_B = theSurvey.Offset_B;
                newSurvey.Operator = theSurvey.Operator;
                newSurvey.Rdg_Set = theSurvey.Rdg_Set;
                newSurvey.Rot_Corr_A = theSurvey.Rot_Corr_A;
                newSurvey.Rot_Corr_B = theSurvey.Rot_Corr_B;
                newSurvey.Sensitivity_A = theSurvey.Sensitivity_A;
                newSurvey.Sensitivity_B = theSurvey.Sensitivity_B;
                newSurvey.SensorSN = theSurvey.SensorSN;
                // The copy gets a time one second after the original and points back to it through
                // ReplacesSurvey.
                newSurvey.SurveyDateTime = theSurvey.SurveyDateTime.AddSeconds(1);
                newSurvey.SurveyType = theSurvey.SurveyType;
                newSurvey.ReplacesSurvey = theSurvey.SurveyID;

                List<SolnoVik.SurveyDataRecord> oldData = theSurvey.SurveyData;
                SolnoVik.SurveyDataRecord newData = new SolnoVik.SurveyDataRecord();
                if (dirFactor > 0)
                {
                    // Records are indexed up to Num_Depths, so SurveyData must hold at least that
                    // many entries, ordered so that neighbours in the list are neighbours in
                    // depth.
                    for (int i = 0; i < theSurvey.Num_Depths; i++)
                    {
                        newData = new SolnoVik.SurveyDataRecord();
                        // The last record has no following neighbour, so it is copied unchanged.
                        if (i + dirFactor < theSurvey.Num_Depths)
                        {
                            // we're adding the syviRix2 correction algorithm section
                            intervalDist = Math.Abs(oldData[i].Depth - oldData[i + dirFactor].Depth);
                            // The weight is offset divided by spacing, rounded to 4 places. For
                            // example, an offset of 0.5 over a spacing of 2 gives 0.25. The new
                            // reading is then 0.75 × current + 0.25 × neighbour, so no offset keeps
                            // the reading and a whole spacing gives the neighbour's.
                            multiplier = (float)Math.Round(dirFactor * depthOffset / intervalDist, 4);
                            newData.Depth = oldData[i].Depth;
                            // Example: with a multiplier of 0.25 and A_0 readings of 100 and 103,
                            // 75 + 25.75 = 100.75, which rounds to 101. An exact half such as
                            // 100.5 rounds away from zero to 101, and -100.5 rounds to -101.
                            newData.A_0 = (int)Math.Round((oldData[i].A_0 * (1 - multiplier)) + (oldData[i + dirFactor].A_0 * multiplier), MidpointRounding.AwayFromZero);
                            newData.A_180 = (int)Math.Round((oldData[i].A_180 * (1 - multiplier)) + (oldData[i + dirFactor].A_180 * multiplier), MidpointRounding.AwayFromZero);
                            newData.B_0 = (int)Math.Round((oldData[i].B_0 * (1 - multiplier)) + (oldData[i + dirFactor].B_0 * multiplier), MidpointRounding.AwayFromZero);
                            newData.B_180 = (int)Math.Round((oldData[i].B_180 * (1 - multiplier)) + (oldData[i + dirFactor].B_180 * multiplier), MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            newData.Depth = oldData[i].Depth;
                            newData.A_0 = oldData[i].A_0;
                            newData.A_180 = oldData[i].A_180;
                            newData.B_0 = oldData[i].B_0;
                            newData.B_180 = oldData[i].B_180;
                        }
                        newSurvey.SurveyData.Add(newData);
                    }
                }
                else
                {   // add top record
                    // The top record has no previous neighbour, so it is copied unchanged and the
                    // loop starts at 1.
                    newData.Depth = oldData[0].Depth;
                    newData.A_0 = oldData[0].A_0;
                    newData.A_180 = oldData[0].A_180;
                    newData.B_0 = oldData[0].B_0;
                    newData.B_180 = oldData[0].B_180;
                    newSurvey.SurveyData.Add(newData);
                    
                    // iterate thru old data
                    for (int i = 1; i < theSurvey.Num_Depths; i++)
                    {
                        newData = new SolnoVik.SurveyDataRecord();
                        intervalDist = Math.Abs(oldData[i].Depth - oldData[i + dirFactor].Depth);
                        // Here dirFactor and depthOffset are both negative, so the multiplier
                        // stays positive: an offset of -0.5 over a spacing of 2 gives 0.25, which
                        // weights the previous record by a quarter.
                        multiplier = (float)Math.Round(dirFactor * depthOffset / intervalDist, 4);
                        newData.Depth = oldData[i].Depth;
                        newData.A_0 = (int)Math.Round((oldData[i].A_0 * (1 - multiplier)) + (oldData[i + dirFactor].A_0 * multiplier), MidpointRounding.AwayFromZero);
                        newData.A_180 = (int)Math.Round((oldData[i].A_180 * (1 - multiplier)) + (oldData[i + dirFactor].A_180 * multiplier), MidpointRounding.AwayFromZero);
                        newData.B_0 = (int)Math.Round((oldData[i].B_0 * (1 - multiplier)) + (oldData[i + dirFactor].B_0 * multiplier), MidpointRounding.AwayFromZero);
                        newData.B_180 = (int)Math.Round((oldData[i].B_180 * (1 - multiplier)) + (oldData[i + dirFactor].B_180 * multiplier), MidpointRounding.AwayFromZero);
                        newSurvey.SurveyData.Add(newData);
                    }
                }
                // A false return is taken to mean the survey already exists. On Yes the same
                // survey is added again with the third argument true; on No nothing is saved.
                if (!DigiDB.AddSurvey(newSurvey, inst, false))
                {
                    if (MessageBox.Show(this, "Survey " + newSurvey + " already exists. Overwrite?", "frmClassicATCorrection.CorrectData()", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    { DigiDB.AddSurvey(newSurvey, inst, true); }
                }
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

        /// <summary>
        /// Lays out the controls and wires up Load and the two button handlers. When an instrument
        /// is loaded, Load replaces the offset box's designer maximum and value.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtInclinometer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboCurrentSurvey = new System.Windows.Forms.ComboBox();
            this.rdoUp = new System.Windows.Forms.RadioButton();
            this.rdoDown = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.nudOffset = new System.Windows.Forms.NumericUpDown();
            this.lblUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(156, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(30, 336);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 23);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtInclinometer
            // 
            this.txtInclinometer.Location = new System.Drawing.Point(30, 120);
            this.txtInclinometer.Margin = new System.Windows.Forms.Padding(4);
            this.txtInclinometer.Name = "txtInclinometer";
            this.txtInclinometer.ReadOnly = true;
            this.txtInclinometer.Size = new System.Drawing.Size(246, 22);
            this.txtInclinometer.TabIndex = 19;
            this.txtInclinometer.Text = "txtInclinometer";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 99);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 17);
            this.label3.TabIndex = 18;
            this.label3.Text = "Inclinometer:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 160);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 17);
            this.label2.TabIndex = 20;
            this.label2.Text = "Survey to &Correct:";
            // 
            // txtSite
            // 
            this.txtSite.Location = new System.Drawing.Point(30, 59);
            this.txtSite.Margin = new System.Windows.Forms.Padding(4);
            this.txtSite.Name = "txtSite";
            this.txtSite.ReadOnly = true;
            this.txtSite.Size = new System.Drawing.Size(246, 22);
            this.txtSite.TabIndex = 17;
            this.txtSite.Text = "txtSite";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 38);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "Site:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboCurrentSurvey
            // 
            this.cboCurrentSurvey.FormattingEnabled = true;
            this.cboCurrentSurvey.Location = new System.Drawing.Point(30, 180);
            this.cboCurrentSurvey.Name = "cboCurrentSurvey";
            this.cboCurrentSurvey.Size = new System.Drawing.Size(246, 24);
            this.cboCurrentSurvey.TabIndex = 32;
            // 
            // rdoUp
            // 
            this.rdoUp.AutoSize = true;
            this.rdoUp.Checked = true;
            this.rdoUp.Location = new System.Drawing.Point(30, 227);
            this.rdoUp.Name = "rdoUp";
            this.rdoUp.Size = new System.Drawing.Size(109, 21);
            this.rdoUp.TabIndex = 34;
            this.rdoUp.TabStop = true;
            this.rdoUp.Text = "Shift data &up";
            this.rdoUp.UseVisualStyleBackColor = true;
            // 
            // rdoDown
            // 
            this.rdoDown.AutoSize = true;
            this.rdoDown.Location = new System.Drawing.Point(30, 254);
            this.rdoDown.Name = "rdoDown";
            this.rdoDown.Size = new System.Drawing.Size(126, 21);
            this.rdoDown.TabIndex = 35;
            this.rdoDown.Text = "Shift data &down";
            this.rdoDown.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(251, 17);
            this.label5.TabIndex = 36;
            this.label5.Text = "Adjust a Survey for depth index errors.";
            // 
            // nudOffset
            // 
            this.nudOffset.DecimalPlaces = 1;
            this.nudOffset.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudOffset.Location = new System.Drawing.Point(30, 281);
            this.nudOffset.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudOffset.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudOffset.Name = "nudOffset";
            this.nudOffset.Size = new System.Drawing.Size(68, 22);
            this.nudOffset.TabIndex = 37;
            this.nudOffset.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            // 
            // lblUnits
            // 
            this.lblUnits.AutoSize = true;
            this.lblUnits.Location = new System.Drawing.Point(105, 283);
            this.lblUnits.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(51, 17);
            this.lblUnits.TabIndex = 38;
            this.lblUnits.Text = "Meters";
            this.lblUnits.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmClassicATCorrection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 379);
            this.Controls.Add(this.lblUnits);
            this.Controls.Add(this.nudOffset);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.rdoDown);
            this.Controls.Add(this.rdoUp);
            this.Controls.Add(this.cboCurrentSurvey);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtInclinometer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSite);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClassicATCorrection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Classic - AT Survey Correction";
            this.Load += new System.EventHandler(this.frmClassicATCorrection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtInclinometer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSite;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds Survey objects, or the placeholder string when no survey qualifies. CorrectData
        /// reads the selection back with an as-cast.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCurrentSurvey;
        private System.Windows.Forms.RadioButton rdoUp;
        private System.Windows.Forms.RadioButton rdoDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudOffset;
        private System.Windows.Forms.Label lblUnits;
    }
}
