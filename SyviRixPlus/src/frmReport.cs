/*
 * Shows one Report as a page of C1Chart controls, one per Plot, and lets the user edit, print,
 * export and save it. Load builds a chart for each plot with addChart. Each activation reloads the
 * inclinometer from digiDB and runs DrawPage and FillReportPage, which size the page panel, lay
 * the charts out by each plot's percentage Location and Size, and call fillChart on every chart.
 * fillChart drives the data path: fillChartData (with fillTimeChartData, fillTopViewData,
 * FillUncertainty and fillBoringLog), then SetChartScales, fillChartLabels and AnnotateChart, then
 * FillDataGrid for the Data tab. The selected chart and its Plot are shared state read by the
 * survey grid, property grid, corrections panel, menus and exports, and SetSelectedChart changes
 * them. Printing and export read back the series already held in the charts rather than the plots,
 * so a chart must be filled before it is written out.
 */
namespace SyviRixPlus
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using C1.C1Preview;
    using C1.Win.C1Chart;
    using BelteVio;
    using SolnoVik;
    using Label = C1.Win.C1Chart.Label;
    using AlignHorzEnum = C1.C1Preview.AlignHorzEnum;

    /// <summary>
    /// frmReport is used to display and save reports (charts) that are defined by a Report class.
    /// </summary>
    public partial class frmReport : Form, IPrintable
    {
        #region ===== fields =====

        /// <summary>The report to display</summary>
        public Report mReport;

        /// <summary>
        /// True only when the license level is Advanced. enableLicensedOptions, the tooltips in
        /// fillSurveyGrid and the save prompt in frmReport_FormClosing all read it. It is fixed
        /// when the form is created.
        /// </summary>
        private bool advanced = DigiLicense.Level.Advanced == DigiLicense.LicensedAs;
        /// <summary>
        /// Registry-backed settings. Load reads the LineColor0 to LineColor6 values from it, and
        /// enableLicensedOptions reads the ShowLicense attribute.
        /// </summary>
        private RegistrySettings settings = new RegistrySettings();

        private System.Drawing.Printing.PageSettings mPageSetup = new System.Drawing.Printing.PageSettings();
        /// <summary>
        /// Number format for data cells, shared between methods. FillDataGrid and ExportCSVFile
        /// reset it for each chart they handle: four decimals for feet, two otherwise, none for raw
        /// Sine checksums. MakeC1PrintDoc uses whatever value was set last.
        /// </summary>
        private string dataFormat = "0.0000";

        /// <summary>
        /// Plot of the selected chart, or of the object last shown in pgChart. Survey grid clicks,
        /// corrections, zones and the copy menu all act on it. It is passed by ref to
        /// CopyPlotSettingsDialog, so that dialog is able to assign a different Plot to it.
        /// </summary>
        private Plot SelectedPlot = null;

        /// <summary>
        /// Largest pixel distance from a line or point at which the mouse still picks that series.
        /// GetSurveyFromChartCoord and AddMoveSeriesLabel both compare against it.
        /// </summary>
        private int SeriesMouseDist = 5;
        /// <summary>
        /// Default series colours. Load replaces each entry with the registry value LineColor0 to
        /// LineColor6, keeping the default when none is stored. Series pick their colour by index
        /// mod 7, so survey column 9 gets entry 2, Red by default.
        /// </summary>
        private Color[] lineColors = new Color[]  { System.Drawing.Color.Black,     System.Drawing.Color.Brown,
                                                    System.Drawing.Color.Red,       System.Drawing.Color.Orange,
                                                    System.Drawing.Color.Green,     System.Drawing.Color.Blue,
                                                    System.Drawing.Color.Violet,    };

        /// <summary>
        /// Remembers which stack button was used last, so adding or deleting a chart re-stacks the
        /// same way. It starts as horizontal.
        /// </summary>
        private bool stackHorizontal = true;

        /// <summary>
        /// Gates the move and resize branch of chart_MouseMove. When false, a left-button drag over
        /// a chart moves or resizes nothing.
        /// </summary>
        private bool isResizingChart = false;
        /// <summary>
        /// True from construction until frmReport_Shown. While it is set, frmReport_Activated fits
        /// the form to the page and nudZoom_ValueChanged does not re-render.
        /// </summary>
        private bool isLoading = true;

        /// <summary>
        /// Panel that AnnotateReport builds for the title block. It is kept so the next render can
        /// remove the old panel from pnlPage before adding a new one.
        /// </summary>
        private Panel TitleBlock = null;

        /// <summary>
        /// Label or legend last picked by a mouse down on a chart. The edit and delete annotation
        /// menu items act on it when it is a Label.
        /// </summary>
        private object highlightedObject = null;
        /// <summary>
        /// Set when MoveAnnotationLabel starts a drag; while it is true, that method starts no
        /// further drag.
        /// </summary>
        private bool inDragDrop = false;
        #endregion Fields

        #region ===== Constructor =====

        /// <summary>
        /// Initializes a new instance of the <see cref="frmReport" /> class to the specified report name.
        /// </summary>
        /// <param name="report">To define the report.</param>
        public frmReport(Report report)
        {
            // InitializeComponent must run first, since it creates every designer control the rest
            // of the form uses. digiDB is not set here, so the caller must assign it before the
            // form loads, because frmReport_Load and frmReport_Activated query it at once.
            this.InitializeComponent();            
            this.mReport = report;
            this.Text = mReport.ReportTitle;
            // Starts empty. frmReport_Load adds one chart per plot through addChart, and Charts
            // keeps the same order as mReport.Plots because adding and deleting always change both
            // lists together.
            this.Charts = new List<C1Chart>();
        }

        #endregion Constructor

        #region ======== Properties ========
        /// <summary>
        /// Chart that mouse and menu actions target. It is set only through SetSelectedChart,
        /// except that btnDeleteChart_Click clears it to null.
        /// </summary>
        private C1Chart SelectedChart { get; set; }
        /// <summary>
        /// Client coordinates of the last mouse down or drop on a chart. mnuAddAnnotation_Click
        /// places a new label there.
        /// </summary>
        private Point selectedChartPoint { get; set; }

        /// <summary>Handle to the Database</summary>
        public SolnoVikbase digiDB { get; set; }

        /// <summary>List of charts</summary>
        private List<C1Chart> Charts { get; set; }

        #endregion Properties

        #region ======== Events ========

        private void frmReport_Load(object sender, EventArgs e)
        {
            // Loads the inclinometer with its survey data for the report's InstID, so plots have
            // data before any chart is filled.
            mReport.setInclinometer(this.digiDB.GetInclinometerWithData(mReport.InstID));            
            this.ReportChart.Text = mReport.ReportTitle;            
            // Setting Checked raises chkShowChartBorders_CheckedChanged, which writes the same
            // value back to mReport.ShowBorders. No charts exist yet, so no chart border changes
            // here.
            this.chkShowChartBorders.Checked = mReport.ShowBorders;
            // Fits the form to the height of its parent's client area, so the form must already
            // have a Parent when it loads.
            this.Height = this.Parent.ClientRectangle.Height;


            for (int i = 0; i < this.lineColors.Length; i++)
            {
                // Each stored colour is an ARGB integer. The current default is passed as the
                // fallback, so a missing registry value keeps the default colour.
                this.lineColors[i] = Color.FromArgb(
                    (int)settings.GetValue("LineColor" + i.ToString(), this.lineColors[i].ToArgb()));
            }

            // Make the cart, if not already there.
            foreach (Plot pt in mReport.Plots)
            {
                // addChart also selects each new chart. After the loop the last plot's chart is
                // selected and shown in pgChart until the first chart is selected below.
                this.addChart(pt);
                this.pgChart.SelectedObject = pt;
            }
            this.enableLicensedOptions();

            // The grids stay hidden until a chart with a Plot is selected;
            // showSelectedChartProperties makes them visible again.
            this.pgChart.Visible = false;
            this.pgChart.CollapseAllGridItems();
            this.dgvSurveys.Visible = false;
            this.dgvData.Visible = false;
            if (this.Charts.Count > 0)
            {
                // With no plots nothing is selected, and the settings panels stay hidden.
                SetSelectedChart(this.Charts[0]);
            }
        }

        private void frmReport_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so data edited in other windows, such as a survey dialog,
            // is reloaded before the page is redrawn.
            mReport.setInclinometer(this.digiDB.GetInclinometerWithData(mReport.InstID));
            if (mReport.inclinometer == null)
            {
                // A report whose inclinometer no longer exists cannot be drawn, so the form closes
                // instead.
                MessageBox.Show(this, "The Inclinometer selected for this report does not exist!", "Report Error");
                this.Close();
                return;
            }
            // DrawPage resets the page panel to the unscaled page size before FillReportPage lays
            // out the charts and applies the zoom. Because of this, repeated activations do not
            // compound the scaling.
            this.DrawPage();
            if (this.isLoading)
            {
                // The form resizes itself to the page only before the first Shown.
                this.autoSizeForm();
            }
            this.FillReportPage();
            if (this.SelectedChart == null && this.Charts.Count > 0)
            {
                this.SetSelectedChart(this.Charts[0]);
            }

            // grpCorrections.Tag holds the survey being corrected. It is read from the database
            // again so the corrections panel shows current values, and SurveyCorrectionsLoad
            // stores the fresh copy back in the Tag.
            Survey s = this.grpCorrections.Tag as Survey;
            this.grpCorrections.Tag = null;
            if (s != null)
            {
                s = this.digiDB.GetSurvey(s.SurveyID);
                this.SurveyCorrectionsLoad(s);
            }
        }
        #endregion Events

        /// <summary>
        /// Copies the axis ranges the chart library chose during the first drawing into each Plot,
        /// so property grid edits start from the scales actually displayed.
        /// </summary>
        private void frmReport_Shown(object sender, EventArgs e)
        {
            // From here on, nudZoom changes re-render the page and activations no longer resize
            // the form.
            this.isLoading = false;
            foreach(C1Chart chart in this.Charts)
            {
                Plot plot = chart.Tag as Plot;
                if(plot != null)
                {
                    plot.DepthScaleMin =        (float)chart.ChartArea.AxisX.Min;
                    plot.DepthScaleMax =        (float)chart.ChartArea.AxisX.Max;
                    plot.DepthUnitMajor =       (float)chart.ChartArea.AxisX.UnitMajor;
                    plot.DepthUnitMinor =       (float)chart.ChartArea.AxisX.UnitMinor;

                    plot.DataScaleMin =       (float)chart.ChartArea.AxisY.Min;
                    plot.DataScaleMax =       (float)chart.ChartArea.AxisY.Max;
                    plot.DataUnitMajor =      (float)chart.ChartArea.AxisY.UnitMajor;
                    plot.DataUnitMinor =      (float)chart.ChartArea.AxisY.UnitMinor;
                }
            }
        }

        #region ======== Helper Functions ========

        /// <summary>
        /// Sets the report page size and resizes form to fit.
        /// </summary>
        private void autoSizeForm()
        {            
            // DrawPage sets pnlPage to the unscaled page size, which both formulas below divide
            // by.
            this.DrawPage();
            try
            {
                // Zoom is the client height as a percentage of the page height, in integer
                // arithmetic: a 640 pixel client and a 900 pixel page give 71. A result outside
                // nudZoom's range of 20 to 300 throws; the exception is logged and the width is
                // left unchanged.
                this.nudZoom.Value = (100 * this.ClientRectangle.Height / this.pnlPage.Height);
                // width is everything beside the report tab. A 989 pixel form whose report tab is
                // 637 wide gives 352.
                int width = this.Width - this.tabViewReport.ClientRectangle.Width;
                // The report tab then gets a width in the page's aspect ratio at the form's
                // height. A 640 pixel height with an 850 by 900 page adds 604, so the form becomes
                // 956 wide.
                this.Width = width + (this.Height * this.pnlPage.Width / this.pnlPage.Height);
            }
            catch(Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
        }

        /// <summary>
        /// This enables or disables a number of controls based on the type of license (not all are necssarily impllemented)
        /// </summary>
        private void enableLicensedOptions()
        {
            // Save, the title block and the chart layout group are enabled only under the Advanced
            // license.
            this.btnSave.Enabled = this.advanced;
            this.btnTitleBlock.Enabled = this.advanced;
            this.grpCharts.Enabled = this.advanced;
            // Column 2 is Include. When it is read-only, dgvSurveys_CellClick ignores clicks on
            // it.
            this.dgvSurveys.Columns[2].ReadOnly = !this.advanced;

            // When the ShowLicense attribute exists, its text decides whether the licensed
            // controls are shown at all, and any text containing "true" shows them. Without the
            // attribute, visibility stays as the designer set it.
            object show_license = this.settings.GetAttribute("ShowLicense");
            if(show_license != null)
            {
                bool show = show_license.ToString().Contains("true");
                this.btnSave.Visible = show;
                this.btnTitleBlock.Visible = show;
                this.grpCharts.Visible = show;
                this.dgvSurveys.Columns[2].Visible = show;
            }
        }

        /// <summary>
        /// initializes charts and draws the report title on the report area.
        /// </summary>
        private void DrawPage(bool showMargins = false)
        {
            // Without page settings the page is a fixed 850 by 900, and the chart area fills it.
            if(this.mReport.PageSettings == null)
            {
                this.pnlPage.Width = 850;
                this.pnlPage.Height = 900;
                this.pnlChartArea.Width = this.pnlPage.Width;
                this.pnlChartArea.Height = this.pnlPage.Height;
            }
            else
            {
                // PageSettings.Bounds is in hundredths of an inch, so each page pixel stands for
                // 0.01 inch at 100% zoom; a portrait letter page gives 850 by 1100.
                this.pnlPage.Width = this.mReport.PageSettings.Bounds.Width;
                this.pnlPage.Height = this.mReport.PageSettings.Bounds.Height;
                // Margins apply only when showMargins is true. Every call in this form uses the
                // default false, so the chart area covers the whole page.
                if(showMargins)
                {
                    this.pnlChartArea.Top = this.mReport.PageSettings.Margins.Top;
                    this.pnlChartArea.Left = this.mReport.PageSettings.Margins.Left;
                    this.pnlChartArea.Width = this.pnlPage.Width - this.mReport.PageSettings.Margins.Left - this.mReport.PageSettings.Margins.Right;
                    this.pnlChartArea.Height = this.pnlPage.Height - this.mReport.PageSettings.Margins.Top - this.mReport.PageSettings.Margins.Bottom;
                }
                else
                {
                    this.pnlChartArea.Top = 0;
                    this.pnlChartArea.Left = 0;
                    this.pnlChartArea.Width = this.pnlPage.Width;
                    this.pnlChartArea.Height = this.pnlPage.Height;
                }
            }
        }

        /// <summary>
        /// Sets the charts in their proper location and sets the data and style.
        /// </summary>
        private void FillReportPage()
        {
            // The zoom percentage becomes one factor for both directions. It is applied to pnlPage
            // and all its children after the charts are laid out, so 150% gives 1.5.
            float factor = (float)this.nudZoom.Value / 100.0f;
            // Scroll positions are reset before layout so the page is placed from its top-left
            // corner.
            this.tabViewReport.VerticalScroll.Value = 0;
            this.tabViewReport.HorizontalScroll.Value = 0;
            SizeF factors = new SizeF(factor, factor);

            // The chart area border follows the report setting, separately from each chart's own
            // border.
            if (this.mReport.ShowBorders)
            {
                this.pnlChartArea.BorderStyle = BorderStyle.FixedSingle;
            }
            else
            {
                this.pnlChartArea.BorderStyle = BorderStyle.None;
            }

            // AnnotateReport shrinks pnlChartArea by the title block height, so it must run before
            // the charts are sized from that panel.
            if (this.mReport.ShowAnnotations)
            {
                this.AnnotateReport();
            }
            
            // Fill the charts
            this.pnlChartArea.Controls.Clear();
            // Each chart is placed from its Plot in percent of the chart area: Location (0, 50)
            // and Size (100, 50) on an 850 by 900 area give top 450, left 0, height 450 and width
            // 850. Charts were taken out of the panel above and are added back here, so a chart
            // removed from Charts disappears on the next render.
            foreach (C1Chart chart in this.Charts)
            {
                Plot plot = chart.Tag as Plot;
                // BeginUpdate and EndUpdate wrap the sizing and filling, so the chart is not
                // redrawn after each single change.
                chart.BeginUpdate();
                chart.Top = (int)(plot.Location.Y / 100.0 * this.pnlChartArea.Height);
                chart.Left = (int)(plot.Location.X / 100.0 * this.pnlChartArea.Width);
                chart.Height = (int)(this.pnlChartArea.Height * plot.Size.Height / 100.0);
                chart.Width = (int)(this.pnlChartArea.Width * plot.Size.Width / 100.0);
                // fillChart regenerates this chart's data, scales, labels and annotations from its
                // Plot.
                this.fillChart(chart, plot);
                this.pnlChartArea.Controls.Add(chart);
                chart.EndUpdate();
            }

            // Grow panel if page size has been increased.
            this.pnlPage.Scale(factors);
        }

        /// <summary>
        /// Refreshes the report view after a change was made.
        /// </summary>
        private void RenderReportView()
        {
            // DrawPage must come first so FillReportPage scales from the unscaled page size rather
            // than the previous zoomed one.
            this.DrawPage();
            this.FillReportPage();
        }

        /// <summary>
        /// Draw the title block annotaions on the report
        /// </summary>
        private void AnnotateReport()
        {
            // Annotations[0] is the title block frame, and the entries from index 1 are placed
            // inside it. Sizes and positions are percentages of the page.
            if (this.mReport.ShowAnnotations && this.mReport.Annotations.Count > 0)
            {
                Annotation titleBlock = this.mReport.Annotations[0];
                // The previous title block panel is taken off the page before a new one is built.
                this.pnlPage.Controls.Remove(this.TitleBlock);

                this.TitleBlock = new Panel();
                // Height and width are percent of the page: 15% of a 900 pixel page is 135 pixels.
                this.TitleBlock.Height = (int)(titleBlock.size.Height * this.pnlPage.Height / 100.0);
                this.TitleBlock.Width = (int)(titleBlock.size.Width * this.pnlPage.Width / 100.0);

                // Visible on the frame controls only its border; the panel and its entries are
                // added either way.
                if (titleBlock.Visible)
                {
                    TitleBlock.BorderStyle = BorderStyle.FixedSingle;
                }
                else
                {
                    TitleBlock.BorderStyle = BorderStyle.None;
                }

                // The chart area loses the title block height. A title block at Y 0 sits on top
                // and pushes the chart area down; any other Y puts it directly below the chart
                // area.
                this.pnlChartArea.Height -= this.TitleBlock.Height;
                if (titleBlock.Location.Y == 0)
                {
                    this.pnlChartArea.Top = this.TitleBlock.Height;
                }
                else
                {
                    this.TitleBlock.Top = (this.pnlChartArea.Height + this.pnlChartArea.Top);
                }
                this.pnlPage.Controls.Add(this.TitleBlock);

                // Entries from index 1 are laid across the title block at their X percent and at Y
                // 0, so their Y value is not used on screen.
                for (int i = 1; i < this.mReport.Annotations.Count; i++)
                {
                    Annotation text = this.mReport.Annotations[i];
                    if (text.Visible)
                    {
                        // X is a percent of the page width in integer arithmetic: 25% of 850 gives
                        // 212.
                        Point location = new Point(text.Location.X * this.pnlPage.Width / 100, 0);

                        // An entry with an image becomes a zoomed PictureBox; any other entry
                        // becomes borderless read-only text.
                        if (text.image != null)
                        {
                            // Create a picture box.
                            PictureBox img = new PictureBox();
                            img.Image = text.image;
                            img.Size = new Size(text.size.Width * this.pnlPage.Width / 100, text.size.Height * this.pnlPage.Height / 100);
                            img.SizeMode = PictureBoxSizeMode.Zoom;
                            img.Location = location;
                            this.TitleBlock.Controls.Add(img);
                        }
                        else
                        {
                            // Create a text box.
                            TextBox anno = new TextBox();
                            anno.BorderStyle = BorderStyle.None;
                            anno.Multiline = true;
                            anno.ReadOnly = true;
                            anno.BackColor = Color.White;
                            // Disabled so the text cannot take focus or be edited on the page.
                            anno.Enabled = false;
                            anno.Name = text.Name;
                            anno.Text = text.Text;
                            anno.Font = text.font;
                            anno.TextAlign = text.TextAlign;
                            location.X = text.Location.X * this.pnlPage.Width / 100;
                            anno.Location = location;
                            anno.Size = new Size(text.size.Width * this.pnlPage.Width / 100, text.size.Height * this.pnlPage.Height / 100);
                            this.TitleBlock.Controls.Add(anno);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the selectable surveys of the plot's inclinometer, newest first, with the plot's
        /// Include, Exclude and Initial choices, then marks the automatic picks.
        /// </summary>
        private void fillSurveyGrid(Plot plt)
        {
            // Rows are rebuilt from scratch every time, so the check boxes always reflect the
            // Plot's lists rather than earlier clicks.
            this.dgvSurveys.Rows.Clear();
            int index = -1;
            foreach (Survey s in plt.Inst.Surveys)
            {
                // Humidity surveys are never listed, and Spiral surveys are dropped unless the
                // plot uses spiral correction.
                if (s.SurveyType != Survey.SensorType.Humidity && !(s.SurveyType == Survey.SensorType.Spiral && !plt.UseSpiral))
                {
                    // Of the Spiral surveys that pass, only those replacing another survey
                    // (ReplacesSurvey above zero) are listed; every other type passes.
                    if (s.SurveyType != Survey.SensorType.Spiral || s.ReplacesSurvey > 0)
                    {
                        // A survey with no depths is added to the plot's AlwaysExclude list, so
                        // filling the grid can change the Plot itself.
                        if (s.Num_Depths == 0 && !plt.AlwaysExclude.Contains(s.SurveyID))
                        {
                            plt.AlwaysExclude.Add(s.SurveyID);
                        }

                        // Cells follow the designer's column order: date, Auto (filled later by
                        // MarkSurveyAutoSelects), Include, Exclude and Initial.
                        index = this.dgvSurveys.Rows.Add(new object[]
                        {
                            s.SurveyDateTime,
                            false,
                            plt.AlwaysInclude.Contains(s.SurveyID),
                            plt.AlwaysExclude.Contains(s.SurveyID),
                            s.SurveyID == plt.InitialSurveyID
                        });
                        // The row Tag carries the SurveyID; the click handlers and
                        // MarkSurveyAutoSelects read it back with an int cast.
                        this.dgvSurveys.Rows[index].Tag = s.SurveyID;
                        if (this.advanced)
                        {
                            // The tooltip lists the survey's sensor and its per-axis correction
                            // values, and is set only under the Advanced license.
                            this.dgvSurveys.Rows[index].Cells[0].ToolTipText =
                                "Sensor: " + s.SensorSN +
                                (s.SettlementCorrected ? "\nCorrected for settlement" : "") +
                                "\nSensitivity: A=" + s.Sensitivity_A.ToString("0.000") + ", B=" + s.Sensitivity_B.ToString("0.000") +
                                "\nBias: A=" + s.Offset_A.ToString("0.0") + ", B=" + s.Offset_B.ToString("0.0") +
                                "\nRotation: A=" + s.Rot_Corr_A.ToString("0.0000") + ", B=" + s.Rot_Corr_B.ToString("0.0000") +
                                "\nTranslation: A=" + s.TranslationA.ToString() + ", B=" + s.TranslationB.ToString();
                        }
                    }
                }
            }

            // Column 0 holds DateTime values, so the descending sort puts the newest survey in row
            // 0, the order MarkSurveyAutoSelects counts in.
            this.dgvSurveys.Sort(this.dgvSurveys.Columns[0], ListSortDirection.Descending);
            this.MarkSurveyAutoSelects(plt);
        }

        /// <summary>
        /// Marks the surveys that are automatically selected for plotting.
        /// These are set with the Auto and SkipAuto properties of the Plot class.
        /// </summary>
        /// <param name="plt">plot that defines the surveys.</param>
        private void MarkSurveyAutoSelects(Plot plt)
        {
            // Walks the rows newest first. Excluded rows are passed over, the initial survey gets
            // Init, and the first AutoIncludes rows counted before it get Auto ticked. With
            // AutoIncludes 2 and rows s5, s4, s3 (initial), s2, the rows s5 and s4 are ticked, s3
            // gets Init and s2 stays unticked.
            int count = 0;
            // nudSkip is hidden by the designer; at its value of 0 the step is 1, so every row is
            // visited.
            int skip = (int)this.nudSkip.Value + 1;
            bool inc = true;
            for (int i = 0; i < this.dgvSurveys.Rows.Count; i += skip)
            {
                DataGridViewRow row = this.dgvSurveys.Rows[i];
                // An always-excluded row is unticked and the next row is handled in its place in
                // the same pass; at the last row the walk ends.
                if (plt.AlwaysExclude.Contains((int)row.Tag))
                {
                    row.Cells[1].Value = false;
                    if (i + 1 >= this.dgvSurveys.Rows.Count)
                        break;
                    row = this.dgvSurveys.Rows[++i];
                }

                // Once the initial survey is reached, inc turns false so later rows counted toward
                // AutoIncludes are unticked, and the step drops to 1.
                if (plt.InitialSurveyID == (int)row.Tag)
                {
                    row.Cells[4].Value = true;
                    row.Cells[1].Value = false;
                    inc = false;
                    skip = 1;
                }
                else if(count++ < plt.AutoIncludes)
                {
                    row.Cells[1].Value = inc;
                }
            }
        }

        #endregion Helper Functions

        #region ======== Chart Methods ========

        /// <summary>
        /// Creates a chart for a Plot, appends it to Charts, wires the mouse and drag handlers and
        /// sets the default styling. The chart is not placed on the page or filled with data until
        /// FillReportPage runs.
        /// </summary>
        private void addChart(Plot plt)
        {
            C1Chart chart = new C1Chart();
            this.Charts.Add(chart);

            chart.BackColor = Color.White;
            chart.ChartArea.PlotArea.BackColor = Color.White;
            chart.ForeColor = System.Drawing.SystemColors.ControlText;
            chart.Legend.Visible = true;
            
            if (this.chkShowChartBorders.Checked)
            {
                chart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            else
            {
                chart.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            chart.Margin = new System.Windows.Forms.Padding(0);
            chart.Interaction.Enabled = true;
            // Every chart shares the one designer context menu, and chart_MouseDown enables its
            // items to match what was right-clicked.
            chart.ContextMenuStrip = this.ChartContextMenu;
            chart.MouseDown += chart_MouseDown;
            chart.MouseClick += chart_MouseClick;
            chart.MouseDoubleClick += chart_MouseDoubleClick;
            chart.MouseMove += chart_MouseMove;
            chart.MouseLeave += chart_MouseLeave;
            // Dropping is allowed so labels and the legend dragged by chart_MouseDown can land on
            // the chart.
            chart.AllowDrop = true;
            chart.DragDrop += chart_DragDrop;
            chart.DragOver += chart_DragOver;
            chart.Repaint = true;

            // Polar charts start their angle at 270 degrees. This matters only when fillChart
            // switches the group to Polar for a rose view.
            chart.ChartGroups.Group0.Polar.SetStartDegrees(270);

            // The Tag links the chart to its Plot; almost every handler in the form gets the Plot
            // back with chart.Tag as Plot.
            chart.Tag = plt;
            chart.ColorGeneration = ColorGeneration.Flow;
            ChartGroup cg0 = chart.ChartGroups.Group0;
            cg0.ChartType = Chart2DTypeEnum.XYPlot;
            cg0.Name = plt.ChartTitle;

            Area ca = chart.ChartArea;
            ca.PlotArea.Boxed = true;
            // Missing fonts are filled in on the Plot itself, so later code can use them without
            // null checks.
            if(plt.TitleFont == null)
                plt.TitleFont = new Font("Arial", 12.0f);
            if(plt.AxisFont == null)
                plt.AxisFont =new Font("Arial", 10.0f);
            if(plt.LegendFont == null)
                plt.LegendFont = new Font("Arial", 8.0f);

            ca.AxisX.Font = plt.AxisFont;
            ca.AxisY.Font = plt.AxisFont;
            ca.AxisX.ForeColor = Color.Black;
            ca.AxisY.ForeColor = Color.Black;

            // Provisional axis titles; fillChartLabels overwrites both when the chart is filled.
            ca.AxisX.Text = (plt.PlotType != Plot.Type.Time ? "Depth " + plt.Inst.DepthUnits : "Time (Date)");
            ca.AxisY.Text = plt.PlotType.ToString();
            // Depth runs downward unless elevation is shown, which increases upward.
            ca.AxisX.Reversed = !plt.ShowElevation;

            ca.AxisX.GridMajor.Visible = true;
            ca.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
            ca.AxisX.GridMinor.Visible = true;
            ca.AxisX.GridMinor.Pattern = LinePatternEnum.Dash;
            ca.AxisX.AnnoMethod = AnnotationMethodEnum.Mixed;
            ca.AxisY.GridMajor.Visible = true;
            ca.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            ca.AxisY.GridMinor.Visible = true;
            ca.AxisY.GridMinor.Pattern = LinePatternEnum.Dash;

            // Selecting here happens before any data is loaded, so the header text is still empty
            // at this point.
            SetSelectedChart(chart);
        }

        /// <summary>
        /// Draws the inclinometer's boring log in chart group 1 as stacked hatched area bands
        /// against the hidden AxisY2. Each BoringRecord becomes one series of two points, its top
        /// and bottom depth, both at BoringLogWidth, labelled and coloured from the record.
        /// </summary>
        private void fillBoringLog(C1Chart TabChart, Plot plt)
        {
            // Clear the boring log
            TabChart.ChartGroups[1].ChartData.SeriesList.Clear();
            // The old bands are cleared first, so turning the log off or having no records leaves
            // it empty.
            if (!plt.ShowBoringLog || plt.Inst.BoringLog.Count < 1)
                return;

            //    Setup the log
            float min =(float)TabChart.ChartGroups[0].ChartData.MinX;
            float max = (float)TabChart.ChartGroups[0].ChartData.MaxX;
            float start = 0.0f;
            float end = 100.0f;
            float[] x = new float[] { min, max };
            float[] y = new float[] { plt.BoringLogWidth, plt.BoringLogWidth };

            // AxisY2 runs from 0 to 100 by default, so a band of width 20 fills the left 20%.
            // Right alignment flips the axis to -100 to 0 and the band to -20, filling the right
            // 20%. Center with width 20 gives -40 to 60, so the band covers 40% to 60% of the
            // width.
            if (plt.BoringLogAlignment == HorizontalAlignment.Right)
            {
                start = -100.0f;
                end = 0.0f;
                y[0] *= -1;
                y[1] *= -1;
            }
            else if (plt.BoringLogAlignment == HorizontalAlignment.Center)
            {
                start = -50 + plt.BoringLogWidth / 2;
                end = 100f + start;
            }
            TabChart.ChartGroups[1].ChartType = Chart2DTypeEnum.Area;
            TabChart.ChartGroups[1].Stacked = true;
            TabChart.ColorGeneration = (ColorGeneration)(-1);
            ChartDataSeries series = null;
            try
            {
                foreach (BoringRecord log in plt.Inst.BoringLog)
                {
                    series = new ChartDataSeries();
                    series.Label = log.Label;
                    series.LegendEntry = plt.ShowBoringLogLegend;
                    series.FillStyle.Alpha = plt.BoringLogAlpha;

                    // Use just a little gray for the center of the hatch pattern color.
                    series.FillStyle.Color1 = Color.Transparent;
                    series.FillStyle.Color2 = log.color;
                    series.FillStyle.FillType = FillTypeEnum.Hatch;
                    series.FillStyle.HatchStyle = (HatchStyleEnum)log.FillPattern;

                    // Depths are taken from the record, turned into elevations when needed, and
                    // then converted to the plot's preferred units.
                    x[0] = log.DepthTop;
                    x[1] = log.DepthBottom;

                    // Elevation is the instrument elevation minus depth: 100 minus a top depth of
                    // 4 gives 96.
                    if (plt.ShowElevation)
                    {
                        x[0] = (float)(plt.Inst.Elevation - x[0]);
                        x[1] = (float)(plt.Inst.Elevation - x[1]);
                    }
                    // Meters to feet uses 3.28083 and feet to meters 0.3048, rounded to two
                    // decimals: a 10 m depth becomes 32.81 ft.
                    if (plt.PreferredUnits == Plot.ChartUnits.English && plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters)
                    {
                        x[0] = (float)Math.Round(x[0] * 3.28083, 2);
                        x[1] = (float)Math.Round(x[1] * 3.28083, 2);
                    }
                    else if (plt.PreferredUnits == Plot.ChartUnits.Metric && plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
                    {
                        x[0] = (float)Math.Round(x[0] * 0.3048, 2);
                        x[1] = (float)Math.Round(x[1] * 0.3048, 2);
                    }

                    series.X.CopyDataIn(x);
                    series.Y.CopyDataIn(y);
                    TabChart.ChartGroups[1].ChartData.SeriesList.Add(series);
                }
                // AxisY2 is fixed and hidden so band widths read as percentages of the plot width.
                Area ca = TabChart.ChartArea;
                ca.AxisY2.AutoMax = false;
                ca.AxisY2.AutoMin = false;
                ca.AxisY2.AutoOrigin = false;
                ca.AxisY2.Visible = false;
                ca.AxisY2.Min = start;
                ca.AxisY2.Max = end;
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
        }

        /// <summary>
        /// Rebuilds one chart from its Plot. The data is filled before SetChartScales reads its
        /// range, and the scales before the labels and annotations. FillDataGrid then refreshes the
        /// table for the selected chart, which need not be this one.
        /// </summary>
        private void fillChart(C1Chart chart, Plot plot)
        {
            // A chart without a Plot tag, or no chart, is left as it is.
            if (chart == null || plot == null)
                return;

            plot.SetReadonlyAttributes();
            chart.Name = plot.ChartTitle;
            Area ca = chart.ChartArea;

            // Top views refuse checksum and time plot types with a message and leave the chart
            // unchanged.
            if (plot.View != Plot.ViewType.Default)
            {
                if (plot.PlotType == Plot.Type.Checksum || plot.PlotType == Plot.Type.Difference_Checksum)
                {
                    MessageBox.Show("Cannot plot checksoms on a top view.", "Plot Settings Error");
                    return;
                }
                else if (plot.PlotType == Plot.Type.Time)
                {
                    MessageBox.Show("Cannot show time plots on a top view.", "Plot Settings Error");
                    return;
                }

                // The polar rose reverses its angle axis; the A-B top view is an inverted XY plot.
                if (plot.View == Plot.ViewType.Top_Polar)
                {
                    chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Polar;
                    ca.AxisX.Reversed = true;
                    ca.Inverted = false;
                }
                else
                {
                    chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                    ca.AxisX.Reversed = false;
                    ca.Inverted = true;
                }
            }
            else
            {
                // Boring logs are drawn only for depth charts in the default view, since time
                // charts have no depth axis.
                if (plot.PlotType != Plot.Type.Time)
                    this.fillBoringLog(chart, plot);
                chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                // IsVertical inverts the area so depth runs down the side instead of along the
                // bottom.
                ca.Inverted = plot.IsVertical;
                ca.AxisX.Reversed = !plot.ShowElevation;
            }
            this.fillChartData(chart, plot);
            this.SetChartScales(chart, plot);
            this.fillChartLabels(chart, plot);
            this.AnnotateChart(chart, plot);

            this.FillDataGrid();    // fill table with data
        }

        /// <summary>
        /// Builds the header, axis titles and legend placement. Automatic titles are written back
        /// into the Plot's ChartTitle, DepthTitle and DataTitle, and then those Plot values are
        /// applied to the chart, so user-set titles survive when the auto flags are off.
        /// </summary>
        private void fillChartLabels(C1Chart chart, Plot plt)
        {
            // axisLabel starts as wording for the type, ending in "in" so units can be appended: a
            // Profile_Change chart in mm ends up as "Profile Change in mm".
            string axisLabel = plt.PlotType.ToString();
            if (plt.PlotType == Plot.Type.Profile_Change)
            {
                axisLabel = "Profile Change in";
            }
            else if (plt.PlotType == Plot.Type.Difference_Checksum)
            {
                axisLabel = "Difference Checksum in";
            }
            else if (plt.PlotType == Plot.Type.Tilt_Change)
            {
                axisLabel = "Tilt Change in";
            }
            else if (plt.PlotType == Plot.Type.Checksum)
            {
                axisLabel = "Checksum in";
            }
            else if (plt.PlotType == Plot.Type.Tilt)
            {
                axisLabel = "Tilt in";
            }
            else if (plt.PlotType == Plot.Type.Profile)
            {
                axisLabel = "Profile in";
            }
            else if (plt.PlotType == Plot.Type.Time)
            {
                axisLabel = "Profile Change vs Time in";
            }
            else
            {
                plt.ChartTitle += plt.PlotType.ToString() + " " + plt.PlotAxis.ToString();
            }

            if (plt.ChartAutoTitle)
            {
                // The auto title is site, instrument name and axis, or Top View. Change plots that
                // hide the initial survey get a second line with its date, which SetSelectedChart
                // cuts off for the group box caption.
                plt.ChartTitle = plt.Inst.Site.Trim() + " " + plt.Inst.InclinometerName.Trim() + " ";
                if (plt.View == Plot.ViewType.Default)
                {
                    plt.ChartTitle += plt.PlotAxis.ToString();
                }
                else
                {
                    plt.ChartTitle += " Top View";
                }
                if (!plt.ShowInitial && plt.InitialSurvey != null)
                {
                    if (plt.PlotType == Plot.Type.Profile_Change ||
                        plt.PlotType == Plot.Type.Tilt_Change ||
                        plt.PlotType == Plot.Type.Difference_Checksum)
                    {
                        plt.ChartTitle += "\nInitial: " + plt.InitialSurvey.SurveyDateTime.ToShortDateString();
                    }
                }
            }

            if (plt.DataAutoTitle)
            {
                // English and Metric force feet or meters; otherwise the name of the instrument's
                // own depth units is used.
                plt.DepthTitle = plt.ShowElevation ? "Elevation in " : "Depth in ";
                if (plt.PreferredUnits == Plot.ChartUnits.English)
                {
                    plt.DepthTitle += "Feet";
                }
                else if (plt.PreferredUnits == Plot.ChartUnits.Metric)
                {
                    plt.DepthTitle += "Meters";
                }
                else
                {
                    plt.DepthTitle += plt.Inst.DepthUnits.ToString();
                }
                // Time charts label their X axis with dates instead, including times when legend
                // times are shown.
                if (plt.PlotType == Plot.Type.Time)
                {
                    plt.DepthTitle = plt.ShowLegendTime ? "Date and Time" : "Date";
                }
                if (plt.PlotType == Plot.Type.Checksum || plt.PlotType == Plot.Type.Difference_Checksum)
                {
                    // Checksums are labelled in the instrument's display units, with Sine shown as
                    // raw data units.
                    if (plt.Inst.DisplayUnits == Inclinometer.DataUnits.Sine)
                    {
                        axisLabel += " Raw Data Units";
                    }
                    else
                    {
                        axisLabel += " " + plt.Inst.DisplayUnits.ToString();
                    }
                }
                else if (plt.PlotAxis == Plot.Axis.Angle)
                {
                    axisLabel = "Direction of " + axisLabel + " Degrees";
                }
                else
                {
                    if (plt.PlotAxis == Plot.Axis.Magnitude)
                    {
                        axisLabel = "Resultant " + plt.PlotType.ToString() + " in";
                    }
                    // Imperial names apply when the instrument is in feet with Auto units, or when
                    // English is forced. UnitsConversion is the multiplier from the depth unit: 12
                    // reads as inches, 1 as feet, and anything else as a fraction of a foot.
                    if ((plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && plt.PreferredUnits == Plot.ChartUnits.Auto) ||
                        plt.PreferredUnits == Plot.ChartUnits.English)
                    {
                        if (plt.UnitsConversion == 12.0)
                        {
                            axisLabel += " Inches";
                        }
                        else if (plt.UnitsConversion == 1.0)
                        {
                            axisLabel += " Feet";
                        }
                        else
                        {
                            axisLabel += " Feet / " + plt.UnitsConversion.ToString();
                        }
                    }
                    else
                    {
                        // Metric conversions name the unit: 1000 is mm, 100 cm, 10 dm and 1 m;
                        // other values are written as a fraction of a meter.
                        if (plt.UnitsConversion == 1000.0)
                        {
                            axisLabel += " mm";
                        }
                        else if (plt.UnitsConversion == 100.0)
                        {
                            axisLabel += " cm";
                        }
                        else if (plt.UnitsConversion == 10.0)
                        {
                            axisLabel += " dm";
                        }
                        else if (plt.UnitsConversion == 1.0)
                        {
                            axisLabel += " m";
                        }
                        else
                        {
                            axisLabel += " Meters / " + plt.UnitsConversion.ToString();
                        }
                    }
                }
                plt.DataTitle = axisLabel;

                // Rose views put the same data title on both axes; A-B top views prefix each with
                // its axis letter.
                if (plt.View == Plot.ViewType.Top_Polar)
                {
                    plt.DepthTitle = plt.DataTitle;
                }
                else if (plt.View == Plot.ViewType.Top_AB)
                {
                    plt.DepthTitle = "A axis " + plt.DataTitle;
                    plt.DataTitle = "B axis " + plt.DataTitle;
                }

                // The prefix, a newline plus the word Corrections, is 12 characters, so a length
                // above 12 means at least one correction was appended; bias with rotation adds ":
                // Bias: Rotation" after it.
                StringBuilder corr = new StringBuilder("\nCorrections");
                if (plt.UseBiasShift)
                    corr.Append(": Bias");
                if (plt.UseOrientation)
                    corr.Append(": Orientation");
                if (plt.UseRotation)
                    corr.Append(": Rotation");
                if (plt.UseSensitivity)
                    corr.Append(": Sensitivity");
                if (plt.UseSpiral)
                    corr.Append(": Spiral");
                if (plt.UseSurveyOffset)
                    corr.Append(": Translation");
                if (corr.Length > 12)
                    plt.DataTitle = axisLabel + corr.ToString();
            }

            chart.Font = plt.TitleFont;
            chart.Header.Text = plt.ChartTitle;
            // An empty title hides the header area altogether.
            chart.Header.Visible = plt.ChartTitle != "";
            chart.Header.Compass = CompassEnum.North;

            chart.Footer.Text = "";
            chart.Footer.Visible = false;
            chart.Footer.Compass = CompassEnum.South;

            chart.Legend.Style.Font = plt.LegendFont;
            chart.Legend.Visible = true;
            // LegendLocation holds the point where a dragged legend was dropped, which
            // chart_DragDrop stores.
            chart.Legend.Location = plt.LegendLocation;
            chart.Legend.Orientation = (OrientationEnum)plt.LegendOrientation;
            // Plot.Position values are cast straight to the chart's compass enum, and
            // Position.None hides the legend.
            if (plt.LegendDefaultLocation == Plot.Position.None)
            {
                chart.Legend.Visible = false;
            }
            else
            {
                chart.Legend.Visible = true;
                // If setting the compass throws, the plot falls back to Right and the legend goes
                // East.
                try
                {
                    chart.Legend.Compass = (CompassEnum)plt.LegendDefaultLocation;
                }
                catch
                {
                    plt.LegendDefaultLocation = Plot.Position.Right;
                    chart.Legend.Compass = CompassEnum.East;
                }
            }

            Area ca = chart.ChartArea;
            ca.AxisX.Font = plt.AxisFont;
            ca.AxisX.Text = plt.DepthTitle;
            ca.AxisY.Font = plt.AxisFont;
            ca.AxisY.Text = plt.DataTitle;            
            // When inverted, the depth axis stands vertical, so its title turns 270 degrees and
            // the data title stays level.
            if (ca.Inverted)
            {
                ca.AxisX.Rotation = RotationEnum.Rotate270;
                ca.AxisY.Rotation = RotationEnum.Rotate0;
            }
            else
            {
                ca.AxisX.Rotation = RotationEnum.Rotate0;
                ca.AxisY.Rotation = RotationEnum.Rotate270;
            }
            ca.AxisX.Alignment = StringAlignment.Center;
            ca.AxisY.Alignment = StringAlignment.Center;
        }

        /// <summary>
        /// Draws a time chart with one series per depth zone and one point per survey, the change
        /// between the zone's top and bottom rows. GeneratePlotData returns depths in column 0 and
        /// one column per survey after it, and the survey column names in ColumnNames are parsed as
        /// dates.
        /// </summary>
        private void fillTimeChartData(C1Chart chart, Plot plt)
        {
            Area ca = chart.ChartArea;
            ChartGroup cg0 = chart.ChartGroups.Group0;
            cg0.ChartType = Chart2DTypeEnum.XYPlot;
            cg0.Name = plt.ChartTitle;
            cg0.ChartData.PointStylesList.Clear();
            chart.ColorGeneration = (ColorGeneration)(-1);

            ChartDataSeriesCollection series = cg0.ChartData.SeriesList;
            series.Clear();
            double factor = 1.0;
            // Depths are converted only when the preferred units differ from the instrument's:
            // feet to meters by 0.3048, meters to feet by 3.28083.
            if (plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && plt.PreferredUnits == Plot.ChartUnits.Metric)
                factor = 0.3048;
            else if (plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters && plt.PreferredUnits == Plot.ChartUnits.English)
                factor = 3.28083;
            else
                factor = 1.0; // don't need to do anything

            float[][] data = plt.GeneratePlotData();
            bool dayAsValue = true;
            // A depth title containing DAY switches the X values from dates to whole days since
            // the first survey.
            if (plt.DepthTitle.ToUpper().Contains("DAY"))
                dayAsValue = false;

            int count = 0;
            Zone[] zone = plt.Zones.ToArray();
            // values, days and daysRel hold one entry per survey column, so they are one shorter
            // than data.
            float[] values = new float[data.Length - 1];
            DateTime[] days = new DateTime[data.Length - 1];
            int[] daysRel = new int[data.Length - 1];
            string label = days[0].ToString("d");
            if (dayAsValue)
            {
                ca.AxisX.AnnoFormat = FormatEnum.DateManual;
                ca.AxisX.AnnotationRotation = 50;
            }
            else
            {
                ca.AxisX.AnnoFormat = FormatEnum.NumericManual;
                ca.AxisX.AnnotationRotation = 0;
            }
            ca.AxisX.Reversed = false;
            if (plt.ShowLegendTime)
            {
                ca.AxisX.AnnoFormatString = "g";
            }
            else
            {
                ca.AxisX.AnnoFormatString = "d";
            }

            // Without zones, a single zone from the first to the last depth is created and stored
            // in plt.Zones, so the plot keeps it after this call.
            if (zone == null || zone.Length == 0)
            {
                Zone z = new Zone();
                z.PlotID = plt.PlotID;
                z.ZoneNum = 1;
                z.Top = data[0][0];
                z.Bottom = data[0][data[0].Length - 1];

                plt.Zones.Add(z);   // Make a default zone.
                zone = plt.Zones.ToArray();
            }
            count = zone.Length;

            for (int i = 0; i < count; i++)  // For each zone
            {
                ChartDataSeries s = series.AddNewSeries();
                int index = 0;
                int maxIndex = data[0].Length - 1;
                // Each zone is copied before conversion so the stored zones keep their original
                // depths.
                zone[i] = new Zone(zone[i]);

                if (plt.ShowElevation)
                {
                    // With elevation shown, values fall along the array, so index ends as the last
                    // row at or above the zone top and maxIndex as the first row at or below the
                    // bottom, each with a 0.1 tolerance.
                    zone[i].Top = (float)Math.Round((plt.Inst.Elevation - zone[i].Top) * factor, 2);
                    zone[i].Bottom = (float)Math.Round((plt.Inst.Elevation - zone[i].Bottom) * factor, 2);

                    // Find the depth indexes of the zones.
                    for (int j = 0; j < data[0].Length; j++)
                    {
                        if (data[0][j] >= zone[i].Top - 0.1)
                        {
                            index = j;
                        }
                        if (data[0][j] <= zone[i].Bottom + 0.1)
                        {
                            maxIndex = j;
                            break;
                        }
                    }
                }
                else
                {
                    // In depth order, index is the last row not deeper than the top plus 0.1, and
                    // maxIndex the first row at least as deep as the bottom less 0.1. With depths
                    // 0, 2, 4 up to 20 and a zone from 4 to 10, index ends at 2 and the loop stops
                    // with maxIndex 5.
                    zone[i].Top = (float)Math.Round((zone[i].Top) * factor, 2);
                    zone[i].Bottom = (float)Math.Round((zone[i].Bottom) * factor, 2);

                    // Find the depth indexes of the zones.
                    for (int j = 0; j < data[0].Length; j++)
                    {
                        if (data[0][j] <= zone[i].Top + 0.1)
                        {
                            index = j;
                        }
                        if (data[0][j] >= zone[i].Bottom - 0.1)
                        {
                            maxIndex = j;
                            break;
                        }
                    }
                }

                // Column 0 is depth, so survey j sits in data[j] and ColumnNames[j]; daysRel
                // counts days from the first survey column.
                for (int j = 1; j < plt.ColumnNames.Length; j++) // One plot for each column 
                {
                    days[j - 1] = System.DateTime.Parse(plt.ColumnNames[j]);
                    daysRel[j - 1] = System.DateTime.Parse(plt.ColumnNames[j]).Subtract(System.DateTime.Parse(plt.ColumnNames[1])).Days;

                    // A survey shorter than the zone's bottom row uses its last row instead.
                    if (maxIndex >= data[j].Length)
                        maxIndex = data[j].Length - 1;

                    // The point is the reading at the zone top minus the reading at the bottom:
                    // 12.0 at the top and 3.5 at the bottom give 8.5.
                    values[j - 1] = (data[j][index] - data[j][maxIndex]);   // surveys data starts at y[1]
                }
                if (dayAsValue)
                {
                    // Date mode stores DateTime X values, which the export, grid and label code
                    // later cast back to DateTime.
                    s.X.DataType = typeof(DateTime);
                    s.X.CopyDataIn(days);
                }
                else
                {
                    s.X.CopyDataIn(daysRel);
                }

                s.Y.CopyDataIn(values);
                s.Label = zone[i].Top.ToString("0.0") + " to " + zone[i].Bottom.ToString("0.0");
                // Colours cycle through lineColors by zone number.
                s.LineStyle.Color = this.lineColors[i % this.lineColors.Length];
                s.SymbolStyle.Color = this.lineColors[i % this.lineColors.Length];
            }   // One series for each zone.

        }

        /// <summary>
        /// Fills the data for a chart object from the data generated by a Plot object.
        /// </summary>
        /// <param name="chart">C1Chart object</param>
        /// <param name="plot">Plot object</param>
        private void fillChartData(C1Chart chart, Plot plt)
        {
            // Clears group 0 and refills it from GeneratePlotData. In the default view, time
            // charts go to fillTimeChartData and other types get one series per survey column plus
            // uncertainty bands for change plots; top views go to fillTopViewData. Any exception
            // is logged and shown, leaving whatever series were already added.
            Area chartArea = chart.ChartArea;
            ChartGroup cg0 = chart.ChartGroups.Group0;
            cg0.ChartType = Chart2DTypeEnum.XYPlot;
            cg0.Name = plt.ChartTitle;
            cg0.ChartData.PointStylesList.Clear();
            chart.ColorGeneration = (ColorGeneration)(-1);

            ChartDataSeriesCollection series = cg0.ChartData.SeriesList;
            series.Clear();
            
            plt.SetReadonlyAttributes();
            try
            {
                if (plt.View == Plot.ViewType.Default)  // Regular plot view
                {
                    float[][] data = plt.GeneratePlotData();
                    if (plt.PlotType == Plot.Type.Time)
                    {
                        this.fillTimeChartData(chart, plt);
                    }
                    else
                    {
                        // Column 0 is depth, and column 1 is plotted only when ShowInitial is set;
                        // otherwise series start at column 2.
                        int start = 2;
                        if (plt.ShowInitial)
                        {
                            start = 1;
                        }
                        for (int s = start; s < data.Length; s++) // One plot for each column of data.
                        {
                            chartArea.AxisX.AnnoFormat = FormatEnum.NumericManual;
                            chartArea.AxisX.AnnoFormatString = "";
                            chartArea.AxisX.AnnotationRotation = 0;
                            ChartDataSeries series0 = series.AddNewSeries();
                            // With SumFromTop the arrays go in as they are. Otherwise both are
                            // added from their ends backward over the shorter length, so depth and
                            // data stay paired from the last row.
                            if (plt.SumFromTop) // Data is in order of survey file.
                            {
                                series0.X.CopyDataIn(data[0]);      // Depths
                                series0.Y.CopyDataIn(data[s]);      // Data
                            }
                            else // data is inverted.
                            {
                                int cnt0 = data[0].Length < data[s].Length ? data[0].Length : data[s].Length;
                                int i = data[0].Length;
                                int j = data[s].Length;
                                for (int m = 0; m < cnt0; m++)
                                {
                                    series0.X.Add(data[0][--i]);        // Depths
                                    series0.Y.Add(data[s][--j]);        // Data
                                }
                            }
                            series0.Label = plt.ColumnNames[s];
                            // Colour by column index mod 7, so column 2 is Red under the default
                            // colours.
                            series0.LineStyle.Color = this.lineColors[s % this.lineColors.Length];
                            series0.SymbolStyle.Color = this.lineColors[s % this.lineColors.Length];
                            series0.FitType = FitTypeEnum.Line;
                        }
                    }
                    // Field accuracy bands are drawn only for Profile_Change and Tilt_Change,
                    // along the depth column.
                    if (plt.PlotType == Plot.Type.Profile_Change || plt.PlotType == Plot.Type.Tilt_Change)
                    {
                        if (plt.ShowUncertainty)
                        {
                            this.FillUncertainty(chart, data[0], plt);
                        }
                    }
                    // Copies the auto scales of the selected chart and plot, which may not be the
                    // ones being filled, back into that Plot.
                    this.GetChartAutoScales(this.SelectedChart, this.SelectedPlot);
                }
                else // Top View plot
                {
                    fillTopViewData(chart, plt);
                }
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
                MessageBox.Show("frmReport.fillChartData(): error while generating data for " + plt.Inst.Site + ":" + plt.Inst.InclinometerName + " "
                    + plt.PlotType.ToString() + "\n" + e.Message);
            }
        }

        /// <summary>
        /// Fill a series with top view data to a chart.
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="plt"></param>
        private void fillTopViewData(C1Chart chart, Plot plt)
        {
            // Builds top view series by generating the data twice with a different PlotAxis: angle
            // then magnitude for the polar rose, A then B for the scatter view, so PlotAxis is
            // left at Magnitude or B afterward. Because X no longer holds depth, each series' Tag
            // holds the depth of each of its points for the grid, export and print code.
            Area chartArea = chart.ChartArea;
            ChartGroup cg0 = chart.ChartGroups.Group0;
            cg0.ChartType = Chart2DTypeEnum.XYPlot;
            cg0.Name = plt.ChartTitle;
            cg0.ChartData.PointStylesList.Clear();
            chart.ColorGeneration = (ColorGeneration)(-1);

            ChartDataSeriesCollection series = cg0.ChartData.SeriesList;
            series.Clear();
            plt.SetReadonlyAttributes();

            float[][] xArray = null;
            float[][] yArray = null;
            if (plt.View == Plot.ViewType.Top_Polar) // This is a rose plot, display as polar 
            {
                cg0.ChartType = Chart2DTypeEnum.Polar;
                plt.PlotAxis = Plot.Axis.Angle;
                xArray = plt.GeneratePlotData();
                plt.PlotAxis = Plot.Axis.Magnitude;
                yArray = plt.GeneratePlotData();
            }
            else // This is a normal top view, display as scatter plot 
            {
                cg0.ChartType = Chart2DTypeEnum.XYPlot;
                plt.PlotAxis = Plot.Axis.A;
                xArray = plt.GeneratePlotData();
                plt.PlotAxis = Plot.Axis.B;
                yArray = plt.GeneratePlotData();
            }

            // Column 0 of each array is depth, and column 1 is never drawn in a top view.
            for (int s = 2; s < xArray.Length; s++) // One plot for each column of data.
            {
                ChartDataSeries sr = series.AddNewSeries();
                sr.Label = plt.ColumnNames[s];
                sr.LineStyle.Color = this.lineColors[s % this.lineColors.Length];
                sr.SymbolStyle.Color = this.lineColors[s % this.lineColors.Length];

                // Save the depth array with the series - used to set scales from data exactly.
                sr.Tag = xArray[0];
                float[] depths = xArray[0];
                if (plt.SumFromTop) // Data is in order of survey file.
                {
                    sr.X.CopyDataIn(xArray[s]);
                    sr.Y.CopyDataIn(yArray[s]);
                    sr.Tag = xArray[0];
                }
                else                // data is inverted
                {
                    // In reversed order, point m comes from row cnt0-1-m for both X and Y, and
                    // depths is filled so that depths[k] is the depth of the series' kth point.
                    int cnt0 = xArray[s].Length;
                    int i = xArray[s].Length;
                    int j = 0;
                    depths = new float[cnt0];
                    for (int m = 0; m < cnt0; m++)
                    {
                        sr.X.Add(xArray[s][--i]);        // Bearing
                        sr.Y.Add(yArray[s][i]);          // Resultant
                        // The guard skips rows when the depth column and the survey column differ
                        // in length.
                        if (i < depths.Length && j < xArray[0].Length)
                        {
                            depths[i] = xArray[0][j++];  // Depths
                        }
                    }

                    sr.Tag = depths;     // Save the depth array with the series - used to set scales from data exactly.
                    ((ChartDataSeries)series[0]).Tag = depths;
                }
                sr.FitType = FitTypeEnum.Line;
            }

            // Uncertainty is drawn for top views whenever it is enabled, whatever the plot type.
            if (plt.ShowUncertainty)
            {
                this.FillUncertainty(chart, xArray[0], plt);
            }
        }
        
        /// <summary>
        /// Adds field accuracy series to group 0 without legend entries. The default view gets a
        /// positive and a negative band along depth; the rose view gets a ring at one radius and
        /// the A-B view a circle, each sampled every 5 degrees (73 points) in s1 only.
        /// </summary>
        private void FillUncertainty(C1Chart chart, float[] Depths, Plot plot)
        {
            ChartDataSeriesCollection series = chart.ChartGroups.Group0.ChartData.SeriesList;

            float ran = plot.RandomUncertainty;
            float sys = plot.SystematicUncertainty;
            // Errors per depth interval; for Tilt_Change they stay constant, and for
            // Profile_Change they grow with the number of intervals summed.
            float err = ran + sys;
            float interval = plot.Inst.DepthInterval;

            bool cumulative = (plot.PlotType == Plot.Type.Profile_Change);

            // Uncertainty series.
            ChartDataSeries s1 = series.AddNewSeries();
            s1.Label = "Field Accuracy";
            s1.LineStyle.Color = System.Drawing.Color.Green;
            s1.SymbolStyle.Color = System.Drawing.Color.Green;
            s1.LineStyle.Pattern = LinePatternEnum.Dash;
            s1.SymbolStyle.Shape = SymbolShapeEnum.None;
            s1.FitType = FitTypeEnum.Line;
            s1.LegendEntry = false;
            s1.FillStyle.GradientStyle = GradientStyleEnum.Vertical;
            s1.FillStyle.HatchStyle = HatchStyleEnum.DarkUpwardDiagonal;

            // Create a second series to use as the negative of uncertainty.
            ChartDataSeries s2 = series.AddNewSeries();
            s2.Label = "Field Accuracy";
            s2.LineStyle.Color = System.Drawing.Color.Green;
            s2.SymbolStyle.Color = System.Drawing.Color.Green;
            s2.LineStyle.Pattern = LinePatternEnum.Dash;
            s2.SymbolStyle.Shape = SymbolShapeEnum.None;
            s2.FitType = FitTypeEnum.Line;
            s2.LegendEntry = false;
            s2.FillStyle.GradientStyle = GradientStyleEnum.Vertical;
            s2.FillStyle.HatchStyle = HatchStyleEnum.DashedDownwardDiagonal;

            // firstIndex is the first index visited and stopIndex is the stop value. The default runs from
            // bottom to top; SumFromTop runs from top to bottom.
            int firstIndex = Depths.Length - 1;
            int stopIndex = -1;
            int step = -1;
            if (plot.SumFromTop)
            {
                firstIndex = 0;
                stopIndex = Depths.Length;
                step = 1;
            }
            if (plot.View == Plot.ViewType.Default) // Rectangular plot
            {
                // For Profile_Change, the number of intervals from the summing end drives growth:
                // random error grows with its square root and systematic error linearly. With
                // random 0.01 and systematic 0.005 at the 4th interval, ran is 0.02 and sys is
                // 0.02.
                for (int i = firstIndex; i != stopIndex; i += step)
                {
                    if (cumulative)
                    {
                        if (plot.SumFromTop)
                        {
                            ran = (float)(plot.RandomUncertainty * Math.Sqrt(i));
                            sys = (plot.SystematicUncertainty * i);
                        }
                        else
                        {
                            ran = (float)(plot.RandomUncertainty * Math.Sqrt(Depths.Length - 1 - i));
                            sys = (plot.SystematicUncertainty * (Depths.Length - 1 - i));
                        }
                    }

                    // Interval is different for variable interval.
                    if (i == 0)
                    {
                        // interval is the local depth spacing: the difference to the neighbour at
                        // either end and half the span between neighbours inside, so uneven
                        // spacing is followed.
                        interval = Math.Abs(Depths[0] - Depths[1]);
                    }
                    else if (i == Depths.Length - 1)
                    {
                        interval = Math.Abs(Depths[i] - Depths[i - 1]);
                    }
                    else
                    {
                        interval = Math.Abs((Depths[i + 1] - Depths[i - 1]) / 2);
                    }

                    // Error at this depth in plot units: (0.02 + 0.02) times a 2 ft spacing times
                    // 12 gives 0.96 inches.
                    err = (float)((sys + ran) * interval * plot.UnitsConversion);
                    s1.X.Add(Depths[i]);
                    s1.Y.Add(err);
                    s2.X.Add(Depths[i]);
                    s2.Y.Add(err * (-1));
                }
            }
            else if (plot.View == Plot.ViewType.Top_Polar)   // Top view Rose Plot (single point)
            {
                // The rose view treats the whole profile as summed, so the count is the number of
                // depths.
                ran = (float)(plot.RandomUncertainty * Math.Sqrt(Depths.Length));
                sys = (plot.SystematicUncertainty * Depths.Length);
                err = (float)((sys + ran) * interval * plot.UnitsConversion);
                err *= 1.4159f;
                for (int i = 0; i <= 360; i += 5)
                {
                    s1.X.Add(i);
                    s1.Y.Add(err);
                }
            }
            else if (plot.View == Plot.ViewType.Top_AB) // Top view Scatter Plot (circle)
            {
                ran = (float)(plot.RandomUncertainty * Math.Sqrt(Depths.Length));
                sys = (plot.SystematicUncertainty * Depths.Length);
                err = (float)((sys + ran) * interval * plot.UnitsConversion);

                for (int i = 0; i <= 360; i += 5)
                {
                    // 0.0174532925 is pi over 180, turning the degree step into radians; the
                    // circle point is (sin, cos) scaled by err.
                    double ang = 0.01745329251994329500 * i;
                    double x = Math.Sin(ang) * err;
                    double y = Math.Cos(ang) * err;
                    double err2 = Math.Sqrt(x * x + y * y);

                    s1.X.Add(Math.Sin(ang) * err2);
                    s1.Y.Add(Math.Cos(ang) * err2);
                }
            }
        }

        /// <summary>
        /// Set the axis scales for a plot.
        /// </summary>
        /// <param name="TabChart">C1Chart</param>
        /// <param name="plt">Plot</param>
        private void SetChartScales(C1Chart TabChart, Plot plt)
        {
            // Applies the Plot's axis settings. Auto axes let the chart choose and the chosen
            // values are written back into the Plot, while manual axes take the Plot's values.
            // Rose views always auto-scale the X axis.
            ChartGroup cg0 = TabChart.ChartGroups.Group0;
            Area ca = TabChart.ChartArea;

            // X-axis (Depth) scaling
            if (plt.DepthAutoScale || plt.View == Plot.ViewType.Top_Polar)
            {
                ca.AxisX.AutoMax = true;
                ca.AxisX.AutoMin = true;
                ca.AxisX.AutoMajor = true;
                ca.AxisX.AutoMinor = true;
                ca.AxisX.AutoOrigin = true;

                // These values are read right after turning auto on, so they are the chart's
                // current ranges; frmReport_Shown reads them again after the first drawing.
                plt.DepthScaleMin = (float)ca.AxisX.Min;
                plt.DepthScaleMax = (float)ca.AxisX.Max;
                plt.DepthUnitMajor = (float)ca.AxisX.UnitMajor;
                plt.DepthUnitMinor = (float)ca.AxisX.UnitMinor;
            }
            else
            {
                // A zero unit would leave no ticks, so a missing major or minor unit is first
                // taken from the chart.
                if (plt.DepthUnitMajor == 0)
                    plt.DepthUnitMajor = (float)ca.AxisX.UnitMajor;
                if (plt.DepthUnitMinor == 0)
                    plt.DepthUnitMinor = (float)ca.AxisX.UnitMinor;

                ca.AxisX.Min = plt.DepthScaleMin;
                ca.AxisX.Max = plt.DepthScaleMax;
                ca.AxisX.Min = plt.DepthScaleMin;
                ca.AxisX.UnitMajor = plt.DepthUnitMajor;
                ca.AxisX.UnitMinor = plt.DepthUnitMinor;
            }

            // Y-axis (data) scaling
            if (plt.DataAutoScale)
            {
                ca.AxisY.AutoMax = true;
                ca.AxisY.AutoMin = true;
                ca.AxisY.AutoMajor = true;
                ca.AxisY.AutoMinor = true;
                ca.AxisY.AutoOrigin = true;
                // halfRange is the default half-range of the data axis, in the chart's data unit.
                double halfRange = 1.0;  // size of data element (probe length) where units are the same as the data units.

                // halfRange is the half width of the fixed data axis, in chart units. In English
                // units it is 0.1 for feet and stays 1.0 for inches; in metric it is 0.02 m, 0.2
                // dm, 2 cm or 20 mm, all the same length. Other conversions keep 1.0.
                if ((plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && plt.PreferredUnits == Plot.ChartUnits.Auto)
                    || plt.PreferredUnits == Plot.ChartUnits.English)
                {
                    if (plt.UnitsConversion == 1.0)
                    {
                        halfRange *= 0.1; // inch
                    }
                }
                else
                {
                    if (plt.UnitsConversion == 1.0)
                    {
                        halfRange *= 0.02; // 20 mm
                    }
                    else if (plt.UnitsConversion == 10.0)
                    {
                        halfRange *= 0.2;
                    }
                    else if (plt.UnitsConversion == 100.0)
                    {
                        halfRange *= 2;
                    }
                    else if (plt.UnitsConversion == 1000.0)
                    {
                        halfRange *= 20;
                    }
                }
                if (plt.PlotType == Plot.Type.Checksum || plt.PlotType == Plot.Type.Difference_Checksum)    // Use an approximation of the displacement
                {
                    // Checksum charts replace halfRange with a value from the instrument constant,
                    // or from the depth interval when the display units are inch or mm.
                    halfRange = plt.Inst.InstrumentConstant / 200;  // Generic guestimate.
                    if (plt.Inst.DisplayUnits == Inclinometer.DataUnits.inch)
                    {
                        if ((plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && plt.PreferredUnits == Plot.ChartUnits.Auto)
                            || plt.PreferredUnits == Plot.ChartUnits.English)
                        {
                            halfRange = plt.Inst.DepthInterval * plt.UnitsConversion / 200;
                        }
                        else
                        {
                            halfRange = plt.Inst.DepthInterval * 39.0f / 200.0f;
                        }
                    }
                    else if (plt.Inst.DisplayUnits == Inclinometer.DataUnits.mm)
                    {
                        if ((plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters && plt.PreferredUnits == Plot.ChartUnits.Auto)
                            || plt.PreferredUnits == Plot.ChartUnits.Metric)
                        {
                            halfRange = plt.Inst.DepthInterval * plt.UnitsConversion / 200;
                        }
                        else
                        {
                            halfRange = plt.Inst.DepthInterval * (610.0 / 100.0);
                        }
                    }
                }
                else if (plt.PlotType == Plot.Type.Profile)
                {
                    // Profile plots get ten times the range, so 200 mm at mm units.
                    halfRange *= 10;
                }
                if (plt.View == Plot.ViewType.Top_AB || plt.View == Plot.ViewType.Top_Polar)
                {
                    // Top views halve the range, so 10 mm at mm units.
                    halfRange /= 2;
                }

                // Data lying within plus and minus halfRange gets a fixed symmetric axis; for mm this
                // is -20 to 20 with major 10 and minor 5.
                if (cg0.ChartData.MaxY < halfRange && cg0.ChartData.MinY > halfRange * -1)
                {
                    ca.AxisY.SetMinMax(-1.0 * halfRange, halfRange);

                    ca.AxisY.UnitMajor = halfRange / 2;
                    ca.AxisY.UnitMinor = halfRange / 4;
                }
                else if (cg0.ChartData.MaxY - cg0.ChartData.MinY < halfRange * 2)
                {
                    // Data spanning less than 2 x halfRange is centred on its midpoint with plus and
                    // minus halfRange. Inch data from 3.2 to 4.0 gives 2.6 to 4.6.
                    double d = (cg0.ChartData.MaxY + cg0.ChartData.MinY) / 2;
                    // Both ends are rounded to one decimal, halves away from zero.
                    double min = Math.Round(d - halfRange, 1, MidpointRounding.AwayFromZero);
                    double max = Math.Round(d + halfRange, 1, MidpointRounding.AwayFromZero);
                    ca.AxisY.SetMinMax(min, max);
                }

                // Rose magnitudes start at zero, so small data gets 0 to halfRange instead of a
                // symmetric range.
                if (plt.View == Plot.ViewType.Top_Polar)
                {
                    if (cg0.ChartData.MaxY < halfRange)
                    {
                        ca.AxisY.SetMinMax(0, halfRange);
                        ca.AxisY.UnitMajor = halfRange / 2;
                        ca.AxisY.UnitMinor = halfRange / 4;
                    }
                }
                else if (plt.View == Plot.ViewType.Top_AB)
                {
                    // The A-B view keeps A and B on one scale: whichever axis reaches further is
                    // copied onto the other, units included.
                    if (ca.AxisY.Max > ca.AxisX.Max || ca.AxisY.Min < ca.AxisX.Min)
                    {
                        ca.AxisX.Min = ca.AxisY.Min;
                        ca.AxisX.Max = ca.AxisY.Max;
                        ca.AxisX.UnitMajor = ca.AxisY.UnitMajor;
                        ca.AxisX.UnitMinor = ca.AxisY.UnitMinor;
                    }
                    else
                    {
                        ca.AxisY.Min = ca.AxisX.Min;
                        ca.AxisY.Max = ca.AxisX.Max;
                        ca.AxisY.UnitMajor = ca.AxisX.UnitMajor;
                        ca.AxisY.UnitMinor = ca.AxisX.UnitMinor;
                    }
                }

                // The final Y values, fixed or automatic, are stored back into the Plot.
                plt.DataScaleMin = (float)ca.AxisY.Min;
                plt.DataScaleMax = (float)ca.AxisY.Max;
                plt.DataUnitMajor = (float)ca.AxisY.UnitMajor;
                plt.DataUnitMinor = (float)ca.AxisY.UnitMinor;
            }
            else
            {
                // Manual scaling puts the origin at the minimum, so the axes cross at the lower
                // edge.
                ca.AxisY.Min = plt.DataScaleMin;
                ca.AxisY.Max = plt.DataScaleMax;
                ca.AxisY.UnitMajor = plt.DataUnitMajor;
                ca.AxisY.UnitMinor = plt.DataUnitMinor;
                ca.AxisY.Origin = plt.DataScaleMin;
            }
        }

        /// <summary>
        /// Get the autoscales for a plot
        /// </summary>
        /// <param name="TabChart">C1Chart</param>
        /// <param name="plt">Plot</param>
        private void GetChartAutoScales(C1Chart TabChart, Plot plt)
        {
            // Copies the chart's current axis values into the Plot for each axis that is on auto.
            // Null arguments, as before any chart is selected, do nothing.
            if(TabChart == null || plt == null)
            {
                return;
            }
            Area chartArea = TabChart.ChartArea;

            // X-axis (Depth) scaling
            if (plt.DepthAutoScale)
            {
                plt.DepthScaleMax = (float)chartArea.AxisX.Max;
                plt.DepthScaleMin = (float)chartArea.AxisX.Min;
                plt.DepthUnitMajor = (float)chartArea.AxisX.UnitMajor;
                plt.DepthUnitMinor = (float)chartArea.AxisX.UnitMinor;
            }
            // Y-axis (data) scaling
            if (plt.DataAutoScale)
            {
                plt.DataScaleMax = (float)chartArea.AxisY.Max;
                plt.DataScaleMin = (float)chartArea.AxisY.Min;
                plt.DataUnitMajor = (float)chartArea.AxisY.UnitMajor;
                plt.DataUnitMinor = (float)chartArea.AxisY.UnitMinor;
            }
        }

        /// <summary>
        /// Add annotations to a chart.
        /// </summary>
        /// <param name="chart">C1Chart</param>
        /// <param name="plt">Plot</param>
        private void AnnotateChart(C1Chart chart, Plot plt)
        {
            // All labels are cleared and rebuilt from plt.Annotations, so chart labels not stored
            // there, such as the hover label, are dropped.
            chart.ChartLabels.LabelsCollection.Clear();
            if (plt.ShowAnnotations && plt.Annotations != null && plt.Annotations.Count > 0)
            {
                foreach (Annotation anno in plt.Annotations)
                {
                    Label label = null;

                    label = chart.ChartLabels.LabelsCollection.AddNewLabel();
                    label.Name = anno.Name;
                    label.Text = anno.Text;
                    label.Image = anno.image;
                    if (label.Image != null)
                        label.SizeDefault = label.Image.Size;

                    label.Style.Border.BorderStyle = (BorderStyleEnum)anno.BorderStyle;
                    label.Style.BackColor = Color.White;
                    label.Connected = false;
                    label.Offset = 0;
                    // The label is attached by chart coordinates taken from the annotation's
                    // Location rather than to a data point.
                    label.AttachMethod = AttachMethodEnum.Coordinate;
                    label.AttachMethodData.X = anno.Location.X;
                    label.AttachMethodData.Y = anno.Location.Y;
                    label.Location = anno.Location;
                    label.RotationOverride = anno.Rotation;
                    label.Style.BackColor = anno.BackColor;
                    label.Visible = true;
                }
            }
        }

        #endregion Charts

        #region ======== Export and Print Methods ========

        /// <summary>
        /// Save and SaveAs both open the export dialog; saving the report to the database is done
        /// by SaveReport.
        /// </summary>
        public void Save()
        {
            this.SaveAs();
        }

        /// <summary>
        /// Save the report as a file.
        /// </summary>
        public void SaveAs()
        {
            // Exports the report to a file the user picks; the format comes from the chosen
            // filter, not from the file extension.
            SaveFileDialog saveAsDialog = new SaveFileDialog();
            RegistrySettings rs = new RegistrySettings();
            // Start folder from the ExportFilePath registry value, or the Documents folder when
            // that is unset.
            string filePath = (string)rs.ParentKey.GetValue("ExportFilePath", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            saveAsDialog.InitialDirectory = filePath;

            // The default name joins site, instrument and report name with underscores, with
            // spaces in the report name replaced.
            saveAsDialog.FileName = mReport.inclinometer.Site.Trim() + "_" + 
                mReport.inclinometer.InclinometerName.Trim() + "_" + mReport.ReportName.Replace(' ', '_');
            saveAsDialog.Filter = "Text Files (*.txt)|*.txt|Spreadsheet Files (*.csv)|*.csv|" +
                "ATLAS Files (*.dat)|*.dat|Image Files (bmp, emf, gif, jpg, png)|*.bmp;*.emf;*.gif;*.jpg;*.png";
            // FilterIndex is 1-based: 1 is tab-separated text, 2 CSV with the culture's list
            // separator, 3 ATLAS and 4 an image. CSV is preselected.
            saveAsDialog.FilterIndex = 2;
            
            if (saveAsDialog.ShowDialog() == DialogResult.OK && saveAsDialog.FileName.Length >= 0)
            {
                try
                {
                    if (saveAsDialog.FilterIndex == 1)
                    {
                        this.ExportCSVFile(saveAsDialog.FileName, "\t");
                    }
                    else if (saveAsDialog.FilterIndex == 2)
                    {
                        this.ExportCSVFile(saveAsDialog.FileName, CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                    }
                    else if (saveAsDialog.FilterIndex == 3)
                    {
                        this.ExportAtlasFile(saveAsDialog.FileName);
                    }
                    else if (saveAsDialog.FilterIndex == 4)
                    {
                        // Images go through SaveChartDialog, shown without waiting, and cover the
                        // selected chart only.
                        SaveChartDialog d = new SaveChartDialog(this.SelectedChart);
                        d.SaveToFile = true;
                        d.FileName = saveAsDialog.FileName;
                        d.MdiParent = this.MdiParent;
                        d.Show();
                    }
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
        }

        /// <summary>
        /// Writes one text line per survey with A and then B depth and value pairs, taken from the
        /// A-axis and B-axis charts. If several charts share an axis, the last one in Charts is
        /// used.
        /// </summary>
        private void ExportAtlasFile(string FileName)
        {
            if (FileName == null || FileName.Length == 0)
            {
                throw new ArgumentNullException("ExportAtlasFile(): Filename was null or empty.");
            }

            // Invariant number format keeps '.' as the decimal point whatever the user's culture.
            NumberFormatInfo ni = CultureInfo.InvariantCulture.NumberFormat;
            StreamWriter writer = null;

            try
            {
                writer = new StreamWriter(new FileStream(FileName, FileMode.Create));

                // Fine the A and B axis charts.
                ChartDataSeriesCollection ALine = null;
                ChartDataSeriesCollection BLine = null;
                Plot plt = null;
                // After this loop plt is the plot of the last chart, and its SelectedSurveys
                // supply each line's date by series position, counted from the first survey
                // drawn.
                foreach (C1Chart chart in this.Charts)
                {
                    // A chart on any other axis, such as Magnitude or Angle, contributes no line
                    // data.
                    plt = chart.Tag as Plot;
                    if (plt.PlotAxis == Plot.Axis.A)
                    {
                        ALine = chart.ChartGroups.Group0.ChartData.SeriesList;
                    }
                    else if (plt.PlotAxis == Plot.Axis.B)
                    {
                        BLine = chart.ChartGroups.Group0.ChartData.SeriesList;
                    }
                }

                int count = 0;  // number of x points
                int sets = 0;   // Number of surveys
                if (ALine != null)
                {
                    // count and sets come from the A chart when there is one, otherwise from the B
                    // chart; with neither the export stops with a logged error.
                    count = ALine[0].X.Length;
                    sets = ALine.Count;
                }
                else if (BLine != null)
                {
                    count = BLine[0].X.Length;
                    sets = BLine.Count;
                }
                else
                {
                    throw new InvalidOperationException("No A or B axis data to export.");
                }
                // Surveys may differ in length: each line takes its own points, up to the longest.
                for (int k = 0; k < sets; k++)
                {
                    count = Math.Max(count, (ALine ?? BLine)[k].X.Length);
                }
                // One line per survey: the date, then "A" and its depth and value pairs, then "B"
                // and its pairs. The series start at the initial survey only on a profile view
                // that shows it; otherwise at the survey after it.
                int first = (plt.ShowInitial && plt.View == Plot.ViewType.Default) ? 0 : 1;
                for (int s = 0; s < sets; s++)
                {
                    // Each line starts with the survey's date and time, quoted, in year-month-day
                    // hour:minute form.
                    writer.Write("\"" + plt.SelectedSurveys[s + first].SurveyDateTime.ToString("yyyy-MM-dd HH:mm") + "\"");

                    // With SumFromTop the points go out in index order, otherwise from the last
                    // index back.
                    if (plt.SumFromTop)
                    {
                        if (ALine != null)
                            writer.Write(",\"A\"");
                        for (int i = 0; i < count; i++)
                        {
                            // Indices beyond a shorter series are skipped, so lines can differ in
                            // length.
                            if (ALine != null && i < ALine[s].Y.Length)
                                writer.Write("," + ((float)ALine[s].X[i]).ToString(ni) + "," + ((float)ALine[s].Y[i]).ToString(ni));
                        }
                        if (BLine != null)
                            writer.Write(",\"B\"");
                        for (int i = 0; i < count; i++)
                        {
                            if (BLine != null && i < BLine[s].Y.Length)
                                writer.Write("," + ((float)BLine[s].X[i]).ToString(ni) + "," + ((float)BLine[s].Y[i]).ToString(ni));
                        }
                    }
                    else
                    {
                        if (ALine != null)
                            writer.Write(",\"A\"");
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (ALine != null && i < ALine[s].Y.Length)
                                writer.Write("," + ((float)ALine[s].X[i]).ToString(ni) + "," + ((float)ALine[s].Y[i]).ToString(ni));
                        }
                        if (BLine != null)
                            writer.Write(",\"B\"");
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (BLine != null && i < BLine[s].Y.Length)
                                writer.Write("," + ((float)BLine[s].X[i]).ToString(ni) + "," + ((float)BLine[s].Y[i]).ToString(ni));
                        }
                    }

                    writer.WriteLine();
                }
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }
            finally
            {
                if (writer != null)
                {
                    // The writer is closed even after an error. Errors are logged, not rethrown,
                    // so the caller sees no failure.
                    writer.Close();
                }
            }
        }
        /// <summary>
        /// Export a CSV file for a plot.
        /// </summary>
        /// <param name="FileName">path to an exported file </param>
        /// <param name="ls">list separator</param>
        private void ExportCSVFile(string FileName, string ls)
        {
            // Writes the report title, then for each chart a blank line, its title, an axis line,
            // a header row and one row per depth. Every series in the chart, uncertainty bands
            // included, gets a column.
            if (FileName == null || FileName.Length == 0)
            {
                throw new ArgumentNullException("ExportCSVFile(): Filename was null or empty.");
            }
            if (ls == null || ls == "")
            {
                // An empty separator falls back to the culture's list separator.
                ls = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            }
            StreamWriter writer = null;

            try
            {
                writer = new StreamWriter(new FileStream(FileName, FileMode.Create));

                writer.WriteLine(this.mReport.ReportTitle);
                foreach (C1Chart chart in this.Charts)
                {
                    writer.WriteLine();

                    Plot plt = chart.Tag as Plot;

                    ChartDataSeriesCollection cdsc = chart.ChartGroups.Group0.ChartData.SeriesList;
                    int count = 0;          // Number of x (depths) data points
                    int sets = cdsc.Count;  // Number of surveys
                    float[] depths = null;       // Depths

                    // Top and rose series hold data in both X and Y, so their depths come from the
                    // Tag set in fillTopViewData; the uncertainty series have no Tag and are passed
                    // over. Profile series use the X values of the longest series.
                    if (plt.View != Plot.ViewType.Default)
                    {
                        depths = cdsc[0].Tag as float[];
                        for (int i = 0; i < cdsc.Count; i++)
                        {
                            if (cdsc[i].Tag != null && cdsc[i].X.Length > count)
                            {
                                depths = cdsc[i].Tag as float[];
                                count = depths.Length;
                            }
                        }
                    }
                    else
                    {
                        // Default view depths come from the X values of the longest series.
                        ChartDataArray x = cdsc[0].X;
                        for (int i = 0; i < cdsc.Count; i++)
                        {
                            if (cdsc[i].X.Length > count)
                            {
                                x = cdsc[i].X;
                                count = x.Length;
                            }
                        }
                        depths = x.CopyDataOut(typeof(float)) as float[];
                    }

                    if (plt.View != Plot.ViewType.Default)
                    {
                        depths = cdsc[0].Tag as float[];
                    }

                    // Write chart tite
                    writer.WriteLine(plt.ChartTitle);
                    // Write axis titles
                    writer.WriteLine(plt.DepthTitle + ls + plt.PlotType.ToString() + ls + " Units: " + ls + plt.DataTitle);

                    // Write column titles
                    if (plt.PlotType == Plot.Type.Time)
                    {
                        // The header starts with the date or depth column, then one column per
                        // series, two for top views (A and M for the rose, A and B for the scatter
                        // view). A Top_AB chart with series L1 gives Depth, L1 A and L1 B
                        // separated by ls.
                        writer.Write(plt.ShowLegendTime ? "DateTime" : "Date");
                    }
                    else if (plt.View == Plot.ViewType.Default || depths != null)
                    {
                        writer.Write(plt.ShowElevation ? "Elevation" : "Depth");
                    }

                    // Feet use four decimals, other units two, and raw Sine checksums none.
                    this.dataFormat = plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet ? "0.0000" : "0.00";
                    if (plt.PlotType == Plot.Type.Checksum || plt.PlotType == Plot.Type.Difference_Checksum)    // Use an approximation of the displacement
                    {
                        if (plt.Inst.DisplayUnits == Inclinometer.DataUnits.Sine)
                        {
                            this.dataFormat = "0";
                        }
                    }
                    for (int s = 0; s < sets; s++)
                    {
                        if (plt.View == Plot.ViewType.Top_Polar)
                        {
                            writer.Write(ls + cdsc[s].Label + " A");
                            writer.Write(ls + cdsc[s].Label + " M");
                        }
                        else if (plt.View == Plot.ViewType.Top_AB)
                        {
                            writer.Write(ls + cdsc[s].Label + " A");
                            writer.Write(ls + cdsc[s].Label + " B");
                        }
                        else
                        {
                            writer.Write(ls + cdsc[s].Label);
                        }
                    }
                    writer.WriteLine();
                    // Row order follows SumFromTop: index order, or from the last index back.
                    if (plt.SumFromTop) // Data is in order of survey file.
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (plt.PlotType == Plot.Type.Time)
                            {
                                if (plt.ShowLegendTime)
                                {
                                    // Time charts write the first series' X dates in place of a
                                    // depth.
                                    writer.Write(((DateTime)cdsc[0].X[i]).ToString("g"));
                                }
                                else
                                {
                                    writer.Write(((DateTime)cdsc[0].X[i]).ToString("d"));
                                }
                            }
                            else if (depths != null)
                            {
                                // Depths are written with one decimal.
                                writer.Write(depths[i].ToString("0.0"));
                            }
                            else
                            {
                                writer.Write(depths[i].ToString("0.0"));
                            }
                            for (int j = 0; j < sets; j++)
                            {
                                // Shorter series get blank cells here too.
                                if (i >= cdsc[j].Y.Length)
                                {
                                    // Rows past a shorter series get two blank cells in top views
                                    // and one otherwise.
                                    writer.Write(plt.View != Plot.ViewType.Default ? ls + " " + ls + " " : ls + " ");
                                    continue;
                                }
                                if (plt.View != Plot.ViewType.Default)
                                { // Plot is a top or rose view
                                    // Top views write X before Y, giving the two columns per
                                    // series.
                                    writer.Write(ls + ((float)cdsc[j].X[i]).ToString(this.dataFormat));
                                }
                                writer.Write(ls + ((float)cdsc[j].Y[i]).ToString(this.dataFormat));
                            }
                            writer.WriteLine();
                        }
                    }
                    else                // Data in order of the profile (bottom to top).
                    {
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (plt.PlotType == Plot.Type.Time)
                            {
                                if (plt.ShowLegendTime)
                                {
                                    writer.Write(((DateTime)cdsc[0].X[i]).ToString("g"));
                                }
                                else
                                {
                                    writer.Write(((DateTime)cdsc[0].X[i]).ToString("d"));
                                }
                            }
                            else if (depths != null)
                            {
                                writer.Write(depths[i].ToString("0.0"));
                            }
                            for (int j = 0; j < sets; j++)
                            {
                                // Series shorter than the row index get blank cells, two in top
                                // views.
                                if (i >= cdsc[j].X.Length)
                                {
                                    if (plt.View != Plot.ViewType.Default)
                                    {
                                        writer.Write(ls + " ");
                                    }
                                    writer.Write(ls + " ");
                                }
                                else
                                {
                                    if (plt.View != Plot.ViewType.Default)
                                    { // Plot is a top or rose view
                                        writer.Write(ls + ((float)cdsc[j].X[i]).ToString(this.dataFormat));
                                    }
                                    writer.Write(ls + ((float)cdsc[j].Y[i]).ToString(this.dataFormat));
                                }
                            }
                            writer.WriteLine();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Opens SaveChartDialog for the selected chart and waits for it; returns true when the
        /// user confirmed.
        /// </summary>
        public bool SaveChart()
        {
            SaveChartDialog d = new SaveChartDialog(this.SelectedChart);
            d.SaveToFile = true;
            return (d.ShowDialog() == DialogResult.OK);
        }

        /// <summary>
        /// Print the report using a print dialog
        /// </summary>
        private void PrintReport(PrinterSettings printer, bool withPreview = false)
        {
            // Prints nothing without an installed printer. Otherwise the report takes the given
            // printer, and PrintReportDialog chooses page or single chart, graphic or data, and
            // whether to preview.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("No printers are defined.", "Print Report");
                return;
            }
            // A report made while no printer was installed gets page settings here. The chosen
            // printer is stored there for the print paths below.
            if (this.mReport.PageSettings == null)
                this.mReport.PageSettings = new PageSettings(printer);
            // The later print paths read mReport.PageSettings.PrinterSettings.
            this.mReport.PageSettings.PrinterSettings = printer;
            try
            {
                PrintReportDialog printRptDlg = new PrintReportDialog(withPreview);

                if (DialogResult.OK == printRptDlg.ShowDialog())
                {
                    // The dialog's preview choice replaces the caller's.
                    withPreview = printRptDlg.Preview;
                    // Four paths: page with data builds a table document, page graphic uses
                    // PrintReportPage, chart data uses PrintChartData and chart graphic uses
                    // PrintChart.
                    if (printRptDlg.printPage)
                    {
                        if (printRptDlg.printData)
                        {
                            this.PrintReportData(printer, withPreview);
                        }
                        else
                        {
                            this.PrintReportPage(withPreview);
                        }
                    }
                    else if (printRptDlg.printPlot)
                    {
                        if (printRptDlg.printData)
                        {
                            this.PrintChartData(withPreview);
                        }
                        else
                        {
                            this.PrintChart();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and shown to the user, not rethrown.
                StatusLog.addToStatusLog("frmReport.PrintReport(): " + e.Message, StatusLog.LogLevel.Error);
                MessageBox.Show(this, "An error occured printing this report:\n" + e.Message,
                    "Print Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Print the report.
        /// </summary>
        public void Print()
        {
            // The report's stored printer is used when it has one; otherwise a new
            // PrinterSettings, which targets the system default printer.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("No printers are defined.", "Print Report");
                return;
            }
            PrinterSettings printer = this.mReport.PageSettings?.PrinterSettings;
            if (printer == null)
                printer = new PrinterSettings();

            this.Print(printer);
        }

        /// <summary>
        /// Print the report with the specified printer settings.
        /// </summary>
        /// <param name="printer">PrinterSettings to use.</param>
        public void Print(PrinterSettings printer)
        {
            this.PrintReport(printer);
        }

        /// <summary>
        /// Print the report using the print dialog and a preview.
        /// </summary>
        public void PrintWithPreview()
        {
            // Same printer choice as Print, but with the preview preselected.
            PrinterSettings printer = this.mReport.PageSettings?.PrinterSettings;
            if (printer == null)
                printer = new PrinterSettings();

            this.PrintWithPreview(printer);
        }

        /// <summary>
        /// Print the report using the print dialog and a preview.
        /// </summary>
        /// <param name="printer">PrinterSettings to use.</param>
        public void PrintWithPreview(PrinterSettings printer)
        {
            this.PrintReport(printer, true);
        }

        /// <summary>
        /// Print or preview data
        /// </summary>
        /// <param name="printer">Printer to use to preview</param>
        /// <param name="preview">flag to show a preview</param>
        public void PrintReportData(PrinterSettings printer, bool preview = false)
        {
            // Builds the data table document, not the chart pictures.
            C1PrintDocument prinDoc = this.MakeC1PrintDoc(false);

            if (preview)
            {
                C1PrintForm p = new C1PrintForm(prinDoc);
                p.ShowDialog();
            }
            else
            {
                // Without a printer the document prints at once; with one, a print dialog is shown
                // for it.
                if (printer == null)
                {
                    prinDoc.Print();
                    return;
                }
                prinDoc.PrintDialog(printer, null, true);
            }
        }

        /// <summary>
        /// Print the currently selected chart.
        /// </summary>
        public bool PrintChart()
        {
            // Returns false when no chart is selected.
            if (this.SelectedChart == null)
                return false;

            SaveChartDialog d = new SaveChartDialog(this.SelectedChart);
            d.SaveToFile = false;
            d.MdiParent = this.MdiParent;
            d.Show();
            return d.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Print (or preview) the current report page
        /// </summary>
        /// <param name="preview">Show a preview dialog? yes/no</param>
        public bool PrintReportPage(bool preview = false)
        {
            // Charts are reset to their border setting and white backgrounds first, so the
            // selected chart's WhiteSmoke highlight is not printed.
            bool ret = false;
            foreach (C1Chart chart in this.Charts)
            {
                if (this.chkShowChartBorders.Checked)
                {
                    chart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                }
                else
                {
                    chart.BorderStyle = System.Windows.Forms.BorderStyle.None;
                }
                chart.BackColor = Color.White;
                chart.ChartArea.PlotArea.BackColor = Color.White;
            }

            try
            {
                // PrintPageHandler draws the whole page and requests no further pages, so one page
                // prints.
                PrintDocument doc = new PrintDocument();
                doc.PrintPage += new PrintPageEventHandler(this.PrintPageHandler);
                // mReport.PageSettings must not be null here; PrintReport creates it when it is
                // missing.
                doc.DefaultPageSettings = this.mReport.PageSettings;

                PrintDialog dlgPrint = new PrintDialog();
                dlgPrint.AllowSelection = true;
                dlgPrint.AllowSomePages = false;
                dlgPrint.Document = doc;
                dlgPrint.PrinterSettings = this.mReport.PageSettings.PrinterSettings;
                doc.PrinterSettings = this.mReport.PageSettings.PrinterSettings;
                BorderStyle bs = this.pnlPage.BorderStyle;
                // The page panel's border is hidden while printing and restored afterward.
                this.pnlPage.BorderStyle = BorderStyle.None;
                if (preview)
                {
                    doc.PrinterSettings = this.mReport.PageSettings.PrinterSettings;
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = doc;

                    // The preview window is square, 80% of the parent's client height.
                    ppd.Height = (int)(this.Parent.ClientRectangle.Height * 0.8);
                    ppd.Width = ppd.Height;
                    ppd.ShowDialog();
                }
                else
                {
                    if (dlgPrint.ShowDialog() == DialogResult.OK)
                    {
                        // The printer chosen in the dialog is kept with the report for later
                        // prints.
                        this.mReport.PageSettings.PrinterSettings = dlgPrint.PrinterSettings;
                        doc.PrinterSettings = dlgPrint.PrinterSettings;
                        doc.Print();
                        ret = true;
                    }
                }

                this.pnlPage.BorderStyle = bs;
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
            return ret;
        }

        /// <summary>
        /// Print the currently selected chart.
        /// </summary>
        public bool PrintChartData(bool preview = true)
        {
            // One for selected chart, one for all charts
            bool ret = false;

            // Every tab stop gets the same width: 100, or one more than a header longer than that.
            int maxCharWidth = 100;  // Use 100 - max charcters.  Add TABs to make alignment work more like a table.

            // The text is written into memory and handed to TextPrinter; the writer is flushed
            // before printing so all of it reaches the memory stream.
            MemoryStream mem = new MemoryStream();
            StreamWriter stream = new StreamWriter(mem);

            // Requires a selected chart. The text is its title, then tab-separated rows copied
            // from dgvData.
            stream.WriteLine(SelectedChart.Header.Text);
            foreach (DataGridViewColumn col in this.dgvData.Columns)
            {
                // Header and cell text come from dgvData, so the Data tab must already be filled
                // for the selected chart.
                stream.Write(col.HeaderCell.Value.ToString() + "\t");
                if (col.HeaderCell.Value.ToString().Length > maxCharWidth)
                    maxCharWidth = col.HeaderCell.Value.ToString().Length + 1;                    
            }

            foreach (DataGridViewRow row in this.dgvData.Rows)
            {
                stream.WriteLine();
                // A blank cell (a shorter series) prints as nothing.
                foreach (DataGridViewCell cell in row.Cells)
                {
                    stream.Write(cell.Value + "\t");
                }
            }
            TextPrinter textPrinter = new TextPrinter(mem);            
            textPrinter.Document.DocumentName = this.SelectedChart.Header.Text;

            float[] tabStops = new float[this.dgvData.Columns.Count];
            for(int i = 0; i < tabStops.Length; i++)
            {
                tabStops[i] = maxCharWidth;
            }
            textPrinter.tabStops = tabStops;

            stream.Flush();

            if (preview)
            {
                PrintPreviewDialog pd = new PrintPreviewDialog();
                pd.Document = textPrinter.Document;
                pd.ShowDialog();
            }
            else
            {
                PrintDialog pdlg = new PrintDialog();
                pdlg.Document = textPrinter.Document;
                pdlg.AllowSelection = true;
                pdlg.AllowSomePages = true;
                // The dialog's page range ends at page 1.
                pdlg.PrinterSettings.ToPage = 1;
                ret = (pdlg.ShowDialog() == DialogResult.OK);
                if (ret)
                    textPrinter.Print();
            }
            stream.Close();
            return ret;
        }

        /// <summary>
        /// Prints a report with the current settings
        /// </summary>
        /// <param name="ev"></param>
        private void PrintPageHandler(object sender, PrintPageEventArgs ev)
        {
            // Lays out the page inside the printer's margin bounds. The title block and charts use
            // the same percentages as on screen, taken of the margin area instead of the page
            // panel.
            int chartLocationX = ev.MarginBounds.Left;
            int chartLocationY = ev.MarginBounds.Top;
            int chartWidth = ev.MarginBounds.Width;
            int chartHeight = ev.MarginBounds.Height;
            Plot plot = null;

            Rectangle annoBounds;
            Rectangle chartActiveArea = new Rectangle(chartLocationX, chartLocationY, chartWidth, chartHeight);
            StringFormat strFormat = new StringFormat();

            if (this.mReport.ShowAnnotations && this.mReport.Annotations.Count > 0)  // Annotations - title block
            {
                Annotation an = this.mReport.Annotations[0];
                annoBounds = new Rectangle();
                annoBounds.X = (int)(an.Location.X / 100.0 * chartWidth) + chartLocationX;
                // Adding 0.5 before the int cast rounds the Y position to the nearest unit.
                annoBounds.Y = (int)(an.Location.Y / 100.0 * chartHeight + 0.5) + chartLocationY;
                annoBounds.Width = (int)(an.size.Width / 100.0 * chartWidth);
                annoBounds.Height = (int)(an.size.Height / 100.0 * chartHeight);

                // A title block at Y 0 pushes the charts below it; otherwise the charts start at
                // the top margin. Either way they lose its height.
                if (an.Location.Y == 0)
                {
                    chartActiveArea.Y = annoBounds.Height + chartLocationY;
                }
                else
                {
                    chartActiveArea.Y = chartLocationY;
                }
                chartActiveArea.Height = chartHeight - annoBounds.Height;

                if (an.Visible)
                {
                    // The frame is drawn with a 2 unit black pen only when the title block is
                    // visible.
                    Pen p = new Pen(Brushes.Black, 2);
                    ev.Graphics.DrawRectangle(p, annoBounds);
                }

                for (int i = 1; i < this.mReport.Annotations.Count; i++)
                {
                    an = this.mReport.Annotations[i];
                    if (an.Visible)
                    {
                        annoBounds = new Rectangle();
                        annoBounds.Height = (int)(an.size.Height * chartHeight / 100.0);
                        annoBounds.Width = (int)(an.size.Width * chartWidth / 100.0);
                        annoBounds.X = (int)(an.Location.X * chartWidth / 100.0) + chartLocationX;
                        // Entries are placed by their own X and Y percent of the margin area, one
                        // unit lower.
                        annoBounds.Y = (int)(an.Location.Y * chartHeight / 100.0) + chartLocationY + 1;
                        if (an.image != null)
                        {
                            ev.Graphics.DrawImage(an.image, annoBounds);
                        }
                        else
                        {
                            PointF strLoc = annoBounds.Location;
                            if (an.TextAlign == HorizontalAlignment.Left)
                            {
                                strFormat.Alignment = StringAlignment.Near;
                            }
                            else if (an.TextAlign == HorizontalAlignment.Center)
                            {
                                // DrawString aligns the text to the point given, so centred text
                                // is drawn from the middle of its box and right-aligned text from
                                // its right edge: a box at X 100 and 200 wide centres on 200.
                                strFormat.Alignment = StringAlignment.Center;
                                strLoc.X += annoBounds.Width / 2;
                            }
                            else if (an.TextAlign == HorizontalAlignment.Right)
                            {
                                strFormat.Alignment = StringAlignment.Far;
                                strLoc.X += annoBounds.Width;
                            }
                            ev.Graphics.DrawString(an.Text, an.font, Brushes.Black, strLoc, strFormat);
                        }
                    }
                }
            }
            foreach (C1Chart chart in this.Charts)  // Charts
            {
                plot = chart.Tag as Plot;
                annoBounds = new Rectangle();
                // Charts share the area left after the title block, by their Plot percentages.
                annoBounds.Y = (int)(plot.Location.Y / 100.0 * chartActiveArea.Height) + chartActiveArea.Y;
                annoBounds.X = (int)(plot.Location.X / 100.0 * chartActiveArea.Width) + chartActiveArea.X;
                annoBounds.Height = (int)(plot.Size.Height / 100.0 * chartActiveArea.Height);
                annoBounds.Width = (int)(plot.Size.Width / 100.0 * chartActiveArea.Width);
                // Each chart draws itself into the printer graphics in that rectangle.
                chart.Draw(ev.Graphics, annoBounds);

                // Borders are drawn here from the check box, separately from the chart's own
                // border style.
                if (this.chkShowChartBorders.Checked)
                {
                    ev.Graphics.DrawRectangle(Pens.Black, annoBounds);
                }
            }
        }

        /// <summary>
        /// Make a C1PrintDocument out of the report.
        /// </summary>
        /// <returns>C1PrintDocument</returns>
        private C1PrintDocument MakeC1PrintDoc(bool GraphicOnly = true)
        {
            // With GraphicOnly, the default, the document stays empty. With false it gets a title
            // header, a page number footer and one table per chart, whose cells show the chart's
            // series formatted with dataFormat as last set by FillDataGrid or ExportCSVFile.
            C1.C1Preview.C1PrintDocument c1Doc = new C1.C1Preview.C1PrintDocument();

            if (!GraphicOnly)
            {
                c1Doc.PageLayout.PageHeader = new RenderText(this.mReport.ReportTitle);
                c1Doc.PageLayout.PageHeader.Style.Font = this.mReport.TitleFont;
                c1Doc.PageLayout.PageHeader.Style.TextAlignHorz = AlignHorzEnum.Center;
                c1Doc.PageLayout.PageHeader.Style.Spacing.Bottom = "0.5cm";
                c1Doc.PageLayout.PageHeader.Style.Borders.Bottom = LineDef.Default;

                c1Doc.PageLayout.PageFooter = new RenderText("Page [PageNo] of [PageCount]");
                c1Doc.PageLayout.PageFooter.Style.TextAlignHorz = AlignHorzEnum.Right;
                c1Doc.PageLayout.PageFooter.Style.Spacing.Top = "0.5cm";
                c1Doc.PageLayout.PageFooter.Style.Borders.Top = LineDef.Default;

                foreach (C1Chart chart in this.Charts)
                {
                    Plot plt = chart.Tag as Plot;
                    // Rows 0 to 2 hold the title, the axis line and the column titles, so data
                    // starts at row 3.
                    int rowIndex = 3;
                    RenderText cell = new RenderText(c1Doc);

                    ChartDataSeriesCollection cdsc = chart.ChartGroups.Group0.ChartData.SeriesList;
                    int count = 0;          // Number of x (depths) data points
                    int sets = cdsc.Count;  // Number of surveys
                    float[] depths = null;       // Depths
                    // Top views use two columns per series.
                    int colSpan = (plt.View == Plot.ViewType.Default ? 1 : 2);
                    if (plt.View != Plot.ViewType.Default)
                    {
                        depths = cdsc[0].Tag as float[];
                        for (int i = 0; i < cdsc.Count; i++)
                        {
                            if (cdsc[i].Tag != null && cdsc[i].X.Length > count)
                            {
                                depths = cdsc[i].Tag as float[];
                                count = cdsc[i].X.Length;
                            }
                        }
                    }
                    else
                    {
                        ChartDataArray x = cdsc[0].X;
                        for (int i = 0; i < cdsc.Count; i++)
                        {
                            if (cdsc[i].X.Length > count)
                            {
                                x = cdsc[i].X;
                                count = x.Length;
                            }
                        }
                        depths = x.CopyDataOut(typeof(float)) as float[];
                    }
                    RenderTable t = new RenderTable(c1Doc);

                    t.SplitVertBehavior = C1.C1Preview.SplitBehaviorEnum.SplitIfNeeded;
                    t.SplitHorzBehavior = C1.C1Preview.SplitBehaviorEnum.SplitIfNeeded;
                    t.Width = C1.C1Preview.Unit.Auto;
                    t.ColumnSizingMode = TableSizingModeEnum.Stretch;
                    t.Style.FlowAlign = FlowAlignEnum.Center;
                    t.Style.Borders.All = LineDef.Default;
                    t.Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                    c1Doc.Body.Children.Add(t);                 // Add the table to the document

                    // Rows 0 to 2 form a row group marked as page header, so they repeat on each
                    // page the table splits onto.
                    t.RowGroups[0, rowIndex].PageHeader = true;
                    t.RowGroups[0, rowIndex].Style.GridLines.Horz = LineDef.Empty;
                    t.RowGroups[0, rowIndex].Style.GridLines.Vert = LineDef.Empty;
                    t.RowGroups[0, rowIndex].Style.TextAlignHorz = AlignHorzEnum.Center;

                    #region table header
                    t.Cells[0, 0].RenderObject = new RenderText();
                    ((RenderText)t.Cells[0, 0].RenderObject).Text = plt.ChartTitle;
                    // The title spans every column, depth plus sets times colSpan: 3 series in a
                    // top view span 7.
                    t.Cells[0, 0].SpanCols = sets * colSpan + 1;

                    t.Cells[1, 0].RenderObject = new RenderText();
                    ((RenderText)t.Cells[1, 0].RenderObject).Text = plt.DepthTitle + ";\t" + plt.PlotType.ToString() + ": " + plt.DataTitle;
                    t.Cells[1, 0].SpanCols = sets * colSpan + 1;

                    t.Cells[2, 0].RenderObject = new RenderText();
                    if (plt.PlotType == Plot.Type.Time)
                    {
                        ((RenderText)t.Cells[2, 0].RenderObject).Text = plt.ShowLegendTime ? "Date/Time" : "Date";
                    }
                    else
                    {
                        ((RenderText)t.Cells[2, 0].RenderObject).Text = plt.ShowElevation ? "Elevation" : "Depth";
                    }
                    t.Cells[2, 0].Style.TextAlignHorz = AlignHorzEnum.Center;
                    t.Cells[2, 0].Style.Padding.All = "0.1cm";
                    t.Cells[2, 0].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);

                    // This alignment replaces the centring set just above; style0, this cell's
                    // style, becomes the parent of every column title.
                    t.Cells[2, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
                    C1.C1Preview.Style style0 = t.Cells[2, 0].Style;
                    // Series i, counted from 1, takes columns 2i-1 and 2i in a top view, so series
                    // 2 uses columns 3 and 4; default views use column i.
                    for (int i = 1; i <= sets; i++)
                    {
                        if (plt.View == Plot.ViewType.Top_Polar)
                        {
                            t.Cells[2, i * colSpan - 1].RenderObject = new RenderText(cdsc[i - 1].Label + " A", style0);
                            t.Cells[2, i * colSpan - 1].Style.Parent = style0;

                            t.Cells[2, i * colSpan].RenderObject = new RenderText(cdsc[i - 1].Label + " M", style0);
                            t.Cells[2, i * colSpan].Style.Parent = style0;
                        }
                        else if (plt.View == Plot.ViewType.Top_AB)
                        {
                            t.Cells[2, i * colSpan - 1].RenderObject = new RenderText(cdsc[i - 1].Label + " A", style0);
                            t.Cells[2, i * colSpan - 1].Style.Parent = style0;
                            t.Cells[2, i * colSpan].RenderObject = new RenderText(cdsc[i - 1].Label + " B", style0);
                            t.Cells[2, i * colSpan].Style.Parent = style0;
                        }
                        else
                        {
                            t.Cells[2, i].RenderObject = new RenderText(cdsc[i - 1].Label, style0);
                            t.Cells[2, i].Style.Parent = style0;
                        }
                    }
                    #endregion

                    #region table data
                    if (plt.SumFromTop) // Data is in order of survey file.
                    {
                        // Data row i shows point i minus 3.
                        for (int i = rowIndex; i < count + rowIndex; i++)
                        {                            
                            t.Cells[i, 0].RenderObject = new RenderText(c1Doc);
                            if (plt.PlotType == Plot.Type.Time)
                            {
                                ((RenderText)t.Cells[i, 0].RenderObject).Text = ((DateTime)cdsc[0].X[i - rowIndex]).ToString(plt.ShowLegendTime ? "g" : "d");
                            }
                            else
                            {
                                ((RenderText)t.Cells[i, 0].RenderObject).Text = depths[i - rowIndex].ToString("0.00");
                            }
                            t.Cells[i, 0].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                            t.Cells[i, 0].Style.TextAlignHorz = AlignHorzEnum.Right;

                            for (int j = 1; j <= sets; j++)
                            {
                                if (plt.View == Plot.ViewType.Default)
                                {
                                    t.Cells[i, j].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, j].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, j].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    // Cells past the end of a shorter series stay empty.
                                    if (i - rowIndex < cdsc[j - 1].Y.Length)
                                    {
                                        ((RenderText)t.Cells[i, j].RenderObject).Text = ((float)cdsc[j - 1].Y[i - rowIndex]).ToString(this.dataFormat);
                                    }
                                }
                                else
                                {
                                    t.Cells[i, (j * colSpan) - 1].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, (j * colSpan) - 1].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, (j * colSpan) - 1].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    t.Cells[i, (j * colSpan)].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, (j * colSpan)].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, (j * colSpan)].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    if (i - rowIndex < cdsc[j - 1].Y.Length)
                                    {
                                        ((RenderText)t.Cells[i, (j * colSpan) - 1].RenderObject).Text = ((float)cdsc[j - 1].X[i - rowIndex]).ToString(this.dataFormat);
                                        ((RenderText)t.Cells[i, (j * colSpan)].RenderObject).Text = ((float)cdsc[j - 1].Y[i - rowIndex]).ToString(this.dataFormat);
                                    }
                                }
                            }
                        }
                    }
                    else                // Data in order of the profile (bottom to top).
                    {
                        // In reverse order, point 0 goes in the last row and rows fill upward,
                        // stopping at the header rows or at the end of depths.
                        for (int i = count + rowIndex - 1, j = 0; i >= rowIndex && j < depths.Length; i--, j++)
                        {
                            t.Cells[i, 0].RenderObject = new RenderText(c1Doc);
                            if (plt.PlotType == Plot.Type.Time)
                            {
                                ((RenderText)t.Cells[i, 0].RenderObject).Text = ((DateTime)cdsc[0].X[j]).ToString(plt.ShowLegendTime ? "g" : "d");
                            }
                            else
                            {
                                ((RenderText)t.Cells[i, 0].RenderObject).Text = depths[j].ToString("0.00");
                            }
                            t.Cells[i, 0].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                            t.Cells[i, 0].Style.TextAlignHorz = AlignHorzEnum.Right;

                            for (int k = 1; k <= sets; k++)
                            {
                                if (plt.View == Plot.ViewType.Default)
                                {
                                    t.Cells[i, k].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, k].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, k].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    if (j >= 0 && j < cdsc[k - 1].Y.Length)
                                    {
                                        ((RenderText)t.Cells[i, k].RenderObject).Text = ((float)cdsc[k - 1].Y[j]).ToString(this.dataFormat);
                                    }
                                }
                                else
                                { // Plot is a top or rose view
                                    t.Cells[i, (k * colSpan) - 1].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, (k * colSpan) - 1].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, (k * colSpan) - 1].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    t.Cells[i, (k * colSpan)].RenderObject = new RenderText(c1Doc);
                                    t.Cells[i, (k * colSpan)].Style.GridLines.All = new LineDef(System.Drawing.Color.Gray);
                                    t.Cells[i, (k * colSpan)].Style.TextAlignHorz = AlignHorzEnum.Right;

                                    if (j >= 0 && j < cdsc[k - 1].Y.Length)
                                    {
                                        ((RenderText)t.Cells[i, (k * colSpan) - 1].RenderObject).Text = ((float)cdsc[k - 1].X[j]).ToString(this.dataFormat);
                                        ((RenderText)t.Cells[i, (k * colSpan)].RenderObject).Text = ((float)cdsc[k - 1].Y[j]).ToString(this.dataFormat);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            return c1Doc;
        }

        #endregion Export and Print

        #region ======== User Editing ========

        /// <summary>
        /// Any click refreshes the data table and shows the Settings tab; a left click on a survey
        /// line also loads that survey into the corrections panel.
        /// </summary>
        private void chart_MouseClick(object sender, MouseEventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                return;

            this.FillDataGrid();
            this.tabProperties.SelectedTab = this.tabPlotProperties;

            if (e.Button == MouseButtons.Left)
            {
                // The current cursor position is used instead of e.Location and converted to chart
                // client coordinates.
                Point clickPoint = Control.MousePosition;
                clickPoint = TabChart.PointToClient(clickPoint);

                Survey s = this.GetSurveyFromChartCoord(TabChart, clickPoint);
                if (s != null)
                {
                    SurveyCorrectionsLoad(s);
                }
            }
        }


        /// <summary>
        /// Finds the survey behind the line nearest p, within SeriesMouseDist pixels, by matching
        /// the series label against each survey's date text. Time series are zones, so the nearest
        /// point's X date is used as the label instead. Returns null when nothing is close, the
        /// chart has no Plot, or more than one survey matches.
        /// </summary>
        private Survey GetSurveyFromChartCoord(C1Chart chart, Point p)
        {
            Survey sv = null;
            if (chart == null)
                return sv;

            int index = -1;
            int index2 = -1;
            int dist = -1;
            if (chart.ChartGroups[0].CoordToSeriesIndex(p.X, p.Y, PlotElementEnum.Lines, ref index, ref dist) && dist <= this.SeriesMouseDist)
            {
                String seriesLabel = chart.ChartGroups[0].ChartData[index].Label;
                Plot plt = chart.Tag as Plot;
                if (plt == null)
                    return null;

                if (plt.PlotType == Plot.Type.Time)
                {
                    if (chart.ChartGroups[0].CoordToPointIndex(p.X, p.Y, PlotElementEnum.Points, index, ref index2, ref dist))
                    {
                        if (plt.ShowLegendTime)
                        {
                            seriesLabel = ((DateTime)chart.ChartGroups[0].ChartData[index].X[index2]).ToString("g");
                        }
                        else
                        {
                            seriesLabel = ((DateTime)chart.ChartGroups[0].ChartData[index].X[index2]).ToString("d");
                        }
                    }
                }
                for (int s = 0; s < plt.Inst.Surveys.Count; s++)
                {
                    // Matching is a substring test on the survey's default date text, so a
                    // date-only label matches every survey on that day, which is why duplicates
                    // are reported.
                    if (plt.Inst.Surveys[s].SurveyDateTime.ToString().Contains(seriesLabel))
                    {
                        if (sv == null)
                        {
                            sv = plt.Inst.Surveys[s];
                        }
                        else
                        {
                            MessageBox.Show("There is more than one survey labeled \"" + seriesLabel + "\".\nInclude time in legend to identify the survey.");
                            sv = null;  // There is more than one survey labeled the same with the same sensor type.
                            break;
                        }
                    }
                }
            }
            return sv;
        }

        /// <summary>
        /// Works like a click, but a left double click on a survey line opens SurveyDialog for that
        /// survey without waiting, as a child of the same MDI parent.
        /// </summary>
        private void chart_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                return;

            this.FillDataGrid();
            this.tabProperties.SelectedTab = this.tabPlotProperties;

            if (e.Button == MouseButtons.Left)
            {
                Point clickPoint = Control.MousePosition;
                clickPoint = TabChart.PointToClient(clickPoint);

                Survey s = this.GetSurveyFromChartCoord(TabChart, clickPoint);
                if (s != null)
                {
                    Form f = new SurveyDialog(this.digiDB, s);
                    f.Owner = this;
                    f.MdiParent = this.MdiParent;
                    f.Show();
                }
            }
        }

        #endregion

        #region ======== Drag and drop annotation management ========

        /// <summary>Set the currently selected chart</summary>
        /// <param name="chart"></param>
        private void SetSelectedChart(C1Chart chart)
        {
            // A null chart leaves the selection as it is.
            if (chart == null)
                return;

            // The old selection returns to white and the new plot area turns WhiteSmoke to mark
            // it; PrintReportPage resets this before printing.
            if (this.SelectedChart != null)
            {
                this.SelectedChart.BackColor = System.Drawing.Color.White;
                this.SelectedChart.ChartArea.PlotArea.BackColor = System.Drawing.Color.White;
            }
            this.SelectedChart = chart;
            if (this.SelectedChart.Tag != null)
            {
                this.SelectedPlot = this.SelectedChart.Tag as Plot;
            }

            this.SelectedChart.ChartArea.PlotArea.BackColor = System.Drawing.Color.WhiteSmoke;
            // Only the first line of the header goes into the caption, so an auto title with an
            // initial survey line is cut there.
            int index = this.SelectedChart.Header.Text.IndexOf('\n');

            if(index > 0)
            {
                this.grpPlotSettings.Text = "Selected: " + this.SelectedChart.Header.Text.Substring(0, index);
            }
            else
            {
                this.grpPlotSettings.Text = "Selected: " + this.SelectedChart.Header.Text;
            }

            // Refreshes the survey grid, data grid and property grid for the new selection.
            this.showSelectedChartProperties();
        }

        /// <summary>
        /// Selects the chart under the mouse, then decides what was hit: a chart label first, else
        /// the legend. The left button starts a drag of it; the right button sets which context
        /// menu items are enabled.
        /// </summary>
        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            C1Chart ch = sender as C1Chart;
            if (ch == null)
                return;

            this.SetSelectedChart(ch);

            Label mouseLabel = null;
            // Saved in client coordinates so a new annotation from the context menu is placed
            // here.
            this.selectedChartPoint = new Point(e.X, e.Y);
            Legend mouseLegend = null;
            int seriesIndex = -1;
            int pointIndex = -1;

            // pointIndex becomes 0 or more when the mouse is over a legend entry, which also
            // counts as hitting the legend.
            this.SelectedChart.Legend.SeriesFromCoord(e.X, e.Y, ref seriesIndex, ref pointIndex);

            int index = 0;
            if(this.SelectedChart.ChartLabels.LabelFromCoord(e.X, e.Y, ref index))
            {
                mouseLabel = this.SelectedChart.ChartLabels[index];
            }
            else
            {
                if(this.SelectedChart.ChartRegionFromCoord(e.X, e.Y) == ChartRegionEnum.Legend || pointIndex >= 0 )
                {
                    mouseLegend = this.SelectedChart.Legend;
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // The drags start from the chart: a control on no form (Mono) starts none.
                if(mouseLabel != null)
                {
                    // DoDragDrop waits until the drop ends. The payload is the label's name, which
                    // chart_DragDrop looks up again.
                    ch.DoDragDrop(mouseLabel.Name, DragDropEffects.Move);
                }
                else if(mouseLegend != null)
                {
                    // The legend travels as the marker text LEGEND, and it is remembered as
                    // highlighted once the drop is done.
                    ch.DoDragDrop("LEGEND", DragDropEffects.Move);
                    this.highlightedObject = mouseLegend;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Copying settings needs another plot to copy to or from.
                if (this.mReport.Plots.Count > 1)
                {
                    this.mnuCopyPlotSettings.Enabled = true;
                }
                else
                {
                    this.mnuCopyPlotSettings.Enabled = false;
                }

                // Add is offered on empty space; Edit and Delete only on a label, which becomes
                // the highlighted object they act on.
                if (mouseLabel == null)
                {
                    mnuAddAnnotation.Enabled = true;
                    mnuEditAnnotation.Enabled = false;
                    mnuDeleteAnnotation.Enabled = false;
                }
                else
                {
                    mnuAddAnnotation.Enabled = false;
                    mnuEditAnnotation.Enabled = true;
                    mnuDeleteAnnotation.Enabled = true;

                    this.highlightedObject = mouseLabel;
                }

                // Zones apply only to time charts.
                this.mnuDefineZones.Enabled = this.SelectedPlot.PlotType == Plot.Type.Time;
            }
        }

        /// <summary>
        /// Completes drags started in chart_MouseDown. The drop point arrives in screen coordinates
        /// and is converted to the chart's client coordinates.
        /// </summary>
        private void chart_DragDrop(object sender, DragEventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                return;

            Plot plt = this.SelectedChart.Tag as Plot;

            this.selectedChartPoint = TabChart.PointToClient(new Point(e.X, e.Y));

            String AnnotName = e.Data.GetData(DataFormats.Text).ToString();
            // A dropped legend is pinned at the drop point; Auto orientation becomes Vertical, and
            // the location is stored in the Plot so fillChartLabels restores it.
            if (AnnotName == "LEGEND" && plt != null)
            {
                this.SelectedChart.Legend.Location = this.selectedChartPoint;
                if (plt.LegendOrientation == Plot.Orientation.Auto)
                {
                    plt.LegendOrientation = Plot.Orientation.Vertical;
                }
                this.SelectedChart.Legend.Orientation = (OrientationEnum)plt.LegendOrientation;
                this.SelectedChart.Legend.Style.Opaque = false;
                plt.LegendLocation = this.SelectedChart.Legend.Location;
            }
            else if (AnnotName != null && AnnotName.Length > 0)
            {
                // A dropped name finds an existing label or creates one with that name as its
                // text; the label then moves to the drop point and is saved into the Plot's
                // annotations.
                Label label = TabChart.ChartLabels[AnnotName];
                if (label == null)
                {
                    label = TabChart.ChartLabels.LabelsCollection.AddNewLabel();
                    label.Name = AnnotName;
                    label.Compass = LabelCompassEnum.East;
                    label.Connected = true;
                    label.Offset = 10;
                    label.AttachMethod = AttachMethodEnum.Coordinate;
                    label.Style.BackColor = Color.Transparent;
                    label.Text = AnnotName;
                }

                label.AttachMethodData.X = this.selectedChartPoint.X;
                label.AttachMethodData.Y = this.selectedChartPoint.Y;
                label.Visible = true;
                updateAnnotation(label);
            }
        }

        private void chart_DragOver(object sender, DragEventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                return;

            if (this.SelectedChart == TabChart)
            {
                e.Effect = DragDropEffects.Move;
            }
            // Text payloads, the label names and LEGEND, are accepted as moves; anything else is
            // refused.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Reruns the hover logic at (0, 0). When that call finds a data point it removes the old
        /// hover label, and it adds a new one only within SeriesMouseDist of that corner.
        /// </summary>
        private void chart_MouseLeave(object sender, EventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                TabChart = this.SelectedChart;

            this.AddMoveSeriesLabel(TabChart, 0, 0);

        }

        /// <summary>
        /// With no button down over the plot area, the hover label follows the mouse. With the left
        /// button down and isResizingChart set, the cursor shape picks moving or resizing the
        /// chart.
        /// </summary>
        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            C1Chart TabChart = sender as C1Chart;
            if (TabChart == null)
                return;

            ChartRegionEnum region = TabChart.ChartRegionFromCoord(e.X, e.Y);
            if (e.Button == MouseButtons.None)
            {
                if(region == ChartRegionEnum.PlotArea)
                {
                    this.AddMoveSeriesLabel(TabChart, e.X, e.Y);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (isResizingChart)
                {
                    if (this.Cursor == Cursors.SizeAll)
                    {
                        TabChart.Left = TabChart.Left + e.X;
                        TabChart.Top = TabChart.Top + e.Y;
                    }
                    else if (this.Cursor == Cursors.SizeNS)
                    {
                        TabChart.Height = e.Y;
                    }
                    else if (this.Cursor == Cursors.SizeWE)
                    {
                        TabChart.Width = e.X;
                    }
                    else if (this.Cursor == Cursors.SizeNWSE)
                    {
                        TabChart.Height = e.Y;
                        TabChart.Width = e.X;
                    }
                }
            }
        }

        /// <summary>
        /// Switching the highlight makes the old label transparent and the new one opaque; the same
        /// object again changes nothing.
        /// </summary>
        private void HighlightObject(object obj)
        {
            if(obj != null)
            {
                if(!obj.Equals(this.highlightedObject))
                {
                    Label label = null;
                    if (this.highlightedObject != null)
                    {
                        label = this.highlightedObject as Label;
                        if (label != null)
                        {
                            label.Style.Opaque = false;
                        }
                        this.highlightedObject = null;
                    }
                    this.highlightedObject = obj;
                    label = this.highlightedObject as Label;
                    if (label != null)
                    {
                        label.Style.Opaque = true;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag of the chart label under x and y on the selected chart, passing the Label
        /// object itself.
        /// </summary>
        private void MoveAnnotationLabel(int x, int y)
        {
            object tag = this.SelectedChart.Tag;
            Label mouseLabel = null;
            if (inDragDrop)
            {
                return;
            }
            int index = 0;
            if (this.SelectedChart.ChartLabels.LabelFromCoord(x, y, ref index))
            {
                mouseLabel = this.SelectedChart.ChartLabels[index];
            }

            if (mouseLabel != null)
            {
                inDragDrop = true;
                this.SelectedChart.DoDragDrop(mouseLabel, DragDropEffects.All);
            }
        }

        /// <summary>
        /// Keeps a single hover label named SeriesLabel. Any existing one is removed, then a new
        /// one is added next to the nearest point if it is within SeriesMouseDist. Its text is the
        /// series label and the point as (x, y), or the date and value for time charts.
        /// </summary>
        private void AddMoveSeriesLabel(C1Chart chart, int x, int y)
        {
            Plot plot = chart.Tag as Plot;
            string name = "SeriesLabel";
            Label label = null;

            int distance = -1;
            int seriesIndex = -1;
            int pointIndex = -1;
            ChartGroup cg0 = chart.ChartGroups[0];

            // The last ref argument, distance, receives the distance in pixels to the
            // nearest point. A point counts only within SeriesMouseDist.
            if (cg0.CoordToDataIndex(x, y, CoordinateFocusEnum.YCoord, ref seriesIndex, ref pointIndex, ref distance))
            {
                label = chart.ChartLabels[name];
                if (label != null)
                {
                    chart.ChartLabels.LabelsCollection.Remove(label);

                    // A stored annotation with the same name is removed along with it.
                    for (int i = 0; i < plot.Annotations.Count; i++)
                    {
                        if (plot.Annotations[i].Name == label.Name)
                        {
                            plot.Annotations.RemoveAt(i);
                            break;
                        }
                    }
                    // The removed label is gone from the chart, so a new one is made below.
                    label = null;
                }

                if (seriesIndex >= 0 && pointIndex >= 0 && distance < this.SeriesMouseDist)
                {
                    ChartDataSeries series = cg0.ChartData[seriesIndex];
                    if (label == null)
                    {
                        // The new label is attached at the mouse pixel position, placed south-east
                        // of it with a solid border.
                        label = chart.ChartLabels.LabelsCollection.AddNewLabel();
                        label.Name = name;
                        label.Style.Border.BorderStyle = BorderStyleEnum.Solid;
                        label.Style.BackColor = Color.White;
                        label.Compass = LabelCompassEnum.SouthEast;
                        label.Connected = false;
                        label.Offset = 10;
                        label.AttachMethod = AttachMethodEnum.Coordinate;
                        label.AttachMethodData.GroupIndex = 0;
                        label.AttachMethodData.SeriesIndex = seriesIndex;
                        label.AttachMethodData.X = x;
                        label.AttachMethodData.Y = y;
                        label.Text = series.Label + "\n(" + series.X[pointIndex] + ", " + series.Y[pointIndex] + ")";
                        if (plot.PlotType == Plot.Type.Time)
                        {
                            if (plot.ShowLegendTime)
                            {
                                label.Text = ((DateTime)cg0.ChartData[seriesIndex].X[pointIndex]).ToString("g") + "\n" + cg0.ChartData[seriesIndex].Y[pointIndex];
                            }
                            else
                            {
                                label.Text = ((DateTime)cg0.ChartData[seriesIndex].X[pointIndex]).ToString("d") + "\n" + cg0.ChartData[seriesIndex].Y[pointIndex];
                            }

                        }
                        label.Visible = true;
                    }
                    else
                    {
                        label.AttachMethodData.SeriesIndex = seriesIndex;
                        label.AttachMethodData.PointIndex = pointIndex;
                        label.Text = series.Label + "\n(" + series.PointData[pointIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the Data tab from the selected chart's series in the same layout as the CSV
        /// export: a depth or date column, then one column per series, two in top views. Errors,
        /// such as no selected chart or no series, are logged and the grid keeps its last content.
        /// </summary>
        private void FillDataGrid()
        {
            try
            {
                ChartDataSeriesCollection cdsc = this.SelectedChart.ChartGroups.Group0.ChartData.SeriesList;
                int count = 0;          // Number of x (depths) data points
                Plot plt = this.SelectedChart.Tag as Plot;
                float[] depths = null;

                if (plt.View != Plot.ViewType.Default)
                {
                    depths = cdsc[0].Tag as float[];
                    for (int i = 0; i < cdsc.Count; i++)
                    {
                        if (cdsc[i].Tag != null && cdsc[i].X.Length > count)
                        {
                            depths = cdsc[i].Tag as float[];
                            count = depths.Length;
                        }
                    }
                }
                else
                {
                    ChartDataArray x = cdsc[0].X;
                    for (int i = 0; i < cdsc.Count; i++)
                    {
                        if (cdsc[i].X.Length > count)
                        {
                            x = cdsc[i].X;
                            count = x.Length;
                        }
                    }
                    depths = x.CopyDataOut(typeof(float)) as float[];
                }
                int sets = cdsc.Count;  // Number of surveys
                this.dataFormat = plt.Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet ? "0.0000" : "0.00";
                if (plt.PlotType == Plot.Type.Checksum || plt.PlotType == Plot.Type.Difference_Checksum)    // Use an approximation of the displacement
                {
                    if (plt.Inst.DisplayUnits == Inclinometer.DataUnits.Sine)
                    {
                        this.dataFormat = "0"; // no decimals point for raw data.
                    }
                }
                this.dgvData.Columns.Clear();
                // Column 0 takes the plot's first column name and is hidden when no depths were
                // found.
                this.dgvData.Columns.Add("Depth", plt.ColumnNames[0]);
                this.dgvData.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.dgvData.Columns[0].Visible = depths != null;

                int colSpan = plt.View == Plot.ViewType.Default ? 1 : 2;
                // Series i starts at column i times colSpan plus 1: in a top view series 0 uses
                // columns 1 and 2 and series 1 columns 3 and 4.
                for (int i = 0; i < sets; i++)
                {
                    this.dgvData.Columns.Add("Survey" + i.ToString(), cdsc[i].Label);
                    this.dgvData.Columns[i * colSpan + 1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (plt.View == Plot.ViewType.Top_Polar)
                    {
                        this.dgvData.Columns[i * colSpan + 1].HeaderText += " A";
                        this.dgvData.Columns.Add("Survey" + i.ToString() + "M", cdsc[i].Label + " M");
                        this.dgvData.Columns[i * colSpan + 2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    else if (plt.View == Plot.ViewType.Top_AB)
                    {
                        this.dgvData.Columns[i * colSpan + 1].HeaderText += " A";
                        this.dgvData.Columns.Add("Survey" + i.ToString() + "B", cdsc[i].Label + " B");
                        this.dgvData.Columns[i * colSpan + 2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
                if (plt.SumFromTop) // Data is in order of survey file.
                {
                    for (int i = 0; i < count; i++)
                    {
                        DataGridViewRow row = new DataGridViewRow();
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        if (plt.PlotType == Plot.Type.Time)
                        {
                            cell.Value = ((DateTime)cdsc[0].X[i]).ToString(plt.ShowLegendTime ? "g" : "d");
                        }
                        else if (depths != null)
                        {
                            // Depths show one decimal.
                            cell.Value = depths[i].ToString("f1");
                        }
                        row.Cells.Add(cell);

                        cell.ReadOnly = true;
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                        DataGridViewTextBoxCell cell2 = null;
                        for (int j = 0; j < sets; j++)
                        {
                            if (plt.View != Plot.ViewType.Default)
                            { // Plot is a top or rose view
                                cell2 = new DataGridViewTextBoxCell();
                                row.Cells.Add(cell2);
                                // A shorter series leaves its cells empty in rows beyond its end.
                                if (i < cdsc[j].Y.Length)
                                {
                                    cell2.Value = ((float)cdsc[j].X[i]).ToString(this.dataFormat);
                                }
                            }

                            cell2 = new DataGridViewTextBoxCell();
                            row.Cells.Add(cell2);
                            if (i < cdsc[j].Y.Length)
                            {
                                cell2.Value = ((float)cdsc[j].Y[i]).ToString(this.dataFormat);
                            }
                        }
                        this.dgvData.Rows.Add(row);
                    }
                }
                else                // Data in order of the profile (bottom to top).
                {
                    // Without SumFromTop the last index becomes the first row.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        DataGridViewRow row = new DataGridViewRow();
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        if (plt.PlotType == Plot.Type.Time)
                        {
                            cell.Value = ((DateTime)cdsc[0].X[i]).ToString(plt.ShowLegendTime ? "g" : "d");
                        }
                        else if (depths != null)
                        {
                            cell.Value = depths[i].ToString("f1");
                        }
                        row.Cells.Add(cell);

                        cell.ReadOnly = true;
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                        DataGridViewTextBoxCell cell2 = null;
                        for (int j = 0; j < sets; j++)
                        {
                            if (plt.View != Plot.ViewType.Default)
                            { // Plot is a top or rose view
                                cell2 = new DataGridViewTextBoxCell();
                                row.Cells.Add(cell2);
                                if (i < cdsc[j].Y.Length)
                                {
                                    cell2.Value = ((float)cdsc[j].X[i]).ToString(this.dataFormat);
                                }
                            }

                            cell2 = new DataGridViewTextBoxCell();
                            row.Cells.Add(cell2);
                            if (i < cdsc[j].Y.Length)
                            {
                                cell2.Value = ((float)cdsc[j].Y[i]).ToString(this.dataFormat);
                            }
                        }
                        this.dgvData.Rows.Add(row);
                    }
                }
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
        }

        /// <summary>
        /// Handle key commands, ctrl-C copies the chart image to the clipboard
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+C copies the data table, the selected chart or the whole page, depending on
            // focus; F4 closes the form and F5 redraws the report. Keys marked handled return true
            // so they go no further.
            bool processSuccessful = false;
            StatusLog.addToStatusLog("frmReport.ProcessCmdKey() called with keycode " + keyData.ToString(), StatusLog.LogLevel.Verbose);
            if (keyData == (Keys.C | Keys.Control))
            {
                if (this.tabProperties.ContainsFocus && this.tabProperties.SelectedTab == this.tabChartData)
                {
                    // With at most one cell selected, the whole table is copied; the grid's copy
                    // mode adds the header text.
                    if (this.dgvData.GetCellCount(DataGridViewElementStates.Selected) <= 1)
                    {
                        this.dgvData.SelectAll();
                    }
                    try
                    {
                        Clipboard.SetDataObject(this.dgvData.GetClipboardContent());
                    }
                    catch (System.Runtime.InteropServices.ExternalException)
                    {
                        MessageBox.Show("The Clipboard could not be accessed. Please try again.",
                        "Copy data to clipboard");
                    }
                    // The selection made for copying is cleared again afterward.
                    this.dgvData.ClearSelection();
                }
                else if (this.SelectedChart != null && this.SelectedChart.Focused)
                {
                    processSuccessful = true;
                    this.SelectedChart.SaveImage(ImageFormat.Bmp);
                }
                else if (this.tabViews.SelectedTab == this.tabViewReport)
                {
                    // The page panel is drawn at its current zoomed size into a bitmap, which is
                    // put on the clipboard.
                    Bitmap b = new Bitmap(this.pnlPage.Bounds.Width, this.pnlPage.Bounds.Height);
                    this.pnlPage.DrawToBitmap(b, this.pnlPage.Bounds);
                    Clipboard.SetImage(b);
                    processSuccessful = true;
                }
            }
            if (keyData == Keys.F4) // close form
            {
                this.Close();
                processSuccessful = true;
            }

            if (keyData == Keys.F5)
            {
                this.RenderReportView();
                processSuccessful = true;
            }
            if (processSuccessful)
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion ProcessCmdKey

        #region ======== Utility =======
        /// <summary>Save the chart data to a single csv file for each chart.</summary>
        private void SavePlotData()
        {
            this.SavePlotData(this.SelectedPlot);
        }

        /// <summary>Save the chart data to a single csv file for each chart.</summary>
        private void SavePlotData(Plot plot)
        {
            if (plot == null)
                return;

            float[][] data = plot.GeneratePlotData();

            for (int row = 0; row < data[0].Length; row++)
            {
                for (int col = 0; col < data.Length; col++)
                {
                    data[col][row].ToString("0");
                }
            }
        }
        #endregion Utility

        #region ======== Properties and Methods =======
        /// <summary>
        /// A chart without a Plot leaves the panels as they are.
        /// </summary>
        private void showSelectedChartProperties()
        {
            this.SelectedPlot = this.SelectedChart.Tag as Plot;
            if (this.SelectedPlot == null)
                return;

            this.fillSurveyGrid(this.SelectedPlot);
            this.FillDataGrid();

            this.SelectedPlot.SetReadonlyAttributes();
            this.pgChart.SelectedObject = this.SelectedPlot;
            this.pgChart.Visible = true;
            this.dgvSurveys.Visible = true;
            this.dgvData.Visible = true;
            // Setting the value raises nudAutoInclude_ValueChanged when it differs, which refills
            // the survey grid and the chart.
            this.nudAutoInclude.Value = this.SelectedPlot.AutoIncludes;
            // Focus on the chart lets Ctrl+C copy it.
            this.SelectedChart.Focus();
        }

        /// <summary>
        /// Focusing the data grid lets Ctrl+C copy the table; the selected Plot also takes the
        /// chart's current auto scales.
        /// </summary>
        private void tabProperties_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == this.tabChartData)
            {
                this.dgvData.Focus();
            }
            this.GetChartAutoScales(this.SelectedChart, this.SelectedPlot);
        }

        /// <summary>
        /// Handle changes to the selected chart.
        /// </summary>
        private void pgChart_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // The corrections panel opens only when the plot uses translation, bias, orientation,
            // rotation or sensitivity correction. Clearing the Tag means it opens empty until a
            // chart line is clicked.
            this.SelectedPlot = this.pgChart.SelectedObject as Plot;
            this.grpCorrections.Tag = null;

            if (this.SelectedPlot.UseSurveyOffset || this.SelectedPlot.UseBiasShift
                || this.SelectedPlot.UseOrientation || this.SelectedPlot.UseRotation || this.SelectedPlot.UseSensitivity)
            {
                this.splitSettings.Panel2Collapsed = false;
                this.SurveyCorrectionsLoad();
            }
            else
            {
                this.splitSettings.Panel2Collapsed = true;
            }
        }

        /// <summary>
        /// Handle property value changes.
        /// </summary>
        private void pgChart_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Any property edit redraws the whole report, then the object is given to the grid
            // again so it shows values the redraw changed, such as automatic titles and scales.
            this.SelectedPlot = this.pgChart.SelectedObject as Plot;
            if (this.SelectedChart != null && this.SelectedPlot != null)
            {
                this.RenderReportView();
                this.SelectedPlot.SetReadonlyAttributes();
                this.pgChart.SelectedObject = this.SelectedPlot;
                if (this.SelectedPlot.UseSurveyOffset || this.SelectedPlot.UseBiasShift
                || this.SelectedPlot.UseOrientation || this.SelectedPlot.UseRotation || this.SelectedPlot.UseSensitivity)
                {
                    this.splitSettings.Panel2Collapsed = false;
                    this.SurveyCorrectionsLoad();
                }
                else
                {
                    this.splitSettings.Panel2Collapsed = true;
                }
            }
        }

        /// <summary>
        /// Open the corrections dialog for the survey that was double clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvSurveys_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a double click on the date column opens the corrections dialog for that row's
            // survey, without waiting.
            if(e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (this.SelectedPlot == null)
            {
                if(e.RowIndex < 0)
                {
                    return;
                }
                StatusLog.addToStatusLog("frmReport.dgvSurveys_CellContentDoubleClick(): CurrentPlot is null", StatusLog.LogLevel.Error);
                MessageBox.Show("Please select a chart to select Surveys for.");
                return;
            }
            bool ro = this.dgvSurveys.Columns[e.ColumnIndex].ReadOnly;
            int id = (int)((DataGridView)sender).Rows[e.RowIndex].Tag;
            if (e.ColumnIndex == 0)
            {
                frmReportCorrectionsDialog f = new frmReportCorrectionsDialog(this);
                f.MdiParent = this.MdiParent;
                f.SurveyID = id;
                f.Show();
            }
        }

        /// <summary>
        /// Include and Exclude exclude each other: ticking one clears the other in the row and in
        /// the Plot's lists. Include is read-only without the Advanced license, so clicks on it are
        /// ignored then. Initial moves the single Init tick to this row and takes the survey out of
        /// AlwaysExclude.
        /// </summary>
        private void dgvSurveys_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (this.SelectedPlot == null)
            {
                if(e.RowIndex < 0)
                {
                    return;
                }
                StatusLog.addToStatusLog("frmReport.dataGridView1_CellContentClick(): CurrentPlot is null", StatusLog.LogLevel.Error);
                MessageBox.Show("Please select a chart to select Surveys for.");
                return;
            }

            bool ro = this.dgvSurveys.Columns[e.ColumnIndex].ReadOnly;
            DataGridViewRow row = ((DataGridView)sender).Rows[e.RowIndex];
            int id = (int)row.Tag;
            if (e.ColumnIndex == this.dgvSurveys.Columns["Include"].Index && !ro)   // Always include
            {
                row.Cells["Include"].Value = !(bool)row.Cells["Include"].Value;
                row.Cells["Exclude"].Value = false;
                this.SelectedPlot.AlwaysExclude.Remove(id);
                if ((bool)row.Cells["Include"].Value)
                {
                    if (!this.SelectedPlot.AlwaysInclude.Contains(id))
                    {
                        this.SelectedPlot.AlwaysInclude.Add(id);
                    }
                }
                else
                {
                    if (this.SelectedPlot.AlwaysInclude.Contains(id))
                    {
                        this.SelectedPlot.AlwaysInclude.Remove(id);
                    }
                }
            }
            else if (e.ColumnIndex == this.dgvSurveys.Columns["Exclude"].Index && !ro)   // always exclude
            {
                row.Cells["Exclude"].Value = !(bool)row.Cells["Exclude"].Value;
                row.Cells["Include"].Value = false;
                this.SelectedPlot.AlwaysInclude.Remove(id);
                if ((bool)row.Cells["Exclude"].Value)
                {
                    if (!this.SelectedPlot.AlwaysExclude.Contains(id))
                    {
                        this.SelectedPlot.AlwaysExclude.Add(id);
                    }
                }
                else
                {
                    if (this.SelectedPlot.AlwaysExclude.Contains(id))
                    {
                        this.SelectedPlot.AlwaysExclude.Remove(id);
                    }
                }
            }
            else if (e.ColumnIndex == this.dgvSurveys.Columns["Initial"].Index)  // initial survey
            {
                foreach (DataGridViewRow row0 in this.dgvSurveys.Rows)
                {
                    row0.Cells["Initial"].Value = false;
                }
                row.Cells["Initial"].Value = true;
                row.Cells["Exclude"].Value = false;
                this.SelectedPlot.InitialSurveyID = id;
                if (this.SelectedPlot.AlwaysExclude.Contains(id))
                {
                    this.SelectedPlot.AlwaysExclude.Remove(id);
                }
            }

            // Auto ticks are recalculated after every click; redrawing the chart is left to
            // dgvSurveys_CellContentClick.
            this.MarkSurveyAutoSelects(this.SelectedPlot);
        }

        /// <summary>
        /// A click on cell content, such as a check box, refills the selected chart and then the
        /// whole report.
        /// </summary>
        private void dgvSurveys_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.SelectedChart != null && this.SelectedPlot != null)
            {
                this.fillChart(this.SelectedChart, this.SelectedPlot);
                this.RenderReportView();
            }
        }

        #endregion Properties and Methods

        #region Properties for report

        /// <summary>
        /// Any report property edit redraws the page.
        /// </summary>
        private void pgReport_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.RenderReportView();
        }
        #endregion



        /// <summary>
        /// Zoom changes redraw only after loading, since frmReport_Activated draws the page itself
        /// during loading.
        /// </summary>
        private void nudZoom_ValueChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
                this.RenderReportView();
        }

        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            // Without an installed printer the page setup dialog is not shown.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("Cannot edit printer page settings unless a printer is defined.", "Report Page Settings Error");
                return;
            }

            PageSetupDialog psd = new PageSetupDialog();
            psd.PageSettings = this.mReport.PageSettings;
            psd.EnableMetric = true;
            if (psd.ShowDialog() == DialogResult.OK)
            {
                // New page settings change the page size, so the form is refitted and the report
                // redrawn.
                this.mReport.PageSettings = psd.PageSettings;
                this.autoSizeForm();
                this.RenderReportView();
            }
        }
        #region ======== ContextMenuStrips ========
        /// <summary>
        /// Adds a label at the last mouse down point, named and titled Label plus the current
        /// annotation count, so the third gets Label2. The user edits it, then it is stored in the
        /// Plot and the chart labels are rebuilt.
        /// </summary>
        private void mnuAddAnnotation_Click(object sender, EventArgs e)
        {
            if (this.SelectedChart == null)
                return;

            Plot plt = this.SelectedChart.Tag as Plot;
            if(plt == null)
                return;

            Label label = this.SelectedChart.ChartLabels.LabelsCollection.AddNewLabel();
            label.Compass = LabelCompassEnum.East;
            label.Connected = true;
            label.Offset = 10;
            label.AttachMethod = AttachMethodEnum.Coordinate;
            label.Style.BackColor = Color.Transparent;
            label.Location = this.selectedChartPoint;

            label.Name = "Label" + plt.Annotations.Count.ToString();
            label.Text = "Label" + plt.Annotations.Count.ToString();
            plt.ShowAnnotations = true;
            // PropertyEditor is modal, so the label is stored only after editing ends.
            PropertyEditor dlg = new PropertyEditor(label);
            dlg.ShowDialog();
            plt.ShowAnnotations = true;
            updateAnnotation(label);
            AnnotateChart(this.SelectedChart, plt);
        }

        private void mnuEditAnnotation_Click(object sender, EventArgs e)
        {
            // Acts on the label picked by the right-click in chart_MouseDown.
            Label label = this.highlightedObject as Label;
            if (label == null)
                return;
            {
                PropertyEditor dlg = new PropertyEditor(label);
                dlg.ShowDialog();
                // An image label is resized to its image.
                if (label.Image != null)
                    label.SizeDefault = label.Image.Size;
                updateAnnotation(label);
                this.SelectedChart.Refresh();
            }
        }

        /// <summary>
        /// Copies a chart label into the selected plot's annotations, matched by name: an existing
        /// entry is updated in place, otherwise a new one is added and the chart's labels rebuilt.
        /// The hover label SeriesLabel is never stored.
        /// </summary>
        private void updateAnnotation(Label lab)
        {
            if (this.SelectedChart == null)
                return;

            Plot plt = this.SelectedChart.Tag as Plot;
            if (plt == null)
                return;

            if (lab.Name == "SeriesLabel")
                return;
            for (int i = 0; i < plt.Annotations.Count; i++)
            {
                if (plt.Annotations[i].Name == lab.Name)
                {
                    plt.Annotations[i].Location = lab.Location;
                    plt.Annotations[i].image = lab.Image;
                    plt.Annotations[i].Text = lab.Text;
                    plt.Annotations[i].BorderStyle = (int)lab.Style.Border.BorderStyle;
                    plt.Annotations[i].size = lab.Size;
                    plt.Annotations[i].Rotation = lab.RotationOverride;
                    plt.Annotations[i].BackColor = lab.Style.BackColor;
                    return;
                }
            }
            Annotation annot = new Annotation();
            annot.Name = lab.Name;
            annot.Text = lab.Text;
            annot.image = lab.Image;
            annot.Location = lab.Location;
            annot.BorderStyle = (int)lab.Style.Border.BorderStyle;
            annot.size = lab.Size;
            annot.Rotation = lab.RotationOverride;
            annot.BackColor = lab.Style.BackColor;
            plt.Annotations.Add(annot);

            AnnotateChart(this.SelectedChart, plt);
        }

        /// <summary>
        /// Removes the highlighted label from the chart and the first annotation with its name,
        /// then rebuilds the labels.
        /// </summary>
        private void mnuDeleteAnnotation_Click(object sender, EventArgs e)
        {
            if (this.SelectedChart == null)
                return;

            Plot plt = this.SelectedChart.Tag as Plot;
            if (plt == null)
                return;

            Label label = this.highlightedObject as Label;
            if (label == null)
                return;

            this.SelectedChart.ChartLabels.LabelsCollection.Remove(label);

            for (int i = 0; i < plt.Annotations.Count; i++)
            {
                if (plt.Annotations[i].Name == label.Name)
                {
                    plt.Annotations.RemoveAt(i);
                    break;
                }
            }

            AnnotateChart(this.SelectedChart, plt);
        }

        /// <summary>
        /// The dialog gets all plots and the selected plot by reference; on OK only the selected
        /// chart is refilled.
        /// </summary>
        private void mnuCopyPlotSettings_Click(object sender, EventArgs e)
        {
            if (this.SelectedPlot == null)
            {
                return;
            }
            CopyPlotSettingsDialog dlg = new CopyPlotSettingsDialog(this.mReport.Plots, ref this.SelectedPlot);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.fillChart(this.SelectedChart, this.SelectedPlot);
            }
        }
        #endregion Menus

        #region ======== Create New Report ========

        #region ======== Saving the Report ========

        /// <summary>
        /// Stores the report in digiDB as a report or a template. Choosing a new copy, or switching
        /// between report and template, sets the report, plot and annotation IDs to -1 before
        /// AddReport is called.
        /// </summary>
        private void SaveReport(bool AsTemplate = false)
        {
            Inclinometer inc = this.mReport.inclinometer;
            string name = this.mReport.ReportName;
            if (mReport.ReportID > 0)
            {
                // When the kind is unchanged: Yes overwrites, No saves a copy with " Copy" added
                // to the name, and Cancel stops.
                if (mReport.isTemplate == AsTemplate)
                {
                    DialogResult result = MessageBox.Show(this, "This report or template already exists.\n" + 
                        "Overwrite (Yes) or save as new (No)?", "Save Report or Template", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (result == DialogResult.No)
                    {
                        mReport.ReportID = -1;
                        mReport.ReportName = mReport.ReportName + " Copy";
                        name = mReport.ReportName;
                        foreach (Plot p in mReport.Plots)
                        {
                            p.PlotID = -1;
                        }
                        foreach (Annotation a in mReport.Annotations)
                        {
                            a.AnnotationID = -1;
                        }
                    }
                }
                else
                {
                    mReport.ReportID = -1;
                    foreach (Plot p in mReport.Plots)
                    {
                        p.PlotID = -1;
                    }
                    foreach (Annotation a in mReport.Annotations)
                    {
                        a.AnnotationID = -1;
                    }
                }
            }
            // Templates drop survey lists, inclinometer and annotations from every plot. The lists
            // and annotations stay cleared in the open report; only the inclinometer is handed
            // back after saving.
            if (AsTemplate)
            {
                foreach(Plot p in mReport.Plots)
                {
                    p.AlwaysExclude.Clear();
                    p.AlwaysInclude.Clear();
                    p.Inst = null;
                    p.Annotations.Clear();
                }
            }

            if (mReport.ReportID < 0)
            {
                // An unsaved report is named by the user, with the current name suggested; a blank
                // name cancels the save.
                name = InputDialog.ShowDialog("Enter a name for this " + (AsTemplate ? "Template" : "Report"), 
                    "Save " + (AsTemplate ? "Template" : "Report"), name);
                if(String.IsNullOrWhiteSpace(name))
                {
                    return;
                }
                mReport.ReportName = name;
                foreach (Annotation a in mReport.Annotations)
                {
                    a.AnnotationID = 0;
                    a.ParentID = 0;
                }
            }
            mReport.isTemplate = AsTemplate;
            // The title always takes the saved name.
            mReport.ReportTitle = this.mReport.ReportName;
            this.digiDB.AddReport(this.mReport, true);
            if(AsTemplate)
            {
                this.mReport.setInclinometer(inc);
            }
        }
        #endregion Save/load report

        /// <summary>
        /// Stacks every plot at full width, each 100/n percent high in integer arithmetic: 3 plots
        /// get 33 each at 0, 33 and 66, leaving the last 1% empty. Max guards against zero plots.
        /// </summary>
        private void btnStackVertical_Click(object sender, EventArgs e)
        {
            int start = 0;
            int height = 100 / Math.Max(1, this.mReport.Plots.Count);

            foreach (Plot plot in this.mReport.Plots)
            {
                plot.Location = new Point(0, start);
                plot.Size = new Size(100, height);
                start += height;
            }
            this.stackHorizontal = false;
            this.RenderReportView();
        }

        /// <summary>
        /// Places the plots side by side, each 100/n percent wide: 4 plots get 25 each at 0, 25, 50
        /// and 75.
        /// </summary>
        private void btnStackHorizontal_Click(object sender, EventArgs e)
        {
            int start = 0;
            int width = 100 / Math.Max(1, this.mReport.Plots.Count);

            foreach (Plot plot in this.mReport.Plots)
            {
                plot.Location = new Point(start, 0);
                plot.Size = new Size(width, 100);
                start += width;
            }
            this.stackHorizontal = true;
            this.RenderReportView();
        }

        /// <summary>
        /// Asks before removing the selected chart and its plot, then re-stacks the rest the same
        /// way as last time and selects the first remaining chart.
        /// </summary>
        private void btnDeleteChart_Click(object sender, EventArgs e)
        {
            if (this.SelectedChart == null)
                return;

            Plot plot = this.SelectedChart.Tag as Plot;
            if (plot == null)
            {
                MessageBox.Show("A chart must be selected in order to delete it.", "Delete Chart");
                return;
            }
            if (DialogResult.Yes == MessageBox.Show("Are you sure you want to delete Chart " + plot.ChartTitle + "?",
                "Delete Chart", MessageBoxButtons.YesNo))
            {
                this.mReport.Plots.Remove(plot);
                this.Charts.Remove(this.SelectedChart);
                this.SelectedChart = null;

                if (this.stackHorizontal)
                {
                    this.btnStackHorizontal_Click(sender, e);
                }
                else
                {
                    this.btnStackVertical_Click(sender, e);
                }
                if (this.Charts.Count > 0)
                {
                    this.SetSelectedChart(this.Charts[0]);
                }
            }
        }

        /// <summary>
        /// Adds a profile chart that shows only the boring log: no automatic surveys, no initial
        /// survey and fixed titles. When a chart is selected it copies that chart's orientation and
        /// puts the legend on the left.
        /// </summary>
        private void AddBoringLogChart()
        {
            Plot boringLogPlot = new Plot(this.mReport.inclinometer, Plot.Type.Profile, Plot.Axis.A, Plot.ViewType.Default);
            boringLogPlot.ShowBoringLog = true;
            boringLogPlot.ChartAutoTitle = false;
            boringLogPlot.DataAutoTitle = false;
            boringLogPlot.DataTitle = "Boring Log";
            boringLogPlot.ChartTitle = "Boring Log";
            boringLogPlot.AutoIncludes = 0;
            boringLogPlot.ShowInitial = false;
            boringLogPlot.LegendDefaultLocation = Plot.Position.Right;

            if (this.SelectedChart != null)
            {
                Plot plt = this.SelectedChart.Tag as Plot;
                if (plt != null)
                {
                    boringLogPlot.IsVertical = plt.IsVertical;
                    boringLogPlot.LegendDefaultLocation = Plot.Position.Left;
                }
            }
            this.mReport.Plots.Add(boringLogPlot);
            addChart(boringLogPlot);
        }

        /// <summary>
        /// A new chart starts as an A-axis profile, or as a copy of the selected plot's settings,
        /// zones included for time charts; all charts are then re-stacked.
        /// </summary>
        private void btnAddChart_Click(object sender, EventArgs e)
        {
            Plot newPlot = new Plot(this.mReport.inclinometer, Plot.Type.Profile, Plot.Axis.A, Plot.ViewType.Default);
            if (this.SelectedChart != null)
            {
                Plot plt = this.SelectedChart.Tag as Plot;
                if(plt != null)
                {
                    newPlot.CopyPlot(plt);
                    if(newPlot.PlotType == Plot.Type.Time)
                    {
                        newPlot.copyZones(plt);
                    }
                }
            }
            this.mReport.Plots.Add(newPlot);
            addChart(newPlot);

            if (this.stackHorizontal)
            {
                this.btnStackHorizontal_Click(sender, e);
            }
            else
            {
                this.btnStackVertical_Click(sender, e);
            }
        }

        #region  Buttons and misc controls ========

        /// <summary>
        /// SaveReportDialog answers Yes for a report and No for a template; any other answer does
        /// nothing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveReportDialog dlg = new SaveReportDialog();
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.Yes)
            {
                this.SaveReport();
            }
            if (result == DialogResult.No)
            {
                this.SaveReport(true);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            this.Print();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        /// <summary>
        /// Opens the report's properties and redraws afterward.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            PropertyEditor dlg = new PropertyEditor(this.mReport);
            dlg.ShowDialog();
            this.RenderReportView();
        }

        /// <summary>
        /// After OK in the zones dialog, the selected chart is refilled with the new zones.
        /// </summary>
        private void mnuDefineZones_Click(object sender, EventArgs e)
        {
            frmZones fm = new frmZones(this.SelectedPlot);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                this.fillChart(this.SelectedChart, this.SelectedPlot);
            }
        }

        /// <summary>
        /// Redraws only when the title block editor returns OK.
        /// </summary>
        private void btnTitleBlock_Click(object sender, EventArgs e)
        {
            frmTitleBlock tbForm = new frmTitleBlock(this.mReport);
            if (tbForm.ShowDialog() == DialogResult.OK)
                this.RenderReportView();
        }
        #endregion Controls
        
        #endregion Create New Report

        /// <summary>
        /// The setting is stored in the report and applied to every chart at once; FillReportPage
        /// uses the stored value for the chart area frame.
        /// </summary>
        private void chkShowChartBorders_CheckedChanged(object sender, EventArgs e)
        {
            this.mReport.ShowBorders = this.chkShowChartBorders.Checked;
            if (this.chkShowChartBorders.Checked)
            {
                foreach (C1Chart chart in this.Charts)
                {
                    chart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                }
            }
            else
            {
                foreach (C1Chart chart in this.Charts)
                {
                    chart.BorderStyle = System.Windows.Forms.BorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Only the Advanced license is asked to save: Cancel keeps the form open, and Yes saves it
        /// as a report.
        /// </summary>
        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(advanced)
            {
                DialogResult result = MessageBox.Show(this, "Save Report?", "Close Report", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    this.SaveReport();
                }
            }
        }

        private void SurveyContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Cancelling every Opening keeps the survey grid's context menu from showing.
            e.Cancel = true;
        }

        private void editSurveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edits the survey of the row holding the current cell in a modal dialog, then redraws
            // on OK.
            DataGridViewRow row = this.dgvSurveys.Rows[this.dgvSurveys.CurrentCell.RowIndex];
            if (row.Tag != null)
            {
                int surveyID = (int)row.Tag;
                Form f = new SurveyDialog(this.digiDB, surveyID);
                f.Owner = this;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    this.RenderReportView();
                }
            }
        }

        /// <summary>
        /// Shared with nudSkip. Stores the auto include count in the selected plot as a byte, which
        /// the control's default range fits, then refills the survey grid and the chart.
        /// </summary>
        private void nudAutoInclude_ValueChanged(object sender, EventArgs e)
        {
            if (this.nudAutoInclude.Value <= 1)
            {
                this.nudAutoInclude.Enabled = false;
                this.nudAutoInclude.Enabled = true;
            }
            if (this.SelectedPlot != null)
            {
                this.SelectedPlot.AutoIncludes = (byte)this.nudAutoInclude.Value;
                // Refresh the survey list and the chart.
                if (this.SelectedChart != null)
                {
                    this.fillSurveyGrid(this.SelectedPlot);
                    this.fillChart(this.SelectedChart, this.SelectedPlot);
                }
            }
        }

        private void tabViewReport_MouseClick(object sender, MouseEventArgs e)
        {
            // Right-clicking the report background opens its properties. The page is not redrawn
            // here, so changes show on the next render, for example after F5.
            if (e.Button == MouseButtons.Right)
            {
                PropertyEditor dlg = new PropertyEditor(this.mReport);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Shows a survey's correction values for the selected plot's axis. With no argument it
        /// reloads the survey held in grpCorrections.Tag; otherwise it stores the new survey there.
        /// The panel stays disabled when there is no survey or no selected plot.
        /// </summary>
        private void SurveyCorrectionsLoad(Survey survey = null)
        {
            if(survey == null)
            {
                survey = this.grpCorrections.Tag as Survey;
            }
            else
            {
                this.grpCorrections.Tag = survey;
            }
            this.grpCorrections.Enabled = false;
            if (survey == null)
            {
                this.lblSelectedSurvey.Text = "Click a chart line for the Survey to correct.";
                return;
            }

            if (this.SelectedPlot != null)
            {
                this.lblSelectedSurvey.Text = survey.SurveyDateTime.ToString() + " Axis: " + this.SelectedPlot.PlotAxis.ToString();
                this.grpCorrections.Enabled = true;

                if (this.SelectedPlot.PlotAxis == Plot.Axis.A)
                {
                    // Setting Value outside a control's designer range throws: nudRotation allows
                    // -1 to 1, and nudSensitivity and nudMove -100 to 100.
                    this.nudMove.Value = (decimal)survey.TranslationA;
                    this.nudOffset.Value = (decimal)survey.Offset_A;
                    this.nudRotation.Value = (decimal)survey.Rot_Corr_A;
                    this.nudSensitivity.Value = (decimal)survey.Sensitivity_A;
                    this.splitSettings.Panel2Collapsed = false;
                }
                else if (this.SelectedPlot.PlotAxis == Plot.Axis.B)
                {
                    this.nudMove.Value = (decimal)survey.TranslationB;
                    this.nudOffset.Value = (decimal)survey.Offset_B;
                    this.nudRotation.Value = (decimal)survey.Rot_Corr_B;
                    this.nudSensitivity.Value = (decimal)survey.Sensitivity_B;
                    this.splitSettings.Panel2Collapsed = false;
                }
            }
        }

        /// <summary>
        /// Writes the four control values into the survey for the selected plot's axis and saves it
        /// through digiDB; any axis other than A writes the B values. With no survey or no plot,
        /// the panel collapses instead.
        /// </summary>
        private void SurveyCorrectionsSave(Survey survey = null)
        {
            if (survey == null)
            {
                survey = this.grpCorrections.Tag as Survey;
            }
            else
            {
                this.grpCorrections.Tag = survey;
            }
            if (survey != null && this.SelectedPlot != null)
            {
                if (this.SelectedPlot.PlotAxis == Plot.Axis.A)
                {
                    survey.TranslationA = (double)this.nudMove.Value;
                    survey.Offset_A = (double)this.nudOffset.Value;
                    survey.Rot_Corr_A = (double)this.nudRotation.Value;
                    survey.Sensitivity_A = (double)this.nudSensitivity.Value;
                }
                else
                {
                    survey.TranslationB = (double)this.nudMove.Value;
                    survey.Offset_B = (double)this.nudOffset.Value;
                    survey.Rot_Corr_B = (double)this.nudRotation.Value;
                    survey.Sensitivity_B = (double)this.nudSensitivity.Value;
                }
                this.digiDB.UpdateSurveyRecord(survey);
            }
            else
            {
                this.splitSettings.Panel2Collapsed = true;
            }
        }

        private void nudCorrection_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the corrections first, then refills the selected chart so the change can be seen.
        /// </summary>
        private void btnApplyCorrections_Click(object sender, EventArgs e)
        {
            this.SurveyCorrectionsSave();
            this.fillChart(this.SelectedChart, this.SelectedPlot);
        }
    }
}
