/*
 * Exercises the SolnoVik survey code with xUnit: cumulative deflection sums from the bottom and
 * from the top, checksums in sine, mm and inch units, CSV round trips of Inclinometer and Survey
 * settings, and the license check. The calculation and checksum tests share a three-depth survey
 * built by MakeSurvey, and each expected value is traced from its raw readings. All float arrays
 * are compared through AssertNear. The license test gets past a WinForms splash by handling
 * Application.Idle.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using SolnoVik;
using Xunit;

namespace SyviRixPlus.Tests
{
    public class SolnoVikRuleTests
    {
        // depths 2, 4, 6 ft; A differences 200, 300, 500, B differences 100, 0, -100;
        // A checksums 10, B checksums 4; the records are given out of depth order
        private static Survey MakeSurvey()
        {
            // Each call builds a new Survey, so the bottom and top calculations in one test never
            // see each other's results; Actl_Cnst 25000 is the divisor in every expected
            // deflection and checksum below.
            Survey s = new Survey() { Actl_Cnst = 25000, NumPasses = 1 };
            s.SurveyData.Add(new SurveyDataRecord(6, 255, -245, -48, 52));
            s.SurveyData.Add(new SurveyDataRecord(2, 105, -95, 52, -48));
            s.SurveyData.Add(new SurveyDataRecord(4, 155, -145, 2, 2));
            s.Num_Depths = 3;
            return s;
        }

        [Fact]
        public void CalculateSumsFromBottomAndFromTopInMetres()
        {
            // mm, depths ft -> m: each step is 0.6096 m, so A deflections are
            // diff * 1000 / 25000 * 0.6096 = 4.8768, 7.3152, 12.192 mm
            float[][] bottom = MakeSurvey().Calculate(1000, false, false, false, 0, false, false, null, 0.3048);
            AssertNear(new[] { 0.6096, 1.2192, 1.8288 }, bottom[0]);
            AssertNear(new[] { 4.8768, 7.3152, 12.192 }, bottom[1]);
            AssertNear(new[] { 2.4384, 0, -2.4384 }, bottom[2]);
            // The depth row gains one extra entry, 2.4384 m (8 ft), one step below the deepest
            // reading, where the cumulative sum is anchored at zero.
            AssertNear(new[] { 0.6096, 1.2192, 1.8288, 2.4384 }, bottom[5]);
            // Summed upward from that anchor: 12.192, then 12.192 + 7.3152 = 19.5072, then +
            // 4.8768 = 24.384.
            AssertNear(new[] { 24.384, 19.5072, 12.192, 0 }, bottom[6]);
            // For B: -2.4384 at 6 ft, unchanged by the 0 at 4 ft, then back to 0 at 2 ft after
            // adding 2.4384.
            AssertNear(new[] { 0, -2.4384, -2.4384, 0 }, bottom[7]);

            // from the top the sum starts one step above the first depth, with the sign flipped
            float[][] top = MakeSurvey().Calculate(1000, false, false, false, 0, false, true, null, 0.3048);
            AssertNear(new[] { 0, 0.6096, 1.2192, 1.8288 }, top[5]);
            // Running total from 0 ft down: -4.8768 at 2 ft, then -(4.8768 + 7.3152) = -12.192,
            // then -24.384 at 6 ft.
            AssertNear(new[] { 0, -4.8768, -12.192, -24.384 }, top[6]);
            AssertNear(new[] { 0, -2.4384, -2.4384, 0 }, top[7]);
        }

        [Fact]
        public void ChecksumsInEachDisplayUnit()
        {
            Survey s = MakeSurvey();
            // sine: the raw sums, sorted by depth
            float[][] sine = s.GetChecksums();
            AssertNear(new[] { 2.0, 4, 6 }, sine[0]);
            // Each A checksum is the sum of the record's two A readings, e.g. 105 + (-95) = 10;
            // for B, 52 + (-48) = 4.
            AssertNear(new[] { 10.0, 10, 10 }, sine[1]);
            AssertNear(new[] { 4.0, 4, 4 }, sine[2]);
            // mm: 1000 * interval 2 / 25000; inch: 12 * 2 / 25000 (the interval comes from the data)
            AssertNear(new[] { 0.8, 0.8, 0.8 }, s.GetChecksums(Inclinometer.DataUnits.mm)[1]);
            // The 5 passed as interval has no effect here: with three depths the 2 ft spacing is
            // used, so 10 * 12 * 2 / 25000 = 0.0096.
            AssertNear(new[] { 0.0096, 0.0096, 0.0096 }, s.GetChecksums(Inclinometer.DataUnits.inch, 5)[1]);
            // one reading: the given interval stands
            Survey one = new Survey() { Actl_Cnst = 25000, NumPasses = 1, Num_Depths = 1 };
            one.SurveyData.Add(new SurveyDataRecord(2, 105, -95, 52, -48));
            AssertNear(new[] { 0.8 }, one.GetChecksums(Inclinometer.DataUnits.mm, 2)[1]);
        }

        [Fact]
        public void InclinometerCsvRoundTrip()
        {
            Inclinometer inst = new Inclinometer()
            {
                Site = "North", InclinometerName = "I-7", Description = "Slope, toe", A0Dir = 45,
                DepthTop = 1.5f, DepthBottom = 30.5f, DepthInterval = 2, DepthOffset = 0.25, Latitude = 51.5,
                Longitude = -0.125, Elevation = 104.75, InstrumentConstant = 20000, OrientationCorrection = 3,
                DepthUnits = Inclinometer.MeasurementUnits.Feet, DisplayUnits = Inclinometer.DataUnits.mm
            };
            Inclinometer back = Inclinometer.Parse(inst.ToString());
            Assert.Equal(inst.ToString(), back.ToString());
            // The comma in the description comes back as an underscore, and the depth and display
            // units survive as enum values.
            Assert.Equal("Slope_ toe", back.Description);
            Assert.Equal(Inclinometer.MeasurementUnits.Feet, back.DepthUnits);
            Assert.Equal(Inclinometer.DataUnits.mm, back.DisplayUnits);
        }

        [Fact]
        public void SurveyCsvRoundTripInvariantAndLocalCulture()
        {
            Survey s = new Survey()
            {
                SurveyDateTime = new DateTime(2024, 5, 1, 14, 30, 15), NumPasses = 2, Num_Depths = 3, SensorSN = "SN1",
                Actl_Cnst = 20000, Rot_Corr_A = 0.0012, Rot_Corr_B = -0.0034, Offset_A = 12.5, Offset_B = -7.5,
                Sensitivity_A = 1.002, Sensitivity_B = 0.998, Operator = "JB", SurveyType = Survey.SensorType.IPI,
                SettlementCorrected = true, CutAtBottom = true, WaterLevel = 3.25f
            };
            // de-DE writes decimals with a comma, so the round trip is checked both with that
            // culture and with the invariant one.
            foreach (CultureInfo culture in new[] { CultureInfo.InvariantCulture, new CultureInfo("de-DE") })
            {
                Survey back = Survey.ParseCSV(s.ToCSV(culture), culture);
                Assert.Equal(s.ToCSV(culture), back.ToCSV(culture));
                Assert.Equal(s.SurveyDateTime, back.SurveyDateTime);
                Assert.Equal(3.25f, back.WaterLevel);
            }
            // v1 keeps whole-number biases and has no CutAtBottom or water level
            Survey v1 = Survey.Parse(s.ToCSV(CultureInfo.InvariantCulture, true));
            Assert.Equal(12.0, v1.Offset_A);
            Assert.False(v1.CutAtBottom);
        }

        [Fact]
        public void CheckLicenseIsRefusedAndAnswersBasic()
        {
            // the splash is left with Continue, as a user would
            EventHandler idle = (sender, e) =>
            {
                frmSplash splash = Application.OpenForms["frmSplash"] as frmSplash;
                if (splash != null && splash.Visible)
                    ((Button)splash.Controls["btnContinue"]).PerformClick();
            };
            Application.Idle += idle;
            try
            {
                Assert.Equal(DigiLicense.Level.Basic, DigiLicense.CheckLicense());
                Assert.Equal(DigiLicense.Level.Basic, DigiLicense.LicensedAs);
            }
            finally
            {
                // Removed in finally so the handler does not stay attached for later tests, even
                // when an assertion throws.
                Application.Idle -= idle;
            }
        }

        private static void AssertNear(double[] expected, float[] actual)
        {
            // Lengths are compared first, so a missing or extra depth fails before any value is
            // checked; each value is then matched to 3 decimal places after the float is widened
            // to double.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 3);
        }
    }
}
