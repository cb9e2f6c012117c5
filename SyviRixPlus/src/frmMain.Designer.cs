namespace SyviRixPlus
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInstallation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteInstallation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportDMMDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBoringLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClassicCorrection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuApplyTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvInstallations = new System.Windows.Forms.DataGridView();
            this.dgvSurveys = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInstallations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveys)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuInstallation,
            this.mnuSurvey,
            this.mnuReport,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewDatabase,
            this.mnuOpenDatabase,
            this.toolStripSeparator2,
            this.mnuImportFile,
            this.mnuImportDMMDatabase,
            this.toolStripSeparator3,
            this.mnuPrint,
            this.mnuPrintPreview,
            this.mnuSave,
            this.mnuSaveAs,
            this.toolStripSeparator1,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuNewDatabase
            // 
            this.mnuNewDatabase.Name = "mnuNewDatabase";
            this.mnuNewDatabase.Size = new System.Drawing.Size(160, 22);
            this.mnuNewDatabase.Text = "&New Database...";
            this.mnuNewDatabase.Click += new System.EventHandler(this.mnuNewDatabase_Click);
            // 
            // mnuOpenDatabase
            // 
            this.mnuOpenDatabase.Name = "mnuOpenDatabase";
            this.mnuOpenDatabase.Size = new System.Drawing.Size(160, 22);
            this.mnuOpenDatabase.Text = "&Open Database...";
            this.mnuOpenDatabase.Click += new System.EventHandler(this.mnuOpenDatabase_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(160, 22);
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuInstallation
            // 
            this.mnuInstallation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteInstallation,
            this.mnuBoringLog});
            this.mnuInstallation.Name = "mnuInstallation";
            this.mnuInstallation.Size = new System.Drawing.Size(77, 20);
            this.mnuInstallation.Text = "&Installation";
            // 
            // mnuDeleteInstallation
            // 
            this.mnuDeleteInstallation.Name = "mnuDeleteInstallation";
            this.mnuDeleteInstallation.Size = new System.Drawing.Size(107, 22);
            this.mnuDeleteInstallation.Text = "&Delete";
            this.mnuDeleteInstallation.Click += new System.EventHandler(this.mnuDeleteInstallation_Click);
            // 
            // mnuSurvey
            // 
            this.mnuSurvey.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewSurvey,
            this.mnuEditSurvey,
            this.mnuDeleteSurvey,
            this.mnuClassicCorrection});
            this.mnuSurvey.Name = "mnuSurvey";
            this.mnuSurvey.Size = new System.Drawing.Size(55, 20);
            this.mnuSurvey.Text = "&Survey";
            // 
            // mnuNewSurvey
            // 
            this.mnuNewSurvey.Name = "mnuNewSurvey";
            this.mnuNewSurvey.Size = new System.Drawing.Size(107, 22);
            this.mnuNewSurvey.Text = "&New...";
            this.mnuNewSurvey.Click += new System.EventHandler(this.mnuNewSurvey_Click);
            // 
            // mnuEditSurvey
            // 
            this.mnuEditSurvey.Name = "mnuEditSurvey";
            this.mnuEditSurvey.Size = new System.Drawing.Size(107, 22);
            this.mnuEditSurvey.Text = "&Edit...";
            this.mnuEditSurvey.Click += new System.EventHandler(this.mnuEditSurvey_Click);
            // 
            // mnuDeleteSurvey
            // 
            this.mnuDeleteSurvey.Name = "mnuDeleteSurvey";
            this.mnuDeleteSurvey.Size = new System.Drawing.Size(107, 22);
            this.mnuDeleteSurvey.Text = "&Delete";
            this.mnuDeleteSurvey.Click += new System.EventHandler(this.mnuDeleteSurvey_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLicense});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuLicense
            // 
            this.mnuLicense.Name = "mnuLicense";
            this.mnuLicense.Size = new System.Drawing.Size(122, 22);
            this.mnuLicense.Text = "&License...";
            this.mnuLicense.Click += new System.EventHandler(this.mnuLicense_Click);
            // 
            // mnuImportFile
            // 
            this.mnuImportFile.Name = "mnuImportFile";
            this.mnuImportFile.Text = "&Import File...";
            this.mnuImportFile.Click += new System.EventHandler(this.mnuImportFile_Click);
            // 
            // mnuImportDMMDatabase
            // 
            this.mnuImportDMMDatabase.Name = "mnuImportDMMDatabase";
            this.mnuImportDMMDatabase.Text = "Import &DMM Database...";
            this.mnuImportDMMDatabase.Click += new System.EventHandler(this.mnuImportDMMDatabase_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Text = "&Print...";
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            // 
            // mnuPrintPreview
            // 
            this.mnuPrintPreview.Name = "mnuPrintPreview";
            this.mnuPrintPreview.Text = "Print Pre&view...";
            this.mnuPrintPreview.Click += new System.EventHandler(this.mnuPrintPreview_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Text = "&Save";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Text = "Save &As...";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // mnuBoringLog
            // 
            this.mnuBoringLog.Name = "mnuBoringLog";
            this.mnuBoringLog.Text = "&Boring Log...";
            this.mnuBoringLog.Click += new System.EventHandler(this.mnuBoringLog_Click);
            // 
            // mnuClassicCorrection
            // 
            this.mnuClassicCorrection.Name = "mnuClassicCorrection";
            this.mnuClassicCorrection.Text = "&Classic Depth Correction...";
            this.mnuClassicCorrection.Click += new System.EventHandler(this.mnuClassicCorrection_Click);
            // 
            // mnuNewReport
            // 
            this.mnuNewReport.Name = "mnuNewReport";
            this.mnuNewReport.Text = "&New...";
            this.mnuNewReport.Click += new System.EventHandler(this.mnuNewReport_Click);
            // 
            // mnuOpenReport
            // 
            this.mnuOpenReport.Name = "mnuOpenReport";
            this.mnuOpenReport.Text = "&Open...";
            this.mnuOpenReport.Click += new System.EventHandler(this.mnuOpenReport_Click);
            // 
            // mnuApplyTemplate
            // 
            this.mnuApplyTemplate.Name = "mnuApplyTemplate";
            this.mnuApplyTemplate.Text = "&Apply Template...";
            this.mnuApplyTemplate.Click += new System.EventHandler(this.mnuApplyTemplate_Click);
            // 
            // mnuReport
            // 
            this.mnuReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewReport,
            this.mnuOpenReport,
            this.mnuApplyTemplate});
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Text = "&Report";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvInstallations);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvSurveys);
            this.splitContainer1.Size = new System.Drawing.Size(320, 637);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 1;
            // 
            // dgvInstallations
            // 
            this.dgvInstallations.AllowUserToAddRows = false;
            this.dgvInstallations.AllowUserToDeleteRows = false;
            this.dgvInstallations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvInstallations.MultiSelect = false;
            this.dgvInstallations.Name = "dgvInstallations";
            this.dgvInstallations.ReadOnly = true;
            this.dgvInstallations.RowHeadersVisible = false;
            this.dgvInstallations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInstallations.TabIndex = 0;
            this.dgvInstallations.SelectionChanged += new System.EventHandler(this.dgvInstallations_SelectionChanged);
            // 
            // dgvSurveys
            // 
            this.dgvSurveys.AllowUserToAddRows = false;
            this.dgvSurveys.AllowUserToDeleteRows = false;
            this.dgvSurveys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSurveys.MultiSelect = false;
            this.dgvSurveys.Name = "dgvSurveys";
            this.dgvSurveys.ReadOnly = true;
            this.dgvSurveys.RowHeadersVisible = false;
            this.dgvSurveys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSurveys.TabIndex = 0;
            this.dgvSurveys.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mnuEditSurvey_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SyviRixPlus";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInstallations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveys)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuNewDatabase;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenDatabase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuInstallation;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteInstallation;
        private System.Windows.Forms.ToolStripMenuItem mnuSurvey;
        private System.Windows.Forms.ToolStripMenuItem mnuNewSurvey;
        private System.Windows.Forms.ToolStripMenuItem mnuEditSurvey;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteSurvey;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuLicense;
        private System.Windows.Forms.ToolStripMenuItem mnuImportFile;
        private System.Windows.Forms.ToolStripMenuItem mnuImportDMMDatabase;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuBoringLog;
        private System.Windows.Forms.ToolStripMenuItem mnuClassicCorrection;
        private System.Windows.Forms.ToolStripMenuItem mnuNewReport;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenReport;
        private System.Windows.Forms.ToolStripMenuItem mnuApplyTemplate;
        private System.Windows.Forms.ToolStripMenuItem mnuReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvInstallations;
        private System.Windows.Forms.DataGridView dgvSurveys;
    }
}
