/*
 * Runs SolnoVikbase's add, read, replace and delete calls on a fresh database file that each test
 * creates from the template and deletes afterwards. xUnit builds a new instance for every test, so
 * the constructor's CreateNewDB and Dispose's CloseDb then delete bracket each one. MakeSurvey and
 * MakeInclinometer build an object graph whose values the asserts later trace back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// The program's data jobs through SolnoVikbase, each on a new database made from the template.
    /// </summary>
    public class SolnoVikDataTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps test runs from colliding on one file.
        /// </summary>
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "solnovik-" + Guid.NewGuid() + ".dpw");
        private readonly SolnoVikbase db;

        public SolnoVikDataTests()
        {
            SolnoVikbase.CreateNewDB(dbPath);
            db = new SolnoVikbase(dbPath);
        }

        public void Dispose()
        {
            // The database is closed first so its file can be deleted.
            db.CloseDb();
            File.Delete(dbPath);
        }

        /// <summary>
        /// Each survey has two depths. The record arguments go depth, A_0, A_180, B_0, B_180, so
        /// with reading 130 the 4 m record is 135, -130, 41, -31.
        /// </summary>
        private static Survey MakeSurvey(DateTime when, int reading)
        {
            var surv = new Survey { SurveyDateTime = when, NumPasses = 2, Actl_Cnst = 20000, Operator = "JS", SensorSN = "S-17", Offset_A = 1.5 };
            surv.SurveyData.Add(new SurveyDataRecord(2f, reading, -reading + 10, 40, -30));
            surv.SurveyData.Add(new SurveyDataRecord(4f, reading + 5, -reading, 41, -31));
            // Num_Depths is set by hand to match the two records added above.
            surv.Num_Depths = 2;
            return surv;
        }

        private static Inclinometer MakeInclinometer(params Survey[] surveys)
        {
            // Top 2, bottom 4 and interval 2 give the same two depths the surveys use.
            var inst = new Inclinometer { Site = "Quarry", InclinometerName = "I-1", Description = "north slope", DepthTop = 2, DepthBottom = 4, DepthInterval = 2, InstrumentConstant = 20000, A0Dir = 45 };
            inst.Surveys.AddRange(surveys);
            return inst;
        }

        /// <summary>
        /// Reads the first row, so it is valid only while the database holds one installation.
        /// </summary>
        private int AddedInstID()
        {
            return (int)db.GetInclinometerTable().Rows[0]["InstID"];
        }

        [Fact]
        public void NewDatabaseOpensAtVersion112()
        {
            // A new database reports version 1.12 and has no installations.
            object[] version = db.GetDbVersion();
            Assert.Equal(1, (int)version[0]);
            Assert.Equal(12, (int)version[1]);
            Assert.Equal(0, db.GetInclinometerTable().Rows.Count);
        }

        [Fact]
        public void InstallationWithSurveysIsReadBack()
        {
            var first = new DateTime(2023, 4, 5, 9, 15, 30);
            // The milliseconds check that the stored time keeps sub-second precision.
            var second = new DateTime(2023, 6, 1, 16, 45, 10, 250);
            // The call returns 2 here, one for each survey added.
            Assert.Equal(2, db.AddInclinometerWithData(MakeInclinometer(MakeSurvey(first, 120), MakeSurvey(second, 130))));

            Inclinometer inst = db.GetInclinometerWithData(AddedInstID());
            Assert.Equal("north slope", inst.Description);
            Assert.Equal(20000, inst.InstrumentConstant);
            Assert.Equal((short)45, inst.A0Dir);
            Assert.Equal(2f, inst.DepthInterval);
            // The surveys are sorted by date so the asserts do not depend on the order they come
            // back in.
            Survey[] surveys = inst.Surveys.OrderBy(s => s.SurveyDateTime).ToArray();
            Assert.Equal(new[] { first, second }, surveys.Select(s => s.SurveyDateTime));
            // set numbers follow MAX(Rdg_Set) of the installation
            Assert.Equal(new[] { 1, 2 }, surveys.Select(s => s.Rdg_Set));
            Assert.Equal(1.5, surveys[0].Offset_A);
            Assert.Equal("S-17", surveys[0].SensorSN);
            SurveyDataRecord deep = surveys[1].SurveyData.Single(r => r.Depth == 4f);
            Assert.Equal(new[] { 135, -130, 41, -31 }, new[] { deep.A_0, deep.A_180, deep.B_0, deep.B_180 });
        }

        [Fact]
        public void AddSurveyFindsTheSurveyAtTheSameTime()
        {
            var when = new DateTime(2022, 11, 30, 13, 5, 0, 120);
            Inclinometer inst = MakeInclinometer(MakeSurvey(when, 100));
            db.AddInclinometerWithData(inst);

            // Adding at an existing time fails when overwriting is off, and with it on replaces
            // that survey's data.
            Assert.False(db.AddSurvey(MakeSurvey(when, 200), inst, false));
            Assert.True(db.AddSurvey(MakeSurvey(when, 300), inst, true));

            Survey stored = db.GetInclinometerWithData(AddedInstID()).Surveys.Single();
            // Only one survey remains, and its reading is 300, so the second add replaced the data
            // instead of adding a survey.
            Assert.Equal(300, stored.SurveyData[0].A_0);
        }

        [Fact]
        public void DeletesTakeTheChildRowsWithThem()
        {
            db.AddInclinometerWithData(MakeInclinometer(MakeSurvey(new DateTime(2021, 1, 1), 1), MakeSurvey(new DateTime(2021, 2, 1), 2)));
            int instID = AddedInstID();
            DataTable surveys = db.GetSurveyTable(instID);
            int firstID = (int)surveys.Rows[0]["SurveyID"];

            // Each delete returns 1, and the survey's depth rows go with it.
            Assert.Equal(1, db.DeleteSurvey(firstID));
            Assert.Equal(0, db.GetSurveyDataTable(firstID).Rows.Count);
            Assert.Single(db.GetSurveyTable(instID).Rows);

            Assert.Equal(1, db.DeleteInclinometer(instID));
            Assert.Equal(0, db.GetSurveyTable(instID).Rows.Count);
            // With no argument, the data table is checked across all surveys, and it must be empty
            // once the installation is gone.
            Assert.Equal(0, db.GetSurveyDataTable().Rows.Count);
        }
    }
}
