/*
 * Maps the program's domain objects (Inclinometer, Survey, Plot, Report, SoilType, BoringRecord,
 * Zone, Annotation) to and from DataRow columns through pairs of extension methods: a parse method
 * that fills the object from a row and returns it, and a fill method that writes the object back
 * into a row. Parse methods read value columns with Field<T>, which throws when the stored type
 * differs or the value is DBNull. The Inclinometer, Plot and Report parsers catch that, log it
 * through StatusLog and return null; the others let it propagate. Fonts are kept as family, size
 * and style columns, colours as ARGB integers and images as PNG bytes.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Data.SqlServerCe;

using BelteVio;
using SolnoVik;

namespace SolnoVik {
    /// <summary>
    /// Various Utility methods. 
    /// </summary>
    internal static class DigiDbExtensions {

        /// <summary>
        /// Fills inst in place and returns the same instance. If any column is missing, holds
        /// DBNull or has another stored type, the exception is logged and null is returned. Callers
        /// must test for null, and inst may by then hold some fields already set.
        /// </summary>
        internal static Inclinometer ParseDataRow(this Inclinometer inst, DataRow row) {
            try {
                inst.InstID = row.Field<int>("InstID");
                inst.Site = row["Site"].ToString();
                inst.InclinometerName = row["Installation"].ToString();
                inst.Description = row["Descr"].ToString();
                inst.A0Dir = row.Field<Int16>("A0Dir");
                inst.DepthTop = row.Field<float>("DepthTop");
                inst.DepthBottom = row.Field<float>("DepthBottom");
                inst.DepthInterval = row.Field<float>("DepthInterval");
                inst.DepthOffset = row.Field<float>("DepthOffset");
                inst.Latitude = row.Field<double>("Latitude");
                inst.Longitude = row.Field<double>("Longitude");
                inst.Elevation = row.Field<double>("Elevation");
                inst.InstrumentConstant = row.Field<int>("InstrumentConstant");
                inst.OrientationCorrection = row.Field<Int16>("OrientationCorr");
                // The stored numbers are cast straight to the enums with no range check, so an
                // unknown number yields an enum value with no named member.
                inst.DepthUnits = (Inclinometer.MeasurementUnits)row.Field<Int16>("DepthUnits");
                inst.DisplayUnits = (Inclinometer.DataUnits)row.Field<Byte>("DisplayUnits");
            } catch (Exception e) {
                StatusLog.addToStatusLog(e);
                return null;
            }
            return inst;
        }

        /// <summary>
        /// Site and InclinometerName are clipped to 12 characters and Description to 35. For
        /// example, a 20-character site keeps only its first 12 characters. All three strings must
        /// be non-null, because Length is read before any value is written.
        /// </summary>
        internal static void fillDataRow(this Inclinometer inst, DataRow row) {
                row["InstID"] = inst.InstID;
                if (inst.Site.Length > 12) {
                    row["Site"] = inst.Site.Substring(0,12);
                } else {
                    row["Site"] = inst.Site;
                }
                if (inst.InclinometerName.Length > 12) {
                    row["Installation"] = inst.InclinometerName.Substring(0, 12);
                } else {
                    row["Installation"] = inst.InclinometerName;
                }
                if (inst.Description.Length > 35) {
                    row["Descr"] = inst.Description.Substring(0, 35);
                } else {
                    row["Descr"] = inst.Description;
                }
                row["A0Dir"] = inst.A0Dir;
                row["DepthTop"] = inst.DepthTop;
                row["DepthBottom"] = inst.DepthBottom;
                row["DepthInterval"] = inst.DepthInterval;
                row["DepthOffset"] = inst.DepthOffset;
                row["Latitude"] = inst.Latitude;
                row["Longitude"] = inst.Longitude;
                row["Elevation"] = inst.Elevation;
                row["InstrumentConstant"] = inst.InstrumentConstant;
                row["OrientationCorr"] = inst.OrientationCorrection;
                // The enums are written back as Int16 and Byte, matching the types ParseDataRow
                // reads, so a saved row parses again to the same units.
                row["DepthUnits"] = (Int16)inst.DepthUnits;
                row["DisplayUnits"] = (Byte)inst.DisplayUnits;
            }

        /// <summary>
        /// Unlike the Inclinometer parser, this has no try/catch. Any bad or DBNull value column
        /// throws to the caller, and srvy may be left with some fields already set.
        /// </summary>
        internal static Survey parseDataRow(this Survey srvy, DataRow row){
            srvy.SurveyID = row.Field<int>("SurveyID");
            srvy.InstID = row.Field<int>("InstID");
            srvy.Rdg_Set = row.Field<int>("Rdg_Set");
            srvy.SurveyDateTime = row.Field<DateTime>("SurveyDateTime");
            srvy.NumPasses = row.Field<Int16>("NumPasses");
            srvy.Num_Depths = row.Field<Int16>("Num_Depths");
            srvy.SensorSN = row["SensorSN"].ToString();
            srvy.Actl_Cnst = row.Field<int>("Actl_Cnst");
            srvy.Rot_Corr_A = row.Field<double>("Rot_Corr_A");
            srvy.Rot_Corr_B = row.Field<double>("Rot_Corr_B");
            // The Bias_A and Bias_B columns hold the values the object calls Offset_A and
            // Offset_B; fillDataRow writes them back under the same names.
            srvy.Offset_A = row.Field<double>("Bias_A");
            srvy.Offset_B = row.Field<double>("Bias_B");
            srvy.Sensitivity_A = row.Field<double>("Sensitivity_A");
            srvy.Sensitivity_B = row.Field<double>("Sensitivity_B");
            // A stored sensitivity of 0.0 is read as 1.0. For example, Sensitivity_A = 0 in the
            // row becomes 1.0 on the survey, so a loaded survey never carries a zero sensitivity.
            if (srvy.Sensitivity_A == 0.0) { srvy.Sensitivity_A = 1.0; }
            if (srvy.Sensitivity_B == 0.0) { srvy.Sensitivity_B = 1.0; }
            srvy.Operator = row["Operator"].ToString();
            srvy.SurveyType = (Survey.SensorType) row.Field<Int16>("SurveyType");
            srvy.SettlementCorrected = row.Field<Boolean>("SettlementCorrected");
            // ReplacedSurvey is the only nullable column here. When it is DBNull, ReplacesSurvey
            // keeps whatever value srvy already had.
            if (row["ReplacedSurvey"] != DBNull.Value) { 
                srvy.ReplacesSurvey = row.Field<int>("ReplacedSurvey");
            }
            // The H_Offset_A and H_Offset_B columns map to TranslationA and TranslationB.
            srvy.TranslationA = row.Field<double>("H_Offset_A");
            srvy.TranslationB = row.Field<double>("H_Offset_B");
            srvy.CutAtBottom = row.Field<Boolean>("CutAtBottom");
            srvy.WaterLevel = row.Field<float>("WaterLevel");
            return srvy;
        }

        /// <summary>
        /// For a row in the Added state, only SurveyID is set and InstID is not. For any other row
        /// state, InstID is set and SurveyID is not. The remaining columns are written in both
        /// cases.
        /// </summary>
        internal static void fillDataRow(this Survey srvy, DataRow row){
                if (row.RowState == DataRowState.Added) {
                    row["SurveyID"] = srvy.SurveyID;
                } else { 
                    row["InstID"] = srvy.InstID;
                }
                row["Rdg_Set"] = srvy.Rdg_Set;
                row["SurveyDateTime"] = srvy.SurveyDateTime;
                row["NumPasses"] = srvy.NumPasses;
                row["Num_Depths"] = srvy.Num_Depths;
                row["SensorSN"] = srvy.SensorSN;
                row["Actl_Cnst"] = srvy.Actl_Cnst;
                row["Rot_Corr_A"] = srvy.Rot_Corr_A;
                row["Rot_Corr_B"] = srvy.Rot_Corr_B;
                row["Bias_A"] = srvy.Offset_A;
                row["Bias_B"] = srvy.Offset_B;
                row["Sensitivity_A"] = srvy.Sensitivity_A;
                row["Sensitivity_B"] = srvy.Sensitivity_B;
                row["Operator"] = srvy.Operator;
                row["SurveyType"] = (Int16)srvy.SurveyType;
                row["SettlementCorrected"] = srvy.SettlementCorrected;
                row["ReplacedSurvey"] = srvy.ReplacesSurvey;
                row["H_Offset_A"] = srvy.TranslationA;
                row["H_Offset_B"] = srvy.TranslationB;
                row["CutAtBottom"] = srvy.CutAtBottom;
                row["WaterLevel"] = srvy.WaterLevel;
        }

//parameter1 instance of class Plot.
        internal static Plot parseDataRow(this Plot plt, DataRow row) {
            // X and Y are scratch values reused for the legend location, the plot location and the
            // plot size.
            int X = 0;
            int Y = 0;
            // Any failure outside the three font blocks is logged and turns the whole result into
            // null. The plot may still hold the fields set before the failing column.
            try {
                plt.PlotID = row.Field<int>("PlotID");
                plt.ReportID = row.Field<int>("ReportID");
                plt.ChartAutoTitle = row.Field<Boolean>("ChartAutoTitle");
                plt.ChartTitle = row["ChartTitle"].ToString();
                plt.DepthTitle = row["DepthTitle"].ToString();
                plt.DataAutoTitle = row.Field<Boolean>("DataAutoTitle");
                plt.DataTitle = row["DataTitle"].ToString();
                plt.LegendDefaultLocation = (Plot.Position)row.Field<Byte>("LegendDefaultLocation");
                plt.ShowLegendTime = row.Field<Boolean>("ShowLegendTime");
                X = row.Field<int>("LegendLocationX");
                Y = row.Field<int>("LegendLocationY");
                plt.LegendLocation = new Point(X, Y);
                plt.LegendOrientation = (Plot.Orientation)row.Field<Byte>("LegendOrientation");
                X = row.Field<int>("LocationX");
                Y = row.Field<int>("LocationY");
                plt.Location = new Point(X, Y);
                X = row.Field<int>("SizeX");
                Y = row.Field<int>("SizeY");
                plt.Size = new Size(X, Y);
                plt.PreferredUnits = (Plot.ChartUnits)row.Field<Byte>("PreferredUnits");
                plt.DepthAutoScale = row.Field<Boolean>("DepthAutoScale");
                plt.DataAutoScale = row.Field<Boolean>("DataAutoScale");
                plt.DepthScaleMin = row.Field<double>("DepthScaleMin");
                plt.DepthScaleMax = row.Field<double>("DepthScaleMax");
                plt.DepthUnitMajor = row.Field<double>("DepthUnitMajor");
                plt.DepthUnitMinor = row.Field<double>("DepthUnitMinor");
                plt.DataScaleMin = row.Field<double>("DataScaleMin");
                plt.DataScaleMax = row.Field<double>("DataScaleMax");
                plt.DataUnitMajor = row.Field<double>("DataUnitMajor");
                plt.DataUnitMinor = row.Field<double>("DataUnitMinor");
                // PlotType and PlotAxis are read as Int32, while the other enums in this row are
                // read as Byte. The column types must match these reads, or Field<T> throws.
                plt.PlotType = (Plot.Type)row.Field<Int32>("PlotType");
                plt.PlotAxis = (Plot.Axis)row.Field<Int32>("PlotAxis");
                plt.IsVertical = row.Field<Boolean>("IsVertical");
                plt.SumFromTop = row.Field<Boolean>("SumFromTop");
                plt.UnitsConversion = row.Field<double>("UnitsConversion");
                plt.ShowElevation = row.Field<Boolean>("ShowElevation");
                
                // InitialSurveyID is read as a non-nullable Int32, so a DBNull here fails the
                // whole parse.
                plt.InitialSurveyID = row.Field<Int32>("InitialSurveyID");
                plt.ShowInitial = row.Field<Boolean>("ShowInitial");
                plt.AutoIncludes = row.Field<Byte>("AutoIncludes");
                plt.UseDepthOffset = row.Field<Boolean>("UseDepthOffset");
                plt.UseOrientation = row.Field<Boolean>("UseOrientation");
                plt.UseSpiral = row.Field<Boolean>("UseSpiral");
                plt.UseDepthCorrection = row.Field<Boolean>("UseDepthCorrection");
                plt.UseRotation = row.Field<Boolean>("UseRotation");
                plt.UseBiasShift = row.Field<Boolean>("UseBiasShift");
                plt.UseSensitivity = row.Field<Boolean>("UseSensitivity");
                plt.UseSurveyOffset = row.Field<Boolean>("UseSurveyOffset");
                plt.ShowAnnotations = row.Field<Boolean>("ShowAnnotations");
                // Each font has its own fallback. Any exception while reading its three columns or
                // building the Font gives Arial 12 for the title, 10 for the axis and 8 for the
                // legend, and the parse goes on. A zero font size, for instance, makes the Font
                // constructor throw and falls back this way.
                try {
                    plt.TitleFont = new Font(row["TitleFontFamily"].ToString(), row.Field<float>("TitleFontSize"), (FontStyle)row.Field<Int16>("TitleFontStyle"));
                } catch {
                    plt.TitleFont = new Font("Arial", 12);
                }
                try {
                    plt.AxisFont = new Font(row["AxisFontFamily"].ToString(), row.Field<float>("AxisFontSize"), (FontStyle)row.Field<Int16>("AxisFontStyle"));
                } catch {
                    plt.AxisFont = new Font("Arial", 10);
                }
                try {
                    plt.LegendFont = new Font(row["LegendFontFamily"].ToString(), row.Field<float>("LegendFontSize"), (FontStyle)row.Field<Int16>("LegendFontStyle"));
                } catch {
                    plt.LegendFont = new Font("Arial", 8);
                }

                plt.ShowBoringLog = row.Field<Boolean>("ShowBoringLog");
                plt.BoringLogAlpha = row.Field<Byte>("BoringLogAlpha");
                plt.BoringLogWidth = row.Field<Byte>("BoringLogWidth");
                // The stored byte is cast to HorizontalAlignment; fillDataRow writes it back as
                // Byte.
                plt.BoringLogAlignment = (HorizontalAlignment)row.Field<Byte>("BoringLogAlignment");

                plt.ShowUncertainty = row.Field<Boolean>("ShowUncertainty");
                plt.RandomUncertainty = row.Field<float>("RandomUncertainty");
                plt.SystematicUncertainty = row.Field<float>("SystematicUncertainty");

                // The ViewType column feeds the View property; fillDataRow stores it back as Byte.
                plt.View = (Plot.ViewType)row.Field<Byte>("ViewType");

            } catch (Exception e) {
                StatusLog.addToStatusLog(e);
                return null;
            }
            return plt;
        }

        /// <summary>
        /// Writes every column that parseDataRow reads, so a round trip keeps the values.
        /// TitleFont, AxisFont and LegendFont must be non-null, because their FontFamily, Size and
        /// Style are read directly, unlike the Report fill, which substitutes a default.
        /// </summary>
        internal static void fillDataRow(this Plot plt, DataRow row){
            row["PlotID"] = plt.PlotID;
            row["ReportID"] = plt.ReportID;
            row["ChartAutoTitle"] = plt.ChartAutoTitle;
            row["ChartTitle"] = plt.ChartTitle;
            row["DepthTitle"] = plt.DepthTitle;
            row["DataAutoTitle"] = plt.DataAutoTitle;
            row["DataTitle"] = plt.DataTitle;
            // LegendDefaultLocation, PreferredUnits, BoringLogAlignment and ViewType are cast to
            // Byte to match their parse reads. LegendOrientation, PlotType and PlotAxis are
            // assigned as enum values without a cast.
            row["LegendDefaultLocation"] = (Byte)plt.LegendDefaultLocation;
            row["ShowLegendTime"] = plt.ShowLegendTime;
            row["LegendOrientation"] = plt.LegendOrientation;
            row["LegendLocationX"] = plt.LegendLocation.X;
            row["LegendLocationY"] = plt.LegendLocation.Y;
            row["LocationX"] = plt.Location.X;
            row["LocationY"] = plt.Location.Y;
            row["SizeX"] = plt.Size.Width;
            row["SizeY"] = plt.Size.Height;
            row["PreferredUnits"] = (Byte)plt.PreferredUnits;
            row["DepthAutoScale"] = plt.DepthAutoScale;
            row["DepthScaleMin"] = plt.DepthScaleMin;
            row["DepthScaleMax"] = plt.DepthScaleMax;
            row["DepthUnitMajor"] = plt.DepthUnitMajor;
            row["DepthUnitMinor"] = plt.DepthUnitMinor;
            row["DataAutoScale"] = plt.DataAutoScale;
            row["DataScaleMin"] = plt.DataScaleMin;
            row["DataScaleMax"] = plt.DataScaleMax;
            row["DataUnitMajor"] = plt.DataUnitMajor;
            row["DataUnitMinor"] = plt.DataUnitMinor;
            row["PlotType"] = plt.PlotType;
            row["PlotAxis"] = plt.PlotAxis;
            row["IsVertical"] = plt.IsVertical;
            row["SumFromTop"] = plt.SumFromTop;
            row["UnitsConversion"] = plt.UnitsConversion;
            row["ShowElevation"] = plt.ShowElevation;
            row["ShowInitial"] = plt.ShowInitial;
            row["InitialSurveyID"] = plt.InitialSurveyID;
            row["AutoIncludes"] = plt.AutoIncludes;
            row["UseDepthOffset"] = plt.UseDepthOffset;
            row["UseOrientation"] = plt.UseOrientation;
            row["UseSpiral"] = plt.UseSpiral;
            row["UseDepthCorrection"] = plt.UseDepthCorrection;
            row["UseRotation"] = plt.UseRotation;
            row["UseBiasShift"] = plt.UseBiasShift;
            row["UseSensitivity"] = plt.UseSensitivity;
            row["UseSurveyOffset"] = plt.UseSurveyOffset;
            // Only the family name, the size in the font's own unit and the style bits are stored,
            // so the Font is rebuilt from these three values on parse.
            row["TitleFontFamily"] = plt.TitleFont.FontFamily.Name.ToString();
            row["TitleFontSize"] = plt.TitleFont.Size;
            row["TitleFontStyle"] = (Int16)plt.TitleFont.Style;
            row["AxisFontFamily"] = plt.AxisFont.FontFamily.Name.ToString();
            row["AxisFontSize"] = plt.AxisFont.Size;
            row["AxisFontStyle"] = (Int16)plt.AxisFont.Style;
            row["LegendFontFamily"] = plt.LegendFont.FontFamily.Name.ToString();
            row["LegendFontSize"] = plt.LegendFont.Size;
            row["LegendFontStyle"] = (Int16)plt.LegendFont.Style;
            row["ShowAnnotations"] = plt.ShowAnnotations;
            
            row["ShowBoringLog"] = plt.ShowBoringLog;
            row["BoringLogAlpha"] = plt.BoringLogAlpha;
            row["BoringLogWidth"] = plt.BoringLogWidth;
            row["BoringLogAlignment"] = (Byte)plt.BoringLogAlignment;

            row["ShowUncertainty"] = plt.ShowUncertainty;
            row["RandomUncertainty"] = plt.RandomUncertainty;
            row["SystematicUncertainty"] = plt.SystematicUncertainty;
            row["ViewType"] = (Byte)plt.View;
        }

        /// <summary>
        /// A report whose row says isTemplate is false but has a DBNull InstID is loaded as a
        /// template. InstID is read only for non-templates, so templates keep whatever InstID rpt
        /// already had.
        /// </summary>
        internal static Report ParseDataRow(this Report rpt, System.Data.DataRow row) {
            try {
                rpt.ReportID = row.Field<int>("ReportID");
                rpt.ReportName = row["ReportName"].ToString();
                rpt.isTemplate = row.Field<Boolean>("isTemplate");
                if (rpt.isTemplate == false) {
                    if (row["InstID"] == DBNull.Value) { 
                        rpt.isTemplate = true; 
                    } else {
                        rpt.InstID = row.Field<int>("InstID");
                    }
                }

                // Page settings are optional. Any failure in this block is swallowed, so a row
                // without usable margin columns still loads, with PageSettings keeping whatever
                // values were already set.
                try {
                    if (rpt.PageSettings == null) { rpt.PageSettings = new System.Drawing.Printing.PageSettings(); }
                    // Margins are stored as doubles and truncated by the int cast. For example,
                    // 100.9 becomes 100, in the hundredths-of-an-inch unit that Margins uses.
                    rpt.PageSettings.Margins.Top = (int)row.Field<double>("MarginTop");
                    rpt.PageSettings.Margins.Bottom = (int)row.Field<double>("MarginBottom");
                    rpt.PageSettings.Margins.Left = (int)row.Field<double>("MarginLeft");
                    rpt.PageSettings.Margins.Right = (int)row.Field<double>("MarginRight");
                    rpt.PageSettings.Landscape = row.Field<Boolean>("IsLandscape");
                } catch { }

                rpt.ReportTitle = row["ReportTitle"].ToString();
                // The title font has no fallback here, unlike the Plot and Annotation fonts. A bad
                // family, size or style sends the whole parse to the outer catch, and the method
                // returns null.
                rpt.TitleFont  = new Font(row["TitleFont"].ToString(), row.Field<float>("TitleFontSize"), (FontStyle)row.Field<Int16>("TitleFontStyle"));
                rpt.ShowAnnotations = row.Field<Boolean>("ShowAnnotations");
                rpt.ShowBorders = row.Field<Boolean>("ShowBorders");

            } catch (Exception e) {
                StatusLog.addToStatusLog(e);
                return null;
            }
            return rpt;
        }

        /// <summary>
        /// InstID is first written from rpt.InstID and then replaced by DBNull for templates. This
        /// mirrors the parse rule, where a null InstID marks a template.
        /// </summary>
        internal static void fillDataRow(this Report rpt, System.Data.DataRow row) {
            row["ReportID"] = rpt.ReportID;
            row["InstID"] = rpt.InstID;
            row["ReportName"] = rpt.ReportName;
            row["isTemplate"] = rpt.isTemplate;
            if (rpt.isTemplate == true) { row["InstID"] = DBNull.Value; }
            // When PageSettings is null, the margin, orientation and page-size columns keep their
            // existing row values.
            if (rpt.PageSettings != null) {
                row["MarginTop"] = rpt.PageSettings.Margins.Top;
                row["MarginBottom"] = rpt.PageSettings.Margins.Bottom;
                row["MarginLeft"] = rpt.PageSettings.Margins.Left;
                row["MarginRight"] = rpt.PageSettings.Margins.Right;
                row["IsLandscape"] = rpt.PageSettings.Landscape;
                // The paper size is stored only as its string form.
                row["PageSize"] = rpt.PageSettings.PaperSize.ToString();
            }
            
            row["ReportTitle"] = rpt.ReportTitle;
            // A null TitleFont is replaced on rpt itself by Arial 10 before it is written. So this
            // fill also changes the report object, and the Arial 10 font is what a later parse
            // reads back.
            if (rpt.TitleFont == null) { rpt.TitleFont = new Font("Arial", 10); }
            row["TitleFont"] = rpt.TitleFont.FontFamily.Name.ToString();
            row["TitleFontSize"] = rpt.TitleFont.Size;
            row["TitleFontStyle"] = (Int16)rpt.TitleFont.Style;
            row["ShowAnnotations"] = rpt.ShowAnnotations;
            row["ShowBorders"] = rpt.ShowBorders;

        }

        /// <summary>
        /// The Color column holds the signed ARGB integer. For example, opaque red 0xFFFF0000 is
        /// stored as -65536, and Color.FromArgb rebuilds the same colour, alpha included.
        /// </summary>
        internal static SoilType parseDataRow(this SoilType soilType, DataRow row) {

            soilType.SoilTypeCode = row["SoilTypeCode"].ToString();
            // The object's Description comes from the column named SoilType, and fillDataRow
            // writes it back there.
            soilType.Description = row["SoilType"].ToString();
            soilType.color = Color.FromArgb(row.Field<Int32>("Color"));
            soilType.FillPattern = row.Field<Int32>("Pattern");
            return soilType;

        }

        internal static void fillDataRow(this SoilType soilType, DataRow row) {
            row["SoilTypeCode"] = soilType.SoilTypeCode;
            row["SoilType"] = soilType.Description;
            row["Color"] = soilType.color.ToArgb();
            row["Pattern"] = soilType.FillPattern;
        }

        /// <summary>
        /// Pattern is read as Int16 here, while the SoilType parser reads its Pattern column as
        /// Int32. Each read must match its own table's column type.
        /// </summary>
        internal static BoringRecord parseDataRow(this BoringRecord rec, DataRow row) {
            rec.BoringLogID = row.Field<int>("BoringLogID");
            rec.InstID = row.Field<int>("InstID");
            rec.DepthTop = row.Field<float>("DepthTop");
            rec.DepthBottom = row.Field<float>("DepthBottom");
            rec.Label = row["Label"].ToString();
            rec.SoilTypeCode = row["SoilTypeCode"].ToString();
            rec.Description = row["Description"].ToString();
            rec.color = Color.FromArgb(row.Field<Int32>("Color"));
            rec.FillPattern = row.Field<Int16>("Pattern");

            return rec;

        }
        /// <summary>
        /// BoringLogID is not written, so the row keeps whatever key it already has. The other
        /// columns mirror parseDataRow.
        /// </summary>
        internal static void fillDataRow(this BoringRecord rec, DataRow row) {
            row["InstID"] = rec.InstID ;
            row["DepthTop"] = rec.DepthTop;
            row["DepthBottom"] = rec.DepthBottom;
            row["Label"] = rec.Label;
            row["SoilTypeCode"] = rec.SoilTypeCode;
            row["Description"] = rec.Description;
            row["Color"] = rec.color.ToArgb();
            row["Pattern"] = rec.FillPattern;
        }
        
        /// <summary>
        /// The Zone column holds the zone number as Int16. Top and Bottom are read as float.
        /// </summary>
        internal static Zone parseDataRow(this Zone zon, DataRow row) {
            zon.ZoneID = row.Field<int>("ZoneID");
            zon.PlotID = row.Field<int>("PlotID");
            zon.ZoneNum = row.Field<Int16>("Zone");
            zon.Top = row.Field<float>("Top");
            zon.Bottom = row.Field<float>("Bottom");

            return zon;
        }

        /// <summary>
        /// Writes back the same five columns that parseDataRow reads, including the ZoneID key.
        /// </summary>
        internal static void fillDataRow(this Zone zon, DataRow row) {
            row["ZoneID"] = zon.ZoneID;
            row["PlotID"] = zon.PlotID;
            row["Zone"] = zon.ZoneNum;
            row["Top"] = zon.Top;
            row["Bottom"] = zon.Bottom;
        }

        /// <summary>
        /// ParentID is read as a non-nullable int, so a DBNull there throws to the caller. There is
        /// no outer catch in this method.
        /// </summary>
        internal static Annotation parseDataRow(this Annotation anno, DataRow row) {
            int X = 0;
            int Y = 0;
            anno.AnnotationID = row.Field<int>("AnnotationID");
            anno.ParentID = row.Field<int>("ParentID");
            anno.Name = row["Name"].ToString();
            anno.Text = row["Text"].ToString();
            anno.Rotation = row.Field<Int32>("Rotation");
            // The image is optional. On DBNull, anno.image keeps whatever value it already had;
            // otherwise the PNG bytes are decoded through ByteArrayToImage.
            if (row["Image"] != DBNull.Value) {
                anno.image = ByteArrayToImage((byte[])row["Image"]);
            }
            X = row.Field<int>("LocationX"); Y = row.Field<int>("LocationY"); anno.Location = new Point(X, Y);
            // SizeWidth and SizeHeight reuse the X and Y scratch values for the Size.
            X = row.Field<int>("SizeWidth"); Y = row.Field<int>("SizeHeight"); anno.size = new Size(X, Y);
            anno.BackColor = Color.FromArgb(row.Field<Int32>("BackColor"));
            anno.TextAlign = (HorizontalAlignment)row.Field<Byte>("Alignment");
            anno.Visible = row.Field<Boolean> ("Visible");
            // A font that cannot be read or built falls back to Arial 12 instead of failing the
            // annotation.
            try {
                anno.font = new Font(row["FontFamily"].ToString(), row.Field<float>("FontSize"), (FontStyle)row.Field<Int16>("FontStyle"));
            } catch {
                anno.font = new Font("Arial", 12);
            }
            return anno;
        }

        /// <summary>
        /// anno.font must be non-null, because its FontFamily, Size and Style are read without a
        /// check.
        /// </summary>
        internal static void fillDataRow(this Annotation anno, DataRow row) {
            row["AnnotationID"] = anno.AnnotationID;
            row["ParentID"] = anno.ParentID;
            row["Name"] = anno.Name;
            row["Text"] = anno.Text;
            row["FontFamily"] = anno.font.FontFamily.Name.ToString();
            row["FontSize"] = anno.font.Size;
            row["FontStyle"] = (Int16)anno.font.Style;

            // The Image column is written only when there is an image. When anno.image is null,
            // any bytes already in the row stay as they are.
            if (anno.image != null) { row["Image"] = ImageToByteArray(anno.image); };
            row["LocationX"] = anno.Location.X;
            row["LocationY"] = anno.Location.Y;
            row["SizeHeight"] = anno.size.Height;
            row["SizeWidth"] = anno.size.Width;
            row["Rotation"] = anno.Rotation;
            row["BackColor"] = anno.BackColor.ToArgb();
            // TextAlign is assigned as an enum value, while parseDataRow reads the Alignment
            // column back as a Byte.
            row["Alignment"] = anno.TextAlign;
            row["Visible"] = anno.Visible;
        }

        /// <summary>
        /// Converts an OLE Automation date (days as a double, with the time of day as the fraction)
        /// to a number whose zero point lies two days later. For example, an OADate of 45000.5
        /// becomes 44998.5, keeping the half-day fraction.
        /// </summary>
        internal static double toSqlCeDate(this DateTime dt) {
            return dt.ToOADate() - 2;
        }
        
        /// <summary>
        /// Builds a Font from stored parts and falls back to Control.DefaultFont when the
        /// constructor throws. For example, a fontSize of 0 or less throws ArgumentException and
        /// yields the default font. The int style is cast to the FontStyle flags unchecked.
        /// </summary>
        internal static Font makeFont(string fontFamily, float fontSize, int fontStyle) {
            Font f = Control.DefaultFont;
            try {
                f = new Font(fontFamily, fontSize, (FontStyle)fontStyle);
            } catch {
                f = Control.DefaultFont;
            }
            return f;
        }

       /// <summary>
       /// Converts the input image to a byte array.
       /// </summary>
       /// <param name="imageIn">An object of type Image.</param>
       /// <returns>A byte array.</returns>
       internal static byte[] ImageToByteArray(Image imageIn)
       {
          // Always encodes as PNG, whatever format the image came from, so the stored bytes are
          // lossless and ByteArrayToImage can decode them.
          using (var ms = new System.IO.MemoryStream())
          {
             imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
             return ms.ToArray();
          }
       }
 
       /// <summary>
       /// Converts a byte array to an Image object.
       /// The input byte array would have been created
       /// using the ImageToByteArray method.
       /// </summary>
       /// <param name="byteArrayIn">Byte array to be converted.</param>
       /// <returns>An Image object.</returns>
       internal static Image ByteArrayToImage(byte[] byteArrayIn)
       {
          // Image.FromStream needs its stream open for the life of the image. Copying the decoded
          // image into a new Bitmap lets both the stream and the decoded image be disposed here,
          // and the returned Bitmap is owned by the caller.
          using (var ms = new System.IO.MemoryStream(byteArrayIn))
          using (var decoded = Image.FromStream(ms))
          {
             return new Bitmap(decoded);
          }
       }
    }
    
}
