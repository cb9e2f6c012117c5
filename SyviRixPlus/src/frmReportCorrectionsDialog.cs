/*
 * Edits the correction values of one survey record, which the report's database object looks up by
 * SurveyID. Load copies the survey's date and its eight values (translation, bias shift, rotation
 * and sensitivity, each for A and B) into read-only or numeric controls. OK and Apply both call
 * saveValues, which copies the controls back into the same survey object and writes it to the
 * database. The survey field is the state shared between loading and saving: it is set only in
 * Load, and while it is null, saving does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
namespace SyviRixPlus
{
public class frmReportCorrectionsDialog : System.Windows.Forms.Form
{
	/// <summary>
	/// The constructor does not take this value, so the caller assigns it after constructing the
	/// form.
	/// </summary>
	internal int SurveyID=-1;
	/// <summary>
	/// Stays null until Load runs; saveValues changes this same object in place and passes it back
	/// to the database.
	/// </summary>
	internal SolnoVik.Survey survey;
	internal frmReport reportForm;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnApply;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox txtSurvey;
	private System.Windows.Forms.NumericUpDown nudMoveB;
	private System.Windows.Forms.NumericUpDown nudMoveA;
	private System.Windows.Forms.Label lblSurveyOffsetB;
	private System.Windows.Forms.Label lblSurveyOffsetA;
	private System.Windows.Forms.NumericUpDown nudRotationB;
	private System.Windows.Forms.NumericUpDown nudRotationA;
	private System.Windows.Forms.NumericUpDown nudOffsetB;
	private System.Windows.Forms.NumericUpDown nudOffsetA;
	private System.Windows.Forms.NumericUpDown nudSensitivityB;
	private System.Windows.Forms.NumericUpDown nudSensitivityA;
	private System.Windows.Forms.Label label26;
	private System.Windows.Forms.Label label25;
	private System.Windows.Forms.Label label24;
	private System.Windows.Forms.Label label23;
	private System.Windows.Forms.Label label22;
	private System.Windows.Forms.Label label21;
	public frmReportCorrectionsDialog(frmReport report)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		// All database access and focus handling go through this report, so it must not be null.
		reportForm=report;
	}
	private void frmReportCorrectionsDialog_Load(object sender, System.EventArgs e)
	{
		// SurveyID must be set before the form is shown, because Load reads it. With the default
		// of -1 the lookup is expected to find nothing, which leaves the dialog read-only.
		survey=reportForm.digiDB.GetSurvey(SurveyID);
		if(survey!=null)
		{
			txtSurvey.Text=survey.SurveyDateTime.ToString();
			// Value throws ArgumentOutOfRangeException when the stored figure is outside the
			// control's limits. Examples are rotation outside ±1, a bias shift outside
			// ±179,000,000, and translation or sensitivity outside -100 to 100.
			nudMoveA.Value=(decimal)survey.TranslationA;
			nudMoveB.Value=(decimal)survey.TranslationB;
			nudOffsetA.Value=(decimal)survey.Offset_A;
			nudOffsetB.Value=(decimal)survey.Offset_B;
			nudRotationA.Value=(decimal)survey.Rot_Corr_A;
			nudRotationB.Value=(decimal)survey.Rot_Corr_B;
			nudSensitivityA.Value=(decimal)survey.Sensitivity_A;
			nudSensitivityB.Value=(decimal)survey.Sensitivity_B;
		}
		else
		{
			// Without a survey, OK still closes the dialog, and saveValues does nothing.
			btnApply.Enabled=false;
		}
	}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Owned components are released only on an explicit Dispose; base.Dispose runs in both
		// cases.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	private void btnOK_Click(object sender, System.EventArgs e)
	{
		// If saving throws, Close is never reached and the dialog stays open with the user's
		// edits.
		saveValues();
		this.Close();
	}
	private void btnApply_Click(object sender, System.EventArgs e)
	{
		saveValues();
		// Apply keeps this TopMost dialog open and brings the report forward, so further edits can
		// follow.
		reportForm.Activate();
	}
	private void saveValues()
	{
		if(survey==null)
			return;
		// All eight fields are overwritten, including ones left untouched, with the values Load
		// put in the controls.
		survey.TranslationA=(double)nudMoveA.Value;
		survey.TranslationB=(double)nudMoveB.Value;
		survey.Offset_A=(double)nudOffsetA.Value;
		survey.Offset_B=(double)nudOffsetB.Value;
		survey.Rot_Corr_A=(double)nudRotationA.Value;
		survey.Rot_Corr_B=(double)nudRotationB.Value;
		survey.Sensitivity_A=(double)nudSensitivityA.Value;
		survey.Sensitivity_B=(double)nudSensitivityB.Value;
		// The record is written once, after every field has been set.
		reportForm.digiDB.UpdateSurveyRecord(survey);

	}
	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtSurvey = new System.Windows.Forms.TextBox();
			this.nudMoveB = new System.Windows.Forms.NumericUpDown();
			this.nudMoveA = new System.Windows.Forms.NumericUpDown();
			this.lblSurveyOffsetB = new System.Windows.Forms.Label();
			this.lblSurveyOffsetA = new System.Windows.Forms.Label();
			this.nudRotationB = new System.Windows.Forms.NumericUpDown();
			this.nudRotationA = new System.Windows.Forms.NumericUpDown();
			this.nudOffsetB = new System.Windows.Forms.NumericUpDown();
			this.nudOffsetA = new System.Windows.Forms.NumericUpDown();
			this.nudSensitivityB = new System.Windows.Forms.NumericUpDown();
			this.nudSensitivityA = new System.Windows.Forms.NumericUpDown();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudMoveB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMoveA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRotationB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRotationA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffsetB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffsetA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSensitivityB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSensitivityA)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(11, 394);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(120, 25);
			this.btnOK.TabIndex = 46;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(150, 394);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(120, 25);
			this.btnApply.TabIndex = 47;
			this.btnApply.Text = "&Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 17);
			this.label1.TabIndex = 48;
			this.label1.Text = "Survey:";
			// 
			// txtSurvey
			// 
			this.txtSurvey.Location = new System.Drawing.Point(115, 6);
			this.txtSurvey.Name = "txtSurvey";
			this.txtSurvey.ReadOnly = true;
			this.txtSurvey.Size = new System.Drawing.Size(155, 22);
			this.txtSurvey.TabIndex = 49;
			// 
			// nudMoveB
			// 
			this.nudMoveB.DecimalPlaces = 3;
			this.nudMoveB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudMoveB.Location = new System.Drawing.Point(114, 316);
			this.nudMoveB.Margin = new System.Windows.Forms.Padding(4);
			this.nudMoveB.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudMoveB.Name = "nudMoveB";
			this.nudMoveB.Size = new System.Drawing.Size(160, 22);
			this.nudMoveB.TabIndex = 65;
			// 
			// nudMoveA
			// 
			this.nudMoveA.DecimalPlaces = 3;
			this.nudMoveA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudMoveA.Location = new System.Drawing.Point(114, 284);
			this.nudMoveA.Margin = new System.Windows.Forms.Padding(4);
			this.nudMoveA.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudMoveA.Name = "nudMoveA";
			this.nudMoveA.Size = new System.Drawing.Size(160, 22);
			this.nudMoveA.TabIndex = 63;
			// 
			// lblSurveyOffsetB
			// 
			this.lblSurveyOffsetB.AutoSize = true;
			this.lblSurveyOffsetB.Location = new System.Drawing.Point(7, 318);
			this.lblSurveyOffsetB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblSurveyOffsetB.Name = "lblSurveyOffsetB";
			this.lblSurveyOffsetB.Size = new System.Drawing.Size(100, 17);
			this.lblSurveyOffsetB.TabIndex = 64;
			this.lblSurveyOffsetB.Text = "Translation  B:";
			// 
			// lblSurveyOffsetA
			// 
			this.lblSurveyOffsetA.AutoSize = true;
			this.lblSurveyOffsetA.Location = new System.Drawing.Point(7, 286);
			this.lblSurveyOffsetA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblSurveyOffsetA.Name = "lblSurveyOffsetA";
			this.lblSurveyOffsetA.Size = new System.Drawing.Size(100, 17);
			this.lblSurveyOffsetA.TabIndex = 62;
			this.lblSurveyOffsetA.Text = "Translation  A:";
			// 
			// nudRotationB
			// 
			this.nudRotationB.DecimalPlaces = 4;
			this.nudRotationB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
			this.nudRotationB.Location = new System.Drawing.Point(114, 252);
			this.nudRotationB.Margin = new System.Windows.Forms.Padding(4);
			this.nudRotationB.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudRotationB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.nudRotationB.Name = "nudRotationB";
			this.nudRotationB.Size = new System.Drawing.Size(160, 22);
			this.nudRotationB.TabIndex = 61;
			// 
			// nudRotationA
			// 
			this.nudRotationA.DecimalPlaces = 4;
			this.nudRotationA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
			this.nudRotationA.Location = new System.Drawing.Point(114, 220);
			this.nudRotationA.Margin = new System.Windows.Forms.Padding(4);
			this.nudRotationA.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudRotationA.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.nudRotationA.Name = "nudRotationA";
			this.nudRotationA.Size = new System.Drawing.Size(160, 22);
			this.nudRotationA.TabIndex = 59;
			// 
			// nudOffsetB
			// 
			this.nudOffsetB.DecimalPlaces = 1;
			this.nudOffsetB.Location = new System.Drawing.Point(114, 188);
			this.nudOffsetB.Margin = new System.Windows.Forms.Padding(4);
			this.nudOffsetB.Maximum = new decimal(new int[] {
            179000000,
            0,
            0,
            0});
			this.nudOffsetB.Minimum = new decimal(new int[] {
            179000000,
            0,
            0,
            -2147483648});
			this.nudOffsetB.Name = "nudOffsetB";
			this.nudOffsetB.Size = new System.Drawing.Size(160, 22);
			this.nudOffsetB.TabIndex = 57;
			// 
			// nudOffsetA
			// 
			this.nudOffsetA.DecimalPlaces = 1;
			this.nudOffsetA.Location = new System.Drawing.Point(114, 156);
			this.nudOffsetA.Margin = new System.Windows.Forms.Padding(4);
			this.nudOffsetA.Maximum = new decimal(new int[] {
            179000000,
            0,
            0,
            0});
			this.nudOffsetA.Minimum = new decimal(new int[] {
            179000000,
            0,
            0,
            -2147483648});
			this.nudOffsetA.Name = "nudOffsetA";
			this.nudOffsetA.Size = new System.Drawing.Size(160, 22);
			this.nudOffsetA.TabIndex = 55;
			// 
			// nudSensitivityB
			// 
			this.nudSensitivityB.DecimalPlaces = 3;
			this.nudSensitivityB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.nudSensitivityB.Location = new System.Drawing.Point(115, 124);
			this.nudSensitivityB.Margin = new System.Windows.Forms.Padding(4);
			this.nudSensitivityB.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudSensitivityB.Name = "nudSensitivityB";
			this.nudSensitivityB.Size = new System.Drawing.Size(160, 22);
			this.nudSensitivityB.TabIndex = 53;
			this.nudSensitivityB.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			// 
			// nudSensitivityA
			// 
			this.nudSensitivityA.DecimalPlaces = 3;
			this.nudSensitivityA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.nudSensitivityA.Location = new System.Drawing.Point(115, 92);
			this.nudSensitivityA.Margin = new System.Windows.Forms.Padding(4);
			this.nudSensitivityA.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudSensitivityA.Name = "nudSensitivityA";
			this.nudSensitivityA.Size = new System.Drawing.Size(160, 22);
			this.nudSensitivityA.TabIndex = 51;
			this.nudSensitivityA.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(7, 254);
			this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(78, 17);
			this.label26.TabIndex = 60;
			this.label26.Text = "Rotation B:";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(7, 222);
			this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(78, 17);
			this.label25.TabIndex = 58;
			this.label25.Text = "Rotation A:";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(7, 190);
			this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(84, 17);
			this.label24.TabIndex = 56;
			this.label24.Text = "Bias Shift B:";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(7, 158);
			this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(84, 17);
			this.label23.TabIndex = 54;
			this.label23.Text = "Bias Shift A:";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(7, 126);
			this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(88, 17);
			this.label22.TabIndex = 52;
			this.label22.Text = "Sensitivity B:";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(7, 94);
			this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(88, 17);
			this.label21.TabIndex = 50;
			this.label21.Text = "Sensitivity A:";
			// 
			// frmReportCorrectionsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(282, 431);
			this.Controls.Add(this.nudMoveB);
			this.Controls.Add(this.nudMoveA);
			this.Controls.Add(this.lblSurveyOffsetB);
			this.Controls.Add(this.lblSurveyOffsetA);
			this.Controls.Add(this.nudRotationB);
			this.Controls.Add(this.nudRotationA);
			this.Controls.Add(this.nudOffsetB);
			this.Controls.Add(this.nudOffsetA);
			this.Controls.Add(this.nudSensitivityB);
			this.Controls.Add(this.nudSensitivityA);
			this.Controls.Add(this.label26);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.label24);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.txtSurvey);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnOK);
			this.Name = "frmReportCorrectionsDialog";
			this.Text = "Enter Corrections";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmReportCorrectionsDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudMoveB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMoveA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRotationB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRotationA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffsetB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffsetA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSensitivityB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSensitivityA)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

	}
	#endregion
}
}
