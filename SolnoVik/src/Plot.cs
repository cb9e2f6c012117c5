using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelteVio;

namespace SolnoVik
{
   /// <summary>
   /// Chart settings edited through the property attributes below, plus the code that turns an
   /// instrument's surveys into column data: column 0 holds depths and each further column holds
   /// one survey.
   /// </summary>
   public class Plot
   {
        /// <summary>
        /// Types of Plots to chart.
        /// </summary>
        public enum Type
        {
            Profile_Change = 1,
            Tilt_Change,
            Profile,
            Tilt,
            Checksum,
            Difference_Checksum,
            Time
        }

        /// <summary>
        /// Axes of the inclinometer to plot.
        /// </summary>
        public enum Axis
        {
            /// <summary>
            /// Values start at 1 because GeneratePlotData and GetChecksumData use them as column
            /// offsets past the depth column (A = 1, B = 2). Renumbering changes which series is
            /// plotted.
            /// </summary>
            A = 1,
            B,
            Magnitude,
            Angle
        }

        /// <summary>
        /// Orientation of chart as displayed on the page.
        /// </summary>
        public enum Orientation
        {
            Auto = 0,
            Vertical,
            Horizontal
        }

        /// <summary>
        /// Position of the legend.
        /// </summary>
        public enum Position
        {
            Top = 0,
            Bottom,
            Right,
            Left,
            None
        }

        /// <summary>
        /// Use chart specific unit system regardless of inclinometer/survey units.
        /// </summary>
        public enum ChartUnits
        {
            Auto = 0,
            Metric,
            English
        }

      /// <summary>
      /// Change how the inclinometer is seen by the plot (birds eye top vs front/bottom view)
      /// </summary>
      public enum ViewType 
      {
         Default = 0,
         Top_Polar,
         Top_AB
      }

    private byte mBoringLogWidth = 100;
    /// <summary>
    /// Type of plot this is.
    /// </summary>
    [Category("1. Plot Type"), ReadOnly(false), Browsable(true)]
      [DisplayName("Plot:"), Description("Type of plot to chart")]
      public Type PlotType { get; set; }

      /// <summary>
      /// Inclinometer Axis to plot.
      /// </summary>
      [Category("1. Plot Type"), ReadOnly(false), Browsable(true)]
      [DisplayName("Axis:"), Description("Inclinometer Axis to plot")]
      public Axis PlotAxis { get; set; }

      /// <summary>
      /// This is part of the advanced set, so it is read-only below the Advanced level.
      /// </summary>
      [Category("1. Plot Type"), ReadOnly(false), Browsable(true)]
      [DisplayName("View"), Description("View data from side or top down.")]
      public ViewType View { get; set; }

      /// <summary>
      /// Scale the Value axis to the data.
      /// </summary>
      [Category("2. Data Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Default Scale:"), Description("Automatically set scale for data axis. Setting to false will use manual scales.")]
      public bool DataAutoScale { get; set; }

      /// <summary>
      /// Minimum data scale value (Overwritten if DataAutoScale = true)
      /// </summary>
      [Category("2. Data Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Min:"), Description("Minimum data scale value (Overwritten if DataAutoScale = true)")]
      public double DataScaleMin { get; set; }

      /// <summary>
      /// Maximum data scale value (Overwritten if DataAutoScale = true)
      /// </summary>
      [Category("2. Data Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Max:"), Description("Maximum data scale value (Overwritten if DataAutoScale = true)")]
      public double DataScaleMax { get; set; }

      /// <summary>
      /// Data scale major tick mark interval (manual scaling).
      /// </summary>
      [Category("2. Data Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Major Tic:"), Description("Data scale major tick mark interval (manual scaing)")]
      public double DataUnitMajor { get; set; }

      /// <summary>
      /// Data scale minor tick mark interval (manual scaling).
      /// </summary>
      [Category("2. Data Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Minor Tic:"), Description("Data scale minor tick mark interval (manual scaling)")]
      public double DataUnitMinor { get; set; }


      /// <summary>
      /// Scale the depth axis to the data.
      /// </summary>
      [Category("3. Depth Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Auto Scale:"), Description("Automatically set scale for depth axis. Setting to false will use manual scales.")]
      public bool DepthAutoScale { get; set; }

      /// <summary>
      /// Minimum depth scale value.
      /// </summary>
      [Category("3. Depth Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Min:"), Description("Minimum depth scale value (manual scaling)")]
      public double DepthScaleMin { get; set; }

      /// <summary>
      /// Maximum depth scale value.
      /// </summary>
      [Category("3. Depth Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Max:"), Description("Maximum depth scale value (manual scaling)")]
      public double DepthScaleMax { get; set; }

      /// <summary>
      /// Depth scale major tick mark interval.
      /// </summary>
      [Category("3. Depth Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Major Tic:"), Description("Depth scale major tick mark interval (manual scaing)")]
      public double DepthUnitMajor { get; set; }

      /// <summary>
      /// Depth scale minor tick mark interval.
      /// </summary>
      [Category("3. Depth Scale"), ReadOnly(false), Browsable(true)]
      [DisplayName("Minor Tic:"), Description("Depth scale minor tick mark interval (manual scaling)")]
      public double DepthUnitMinor { get; set; }


      /// <summary>
      /// Show the survey time after the date in the legend.
      /// </summary>
      [Category("4. Legend"), ReadOnly(false), Browsable(true)]
      [DisplayName("Include Time:"), Description("Show Survey Time after date in legend.")]
      public bool ShowLegendTime { get; set; }

      /// <summary>
      /// Legend Placement
      /// </summary>
      [Category("4. Legend"), ReadOnly(false), Browsable(true)]
      [DisplayName("Placement:"), Description("Default legend location.")]
      public Position LegendDefaultLocation { get; set; }

      /// <summary>
      /// Set the upper left corner of the legend
      /// </summary>
      [Category("4. Legend"), ReadOnly(false), Browsable(true)]
      [DisplayName("Fine Placement:"), Description("Location of the top left corner of the legend on the chart.")]
      public Point LegendLocation { get; set; }

      /// <summary>
      /// Legend Layout
      /// </summary>
      [Category("4. Legend"), ReadOnly(false), Browsable(true)]
      [DisplayName("Orientation:"), Description("How the chart series are listed in the legend.")]
      public Orientation LegendOrientation { get; set; }

      /// <summary>
      /// Font to use for legends.
      /// </summary>
      [Category("4. Legend"), ReadOnly(false), Browsable(true)]
      [DisplayName("Font:"), Description("The font to use for chart legends.")]
      public Font LegendFont { get; set; }

      /// <summary>
      /// Automatically generate chart title.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Default Title:"), Description("Automatically generate chart title")]
      public bool ChartAutoTitle { get; set; }

      /// <summary>
      /// Chart Title for display on the plot.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Title:"), Description("Chart title to display. (Overwritten if Chart Auto Title = true)")]
      public string ChartTitle { get; set; }

      /// <summary>
      /// Font to use for chart title.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Title Font:"), Description("Font to use for chart title")]
      public Font TitleFont { get; set; }

      /// <summary>
      /// Whether or not the data axis title should be automatically generated.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Default Labels:"), Description("Automatically generate axis labels.")]
      public bool DataAutoTitle { get; set; }

