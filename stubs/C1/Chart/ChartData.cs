// Stand-in for the data side of the outside chart control C1.Win.C1Chart: chart groups, their
// series and the typed data arrays. Values keep the type they were stored as (float unless
// DataType says otherwise), so the callers' casts such as (float)series.Y[i] hold.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// A part of a chart. A change asks the owning chart (found through the parent chain) to
    /// repaint.
    /// </summary>
    public class ChartPart
    {
        internal C1Chart chart;
        internal ChartPart parent;

        internal C1Chart Owner
        {
            get { return this.chart ?? (this.parent == null ? null : this.parent.Owner); }
        }

        internal void Changed()
        {
            C1Chart c = this.Owner;
            if (c != null)
                c.Changed();
        }
    }

    public class ChartGroups
    {
        private ChartGroup[] groups;

        internal ChartGroups(C1Chart chart)
        {
            this.groups = new ChartGroup[] { new ChartGroup(chart, 0), new ChartGroup(chart, 1) };
        }

        public ChartGroup Group0 { get { return this.groups[0]; } }

        public ChartGroup this[int index] { get { return this.groups[index]; } }
    }

    public class ChartGroup : ChartPart
    {
        internal int index;
        private Chart2DTypeEnum chartType;

        internal ChartGroup(C1Chart chart, int index)
        {
            this.chart = chart;
            this.index = index;
            this.ChartData = new ChartData(this);
            this.Polar = new PolarProperties();
        }

        public ChartData ChartData { get; private set; }
        public PolarProperties Polar { get; private set; }
        public string Name { get; set; }
        /// <summary>Stacked areas: a series sits on the earlier series that share its X values.</summary>
        public bool Stacked { get; set; }

        public Chart2DTypeEnum ChartType
        {
            get { return this.chartType; }
            set { this.chartType = value; this.Changed(); }
        }

        /// <summary>
        /// Nearest series to a client point: its line segments (Lines) or its points (Points).
        /// dist is in pixels. False when the group holds no data.
        /// </summary>
        public bool CoordToSeriesIndex(int x, int y, PlotElementEnum el, ref int series, ref int dist)
        {
            int point = -1;
            return this.chart.Nearest(this, x, y, el, -1, false, ref series, ref point, ref dist);
        }

        /// <summary>Nearest point of one series to a client point; dist in pixels.</summary>
        public bool CoordToPointIndex(int x, int y, PlotElementEnum el, int series, ref int point, ref int dist)
        {
            return this.chart.Nearest(this, x, y, PlotElementEnum.Points, series, false, ref series, ref point, ref dist);
        }

        /// <summary>
        /// Nearest point measured along the screen's Y direction only (ties go to the point nearer
        /// in X). True whenever the group holds any data; the caller judges dist.
        /// </summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum f, ref int series, ref int point, ref int dist)
        {
            return this.chart.Nearest(this, x, y, PlotElementEnum.Points, -1, true, ref series, ref point, ref dist);
        }
    }

    public class PolarProperties
    {
        /// <summary>Screen direction of angle 0, in degrees clockwise from East (270 is North).</summary>
        internal double start;

        public void SetStartDegrees(double deg)
        {
            this.start = deg;
        }
    }

    public class ChartData : ChartPart
    {
        internal ChartData(ChartGroup group)
        {
            this.parent = group;
            this.SeriesList = new ChartDataSeriesCollection(this);
            this.PointStylesList = new List<object>();
        }

        public ChartDataSeriesCollection SeriesList { get; private set; }
        public List<object> PointStylesList { get; private set; }

        public ChartDataSeries this[int index] { get { return this.SeriesList[index]; } }

        public double MinX { get { return this.Range(true, false); } }
        public double MaxX { get { return this.Range(true, true); } }
        public double MinY { get { return this.Range(false, false); } }
        public double MaxY { get { return this.Range(false, true); } }

        /// <summary>Smallest or largest X or Y over the group's series (dates as OLE dates); 0 with no data.</summary>
        private double Range(bool x, bool max)
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (ChartDataSeries s in this.SeriesList)
            {
                for (int i = 0; i < s.Count; i++)
                {
                    double v = x ? s.XAt(i) : s.Y.Value(i);
                    if (double.IsNaN(v))
                        continue;
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            }
            if (lo > hi)
                return 0;
            return max ? hi : lo;
        }
    }

    public class ChartDataSeriesCollection : ChartPart, IEnumerable<ChartDataSeries>
    {
        private List<ChartDataSeries> list = new List<ChartDataSeries>();

        internal ChartDataSeriesCollection(ChartData data)
        {
            this.parent = data;
        }

        public int Count { get { return this.list.Count; } }

        public ChartDataSeries this[int index] { get { return this.list[index]; } }

        public int Add(ChartDataSeries series)
        {
            series.parent = this;
            this.list.Add(series);
            this.Changed();
            return this.list.Count - 1;
        }

        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries s = new ChartDataSeries();
            this.Add(s);
            return s;
        }

        public void Clear()
        {
            this.list.Clear();
            this.Changed();
        }

        public IEnumerator<ChartDataSeries> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
    }

    public class ChartDataSeries : ChartPart
    {
        public ChartDataSeries()
        {
            this.X = new ChartDataArray(this);
            this.Y = new ChartDataArray(this);
            this.FillStyle = new FillStyle();
            this.LineStyle = new LineStyle();
            this.SymbolStyle = new ChartSymbolStyle();
            this.PointData = new PointDataList(this);
            this.LegendEntry = true;
        }

        public string Label { get; set; }
        public object Tag { get; set; }
        public FillStyle FillStyle { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public ChartSymbolStyle SymbolStyle { get; private set; }
        public ChartDataArray X { get; private set; }
        public ChartDataArray Y { get; private set; }
        public PointDataList PointData { get; private set; }
        public bool LegendEntry { get; set; }
        public FitTypeEnum FitType { get; set; }
        /// <summary>With no X values, the points are numbered 0, 1, 2... along X.</summary>
        public bool AutoEnumerate { get; set; }

        /// <summary>Points that have a Y value.</summary>
        internal int Count
        {
            get { return this.Y.Length; }
        }

        internal double XAt(int i)
        {
            if (i < this.X.Length)
                return this.X.Value(i);
            return this.AutoEnumerate && this.X.Length == 0 ? i : double.NaN;
        }
    }

    /// <summary>The points of a series as (X, Y) pairs; dates as OLE dates.</summary>
    public class PointDataList
    {
        private ChartDataSeries series;

        internal PointDataList(ChartDataSeries series)
        {
            this.series = series;
        }

        public object this[int index]
        {
            get { return new PointF((float)this.series.XAt(index), (float)this.series.Y.Value(index)); }
        }
    }

    public class ChartDataArray : ChartPart
    {
        private List<object> values = new List<object>();
        private Type dataType = typeof(float);

        internal ChartDataArray(ChartDataSeries series)
        {
            this.parent = series;
        }

        /// <summary>The type values are stored as; setting it converts the values held.</summary>
        public Type DataType
        {
            get { return this.dataType; }
            set
            {
                this.dataType = value;
                for (int i = 0; i < this.values.Count; i++)
                    this.values[i] = this.Convert(this.values[i]);
            }
        }

        public int Length { get { return this.values.Count; } }

        public object this[int index] { get { return this.values[index]; } }

        /// <summary>Replaces the contents with the elements of an array.</summary>
        public void CopyDataIn(object array)
        {
            this.values.Clear();
            foreach (object v in (Array)array)
                this.values.Add(this.Convert(v));
            this.Changed();
        }

        public object CopyDataOut(Type t)
        {
            Array a = Array.CreateInstance(t, this.values.Count);
            for (int i = 0; i < this.values.Count; i++)
            {
                object v = this.values[i];
                if (t == typeof(DateTime))
                    a.SetValue(v is DateTime ? v : DateTime.FromOADate(this.Value(i)), i);
                else
                    a.SetValue(System.Convert.ChangeType(v is DateTime ? this.Value(i) : v, t), i);
            }
            return a;
        }

        /// <summary>Appends one value; returns its index.</summary>
        public int Add(object v)
        {
            this.values.Add(this.Convert(v));
            this.Changed();
            return this.values.Count - 1;
        }

        /// <summary>The value at index as a number (dates as OLE dates); NaN past the end.</summary>
        internal double Value(int index)
        {
            if (index >= this.values.Count)
                return double.NaN;
            object v = this.values[index];
            return v is DateTime ? ((DateTime)v).ToOADate() : System.Convert.ToDouble(v);
        }

        private object Convert(object v)
        {
            if (this.dataType == typeof(DateTime))
                return v is DateTime ? v : DateTime.FromOADate(System.Convert.ToDouble(v));
            if (v is DateTime)
                v = ((DateTime)v).ToOADate();
            return System.Convert.ChangeType(v, this.dataType);
        }
    }

    public class FillStyle
    {
        public FillStyle()
        {
            this.Alpha = 255;
            this.HatchStyle = HatchStyleEnum.NoHatch;
        }

        /// <summary>Opacity of the fill colours, 0 to 255.</summary>
        public int Alpha { get; set; }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public FillTypeEnum FillType { get; set; }
        public HatchStyleEnum HatchStyle { get; set; }
        public GradientStyleEnum GradientStyle { get; set; }
    }

    public class LineStyle
    {
        public Color Color { get; set; }
        public LinePatternEnum Pattern { get; set; }
    }

    public class ChartSymbolStyle
    {
        public Color Color { get; set; }
        public SymbolShapeEnum Shape { get; set; }
    }
}
