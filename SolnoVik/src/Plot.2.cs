/*
 * Holds the settings for one inclinometer chart and turns the surveys of its Inclinometer into
 * column arrays ready for drawing. The attributes on each setting drive a property grid, and
 * SetLicensedAttributes and SetReadonlyAttributes lock or hide groups of settings by rewriting
 * those attribute objects through reflection. GeneratePlotData is the entry point for data. It
 * fixes the unit conversions, fills SelectedSurveys through GetSurveysToPlot (which also refreshes
 * InitialSurvey), and then hands off to GetChecksumData, to GetChangeVectorData, or to per-survey
 * Survey.Calculate followed by GetChangeData. Last, it shifts the depth column for stickup,
 * elevation or probe correction. The helpers read SelectedSurveys, ColumnNames and UnitsConversion
 * as GeneratePlotData leaves them, so they depend on it running first.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SolnoVik
{
    /// <summary>
    /// Mixes settings shown in the grid with working buffers (SelectedSurveys, ColumnNames) that
    /// GeneratePlotData overwrites on every call. Results are float[column][row]: column 0 holds
    /// depth, elevation or date, and each later column holds one survey.
    /// </summary>
    public class Plot
    {
        #region Enumerations
        /// <summary>
        /// GeneratePlotData branches on this value. Checksum kinds go to GetChecksumData, and
        /// Profile_Change, Tilt_Change and Time are differenced against the first selected survey.
        /// Time also sets IsVertical to false in both constructors and renames column 0 to a date
        /// label.
        /// </summary>
        public enum Type
        {
            Profile_Change = 1,
            Tilt_Change = 2,
            Profile = 3,
            Tilt = 4,
            Checksum = 5,
            Difference_Checksum = 6,
            /// <summary>
            /// With Time, the full constructor replaces the depth axis title with "Time (Date)".
            /// </summary>
            Time = 7
        }
        /// <summary>
        /// Enum for plotting Vector data.
        /// </summary>
		public enum Axis
		{
			/// <summary>
			/// These numbers double as column offsets. GeneratePlotData adds (int)PlotAxis to the
			/// data offset, so A reads the column right after depth and B the one after that, and
			/// GetChecksumData indexes checksum output the same way. Renumbering them changes which
			/// column is read.
			/// </summary>
			A = 1,
			B = 2,
			/// <summary>
			/// Magnitude and Angle are not read from a column for change and time plots; those
			/// route to GetChangeVectorData, and checksum plots reject both with an exception.
			/// </summary>
			Magnitude = 3,
			Angle = 4
		}
        /// <summary>
        /// Auto keeps the inclinometer's own depth units. Metric and English force a conversion in
        /// GeneratePlotData and in GetChecksumData when they differ from Inst.DepthUnits.
        /// </summary>
        public enum ChartUnits
        {
            Auto = 0,
            Metric = 1,
            English = 2
        }
        /// <summary>
        /// Default placement location for chart legends.
        /// </summary>
        public enum Position
        {
            Top = 0,
            Bottom = 1,
            Right = 2,
            Left = 3,
            None = 4
        }
        public enum Orientation
        {
            Auto = 0,
            Vertical = 1,
            Horizontal = 2
        }
        /// <summary>
        /// Enum for alternate views of data. 
        /// </summary>
        public enum ViewType
        {
            Default = 0,
            Top_Polar = 1,
            Top_AB = 2
            
        }
        #endregion
        #region Data Members
        /// <summary>
        /// Each grid setting carries an explicit ReadOnlyAttribute. The two attribute methods look
        /// it up by property name and overwrite its private field, so the declared false is only
        /// the starting state.
        /// </summary>
        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName("Plot:")]
        [Description("Type of plot to chart")]
        [Category("1. Plot Type")]
        public Type PlotType { get; set; }

        [Browsable(true)]
        [ReadOnlyAttribute(false)]
        [DisplayName("Axis:")]
        [Description("Inclinometer Axis to plot")]
        [Category("1. Plot Type")]
        public Axis PlotAxis { get; set; }

        [ReadOnlyAttribute(false)]
        [Browsable(false)]
        public int PlotID
        {
            get;
            set;
        }

        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName("View")]
        [Description("View data from side or top down.")]
        [Category("1. Plot Type")]
        public ViewType View { get; set; }

        /// <summary>
        /// GetSurveysToPlot takes this many of the newest eligible surveys, capped at the
        /// instrument's survey count. Because it is a byte, it ranges 0–255. The default of 2 shows
        /// the two newest plus the initial survey.
        /// </summary>
        [ReadOnlyAttribute(false)]
        [Browsable(false)]
        [Category("Misc")]
        [Description("Number of recent surveys to include.")]
        [DisplayName("Auto Include:")]
        public byte AutoIncludes { get; set; }

        /// <summary>
        /// GeneratePlotData assigns this from GetSurveysToPlot, and GetChangeData reassigns it the
        /// same way. Column n of the plot data matches SelectedSurveys[n - 1], which the
        /// CutAtBottom checks rely on.
        /// </summary>
        [Browsable(false)]
        public List<Survey> SelectedSurveys;

        /// <summary>
        /// Survey IDs added after the newest AutoIncludes surveys, found by scanning further down
        /// the sorted list.
        /// </summary>
        [Browsable(false)]
        public List<int> AlwaysInclude;

        /// <summary>
        /// Survey IDs skipped both when choosing recent surveys and when GetInitialSurvey picks the
        /// reference survey.
        /// </summary>
        [Browsable(false)]
        public List<int> AlwaysExclude;

        /// <summary>
        /// Legend labels parallel to the plot data columns. Index 0 names the depth, elevation or
        /// date column, and each later entry is that survey's date, with time when ShowLegendTime
        /// is set.
        /// </summary>
        [Browsable(false)]
        public string[] ColumnNames;

        [Browsable(false)]
        public double[][] Columns;


        /// <summary>
        /// When true, SetReadonlyAttributes makes the four DataScaleProperties read-only in the
        /// grid.
        /// </summary>
        [Description("Automatically set scale for data axis. Setting to false will use manual scales.")]
        [Browsable(true)]
        [DisplayName("Default Scale:")]
        [Category("2. Data Scale")]
        [ReadOnlyAttribute(false)]
        public bool DataAutoScale { get; set; }

        [Description("Minimum data scale value (Overwritten if DataAutoScale = true)")]
        [Browsable(true)]
        [DisplayName("Min:")]
        [Category("2. Data Scale")]
        [ReadOnlyAttribute(false)]
        public double DataScaleMin { get; set; }

        [Description("Maximum data scale value (Overwritten if DataAutoScale = true)")]
        [Browsable(true)]
        [DisplayName("Max:")]
        [Category("2. Data Scale")]
        [ReadOnlyAttribute(false)]
        public double DataScaleMax { get; set; }

        [Description("Data scale major tick mark interval (manual scaing)")]
        [Browsable(true)]
        [DisplayName("Major Tic:")]
        [Category("2. Data Scale")]
        [ReadOnlyAttribute(false)]
        public double DataUnitMajor { get; set; }

        [Description("Data scale minor tick mark interval (manual scaling)")]
        [Browsable(true)]
        [DisplayName("Minor Tic:")]
        [Category("2. Data Scale")]
        [ReadOnlyAttribute(false)]
        public double DataUnitMinor { get; set; }

        /// <summary>
        /// When true, SetReadonlyAttributes makes the four DepthScaleProperties read-only.
        /// </summary>
        [Description("Automatically set scale for depth axis. Setting to false will use manual scales.")]
        [Browsable(true)]
        [DisplayName("Auto Scale:")]
        [Category("3. Depth Scale")]
        [ReadOnlyAttribute(false)]
        public bool DepthAutoScale { get; set; }

        [Description("Minimum depth scale value (manual scaling)")]
        [Browsable(true)]
        [DisplayName("Min:")]
        [Category("3. Depth Scale")]
        [ReadOnlyAttribute(false)]
        public double DepthScaleMin { get; set; }

        [Description("Maximum depth scale value (manual scaling)")]
        [Browsable(true)]
        [DisplayName("Max:")]
        [Category("3. Depth Scale")]
        [ReadOnlyAttribute(false)]
        public double DepthScaleMax { get; set; }

        [Description("Depth scale major tick mark interval (manual scaing)")]
        [Browsable(true)]
        [DisplayName("Major Tic:")]
        [Category("3. Depth Scale")]
        [ReadOnlyAttribute(false)]
        public double DepthUnitMajor { get; set; }

        [Description("Depth scale minor tick mark interval (manual scaling)")]
        [Browsable(true)]
        [DisplayName("Minor Tic:")]
        [Category("3. Depth Scale")]
        [ReadOnlyAttribute(false)]
        public double DepthUnitMinor { get; set; }


        [Description("Show Survey Time after date in legend.")]
        [Browsable(true)]
        [DisplayName("Include Time:")]
        [Category("4. Legend")]
        [ReadOnlyAttribute(false)]
        public bool ShowLegendTime { get; set; }

        [Browsable(true)]
        [DisplayName("Placement:")]
        [Description("Default legend location.")]
        [Category("4. Legend")]
        [ReadOnlyAttribute(false)]
        public Position LegendDefaultLocation { get; set; }

        /// <summary>
        /// Both constructors start this at (-1, -1).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Fine Placement:")]
        [Description("Location of the top left corner of the legend on the chart.")]
        [Category("4. Legend")]
        [ReadOnlyAttribute(false)]
        public Point LegendLocation { get; set; }

        [Browsable(true)]
        [DisplayName("Orientation:")]
        [Description("How the chart series are listed in the legend.")]
        [Category("4. Legend")]
        [ReadOnlyAttribute(false)]
        public Orientation LegendOrientation { get; set; }

        [Browsable(true)]
        [DisplayName("Font:")]
        [Description("The font to use for chart legends.")]
        [Category("4. Legend")]
        [ReadOnlyAttribute(false)]
        public Font LegendFont { get; set; }

        /// <summary>
        /// When true, SetReadonlyAttributes locks ChartTitle.
        /// </summary>
        [Description("Automatically generate chart title")]
        [Browsable(true)]
        [DisplayName("Default Title:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public bool ChartAutoTitle { get; set; }

        [Description("Chart title to display. (Overwritten if Chart Auto Title = true)")]
        [Browsable(true)]
        [DisplayName("Title:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public string ChartTitle { get; set; }

        [Description("Font to use for chart title")]
        [Browsable(true)]
        [DisplayName("Title Font:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public Font TitleFont { get; set; }

        /// <summary>
        /// One flag governs both axis titles: when true, SetReadonlyAttributes locks DataTitle and
        /// DepthTitle together through AxisLabelProperties.
        /// </summary>
        [Description("Automatically generate axis labels.")]
        [Browsable(true)]
        [DisplayName("Default Labels:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public bool DataAutoTitle { get; set; }

        [Description("Data axis title to display. (Overwritten if AutoDataTitle = true)")]
        [Browsable(true)]
        [DisplayName("Data Label:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public string DataTitle { get; set; }

        [Description("Depth Axis Title")]
        [Browsable(true)]
        [DisplayName("Depth Label:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public string DepthTitle { get; set; }

        [Description("Font to use for axis titles")]
        [Browsable(true)]
        [DisplayName("Label Font:")]
        [Category("5. Labels")]
        [ReadOnlyAttribute(false)]
        public Font AxisFont { get; set; }


        [Description("Always show Initial Survey on plot.")]
        [Browsable(true)]
        [DisplayName("Plot Initial Survey:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public bool ShowInitial { get; set; }

        /// <summary>
        /// When set, GeneratePlotData rewrites column 0 as Inst.Elevation minus depth, reverses the
        /// sign of the probe correction, and labels the column "Elevation".
        /// </summary>
        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName("Use Elevations")]
        [Description("Display elevations instead of depth, relative to the elevation specified in the Inclinometer header.")]
        [Category("6. Plot Options")]
        public bool ShowElevation { get; set; }

        /// <summary>
        /// Chooses the row alignment in GetChangeData, GetChangeVectorData and BackFillData. True
        /// pairs rows from index 0 downward. False pairs them from the last row upward. It also
        /// flips the sign of the half-interval depth correction.
        /// </summary>
        [Description("Reference cumulative plots to top when true.")]
        [Browsable(true)]
        [DisplayName("Sum From Top:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public bool SumFromTop { get; set; }

        /// <summary>
        /// When set, GeneratePlotData subtracts Inst.DepthOffset (converted and rounded to two
        /// decimals) from each depth, or adds it to each elevation.
        /// </summary>
        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName("Apply Stickup:")]
        [Description("Apply an offset to the depth. (stickup)")]
        [Category("6. Plot Options")]
        public bool UseDepthOffset { get; set; }

        /// <summary>
        /// When set, depths shift by half of Inst.DepthInterval.
        /// </summary>
        [DisplayName("Auto Depth-Adjust:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        [Description("Adjust plotted depths to bottom of probe.")]
        [Browsable(true)]
        public bool UseDepthCorrection { get; set; }

        [Description("Use the specified system of units regardless of what depth units were used to record the Survey.")]
        [Browsable(true)]
        [DisplayName("Plot Units:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public ChartUnits PreferredUnits { get; set; }

        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName("Size%:")]
        [Description("Size of the chart as per cent of the page.")]
        [Category("6. Plot Options")]
        public Size Size { get; set; }

        [Description("Location of the top, left corner of the chart as % of page.")]
        [Browsable(true)]
        [DisplayName("Position %:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public Point Location { get; set; }

        [Description("The Inclinometer to plot.")]
        [Browsable(false)]
        [DisplayName("Inclinometer:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public Inclinometer Inst { get; set; }

        [Browsable(true)]
        [DisplayName("Show Accuracy")]
        [Description("Draws lines showing field accuracy of inclinometers.")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public bool ShowUncertainty { get; set; }


        /// <summary>
        /// Default 220 × 0.000001 = 0.00022, which is 0.22 mm of error over a 1000 mm interval.
        /// SetReadonlyAttributes locks it while ShowUncertainty is false.
        /// </summary>
        [DisplayName(" Systematic Error")]
        [Browsable(true)]
        [Description("Amount of systematic uncertainty per interval.  e.g. error(mm) / interval(mm)")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public float SystematicUncertainty { get; set; }

        /// <summary>
        /// Default 320 × 0.000001 = 0.00032, which is 0.32 mm over a 1000 mm interval. It is locked
        /// with the systematic value when ShowUncertainty is false.
        /// </summary>
        [ReadOnlyAttribute(false)]
        [Browsable(true)]
        [DisplayName(" Random Error")]
        [Description("Amount of random uncertainty per interval.  e.g. error(mm) / interval(mm)")]
        [Category("6. Plot Options")]
        public float RandomUncertainty { get; set; }


        /// <summary>
        /// Both constructors set this to true for every plot type except Time.
        /// </summary>
        [Description("Plot depths on vertical axis when true, plot depths on horizontal axis when false.")]
        [Browsable(true)]
        [DisplayName("Vertical Depths:")]
        [Category("6. Plot Options")]
        [ReadOnlyAttribute(false)]
        public bool IsVertical { get; set; }

        /// <summary>
        /// This flag and the next three corrections go unchanged to Survey.Calculate in both the
        /// profile path and the vector path.
        /// </summary>
        [Description("Correct for sensor offset")]
        [Browsable(true)]
        [DisplayName("Bias Shift:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseBiasShift { get; set; }

        [Description("Correct for sensor rotation")]
        [Browsable(true)]
        [DisplayName("Rotation:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseRotation { get; set; }

        [Description("Correct for sensor sensitivity")]
        [Browsable(true)]
        [DisplayName("Sensitivity:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseSensitivity { get; set; }

        [Description("Apply Surveyed movement to top of casing")]
        [Browsable(true)]
        [DisplayName("Translation:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseSurveyOffset { get; set; }

        /// <summary>
        /// When true, Inst.OrientationCorrection is passed to Survey.Calculate as the orientation
        /// value; when false, 0 is passed.
        /// </summary>
        [Description("Correct for casing orientation")]
        [Browsable(true)]
        [DisplayName("Orientation:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseOrientation { get; set; }

        /// <summary>
        /// GeneratePlotData takes the spiral survey nearest the end of Inst.Surveys.
        /// GetChangeVectorData instead keeps the last spiral found in SelectedSurveys.
        /// </summary>
        [Description("Correct for casing spiral. (Uses the most recent expanded spiral survey.)")]
        [Browsable(true)]
        [DisplayName("Spiral:")]
        [Category("7. Enable Corrections")]
        [ReadOnlyAttribute(false)]
        public bool UseSpiral { get; set; }

        [Description("Show Boring log if it exists.")]
        [Browsable(true)]
        [DisplayName("Display:")]
        [Category("8. Boring Log")]
        [ReadOnlyAttribute(false)]
        public bool ShowBoringLog { get; set; }

        [Browsable(true)]
        [DisplayName("Show in Legend:")]
        [Description("Show Boring log zone labels in the legend.")]
        [Category("8. Boring Log")]
        [ReadOnlyAttribute(false)]
        public bool ShowBoringLogLegend { get; set; }

        /// <summary>
        /// Locked, together with the other BoringLogProperties, whenever ShowBoringLog is false.
        /// </summary>
        [Description("Width of the boring log pattern displayed on the chart. (0 - 100%.")]
        [Browsable(true)]
        [DisplayName("Width %:")]
        [Category("8. Boring Log")]
        [ReadOnlyAttribute(false)]
        public byte BoringLogWidth
        {
            get
            {
                return mBoringLogWidth;
            }
            set
            {
                // The modulo keeps the stored value within 0–100 by wrapping rather than clamping:
                // 100 stays 100, 101 becomes 0, 150 becomes 49, and 255 becomes 53.
                mBoringLogWidth = (byte)(value % 101);
            }
        }

        [Browsable(true)]
        [DisplayName("Position:")]
        [Description("Position where the Boring log is displayed on the chart.")]
        [Category("8. Boring Log")]
        [ReadOnlyAttribute(false)]
        public HorizontalAlignment BoringLogAlignment { get; set; }

        /// <summary>
        /// Default 100 in the constructor, on the 0–255 range its description gives.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Transparency")]
        [Description("Transparency of the boring log pattern. (0 = transparent, 255 = Opaque)")]
        [Category("8. Boring Log")]
        [ReadOnlyAttribute(false)]
        public byte BoringLogAlpha { get; set; }


        [Browsable(false)]
        [DisplayName("Show Annotations:")]
        [Description("Whether or not to display Annotations on this Plot.")]
        [Category("Misc")]
        [ReadOnlyAttribute(false)]
        public bool ShowAnnotations { get; set; }

        [Browsable(false)]
        [DisplayName("Annotations:")]
        [Description("Collection of Annotations displayed on this Plot.")]
        [Category("Misc")]
        [ReadOnlyAttribute(false)]
        public List<Annotation> Annotations { get; set; }


        /// <summary>
        /// The full constructor seeds it from the first survey in Inst.Surveys. GetInitialSurvey
        /// then rewrites it to whichever survey it settles on.
        /// </summary>
        [Browsable(false)]
        public int InitialSurveyID { get; set; }


        /// <summary>
        /// Refreshed as a side effect of GetSurveysToPlot through GetInitialSurvey.
        /// </summary>
        [Description("Initial survey for change plots")]
        [Browsable(false)]
        [DisplayName("Initial:")]
        [Category("Misc")]
        [ReadOnlyAttribute(true)]
        public Survey InitialSurvey { get; set; }

        /// <summary>
        /// copyZones fills this through Zone's copy constructor rather than sharing the source
        /// plot's items.
        /// </summary>
        [Category("Zones")]
        [Browsable(false)]
        [DisplayName("Depth Zones:")]
        [Description("List of depth zones used in time plot.")]
        [ReadOnlyAttribute(false)]
        public List<Zone> Zones { get; set; }

        /// <summary>
        /// Multiplier passed to Survey.Calculate: 1000 for metres to millimetres, 12 for feet to
        /// inches. GeneratePlotData recomputes it from the units on every call, so any earlier
        /// value holds only until then.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Units Conversion")]
        [Description("Conversion factor from depth units to displayed data units.")]
        public double UnitsConversion { get; set; }

        [Browsable(false)]
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// SetLicensedAttributes looks each name up as a string in the property collection, so each
        /// entry must match a property name exactly. An unknown name yields a null descriptor and
        /// the loop throws.
        /// </summary>
        private static string[] AdvancedProperties = 
        {
            "PlotType",
            "PlotAxis",
            "ShowInitial",
            "AutoIncludes",
            "ShowLegendTime",
            "LegendDefaultLocation",
            "LegendLocation",
            "LegendOrientation",
            "LegendFont",
            "PreferredUnits",
            "UseDepthOffset",
            "UseDepthCorrection",
            "Size",
            "Location",
            "IsVertical",
            "UseBiasShift",
            "UseRotation",
            "UseSensitivity",
            "UseSurveyOffset",
            "UseOrientation",
            "UseSpiral",
            "ShowBoringLog",
            "ShowBoringLogLegend",
            "Zones",
            "ShowAnnotations",
            "Annotations",
            "ShowUncertainty",
            "SystematicUncertainty",
            "RandomUncertainty",
            "View"
        };
        #endregion
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Plot()
        {
            // Defaults for a metric-style profile of axis A. ChartTitle and DataTitle both become
            // "Profile" from the enum name.
            PlotType = Type.Profile;
            PlotAxis = Axis.A;
            ChartAutoTitle = true;
            ChartTitle = PlotType.ToString();
            LegendDefaultLocation = Position.Top;
            // Legend location starts at (-1, -1) in both constructors.
            LegendLocation = new Point(-1, -1);
            PreferredUnits = ChartUnits.Auto;
            DepthTitle = "Depth";
            DepthAutoScale = true;
            DataAutoTitle = true;
            DataTitle = PlotType.ToString();
            DataAutoScale = true;
            // Evaluates to true here, because PlotType was just set to Profile.
            IsVertical = (PlotType != Type.Time);
            Zones = new List<Zone>();
            Annotations = new List<Annotation>();
            View = ViewType.Default;

            ///Default Boring Log settings
            ShowBoringLog = false;
            BoringLogAlpha = 100;
            // Passes through the setter's modulo; 100 % 101 stays 100.
            BoringLogWidth = 100;
            ShowBoringLogLegend = true;

            ///Default Survey selection options
            ShowInitial = true;
            SumFromTop = false;
            // With AlwaysInclude and AlwaysExclude empty, the selection defaults to the two newest
            // eligible surveys plus the initial survey.
            AutoIncludes = 2;
            AlwaysInclude = new List<int>();
            AlwaysExclude = new List<int>();

            ///Default Correction Options
            UseDepthOffset = false;
            ShowElevation = false;
            UseOrientation = false;
            UseSpiral = false;
            UseDepthCorrection = false;
            // Starts as metres to millimetres. GeneratePlotData recalculates it from
            // Inst.DepthUnits before use.
            UnitsConversion = 1000;

            UseRotation = false;
            UseBiasShift = false;
            UseSensitivity = false;
            UseSurveyOffset = false;

            ShowUncertainty = false;
            SystematicUncertainty = 220 * 0.000001f;
            RandomUncertainty = 320 * 0.000001f;


            ///Determine if plot options should be visible.
            SetLicensedAttributes();
        }
        /// <summary>
        /// Complete Constructor
        /// </summary>
        /// <param name="inst"></param>
        /// <param name="axis"></param>
        public Plot(Inclinometer inst, Type plotType, Axis axis, ViewType view = ViewType.Default) : this()
        {
            // Runs after this(), so every default above is already set, and SetLicensedAttributes
            // has already run, before these overrides apply.
            ChartTitle = plotType.ToString();
            Inst = inst;
            PlotType = plotType;
            PlotAxis = axis;
            IsVertical = (PlotType != Type.Time);
                            
            // Replaces the list made by the default constructor with a fresh empty one.
            Zones = new List<Zone>();

            // inst must not be null. The ID comes from index 0 in the list's current order, which
            // GetSurveysToPlot may later change when it sorts the list in place.
            if (inst.Surveys.Count > 0)
            {
                InitialSurveyID = inst.Surveys[0].SurveyID;
            }

            if (PlotType == Type.Difference_Checksum || PlotType == Type.Checksum)
            {
                UnitsConversion = 1;
            }
            else
            {
                UnitsConversion = (inst.DepthUnits == Inclinometer.MeasurementUnits.Feet) ? 12 : 1000;//Need to convert feet to inches to match checksums
            }
            // Feet selects a 12 multiplier and inch labels. Every other unit takes the metre
            // branch with 1000 and millimetre labels. For example, a Tilt plot in feet gets
            // DataTitle "Tilt (inches)".
            if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
            {
                UnitsConversion = 12;
                // ShowElevation is still false from the default constructor at this point, so this
                // yields the Depth label.
                DepthTitle = (ShowElevation) ? "Elevation (Feet)" : "Depth (Feet)";
                DataTitle = PlotType.ToString() + " (inches)";
            }
            else
            {
                UnitsConversion = 1000;
                DepthTitle = (ShowElevation) ? "Elevation (Meters)" : "Depth (Meters)";
                DataTitle = PlotType.ToString() + " (mm)";
            }
            if (PlotType == Type.Time)
            {
                DepthTitle = "Time (Date)";
            }
            // View is assigned last; its default argument is ViewType.Default.
            View = view;
        }
        #region Methods

        /// <summary>
        /// Set all of the advanced options to be read only and browsable, depending on licensed version.
        /// </summary>
        private void SetLicensedAttributes()
        {
            // Attributes change only for licences other than Advanced. Under Advanced, the
            // declared attribute values stay as they are.
            if (DigiLicense.LicensedAs != DigiLicense.Level.Advanced)///These options aren't licensed.
            {
                bool isBrowsable = true;
                // Reads the HideAdvancedMenus registry value. A missing value leaves isBrowsable
                // true. The Contains test is case-sensitive, so only text holding lowercase "true"
                // hides the menus.
                BelteVio.RegistrySettings registry = new BelteVio.RegistrySettings();
                Object Menus = registry.GetAttribute("HideAdvancedMenus");
                if (Menus != null)
                {
                    isBrowsable = !Menus.ToString().Contains("true");///Hide advanced menus if this is true.
                }

                // Descriptors are fetched for this instance, but the attribute objects they return
                // are what the grid reads. Changing their fields therefore changes what the grid
                // shows.
                PropertyDescriptorCollection attributes = TypeDescriptor.GetProperties(this);

                foreach (string propertyName in AdvancedProperties)
                {
                    ReadOnlyAttribute ronly = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                    BrowsableAttribute brwsbl = (BrowsableAttribute)attributes[propertyName].Attributes[typeof(BrowsableAttribute)];

                    // Writes the attribute's private isReadOnly field, since ReadOnlyAttribute
                    // exposes no setter. If the framework's attribute lacks a field of that exact
                    // name, GetField returns null and SetValue throws.
                    System.Reflection.FieldInfo fi = ronly.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fi.SetValue(ronly, true);

                    // Writes the private browsable field the same way, so every advanced property
                    // is read-only in all cases but hidden only when the registry asks for it.
                    System.Reflection.FieldInfo bi = brwsbl.GetType().GetField("browsable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    bi.SetValue(brwsbl, isBrowsable);
                }
            }
        }
        /// <summary>
        /// Sets the isReadOnly Property of all of the necessary properties depending on their recorded state.
        /// </summary>
        public void SetReadonlyAttributes()
        {
            // Meant to run after any of the Auto or Show flags change, so the grid's lock state
            // follows them. Unlike SetLicensedAttributes, it applies under every licence.
            PropertyDescriptorCollection attributes = TypeDescriptor.GetProperties(GetType());

            System.Reflection.BindingFlags flgs = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

            ReadOnlyAttribute ronlyatt = null;
            System.Reflection.FieldInfo fi = null;

            ronlyatt = (ReadOnlyAttribute)attributes["ChartTitle"].Attributes[typeof(ReadOnlyAttribute)];
            fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
            // Example: with ChartAutoTitle true, ChartTitle becomes read-only; after it is set to
            // false and this method runs again, ChartTitle becomes editable.
            fi.SetValue(ronlyatt, ChartAutoTitle);

            foreach (string propertyName in DataScaleProperties)
            {
                ronlyatt = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
                fi.SetValue(ronlyatt, DataAutoScale);
            }

            foreach (string propertyName in DepthScaleProperties)
            {
                ronlyatt = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
                fi.SetValue(ronlyatt, DepthAutoScale);
            }
            foreach (string propertyName in AxisLabelProperties)
            {
                ronlyatt = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
                fi.SetValue(ronlyatt, DataAutoTitle);
            }
            // The lock state is inverted here: the boring-log settings become read-only when
            // ShowBoringLog is false.
            foreach (string propertyName in BoringLogProperties)
            {
                ronlyatt = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
                fi.SetValue(ronlyatt, !ShowBoringLog);
            }
            // The uncertainty values likewise lock while ShowUncertainty is false.
            foreach (string propertyName in UncertaintyProperties)
            {
                ronlyatt = (ReadOnlyAttribute)attributes[propertyName].Attributes[typeof(ReadOnlyAttribute)];
                fi = ronlyatt.GetType().GetField("isReadOnly", flgs);
                fi.SetValue(ronlyatt, !ShowUncertainty);
            }
        }
        /// <summary>
        /// Generates the unscaled time series data points. Needs to be scaled into pixels, before being used to plot.
        /// </summary>
        /// <returns></returns>
        public float[][] GeneratePlotData()
        {
            int columns = 0;
            // Example: Axis.A gives an offset of 1, so a Profile plot reads column 5 + 1 = 6 of
            // Survey.Calculate's output.
            int axisOffset = (int)PlotAxis;//In data Columns, "Depth" starts in the first column, Axis A in the 2nd column, Axis B in the 3rd.
            int maxRows = 0;
            float iOrientation = 0;

            float[] plotDepths = null;
            float[] initValues = null;

            int dataOffset = 0;//Index of first data column
            Survey iSurvey = null;
            double depthConversion = 1.0;

            #region Determine Depth Conversions
            // Converts depths only when PreferredUnits asks for the other system. For example, 10
            // ft becomes 3.048 m, with data scaled to millimetres.
            if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && PreferredUnits == ChartUnits.Metric)
            {
                depthConversion = 0.3048;
                UnitsConversion = 1000;///Meters to mm.
            }
            else if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters && PreferredUnits == ChartUnits.English)
            {
                // Example: 10 m becomes 32.8083 ft, with data scaled to inches.
                depthConversion = 3.28083;
                UnitsConversion = 12;///feet to inches.
            }
            else
            {
                depthConversion = 1.0;
                // Auto, or a preference that matches the instrument, keeps depths as recorded and
                // picks 12 or 1000 from the instrument's units.
                UnitsConversion = (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet) ? 12 : 1000;
            }
            #endregion
            #region Plot Time series data
            // This call also sorts Inst.Surveys in place and refreshes InitialSurvey and
            // InitialSurveyID.
            SelectedSurveys = GetSurveysToPlot();
            if (SelectedSurveys.Count < 1)
            {
                // Reached when every survey is excluded, or when the instrument holds only spiral
                // or settlement surveys and no InitialSurvey is set.
                throw new InvalidOperationException("GeneratePlotData(): No surveys to plot");
            }

            float[][] outputData = null;
            // One slot per selected survey plus slot 0 for depths; the checksum and vector
            // branches replace this array entirely.
            float[][] plotData = new float[SelectedSurveys.Count + 1][];
            ColumnNames = new string[SelectedSurveys.Count + 1];

            ColumnNames[0] = (ShowElevation) ? "Elevation" : "Depth"; //Always have elevation/depth first
            if (PlotType == Type.Time)
            {
                ColumnNames[0] = (ShowLegendTime) ? "DateTime" : "Date";
            }
            #region Calculate Checksums
            // Checksum plots use their own data source and unit handling, so they skip
            // Survey.Calculate altogether.
            if (PlotType == Type.Checksum || PlotType == Type.Difference_Checksum)
            {
                if (PlotAxis == Axis.Angle || PlotAxis == Axis.Magnitude)
                {
                    throw new InvalidOperationException("Cannot calculate checksums on vectors.");
                }
                plotData = GetChecksumData();
            }
            #endregion
            #region Vector Data
            else if ((PlotAxis == Axis.Angle || PlotAxis == Axis.Magnitude) &&
                     (PlotType == Type.Profile_Change || PlotType == Type.Tilt_Change || PlotType == Type.Time))
            {
                // Change and time plots in Magnitude or Angle are computed from A and B
                // differences converted to polar form.
                plotData = GetChangeVectorData(depthConversion);
            }
            #endregion
            #region Get Profile data
            else
            {
                if (UseOrientation)
                {
                    iOrientation = Inst.OrientationCorrection;
                }
                if (UseSpiral)
                {
                    // The search runs from the newest survey backwards and stops at the first
                    // spiral survey, so the most recent one is used. Index 0 is examined too.
                    for (int i = Inst.Surveys.Count - 1; i >= 0; i--)
                    {
                        if (Inst.Surveys[i].SurveyType == Survey.SensorType.Spiral)
                        {
                            iSurvey = Inst.Surveys[i];
                            break;
                        }
                    }
                }
                // Survey.Calculate's output holds depth at index dataOffset, followed by the axis
                // columns. Profile, Profile_Change and Time read the block starting at 5, while
                // Tilt and Tilt_Change read the block starting at 0.
                if (PlotType == Type.Profile || PlotType == Type.Profile_Change || PlotType == Type.Time)
                {
                    dataOffset = 5;///Data array is 5 columns offset
                }

                ///Get the profile data for each survey.
                foreach (Survey survey in SelectedSurveys)
                {
                    columns++;//Column 0 is depth, so we start with the first survey in column 1.

                    // Each survey is recalculated with the plot's current correction flags,
                    // orientation value, spiral survey and unit factors.
                    outputData = survey.Calculate(UnitsConversion, UseSensitivity, UseBiasShift, UseRotation,
                                                iOrientation, UseSurveyOffset, SumFromTop, iSurvey,
                                                depthConversion
                        );                    
                    // Tracks the longest depth array seen across the surveys.
                    if (plotDepths == null || plotDepths.Length < outputData[dataOffset].Length)///Keep track of which is the longest, for the Depth Column
                    {
                        plotDepths = outputData[dataOffset];
                    }
                    // initValues starts as a copy of the first survey's column. It is extended by
                    // BackFillData whenever a later survey has more rows, and becomes the
                    // reference that GetChangeData subtracts.
                    if (initValues == null || initValues.Length < outputData[dataOffset + axisOffset].Length)///keep track of which is the longest data col, for the BackFill function.
                    {
                        initValues = BackFillData(initValues, outputData[dataOffset + axisOffset]);
                    }
                    // Column 0 is reassigned on every pass, so after the loop it holds the depth
                    // array of the last selected survey.
                    plotData[0] = outputData[dataOffset];///Depths/Elevations
                    plotData[columns] = outputData[dataOffset + axisOffset];///Data Axis

                    // Both date forms follow the current culture's formatting.
                    ColumnNames[columns] = (ShowLegendTime)
                                            ? survey.SurveyDateTime.ToString()
                                            : survey.SurveyDateTime.ToShortDateString();

                    maxRows = (maxRows > outputData[dataOffset].Length) ? maxRows : outputData[dataOffset].Length;//Keep track of the longest column, for the depth column.
                }
                // Change and time plots subtract the reference survey from every later column and
                // zero column 1.
                if (PlotType == Type.Profile_Change || PlotType == Type.Tilt_Change || PlotType == Type.Time)
                {
                    plotData = GetChangeData(initValues, plotData);
                }
            }

            #endregion
            #region Adjust for Elevations/Depth Offsets if necessary
            // Every depth adjustment acts on column 0 in place and comes after all data branches,
            // checksum data included.
            if (UseDepthOffset || ShowElevation || UseDepthCorrection)
            {
                float offset = 0.0f;//stick up
                float correction = 0.0f;

                // Elevation is converted to the plot's depth units and rounded to two decimals, as
                // are the offset and correction below.
                float Elevation = (float)Math.Round(Inst.Elevation * depthConversion, 2);
                if (UseDepthOffset)
                {
                    offset = (float)Math.Round(Inst.DepthOffset * depthConversion, 2);
                }

                if (UseDepthCorrection)
                {
                    // Example: a DepthInterval of 0.5 gives +0.25, or -0.25 when summing from the
                    // top.
                    correction += (SumFromTop) ? -1 * Inst.DepthInterval / 2.0f : Inst.DepthInterval / 2.0f;
                }

                if (ShowElevation)
                {
                    // Elevation counts upward while depth counts downward, so the probe correction
                    // changes sign.
                    correction *= -1;
                }
                correction = (float)(Math.Round(correction * depthConversion, 2));
                // The loop variable is reused here as a row index into the depth column.
                for (columns = 0; columns < plotData[0].Length; columns++)
                {
                    if (ShowElevation)
                    {
                        // Example with no unit change: Elevation 100, depth 10, stickup 0.5 and
                        // correction flipped to -0.25 give 100 - 10 + 0.5 + 0.25 = 90.75. The same
                        // depth without elevation becomes 10 - 0.5 - 0.25 = 9.25.
                        plotData[0][columns] = (float)(Elevation - plotData[0][columns]);
                        plotData[0][columns] += (float)offset;
                        plotData[0][columns] -= (float)correction;
                    }
                    else
                    {
                        plotData[0][columns] -= (float)offset;
                        plotData[0][columns] -= (float)correction;
                    }
                }
            }
            #endregion

            return plotData;
            #endregion
        }
        /// <summary>
        /// Get Checksum data for all of the surveys to be plotted
        /// </summary>
        /// <returns></returns>
        private float[][] GetChecksumData()
        {
            // Writes into the ColumnNames array that GeneratePlotData has already sized, and reads
            // SelectedSurveys as it left it.
            int columns = 1;///Column 0 is depth data, start with the first survey in column 1.

            float[] plotDepths = null;
            float[] initValues = null;

            float[][] outputData = null;
            float[][] plotData = new float[SelectedSurveys.Count + 1][];

            foreach (Survey iSurvey in SelectedSurveys)
            {
                // Survey.GetChecksums returns depth at index 0 and each axis at its Axis value,
                // which is why PlotAxis indexes it directly.
                outputData = iSurvey.GetChecksums(Inst.DisplayUnits, Inst.DepthInterval);
                plotData[0] = outputData[0];
                plotData[columns] = outputData[(int)PlotAxis];

                // The reference checksum column is extended only when a survey with a longer axis
                // column appears. On the first survey, it becomes a copy of that survey's column.
                if (plotDepths == null || plotDepths.Length < outputData[(int)PlotAxis].Length)///keep track of which is the longest, for the Depth Column
                {
                    plotDepths = outputData[0];//Keep track of which is the longest, for the Depth column.
                    initValues = BackFillData(initValues, outputData[(int)PlotAxis]);
                }
                if (PlotType == Type.Difference_Checksum)
                {
                    for (int i = 0; i < plotData[columns].Length; i++)
                    {
                        // Because the reference is a copy of the first survey's column, a
                        // Difference_Checksum plot's first column comes out all zeros.
                        plotData[columns][i] = plotData[columns][i] - initValues[i];///Should always be greater than 0 since we always backfilled initValues
                    }
                }
                ColumnNames[columns] = (ShowLegendTime)
                                       ? iSurvey.SurveyDateTime.ToString()
                                       : iSurvey.SurveyDateTime.ToShortDateString();
                columns++;
            }
            ///Convert units when displaying checksums.
            if (PreferredUnits == ChartUnits.English && Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters)
            {
                for (columns = 0; columns < plotData[0].Length; columns++)
                {
                    plotData[0][columns] = (float)(Math.Round(plotData[0][columns] * 3.28083, 2));
                }
            }
            else if (PreferredUnits == ChartUnits.Metric && Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
            {
                for (columns = 0; columns < plotData[0].Length; columns++)
                {
                    plotData[0][columns] = (float)(Math.Round(plotData[0][columns] * 0.3048, 2));
                }
            }
            return plotData;
        }
        /// <summary>
        /// Calculate change data from profiles.
        /// </summary>
        /// <param name="initData">Initial data</param>
        /// <param name="allData">All of the data</param>
        /// <returns>All of the selected surveys, with the first subtracted from all others.</returns>
        private float[][] GetChangeData(float[] initData, float[][] allData)
        {
            // Reruns the selection, re-sorting Inst.Surveys, so that SelectedSurveys[column - 1]
            // lines up with allData[column] for the CutAtBottom checks.
            SelectedSurveys = GetSurveysToPlot();
            int rows = 0;
            if (SelectedSurveys.Count < 1)
            {
                throw new OperationCanceledException("GeneratePlotData(): No surveys to plot");
            }
            // allData holds depth plus one column per survey, so fewer than 3 columns means fewer
            // than two surveys.
            if (allData.Length < 3)
            {
                throw new OperationCanceledException("GeneratePlotData(): Not enough surveys selected to plot Change");
            }
            // Column 1 is the reference survey, so subtraction starts at column 2.
            for (int column = 2; column < allData.Length; column++)
            {
                // Outside the Advanced licence, every survey column must match the depth column's
                // row count.
                if (allData[column].Length != allData[0].Length&&DigiLicense.LicensedAs!=DigiLicense.Level.Advanced)
                {
                    throw new OperationCanceledException("GeneratePlotData(): Basic version cannot calculate change on surveys of different length.");
                }
                // The top-aligned pass covers only the rows both arrays share.
                rows = (allData[0].Length < allData[column].Length) ? allData[0].Length : allData[column].Length;
                if (SumFromTop == true)
                {
                    for (int row = 0; row < rows; row++)
                    {
                        allData[column][row] = allData[column][row] - initData[row];
                    }
                }
                else
                {
                    // Bottom alignment pairs the deepest rows. For example, with 20 reference rows
                    // and 18 current rows, current row 17 pairs with reference row 19, row 16 with
                    // 18, and so on upward.
                    float corrector = 0.0f;
                    int iRow = initData.Length - 1;
                    int cRow = allData[column].Length - 1;

                    // For a shorter survey marked CutAtBottom, its last row is set to 0 and the
                    // walk restarts one row higher, aligned by index. Each reference value then
                    // has initData at the dropped row subtracted first. For example, with 18 rows,
                    // rows 16..0 compare with initData[16..0] - initData[17].
                    if (SelectedSurveys[column - 1].CutAtBottom && iRow > cRow)
                    {
                        allData[column][cRow] = 0.0f;
                        iRow = cRow;
                        corrector = initData[cRow];
                        cRow = cRow - 1;
                        iRow = cRow;
                    }
                    while (cRow >= 0 && iRow >= 0)
                    {
                        allData[column][cRow] = allData[column][cRow] - (initData[iRow] - corrector);
                        // A single wrap keeps angle differences within ±180. For example, 350
                        // becomes -10 and -200 becomes 160.
                        if (PlotAxis == Axis.Angle)///Constrain Differences within -180 to 180
                        {
                            if (allData[column][cRow] > 180)
                            {
                                allData[column][cRow] -= 360;
                            }
                            else if (allData[column][cRow] < -180)
                            {
                                allData[column][cRow] += 360;
                            }
                        }
                        iRow--; cRow--;
                    }
                }
            }
            // Replaces the reference column with zeros of the same length, so the initial survey
            // draws as a flat line at 0.
            allData[1] = new float[allData[1].Length];///Set the initial survey to 0 so that we always have blank data there.
            return allData;
        }
        /// <summary>
        /// Calculates profile difference data for vectors in Polar Coordinates (0 to 360 degs). Used for calculating magnitude of difference.
        /// </summary>
        /// <returns>float[column][depth] = difference in Polar Cooridinates (0, 360) from the first survey in the collection.</returns>
        private float[][] GetChangeVectorData(double DepthConversion = 1.0)
        {
            // Differences the A and B columns (dataOffset + 1 and + 2) of each survey against the
            // reference, then turns each difference into a radius and an angle. Only one of those
            // polar sets is returned.
            int iter = 0; //Column being iterated on.
            float[] plotDepth = null;   //Return array of depth coordinates.
            float[] initX = null;       //Initial X-coordinates.
            float[] initY = null;       //Initial Y-Coordinates
            float offset = 0.0f;        //Orientation correction
            Survey iSurvey = null;      //Spiral survey.
            float[][] tempData = null;  //Temporary holder of profile data from a single survey
            float[][] dataX = new float[SelectedSurveys.Count + 1][];//Stores X-Coordinates for every survey.
            float[][] dataY = new float[SelectedSurveys.Count + 1][];//Stores Y-Coordinates
            float[][] dataR = new float[SelectedSurveys.Count + 1][];//Stores Polar Radius'
            float[][] dataA = new float[SelectedSurveys.Count + 1][];//Stores polar angle's.
            ColumnNames = new string[SelectedSurveys.Count + 1];
            ColumnNames[0] = (ShowElevation) ? "Elevation" : "Depth";
            int dataOffset = 0;
            // Time and Profile_Change read the profile block; Tilt_Change reads the block at index
            // 0.
            if (PlotType == Type.Time || PlotType == Type.Profile_Change)
            {
                dataOffset = 5;
            }

            // Relies on SelectedSurveys already having been filled by GeneratePlotData.
            if (SelectedSurveys.Count < 2)
            {
                throw new OperationCanceledException("GetChangeVectors(): Need to select at least 2 surveys to plot Change");
            }
            if (UseOrientation)
            {
                offset = Inst.OrientationCorrection;
            }
            if (UseSpiral)
            {
                // Unlike the profile path, this search keeps the last spiral survey found in
                // SelectedSurveys rather than searching the whole instrument.
                foreach (Survey iSurv in SelectedSurveys)
                {
                    if (iSurv.SurveyType == Survey.SensorType.Spiral)
                    {
                        iSurvey = iSurv;
                    }
                }
            }
            foreach (Survey survey in SelectedSurveys)//Calculate corrections for all of the surveys we are considering.
            {
                iter++;

                tempData = survey.Calculate(UnitsConversion, UseSensitivity, UseBiasShift, UseRotation,
                                                offset, UseSurveyOffset, SumFromTop, iSurvey,
                                                DepthConversion
                        );

                if (plotDepth == null || plotDepth.Length < tempData[dataOffset].Length)///Keep track of which is the longest, for the Depth Column
                {
                    plotDepth = tempData[dataOffset];
                }
                // The reference X and Y columns are extended together, but only when the X column
                // grows.
                if (initX == null || initX.Length < tempData[dataOffset + 1].Length)///keep track of which is the longest data col, for the BackFill function.
                {
                    initX = BackFillData(initX, tempData[dataOffset + 1]);
                    initY = BackFillData(initY, tempData[dataOffset + 2]);
                }
                // All four arrays share the same depth column, which ends up being the last
                // survey's depth array.
                dataR[0] = tempData[dataOffset];
                dataA[0] = tempData[dataOffset];
                dataX[0] = tempData[dataOffset];
                dataY[0] = tempData[dataOffset];
                dataX[iter] = tempData[dataOffset + 1];
                dataY[iter] = tempData[dataOffset + 2];
                ColumnNames[iter] = ShowLegendTime
                                    ? survey.SurveyDateTime.ToString()
                                    : survey.SurveyDateTime.ToShortDateString();
            }
            if (dataX.Length < 3) ///Careful, Length measures number of COLUMNS, not ACTUAL length.
            {
                throw new OperationCanceledException("GetChangeVectors(): Not enough surveys selected to plot Change");
            }
            // Only the last survey's length is compared with the reference survey's length.
            if (dataX[iter].Length != dataX[1].Length && DigiLicense.LicensedAs != DigiLicense.Level.Advanced)
            {
                throw new OperationCanceledException("GetChangeVectors(): Basic version cannot calculate change on surveys of different length.");
            }
            int maxRows = 0; int cRow = 0, iRow = 0;
            float cCorr = 0.0f, iCorr = 0.0f;///current and initial corrections used for overwriting erroneous data at the bottom of the casing
            for (iter = 2; iter < dataX.Length; iter++)
            {
                // The top-aligned pass covers only the rows shared with the depth column.
                maxRows = (dataR[0].Length < dataX[iter].Length) ? dataR[0].Length : dataX[iter].Length;
                dataR[iter] = new float[dataX[iter].Length];
                dataA[iter] = new float[dataX[iter].Length];
                if (SumFromTop)
                {
                    for (int row = 0; row < maxRows; row++)
                    {
                        dataX[iter][row] = dataX[iter][row] - initX[row];
                        dataY[iter][row] = dataY[iter][row] - initY[row];
                        // The radius is the straight-line size of the change. For example, dX = 3
                        // and dY = 4 give 5.
                        dataR[iter][row] = (float)Math.Sqrt(dataX[iter][row] * dataX[iter][row] + dataY[iter][row] * dataY[iter][row]);
                        // In this top-aligned branch, the angle stays in its 0–360 form. Only the
                        // bottom-aligned branch below shifts it.
                        dataA[iter][row] = (float)BelteVio.Vector.CalculateAngleDegrees(dataX[iter][row], dataY[iter][row]);//--> Normalized (0, 360)
                    }
                }
                else
                {
                    cRow = dataX[iter].Length - 1;
                    iRow = initX.Length - 1;
                    cCorr = 0.0f;
                    iCorr = 0.0f;
                    // This uses the same CutAtBottom handling as GetChangeData: the dropped row is
                    // zeroed, and iCorr and cCorr hold the reference X and Y values at that row,
                    // which are then removed from every reference value above it.
                    if (SelectedSurveys[iter - 1].CutAtBottom && iRow > cRow)
                    {
                        dataX[iter][cRow] = 0.0f;
                        dataY[iter][cRow] = 0.0f;
                        iRow = cRow;
                        iCorr = initX[cRow];
                        cCorr = initY[cRow];
                        cRow = cRow - 1;
                        iRow = cRow;
                    }
                    while (cRow >= 0 && iRow >= 0)
                    {
                        dataX[iter][cRow] = dataX[iter][cRow] - (initX[iRow] - iCorr);
                        dataY[iter][cRow] = dataY[iter][cRow] - (initY[iRow] - cCorr);
                        dataR[iter][cRow] = (float)Math.Sqrt(dataX[iter][cRow] * dataX[iter][cRow] + dataY[iter][cRow] * dataY[iter][cRow]);
                        dataA[iter][cRow] = (float)BelteVio.Vector.CalculateAngleDegrees(dataX[iter][cRow], dataY[iter][cRow]);//--> Normalized (0, 360)

                        // Moves angles above 180 into the negative range. For example, 270 becomes
                        // -90.
                        if (dataA[iter][cRow] > 180)///Constrain change to -180 to 180 degrees
                        {
                            dataA[iter][cRow] -= 360;
                        }
                        iRow--; cRow--;

                    }
                }
            }
            // Column 1 becomes zeros, so the reference survey shows no change. The X and Y
            // differences are not returned.
            dataR[1] = new float[dataX[1].Length];///Set the initial survey to 0 so that we always have blank data there.
            dataA[1] = new float[dataX[1].Length];
            return (PlotAxis == Plot.Axis.Magnitude) ? dataR : dataA;
        }
        /// <summary>
        /// Retrieves the Initial Survey to Plot.
        /// </summary>
        /// <returns></returns>
        private Survey GetInitialSurvey()
        {
            // Walks Inst.Surveys in its current order, skipping excluded, spiral and settlement
            // surveys. It returns the survey whose ID matches InitialSurveyID, or else the first
            // eligible one, or null when none is eligible.
            Survey firstSurvey = null;
            foreach (Survey survey in Inst.Surveys)
            {
                if (AlwaysExclude.Contains(survey.SurveyID) ||
                    survey.SurveyType == Survey.SensorType.Spiral ||
                    survey.SurveyType == Survey.SensorType.Settlement)
                {
                    continue;
                }
                if (survey.SurveyID == InitialSurveyID)
                {
                    firstSurvey = survey;
                    break;
                }
                else if (firstSurvey == null)///Only set it if we havent' found it yet
                {
                    firstSurvey = survey;
                }
            }
            if (firstSurvey != null)
            {
                InitialSurvey = firstSurvey;
                // The stored ID follows the fallback, so a missing or excluded initial ID is
                // replaced by the first eligible survey's ID.
                InitialSurveyID = firstSurvey.SurveyID;///Always track with initial survey.
            }
            return firstSurvey;
        }
        private List<Survey> GetSurveysToPlot()
        {
            List<Survey> surveys = new List<Survey>();
            // The local holds the same list object as Inst.Surveys, so Sort reorders the
            // instrument's own list.
            List<Survey> allSurveys = Inst.Surveys;
            allSurveys.Sort();
            // Selection walks from the end of the sorted list downward.
            int index = allSurveys.Count - 1;

            int count = AutoIncludes;
            if (count > allSurveys.Count)
            {
                count = allSurveys.Count;///Include all purveys we have.
            }

            #region Always Include most recent N surveys
            // Index moves on every pass, but i advances only when a survey is added. For example,
            // with AutoIncludes 2 and the last three entries being normal, spiral and normal, the
            // two normal ones are taken.
            for (int i = 0; i < count && index >= 0;index--)
            {
                if (AlwaysExclude != null && AlwaysExclude.Contains(allSurveys[index].SurveyID))
                {
                    continue;
                }
                if (allSurveys[index].SurveyType == Survey.SensorType.Settlement||
                    allSurveys[index].SurveyType == Survey.SensorType.Spiral)
                {
                    continue;
                }
                surveys.Add(allSurveys[index]);
                i++;
            }
            #endregion
            #region Add surveys recorded under specified codes
            if (AlwaysInclude != null && AlwaysInclude.Count > 0)
            {
                // Continues downward from where the recent-survey loop stopped, so surveys already
                // taken are not visited again.
                for (; index > 0; index--)
                {
                    if (AlwaysInclude.Contains(allSurveys[index].SurveyID))
                    {
                        surveys.Add(allSurveys[index]);
                    }
                }
            }
            #endregion

            // Calling GetInitialSurvey here refreshes InitialSurvey and InitialSurveyID. If the
            // survey it returns is not already selected, InitialSurvey is appended, or seeded from
            // the first selection when still null.
            if (!surveys.Contains(GetInitialSurvey()))
            {
                if (InitialSurvey != null)
                {
                    surveys.Add(InitialSurvey);
                }
                else if (surveys.Count > 0)
                {
                    InitialSurvey = surveys[0];
                }
            }
            // The final sort fixes the column order that every data builder uses.
            surveys.Sort();
            return surveys;
        }

        /// <summary>
        /// Backfills collection to the maximum plotable depth, if necessary.
        /// </summary>
        /// <param name="init">Data array being backfilled (as an initial value)</param>
        /// <param name="current">Current Data array to which the first array will be backfilled</param>
        /// <returns>Array backfilled to the maximum length of the current array.</returns>
        private float[] BackFillData(float[] init, float[] current)
        {
            // Returns an array of current's length. init's values fill the top rows (when summing
            // from the top) or the bottom rows, and the remaining rows come from current. When
            // init is null, the result is a copy of current.
            float[] data = null;
            int i = 0, ini=0; float corr = 0.0f;

            if (init == null) { init = current; }
            else if (init.Length >= current.Length)
            {
                return init; //No backfill needed.
            }

            data = new float[current.Length];
            if (SumFromTop)
            {
                for (i = 0; i < init.Length; i++)
                {
                    data[i] = init[i];
                }
                // For Profile_Change, the filled rows are shifted so they join init without a
                // step. For example, init [1,2] and current [5,6,7,8] give corr = 6 - 2 = 4 and
                // the result [1,2,3,4].
                if (PlotType == Type.Profile_Change && i > 0)///Shift the offset up if it's a profile change plot.
                {
                    corr = current[i - 1] - init[i - 1];
                }
                for (; i < current.Length; i++)
                {
                    data[i] = current[i] - corr;
                }
            }
            else
            {
                i = data.Length - 1;
                ini = init.Length - 1;
                while (ini >= 0)
                {
                    data[i] = init[ini];
                    ini--;i--;
                }
                // Bottom-aligned example: init [1,2] and current [5,6,7,8] place 1 and 2 in the
                // last rows, then corr = 7 - 1 = 6 fills the top as [-1,0,1,2]. For other plot
                // types, corr stays 0 and raw current values fill the gap.
                if (PlotType == Type.Profile_Change && i < current.Length -1)///Shift the offset up if it's a profile change plot.
                {
                    corr = current[i + 1] - init[0];
                }
                for (; i >= 0; i--)
                {
                    data[i] = current[i] - corr;
                }
            }
            return data;
        }
        public void CopyPlot(Plot plt)
        {
            // Copies settings one at a time; Inst, InitialSurvey and the fonts are shared by
            // reference. Properties not assigned here, such as View, ShowBoringLogLegend and the
            // uncertainty settings, keep this plot's own values.
            AutoIncludes = plt.AutoIncludes;
            BoringLogAlignment = plt.BoringLogAlignment;
            BoringLogAlpha = plt.BoringLogAlpha;
            // Passes through the setter's modulo; a value taken from another Plot is already
            // within 0–100, so it is unchanged.
            BoringLogWidth = plt.BoringLogWidth;
            ChartAutoTitle = plt.ChartAutoTitle;
            ChartTitle = plt.ChartTitle;
            DataAutoScale = plt.DataAutoScale;
            DataAutoTitle = plt.DataAutoTitle;
            DataScaleMax = plt.DataScaleMax;
            DataScaleMin = plt.DataScaleMin;
            DataTitle = plt.DataTitle;
            DataUnitMajor = plt.DataUnitMajor;
            DataUnitMinor = plt.DataUnitMinor;
            DepthAutoScale = plt.DepthAutoScale;
            DepthScaleMax = plt.DepthScaleMax;
            DepthScaleMin = plt.DepthScaleMin;
            DepthTitle = plt.DepthTitle ;
            DepthUnitMajor = plt.DepthUnitMajor ;
            DepthUnitMinor = plt.DepthUnitMinor;
            InitialSurvey = plt.InitialSurvey;
            InitialSurveyID = plt.InitialSurveyID;
            Inst = plt.Inst ;
            IsVertical = plt.IsVertical;
            LegendDefaultLocation = plt.LegendDefaultLocation ;
            LegendFont = plt.LegendFont;
            LegendLocation = plt.LegendLocation ;
            LegendOrientation = plt.LegendOrientation ;
            Location = plt.Location ;
            PlotAxis = plt.PlotAxis ;
            PlotType = plt.PlotType;
            PreferredUnits = plt.PreferredUnits ;
            ReportID = plt.ReportID ;
            ShowAnnotations = plt.ShowAnnotations ;
            ShowBoringLog = plt.ShowBoringLog ;
            ShowElevation = plt.ShowElevation ;
            ShowInitial = plt.ShowInitial ;
            ShowLegendTime = plt.ShowLegendTime ;
            Size = plt.Size ;
            SumFromTop = plt.SumFromTop ;
            TitleFont = plt.TitleFont ;
            UnitsConversion = plt.UnitsConversion ;
            UseBiasShift = plt.UseBiasShift ;
            UseDepthCorrection = plt.UseDepthCorrection ;
            UseDepthOffset = plt.UseDepthOffset ;
            UseOrientation = plt.UseOrientation ;
            UseRotation = plt.UseRotation ;
            UseSensitivity = plt.UseSensitivity ;
            UseSpiral = plt.UseSpiral ;
            UseSurveyOffset = plt.UseSurveyOffset;
            // Annotations, zones and survey selections are copied into this plot's own lists
            // rather than sharing the source lists.
            copyAnnotations(plt);
            copyZones(plt);
            copySurveySelections(plt);
        }
        public void copySurveySelections(Plot plot)
        {
            AutoIncludes = plot.AutoIncludes;
            // Clearing and refilling keeps this plot's own list objects, so both lists must
            // already exist, as both constructors ensure.
            AlwaysExclude.Clear();
            AlwaysInclude.Clear();
            for (int i = 0; i < plot.AlwaysExclude.Count; i++)
            {
                AlwaysExclude.Add(plot.AlwaysExclude[i]);
            }
            for (int i = 0; i < plot.AlwaysInclude.Count; i++)
            {
                AlwaysInclude.Add(plot.AlwaysInclude[i]);
            }

            InitialSurvey = plot.InitialSurvey;
            InitialSurveyID = plot.InitialSurveyID;
            ShowInitial = plot.ShowInitial;
        }
        public void copyAnnotations(Plot plot)
        {
            // Copies the elements into this plot's own list; unlike copyZones, it does not
            // construct new items.
            Annotations.Clear();
            for (int i = 0; i < plot.Annotations.Count; i++)
            {
                Annotations.Add(plot.Annotations[i]);
            }
        }
        public void copyZones(Plot plot)
        {
            Zones.Clear();
            for (int i = 0; i < plot.Zones.Count; i++)
            {
                // Each zone is rebuilt through Zone's copy constructor.
                Zones.Add(new Zone(plot.Zones[i]));
            }
        }
        public void copyScales(Plot plot)
        {
            PreferredUnits = plot.PreferredUnits;
            // Auto scale is switched off so the copied limits and tick intervals are used rather
            // than recalculated.
            DataAutoScale = false;
            DataScaleMax = plot.DataScaleMax;
            DataScaleMin = plot.DataScaleMin;
            DataUnitMajor = plot.DataUnitMajor;
            DataUnitMinor = plot.DataUnitMinor;
            DepthAutoScale = false;
            DepthScaleMax = plot.DepthScaleMax;
            DepthScaleMin = plot.DepthScaleMin;
            DepthUnitMajor = plot.DepthUnitMajor;
            DepthUnitMinor = plot.DepthUnitMinor;
        }
        public void CopyCorrectionSettings(Plot plot)
        {
            // Copies only the eight correction flags. Values such as the orientation angle and
            // depth offset are read from Inst when the plot is generated.
            UseBiasShift = plot.UseBiasShift;
            UseDepthCorrection = plot.UseDepthCorrection;
            UseDepthOffset = plot.UseDepthOffset;
            UseOrientation = plot.UseOrientation;
            UseRotation = plot.UseRotation;
            UseSensitivity = plot.UseSensitivity;
            UseSpiral = plot.UseSpiral;
            UseSurveyOffset = plot.UseSurveyOffset;
        }
        #endregion
        /// <summary>
        /// Needed so plot types in plot collections can be identified.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the chart title, which the default constructor sets to "Profile".
            return ChartTitle;
        }

        /// <summary>
        /// Maximum width of boring log in percent.
        /// </summary>
        private byte mBoringLogWidth = 100;
        /// <summary>
        /// Groups of property names that SetReadonlyAttributes locks together. Each string must
        /// exactly match a property name, because it is used as a lookup key.
        /// </summary>
        private string[] DataScaleProperties = new string[]
                                                {
                                                    "DataScaleMin",
                                                    "DataScaleMax",
                                                    "DataUnitMajor",
                                                    "DataUnitMinor"
                                                };
        private string[] DepthScaleProperties = new string[]
                                                {
                                                    "DepthScaleMin",
                                                    "DepthScaleMax",
                                                    "DepthUnitMajor",
                                                    "DepthUnitMinor"                                          
                                                };
        private string[] AxisLabelProperties = new string[]
                                                {
                                                    "DataTitle",
                                                    "DepthTitle"               
                                                };
        /// <summary>
        /// Locked when ShowBoringLog is false, which is the inverse of the auto-scale groups.
        /// </summary>
        private string[] BoringLogProperties = new string[]
                                                {
                                                    "BoringLogWidth",
                                                    "BoringLogAlignment",
                                                    "BoringLogAlpha",                                                    
                                                };
        /// <summary>
        /// Locked when ShowUncertainty is false.
        /// </summary>
        private string[] UncertaintyProperties = new string[]
                                                {
                                                    "SystematicUncertainty",
                                                    "RandomUncertainty"                          
                                                };
    }
}