      /// <summary>
      /// Value Title for display on the plot.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Data Label:"), Description("Data axis title to display. (Overwritten if AutoDataTitle = true)")]
      public string DataTitle { get; set; }

      /// <summary>
      /// Depth Axis Title.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Depth Label:"), Description("Depth Axis Title")]
      public string DepthTitle { get; set; }

      /// <summary>
      /// Font to use for axis labels.
      /// </summary>
      [Category("5. Labels"), ReadOnly(false), Browsable(true)]
      [DisplayName("Label Font:"), Description("Font to use for axis titles")]
      public Font AxisFont { get; set; }

      /// <summary>
      /// Whether or not we should include the initial survey
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Plot Initial Survey:"), Description("Always show Initial Survey on plot.")]
      public bool ShowInitial { get; set; }

      /// <summary>
      /// Display elevations on the depth axis
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Use Elevations"), Description("Display elevations instead of depth, relative to the elevation specified in the Inclinometer header.")]
      public bool ShowElevation { get; set; }

      /// <summary>
      /// Change where plot starts, plot all data from top to bottom.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Sum From Top:"), Description("Reference cumulative plots to top when true.")]
      public bool SumFromTop { get; set; }

      /// <summary>
      /// Factor in the depth offset - the "stickup" part.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Apply Stickup:"), Description("Apply an offset to the depth. (stickup)")]
      public bool UseDepthOffset { get; set; }

      /// <summary>
      /// Correct tilt by depth interval while plotting.  This will help adjust a late or early depth measurement.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Auto Depth-Adjust:"), Description("Adjust plotted depths to bottom of probe.")]
      public bool UseDepthCorrection { get; set; }

      /// <summary>
      /// Generate chart units regardless of what units the survey/inclinometer specifies.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Plot Units:"), Description("Use the specified system of units regardless of what depth units were used to record the Survey.")]
      public ChartUnits PreferredUnits { get; set; }

      /// <summary>
      /// Size of the chart as per cent of the page.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Size%:"), Description("Size of the chart as per cent of the page.")]
      public Size Size { get; set; }

      /// <summary>
      /// Location of the top, left corner of the chart as % of page.
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Position %:"), Description("Location of the top, left corner of the chart as % of page.")]
      public Point Location { get; set; }

