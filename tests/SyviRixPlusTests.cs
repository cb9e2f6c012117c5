/*
 * Drives the static calls frmMain makes (ImportFile, NewReport), plus the boring-log and
 * depth-correction forms, against a fresh database for each test. Sample files come from the data
 * folder beside the test assembly. ImportCsvSample re-reads the imported installation from the
 * database, so later checks see stored values, not the importer's objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// The main window's jobs, through the calls frmMain makes, each on a new database.
    /// </summary>
    public class SyviRixPlusTests : IDisposable
    {
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "syvirixplus-" + Guid.NewGuid() + ".dpw");
        private readonly SolnoVikbase db;

        public SyviRixPlusTests()
        {
            SolnoVikbase.CreateNewDB(dbPath);
            db = new SolnoVikbase(dbPath);
        }

        public void Dispose()
        {
            db.CloseDb();
            File.Delete(dbPath);
        }

        private static string Sample(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(SyviRixPlusTests).Assembly.Location), "data", name);
        }

        /// <summary>inc.csv: SiteA INC-1, surveys on 3 Oct and 3 Nov 2016 at 0.5 to 2 m.</summary>
        private Inclinometer ImportCsvSample()
        {
            // The imported object is replaced by a fresh read so that its Surveys come from the
            // database.
            Inclinometer inst = frmMain.ImportFile(db, Sample("inc.csv"), 1, null);
            return db.GetInclinometerWithData(inst.InstID);
        }

        [Fact]
        public void ImportFileAddsASisGeoSurveyToTheGivenInstallation()
        {
            Inclinometer inst = frmMain.ImportFile(db, Sample("dm.txt"), 2, null);

            // Passing an existing installation makes the import attach the survey to it, so the
            // table still holds one row with two surveys.
            frmMain.ImportFile(db, Sample("HOLE1.geo"), 7, db.GetInclinometer(inst.InstID));

            Assert.Equal(1, db.GetInclinometerTable().Rows.Count);
            Assert.Equal(2, db.GetInclinometerWithData(inst.InstID).Surveys.Count);
        }

        /// <summary>
        /// The second survey reads A0 one higher and A180 one lower at each of 4 depths: 2 units a
        /// depth, 0.02 mm over 0.5 m at a constant of 25000, summed from the bottom for profiles.
        /// Its checksum is A0 + A180 = 40 units, 0.8 mm.
        /// </summary>
        [Theory]
        [InlineData(Plot.Type.Profile_Change, "Depth", 0.08f)]
        [InlineData(Plot.Type.Tilt_Change, "Depth", 0.02f)]
        [InlineData(Plot.Type.Checksum, "Depth", 0.8f)]
        [InlineData(Plot.Type.Time, "Date", 0.08f)]
        public void NewReportPlotsEverySurveyOfTheInstallation(Plot.Type type, string firstColumn, float secondSurveyAtTop)
        {
            // Column 0 holds the first value, column 1 the first survey and column 2 the second;
            // floats are compared to 4 decimal places.
            Report report = frmMain.NewReport(ImportCsvSample(), type);

            Assert.Equal(new List<Plot.Axis> { Plot.Axis.A, Plot.Axis.B }, report.Plots.ConvertAll(p => p.PlotAxis));
            float[][] data = report.Plots[0].GeneratePlotData();
            Assert.Equal(3, data.Length);
            Assert.Equal(firstColumn, report.Plots[0].ColumnNames[0]);
            Assert.Equal(0.5f, data[0][0]);
            // The first survey shows no change against itself, except on the checksum plot, whose
            // value is its own 0.8.
            Assert.Equal(type == Plot.Type.Checksum ? 0.8f : 0f, data[1][0], 4);
            // Traced for the profile: all four depths' 0.02 mm are summed at the top, so 4 × 0.02
            // = 0.08.
            Assert.Equal(secondSurveyAtTop, data[2][0], 4);
        }

        [Fact]
        public void BoringLogAndDepthCorrectionOpenOnTheSelection()
        {
            Inclinometer inst = ImportCsvSample();
            // One layer, 0.5 to 1.5 m labelled "clay", is stored before either form opens.
            db.WriteBoringLog(new List<BoringRecord> { new BoringRecord { DepthTop = 0.5f, DepthBottom = 1.5f, Label = "clay" } }, inst.InstID);
            Survey first = db.GetSurvey(inst.Surveys[0].SurveyID);

            using (frmBoringLog log = new frmBoringLog(db, inst))
            using (frmClassicATCorrection correction = new frmClassicATCorrection(db, first))
            {
                // The boring-log form is shown before its grid is read, while the correction
                // form's combo box is read without showing it.
                log.Show();
                // Find with searchAllChildren true locates controls nested in containers by name.
                DataTable layers = (DataTable)((DataGridView)log.Controls.Find("dgvBoringLog", true)[0]).DataSource;
                Assert.Equal("clay", layers.Rows[0]["Label"]);
                ComboBox surveys = (ComboBox)correction.Controls.Find("cboCurrentSurvey", true)[0];
                // The combo box lists both surveys of the installation, with the one passed to the
                // form selected.
                Assert.Equal(2, surveys.Items.Count);
                Assert.Equal(first.SurveyID, ((Survey)surveys.SelectedItem).SurveyID);
            }
        }
    }
}
