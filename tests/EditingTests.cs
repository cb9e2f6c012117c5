using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// The editing jobs: boring log, survey form, classic depth correction and zones, each on the
    /// inc.csv installation (SiteA INC-1, 0.5 to 2 m every 0.5 m) in a new database.
    /// </summary>
    public class EditingTests : IDisposable
    {
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "editing-" + Guid.NewGuid() + ".dpw");
        private readonly SolnoVikbase db;
        private readonly Inclinometer inst;

        public EditingTests()
        {
            SolnoVikbase.CreateNewDB(dbPath);
            db = new SolnoVikbase(dbPath);
            string csv = Path.Combine(Path.GetDirectoryName(typeof(EditingTests).Assembly.Location), "data", "inc.csv");
            inst = db.GetInclinometerWithData(frmMain.ImportFile(db, csv, 1, null).InstID);
        }

        public void Dispose()
        {
            db.CloseDb();
            File.Delete(dbPath);
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Sets a property of the grid's object and raises PropertyValueChanged, as an edit in the grid does.</summary>
        private static void Edit(PropertyGrid grid, string property, object value)
        {
            PropertyDescriptor p = TypeDescriptor.GetProperties(grid.SelectedObject)[property];
            object old = p.GetValue(grid.SelectedObject);
            p.SetValue(grid.SelectedObject, value);
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, old) });
        }

        [Fact]
        public void BoringLogEditsShowAtOnceAndAreSaved()
        {
            db.WriteBoringLog(new List<BoringRecord> { new BoringRecord { DepthTop = 0.5f, DepthBottom = 1f, Label = "fill" } }, inst.InstID);
            using (frmBoringLog log = new frmBoringLog(db, inst))
            {
                log.Show();
                DataGridView grid = Find<DataGridView>(log, "dgvBoringLog");
                PropertyGrid props = Find<PropertyGrid>(log, "propertyGrid1");
                C1Chart chart = Find<C1Chart>(log, "c1Chart1");

                grid.ContextMenuStrip.Items["addBoringRecordToolStripMenuItem"].PerformClick();
                props.Select();
                Edit(props, "Label", "clay");
                Edit(props, "DepthTop", 1f);
                Edit(props, "DepthBottom", 1.5f);
                Edit(props, "color", Color.Red);
                Edit(props, "FillPattern", HatchStyleEnum.Cross);
                // delete the stored layer, which sorts first
                grid.Select();
                grid.CurrentCell = grid.Rows[0].Cells["Label"];
                grid.ContextMenuStrip.Items["deleteCurrentRecordToolStripMenuItem"].PerformClick();

                DataGridViewColumn legend = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Legend");
                Assert.Equal("clay", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells[legend.Index].Value);
                ChartGroup bands = chart.ChartGroups[0];
                Assert.Equal(Chart2DTypeEnum.Area, bands.ChartType);
                Assert.Equal("clay", Assert.Single(bands.ChartData.SeriesList.Cast<ChartDataSeries>()).Label);
                // what the save prompt's Yes does
                db.UpdateTable((DataTable)grid.DataSource);
            }
            BoringRecord saved = Assert.Single(db.GetBoringLog(inst.InstID));
            Assert.Equal(new object[] { "clay", 1f, 1.5f, Color.Red.ToArgb(), (int)HatchStyleEnum.Cross },
                new object[] { saved.Label, saved.DepthTop, saved.DepthBottom, saved.color.ToArgb(), saved.FillPattern });
        }

        /// <summary>
        /// A shift of 0.1 m over the 0.5 m interval weighs the reading 0.8 and its neighbour 0.2:
        /// down at 0.5 m, A0 120 with 130 below gives 122 and A180 -80 with -85 gives -81; up at 1 m,
        /// A0 130 with 120 above gives 128 and A180 -85 with -80 gives -84.
        /// </summary>
        [Theory]
        [InlineData(true, 0.5f, 122, -81)]
        [InlineData(false, 1f, 128, -84)]
        public void DepthCorrectionStoresTheInterpolatedSurvey(bool down, float depth, int a0, int a180)
        {
            Survey first = db.GetSurvey(inst.Surveys[0].SurveyID);
            using (frmClassicATCorrection correction = new frmClassicATCorrection(db, first))
            {
                correction.Show();
                Find<NumericUpDown>(correction, "nudOffset").Value = 0.1m;
                Find<RadioButton>(correction, down ? "rdoDown" : "rdoUp").Checked = true;
                Find<Button>(correction, "btnOK").PerformClick();
            }
            Survey corrected = db.GetInclinometerWithData(inst.InstID).Surveys.Single(s => s.ReplacesSurvey == first.SurveyID);
            SurveyDataRecord reading = corrected.SurveyData.Single(r => r.Depth == depth);
            Assert.Equal(new[] { a0, a180 }, new[] { reading.A_0, reading.A_180 });
        }

        /// <summary>
        /// A zone whose top cell is left empty starts at the installation's top depth (0.5 m);
        /// its bottom is 1.5 m given as a depth, or as the elevation 98.5 below the collar at 100.
        /// </summary>
        [Theory]
        [InlineData(false, "1.5")]
        [InlineData(true, "98.5")]
        public void ZonesAreDepthsOrElevations(bool elevation, string bottom)
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Time).Plots[0];
            plot.Inst.Elevation = 100;
            plot.ShowElevation = elevation;
            using (frmZones zones = new frmZones(plot))
            {
                zones.Show();
                DataGridView grid = Find<DataGridView>(zones, "dgvZones");
                // the user types the bottom into the new row and leaves its top empty
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = bottom;
                grid.EndEdit();
                Find<Button>(zones, "btnOK").PerformClick();
            }
            Zone zone = Assert.Single(plot.Zones);
            Assert.Equal(new[] { 0.5f, 1.5f }, new[] { zone.Top, zone.Bottom });
        }

        /// <summary>Delete while a zone's depth is being typed edits the text and keeps the zone.</summary>
        [Fact]
        public void ZonesDeleteKeyWhileTypingKeepsTheZone()
        {
            Plot plot = frmMain.NewReport(inst, Plot.Type.Time).Plots[0];
            plot.Zones.Add(new Zone { ZoneNum = 1, Top = 0.5f, Bottom = 1.5f });
            using (frmZones zones = new frmZones(plot))
            {
                zones.Show();
                DataGridView grid = Find<DataGridView>(zones, "dgvZones");
                grid.CurrentCell = grid.Rows[0].Cells[2];
                grid.BeginEdit(true);
                typeof(frmZones).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(zones, new object[] { new Message(), Keys.Delete });
                grid.EndEdit();
                Find<Button>(zones, "btnOK").PerformClick();
            }
            Assert.Single(plot.Zones);
        }

        [Fact]
        public void CorrectionsDialogTakesALargeBiasB()
        {
            Survey survey = db.GetSurvey(inst.Surveys[0].SurveyID);
            survey.Offset_B = 20000;
            db.UpdateSurveyRecord(survey);
            using (frmReport report = new frmReport(frmMain.NewReport(inst, Plot.Type.Profile)) { digiDB = db })
            using (frmReportCorrectionsDialog dialog = new frmReportCorrectionsDialog(report))
            {
                typeof(frmReportCorrectionsDialog).GetField("SurveyID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, survey.SurveyID);
                dialog.Show();
                Assert.Equal(20000m, Find<NumericUpDown>(dialog, "nudOffsetB").Value);
            }
        }

        /// <summary>
        /// Survey New starts with a reading at each of the installation's four depths; one is
        /// filled in and the last deleted with the Delete key, so three are shown and saved.
        /// </summary>
        [Fact]
        public void SurveyNewSavesTheReadingsAndDepthCountShown()
        {
            using (SurveyDialog form = new SurveyDialog(db, inst.InstID, true))
            {
                form.Show();
                DataGridView grid = Find<DataGridView>(form, "dgvSurveyData");
                grid.Rows[0].Cells["A_0"].Value = 150;
                grid.Select();
                grid.ClearSelection();
                grid.Rows[3].Selected = true;
                typeof(SurveyDialog).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new Message(), Keys.Delete });
                Assert.Equal("3", Find<TextBox>(form, "txtNumDepths").Text);
                Find<Button>(form, "btnOK").PerformClick();
            }
            Survey added = db.GetInclinometerWithData(inst.InstID).Surveys.OrderBy(s => s.SurveyID).Last();
            Assert.Equal(new[] { 3, 3 }, new[] { (int)added.Num_Depths, added.SurveyData.Count });
            Assert.Equal(new[] { 0.5f, 150 }, new[] { added.SurveyData[0].Depth, added.SurveyData[0].A_0 });
        }

        /// <summary>
        /// Survey Edit: Down from the last reading (where Mono's grid has no blank row to go to)
        /// keeps the four readings, and OK saves those four with that count.
        /// </summary>
        [Fact]
        public void SurveyEditDownFromTheLastReadingAddsNone()
        {
            int id = inst.Surveys[0].SurveyID;
            using (SurveyDialog form = new SurveyDialog(db, id))
            {
                form.Show();
                DataGridView grid = Find<DataGridView>(form, "dgvSurveyData");
                grid.CurrentCell = grid.Rows[3].Cells["A_0"];
                grid.Rows[3].Cells["A_0"].Value = 140;
                typeof(DataGridView).GetMethod("ProcessDownKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { Keys.Down });
                Assert.Equal("4", Find<TextBox>(form, "txtNumDepths").Text);
                Find<Button>(form, "btnOK").PerformClick();
            }
            Survey saved = db.GetSurvey(id);
            Assert.Equal(new[] { 4, 4 }, new[] { (int)saved.Num_Depths, saved.SurveyData.Count });
            Assert.Equal(140, saved.SurveyData[3].A_0);
        }
    }
}
