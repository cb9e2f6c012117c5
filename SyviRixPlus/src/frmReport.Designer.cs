namespace SyviRixPlus
{
    public partial class frmReport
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.grpPlotSettings = new System.Windows.Forms.GroupBox();
            this.tabProperties = new System.Windows.Forms.TabControl();
            this.tabPlotProperties = new System.Windows.Forms.TabPage();
            this.splitSettings = new System.Windows.Forms.SplitContainer();
            this.pgChart = new System.Windows.Forms.PropertyGrid();
            this.grpCorrections = new System.Windows.Forms.GroupBox();
            this.btnApplyCorrections = new System.Windows.Forms.Button();
            this.lblSelectedSurvey = new System.Windows.Forms.Label();
            this.nudSensitivity = new System.Windows.Forms.NumericUpDown();
            this.nudOffset = new System.Windows.Forms.NumericUpDown();
            this.nudMove = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.nudRotation = new System.Windows.Forms.NumericUpDown();
            this.lblSurveyOffsetA = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tabSurveys = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.nudSkip = new System.Windows.Forms.NumericUpDown();
            this.nudAutoInclude = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvSurveys = new System.Windows.Forms.DataGridView();
            this.DateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Auto = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Exclude = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Initial = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SurveyContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabReportLayout = new System.Windows.Forms.TabPage();
            this.btnTitleBlock = new System.Windows.Forms.Button();
            this.chkShowChartBorders = new System.Windows.Forms.CheckBox();
            this.btnAnno = new System.Windows.Forms.Button();
            this.grpCharts = new System.Windows.Forms.GroupBox();
            this.btnDeleteChart = new System.Windows.Forms.Button();
            this.btnAddChart = new System.Windows.Forms.Button();
            this.btnStackVertical = new System.Windows.Forms.Button();
            this.btnStackHorizontal = new System.Windows.Forms.Button();
            this.btnPageSetup = new System.Windows.Forms.Button();
            this.nudZoom = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.tabChartData = new System.Windows.Forms.TabPage();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.tabViews = new System.Windows.Forms.TabControl();
            this.tabViewReport = new System.Windows.Forms.TabPage();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.pnlChartArea = new System.Windows.Forms.Panel();
            this.ReportChart = new C1.Win.C1Chart.C1Chart();
            this.ChartContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddAnnotation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditAnnotation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteAnnotation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCopyPlotSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDefineZones = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.grpPlotSettings.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.tabPlotProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSettings)).BeginInit();
            this.splitSettings.Panel1.SuspendLayout();
            this.splitSettings.Panel2.SuspendLayout();
            this.splitSettings.SuspendLayout();
            this.grpCorrections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotation)).BeginInit();
            this.tabSurveys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoInclude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveys)).BeginInit();
            this.SurveyContextMenu.SuspendLayout();
            this.tabReportLayout.SuspendLayout();
            this.grpCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoom)).BeginInit();
            this.tabChartData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.tabViews.SuspendLayout();
            this.tabViewReport.SuspendLayout();
            this.pnlPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReportChart)).BeginInit();
            this.ChartContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabViews);
            this.splitContainer1.Size = new System.Drawing.Size(989, 640);
            this.splitContainer1.SplitterDistance = 318;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.btnSave);
            this.splitContainer2.Panel1.Controls.Add(this.btnExport);
            this.splitContainer2.Panel1.Controls.Add(this.btnPrint);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.grpPlotSettings);
            this.splitContainer2.Panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.splitContainer2.Size = new System.Drawing.Size(318, 640);
            this.splitContainer2.SplitterDistance = 54;
            this.splitContainer2.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(199, 11);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 30);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(103, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(90, 30);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(7, 11);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(90, 30);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // grpPlotSettings
            // 
            this.grpPlotSettings.Controls.Add(this.tabProperties);
            this.grpPlotSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPlotSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpPlotSettings.Location = new System.Drawing.Point(0, 6);
            this.grpPlotSettings.Name = "grpPlotSettings";
            this.grpPlotSettings.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.grpPlotSettings.Size = new System.Drawing.Size(316, 574);
            this.grpPlotSettings.TabIndex = 0;
            this.grpPlotSettings.TabStop = false;
            this.grpPlotSettings.Text = "Click on a Chart to edit settings.";
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPlotProperties);
            this.tabProperties.Controls.Add(this.tabSurveys);
            this.tabProperties.Controls.Add(this.tabReportLayout);
            this.tabProperties.Controls.Add(this.tabChartData);
            this.tabProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabProperties.Location = new System.Drawing.Point(3, 25);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tabProperties.Multiline = true;
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.SelectedIndex = 0;
            this.tabProperties.Size = new System.Drawing.Size(310, 546);
            this.tabProperties.TabIndex = 0;
            // 
            // tabPlotProperties
            // 
            this.tabPlotProperties.Controls.Add(this.splitSettings);
            this.tabPlotProperties.Location = new System.Drawing.Point(4, 25);
            this.tabPlotProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tabPlotProperties.Name = "tabPlotProperties";
            this.tabPlotProperties.Padding = new System.Windows.Forms.Padding(4);
            this.tabPlotProperties.Size = new System.Drawing.Size(302, 517);
            this.tabPlotProperties.TabIndex = 1;
            this.tabPlotProperties.Text = "Settings";
            this.tabPlotProperties.UseVisualStyleBackColor = true;
            // 
            // splitSettings
            // 
            this.splitSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSettings.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitSettings.Location = new System.Drawing.Point(4, 4);
            this.splitSettings.Name = "splitSettings";
            this.splitSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitSettings.Panel1
            // 
            this.splitSettings.Panel1.Controls.Add(this.pgChart);
            // 
            // splitSettings.Panel2
            // 
            this.splitSettings.Panel2.Controls.Add(this.grpCorrections);
            this.splitSettings.Size = new System.Drawing.Size(294, 509);
            this.splitSettings.SplitterDistance = 261;
            this.splitSettings.TabIndex = 1;
            // 
            // pgChart
            // 
            this.pgChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pgChart.Location = new System.Drawing.Point(0, 0);
            this.pgChart.Margin = new System.Windows.Forms.Padding(4);
            this.pgChart.Name = "pgChart";
            this.pgChart.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.pgChart.Size = new System.Drawing.Size(294, 261);
            this.pgChart.TabIndex = 1;
            this.pgChart.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgChart_PropertyValueChanged);
            this.pgChart.SelectedObjectsChanged += new System.EventHandler(this.pgChart_SelectedObjectsChanged);
            // 
            // grpCorrections
            // 
            this.grpCorrections.Controls.Add(this.btnApplyCorrections);
            this.grpCorrections.Controls.Add(this.lblSelectedSurvey);
            this.grpCorrections.Controls.Add(this.nudSensitivity);
            this.grpCorrections.Controls.Add(this.nudOffset);
            this.grpCorrections.Controls.Add(this.nudMove);
            this.grpCorrections.Controls.Add(this.label25);
            this.grpCorrections.Controls.Add(this.label21);
            this.grpCorrections.Controls.Add(this.nudRotation);
            this.grpCorrections.Controls.Add(this.lblSurveyOffsetA);
            this.grpCorrections.Controls.Add(this.label23);
            this.grpCorrections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpCorrections.Enabled = false;
            this.grpCorrections.Location = new System.Drawing.Point(0, 0);
            this.grpCorrections.Name = "grpCorrections";
            this.grpCorrections.Size = new System.Drawing.Size(294, 244);
            this.grpCorrections.TabIndex = 0;
            this.grpCorrections.TabStop = false;
            this.grpCorrections.Text = "Survey Corrections";
            // 
            // btnApplyCorrections
            // 
            this.btnApplyCorrections.Location = new System.Drawing.Point(17, 211);
            this.btnApplyCorrections.Name = "btnApplyCorrections";
            this.btnApplyCorrections.Size = new System.Drawing.Size(261, 27);
            this.btnApplyCorrections.TabIndex = 2;
            this.btnApplyCorrections.Text = "&Apply";
            this.btnApplyCorrections.UseVisualStyleBackColor = true;
            this.btnApplyCorrections.Click += new System.EventHandler(this.btnApplyCorrections_Click);
            // 
            // lblSelectedSurvey
            // 
            this.lblSelectedSurvey.AutoSize = true;
            this.lblSelectedSurvey.Location = new System.Drawing.Point(13, 35);
            this.lblSelectedSurvey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelectedSurvey.Name = "lblSelectedSurvey";
            this.lblSelectedSurvey.Size = new System.Drawing.Size(216, 17);
            this.lblSelectedSurvey.TabIndex = 80;
            this.lblSelectedSurvey.Text = "Click a chart line to select Survey";
            // 
            // nudSensitivity
            // 
            this.nudSensitivity.DecimalPlaces = 3;
            this.nudSensitivity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
            this.nudSensitivity.Location = new System.Drawing.Point(118, 79);
            this.nudSensitivity.Margin = new System.Windows.Forms.Padding(4);
            this.nudSensitivity.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudSensitivity.Name = "nudSensitivity";
            this.nudSensitivity.Size = new System.Drawing.Size(160, 22);
            this.nudSensitivity.TabIndex = 67;
            this.nudSensitivity.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // nudOffset
            // 
            this.nudOffset.DecimalPlaces = 1;
            this.nudOffset.Location = new System.Drawing.Point(118, 109);
            this.nudOffset.Margin = new System.Windows.Forms.Padding(4);
            this.nudOffset.Maximum = new decimal(new int[] {
            179000000,
            0,
            0,
            0});
            this.nudOffset.Minimum = new decimal(new int[] {
            179000000,
            0,
            0,
            -2147483648});
            this.nudOffset.Name = "nudOffset";
            this.nudOffset.Size = new System.Drawing.Size(160, 22);
            this.nudOffset.TabIndex = 71;
            // 
            // nudMove
            // 
            this.nudMove.DecimalPlaces = 3;
            this.nudMove.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMove.Location = new System.Drawing.Point(118, 169);
            this.nudMove.Margin = new System.Windows.Forms.Padding(4);
            this.nudMove.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudMove.Name = "nudMove";
            this.nudMove.Size = new System.Drawing.Size(160, 22);
            this.nudMove.TabIndex = 79;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(14, 141);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(65, 17);
            this.label25.TabIndex = 74;
            this.label25.Text = "Rotation:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(13, 81);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(75, 17);
            this.label21.TabIndex = 66;
            this.label21.Text = "Sensitivity:";
            // 
            // nudRotation
            // 
            this.nudRotation.DecimalPlaces = 4;
            this.nudRotation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.nudRotation.Location = new System.Drawing.Point(118, 139);
            this.nudRotation.Margin = new System.Windows.Forms.Padding(4);
            this.nudRotation.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRotation.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudRotation.Name = "nudRotation";
            this.nudRotation.Size = new System.Drawing.Size(160, 22);
            this.nudRotation.TabIndex = 75;
            // 
            // lblSurveyOffsetA
            // 
            this.lblSurveyOffsetA.AutoSize = true;
            this.lblSurveyOffsetA.Location = new System.Drawing.Point(14, 171);
            this.lblSurveyOffsetA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSurveyOffsetA.Name = "lblSurveyOffsetA";
            this.lblSurveyOffsetA.Size = new System.Drawing.Size(83, 17);
            this.lblSurveyOffsetA.TabIndex = 78;
            this.lblSurveyOffsetA.Text = "Translation:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(14, 111);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(71, 17);
            this.label23.TabIndex = 70;
            this.label23.Text = "Bias Shift:";
            // 
            // tabSurveys
            // 
            this.tabSurveys.Controls.Add(this.splitContainer3);
            this.tabSurveys.Location = new System.Drawing.Point(4, 25);
            this.tabSurveys.Margin = new System.Windows.Forms.Padding(4);
            this.tabSurveys.Name = "tabSurveys";
            this.tabSurveys.Padding = new System.Windows.Forms.Padding(4);
            this.tabSurveys.Size = new System.Drawing.Size(302, 517);
            this.tabSurveys.TabIndex = 2;
            this.tabSurveys.Text = "Surveys";
            this.tabSurveys.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Location = new System.Drawing.Point(4, 4);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.label3);
            this.splitContainer3.Panel1.Controls.Add(this.nudSkip);
            this.splitContainer3.Panel1.Controls.Add(this.nudAutoInclude);
            this.splitContainer3.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.dgvSurveys);
            this.splitContainer3.Size = new System.Drawing.Size(294, 509);
            this.splitContainer3.SplitterDistance = 36;
            this.splitContainer3.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(177, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "Skip:";
            this.label3.Visible = false;
            // 
            // nudSkip
            // 
            this.nudSkip.Location = new System.Drawing.Point(222, 6);
            this.nudSkip.Name = "nudSkip";
            this.nudSkip.Size = new System.Drawing.Size(49, 22);
            this.nudSkip.TabIndex = 3;
            this.nudSkip.Visible = false;
            this.nudSkip.ValueChanged += new System.EventHandler(this.nudAutoInclude_ValueChanged);
            // 
            // nudAutoInclude
            // 
            this.nudAutoInclude.Location = new System.Drawing.Point(99, 6);
            this.nudAutoInclude.Name = "nudAutoInclude";
            this.nudAutoInclude.Size = new System.Drawing.Size(53, 22);
            this.nudAutoInclude.TabIndex = 2;
            this.nudAutoInclude.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudAutoInclude.ValueChanged += new System.EventHandler(this.nudAutoInclude_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "Auto Include:";
            // 
            // dgvSurveys
            // 
            this.dgvSurveys.AllowUserToAddRows = false;
            this.dgvSurveys.AllowUserToDeleteRows = false;
            this.dgvSurveys.AllowUserToResizeRows = false;
            this.dgvSurveys.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurveys.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSurveys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSurveys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DateTime,
            this.Auto,
            this.Include,
            this.Exclude,
            this.Initial});
            this.dgvSurveys.ContextMenuStrip = this.SurveyContextMenu;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSurveys.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSurveys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSurveys.Location = new System.Drawing.Point(0, 0);
            this.dgvSurveys.Margin = new System.Windows.Forms.Padding(4);
            this.dgvSurveys.Name = "dgvSurveys";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurveys.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSurveys.RowHeadersVisible = false;
            this.dgvSurveys.RowTemplate.Height = 24;
            this.dgvSurveys.Size = new System.Drawing.Size(294, 469);
            this.dgvSurveys.TabIndex = 0;
            this.dgvSurveys.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSurveys_CellClick);
            this.dgvSurveys.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSurveys_CellContentClick);
            this.dgvSurveys.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSurveys_CellContentDoubleClick);
            // 
            // DateTime
            // 
            this.DateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DateTime.HeaderText = "Date / Time";
            this.DateTime.MinimumWidth = 150;
            this.DateTime.Name = "DateTime";
            this.DateTime.ReadOnly = true;
            this.DateTime.Width = 150;
            // 
            // Auto
            // 
            this.Auto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Auto.HeaderText = "A";
            this.Auto.Name = "Auto";
            this.Auto.ReadOnly = true;
            this.Auto.Width = 23;
            // 
            // Include
            // 
            this.Include.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Include.HeaderText = "Incl";
            this.Include.Name = "Include";
            this.Include.Width = 35;
            // 
            // Exclude
            // 
            this.Exclude.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Exclude.HeaderText = "Excl";
            this.Exclude.Name = "Exclude";
            this.Exclude.Width = 39;
            // 
            // Initial
            // 
            this.Initial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Initial.HeaderText = "Init";
            this.Initial.Name = "Initial";
            this.Initial.Width = 32;
            // 
            // SurveyContextMenu
            // 
            this.SurveyContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editSurveyToolStripMenuItem});
            this.SurveyContextMenu.Name = "SurveyContextMenu";
            this.SurveyContextMenu.Size = new System.Drawing.Size(152, 28);
            this.SurveyContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.SurveyContextMenu_Opening);
            // 
            // editSurveyToolStripMenuItem
            // 
            this.editSurveyToolStripMenuItem.Name = "editSurveyToolStripMenuItem";
            this.editSurveyToolStripMenuItem.Size = new System.Drawing.Size(151, 24);
            this.editSurveyToolStripMenuItem.Text = "Edit Survey";
            this.editSurveyToolStripMenuItem.Click += new System.EventHandler(this.editSurveyToolStripMenuItem_Click);
            // 
            // tabReportLayout
            // 
            this.tabReportLayout.Controls.Add(this.btnTitleBlock);
            this.tabReportLayout.Controls.Add(this.chkShowChartBorders);
            this.tabReportLayout.Controls.Add(this.btnAnno);
            this.tabReportLayout.Controls.Add(this.grpCharts);
            this.tabReportLayout.Controls.Add(this.btnPageSetup);
            this.tabReportLayout.Controls.Add(this.nudZoom);
            this.tabReportLayout.Controls.Add(this.label1);
            this.tabReportLayout.Location = new System.Drawing.Point(4, 25);
            this.tabReportLayout.Name = "tabReportLayout";
            this.tabReportLayout.Size = new System.Drawing.Size(302, 517);
            this.tabReportLayout.TabIndex = 4;
            this.tabReportLayout.Text = "Layout";
            this.tabReportLayout.UseVisualStyleBackColor = true;
            // 
            // btnTitleBlock
            // 
            this.btnTitleBlock.Location = new System.Drawing.Point(19, 19);
            this.btnTitleBlock.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTitleBlock.Name = "btnTitleBlock";
            this.btnTitleBlock.Size = new System.Drawing.Size(255, 28);
            this.btnTitleBlock.TabIndex = 0;
            this.btnTitleBlock.Text = "Title Block";
            this.btnTitleBlock.UseVisualStyleBackColor = true;
            this.btnTitleBlock.Click += new System.EventHandler(this.btnTitleBlock_Click);
            // 
            // chkShowChartBorders
            // 
            this.chkShowChartBorders.AutoSize = true;
            this.chkShowChartBorders.Checked = true;
            this.chkShowChartBorders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowChartBorders.Location = new System.Drawing.Point(19, 101);
            this.chkShowChartBorders.Name = "chkShowChartBorders";
            this.chkShowChartBorders.Size = new System.Drawing.Size(156, 21);
            this.chkShowChartBorders.TabIndex = 4;
            this.chkShowChartBorders.Text = "Show Chart Borders";
            this.chkShowChartBorders.UseVisualStyleBackColor = true;
            this.chkShowChartBorders.CheckedChanged += new System.EventHandler(this.chkShowChartBorders_CheckedChanged);
            // 
            // btnAnno
            // 
            this.btnAnno.Location = new System.Drawing.Point(19, 373);
            this.btnAnno.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAnno.Name = "btnAnno";
            this.btnAnno.Size = new System.Drawing.Size(133, 28);
            this.btnAnno.TabIndex = 6;
            this.btnAnno.Text = "Report Properties";
            this.btnAnno.UseVisualStyleBackColor = true;
            this.btnAnno.Visible = false;
            this.btnAnno.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // grpCharts
            // 
            this.grpCharts.Controls.Add(this.btnDeleteChart);
            this.grpCharts.Controls.Add(this.btnAddChart);
            this.grpCharts.Controls.Add(this.btnStackVertical);
            this.grpCharts.Controls.Add(this.btnStackHorizontal);
            this.grpCharts.Location = new System.Drawing.Point(3, 138);
            this.grpCharts.Name = "grpCharts";
            this.grpCharts.Size = new System.Drawing.Size(295, 126);
            this.grpCharts.TabIndex = 5;
            this.grpCharts.TabStop = false;
            this.grpCharts.Text = "Chart Layout";
            // 
            // btnDeleteChart
            // 
            this.btnDeleteChart.Location = new System.Drawing.Point(146, 77);
            this.btnDeleteChart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDeleteChart.Name = "btnDeleteChart";
            this.btnDeleteChart.Size = new System.Drawing.Size(125, 28);
            this.btnDeleteChart.TabIndex = 3;
            this.btnDeleteChart.Text = "&Delete Chart";
            this.btnDeleteChart.UseVisualStyleBackColor = true;
            this.btnDeleteChart.Click += new System.EventHandler(this.btnDeleteChart_Click);
            // 
            // btnAddChart
            // 
            this.btnAddChart.Location = new System.Drawing.Point(16, 77);
            this.btnAddChart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAddChart.Name = "btnAddChart";
            this.btnAddChart.Size = new System.Drawing.Size(125, 28);
            this.btnAddChart.TabIndex = 2;
            this.btnAddChart.Text = "&Add Chart";
            this.btnAddChart.UseVisualStyleBackColor = true;
            this.btnAddChart.Click += new System.EventHandler(this.btnAddChart_Click);
            // 
            // btnStackVertical
            // 
            this.btnStackVertical.Location = new System.Drawing.Point(16, 32);
            this.btnStackVertical.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnStackVertical.Name = "btnStackVertical";
            this.btnStackVertical.Size = new System.Drawing.Size(125, 28);
            this.btnStackVertical.TabIndex = 0;
            this.btnStackVertical.Text = "Stack &Vertical";
            this.btnStackVertical.UseVisualStyleBackColor = true;
            this.btnStackVertical.Click += new System.EventHandler(this.btnStackVertical_Click);
            // 
            // btnStackHorizontal
            // 
            this.btnStackHorizontal.Location = new System.Drawing.Point(146, 32);
            this.btnStackHorizontal.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnStackHorizontal.Name = "btnStackHorizontal";
            this.btnStackHorizontal.Size = new System.Drawing.Size(125, 28);
            this.btnStackHorizontal.TabIndex = 1;
            this.btnStackHorizontal.Text = "Stack &Horizontal";
            this.btnStackHorizontal.UseVisualStyleBackColor = true;
            this.btnStackHorizontal.Click += new System.EventHandler(this.btnStackHorizontal_Click);
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Location = new System.Drawing.Point(150, 53);
            this.btnPageSetup.Margin = new System.Windows.Forms.Padding(4);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(125, 28);
            this.btnPageSetup.TabIndex = 3;
            this.btnPageSetup.Text = "&Page Setup";
            this.btnPageSetup.UseVisualStyleBackColor = true;
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // nudZoom
            // 
            this.nudZoom.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudZoom.Location = new System.Drawing.Point(82, 57);
            this.nudZoom.Margin = new System.Windows.Forms.Padding(4);
            this.nudZoom.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nudZoom.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudZoom.Name = "nudZoom";
            this.nudZoom.Size = new System.Drawing.Size(60, 22);
            this.nudZoom.TabIndex = 2;
            this.nudZoom.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudZoom.ValueChanged += new System.EventHandler(this.nudZoom_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 59);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zoom%:";
            // 
            // tabChartData
            // 
            this.tabChartData.Controls.Add(this.dgvData);
            this.tabChartData.Location = new System.Drawing.Point(4, 25);
            this.tabChartData.Margin = new System.Windows.Forms.Padding(4);
            this.tabChartData.Name = "tabChartData";
            this.tabChartData.Padding = new System.Windows.Forms.Padding(4);
            this.tabChartData.Size = new System.Drawing.Size(302, 517);
            this.tabChartData.TabIndex = 3;
            this.tabChartData.Text = "Data";
            this.tabChartData.UseVisualStyleBackColor = true;
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvData.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvData.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(4, 4);
            this.dgvData.Margin = new System.Windows.Forms.Padding(4);
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvData.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgvData.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgvData.RowTemplate.Height = 24;
            this.dgvData.Size = new System.Drawing.Size(294, 509);
            this.dgvData.TabIndex = 0;
            // 
            // tabViews
            // 
            this.tabViews.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.tabViews.Controls.Add(this.tabViewReport);
            this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViews.Location = new System.Drawing.Point(0, 0);
            this.tabViews.Margin = new System.Windows.Forms.Padding(4);
            this.tabViews.Multiline = true;
            this.tabViews.Name = "tabViews";
            this.tabViews.SelectedIndex = 0;
            this.tabViews.Size = new System.Drawing.Size(666, 640);
            this.tabViews.TabIndex = 0;
            // 
            // tabViewReport
            // 
            this.tabViewReport.AutoScroll = true;
            this.tabViewReport.Controls.Add(this.pnlPage);
            this.tabViewReport.Location = new System.Drawing.Point(4, 4);
            this.tabViewReport.Margin = new System.Windows.Forms.Padding(4);
            this.tabViewReport.Name = "tabViewReport";
            this.tabViewReport.Padding = new System.Windows.Forms.Padding(4);
            this.tabViewReport.Size = new System.Drawing.Size(637, 632);
            this.tabViewReport.TabIndex = 0;
            this.tabViewReport.Text = "Report View";
            this.tabViewReport.UseVisualStyleBackColor = true;
            this.tabViewReport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabViewReport_MouseClick);
            // 
            // pnlPage
            // 
            this.pnlPage.BackColor = System.Drawing.Color.White;
            this.pnlPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPage.Controls.Add(this.pnlChartArea);
            this.pnlPage.Location = new System.Drawing.Point(0, 0);
            this.pnlPage.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(351, 472);
            this.pnlPage.TabIndex = 0;
            // 
            // pnlChartArea
            // 
            this.pnlChartArea.Location = new System.Drawing.Point(27, 34);
            this.pnlChartArea.Margin = new System.Windows.Forms.Padding(4);
            this.pnlChartArea.Name = "pnlChartArea";
            this.pnlChartArea.Size = new System.Drawing.Size(285, 405);
            this.pnlChartArea.TabIndex = 0;
            // 
            // ReportChart
            // 
            this.ReportChart.BackColor = System.Drawing.Color.Transparent;
            this.ReportChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReportChart.Location = new System.Drawing.Point(3, 3);
            this.ReportChart.Name = "ReportChart";
            this.ReportChart.PropBag = resources.GetString("ReportChart.PropBag");
            this.ReportChart.Size = new System.Drawing.Size(522, 461);
            this.ReportChart.TabIndex = 1;
            // 
            // ChartContextMenu
            // 
            this.ChartContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddAnnotation,
            this.mnuEditAnnotation,
            this.mnuDeleteAnnotation,
            this.toolStripSeparator1,
            this.mnuCopyPlotSettings,
            this.toolStripSeparator2,
            this.mnuDefineZones});
            this.ChartContextMenu.Name = "ChartMenu";
            this.ChartContextMenu.Size = new System.Drawing.Size(201, 136);
            this.ChartContextMenu.Text = "ChartContextMenu";
            // 
            // mnuAddAnnotation
            // 
            this.mnuAddAnnotation.Name = "mnuAddAnnotation";
            this.mnuAddAnnotation.Size = new System.Drawing.Size(200, 24);
            this.mnuAddAnnotation.Text = "Add Annotation";
            this.mnuAddAnnotation.Visible = false;
            this.mnuAddAnnotation.Click += new System.EventHandler(this.mnuAddAnnotation_Click);
            // 
            // mnuEditAnnotation
            // 
            this.mnuEditAnnotation.Name = "mnuEditAnnotation";
            this.mnuEditAnnotation.Size = new System.Drawing.Size(200, 24);
            this.mnuEditAnnotation.Text = "Edit Annotation";
            this.mnuEditAnnotation.Visible = false;
            this.mnuEditAnnotation.Click += new System.EventHandler(this.mnuEditAnnotation_Click);
            // 
            // mnuDeleteAnnotation
            // 
            this.mnuDeleteAnnotation.Name = "mnuDeleteAnnotation";
            this.mnuDeleteAnnotation.Size = new System.Drawing.Size(200, 24);
            this.mnuDeleteAnnotation.Text = "Delete Annotation";
            this.mnuDeleteAnnotation.Visible = false;
            this.mnuDeleteAnnotation.Click += new System.EventHandler(this.mnuDeleteAnnotation_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuCopyPlotSettings
            // 
            this.mnuCopyPlotSettings.Name = "mnuCopyPlotSettings";
            this.mnuCopyPlotSettings.Size = new System.Drawing.Size(200, 24);
            this.mnuCopyPlotSettings.Text = "Copy Settings";
            this.mnuCopyPlotSettings.Click += new System.EventHandler(this.mnuCopyPlotSettings_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuDefineZones
            // 
            this.mnuDefineZones.Name = "mnuDefineZones";
            this.mnuDefineZones.Size = new System.Drawing.Size(200, 24);
            this.mnuDefineZones.Text = "Define Zones";
            this.mnuDefineZones.Click += new System.EventHandler(this.mnuDefineZones_Click);
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(989, 640);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmReport";
            this.Activated += new System.EventHandler(this.frmReport_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReport_FormClosing);
            this.Load += new System.EventHandler(this.frmReport_Load);
            this.Shown += new System.EventHandler(this.frmReport_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.grpPlotSettings.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.tabPlotProperties.ResumeLayout(false);
            this.splitSettings.Panel1.ResumeLayout(false);
            this.splitSettings.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitSettings)).EndInit();
            this.splitSettings.ResumeLayout(false);
            this.grpCorrections.ResumeLayout(false);
            this.grpCorrections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotation)).EndInit();
            this.tabSurveys.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoInclude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveys)).EndInit();
            this.SurveyContextMenu.ResumeLayout(false);
            this.tabReportLayout.ResumeLayout(false);
            this.tabReportLayout.PerformLayout();
            this.grpCharts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudZoom)).EndInit();
            this.tabChartData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.tabViews.ResumeLayout(false);
            this.tabViewReport.ResumeLayout(false);
            this.pnlPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReportChart)).EndInit();
            this.ChartContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabViews;
        private System.Windows.Forms.TabPage tabViewReport;
        private C1.Win.C1Chart.C1Chart ReportChart;
        private System.Windows.Forms.Panel pnlPage;
        private System.Windows.Forms.Panel pnlChartArea;
        private System.Windows.Forms.ContextMenuStrip ChartContextMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuAddAnnotation;
        private System.Windows.Forms.ToolStripMenuItem mnuEditAnnotation;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteAnnotation;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuCopyPlotSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuDefineZones;
        private System.Windows.Forms.ContextMenuStrip SurveyContextMenu;
        private System.Windows.Forms.ToolStripMenuItem editSurveyToolStripMenuItem;
        private System.Windows.Forms.GroupBox grpPlotSettings;
        private System.Windows.Forms.TabControl tabProperties;
        private System.Windows.Forms.TabPage tabPlotProperties;
        private System.Windows.Forms.TabPage tabSurveys;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.NumericUpDown nudAutoInclude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvSurveys;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateTime;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Auto;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Include;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Exclude;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Initial;
        private System.Windows.Forms.TabPage tabReportLayout;
        private System.Windows.Forms.Button btnTitleBlock;
        private System.Windows.Forms.CheckBox chkShowChartBorders;
        private System.Windows.Forms.Button btnAnno;
        private System.Windows.Forms.GroupBox grpCharts;
        private System.Windows.Forms.Button btnDeleteChart;
        private System.Windows.Forms.Button btnAddChart;
        private System.Windows.Forms.Button btnStackVertical;
        private System.Windows.Forms.Button btnStackHorizontal;
        private System.Windows.Forms.Button btnPageSetup;
        private System.Windows.Forms.NumericUpDown nudZoom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabChartData;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.SplitContainer splitSettings;
        private System.Windows.Forms.PropertyGrid pgChart;
        private System.Windows.Forms.NumericUpDown nudMove;
        private System.Windows.Forms.Label lblSurveyOffsetA;
        private System.Windows.Forms.NumericUpDown nudRotation;
        private System.Windows.Forms.NumericUpDown nudOffset;
        private System.Windows.Forms.NumericUpDown nudSensitivity;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox grpCorrections;
        private System.Windows.Forms.Label lblSelectedSurvey;
        private System.Windows.Forms.Button btnApplyCorrections;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudSkip;
    }
}
