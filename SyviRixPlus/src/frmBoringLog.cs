/*
 * Shows the boring log of one inclinometer: a DataTable of depth layers loaded from the database,
 * listed in a grid, edited one layer at a time in a property grid, and drawn as coloured bands on
 * an area chart. The form's Load event fetches the table and binds it; entering a grid row wraps
 * that layer's DataRow in a c1BoringRecord for the property grid. Edits, adds and deletes all
 * change the shared BoringLog table, after which fillChart rebuilds the chart from it. Closing the
 * form offers to write the table back; printing and saving export either the chart or the layers
 * as delimited text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1Chart;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;

namespace SyviRixPlus
{
    /// <summary>
    /// Form to hold boring log information
    /// </summary>
	public class frmBoringLog : Form, SolnoVik.IPrintable
	{
        /// <summary>
        /// Database the table is read from at Load and written back to on closing.
        /// </summary>
        private SolnoVik.SolnoVikbase digiDB;
        /// <summary>
        /// Bound to the grid and read by fillChart, ExportDataFile and the save; deleted layers
        /// remain in it, marked Deleted, until UpdateTable runs.
        /// </summary>
        private DataTable BoringLog;
        /// <summary>
        /// Supplies InstID for loading and for new layers, DepthTop/DepthBottom for defaults and
        /// axis ranges, and Site/InclinometerName for titles.
        /// </summary>
        private SolnoVik.Inclinometer Inst;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvBoringLog;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addBoringRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteCurrentRecordToolStripMenuItem;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label lblInstructions;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyviRixPlus.frmBoringLog"/> class.
        /// </summary>
        /// <param name="db">database holding the boring log info</param>
        /// <param name="Inc">inclinometer the boring log belongs to</param>
		public frmBoringLog(SolnoVik.SolnoVikbase db, SolnoVik.Inclinometer Inc)
        {
            // Inc is not checked and the title below reads it, so it must be non-null; only db is
            // guarded.
            Inst = Inc;
			InitializeComponent();

            if (db == null)
                throw new ArgumentNullException();
            
            digiDB = db;
            this.Text = "Boring Log for " +
                Inst.Site + ":" + Inst.InclinometerName;
		}

		private void frmBoringLog_Load(object sender, EventArgs e)
        {
            // The table is fetched on Load rather than in the constructor, so a form that is never
            // shown never queries the database.
            BoringLog = digiDB.GetBoringLogTable(Inst.InstID);
            dgvBoringLog.DataSource = BoringLog;
            dgvBoringLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            
            // Columns are addressed by position, so the table returned by GetBoringLogTable must
            // keep this column order or the wrong columns are hidden and renamed.
            dgvBoringLog.Columns[0].Visible = false;
            dgvBoringLog.Columns[1].Visible = false;
            dgvBoringLog.Columns[2].Visible = false;
           

            // DisplayIndex only moves columns on screen: the visible order becomes Legend, Zone
            // Top, Zone Bottom, while the indexes used elsewhere stay unchanged.
            dgvBoringLog.Columns[3].HeaderText = "Zone Top";
            dgvBoringLog.Columns[3].DisplayIndex = 1;
            dgvBoringLog.Columns[4].HeaderText = "Zone Bottom";
            dgvBoringLog.Columns[4].DisplayIndex = 2;
            
            dgvBoringLog.Columns[5].HeaderText = "Legend";
            dgvBoringLog.Columns[5].DisplayIndex = 0;
            dgvBoringLog.Columns[6].Visible = false;

            dgvBoringLog.Columns[7].Visible = false;
            // The two hidden columns still get value types, so the grid treats their stored values
            // as a Color and a chart hatch style rather than raw numbers.
            dgvBoringLog.Columns[7].ValueType = typeof(System.Drawing.Color);
            dgvBoringLog.Columns[8].Visible = false;
            dgvBoringLog.Columns[8].ValueType = typeof(C1.Win.C1Chart.HatchStyleEnum);
            
            
            // Select gives the grid focus, which RowEnter and RowLeave check before acting, so
            // user navigation works from the start.
            setupChart();
            dgvBoringLog.Select();
            fillChart();
               
		}

        private void setupChart()
        {
            c1Chart1.BackColor = Color.White;

            c1Chart1.ForeColor = SystemColors.ControlText;
            
            c1Chart1.Header.Text = Inst.Site + ":" + Inst.InclinometerName + " Boring Log";
            c1Chart1.Header.Visible = true;
            c1Chart1.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
            
            c1Chart1.Legend.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Groove;
            c1Chart1.Legend.Style.Border.Thickness = 2;
            c1Chart1.Legend.Style.Border.Color = Color.LightBlue;
            c1Chart1.Legend.Style.HorizontalAlignment = C1.Win.C1Chart.AlignHorzEnum.Center;
            c1Chart1.Legend.Style.Font = new Font("Tahoma", 10.0f);
            
            c1Chart1.Legend.Visible = true;

            c1Chart1.ChartArea.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Solid;
            c1Chart1.ChartArea.PlotArea.GradientStyle =
                C1.Win.C1Chart.GradientStyleEnum.NoGradient;
            c1Chart1.ChartArea.PlotArea.HatchStyle =
                    C1.Win.C1Chart.HatchStyleEnum.NoHatch;
            
            // Inverted swaps the chart's axes, so the depth values carried on the X axis are drawn
            // vertically, like a borehole.
            c1Chart1.ChartArea.Inverted = true;

            C1.Win.C1Chart.Axis temp = c1Chart1.ChartArea.AxisY;
            // These Y limits are replaced in fillChart, which sets X to 0..DepthBottom and Y to
            // 0..1.
            temp.Min = 0;
            temp.Max = Inst.DepthBottom;
            temp = null;
 
            temp = c1Chart1.ChartArea.AxisX;
            temp.Reversed = true;
            temp.Text = "Depth " + Inst.DepthUnits.ToString();
            temp = null;

            
            c1Chart1.ChartArea.AxisX.GridMajor.Color = Color.Black;
            c1Chart1.ChartArea.AxisY.GridMajor.Color = Color.Black;
            c1Chart1.ChartArea.AxisX.GridMajor.Visible = false;
            c1Chart1.ChartArea.AxisY.GridMajor.Visible = false;
            
            c1Chart1.ChartArea.AxisX.Visible = true;
            c1Chart1.ChartArea.AxisY.Visible = false;

            // Area type: each layer becomes its own series, filled between the axis and its band
            // height.
            c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Area;

        }

        private void fillChart()
        {
            ChartDataSeries myData = null;
            // Every call rebuilds all series from the table, so it can be called after any change
            // without duplicating layers.
            c1Chart1.ChartGroups[0].ChartData.SeriesList.Clear();

            // Each layer is drawn as two points at band height 1 from its top to its bottom depth;
            // e.g. DepthTop 2.5 and DepthBottom 4 give X (2.5, 4) and Y (1, 1), a band filling the
            // 0..1 Y range between those depths.
            float[] depthRange = { 1, 1 };
            float[] bandHeight = { 1, 1 };

            try
            {
                foreach (DataRow row in BoringLog.Rows)
                {
                    // A deleted layer stays in the table until the save, but has no values to draw.
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    myData = new ChartDataSeries();
                    myData.AutoEnumerate = true;
                    myData.Label = row["Label"].ToString();

                    // Partial transparency and a gradient from transparent to the layer colour let
                    // overlapping layers show through each other.
                    myData.FillStyle.Alpha = 150;
                    myData.FillStyle.FillType = C1.Win.C1Chart.FillTypeEnum.GradientSigmaEndsIn;
                    myData.FillStyle.Color1 = Color.Transparent;
                    // The colour is stored as an int ARGB value and the pattern as a short;
                    // Field<T> throws if a column holds another type or is null, and the catch
                    // then skips all later layers and the axis setup.
                    myData.FillStyle.Color2 = Color.FromArgb(row.Field<int>("Color"));
                    myData.FillStyle.HatchStyle =
                        (HatchStyleEnum)row.Field<short>("Pattern");
                    
                    depthRange[0] = row.Field<float>("DepthTop");
                    depthRange[1] = row.Field<float>("DepthBottom");
                    myData.X.CopyDataIn(depthRange);
                    myData.Y.CopyDataIn(bandHeight);
                    
                    c1Chart1.ChartGroups[0].ChartData.SeriesList.Add(myData);
                }
                
                //
                //Setup ChartArea
                //

                C1.Win.C1Chart.Area area = this.c1Chart1.ChartArea;
                
                // X spans the instrument's full depth, so layers are positioned against the whole
                // borehole, not just the logged range.
                area.AxisX.Min = 0.0f;
                area.AxisX.Max = (double)Inst.DepthBottom;
                area.AxisX.AutoOrigin = true;

                // Auto scaling is turned off so Y stays exactly 0..1, matching the band height of
                // 1.
                area.AxisY.AutoMax = false;
                area.AxisY.AutoMin = false;
                area.AxisY.Min = 0.0f;
                area.AxisY.Max = 1.0f;
                area.AxisY.AutoOrigin = true;

            }
            catch (Exception exc)
            {
                BelteVio.StatusLog.addToStatusLog(exc);
            }
        }

        /// <summary>
        /// RowEnter also fires during binding and programmatic changes; only navigation while the
        /// grid has focus changes the edited layer.
        /// </summary>
        private void dgvBoringLog_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!dgvBoringLog.Focused)                                      // Leave if grid doesn't have focus
                return;
            
            c1BoringRecord record = null;

            // The bound row is fetched through DataBoundItem, so the record matches the grid row
            // even after the grid is sorted. While a deleted layer's grid row is being removed,
            // the grid may enter an index that has no bound row left.
            DataRowView layer = dgvBoringLog.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (layer == null)
                return;
            record = new c1BoringRecord(layer.Row);

            propertyGrid1.SelectedObject = record; 

        }

        /// <summary>
        /// Leaving a row while the grid has focus redraws the chart, picking up any edits made to
        /// that layer.
        /// </summary>
        private void dgvBoringLog_RowLeave(object sender, DataGridViewCellEventArgs e)
        {

            if (dgvBoringLog.Focused)
            {   // when nav data grid
                fillChart();
            }
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // After an edit the grid is sorted ascending on column 3, shown as Zone Top, so layers
            // stay listed by top depth.
            c1BoringRecord record = propertyGrid1.SelectedObject as c1BoringRecord;

            if (record != null)
            {
                // Reading row writes the edited values back into the layer's DataRow, which the
                // grid, the chart and the save read.
                DataRow edited = record.row;

                //Sort by depth

                dgvBoringLog.Sort(dgvBoringLog.Columns[3], ListSortDirection.Ascending);


                // Redrawn here because the edited values are already in the table.
                fillChart();
            }
        }


		private void frmBoringLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Yes writes the whole table, including added, edited and deleted layers; No discards
            // them, and the form closes in either case.
            if(MessageBox.Show(this, "Save changes?","Save Boring Log",
            MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                digiDB.UpdateTable(BoringLog);
            }
		}

        private void addBoringRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new layer defaults to the instrument's full depth range and InstID; fillDataRow
            // fills a row made from BoringLog so it has the table's schema.
            c1BoringRecord newRecord = new c1BoringRecord();
            newRecord.DepthBottom = Inst.DepthBottom;
            newRecord.DepthTop = Inst.DepthTop;
            newRecord.InstID = Inst.InstID;
            DataRow newRow = newRecord.fillDataRow(BoringLog.NewRow());
            
            // Adding the row shows it in the bound grid; the chart is not redrawn until a later
            // edit, navigation or delete.
            BoringLog.Rows.Add(newRow);

            propertyGrid1.SelectedObject = newRecord;
        }

        private void deleteCurrentRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, so Delete does nothing then.
            if (dgvBoringLog.CurrentRow != null)
            { 
                // The layer is deleted through its DataRowView, which marks its row deleted in
                // BoringLog (so the save deletes it) and takes it out of the grid; Mono's
                // Rows.Remove would only drop the grid row.
                ((DataRowView)dgvBoringLog.CurrentRow.DataBoundItem).Delete();
                // The deleted layer is no longer edited in the property grid.
                propertyGrid1.SelectedObject = null;
                // The deleted layer's row is skipped by fillChart's Deleted check.
                fillChart();
            }
        }


        #region IPrintable Members

        public void Print(PrinterSettings printer)
        {
            // Printing is handed to a SaveChartDialog in print mode, opened as an MDI child of
            // this form's parent.
            SaveChartDialog printChart = new SaveChartDialog(c1Chart1);

            printChart.SaveToFile = false;
            printChart.MdiParent = this.MdiParent;
            printChart.Show();
        }

        public void PrintWithPreview()
        {
            // A new PrinterSettings targets the system default printer.
            PrinterSettings settings = new PrinterSettings();
            PrintWithPreview(settings);
        }

        public void PrintWithPreview(PrinterSettings printer)
        {
            // The preview shows the chart page as Print's chart dialog prints it by default (Full
            // Page: the chart fills the margins); the preview's print goes to the given printer.
            PrintDocument doc = new PrintDocument();
            doc.PrinterSettings = printer;
            // HasMorePages is never set, so the document has exactly one page.
            doc.PrintPage += (sender, e) => c1Chart1.Draw(e.Graphics, e.MarginBounds);
            PrintPreviewDialog ppd = new PrintPreviewDialog();
            ppd.Document = doc;
            // Mono's preview has a ToolBar whose print button (its first) does not print, and it
            // leaves its preview controller on the document, so the page is printed here with the
            // standard one; the framework's preview has a ToolStrip that prints itself.
            foreach (ToolBar bar in ppd.Controls.OfType<ToolBar>())
                bar.ButtonClick += (sender, e) =>
                {
                    // Only the first toolbar button prints; the others keep their own behaviour.
                    if (e.Button != bar.Buttons[0]) return;
                    doc.PrintController = new StandardPrintController();
                    doc.Print();
                };
            // The preview is square at 80% of the parent's client height; e.g. a height of 1000
            // gives an 800 by 800 dialog.
            ppd.Height = (int)(this.Parent.ClientRectangle.Height * 0.8);
            ppd.Width = ppd.Height;
            ppd.ShowDialog();
        }

        public void Save()
        {
            // Save always asks for a file name.
            SaveAs();
        }

        public void SaveAs()
        {
            
            SaveFileDialog saveFile = new SaveFileDialog();
            BelteVio.RegistrySettings myReg = new BelteVio.RegistrySettings();
            // Starting folder: the ExportFilePath registry value, else DefaultFilePath, else the
            // user's Personal folder.
            string InitialFolder = (String)myReg.ParentKey.GetValue
                ("DefaultFilePath", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            InitialFolder = (String)myReg.ParentKey.GetValue("ExportFilePath", InitialFolder);

            saveFile.InitialDirectory = InitialFolder;
            // Site, name and "BoringLog" are joined with no separator; the chosen filter decides
            // the export format.
            saveFile.FileName = Inst.Site + Inst.InclinometerName + "BoringLog";
            saveFile.Filter = "Text Files (*.txt)|*.txt|Spreadsheet Files (*.csv)|*.csv|Image Files (bmp, emf, gif, jpg, png)|*.*";

            if (saveFile.ShowDialog() == DialogResult.OK && saveFile.FileName.Length >= 0)
            {
                try
                {
                    // The text file is opened only for the text and CSV exports; the image is written by
                    // the chart dialog.
                    if (saveFile.FilterIndex == 1)
                        ExportDataFile(new StreamWriter(saveFile.FileName), true);
                    else if (saveFile.FilterIndex == 2)
                        ExportDataFile(new StreamWriter(saveFile.FileName), false);
                    else if (saveFile.FilterIndex == 3)
                    {
                        SaveChartDialog saveChart = new SaveChartDialog(c1Chart1);
                        saveChart.SaveToFile = true;
                        saveChart.FileName = saveFile.FileName;
                        saveChart.MdiParent = this.MdiParent;
                        saveChart.Show();
                    }
                }
                catch (Exception exc)
                {
                    BelteVio.StatusLog.addToStatusLog(exc);
                }
            }
        }

        protected override bool ProcessCmdKey(ref  Message msg, Keys keyData)
        {
            bool Processed = false;

            BelteVio.StatusLog.addToStatusLog("frmReport.ProcessCmdKey() called with keycode "
                + keyData.ToString(), BelteVio.StatusLog.LogLevel.Verbose);
            // Only Ctrl+C is marked handled; Ctrl+P and Ctrl+S run their action and still pass the
            // key to the base class.
            if (keyData == (Keys.C | Keys.Control))                         // Ctrl C pressed
            {
                Processed = true;
                c1Chart1.SaveImage(ImageFormat.Bmp);
            }
            else if (keyData == (Keys.P | Keys.Control))                    // Ctrl P pressed
            {
                Print(new PrinterSettings());
            }
            else if (keyData == (Keys.S | Keys.Control))                    // Ctrl S pressed
            {
                SaveAs();
            }
            
            if(Processed)
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ExportDataFile(StreamWriter strmOut, bool TextFormat)
        {
            this.Cursor = Cursors.WaitCursor;

            // CSV uses the current culture's list separator (a comma in many cultures, a semicolon
            // in others); the text format always uses a tab.
            String Delimiter = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            StringBuilder sb = new StringBuilder();

            if (TextFormat)
                Delimiter = "\t";

            try
            {
                // The title lines are tab-separated and end in "\n" whatever the chosen delimiter.
                sb.Append("Boring Log for Site:\t" + Inst.Site);
                sb.Append("\nInclinometer:\t" + Inst.InclinometerName);
                sb.Append("\nDepth units:\t" + Inst.DepthUnits.ToString());
                sb.Append("\n\n");
                strmOut.Write(sb.ToString());
                strmOut.WriteLine("Soil Code" + Delimiter +
                    "Depth Top" + Delimiter +
                    "Depth Bottom" + Delimiter +
                    "Label" + Delimiter +
                    "Description");
                foreach (DataRow thisDataRow in BoringLog.Rows)
                {
                    // Fields of a deleted DataRow cannot be read, so layers marked deleted but not
                    // yet saved are left out.
                    if (thisDataRow.RowState == DataRowState.Deleted)
                        continue;
                    sb.Clear();
                    sb.Append(thisDataRow["SoilTypeCode"] + Delimiter);
                    sb.Append(thisDataRow["DepthTop"] + Delimiter);
                    sb.Append(thisDataRow["DepthBottom"] + Delimiter);
                    sb.Append(thisDataRow["Label"] + Delimiter);
                    sb.Append(thisDataRow["Description"]);
                    strmOut.WriteLine(sb.ToString());
                }
                strmOut.Close();
            }
            catch (Exception exc)
            {
                BelteVio.StatusLog.addToStatusLog(exc);
            }
            // The cursor is restored after both success and a logged failure.
            this.Cursor = Cursors.Default;
        }
 

        #endregion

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
        /// Left pane stacks the grid over the property grid and right pane holds the chart; the
        /// grid is read-only with no user-added rows, so layers are added and deleted only through
        /// its context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBoringLog));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgvBoringLog = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addBoringRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCurrentRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBoringLog)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.c1Chart1);
            this.splitContainer1.Size = new System.Drawing.Size(938, 563);
            this.splitContainer1.SplitterDistance = 612;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvBoringLog);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lblInstructions);
            this.splitContainer2.Panel2.Controls.Add(this.propertyGrid1);
            this.splitContainer2.Size = new System.Drawing.Size(612, 563);
            this.splitContainer2.SplitterDistance = 281;
            this.splitContainer2.TabIndex = 5;
            // 
            // dgvBoringLog
            // 
            this.dgvBoringLog.AllowUserToAddRows = false;
            this.dgvBoringLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvBoringLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBoringLog.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvBoringLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBoringLog.Location = new System.Drawing.Point(0, 0);
            this.dgvBoringLog.Name = "dgvBoringLog";
            this.dgvBoringLog.ReadOnly = true;
            this.dgvBoringLog.RowTemplate.Height = 24;
            this.dgvBoringLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBoringLog.Size = new System.Drawing.Size(612, 281);
            this.dgvBoringLog.TabIndex = 3;
            this.dgvBoringLog.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBoringLog_RowEnter);
            this.dgvBoringLog.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBoringLog_RowLeave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBoringRecordToolStripMenuItem,
            this.deleteCurrentRecordToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 74);
            // 
            // addBoringRecordToolStripMenuItem
            // 
            this.addBoringRecordToolStripMenuItem.Name = "addBoringRecordToolStripMenuItem";
            this.addBoringRecordToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.addBoringRecordToolStripMenuItem.Text = "Add";
            this.addBoringRecordToolStripMenuItem.Click += new System.EventHandler(this.addBoringRecordToolStripMenuItem_Click);
            // 
            // deleteCurrentRecordToolStripMenuItem
            // 
            this.deleteCurrentRecordToolStripMenuItem.Name = "deleteCurrentRecordToolStripMenuItem";
            this.deleteCurrentRecordToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.deleteCurrentRecordToolStripMenuItem.Text = "Delete";
            this.deleteCurrentRecordToolStripMenuItem.Click += new System.EventHandler(this.deleteCurrentRecordToolStripMenuItem_Click);
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(55, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(433, 20);
            this.lblInstructions.TabIndex = 4;
            this.lblInstructions.Text = "Right Click Datagrid to add/delete records. Select to edit.";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(612, 278);
            this.propertyGrid1.TabIndex = 4;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // c1Chart1
            // 
            this.c1Chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Chart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.c1Chart1.Location = new System.Drawing.Point(0, 0);
            this.c1Chart1.Margin = new System.Windows.Forms.Padding(4);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(322, 563);
            this.c1Chart1.TabIndex = 2;
            // 
            // frmBoringLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(938, 563);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmBoringLog";
            this.Text = "Boring Log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBoringLog_FormClosing);
            this.Load += new System.EventHandler(this.frmBoringLog_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBoringLog)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