   /// <summary>
   /// While this is false, SetReadonlyAttributes locks the two error settings below it.
   /// </summary>
   [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
   [DisplayName("Show Accuracy"), Description("Draws lines showing field accuracy of inclinometers.")]
   public bool ShowUncertainty { get; set; }

   [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
   [DisplayName(" Systematic Error"), Description("Amount of systematic uncertainty per interval.  e.g. error(mm) / interval(mm)")]
   public float SystematicUncertainty { get; set; }

   [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
   [DisplayName(" Random Error"), Description("Amount of random uncertainty per interval.  e.g. error(mm) / interval(mm)")]
   public float RandomUncertainty { get; set; }

      /// <summary>
      /// Whether or not the depth scale is displayed vertical (true) or horizontal (false).
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(true)]
      [DisplayName("Vertical Depths:"), Description("Plot depths on vertical axis when true, plot depths on horizontal axis when false.")]
      public bool IsVertical { get; set; }

      /// <summary>
      /// Apply Bias-Shift corrections to sensor readings.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Bias Shift:"), Description("Correct for sensor offset")]
      public bool UseBiasShift { get; set; }

      /// <summary>
      /// Apply rotation corrections when plotting.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Rotation:"), Description("Correct for sensor rotation")]
      public bool UseRotation { get; set; }

      /// <summary>
      /// Apply sensitivity corrections when plotting.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Sensitivity:"), Description("Correct for sensor sensitivity")]
      public bool UseSensitivity { get; set; }

      /// <summary>
      /// Apply Survey Offsets when plotting.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Translation:"), Description("Apply Surveyed movement to top of casing")]
      public bool UseSurveyOffset { get; set; }

      /// <summary>
      /// Apply Orientation corrections when plotting.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Orientation:"), Description("Correct for casing orientation")]
      public bool UseOrientation { get; set; }

      /// <summary>
      /// Apply any expanded spiral surveys to the readings.
      /// </summary>
      [Category("7. Enable Corrections"), ReadOnly(false), Browsable(true)]
      [DisplayName("Spiral:"), Description("Correct for casing spiral. (Uses the most recent expanded spiral survey.)")]
      public bool UseSpiral { get; set; }

      /// <summary>
      /// Indicate whether or not a boring log exists and should be plotted.
      /// </summary>
      [Category("8. Boring Log"), ReadOnly(false), Browsable(true)]
      [DisplayName("Display:"), Description("Show Boring log if it exists.")]
      public bool ShowBoringLog { get; set; }

      /// <summary>
      /// Show boring log zones in the legend
      /// </summary>
      [Category("8. Boring Log"), ReadOnly(false), Browsable(true)]
      [DisplayName("Show in Legend:"), Description("Show Boring log zone labels in the legend.")]
      public bool ShowBoringLogLegend { get; set; }

      /// <summary>
      /// Width of the boring log pattern to display.
      /// </summary>
      [Category("8. Boring Log"), ReadOnly(false), Browsable(true)]
      [DisplayName("Width %:"), Description("Width of the boring log pattern displayed on the chart. (0 - 100%.")]
      public byte BoringLogWidth 
      { 
        get 
        { 
          return mBoringLogWidth; 
        } 
        set 
        { 
          // Values wrap rather than clamp. 0 to 100 pass through unchanged, 150 becomes 49, and
          // 255 becomes 53.
          mBoringLogWidth = (byte)(value % 101);
        } 
      }

      /// <summary>
      /// Location of the boring log pattern on the chart (left, center, right)
      /// </summary>
      [Category("8. Boring Log"), ReadOnly(false), Browsable(true)]
      [DisplayName("Position:"), Description("Position where the Boring log is displayed on the chart.")]
      public HorizontalAlignment BoringLogAlignment { get; set; }

      /// <summary>
      /// Transparency of the boring log pattern.
      /// </summary>
      [Category("8. Boring Log"), ReadOnly(false), Browsable(true)]
      [DisplayName("Transparency"), Description("Transparency of the boring log pattern. (0 = transparent, 255 = Opaque)")]
      public byte BoringLogAlpha { get; set; }

      /// <summary>
      /// Whether or not to display Annotations on this Plot.
      /// </summary>
      [Category("Misc"), ReadOnly(false), Browsable(false)]
      [DisplayName("Show Annotations:"), Description("Whether or not to display Annotations on this Plot.")]
      public bool ShowAnnotations { get; set; }

      /// <summary>
      /// List of Annotations to display on this Plot.
      /// </summary>
      [Category("Misc"), ReadOnly(false), Browsable(false)]
      [DisplayName("Annotations:"), Description("Collection of Annotations displayed on this Plot.")]
      public List<Annotation> Annotations { get; set; }

      /// <summary>
      /// Survey Index location
      /// </summary>
      [Browsable(false)]
      public int InitialSurveyID { get; set; }

      /// <summary>
      /// Initial survey for change plots
      /// </summary>
      [Category("Misc"), ReadOnly(true), Browsable(false)]
      [DisplayName("Initial:"), Description("Initial survey for change plots")]
      public Survey InitialSurvey { get; set; }

      /// <summary>
      /// Number of recent surveys to include
      /// </summary>
      [Category("Misc"), ReadOnly(false), Browsable(false)]
      [DisplayName("Auto Include:"), Description("Number of recent surveys to include.")]
      public byte AutoIncludes { get; set; }

      /// <summary>
      /// Inclinometer to plot
      /// </summary>
      [Category("6. Plot Options"), ReadOnly(false), Browsable(false)]
      [DisplayName("Inclinometer:"), Description("The Inclinometer to plot.")]
      public Inclinometer Inst { get; set; }

      /// <summary>
      /// Depth zones associated with this plot.
      /// </summary>
      [Category("Zones"), ReadOnly(false), Browsable(false)]
      [DisplayName("Depth Zones:"), Description("List of depth zones used in time plot.")]
      public List<Zone> Zones { get; set; }
   
      /// <summary>
      /// Surveys used in time series calculations.
      /// </summary>
      [Browsable(false)]
      public List<Survey> SelectedSurveys;

      /// <summary>
      /// Conversion factor from depth units to displayed data units.
      /// </summary>
      [DisplayName("Units Conversion"), Description("Conversion factor from depth units to displayed data units.")]
      [Browsable(false)]
      public double UnitsConversion { get; set; }

      /// <summary>
      /// Surveys to always include.
      /// </summary>
      [Browsable(false)]
      public List<int> AlwaysInclude;

      /// <summary>
      /// Surveys to always exclude.
      /// </summary>
      [Browsable(false)]
      public List<int> AlwaysExclude;

      /// <summary>
      /// Plot ID in the database.
      /// </summary>
      [Browsable(false)]
      public int PlotID { get; set; }

      /// <summary>
      /// ID of the report this plot is associated with.
      /// </summary>
      [Browsable(false)]
      public int ReportID { get; set; }

      /// <summary>
      /// Names of the plot data columns.
      /// </summary>
      [Browsable(false)]
      public string[] ColumnNames;

      /// <summary>
      /// Column oriented plot data.  Index[0] is depth.
      /// </summary>
      [Browsable(false)]
      public Double[][] Columns;

      /// <summary>
      /// The framework's private fields behind ReadOnlyAttribute.IsReadOnly and
      /// BrowsableAttribute.Browsable; Mono names them as auto-property backing fields.
      /// </summary>
      internal static readonly string ReadOnlyField = typeof(ReadOnlyAttribute).GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) != null ? "isReadOnly" : "<IsReadOnly>k__BackingField";
      internal static readonly string BrowsableField = typeof(BrowsableAttribute).GetField("browsable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) != null ? "browsable" : "<Browsable>k__BackingField";

      /// <summary>
      /// Keep these strings in step with the property names. A renamed property makes
      /// SetLicensedAttributes throw on every construction below the Advanced level.
      /// </summary>
      private static string[] AdvancedProperties = {
 "PlotType", "PlotAxis", "ShowInitial", "AutoIncludes", "ShowLegendTime", "LegendDefaultLocation", "LegendLocation",
 "LegendOrientation", "LegendFont", "PreferredUnits", "UseDepthOffset", "UseDepthCorrection", "Size", "Location", "IsVertical",
 "UseBiasShift", "UseRotation", "UseSensitivity", "UseSurveyOffset", "UseOrientation", "UseSpiral", "ShowBoringLog",
 "ShowBoringLogLegend",  "Zones", "ShowAnnotations", "Annotations", "ShowUncertainty", "SystematicUncertainty", "RandomUncertainty", "View"
};

    //Names of the properties to hide
    private string[] DataScaleProperties = { "DataScaleMin", "DataScaleMax", "DataUnitMajor", "DataUnitMinor" };
    //Names of the properties to hide
    private string[] DepthScaleProperties = { "DepthScaleMin", "DepthScaleMax", "DepthUnitMajor", "DepthUnitMinor" };
    //Names of the properties to hide
    private string[] AxisLabelProperties = { "DataTitle", "DepthTitle" };
    //Names of the properties to hide.
    private string[] BoringLogProperties = { "BoringLogWidth", "BoringLogAlignment", "BoringLogAlpha" };

   private string[] UncertaintyProperties = { "SystematicUncertainty", "RandomUncertainty" };

      public Plot()
      {
            PlotType = Type.Profile;
            PlotAxis = Axis.A;
            ChartAutoTitle = true;
            ChartTitle = PlotType.ToString();
            LegendDefaultLocation = Position.Top;
            LegendLocation = new Point(-1, -1);
            PreferredUnits = ChartUnits.Auto;
            DepthTitle = "Depth";
            DepthAutoScale = true;
            DataAutoTitle = true;
            DataTitle = PlotType.ToString();
            DataAutoScale = true;
            IsVertical = (PlotType == Type.Time) ? false : true;
            Zones = new List<Zone>();
            Annotations = new List<Annotation>();
            View = ViewType.Default;
            ShowBoringLog = false;
            BoringLogAlpha = 100;
            BoringLogWidth = 100;
            ShowBoringLogLegend = true;
            ShowInitial = true;
            SumFromTop = false;
            AutoIncludes = 2;
            AlwaysInclude = new List<int>();
            AlwaysExclude = new List<int>();
            UseDepthOffset = false;
            ShowElevation = false;
            UseOrientation = false;
            UseSpiral = false;
            UseDepthCorrection = false;
            UnitsConversion = 1000;
            UseRotation = false;
            UseBiasShift = false;
            UseSensitivity = false;
            UseSurveyOffset = false;

          ShowUncertainty = false;
          // Stored as a ratio of error to interval, so 220 per million gives 0.22 mm over a 1000
          // mm interval.
          SystematicUncertainty = 220f / 1000000f;
          RandomUncertainty = 320f / 1000000f;

         // The registry is read on every construction below the Advanced level.
         SetLicensedAttributes();
      }

      /// <summary>
      /// inst must not be null. InitialSurveyID becomes the first survey in the instrument's
      /// current order, or stays 0 when there are none.
      /// </summary>
      public Plot(Inclinometer inst, Type plotType, Axis axis, ViewType view = ViewType.Default) : this()
      {
         ChartTitle = plotType.ToString();

         Inst = inst;
         PlotType = plotType;
         PlotAxis = axis;
         IsVertical = (PlotType == Type.Time) ? false : true;

         Zones = new List<Zone>();
         if (inst.Surveys.Count > 0)
         {
            InitialSurveyID = inst.Surveys[0].SurveyID;
         }

         //Checksums are generated coming from the firmware so no need
         //to convert into mm.
         if (PlotType == Type.Difference_Checksum || PlotType == Type.Checksum)
         {
            UnitsConversion = 1;
         }
         else
         {
            UnitsConversion = (inst.DepthUnits == Inclinometer.MeasurementUnits.Feet) ? 12 : 1000;
         }

         if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
         {
            UnitsConversion = 12;
            DepthTitle = (ShowElevation) ? "Elevation (Feet)" : "Depth (Feet)";
            DataTitle = PlotType + " (inches)";
         }
         else
         {
            UnitsConversion = 1000;
            DepthTitle = (ShowElevation) ? "Elevation (Meters)" : "Depth (Meters)";
            DataTitle = PlotType + " (mm)";
         }

         // Time plots show dates on this axis.
         if (PlotType == Type.Time) { DepthTitle = "Time (Date)"; }

         View = view;
      }

      /// <summary>
      /// Set relevant attributes based on SolnoVik Version.
      /// </summary>
      private void SetLicensedAttributes()
      {
         // Advanced licences keep the attributes as declared. At other levels every advanced
         // property becomes read-only, and it is shown or hidden according to the registry
         // setting.
         if (DigiLicense.LicensedAs != DigiLicense.Level.Advanced)
         {
            // The HideAdvancedMenus RegValue only applies if the software is 
            // licensed at the Basic or Professional levels.
            bool visible = true;

            RegistrySettings SolnoVikSettings = new RegistrySettings();

            object hide = SolnoVikSettings.GetAttribute("HideAdvancedMenus");

            if (hide != null)
            {
               // The match is case-sensitive. A value whose text is "True" leaves the advanced
               // properties visible; only text containing lowercase "true" hides them.
               visible = !hide.ToString().Contains("true");
            }

            PropertyDescriptorCollection attributes = TypeDescriptor.GetProperties(this);

            // Every name here must match a public property. An unknown name gives null from the
            // collection and the constructor throws.
            foreach (string name in AdvancedProperties)
            {
               // The attribute objects come from the type's cached metadata, so this change
               // applies to every Plot in the process, not only this instance. It stays in place
               // until something writes it again.
               ReadOnlyAttribute roAttribute = (ReadOnlyAttribute)(attributes[name].Attributes[typeof(ReadOnlyAttribute)]);
               BrowsableAttribute browsableAttribute = (BrowsableAttribute)(attributes[name].Attributes[typeof(BrowsableAttribute)]);
               // Each listed property must declare its own ReadOnly and Browsable attributes. If
               // one is missing, the collection returns the shared default attribute, and this
               // write would change it for every property that relies on that default.
               roAttribute.GetType().GetField(ReadOnlyField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(roAttribute, true);
               browsableAttribute.GetType().GetField(BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(browsableAttribute, visible);
            }
         }
      }

      /// <summary>
      /// Update any read only attributes.
      /// </summary>
      public void SetReadonlyAttributes()
      {
         //Get all the Attributes of the Plot Class
         PropertyDescriptorCollection attributes = TypeDescriptor.GetProperties(this.GetType());

         // These writes act on attribute objects shared by the whole type. They must be reapplied
         // whenever this plot's flags change or another Plot is shown in the grid, because the
         // last call sets the state for all plots.
         System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

         ReadOnlyAttribute attributeReadOnly = null;

         //Override the attributes on Chart Title
         attributeReadOnly = ((ReadOnlyAttribute)attributes["ChartTitle"].Attributes[typeof(ReadOnlyAttribute)]);

         //Set isReadOnly field using reflection
         attributeReadOnly.GetType().GetField(ReadOnlyField,System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(attributeReadOnly, ChartAutoTitle);

         //Override the attributes on Data Scale
         foreach (string prop in DataScaleProperties)
         {
            attributeReadOnly = ((ReadOnlyAttribute)attributes[prop].Attributes[typeof(ReadOnlyAttribute)]);
            attributeReadOnly.GetType().GetField(ReadOnlyField, flags).SetValue(attributeReadOnly, DataAutoScale);
         }
         //Override the attributes on Depth Scale
         foreach (string prop in DepthScaleProperties)
         {
            attributeReadOnly = ((ReadOnlyAttribute)attributes[prop].Attributes[typeof(ReadOnlyAttribute)]);
            attributeReadOnly.GetType().GetField(ReadOnlyField, flags).SetValue(attributeReadOnly, DepthAutoScale);
         }
         //Override the attributes on AxisLabels
         foreach (string prop in AxisLabelProperties)
         {
            attributeReadOnly = ((ReadOnlyAttribute)attributes[prop].Attributes[typeof(ReadOnlyAttribute)]);
            attributeReadOnly.GetType().GetField(ReadOnlyField, flags).SetValue(attributeReadOnly, DataAutoTitle);
         }
         //Override the attributes on BoringLog stuff
         foreach (string prop in BoringLogProperties)
         {
            // Boring log and uncertainty settings are locked while their feature is off, and scale
            // and label settings are locked while their Auto flag is on.
            attributeReadOnly = ((ReadOnlyAttribute)attributes[prop].Attributes[typeof(ReadOnlyAttribute)]);
            attributeReadOnly.GetType().GetField(ReadOnlyField, flags).SetValue(attributeReadOnly, !ShowBoringLog);
         }
         foreach (string prop in UncertaintyProperties)
         {
            attributeReadOnly = ((ReadOnlyAttribute)attributes[prop].Attributes[typeof(ReadOnlyAttribute)]);
            attributeReadOnly.GetType().GetField(ReadOnlyField, flags).SetValue(attributeReadOnly, !ShowUncertainty);
         }
      }

      public float[][] GeneratePlotData()
      {
            int loop = 0;
            // This is the column offset of the chosen axis within a block returned by Calculate.
            // With plotIndex 5, axis A reads column 6 and B reads column 7; tilt plots read
            // columns 1 and 2.
            int dataIndex = (int)PlotAxis;
            int maxLength = 0;
            float initialAngle = 0;
            float[] maxData = null;
            float[] initData = null;
            int plotIndex = 0;
            Survey SpiralSurvey = null;
            double conversionFactor = 1;

            //Check Units
            if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet && PreferredUnits == ChartUnits.Metric)
            {
               conversionFactor = 0.3048;
               UnitsConversion = 1000;
            }
            else if (Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters && PreferredUnits == ChartUnits.English)
            {
               conversionFactor = 3.28083;
               UnitsConversion = 12;
            }
            else
            {
               conversionFactor = 1;
               UnitsConversion = (Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet) ? 12 : 1000;
            }



            //Clear out anny legacy data or filter selections.
            SelectedSurveys = GetSurveysToPlot();

            if (SelectedSurveys.Count < 1) { throw new InvalidOperationException("GeneratePlotData(): No surveys to plot"); }

            float[][] tempData = null;
            // Column 0 is the depth axis and column k holds the k-th selected survey in sorted
            // order, hence Count + 1 columns.
            float[][] finalData = new float[SelectedSurveys.Count + 1][];
            ColumnNames = new string[SelectedSurveys.Count + 1];
            ColumnNames[0] = (ShowElevation) ? "Elevation" : "Depth";

            if (PlotType == Type.Time)
            {
                ColumnNames[0] = (ShowLegendTime) ? "DateTime" : "Date";
            }


            //Checksums store as 40 short integers.  The first contains the depth.
            //these are calculated in the instruments firmware so there is no adjustment
            //for orientation/biasshift/rotation/etc...
            if (PlotType == Type.Checksum || PlotType == Type.Difference_Checksum)
            {
                if (PlotAxis == Axis.Angle || PlotAxis == Axis.Magnitude)
                {
                    throw new InvalidOperationException("Cannot calculate checksums on vectors.");
                }

                finalData = GetChecksumData();
            }
            else if ((PlotType == Type.Profile_Change || PlotType == Type.Tilt_Change || PlotType == Type.Time) &&
                     (PlotAxis == Axis.Angle || PlotAxis == Axis.Magnitude))
            {
                finalData = GetChangeVectorData(conversionFactor);
            }
            else
            {
               //The plot is a calculated axis dataset.
               //Make sure to adjust the max/min lengths and increment position
               //down 5 columns for profile data.

               //Apply orientation and spiral corrections if requested.
               if (UseOrientation)
               {
                  initialAngle = Inst.OrientationCorrection;
               }
               if (UseSpiral)
               {
                  // This scans Inst.Surveys, which GetSurveysToPlot has just sorted, from the end
                  // and keeps the first spiral survey found, so the last one in sort order is
                  // used.
                  for (int i = Inst.Surveys.Count - 1; i >= 0; i--)
                  {
                     if (Inst.Surveys[i].SurveyType == Survey.SensorType.Spiral)
                     {
                         SpiralSurvey = Inst.Surveys[i];
                        break;
                     }
                  }
               }


               // Profile, profile change and time plots read the block that starts at column 5 of
               // the Calculate result; tilt plots read the block at column 0. The first column of
               // each block holds depths.
               if (PlotType == Type.Profile || PlotType == Type.Profile_Change || PlotType == Type.Time) { plotIndex = 5; }


               //Generate the data.
               foreach (Survey aSurvey in SelectedSurveys)
               {
                  loop++;

                  tempData = aSurvey.Calculate(UnitsConversion, UseSensitivity,
                            UseBiasShift, UseRotation, initialAngle, UseSurveyOffset, SumFromTop, SpiralSurvey, conversionFactor);

                  if (maxData == null || maxData.Length < tempData[plotIndex].Length) { maxData = tempData[plotIndex]; }
                  // initData is a copy of the longest series seen so far, extended by
                  // BackFillData. This gives change plots a reference value at every depth of the
                  // longest survey.
                  if (initData == null || initData.Length < tempData[plotIndex + dataIndex].Length) { initData = BackFillData(initData, tempData[plotIndex + dataIndex]); }

                  // The depth column is the longest survey's, so every value has a depth.
                  finalData[0] = maxData;

                  finalData[loop] = tempData[plotIndex + dataIndex];

                  ColumnNames[loop] = (ShowLegendTime) ? aSurvey.SurveyDateTime.ToString() : aSurvey.SurveyDateTime.ToShortDateString();

                  maxLength = (maxLength > tempData[plotIndex].Length) ? maxLength : tempData[plotIndex].Length;
               }

                //The cumulative plots require the initial survey data (from above).
                if (PlotType == Type.Profile_Change || PlotType == Type.Tilt_Change || PlotType == Type.Time) { finalData = GetChangeData(initData, finalData); }
            }

            //Adjust depth axis for offsets if needed.
            if ((UseDepthOffset || ShowElevation || UseDepthCorrection))
            {
               float DepthOffset = 0;
               float DepthCorrection = 0;
               // Elevation, offset and correction are converted with the same factor as the depths
               // and rounded to 2 decimals, so all of them share the charted units.
               float elevation = (float)Math.Round((Inst.Elevation * conversionFactor), 2);

               if (UseDepthOffset)
               {
                  DepthOffset = (float)Math.Round(Inst.DepthOffset * conversionFactor, 2);
               }
               if (UseDepthCorrection)
               {
                  // Half a depth interval moves each reading to the bottom of the probe, and the
                  // sign flips when summing from the top. For example, an interval of 0.5 gives
                  // 0.25, or -0.25 with SumFromTop.
                  DepthCorrection = (SumFromTop == true) ? Inst.DepthInterval / -2 : Inst.DepthInterval / 2; //Round up to the bottom of the probe.
               }
               // Elevations run opposite to depths, so the correction changes sign here before it
               // is converted.
               if (ShowElevation) { DepthCorrection *= -1; }
               DepthCorrection = (float)Math.Round(DepthCorrection * conversionFactor, 2);

               for (int loop2 = 0; loop2 < finalData[0].Length; loop2++)
               {
                  if (ShowElevation)
                  {
                     // Elevation mode computes elevation - depth + offset - correction. With
                     // elevation 100, depth 10, offset 1 and interval 0.5 (correction -0.25 after
                     // the flip), the result is 100 - 10 + 1 + 0.25 = 91.25. Depth mode with the
                     // same values gives 10 - 1 - 0.25 = 8.75.
                     finalData[0][loop2] = elevation - finalData[0][loop2];
                     finalData[0][loop2] += DepthOffset;
                     finalData[0][loop2] -= DepthCorrection;
                  }
                  else
                  {
                     finalData[0][loop2] -= DepthOffset;
                     finalData[0][loop2] -= DepthCorrection;
                  }
               }
            }

            return finalData;
      }

      /// <summary>
      /// Get checksum data.
      /// </summary>
      /// <returns>Array of checksums.</returns>
      private float[][] GetChecksumData()
      {
          // plotIndex doubles as the output column, starting at 1 after the depth column.
          int plotIndex = 1;
          float[] maxData = null, initData = null;
          float[][] tempData = null;
          float[][] finalData = new float[SelectedSurveys.Count + 1][];


          foreach (Survey aSurvey in SelectedSurveys)
          {
              // Column 0 of the result holds depths, and the axis columns follow in PlotAxis
              // order.
              tempData = aSurvey.GetChecksums(Inst.DisplayUnits, Inst.DepthInterval);
              finalData[0] = tempData[0];
              finalData[plotIndex] = tempData[(int)PlotAxis];

              // initData grows whenever a longer survey appears, so it is always at least as long
              // as the series being differenced below.
              if (maxData == null || maxData.Length < tempData[(int)PlotAxis].Length)
              {
                  maxData = tempData[0];
                  initData = BackFillData(initData, tempData[(int)PlotAxis]);
              }

              if (PlotType == Type.Difference_Checksum)
              {
                  for (int col = 0; col < finalData[plotIndex].Length; col++)
                  {
                      // Checksum differences are aligned by index from the top, unlike
                      // GetChangeData, which aligns from the bottom unless SumFromTop is set. The
                      // first survey in sort order differences to all zeros.
                      finalData[plotIndex][col] -= initData[col];
                  }
              }

              ColumnNames[plotIndex] = (ShowLegendTime) ? aSurvey.SurveyDateTime.ToString() : aSurvey.SurveyDateTime.ToShortDateString();
              plotIndex++;
            }

            //Convert Depths to the specified units - The checksums don't store units, so they have preset units
            if (PreferredUnits == ChartUnits.English && Inst.DepthUnits == Inclinometer.MeasurementUnits.Meters)
            {
                //Convert from Meters to Feet.
                for (int i = 0; i < finalData[0].Length; i++)
                {
                    // Only depths are converted; checksum values keep the units they were
                    // generated in. For example, 10 m becomes 32.81 ft.
                    finalData[0][i] = (float)Math.Round(finalData[0][i] * 3.28083, 2);
                }
            }
            else if (PreferredUnits == ChartUnits.Metric && Inst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
            {
                //Convert from Feet to Meters.
                for (int i = 0; i < finalData[0].Length; i++)
                {
                    // For example, 10 ft becomes 3.05 m.
                    finalData[0][i] = (float)Math.Round(finalData[0][i] * 0.3048, 2);
                }
            }

            return finalData;
      }

      /// <summary>
      /// Calculate difference plots
      /// </summary>
      /// <param name="initData">Initial data set</param>
      /// <param name="allData">All data</param>
      /// <returns>Diff data</returns>
      private float[][] GetChangeData(float[] initData, float[][] allData)
      {
            int maxLength = 0;

            SelectedSurveys = GetSurveysToPlot();

            if (SelectedSurveys.Count < 1) { throw new System.OperationCanceledException("GeneratePlotData(): No surveys to plot"); }
            // allData includes the depth column, so fewer than 3 columns means fewer than two
            // surveys. The loop below starts at column 2 because column 1 is the reference survey,
            // which is zeroed after the loop.
            if (allData.Length < 3) { throw new System.OperationCanceledException("GeneratePlotData(): Not enough surveys selected to plot Change"); }


            //Loop through each survey
            for (int survey = 2; survey < allData.Length; survey++)
            {
               // Below the Advanced level, every survey must have as many readings as the depth
               // column. Advanced licences handle unequal lengths through the alignment below.
               if(allData[survey].Length != allData[0].Length && DigiLicense.LicensedAs != DigiLicense.Level.Advanced)
               {
                   throw new System.OperationCanceledException("GeneratePlotData(): Basic version cannot calculate change on surveys of different length.");
               }

               // This bound is used only by the top-aligned branch. The reference is at least as
               // long as any survey, so the survey's own length is the real limit.
               maxLength = (allData[0].Length < allData[survey].Length) ? allData[0].Length : allData[survey].Length;

                if (SumFromTop)
                {
                    //Loop through all depth points
                    for (int i = 0; i < maxLength; i++)
                    {
                        allData[survey][i] -= initData[i];
                    }
                }
                else
                {
                    float endVal = 0;
                    int initPos = initData.Length - 1;
                    int sidePos = allData[survey].Length - 1;
                    //cut off the end of the bottom survey

                    if (SelectedSurveys[survey - 1].CutAtBottom)
                    {
                        // With CutAtBottom and a survey shorter than the reference, the survey's
                        // last reading becomes zero and the reference is re-based at that index.
                        // For example, with a reference of length 10 and a survey of length 8:
                        // survey[7] = 0, endVal = init[7], then survey[6] -= init[6] - init[7],
                        // and so on upward.
                        if (initPos > sidePos)
                        {
                            allData[survey][sidePos] = 0;

                            initPos = sidePos;
                            endVal = initData[sidePos];
                            initPos--;
                            sidePos--;
                        }
                    }

                    // Without the cut, the two series are aligned at their last readings. With
                    // lengths 10 and 8, survey[7] takes init[9] and survey[0] takes init[2]; the
                    // reference's top two readings go unused.
                    while (initPos >= 0 && sidePos >= 0)
                    {
                        // Angle differences are folded into -180..180. For example, 10 - 350 =
                        // -340 becomes 20.
                        allData[survey][sidePos] -= initData[initPos] - endVal;

                        //Correct top end of casing due to rotation.
                        if (PlotAxis == Axis.Angle)
                        {
                            //Correct angles that "wrapped around".
                            if (allData[survey][sidePos] > 180) { allData[survey][sidePos] -= 360; }
                            else if (allData[survey][sidePos] < -180) { allData[survey][sidePos] += 360; }
                        }

                        initPos--;
                        sidePos--;
                    }
                }
            }

            //Set first survey to 0 so Excel doesn't get confused when charting multiple plots.
            allData[1] = new float[allData[1].Length];

            return allData;
      }

      /// <summary>
      /// Calculates the angle or magnitude of change vectors.
      /// </summary>
      /// <param name="DepthConversion">Conversion factor for depth units.</param>
      /// <returns>Angle or magnitude change data.</returns>
      private float[][] GetChangeVectorData(double DepthConversion = 1)
      {
            int survey = 0;
            float[] maxData = null;
            float[] initDataX = null;
            float[] initDataY = null;
            float orientationCorrection = 0;
            Survey SpiralSurvey = null;
            float[][] tempData = null;
            float[][] finalDataX = new float[SelectedSurveys.Count + 1][];
            float[][] finalDataY = new float[SelectedSurveys.Count + 1][];
            float[][] finalData = new float[SelectedSurveys.Count + 1][];
            float[][] finalMag = new float[SelectedSurveys.Count + 1][];

            ColumnNames = new string[SelectedSurveys.Count + 1];
            ColumnNames[0] = (ShowElevation) ? "Elevation" : "Depth";

            int useTime = 0;
            // Tilt_Change reads the block at column 0, while time and profile change read the
            // block at column 5. X is the next column and Y the one after it.
            if (PlotType == Type.Time || PlotType == Type.Profile_Change) { useTime = 5; }

            if (SelectedSurveys.Count < 2) { throw new System.OperationCanceledException("GetChangeVectors(): Need to select at least 2 surveys to plot Change"); }

            //Apply orientation and spiral corrections if requested.
            if (UseOrientation)
            {
               orientationCorrection = Inst.OrientationCorrection;
            }
            if (UseSpiral)
            {
               // Only spiral surveys inside SelectedSurveys are considered here, and the last one
               // wins. GeneratePlotData searches all of Inst.Surveys instead.
               foreach (Survey aSurvey in SelectedSurveys)
               {
                  if (aSurvey.SurveyType == Survey.SensorType.Spiral)
                  {
                      SpiralSurvey = aSurvey;
                  }
               }
            }


            //Get data
            foreach (Survey aSurvey in SelectedSurveys)
            {
               survey++;

               tempData = aSurvey.Calculate(UnitsConversion, UseSensitivity,
                  UseBiasShift, UseRotation, orientationCorrection, UseSurveyOffset, SumFromTop, SpiralSurvey, DepthConversion);

               if (maxData == null || maxData.Length < tempData[useTime].Length) { maxData = tempData[useTime]; }
               // The X and Y references are extended together, keyed on the X length, so both stay
               // the same length.
               if (initDataX == null || initDataX.Length < tempData[useTime+1].Length)
               {
                     initDataX = BackFillData(initDataX, tempData[useTime + 1]);
                     initDataY = BackFillData(initDataY, tempData[useTime + 2]);
               }

               // All four outputs share one depth array, so a change to any depth column shows in
               // all of them.
               finalDataX[0] = finalDataY[0] = finalData[0] = finalMag[0] = tempData[useTime];

               //X Axis: Survey Series
               finalDataX[survey] = tempData[useTime+1];

               //Y Axis: Survey Series
               finalDataY[survey] = tempData[useTime+2];

               //Column name
               ColumnNames[survey] = (ShowLegendTime) ? aSurvey.SurveyDateTime.ToString() : aSurvey.SurveyDateTime.ToShortDateString();
            }

            if (finalDataX.Length < 3) { throw new System.OperationCanceledException("GetChangeVectors(): Not enough surveys selected to plot Change"); }

            // Below the Advanced level, only the last survey's length is compared with the first
            // survey's.
            if (finalDataX[survey].Length != finalDataX[1].Length && DigiLicense.LicensedAs != DigiLicense.Level.Advanced)
            {
                throw new System.OperationCanceledException("GetChangeVectors(): Basic version cannot calculate change on surveys of different length.");
            }

            //Loop through each survey - get the difference to the base survey.
            int maxLength = 0;
            for (int loop = 2; loop < finalDataX.Length; loop++)
            {
               maxLength =(finalData[0].Length < finalDataX[loop].Length ) ? finalData[0].Length : finalDataX[loop].Length;
               finalData[loop] = new float[finalDataX[loop].Length];
               finalMag[loop] = new float[finalDataX[loop].Length];

               if (SumFromTop)
               {
                  for (int i = 0; i < maxLength; i++)
                  {
                     finalDataX[loop][i] -= initDataX[i];
                     finalDataY[loop][i] -= initDataY[i];

                     //Calculate resulant magnitude for cummulative charts.
                     finalMag[loop][i] = (float)Math.Sqrt((finalDataX[loop][i] * finalDataX[loop][i]) + (finalDataY[loop][i] * finalDataY[loop][i]));
                     //Calculate angular change
                     finalData[loop][i] = (float)Vector.CalculateAngleDegrees(finalDataX[loop][i], finalDataY[loop][i]);
                  }
               }
               else
               {
                  int maxSide = finalDataX[loop].Length - 1;
                  int maxInit = initDataX.Length - 1;
                  float endValX = 0;
                  float endValY = 0;

                  //cut off the end of the bottom survey
                  if (SelectedSurveys[loop - 1].CutAtBottom)
                  {
                     // This uses the same cut rule as GetChangeData: the survey's last reading
                     // becomes zero and both references are re-based at that index.
                     if (maxInit > maxSide)
                     {
                        finalDataX[loop][maxSide] = 0;
                        finalDataY[loop][maxSide] = 0;
                        maxInit = maxSide;
                        endValX = initDataX[maxSide];
                        endValY = initDataY[maxSide];
                        maxInit--;
                        maxSide--;
                     }
                  }

                  while (maxInit >= 0 && maxSide >= 0)
                  {
                     // The change in each axis is taken before magnitude and angle, so the
                     // magnitude is that of the change vector. Changes of 3 in X and 4 in Y give
                     // 5.
                     finalDataX[loop][maxSide] -= initDataX[maxInit] - endValX;
                     finalDataY[loop][maxSide] -= initDataY[maxInit] - endValY;

                     //Calculate resulant magnitude
                     finalMag[loop][maxSide] = (float)Math.Sqrt((finalDataX[loop][maxSide] * finalDataX[loop][maxSide]) + (finalDataY[loop][maxSide] * finalDataY[loop][maxSide]));
                     //Calculate angular change
                     finalData[loop][maxSide] = (float)Vector.CalculateAngleDegrees(finalDataX[loop][maxSide], finalDataY[loop][maxSide]);
                     
                     //Correct angles that "wrapped around".
                     if (finalData[loop][maxSide] > 180) { finalData[loop][maxSide] -= 360; }

                     maxInit--;
                     maxSide--;
                  }
               }
            }

            //Set first survey to 0 so Excel doesn't get confused when charting multiple plots.
            finalData[1] = new float[finalDataX[1].Length];
            finalMag[1] = new float[finalDataX[1].Length];

            // In either output, column 0 holds depths and column 1 is all zeros.
            return (PlotAxis == Axis.Magnitude) ? finalMag : finalData;
      }

      /// <summary>
      /// Get the first survey in the list.
      /// </summary>
      /// <returns>The initial survey.</returns>
      private Survey GetInitialSurvey()
      {
            // Returns the survey matching InitialSurveyID if there is one. Otherwise it returns
            // the first survey in list order that is not excluded and is not a spiral or
            // settlement survey, or null when none qualifies.
            Survey first = null;
            foreach (Survey aSurvey in Inst.Surveys)
            {
                // An excluded survey is skipped even when its ID matches InitialSurveyID.
                if (AlwaysExclude.Contains(aSurvey.SurveyID) ||
                    aSurvey.SurveyType == Survey.SensorType.Spiral ||
                    aSurvey.SurveyType == Survey.SensorType.Settlement)
                {
                    continue;
                }
                
                if (aSurvey.SurveyID == InitialSurveyID) 
                { 
                    first = aSurvey;
                    break;
                }
                else 
                {
                    if (first == null) { first = aSurvey; }
                 }
            }

         //Set the initial if remembered an ID #
         if (first != null)
         {
            // Storing the fallback makes it the remembered initial survey, replacing an ID that
            // was excluded or is no longer present.
            InitialSurvey = first;
            InitialSurveyID = first.SurveyID;
         }
         

         return first;
      }

      /// <summary>
      /// Get the surveys to plot based on the filter.
      /// </summary>
      /// <returns>Sorted list of surveys to plot.</returns>
      private List<Survey> GetSurveysToPlot()
      {
            List<Survey> surveysToPlot = new List<Survey>();
            List<Survey> surveys = Inst.Surveys;
            // This sorts the instrument's own list in place, so every other user of Inst.Surveys
            // sees the new order.
            surveys.Sort();

            int current = surveys.Count - 1;
            int includes = AutoIncludes;

            if (includes > surveys.Count) { includes = surveys.Count; }

            // The walk goes back from the newest end. Excluded, settlement and spiral surveys
            // don't count toward AutoIncludes, so with AutoIncludes 2 and the last survey
            // excluded, the second- and third-last are taken. It stops at the initial survey,
            // which is added below, so change plots take it as their first column (the survey
            // grid leaves older surveys unticked too).
            Survey initial = GetInitialSurvey();
            for (int i = 0; i < includes && current >= 0 && surveys[current] != initial; current--)
            {
               if (AlwaysExclude != null && AlwaysExclude.Contains(surveys[current].SurveyID))
               {
                  continue;
               }

               switch (surveys[current].SurveyType)
               {
                  case Survey.SensorType.Settlement: continue;
                  case Survey.SensorType.Spiral: continue;
               }

               surveysToPlot.Add(surveys[current]);
               i++;
            }

            if (AlwaysInclude != null && AlwaysInclude.Count > 0)
            {
               // This continues from where the automatic pick stopped, so only older surveys are
               // checked and none is added twice by this loop.
               for (; current >= 0; current--)
               {
                  if (AlwaysInclude.Contains(surveys[current].SurveyID))
                  {
                     surveysToPlot.Add(surveys[current]);
                  }
               }
            }

            // GetInitialSurvey also refreshes InitialSurvey and InitialSurveyID as a side effect
            // of this check.
            if (!surveysToPlot.Contains(GetInitialSurvey()))
            {
               if (InitialSurvey != null)
               {
                  surveysToPlot.Add(InitialSurvey);
               }
               else if (surveysToPlot.Count > 0)//First survey.
               {
                  InitialSurvey = surveysToPlot[0];
               }
            }

            // Column order in the plot data follows Survey's own comparison, which this sort
            // applies.
            surveysToPlot.Sort();
            return surveysToPlot;
      }

      /// <summary>
      /// Adjust a data series to match the greatest length of another.
      /// </summary>
      /// <param name="init">Existing data series.</param>
      /// <param name="current">Data series to match.</param>
      /// <returns>The filled data series.</returns>
      private float[] BackFillData(float[] init, float[] current)
      {
            // Extends init to the length of current by keeping init's values and filling the gap
            // from current. Whenever it extends, including the first call with a null init, the
            // result is a new array, so in-place subtraction on a survey series never alters the
            // reference.
            float[] data = null;
            int current_pos;
            int init_pos;
            float offset = 0;

            if (init == null) { init = current; }

            else if (init.Length >= current.Length) { return init; }

            data = new float[current.Length];

            // Top-aligned example: init [0,1,2] with current [0,1.5,3,4] gives offset 3 - 2 = 1
            // and data [0,1,2,3].
            if (SumFromTop)
            {
                //Copy the existing init into the sum vector.
                for (current_pos = 0; current_pos < init.Length; current_pos++)
                {
                    data[current_pos] = init[current_pos];
                }

                //Offset the rest of the data points.
                if (PlotType == Type.Profile_Change && current_pos > 0)
                {
                    offset = current[current_pos - 1] - init[current_pos - 1];
                }

                for (; current_pos < current.Length; current_pos++)
                {
                    data[current_pos] = current[current_pos] - offset;
                }
                
            }
            else
            {
               // Bottom-aligned example: init [2,1,0] with current [5,4,3,1,0] copies init to the
               // end, takes offset 3 - 2 = 1, and gives [4,3,2,1,0].
               current_pos = data.Length - 1;
               init_pos = init.Length - 1;

               while (init_pos >= 0)
               {
                  data[current_pos] = init[init_pos];

                  init_pos--;
                  current_pos--;
               }

               // Only Profile_Change shifts the filled values to join smoothly; other plot types
               // fill the gap with current's raw values. The guard keeps init[0] from being read
               // when init is empty.
               if (PlotType == Type.Profile_Change && current_pos < current.Length -1)
               {
                  offset = current[current_pos + 1] - init[0];
               }
               while (current_pos >= 0)
               {
                  data[current_pos] = current[current_pos] - offset;
                  current_pos--;
               }
            }

            return data;
      }

      /// <summary>
      /// Copies specific values from another plot to this one.
      /// </summary>
      /// <param name="plt">Plot to copy from.</param>
      public void CopyPlot(Plot plt)
      {
            // Inst, InitialSurvey, the fonts and the annotation objects are shared with the
            // source, not duplicated; zones are rebuilt through the Zone constructor. View,
            // ShowBoringLogLegend and the uncertainty settings are not copied, so they keep this
            // plot's own values.
            AutoIncludes = plt.AutoIncludes;
            BoringLogAlignment = plt.BoringLogAlignment;
            BoringLogAlpha = plt.BoringLogAlpha;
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
            DepthTitle = plt.DepthTitle;
            DepthUnitMajor = plt.DepthUnitMajor;
            DepthUnitMinor = plt.DepthUnitMinor;
            InitialSurvey = plt.InitialSurvey;
            InitialSurveyID = plt.InitialSurveyID;
            Inst = plt.Inst;
            IsVertical = plt.IsVertical;
            LegendDefaultLocation = plt.LegendDefaultLocation;
            LegendFont = plt.LegendFont;
            LegendLocation = plt.LegendLocation;
            LegendOrientation = plt.LegendOrientation;
            Location = plt.Location;
            PlotAxis = plt.PlotAxis;
            PlotType = plt.PlotType;
            PreferredUnits = plt.PreferredUnits;
            ReportID = plt.ReportID;
            ShowAnnotations = plt.ShowAnnotations;
            ShowBoringLog = plt.ShowBoringLog;
            ShowElevation = plt.ShowElevation;
            ShowInitial = plt.ShowInitial;
            ShowLegendTime = plt.ShowLegendTime;
            Size = plt.Size;
            SumFromTop = plt.SumFromTop;
            TitleFont = plt.TitleFont;
            UnitsConversion = plt.UnitsConversion;
            UseBiasShift = plt.UseBiasShift;
            UseDepthCorrection = plt.UseDepthCorrection;
            UseDepthOffset = plt.UseDepthOffset;
            UseOrientation = plt.UseOrientation;
            UseRotation = plt.UseRotation;
            UseSensitivity = plt.UseSensitivity;
            UseSpiral = plt.UseSpiral;
            UseSurveyOffset = plt.UseSurveyOffset;

            copyAnnotations(plt);
            copyZones(plt);
            copySurveySelections(plt);
      }

      /// <summary>
      /// Copy survey selection information from another plot.
      /// </summary>
      /// <param name="plot">Plot to copy from.</param>
      public void copySurveySelections(Plot plot)
      {
            AutoIncludes = plot.AutoIncludes;
            // The lists are cleared and refilled rather than assigned, so the two plots keep
            // separate list instances.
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

      /// <summary>
      /// Copy annotations from another plot.
      /// </summary>
      /// <param name="plot">Plot to copy from.</param>
      public void copyAnnotations(Plot plot)
      {
            // The Annotation objects themselves are shared with the source plot.
            Annotations.Clear();
            for (int i = 0; i < plot.Annotations.Count; i++)
            {
               Annotations.Add(plot.Annotations[i]);
            }
      }

      /// <summary>
      /// Copy Zones from another Plot.
      /// </summary>
      /// <param name="plot">Plot to copy from.</param>
      public void copyZones(Plot plot)
      {
            Zones.Clear();
            for (int i = 0; i < plot.Zones.Count; i++)
            {
               Zones.Add(new Zone(plot.Zones[i]));
            }
      }

      /// <summary>
      /// Copy Scale Information from another Plot.
      /// </summary>
      /// <param name="plot">Plot to copy from.</param>
      public void copyScales(Plot plot)
      {
            PreferredUnits = plot.PreferredUnits;

            // Manual scaling is forced so the copied limits are used instead of being
            // recalculated.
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

      /// <summary>
      /// Copy Correction values from another Plot.
      /// </summary>
      /// <param name="plot">Plot to copy from.</param>
      public void CopyCorrectionSettings(Plot plot)
      {
            UseBiasShift = plot.UseBiasShift;
            UseDepthCorrection = plot.UseDepthCorrection;
            UseDepthOffset = plot.UseDepthOffset;
            UseOrientation = plot.UseOrientation;
            UseRotation = plot.UseRotation;
            UseSensitivity = plot.UseSensitivity;
            UseSpiral = plot.UseSpiral;
            UseSurveyOffset = plot.UseSurveyOffset;
      }

      /// <summary>
      /// Represents plot as a string.
      /// </summary>
      /// <returns>Title of this plot.</returns>
      public override string ToString()
      {
            return ChartTitle;
      }
   }
}
