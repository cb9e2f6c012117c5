/*
 * Builds a throwaway old-format database by piping data/dmm.sql into the sqlite3 shell, then
 * creates an empty .dpw database beside it. The tests check what ImportDMMDb carries across:
 * installations, surveys and readings, reports, plots, annotations and templates. The constructor
 * and Dispose run around each test, so every test imports into a fresh database and both files are
 * deleted afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// File, Import DMM Database: data/dmm.sql made into an old database and imported into a new one.
    /// </summary>
    public class DmmImportTests : IDisposable
    {
        private readonly string oldPath = Path.Combine(Path.GetTempPath(), "dmm-" + Guid.NewGuid() + ".mdb");
        private readonly string dbPath;
        private readonly SolnoVikbase db;

        public DmmImportTests()
        {
            dbPath = Path.ChangeExtension(oldPath, ".dpw");
            string sql = Path.Combine(Path.GetDirectoryName(typeof(DmmImportTests).Assembly.Location), "data", "dmm.sql");
            // -bail stops the shell at the first failing statement; stdin is redirected so the
            // script can be written into it.
            var start = new ProcessStartInfo("sqlite3", "-bail \"" + oldPath + "\"") { UseShellExecute = false, RedirectStandardInput = true };
            using (Process sqlite = Process.Start(start))
            {
                sqlite.StandardInput.Write(File.ReadAllText(sql));
                // Closing stdin ends the shell's input, and WaitForExit lets the old database be
                // finished before the new one is created.
                sqlite.StandardInput.Close();
                sqlite.WaitForExit();
            }
            SolnoVikbase.CreateNewDB(dbPath);
            db = new SolnoVikbase(dbPath);
        }

        public void Dispose()
        {
            db.CloseDb();
            File.Delete(dbPath);
            File.Delete(oldPath);
        }

        private Inclinometer Imported(string name)
        {
            // The lookup by site DAM and name yields only the InstID, which is then used to load
            // the installation with its surveys and boring log.
            return db.GetInclinometerWithData(db.GetInclinometer("DAM", name).InstID);
        }

        private static Survey Dated(Inclinometer inst, int year, int month, int day)
        {
            // Single throws if no survey, or more than one, falls on that date.
            return inst.Surveys.Single(s => s.SurveyDateTime.Date == new DateTime(year, month, day));
        }

        [Fact]
        public void ImportBringsInstallationsSurveysReportAndTemplate()
        {
            Assert.Equal(2, ImportDmmDatabase.ImportDMMDb(oldPath, db));

            Assert.Equal(2, db.GetInclinometerTable().Rows.Count);
            Assert.Single(Imported("I-1").Surveys);
            Inclinometer inst = Imported("I-2");
            Assert.Equal(1.5f, inst.DepthOffset);
            Survey set2 = Dated(inst, 2020, 3, 15);
            Assert.Equal(new DateTime(2020, 3, 15, 10, 30, 0), set2.SurveyDateTime);
            Assert.Equal(new[] { 132, -110, 41, -37, 118, -98, 36, -32 },
                set2.SurveyData.Take(2).SelectMany(r => new[] { r.A_0, r.A_180, r.B_0, r.B_180 }));
            Report report = db.GetReports(inst.InstID).Single();
            Assert.Equal(new[] { Plot.Axis.A, Plot.Axis.B }, report.Plots.Select(p => p.PlotAxis).ToArray());
            Assert.Equal(new[] { Dated(inst, 2020, 6, 20).SurveyID }, report.Plots[0].AlwaysInclude);
            Assert.Equal(3, report.Annotations.Count);
            Assert.Equal("Tilt template", db.GetReportTemplates().Single().ReportName);
        }

        [Fact]
        public void PlotsTakeTheSurveysOfTheOldSetsNotInDateOrder()
        {
            ImportDmmDatabase.ImportDMMDb(oldPath, db);

            Inclinometer inst = Imported("I-2");
            Report report = db.GetReports(inst.InstID).Single();
            Assert.Equal(Dated(inst, 2020, 3, 15).SurveyID, report.Plots[0].InitialSurveyID);
            // Plot 0 starts from the March 2020 survey and plot 1 excludes the February 2022 one,
            // so surveys are matched to the old sets rather than taken by position in date order.
            Assert.Equal(new[] { Dated(inst, 2022, 2, 11).SurveyID }, report.Plots[1].AlwaysExclude);
        }

        /// <summary>
        /// Graph code 0 falls back to Profile, and plot-axis codes 0 and 5 fall back to A.
        /// </summary>
        [Theory]
        [InlineData(1, Plot.Type.Profile_Change, 1, Plot.Axis.A)]
        [InlineData(2, Plot.Type.Tilt_Change, 2, Plot.Axis.B)]
        [InlineData(3, Plot.Type.Profile, 3, Plot.Axis.Magnitude)]
        [InlineData(4, Plot.Type.Tilt, 4, Plot.Axis.Angle)]
        [InlineData(5, Plot.Type.Checksum, 0, Plot.Axis.A)]
        [InlineData(6, Plot.Type.Difference_Checksum, 5, Plot.Axis.A)]
        [InlineData(7, Plot.Type.Time, 0, Plot.Axis.A)]
        [InlineData(0, Plot.Type.Profile, 0, Plot.Axis.A)]
        public void GraphTypeAndAxisCodes(int graphType, Plot.Type type, int plotAxis, Plot.Axis axis)
        {
            // Both mappers are private static, so they are reached by reflection and their boxed
            // enum results compared.
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            Assert.Equal(type, typeof(ImportDmmDatabase).GetMethod("getGraphType", flags).Invoke(null, new object[] { graphType }));
            Assert.Equal(axis, typeof(ImportDmmDatabase).GetMethod("getPlotAxis", flags).Invoke(null, new object[] { plotAxis }));
        }

        [Fact]
        public void InSiteConstantIsLookedUpByTheAfternoonSurveyTime()
        {
            ImportDmmDatabase.ImportDMMDb(oldPath, db, true);

            Assert.Equal(25000, Imported("I-1").Surveys.Single().Actl_Cnst);
        }

        [Fact]
        public void InSiteBoringLogKeepsALayerWithALongName()
        {
            ImportDmmDatabase.ImportDMMDb(oldPath, db, true);

            BoringRecord layer = Imported("I-1").BoringLog.Single(b => b.DepthTop == 3f);
            // The label keeps the first 14 characters of the layer name, while the description
            // keeps all 22.
            Assert.Equal("Silty clay wit", layer.Label);
            Assert.Equal("Silty clay with gravel", layer.Description);
        }

        [Fact]
        public void AFileThatIsNoDatabaseGivesTheImportsError()
        {
            File.WriteAllText(oldPath, "Site,Inst\nDAM,I-1\n");

            // ThrowsAny accepts any exception type, so only the message naming the path is
            // checked.
            Exception e = Assert.ThrowsAny<Exception>(() => ImportDmmDatabase.ImportDMMDb(oldPath, db));
            Assert.Equal("SolnoVikBaseV1.OPenDB(): Error opening " + oldPath, e.Message);
        }
    }
}
