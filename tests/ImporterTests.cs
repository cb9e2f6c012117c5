using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    /// <summary>
    /// File, Import File for each format, through the call frmMain makes, each on a new database.
    /// Message boxes and the installation dialog are answered OK as a user would, and their
    /// captions kept.
    /// </summary>
    public class ImporterTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "importer-" + Guid.NewGuid());
        private readonly SolnoVikbase db;
        private readonly List<string> shown = new List<string>();
        private readonly EventHandler answer;
        private Action<Inclinometer> editInstallation = inst => { };

        public ImporterTests()
        {
            Directory.CreateDirectory(dir);
            SolnoVikbase.CreateNewDB(Path.Combine(dir, "test.dpw"));
            db = new SolnoVikbase(Path.Combine(dir, "test.dpw"));
            answer = (sender, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || f.DialogResult != DialogResult.None
                        || !(f is InclinometerDialog || f.GetType().Name == "MessageBoxForm"))
                        continue;
                    shown.Add(f.Text);
                    if (f is InclinometerDialog)
                        editInstallation((Inclinometer)((PropertyGrid)f.Controls["pgInclinometer"]).SelectedObject);
                    f.DialogResult = DialogResult.OK;
                }
            };
            Application.Idle += answer;
        }

        public void Dispose()
        {
            Application.Idle -= answer;
            db.CloseDb();
            Directory.Delete(dir, true);
        }

        private static string Sample(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ImporterTests).Assembly.Location), "data", name);
        }

        /// <summary>A copy of a sample named name, with each pair of texts replaced.</summary>
        private string Variant(string sample, string name, params string[] findReplace)
        {
            string text = File.ReadAllText(Sample(sample));
            for (int i = 0; i < findReplace.Length; i += 2)
                text = text.Replace(findReplace[i], findReplace[i + 1]);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static string Describe(Inclinometer inst)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}-{3} by {4}|{5}|{6}", inst.Site.Trim(),
                inst.InclinometerName.Trim(), inst.DepthTop, inst.DepthBottom, inst.DepthInterval, inst.InstrumentConstant, inst.DepthUnits);
        }

        /// <summary>The survey's time, passes, constant and its reading at the second depth.</summary>
        private static string Describe(Survey s)
        {
            SurveyDataRecord r = s.SurveyData[1];
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}|{1}|{2}|{3}: {4} {5} {6} {7}",
                s.SurveyDateTime, s.NumPasses, s.Actl_Cnst, r.Depth, r.A_0, r.A_180, r.B_0, r.B_180);
        }

        /// <summary>
        /// Each sample lands with its installation and every survey and reading, once however often
        /// it is imported. The SisGeo and spiral samples are imported on a comma-decimal machine,
        /// where their decimal points must still read as points. RST readings of 0.29 mm give 29000.
        /// </summary>
        [Theory]
        [InlineData("inc.csv", 1, "", "SiteA|INC-1|0.5-2 by 0.5|25000|Meters", 2, "2016-11-03 09:30:00|2|25000|1: 131 -86 16 -12")]
        [InlineData("dm.txt", 2, "", "North Slope|INC 7|0.5-2 by 0.5|25000|Meters", 1, "2016-10-03 12:54:30|4|25000|1: 130 -85 16 -12")]
        [InlineData("gt.gtl", 3, "", "SiteG|INC-9|0.5-2 by 0.5|25000|Feet", 1, "2016-10-03 12:54:00|2|25000|1: 130 -85 16 -12")]
        [InlineData("gt_spiral.gtl", 3, "de-DE", "SiteG|INC-9|0.5-6.5 by 2|25000|Meters", 2, "2016-10-03 13:00:00|1|25000|2.5: 30 0 0 0")]
        [InlineData("gk.csv", 4, "", "Dam West|E1|0.5-2 by 0.5|25000|Meters", 1, "2016-10-03 12:54:45|2|25000|1: 130 -85 16 -12")]
        [InlineData("B12.txt", 5, "", "Site|B12|0.5-2 by 0.5|25000|Meters", 1, "2016-10-03 00:00:00|1|25000|1: 130 -85 16 -12")]
        [InlineData("B12.sit", 5, "", "SiteSIT|B12|1-30 by 1|25000|Meters", 0, "")]
        [InlineData("r1.rst", 6, "", "Quarry|I-3|1-2 by 0.5|100000000|Meters", 1, "2002-01-24 13:45:00|2|50000000|1: 29000 -20000 6000 -5000")]
        [InlineData("r2.rst", 6, "", "Quarry|I-3|0.5-2 by 0.5|100000000|Meters", 1, "2002-01-24 13:34:00|2|50000000|1: 29000 -20000 6000 -5000")]
        [InlineData("HOLE1.geo", 7, "de-DE", "MySite|HOLE1|0.5-2 by 0.5|20000|Meters", 1, "2016-10-03 12:54:00|1|20000|1: 130 -85 16 21")]
        public void ImportFileStoresEachFormatOnce(string file, int filter, string culture, string installation, int surveys, string lastSurvey)
        {
            CultureInfo was = Thread.CurrentThread.CurrentCulture;
            if (culture != "")
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                frmMain.ImportFile(db, Sample(file), filter, null);
                Inclinometer imported = frmMain.ImportFile(db, Sample(file), filter, null);

                Assert.Equal(1, db.GetInclinometerTable().Rows.Count);
                Inclinometer inst = db.GetInclinometerWithData(imported.InstID);
                Assert.Equal(installation, Describe(inst));
                Assert.Equal(surveys, inst.Surveys.Count);
                Assert.All(inst.Surveys, s => Assert.Equal(4, s.SurveyData.Count));
                if (surveys > 0)
                    Assert.Equal(lastSurvey, Describe(inst.Surveys.Last()));
                Assert.DoesNotContain(shown, caption => caption.ToLower() == "import file error");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = was;
            }
        }

        [Theory]
        [InlineData(1, "dm.txt")]
        [InlineData(2, "gt.gtl")]
        [InlineData(3, "dm.txt")]
        [InlineData(4, "dm.txt")]
        [InlineData(5, "dm.txt")]
        [InlineData(6, "dm.txt")]
        [InlineData(7, "dm.txt")]
        public void ImportFileOfAnotherFormatShowsTheErrorAndChangesNothing(int filter, string file)
        {
            Assert.Null(frmMain.ImportFile(db, Sample(file), filter, null));

            Assert.Equal(0, db.GetInclinometerTable().Rows.Count);
            Assert.Equal("import file error", shown.Single().ToLower());
        }

        /// <summary>
        /// A GTilt file with no name asks to edit the installation, and the name given in the dialog
        /// is the one stored; its blank site takes the file name.
        /// </summary>
        [Fact]
        public void GTiltWithoutANameAsksToEditTheInstallation()
        {
            string path = Variant("gt.gtl", "North.gtl", "INC-9\nSiteG\n", "\n\n");
            editInstallation = inst => inst.InclinometerName = "INC-10";

            Inclinometer stored = db.GetInclinometerWithData(frmMain.ImportFile(db, path, 3, null).InstID);

            Assert.Equal("North|INC-10", stored.Site.Trim() + "|" + stored.InclinometerName.Trim());
            Assert.Single(stored.Surveys);
            Assert.Equal(new[] { "Import GTilt File", "Inclinometer North Test casing" }, shown);
        }

        /// <summary>A GTilt file may end right after the last reading, of a survey or of the spiral.</summary>
        [Theory]
        [InlineData("gt.gtl", "0000\n", "2: 128")]
        [InlineData("gt_spiral.gtl", "end\n", "6.5: 120")]
        public void GTiltReadsUpToTheLastLineOfTheFile(string sample, string trailer, string lastReading)
        {
            GTiltFile file = new GTiltFile();

            Assert.True(file.Import(Variant(sample, sample, trailer, "")));

            Survey last = file.myInclinometer.Surveys.Last();
            Assert.Equal(4, last.Num_Depths);
            Assert.Equal(lastReading, last.SurveyData[3].Depth.ToString(CultureInfo.InvariantCulture) + ": " + last.SurveyData[3].A_0);
            Assert.Empty(shown);
        }

        [Theory]
        [InlineData("N", 0)]
        [InlineData("NNW", 23)]
        [InlineData("W", 90)]
        [InlineData("east", 270)]
        [InlineData(" sse ", 203)]
        [InlineData("45.9", 45)]
        [InlineData("-30", -30)]
        [InlineData("X", 0)]
        public void HeadingToDegreesCountsThroughWest(string heading, int degrees)
        {
            Assert.Equal(degrees, new DDMFile().headingToDegrees(heading));
        }

        /// <summary>
        /// Two-digit years below 50 are 20xx in DDM, Geokon and RST files, and above 50 are 19xx in
        /// GTilt files; GTilt dates are MMDDYY[YY] with the time on the line after or the one after
        /// that; DDM takes its fields by position; Geokon times may end in AM or PM.
        /// </summary>
        [Theory]
        [InlineData(typeof(DDMFile), "dm.txt", "16/10/03 12:54:30", "49-10-03 07:05:09", "2049-10-03 07:05:09")]
        [InlineData(typeof(DDMFile), "dm.txt", "16/10/03", "50/10/03", "1950-10-03 12:54:30")]
        [InlineData(typeof(GTiltFile), "gt.gtl", "100316\n", "100350\n", "2050-10-03 12:54:00")]
        [InlineData(typeof(GTiltFile), "gt.gtl", "100316\n1254\n\n", "10031951\n\n930\n", "1951-10-03 09:30:00")]
        [InlineData(typeof(GeokonFile), "gk.csv", "10/3/2016", "10/3/49", "2049-10-03 12:54:45")]
        [InlineData(typeof(GeokonFile), "gk.csv", "12:54:45", "1:05:30 PM", "2016-10-03 13:05:30")]
        [InlineData(typeof(GeokonFile), "gk.csv", "12:54:45", "12:54:45 AM", "2016-10-03 00:54:45")]
        [InlineData(typeof(RSTFile), "r1.rst", "24/01/02", "24/01/50", "1950-01-24 13:45:00")]
        [InlineData(typeof(RSTFile), "r2.rst", "13:34", "9:05", "2002-01-24 09:05:00")]
        public void ImportReadsTheSurveyDateAndTime(Type importer, string sample, string find, string replace, string expected)
        {
            TransferFile file = (TransferFile)Activator.CreateInstance(importer);

            Assert.True(file.Import(Variant(sample, sample, find, replace)));

            Assert.Equal(expected, file.mySurvey.SurveyDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// RST readings become whole units scaled by the depth and reading units, with the survey
        /// constant to match; 0.29 at the second depth loses no unit, and no constant leaves the
        /// int range (a 2 ft interval in inches or mm, or a 1 m interval in inches).
        /// </summary>
        [Theory]
        [InlineData("M,MM", "0.5", 50000000, 29000)]
        [InlineData("FT,MM", "2.0", 60960000, 29000)]
        [InlineData("M,INCH", "1.0", 3936996, 29000)]
        [InlineData("FT,INCH", "2.0", 2400000, 29000)]
        [InlineData("FT,SINE", "0.5", 20000, 5800)]
        [InlineData("M,METERS", "0.5", 50000000, 29000000)]
        public void RstScalesReadingsByTheirUnits(string units, string interval, int constant, int reading)
        {
            RSTFile file = new RSTFile();

            Assert.True(file.Import(Variant("r1.rst", "r1.rst", "M,MM,MM,MM,MM", units, "INTERVAL: 0.5", "INTERVAL: " + interval)));

            Assert.Equal(constant, file.mySurvey.Actl_Cnst);
            Assert.Equal(reading, file.mySurvey.SurveyData[1].A_0);
        }

        [Fact]
        public void RstVersion2TrimsQuotesFromSiteAndOperator()
        {
            RSTFile file = new RSTFile();

            Assert.True(file.Import(Variant("r2.rst", "r2.rst", "Site,Quarry", "Site,\"Quarry\"", "Operator,JD", "Operator, \"JD\"")));

            Assert.Equal("Quarry|JD", file.myInclinometer.Site + "|" + file.mySurvey.Operator);
        }
    }
}
