// Stand-in for the parts of the outside chart control C1.Win.C1Chart that the 004 forms set:
// area and axes (with automatic "nice" scales computed from the data when read), titles,
// legend, styles and labels. C1Chart.cs lays them out and draws them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    public class Interaction
    {
        public bool Enabled { get; set; }
    }

    public class Title : ChartPart
    {
        private string text = "";

        internal Title(C1Chart chart, CompassEnum compass)
        {
            this.chart = chart;
            this.Compass = compass;
            this.Visible = true;
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? ""; this.Changed(); }
        }

        public bool Visible { get; set; }
        public CompassEnum Compass { get; set; }
    }

    public class Area : ChartPart
    {
        internal Area(C1Chart chart)
        {
            this.chart = chart;
            this.AxisX = new Axis(chart, 0);
            this.AxisY = new Axis(chart, 1);
            this.AxisY2 = new Axis(chart, 2) { Visible = false };
            this.PlotArea = new PlotArea(chart);
            this.Style = new Style(chart);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        /// <summary>The Y axis of group 1.</summary>
        public Axis AxisY2 { get; private set; }
        public PlotArea PlotArea { get; private set; }
        public Style Style { get; private set; }
        /// <summary>Swaps the axes: X runs up the plot and Y across.</summary>
        public bool Inverted { get; set; }
    }

    public class PlotArea : ChartPart
    {
        private Color backColor;

        internal PlotArea(C1Chart chart)
        {
            this.chart = chart;
            this.HatchStyle = HatchStyleEnum.NoHatch;
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; this.Changed(); }
        }

        public bool Boxed { get; set; }
        public GradientStyleEnum GradientStyle { get; set; }
        /// <summary>Other than NoHatch, the back colour is hatched in the chart's fore colour.</summary>
        public HatchStyleEnum HatchStyle { get; set; }
    }

    public class ChartGridStyle
    {
        public ChartGridStyle()
        {
            this.Color = Color.LightGray;
        }

        public bool Visible { get; set; }
        public LinePatternEnum Pattern { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>
    /// One axis. In auto mode Min, Max, UnitMajor and UnitMinor are computed from the data at
    /// the moment they are read; setting one turns its auto mode off.
    /// </summary>
    public class Axis : ChartPart
    {
        /// <summary>0 X, 1 Y, 2 Y2.</summary>
        internal int kind;
        private double min, max, unitMajor, unitMinor, origin;
        internal RotationEnum? rotation;

        internal Axis(C1Chart chart, int kind)
        {
            this.chart = chart;
            this.kind = kind;
            this.AutoMin = this.AutoMax = this.AutoMajor = this.AutoMinor = this.AutoOrigin = true;
            this.Visible = true;
            this.Text = "";
            this.AnnoFormatString = "";
            this.Alignment = StringAlignment.Center;
            this.GridMajor = new ChartGridStyle();
            this.GridMinor = new ChartGridStyle();
        }

        public bool AutoMin { get; set; }
        public bool AutoMax { get; set; }
        public bool AutoMajor { get; set; }
        public bool AutoMinor { get; set; }
        public bool AutoOrigin { get; set; }
        public bool Reversed { get; set; }
        public bool Visible { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>The axis title.</summary>
        public string Text { get; set; }
        public AnnotationMethodEnum AnnoMethod { get; set; }
        public FormatEnum AnnoFormat { get; set; }
        public string AnnoFormatString { get; set; }
        /// <summary>Degrees the tick labels of a horizontal axis are turned counter-clockwise.</summary>
        public int AnnotationRotation { get; set; }
        /// <summary>Position of the title along the axis.</summary>
        public StringAlignment Alignment { get; set; }
        public ChartGridStyle GridMajor { get; private set; }
        public ChartGridStyle GridMinor { get; private set; }

        /// <summary>Title direction; unset, a vertical axis reads upwards.</summary>
        public RotationEnum Rotation
        {
            get { return this.rotation ?? RotationEnum.Rotate0; }
            set { this.rotation = value; }
        }

        public double Min
        {
            get
            {
                if (!this.AutoMin)
                    return this.min;
                if (this.IsAngle)
                    return 0;
                double lo, hi;
                this.DataRange(out lo, out hi);
                double step = NiceStep(hi - lo);
                return Math.Floor(lo / step + 1e-9) * step;
            }
            set { this.min = value; this.AutoMin = false; this.Changed(); }
        }

        public double Max
        {
            get
            {
                if (!this.AutoMax)
                    return this.max;
                if (this.IsAngle)
                    return 360;
                double lo, hi;
                this.DataRange(out lo, out hi);
                double step = NiceStep(hi - lo);
                return Math.Ceiling(hi / step - 1e-9) * step;
            }
            set { this.max = value; this.AutoMax = false; this.Changed(); }
        }

        public double UnitMajor
        {
            get
            {
                if (!this.AutoMajor)
                    return this.unitMajor;
                return this.IsAngle ? 30 : NiceStep(this.Max - this.Min);
            }
            set { this.unitMajor = value; this.AutoMajor = false; this.Changed(); }
        }

        public double UnitMinor
        {
            get
            {
                if (!this.AutoMinor)
                    return this.unitMinor;
                // A major unit of 1, 5 (or 10) splits in fifths, one of 2 or 2.5 in quarters;
                // angles in halves.
                double major = this.UnitMajor;
                if (major <= 0 || this.IsAngle)
                    return major / 2;
                double mantissa = major / Math.Pow(10, Math.Floor(Math.Log10(major)));
                return major / (Math.Abs(mantissa - 2) < 0.01 || Math.Abs(mantissa - 2.5) < 0.01 ? 4 : 5);
            }
            set { this.unitMinor = value; this.AutoMinor = false; this.Changed(); }
        }

        /// <summary>Where the other axis crosses; the axes are drawn along the plot's edges.</summary>
        public double Origin
        {
            get { return this.AutoOrigin ? this.Min : this.origin; }
            set { this.origin = value; this.AutoOrigin = false; }
        }

        public void SetMinMax(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>The angle axis of a polar group 0 spans the full circle.</summary>
        private bool IsAngle
        {
            get { return this.kind == 0 && this.chart.ChartGroups[0].ChartType == Chart2DTypeEnum.Polar; }
        }

        /// <summary>
        /// Range of the data on this axis: X over both groups, Y over group 0, Y2 over the stacked
        /// tops of group 1 and zero. A polar radius starts at zero.
        /// </summary>
        private void DataRange(out double lo, out double hi)
        {
            lo = double.MaxValue;
            hi = double.MinValue;
            for (int g = 0; g < 2; g++)
            {
                ChartGroup group = this.chart.ChartGroups[g];
                if ((this.kind == 1 && g == 1) || (this.kind == 2 && g == 0))
                    continue;
                for (int s = 0; s < group.ChartData.SeriesList.Count; s++)
                {
                    ChartDataSeries series = group.ChartData.SeriesList[s];
                    for (int i = 0; i < series.Count; i++)
                    {
                        double v = this.kind == 0 ? series.XAt(i)
                            : series.Y.Value(i) + (this.kind == 2 ? this.chart.StackBase(group, s, i) : 0);
                        if (double.IsNaN(v))
                            continue;
                        lo = Math.Min(lo, v);
                        hi = Math.Max(hi, v);
                    }
                }
            }
            if (this.kind == 2 || (this.kind == 1 && this.chart.ChartGroups[0].ChartType == Chart2DTypeEnum.Polar))
            {
                lo = Math.Min(lo, 0);
                hi = Math.Max(hi, 0);
            }
            if (lo > hi)
            {
                lo = 0;
                hi = 1;
            }
            else if (lo == hi)
            {
                double d = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                lo -= d;
                hi += d;
            }
        }

        /// <summary>A step of 1, 2 or 5 times a power of ten that cuts the range into about six.</summary>
        internal static double NiceStep(double range)
        {
            if (!(range > 0) || double.IsInfinity(range))
                return 1;
            double raw = range / 6;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n < 1.5 ? 1 : n < 3.5 ? 2 : n < 7.5 ? 5 : 10) * mag;
        }

        /// <summary>Text of a tick value: a date for DateManual, else the format string or as many
        /// decimals as the major unit needs.</summary>
        internal string Format(double v)
        {
            if (this.AnnoFormat == FormatEnum.DateManual)
            {
                if (v < -657434 || v > 2958465)
                    return "";
                return DateTime.FromOADate(v).ToString(this.AnnoFormatString == "" ? "d" : this.AnnoFormatString);
            }
            if (this.AnnoFormatString != "")
                return v.ToString(this.AnnoFormatString);
            double step = Math.Abs(this.UnitMajor);
            int dec = 0;
            while (dec < 8 && step > 0 && Math.Abs(step * Math.Pow(10, dec) - Math.Round(step * Math.Pow(10, dec))) > 1e-6)
                dec++;
            return Math.Round(v, dec).ToString("F" + dec);
        }
    }

    public class Border
    {
        public Border()
        {
            this.Thickness = 1;
            this.Color = Color.Black;
        }

        public BorderStyleEnum BorderStyle { get; set; }
        public int Thickness { get; set; }
        public Color Color { get; set; }
    }

    public class Style : ChartPart
    {
        private Color backColor;

        internal Style(C1Chart chart)
        {
            this.chart = chart;
            this.Border = new Border();
            this.Opaque = true;
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; this.Changed(); }
        }

        public Border Border { get; private set; }
        /// <summary>Unset, the chart's font.</summary>
        public Font Font { get; set; }
        /// <summary>False leaves the background unfilled.</summary>
        public bool Opaque { get; set; }
        public AlignHorzEnum HorizontalAlignment { get; set; }
    }

    public class Legend : ChartPart
    {
        private Point location = new Point(-1, -1);
        private OrientationEnum orientation;

        internal Legend(C1Chart chart)
        {
            this.chart = chart;
            this.Style = new Style(chart);
            this.Compass = CompassEnum.East;
        }

        /// <summary>Top-left corner in client pixels; a negative coordinate places the legend by
        /// Compass.</summary>
        public Point Location
        {
            get { return this.location; }
            set { this.location = value; this.Changed(); }
        }

        /// <summary>The size as drawn, in client pixels.</summary>
        public Size Size
        {
            get { return Size.Round(this.chart.ClientLayout().Legend.Size); }
        }

        public Style Style { get; private set; }
        public CompassEnum Compass { get; set; }
        public bool Visible { get; set; }

        public OrientationEnum Orientation
        {
            get { return this.orientation; }
            set { this.orientation = value; this.Changed(); }
        }

        /// <summary>The series of the legend entry at a client point; point is -1 (an entry stands
        /// for a whole series).</summary>
        public bool SeriesFromCoord(int x, int y, ref int series, ref int point)
        {
            ChartLayout l = this.chart.ClientLayout();
            for (int i = 0; i < l.LegendEntries.Count; i++)
            {
                if (l.LegendEntries[i].Contains(x, y))
                {
                    series = l.LegendIndex[i];
                    point = -1;
                    return true;
                }
            }
            return false;
        }
    }

    public class ChartLabels
    {
        private C1Chart chart;

        internal ChartLabels(C1Chart chart)
        {
            this.chart = chart;
            this.LabelsCollection = new LabelsCollection(chart);
        }

        public LabelsCollection LabelsCollection { get; private set; }

        public Label this[int index] { get { return this.LabelsCollection.list[index]; } }

        /// <summary>The label of that name, or null.</summary>
        public Label this[string name]
        {
            get { return this.LabelsCollection.list.Find(l => l.Name == name); }
        }

        /// <summary>The topmost visible label drawn over a client point.</summary>
        public bool LabelFromCoord(int x, int y, ref int index)
        {
            ChartLayout l = this.chart.ClientLayout();
            for (int i = this.LabelsCollection.list.Count - 1; i >= 0; i--)
            {
                if (l.Labels[i].Contains(x, y))
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }
    }

    public class LabelsCollection : ChartPart
    {
        internal List<Label> list = new List<Label>();

        internal LabelsCollection(C1Chart chart)
        {
            this.chart = chart;
        }

        public Label AddNewLabel()
        {
            Label l = new Label(this.chart);
            this.list.Add(l);
            this.Changed();
            return l;
        }

        public void Clear()
        {
            this.list.Clear();
            this.Changed();
        }

        public void Remove(Label label)
        {
            this.list.Remove(label);
            this.Changed();
        }
    }

    /// <summary>
    /// Text or a picture placed by Compass and Offset from its attach point, which is also its
    /// Location (client pixels).
    /// </summary>
    public class Label : ChartPart
    {
        private string text = "";
        private bool visible;

        internal Label(C1Chart chart)
        {
            this.chart = chart;
            this.Style = new Style(chart);
            this.AttachMethodData = new AttachMethodData { parent = this };
            this.visible = true;
        }

        public string Name { get; set; }
        public Image Image { get; set; }
        /// <summary>Degrees the label is turned counter-clockwise about its centre.</summary>
        public int RotationOverride { get; set; }
        public AttachMethodData AttachMethodData { get; private set; }
        public Style Style { get; private set; }
        public AttachMethodEnum AttachMethod { get; set; }
        public LabelCompassEnum Compass { get; set; }
        /// <summary>Draws a line from the attach point to the label.</summary>
        public bool Connected { get; set; }
        /// <summary>Pixels between the attach point and the label.</summary>
        public int Offset { get; set; }
        /// <summary>The size a picture is drawn at.</summary>
        public Size SizeDefault { get; set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? ""; this.Changed(); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; this.Changed(); }
        }

        public Point Location
        {
            get { return new Point((int)Math.Round(this.AttachMethodData.X), (int)Math.Round(this.AttachMethodData.Y)); }
            set { this.AttachMethodData.X = value.X; this.AttachMethodData.Y = value.Y; }
        }

        /// <summary>The size as drawn (before rotation), in client pixels.</summary>
        public Size Size
        {
            get
            {
                ChartLayout l = this.chart.ClientLayout();
                int i = this.chart.ChartLabels.LabelsCollection.list.IndexOf(this);
                return i < 0 ? Size.Empty : Size.Round(l.LabelBoxes[i].Size);
            }
        }
    }

    public class AttachMethodData : ChartPart
    {
        private double x, y;

        public double X
        {
            get { return this.x; }
            set { this.x = value; this.Changed(); }
        }

        public double Y
        {
            get { return this.y; }
            set { this.y = value; this.Changed(); }
        }

        public int GroupIndex { get; set; }
        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
    }
}
