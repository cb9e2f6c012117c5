/*
 * Checks the BelteVio helpers against hand-worked values. It covers the mean and standard
 * deviation, polar and rectangular conversion, full-circle angles, values and an OEM XML entry
 * read through RegistrySettings, the most-recently-used list, and the level filter of the static
 * StatusLog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelteVio;
using Xunit;

namespace SyviRixPlus.Tests
{
    public class BelteVioTests
    {
        [Fact]
        public void StatisticsMeanAndStandardDeviation()
        {
            float[] values = { 2, 4, 4, 4, 5, 5, 7, 9 };
            Assert.Equal(5.0, Statistics.Mean(values), 5);
            // The squared deviations from 5 are 9,1,1,1,0,0,4,16, summing 32, and 32/8 = 4 gives
            // 2. So the deviation divides by the count, not by count minus one, which would give
            // about 2.138.
            Assert.Equal(2.0, Statistics.StandardDeviation(values), 5);
        }

        [Fact]
        public void PolarAndRectangularRoundTrip()
        {
            // 2·cos 30° = √3 and 2·sin 30° = 1; converting back must recover the same angle and
            // magnitude.
            Vector.PolarToRectangular(30.0, 2.0, out double x, out double y);
            Assert.Equal(Math.Sqrt(3), x, 6);
            Assert.Equal(1.0, y, 6);
            Vector.RectangularToPolarDegrees(x, y, out double angle, out double magnitude);
            Assert.Equal(30.0, angle, 3);
            Assert.Equal(2.0, magnitude, 6);
        }

        /// <summary>
        /// Angles run counterclockwise from the positive x axis over 0 to 360, so (1, -1) gives 315
        /// rather than -45.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(-1, 1, 135)]
        [InlineData(-1, -1, 225)]
        [InlineData(1, -1, 315)]
        public void CalculateAngleDegreesInEachQuadrant(double x, double y, double expected)
        {
            Assert.Equal(expected, Vector.CalculateAngleDegrees(x, y), 3);
        }

        [Fact]
        public void RegistryValueIsReadBack()
        {
            var settings = new RegistrySettings("Software\\SyviRixPlusTests\\Values");
            settings.SetValue("ExportFilePath", "/tmp/export");
            // A second instance on the same key path reads the value, so it outlives the object
            // that wrote it.
            Assert.Equal("/tmp/export", new RegistrySettings("Software\\SyviRixPlusTests\\Values").GetValue("ExportFilePath", ""));
        }

        [Fact]
        public void GetAttributeReadsOemFileBesideProgram()
        {
            string file = Path.Combine(Application.StartupPath, "OEM_Test.xml");
            File.WriteAllText(file, "<OEM><Publisher>Test Publisher</Publisher><SupportURL>http://localhost/</SupportURL></OEM>");
            try
            {
                var settings = new RegistrySettings("Software\\SyviRixPlusTests\\Oem");
                Assert.Equal("Test Publisher", settings.GetAttribute("Publisher"));
                Assert.Null(settings.GetAttribute("NoSuchEntry"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MruListKeepsNewestFirstWithoutDuplicates()
        {
            var settings = new RegistrySettings("Software\\SyviRixPlusTests\\Mru" + Guid.NewGuid().ToString("N"));
            settings.MaxMruCount = 3;
            settings.PushMRUValue("C");
            settings.PushMRUValue("B");
            settings.PushMRUValue("A");
            settings.PushMRUValue("B");
            settings.PushMRUValue("D");
            // Traced: C; B,C; A,B,C; the repeated B moves to the front giving B,A,C; D gives
            // D,B,A,C, cut to the three newest.
            Assert.Equal(new[] { "D", "B", "A" }, settings.GetMruList());
        }
    
        [Fact]
        public void StatusLogDropsMessagesBelowTheCurrentLevel()
        {
            string dir = Path.Combine(Path.GetTempPath(), "statuslog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            StatusLog.LogFilePath = dir;
            // With the threshold at Warning, the Error message passes and the Information one does
            // not.
            StatusLog.CurrentLogLevel = (int)StatusLog.LogLevel.Warning;
            StatusLog.addToStatusLog("kept message", StatusLog.LogLevel.Error);
            StatusLog.addToStatusLog("dropped message", StatusLog.LogLevel.Information);
            // The log is closed before reading so that the written text is in the file.
            StatusLog.CloseStatusLog();
            string text = File.ReadAllText(dir + "\\" + StatusLog.FileName);
            Assert.Contains("kept message", text);
            Assert.DoesNotContain("dropped message", text);
        }
    }
}
