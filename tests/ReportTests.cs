/*
 * Each test gets a fresh database holding only the four.csv installation, imported with filter 1
 * and reloaded with its surveys. Plot tests build a report with frmMain.NewReport and read
 * GeneratePlotData directly. Window tests first call Show to host frmReport as an MDI child, then
 * reach its private methods and Charts property through reflection. The answer handler cancels
 * message boxes and the print dialog and counts them, but only runs in tests that add it to
 * Application.Idle after setting up. Dispose unhooks it, closes the window and database, and
 * deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1Chart;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// The report window's jobs on four.csv: SiteC INC-4, surveys on 10 January to 10 April 2017
    /// at 0.5 to 2 m. Survey k (0 to 3) reads A and B 2k(4 - i) units more at depth i (0.02 mm a
    /// unit over 0.5 m), and its A checksum is 2k.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// The Guid makes the path unique, and xUnit builds a new instance for every test, so no
        /// two tests share a database file. Export files are named by adding an extension to this
        /// path, so they are unique too.
        /// </summary>
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid() + ".dpw");
        private readonly SolnoVikbase db;
        private readonly Inclinometer inst;
        private Form main;
        /// <summary>
        /// Incremented once for each dialog the handler cancels; tests that expect one dialog
        /// assert exactly 1.
        /// </summary>
        private int answered;
        private readonly EventHandler answer;

        public ReportTests()
        {
            // message boxes and the print dialog, once a test adds this to Application.Idle
            answer = (sender, e) =>
            {
                // The open forms are copied to a list first, so forms that close in response do
                // not change the collection being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.DialogResult == DialogResult.None && (f is PrintReportDialog || f.GetType().Name == "MessageBoxForm"))
                    {
                        // Cancel keeps a print from going ahead. Requiring DialogResult.None means
                        // a dialog already answered on an earlier idle pass is not counted again.
                        f.DialogResult = DialogResult.Cancel;
                        answered++;
                    }
            };
            SolnoVikbase.CreateNewDB(dbPath);
            db = new SolnoVikbase(dbPath);
            string file = Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "data", "four.csv");
            // The import result is reloaded by InstID so that inst carries its surveys and
            // readings.
            inst = db.GetInclinometerWithData(frmMain.ImportFile(db, file, 1, null).InstID);
        }

        public void Dispose()
        {
            // Runs even when the test never hooked the handler; removing a delegate that was never
            // added does nothing.
            Application.Idle -= answer;
            // main stays null in tests that never call Show. Disposing it also disposes the MDI
            // child report window.
            if (main != null)
                main.Dispose();
            // The database is closed before its file is deleted.
            db.CloseDb();
            File.Delete(dbPath);
        }

        /// <summary>The report in a report window, an MDI child as the main window shows it.</summary>
        private frmReport Show(Report report)
        {
            // IsMdiContainer must be set before frmReport can take this form as its MdiParent.
            main = new Form { IsMdiContainer = true, Size = new Size(1200, 900) };
            main.Show();
            frmReport form = new frmReport(report) { digiDB = db, MdiParent = main };
            form.Show();
            // Pumps pending messages so the window's load and layout run before a test reads its
            // charts or calls its methods.
            Application.DoEvents();
            return form;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Looks up a private instance method by name, invokes it on target and returns its
            // result boxed as object.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        private static C1Chart Chart(frmReport form, int index)
        {
            // Charts is a non-public property of frmReport; index 0 is the first chart, the A axis
            // in the exports below.
            return ((List<C1Chart>)typeof(frmReport).GetProperty("Charts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form))[index];
        }

        /// <summary>
        /// data[0] holds the depths and data[1] to data[3] one column per survey, oldest first; [0]
        /// is the top depth. For Profile_Change the newest A and B at the top are both 0.60, as in
        /// the csv export, so the magnitude is √(0.6² + 0.6²) = 0.8485 and the angle is 45°.
        /// </summary>
        [Theory]
        [InlineData(Plot.Type.Profile, Plot.Axis.A, 8f, 8.6f)]
        [InlineData(Plot.Type.Tilt, Plot.Axis.A, 2f, 2.24f)]
        [InlineData(Plot.Type.Difference_Checksum, Plot.Axis.A, 0f, 0.12f)]
        [InlineData(Plot.Type.Profile_Change, Plot.Axis.Magnitude, 0f, 0.8485f)]
        [InlineData(Plot.Type.Profile_Change, Plot.Axis.Angle, 0f, 45f)]
        public void PlotDataOfEachTypeAndAxis(Plot.Type type, Plot.Axis axis, float initialAtTop, float newestAtTop)
        {
            Report report = frmMain.NewReport(inst, type);
            report.Plots[0].PlotAxis = axis;

            float[][] data = report.Plots[0].GeneratePlotData();

            // Survey dates are shown as MM/dd/yyyy, so 10 January 2017 appears as 01/10/2017.
            Assert.Equal(new[] { "Depth", "01/10/2017", "03/10/2017", "04/10/2017" }, report.Plots[0].ColumnNames);
            Assert.Equal(initialAtTop, data[1][0], 4);
            Assert.Equal(newestAtTop, data[3][0], 4);
        }

        /// <summary>short.csv: SiteD INC-5, a survey at 0.5 to 2 m, then one at 0.5 to 1.5 m.</summary>
        [Fact]
        public void DepthsComeFromTheLongestSurvey()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "data", "short.csv");
            Inclinometer shortInst = db.GetInclinometerWithData(frmMain.ImportFile(db, file, 1, null).InstID);

            float[][] data = frmMain.NewReport(shortInst, Plot.Type.Tilt).Plots[0].GeneratePlotData();

            // The longer first survey supplies all four depths, even though the newer survey stops
            // at 1.5 m.
            Assert.Equal(new[] { 0.5f, 1f, 1.5f, 2f }, data[0]);
            Assert.Equal(2f, data[1][0], 4);
        }

        [Fact]
        public void ChangeIsZeroForTheInitialSurveyAndNothingOlderIsAutoIncluded()
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Profile_Change).Plots[0];
            // Survey 2 is made the initial survey, so even with three automatic includes only
            // surveys 2 and 3 remain and none older is added.
            plot.AutoIncludes = 3;
            plot.InitialSurveyID = inst.Surveys[2].SurveyID;

            float[][] data = plot.GeneratePlotData();

            Assert.Equal(new[] { "Depth", "03/10/2017", "04/10/2017" }, plot.ColumnNames);
            Assert.All(data[1], v => Assert.Equal(0f, v));
            // The change is measured from survey 2, so at the top it is 0.60 − 0.40 = 0.2.
            Assert.Equal(0.2f, data[2][0], 4);
        }

        [Fact]
        public void AlwaysIncludeTakesTheOldestSurvey()
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Tilt).Plots[0];
            plot.AutoIncludes = 1;
            plot.InitialSurveyID = inst.Surveys[3].SurveyID;
            // With one automatic include and survey 3 as initial, survey 0 appears only because of
            // AlwaysInclude.
            plot.AlwaysInclude.Add(inst.Surveys[0].SurveyID);

            plot.GeneratePlotData();

            Assert.Equal(new[] { "Depth", "01/10/2017", "04/10/2017" }, plot.ColumnNames);
        }

        [Fact]
        public void PlotWithEverySurveyExcludedSaysItHasNoSurveys()
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Tilt).Plots[0];
            inst.Surveys.ForEach(s => plot.AlwaysExclude.Add(s.SurveyID));

            // Excluding every survey makes GeneratePlotData throw instead of returning empty
            // columns.
            Assert.Contains("No surveys to plot", Assert.Throws<InvalidOperationException>(() => plot.GeneratePlotData()).Message);
        }

        [Fact]
        public void SpiralCorrectionUsesASpiralSurveySortedFirst()
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Profile).Plots[0];
            plot.UseSpiral = true;
            // The value without a spiral survey is taken first, as the baseline for comparison.
            float plain = plot.GeneratePlotData()[1][0];
            Survey spiral = db.GetSurvey(inst.Surveys[0].SurveyID);
            spiral.SurveyType = Survey.SensorType.Spiral;
            // Dated before the January survey, so this spiral survey sorts ahead of all the
            // others.
            spiral.SurveyDateTime = new DateTime(2016, 12, 1);
            // It is added to the same Surveys list the plot reads, so the next GeneratePlotData
            // call sees it.
            inst.Surveys.Add(spiral);

            // The values need only differ at three decimals.
            Assert.NotEqual(plain, plot.GeneratePlotData()[1][0], 3);
        }

        [Fact]
        public void SpiralAnglesAddUpInDegrees()
        {
            Survey spiral = new Survey { SurveyType = Survey.SensorType.Spiral };
            for (int i = 0; i < 4; i++)
                spiral.SurveyData.Add(new SurveyDataRecord { Depth = i + 1, A_0 = 60 });

            // With 60 at every depth, the expected angles start at 0 and rise by one a depth, so
            // each 60 counts as one degree and the first depth adds nothing.
            Assert.Equal(new[] { 0f, 1f, 2f, 3f }, spiral.GetSpiral(false)[1]);
        }

        [Fact]
        public void ReportsDataSetHoldsThePlotsOfTheInstallationsReports()
        {
            for (int i = 0; i < 2; i++)
            {
                Report report = frmMain.NewReport(inst, Plot.Type.Tilt);
                report.isTemplate = false;
                report.Plots.ForEach(p => { p.TitleFont = p.AxisFont = p.LegendFont = new Font("Arial", 10); });
                // Each report adds two plots, so two reports give the four Plots rows asserted
                // below.
                db.AddReport(report, true);
            }

            Assert.Equal(4, db.GetReportsDataSet(inst.InstID).Tables["Plots"].Rows.Count);
        }

        /// <summary>The csv export (the txt export is the same with tabs): title, chart title, axis
        /// titles, column names, then the depths from the top with one value a survey.</summary>
        [Fact]
        public void CsvExportWritesEachChartsColumns()
        {
            frmReport form = Show(frmMain.NewReport(inst, Plot.Type.Profile_Change));
            string file = dbPath + ".csv";

            Call(form, "ExportCSVFile", file, ",");

            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            Assert.Equal("New Report", lines[0]);
            Assert.Equal("SiteC INC-4 A", lines[2]);
            Assert.Equal("Depth,01/10/2017,03/10/2017,04/10/2017", lines[4]);
            // At the top depth the initial survey reads 0.00, the March survey 0.40 and the April
            // survey 0.60.
            Assert.Equal("0.5,0.00,0.40,0.60", lines[5]);
            Assert.Equal("SiteC INC-4 B", lines[11]);
        }

        /// <summary>ATLAS: one line per survey drawn, dated with that survey, then "A" and depth,
        /// value pairs from the bottom, then "B" and its pairs.</summary>
        [Fact]
        public void AtlasExportDatesEachLineWithItsSurvey()
        {
            Report report = frmMain.NewReport(inst, Plot.Type.Profile_Change);
            // Hiding the initial survey leaves two drawn surveys, so the file has two lines.
            report.Plots.ForEach(p => p.ShowInitial = false);
            frmReport form = Show(report);
            string file = dbPath + ".dat";

            Call(form, "ExportAtlasFile", file);

            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            string[] fields = lines[0].Split(',');
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { "\"2017-03-10 10:00\"", "\"A\"", "0.5" }, new[] { fields[0], fields[1], fields[2] });
            // The March survey's A value at 0.5 m is the same 0.40 that the csv export shows.
            Assert.Equal(0.4, double.Parse(fields[3], CultureInfo.InvariantCulture), 4);
            // The B axis name follows all of A's depth, value pairs and lands at field 12.
            Assert.Equal("\"B\"", fields[12]);
            Assert.StartsWith("\"2017-04-10 10:00\",\"A\",0.5,", lines[1]);
        }

        /// <summary>short.csv's second survey lacks the 2 m reading: it gets a blank cell in the
        /// csv file and three pairs an axis in its ATLAS line (15 fields with the date and axis
        /// names), and both files go on to the B chart.</summary>
        [Fact]
        public void ExportsOfSurveysOfDifferentLengthsAreWhole()
        {
            string data = Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "data", "short.csv");
            Report report = frmMain.NewReport(db.GetInclinometerWithData(frmMain.ImportFile(db, data, 1, null).InstID), Plot.Type.Tilt);
            // With SumFromTop set, the shorter survey's missing 2 m reading falls at the end of
            // its column.
            report.Plots.ForEach(p => p.SumFromTop = true);
            frmReport form = Show(report);
            string file = dbPath + ".csv";

            Call(form, "ExportCSVFile", file, ",");
            Call(form, "ExportAtlasFile", file + ".dat");

            string[] csv = File.ReadAllLines(file), atlas = File.ReadAllLines(file + ".dat");
            File.Delete(file);
            File.Delete(file + ".dat");
            // The 2 m row has the first survey's value and a blank cell for the second survey.
            Assert.Equal("2.0,-2.16, ", csv[8]);
            Assert.Equal("SiteD INC-5 B", csv[10]);
            Assert.Equal(2, atlas.Length);
            // The date, "A", three pairs, "B" and three more pairs make 1 + 1 + 6 + 1 + 6 = 15
            // fields.
            Assert.Equal(15, atlas[1].Split(',').Length);
        }

        [Fact]
        public void ReportOfADeletedInstallationClosesWhenActivated()
        {
            frmReport form = Show(frmMain.NewReport(inst, Plot.Type.Tilt));
            // The installation is deleted while its report window is still open.
            db.DeleteInclinometer(inst.InstID);
            // The handler is hooked only now, so the cancel count covers just the message shown on
            // activation.
            Application.Idle += answer;

            Call(form, "frmReport_Activated", form, EventArgs.Empty);

            Assert.Equal(1, answered);
            // After that one message, the report window has closed and been disposed.
            Assert.True(form.IsDisposed);
        }

        /// <summary>A report made while no printer was installed has no page settings.</summary>
        [Fact]
        public void PrintOfAReportWithoutPageSettingsShowsThePrintDialog()
        {
            Report report = frmMain.NewReport(inst, Plot.Type.Tilt);
            report.PageSettings = null;
            frmReport form = Show(report);
            // With no page settings, Print shows the print dialog, which the handler cancels once.
            Application.Idle += answer;

            form.Print();

            Assert.Equal(1, answered);
        }

        [Fact]
        public void ImageExportKeepsDotsInTheFolderName()
        {
            // The folder name contains a dot, so the extension change must touch only the file
            // name.
            string folder = Path.Combine(Path.GetTempPath(), "chart.test-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            SaveChartDialog dialog = new SaveChartDialog(new C1Chart { Size = new Size(200, 100) });
            dialog.FileName = Path.Combine(folder, "report.png");

            Call(dialog, "SaveImage", ImageFormat.Png);

            // The saved file takes its extension from the format's name, Png, and stays in the
            // dotted folder.
            Assert.True(File.Exists(Path.Combine(folder, "report.Png")));
            Directory.Delete(folder, true);
        }

        /// <summary>Time plots print one row per survey date under the three heading rows, in
        /// the order of the data or from the bottom.</summary>
        [Theory]
        [InlineData(true, "01/10/2017", "04/10/2017")]
        [InlineData(false, "04/10/2017", "01/10/2017")]
        public void PrintedDataTableOfATimePlot(bool sumFromTop, string firstDate, string lastDate)
        {
            Report report = frmMain.NewReport(inst, Plot.Type.Time);
            report.Plots.ForEach(p => p.SumFromTop = sumFromTop);
            frmReport form = Show(report);

            C1PrintDocument doc = (C1PrintDocument)Call(form, "MakeC1PrintDoc", false);

            // Rows 0 to 2 hold the headings and rows 3 to 6 the four survey dates; row 7 must be
            // empty.
            RenderTable table = (RenderTable)doc.Body.Children[0];
            Assert.Equal(firstDate, ((RenderText)table.Cells[3, 0].RenderObject).Text);
            Assert.Equal(lastDate, ((RenderText)table.Cells[6, 0].RenderObject).Text);
            Assert.Null(table.Cells[7, 0].RenderObject);
        }

        [Fact]
        public void HoverReadoutStaysOnEveryMove()
        {
            frmReport form = Show(frmMain.NewReport(inst, Plot.Type.Time));
            C1Chart chart = Chart(form, 0);
            int series = -1, point = -1, dist = -1, y = 0;
            // Scans down column x = 100 until CoordToDataIndex finds a point at distance 0, so the
            // pointer sits on a data point.
            while (!chart.ChartGroups[0].CoordToDataIndex(100, y, CoordinateFocusEnum.YCoord, ref series, ref point, ref dist) || dist > 0)
                y++;

            Call(form, "AddMoveSeriesLabel", chart, 100, y);
            // The second move at the same spot must leave the label in place.
            Call(form, "AddMoveSeriesLabel", chart, 100, y);

            Assert.NotNull(chart.ChartLabels["SeriesLabel"]);
        }

        [Fact]
        public void UncertaintyBandFillsBothSides()
        {
            Report report = frmMain.NewReport(inst, Plot.Type.Profile_Change);
            report.Plots[0].ShowUncertainty = true;
            frmReport form = Show(report);

            ChartDataSeriesCollection series = Chart(form, 0).ChartGroups[0].ChartData.SeriesList;

            // The uncertainty band adds the last two series, one for each side, each with its own
            // hatch.
            Assert.Equal(HatchStyleEnum.DarkUpwardDiagonal, series[series.Count - 2].FillStyle.HatchStyle);
            Assert.Equal(HatchStyleEnum.DashedDownwardDiagonal, series[series.Count - 1].FillStyle.HatchStyle);
        }

        /// <summary>A title block item 2% down the printable height is printed just under the
        /// top margin, whatever the left margin (the block's 30% keeps the charts lower).</summary>
        [Fact]
        public void TitleBlockTextIsPlacedFromTheTopMargin()
        {
            Report report = frmMain.NewReport(inst, Plot.Type.Tilt);
            report.ShowAnnotations = true;
            // The first annotation is the title block.
            report.Annotations.Add(new Annotation { size = new Size(100, 30) });
            // The title is placed 2% down the printable height.
            report.Annotations.Add(new Annotation { Text = "Title", Visible = true, Location = new Point(0, 2), size = new Size(50, 5) });
            frmReport form = Show(report);
            Bitmap page = new Bitmap(850, 1100);
            Graphics g = Graphics.FromImage(page);
            g.Clear(Color.White);

            // The margin rectangle starts at x = 200, y = 50 and is 1000 high, so 2% down is 50 +
            // 20 = 70.
            Call(form, "PrintPageHandler", null, new PrintPageEventArgs(g, new Rectangle(200, 50, 600, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()));

            Func<int, int, bool> inked = (top, bottom) =>
            {
                for (int y = top; y < bottom; y++)
                    for (int x = 200; x < 300; x++)
                        if (page.GetPixel(x, y).R < 128)
                            return true;
                return false;
            };
            // Ink in rows 70 to 95 of the left strip shows the title printed just under the top
            // margin.
            Assert.True(inked(70, 95));
            // Rows 220 to 245 are 200 + 20, where the title would fall if measured from the left
            // margin; they must stay blank.
            Assert.False(inked(220, 245));
        }
    }
}
