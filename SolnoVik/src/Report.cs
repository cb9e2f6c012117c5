/*
 * Holds a report's layout, appearance and page settings for a property grid, and builds default
 * plot layouts from a plot type. The constructor fills in defaults and then, unless the license
 * level is Advanced, makes the properties named in AdvancedProperties read-only. Setting ReportID
 * pushes the new key into every plot and annotation, and setting the inclinometer pushes it into
 * every plot, so those lists must exist before either setter runs. SetTemplate appends one or two
 * plots and sets the page orientation when page settings exist.
 */
using SolnoVik.Properties;
using DigiDiagnostics.Extensions;
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SolnoVik {
    public class Report {
        /// <summary>
        /// Primary Key
        /// </summary>
        [Browsable(false)]
        public int ReportID {
            get {
                return mReportID;
            }
            // Keeps child plots and annotations pointing at this report's key. Plots or
            // annotations added later are not updated until the ID is set again.
            set {
                mReportID = value;
                foreach (Plot p in this.Plots) {
                    p.ReportID = mReportID;
                }
                foreach (Annotation a in this.Annotations) {
                    a.ParentID = mReportID;
                }
            }
        }
        /// <summary>
        /// Inclinometer primary key
        /// </summary>
        [Browsable(false)]
        public int InstID { get; set; }

        [Category("General"), ReadOnly(false), DisplayName("Report Name"), Description("The name of the report.")]
        public string ReportName { get; set; }

        [Category("General"), ReadOnly(true), DisplayName("Is Template"), Description("Defines if this is a template or saved report."), Browsable(false)]
        public bool isTemplate { get; set; }
        /// <summary>
        /// Starts at -1 until a key is assigned through ReportID.
        /// </summary>
        private int mReportID = -1;

        [Browsable(false), Category("Page Layout"), ReadOnly(false), DisplayName("Page Settings"), Description("Page settings to use for formatting and printing the report.")]
        public PageSettings PageSettings { get; set; }

        #region Appearance Properties

        [Category("Appearance"), ReadOnly(false), DisplayName("Report Title"), Description("The title shown on the report.")]
        public string ReportTitle { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Report Title Font"), Description("Font to use for the report title block.")]
        public Font TitleFont { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Markup Report"), Description("Whether or not to display Title Block and Annotations on this Report.")]
        public bool ShowAnnotations { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Annotations"), Description("Collection of Annotations displayed on this Report."), Browsable(false)]
        public System.Collections.Generic.List<Annotation> Annotations { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Plots"), Description("Collection of Plots displayed on this Report."), Browsable(false)]
        public System.Collections.Generic.List<Plot> Plots { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Show Borders"), Description("Whether or not to show borders around the plots.")]
        public bool ShowBorders { get; set; }

        /// <summary>
        /// Each name must match a public property name exactly, because SetLicensedAttributes looks
        /// each one up by name through TypeDescriptor.
        /// </summary>
        private string[] AdvancedProperties = new string[] {
            "ReportName", "ReportTitle", "TitleFont", "ShowAnnotations", "Annotations"
        };
        #endregion

        public Report() {
            this.ReportTitle = "New Report";
            this.ReportName = "New_Report";
            this.TitleFont = System.Windows.Forms.Control.DefaultFont;
            this.isTemplate = true;
            this.Plots = new System.Collections.Generic.List<Plot>();
            this.Annotations = new System.Collections.Generic.List<Annotation>();
            // With no installed printer, PageSettings stays null, so code that uses it, such as
            // SetTemplate, has to check for null first.
            if (PrinterSettings.InstalledPrinters.Count > 0) {
                this.PageSettings = new PageSettings();
            }
            SetLicensedAttributes();
        }

        private void SetLicensedAttributes() {
            // Below the Advanced level, reflection writes true into the non-public isReadOnly
            // field of each listed property's ReadOnlyAttribute. The attribute object is fetched
            // from the descriptor for the Report type, not for this instance.
            if (DigiLicense.LicensedAs != DigiLicense.Level.Advanced) {
                foreach (var s in AdvancedProperties) {
                    var pData = TypeDescriptor.GetProperties(this.GetType())[s];
                    var rOnly = (ReadOnlyAttribute)pData.Attributes[typeof(ReadOnlyAttribute)];
                    var fld = rOnly.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fld.SetValue(rOnly, true);
                }
            }
        }

        Inclinometer mInst;

        public Inclinometer inclinometer {
            get {
                return mInst;
            }
            set {
                setInclinometer(value);
            }
        }

        /// <summary>
        /// Sets the Current Inclinometer and, if desired, updates all plots with newly selected inclinometer.
        /// </summary>
        /// <param name="inst">New current inclinometer</param>
        public void setInclinometer(Inclinometer inst) {
            // A null inclinometer resets InstID to 0 and marks the report as a template. A
            // non-null one copies its InstID but leaves isTemplate as it was.
            if (inst == null) {
                this.InstID = 0;
                this.mInst = inst;
                foreach (Plot plot in this.Plots) {
                    plot.Inst = inst;
                }
                isTemplate = true;
            } else {
                this.InstID = inst.InstID;
                this.mInst = inst;
                foreach (Plot plot in this.Plots) {
                    plot.Inst = inst;
                }
            }

        }

        /// <summary>
        /// Appends plots for the given type without clearing existing ones, and binds each to the
        /// current inclinometer, which may be null. Sizes and locations use a 100 by 100 layout.
        /// For example, a biaxial depth plot gives axis A at (0,0) and axis B at (50,0), each 50 by
        /// 100, side by side.
        /// </summary>
        public void SetTemplate(Plot.Type type, bool vertical = true, bool biaxial = true, Plot.ViewType view = Plot.ViewType.Default) {
            /// Set to defaults, so we don't need multiple ways to do the same things.
            Size sp = new Size(biaxial ? 50 : 100, 100);
            byte autoInc = 0x2;

            // Time plots are laid out as horizontal strips. A biaxial time plot gives two 100 by
            // 50 plots, A at (0,0) and B moved to (0,50). Vertical is forced false, so the page
            // goes landscape. Time plots also take a different AutoIncludes value.
            if (type == Plot.Type.Time) {
                autoInc = 0xA;
                sp = new Size(100, biaxial ? 50 : 100);
                vertical = false;
            }

            Plot plot = new Plot(this.mInst, type, axis: Plot.Axis.A, view: view);
            plot.Size = sp;
            plot.Location = new Point(0, 0);
            plot.AutoIncludes = autoInc;
            // For time plots, IsVertical is left at the Plot's own default.
            if (type != Plot.Type.Time) {
                plot.IsVertical = vertical;
            }

            Plots.Add(plot);
            if (biaxial) {
                // The second plot uses the B axis and always the default view, whatever view was
                // passed for the A plot.
                plot = new Plot(this.mInst, type, axis: Plot.Axis.B, view: Plot.ViewType.Default) {
                    Size = sp,
                    AutoIncludes = autoInc,
                    Location = new Point(50, 0)
                };
                if (type == Plot.Type.Time) {
                    plot.Location = new Point(0, 50);
                } else {
                    plot.IsVertical = vertical;
                }
                Plots.Add(plot);
            }
            // Vertical layouts print portrait and others landscape. This is skipped when no
            // printer was found at construction.
            if (PageSettings != null) {
                PageSettings.Landscape = !vertical;
            }

        }
    }
}
