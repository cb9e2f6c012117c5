/*
 * Holds the layout and display options of a printable report: its plots, annotations, title, page
 * settings and link to an inclinometer. The constructor fills in defaults and then, below the
 * Advanced license level, makes several property-grid entries read-only by rewriting their
 * ReadOnlyAttribute through reflection. Setting the report ID or the inclinometer pushes the new
 * value down into every plot. SetTemplate adds one or two preset plots, sized and placed for the
 * chosen plot type.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;

namespace SolnoVik
{
    public class Report
    {
        /// <summary>
        /// Stays -1 until the report is given an ID; the constructor never changes it.
        /// </summary>
        private int mReportID = -1;
        private Inclinometer mInst;
        /// <summary>
        /// Assigning the ID also rewrites ReportID on each plot and ParentID on each annotation, so
        /// both lists must be non-null; the constructor creates them empty.
        /// </summary>
        [Browsable(false)]
        public int ReportID { get { return mReportID; } set { mReportID = value; foreach (Plot p in Plots) p.ReportID = mReportID; foreach (Annotation a in Annotations) a.ParentID = mReportID; } }
        [Browsable(false)]
        public int InstID {get;set;}

        [Category("General"), ReadOnly(false), DisplayName("Report Name"), Description("The name of the report.")]
        public string ReportName {get;set;}

        [Category("General"), ReadOnly(true), DisplayName("Is Template"), Browsable(false), Description("Defines if this is a template or saved report.")]
        public bool isTemplate { get; set; }

        [Category("Page Layout"), ReadOnly(false), DisplayName("Page Settings"), Browsable(false), Description("Page settings to use for formatting and printing the report.")]
        public System.Drawing.Printing.PageSettings PageSettings { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Report Title"), Description("The title shown on the report.")]
        public string ReportTitle { get; set; }
        
        [Category("Appearance"), ReadOnly(false), DisplayName("Report Title Font"), Description("Font to use for the report title block.")]
        public Font TitleFont { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Markup Report"), Description("Whether or not to display Title Block and Annotations on this Report.")]
        public bool ShowAnnotations { get; set; }

        /// <summary>
        /// SetLicensedAttributes looks these names up through TypeDescriptor, so each must match a
        /// property of this class that carries a ReadOnlyAttribute. Annotations is included even
        /// though it is hidden from the grid.
        /// </summary>
        private string[] AdvancedProperties = { "ReportName", "ReportTitle", "TitleFont", "ShowAnnotations", "Annotations" };

        [Category("Appearance"), ReadOnly(false), Browsable(false), DisplayName("Annotations"), Description("Collection of Annotations displayed on this Report.")]
        public  List<Annotation> Annotations { get; set; }

        [Category("Appearance"), ReadOnly(false), Browsable(false), DisplayName("Plots"), Description("Collection of Plots displayed on this Report.")]
        public List<Plot> Plots { get; set; }

        [Category("Appearance"), ReadOnly(false), DisplayName("Show Borders"), Description("Whether or not to show borders around the plots.")]
        public bool ShowBorders { get; set; }

        public Report()
        {
            ReportTitle = "New Report";
            ReportName = "New_Report";
            TitleFont = Control.DefaultFont;

            isTemplate = true;

            Plots = new List<Plot>();
            Annotations = new List<Annotation>();

            // PageSettings stays null when no printer is installed, which is why SetTemplate
            // checks it before setting the orientation.
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                PageSettings = new System.Drawing.Printing.PageSettings();

            SetLicensedAttributes();

            typeof(Plot).GetProperties();
        }

        private void SetLicensedAttributes()
        {
            // For any license level other than Advanced, the attribute's non-public field named by
            // Plot.ReadOnlyField is set to true, so the property grid shows each listed property
            // as read-only.
            if (DigiLicense.LicensedAs != DigiLicense.Level.Advanced)
            {
                foreach (string p in AdvancedProperties)
                {
                    PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(GetType())[p];
                    ReadOnlyAttribute descriptionAttribute = (ReadOnlyAttribute)propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];
                    FieldInfo fieldToChange = descriptionAttribute.GetType().GetField(Plot.ReadOnlyField, BindingFlags.NonPublic | BindingFlags.Instance);
                    fieldToChange.SetValue(descriptionAttribute, true);
                }
            }
        }

        public Inclinometer inclinometer
        {
            get { return mInst; }
            set { setInclinometer(value); }
        }

        public void setInclinometer(Inclinometer inst)
        {
            // A null inclinometer resets InstID to 0, clears it from every plot and marks the
            // report as a template again; a non-null one supplies its InstID but leaves isTemplate
            // unchanged.
            if (inst == null)
            {
                InstID = 0;
                mInst = inst;
                foreach (Plot p in Plots)
                    p.Inst = inst;
                isTemplate = true;
                return;
            }
            InstID = inst.InstID;
            mInst = inst;
            foreach (Plot p in Plots)
                p.Inst = inst;
        }

        /// <summary>
        /// Non-time plots are 50 wide when biaxial (100 otherwise) by 100 high and sit side by
        /// side, A at (0,0) and B at (50,0). Time plots are 100 wide by 50 high when biaxial and
        /// are stacked, B at (0,50); they are also forced horizontal, so the page turns landscape.
        /// The view argument reaches only the axis A plot.
        /// </summary>
        public void SetTemplate(Plot.Type type, bool vertical = true, bool biaxial = true, Plot.ViewType view = Plot.ViewType.Default)
        {
            Size size = new Size(biaxial ? 50 : 100, 100);
            // AutoIncludes is 2 for non-time plots and 10 for time plots.
            byte incs = 2;
            if (type == Plot.Type.Time)
            {
                incs = 10;
                size = new Size(100, biaxial ? 50 : 100);
                vertical = false;
            }
            Plot plot = new Plot(mInst, type, Plot.Axis.A, view);
            plot.Size = size;
            plot.Location = new Point(00, 00);
            plot.AutoIncludes = incs;
            if (type != Plot.Type.Time)
                plot.IsVertical = vertical;
            Plots.Add(plot);
            if (biaxial)
            {
                plot = new Plot(mInst, type, Plot.Axis.B);
                plot.Size = size;
                plot.AutoIncludes = incs;
                plot.Location = new Point(50, 00);
                if (type == Plot.Type.Time)
                    plot.Location = new Point(00, 50);
                else
                    plot.IsVertical = vertical;
                Plots.Add(plot);
            }
            // Orientation follows the plots: vertical layouts print portrait and horizontal ones
            // print landscape.
            if (PageSettings != null)
                PageSettings.Landscape = !vertical;
        }
    }
}
