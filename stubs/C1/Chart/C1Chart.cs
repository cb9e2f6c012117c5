// Stand-in for the outside 2D chart control C1.Win.C1Chart.C1Chart, written from the calls the
// 004 forms make. One layout routine serves painting, Draw(Graphics, Rectangle) (printing),
// images and hit-testing, so all four agree.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Where everything goes for one target rectangle. Positions given in client pixels (legend
    /// location, label attach points) are scaled by Sx/Sy when the target is not the client area.
    /// </summary>
    internal class ChartLayout
    {
        public float Sx = 1, Sy = 1;
        public RectangleF Bounds, Header, Footer, Legend, Area, Plot;
        public bool Polar;
        public PointF Center;
        public float Radius;
        /// <summary>Per axis (X, Y, Y2): scale, ticks, side (0 bottom, 1 left, 2 top, 3 right).</summary>
        public double[] Min = new double[3], Max = new double[3], Major = new double[3], Minor = new double[3];
        public List<double>[] Ticks = new List<double>[3];
        public int[] Side = new int[3];
        public float[] LabelExtent = new float[3];
        public SizeF[] TitleSize = new SizeF[3];
        public List<RectangleF> LegendEntries = new List<RectangleF>();
        public List<ChartDataSeries> LegendItems = new List<ChartDataSeries>();
        public List<int> LegendIndex = new List<int>();
        public List<bool> LegendArea = new List<bool>();
        /// <summary>Per label: its box before rotation, the area it covers, and its attach point.</summary>
        public List<RectangleF> LabelBoxes = new List<RectangleF>();
        public List<RectangleF> Labels = new List<RectangleF>();
        public List<PointF> LabelAnchors = new List<PointF>();
    }

    public class C1Chart : Control, ISupportInitialize
    {
        private const float Tick = 5, Gap = 4;
        private static readonly Color[] Palette = { Color.Blue, Color.Red, Color.Green, Color.Orange,
            Color.Purple, Color.Brown, Color.DarkCyan, Color.Magenta };

        private int updates;
        private bool repaint = true;
        private BorderStyle borderStyle;
        private ColorGeneration colorGeneration;

        public C1Chart()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.ChartGroups = new ChartGroups(this);
            this.ChartArea = new Area(this);
            this.Legend = new Legend(this);
            this.Interaction = new Interaction();
            this.Header = new Title(this, CompassEnum.North);
            this.Footer = new Title(this, CompassEnum.South);
            this.ChartLabels = new ChartLabels(this);
        }

        public Area ChartArea { get; private set; }
        public Legend Legend { get; private set; }
        public Interaction Interaction { get; private set; }
        public ChartGroups ChartGroups { get; private set; }
        public Title Header { get; private set; }
        public Title Footer { get; private set; }
        public ChartLabels ChartLabels { get; private set; }
        /// <summary>The designer's saved settings; not read.</summary>
        public string PropBag { get; set; }

        public BorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set { this.borderStyle = value; this.Invalidate(); }
        }

        public ColorGeneration ColorGeneration
        {
            get { return this.colorGeneration; }
            set { this.colorGeneration = value; this.Changed(); }
        }

        /// <summary>False holds back repainting until it is set again.</summary>
        public bool Repaint
        {
            get { return this.repaint; }
            set { this.repaint = value; this.Changed(); }
        }

        public void BeginUpdate()
        {
            this.updates++;
        }

        public void EndUpdate()
        {
            if (this.updates > 0)
                this.updates--;
            this.Changed();
        }

        void ISupportInitialize.BeginInit()
        {
            this.BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            this.EndUpdate();
        }

        internal void Changed()
        {
            if (this.updates == 0 && this.repaint)
                this.Invalidate();
        }

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.Render(e.Graphics, this.ClientRectangle);
            if (this.borderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
            else if (this.borderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, Border3DStyle.Sunken);
        }

        /// <summary>Draws the chart into bounds (any units, e.g. a printer page's).</summary>
        public void Draw(Graphics g, Rectangle bounds)
        {
            GraphicsState state = g.Save();
            if (CanClip(g))
                g.SetClip(bounds);
            this.Render(g, bounds);
            g.Restore(state);
        }

        /// <summary>The layout of the client area, for hit-testing and sizes in client pixels.</summary>
        internal ChartLayout ClientLayout()
        {
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                return this.Layout(g, this.ClientRectangle);
            }
        }

        internal ChartLayout Layout(Graphics g, RectangleF bounds)
        {
            ChartLayout l = new ChartLayout();
            Area a = this.ChartArea;
            Axis[] axes = { a.AxisX, a.AxisY, a.AxisY2 };
            l.Bounds = bounds;
            if (this.ClientSize.Width > 0 && this.ClientSize.Height > 0)
            {
                l.Sx = bounds.Width / this.ClientSize.Width;
                l.Sy = bounds.Height / this.ClientSize.Height;
            }
            l.Polar = this.ChartGroups[0].ChartType == Chart2DTypeEnum.Polar;
            for (int k = 0; k < 3; k++)
            {
                l.Min[k] = axes[k].Min;
                l.Max[k] = axes[k].Max;
                l.Major[k] = axes[k].UnitMajor;
                l.Minor[k] = axes[k].UnitMinor;
                l.Ticks[k] = Ticks(l.Min[k], l.Max[k], l.Major[k]);
                if (l.Polar && k == 0)
                    l.Ticks[k].Remove(360);
                l.Side[k] = k == 0 ? (a.Inverted ? 1 : 0) : k == 1 ? (a.Inverted ? 0 : 1) : (a.Inverted ? 2 : 3);
            }

            RectangleF r = RectangleF.Inflate(bounds, -Gap, -Gap);
            r = Place(r, this.TitleSize(g, this.Header), this.Header.Compass, out l.Header);
            r = Place(r, this.TitleSize(g, this.Footer), this.Footer.Compass, out l.Footer);
            r = this.LayoutLegend(g, l, r);
            l.Area = r;

            // Room for each visible axis: ticks, tick labels and title, on its side.
            float[] room = { Gap, Gap, Gap, Gap };
            for (int k = 0; k < 3; k++)
            {
                Axis ax = axes[k];
                if (!ax.Visible || (l.Polar && k == 2))
                    continue;
                bool horizontal = l.Polar || l.Side[k] % 2 == 0;
                Font f = ax.Font ?? this.Font;
                foreach (double v in l.Ticks[k])
                {
                    SizeF s = Rotated(g.MeasurePrinterString(ax.Format(v), f), horizontal && l.Side[k] == 0 ? ax.AnnotationRotation : 0);
                    l.LabelExtent[k] = Math.Max(l.LabelExtent[k], horizontal ? s.Height : s.Width);
                }
                if (ax.Text != "")
                {
                    SizeF s = g.MeasurePrinterString(ax.Text, f);
                    bool turned = !l.Polar && (ax.rotation ?? (horizontal ? RotationEnum.Rotate0 : RotationEnum.Rotate270)) == RotationEnum.Rotate270;
                    l.TitleSize[k] = turned ? new SizeF(s.Height, s.Width) : s;
                }
                if (l.Polar)
                    continue;
                room[l.Side[k]] = Tick + 2 + l.LabelExtent[k] +
                    (ax.Text == "" ? 0 : Gap + (horizontal ? l.TitleSize[k].Height : l.TitleSize[k].Width));
            }

            if (l.Polar)
            {
                // A circle inside room for the angle labels, with the radius title below.
                float m = Math.Max(l.LabelExtent[0], l.LabelExtent[1]) + Gap;
                float below = a.AxisY.Visible && a.AxisY.Text != "" ? l.TitleSize[1].Height + Gap : 0;
                float side = Math.Max(1, Math.Min(r.Width - 2 * m, r.Height - 2 * m - below));
                l.Radius = side / 2;
                l.Center = new PointF(r.X + r.Width / 2, r.Y + (r.Height - below) / 2);
                l.Plot = new RectangleF(l.Center.X - l.Radius, l.Center.Y - l.Radius, side, side);
            }
            else
            {
                // Half a tick label of room past the ends of the axes.
                room[2] = Math.Max(room[2], g.MeasurePrinterString("0", this.Font).Height / 2);
                room[3] = Math.Max(room[3], 12);
                l.Plot = new RectangleF(r.X + room[1], r.Y + room[2],
                    Math.Max(1, r.Width - room[1] - room[3]), Math.Max(1, r.Height - room[0] - room[2]));
            }

            this.LayoutLabels(g, l);
            return l;
        }

        private SizeF TitleSize(Graphics g, Title t)
        {
            return t.Visible && t.Text != "" ? g.MeasurePrinterString(t.Text, this.Font) : SizeF.Empty;
        }

        /// <summary>Puts a block of size s at one side of r (centred along it); returns what is left.</summary>
        private static RectangleF Place(RectangleF r, SizeF s, CompassEnum c, out RectangleF placed)
        {
            placed = RectangleF.Empty;
            if (s.IsEmpty)
                return r;
            switch (c)
            {
                case CompassEnum.North:
                    placed = new RectangleF(r.X + (r.Width - s.Width) / 2, r.Y, s.Width, s.Height);
                    return RectangleF.FromLTRB(r.Left, r.Top + s.Height + Gap, r.Right, r.Bottom);
                case CompassEnum.South:
                    placed = new RectangleF(r.X + (r.Width - s.Width) / 2, r.Bottom - s.Height, s.Width, s.Height);
                    return RectangleF.FromLTRB(r.Left, r.Top, r.Right, r.Bottom - s.Height - Gap);
                case CompassEnum.East:
                    placed = new RectangleF(r.Right - s.Width, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                    return RectangleF.FromLTRB(r.Left, r.Top, r.Right - s.Width - Gap, r.Bottom);
                default:
                    placed = new RectangleF(r.X, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                    return RectangleF.FromLTRB(r.Left + s.Width + Gap, r.Top, r.Right, r.Bottom);
            }
        }

        /// <summary>
        /// Legend entries (series with LegendEntry, group 0 then 1), stacked or in rows, placed at
        /// Location or by Compass.
        /// </summary>
        private RectangleF LayoutLegend(Graphics g, ChartLayout l, RectangleF r)
        {
            Legend lg = this.Legend;
            if (!lg.Visible)
                return r;
            Font f = lg.Style.Font ?? this.Font;
            float lh = f.GetHeight(g), swatch = 2 * lh, pad = Gap;
            bool vertical = lg.Orientation == OrientationEnum.Vertical || (lg.Orientation == OrientationEnum.Auto &&
                (lg.Compass == CompassEnum.East || lg.Compass == CompassEnum.West));
            List<SizeF> sizes = new List<SizeF>();
            for (int gi = 0; gi < 2; gi++)
            {
                ChartGroup group = this.ChartGroups[gi];
                for (int s = 0; s < group.ChartData.SeriesList.Count; s++)
                {
                    ChartDataSeries series = group.ChartData.SeriesList[s];
                    if (!series.LegendEntry || (gi == 1 && l.Polar))
                        continue;
                    SizeF ts = g.MeasurePrinterString(series.Label ?? "", f);
                    sizes.Add(new SizeF(swatch + lh / 2 + ts.Width, Math.Max(lh, ts.Height)));
                    l.LegendItems.Add(series);
                    l.LegendIndex.Add(s);
                    l.LegendArea.Add(group.ChartType == Chart2DTypeEnum.Area);
                }
            }
            if (sizes.Count == 0)
                return r;

            // Entry positions from the legend's corner; rows wrap at the width available.
            float width = 0, x = pad, y = pad, rowH = 0, widest = 0;
            foreach (SizeF s in sizes)
                widest = Math.Max(widest, s.Width);
            foreach (SizeF s in sizes)
            {
                if (vertical)
                {
                    float indent = lg.Style.HorizontalAlignment == AlignHorzEnum.Center ? (widest - s.Width) / 2 : 0;
                    l.LegendEntries.Add(new RectangleF(pad + indent, y, s.Width, s.Height));
                    y += s.Height;
                    width = widest + 2 * pad;
                    continue;
                }
                if (x > pad && x + s.Width + pad > r.Width)
                {
                    x = pad;
                    y += rowH;
                    rowH = 0;
                }
                l.LegendEntries.Add(new RectangleF(x, y, s.Width, s.Height));
                x += s.Width + lh;
                rowH = Math.Max(rowH, s.Height);
                width = Math.Max(width, x - lh + pad);
            }
            SizeF size = new SizeF(width, (vertical ? y : y + rowH) + pad);

            Point loc = lg.Location;
            RectangleF placed;
            if (loc.X >= 0 && loc.Y >= 0)
                placed = new RectangleF(l.Bounds.X + loc.X * l.Sx, l.Bounds.Y + loc.Y * l.Sy, size.Width, size.Height);
            else
                r = Place(r, size, lg.Compass, out placed);
            l.Legend = placed;
            for (int i = 0; i < l.LegendEntries.Count; i++)
            {
                RectangleF e = l.LegendEntries[i];
                e.Offset(placed.Location);
                l.LegendEntries[i] = e;
            }
            return r;
        }

        /// <summary>Each label's box: Offset pixels from its attach point towards Compass.</summary>
        private void LayoutLabels(Graphics g, ChartLayout l)
        {
            foreach (Label lab in this.ChartLabels.LabelsCollection.list)
            {
                PointF p = new PointF(l.Bounds.X + (float)lab.AttachMethodData.X * l.Sx,
                    l.Bounds.Y + (float)lab.AttachMethodData.Y * l.Sy);
                SizeF s;
                if (lab.Image != null)
                {
                    Size d = lab.SizeDefault.IsEmpty ? lab.Image.Size : lab.SizeDefault;
                    s = new SizeF(d.Width * l.Sx, d.Height * l.Sy);
                }
                else
                {
                    s = g.MeasurePrinterString(lab.Text, lab.Style.Font ?? this.Font);
                    s = new SizeF(s.Width + 4, s.Height + 2);
                }
                float dx = 1, dy = 0;
                if (lab.Compass == LabelCompassEnum.SouthEast)
                    dx = dy = 0.7071f;
                PointF q = new PointF(p.X + dx * lab.Offset * l.Sx, p.Y + dy * lab.Offset * l.Sy);
                RectangleF box = new RectangleF(dx > 0.1 ? q.X : q.X - s.Width, dy > 0.1 ? q.Y : dy < -0.1 ? q.Y - s.Height : q.Y - s.Height / 2, s.Width, s.Height);
                SizeF turned = Rotated(box.Size, lab.RotationOverride);
                l.LabelBoxes.Add(box);
                l.LabelAnchors.Add(p);
                l.Labels.Add(lab.Visible ? new RectangleF(box.X + (box.Width - turned.Width) / 2,
                    box.Y + (box.Height - turned.Height) / 2, turned.Width, turned.Height) : RectangleF.Empty);
            }
        }

        /// <summary>Size of the box that holds s turned by deg degrees.</summary>
        private static SizeF Rotated(SizeF s, double deg)
        {
            double t = deg * Math.PI / 180, c = Math.Abs(Math.Cos(t)), n = Math.Abs(Math.Sin(t));
            return new SizeF((float)(s.Width * c + s.Height * n), (float)(s.Width * n + s.Height * c));
        }

        private static List<double> Ticks(double min, double max, double step)
        {
            List<double> t = new List<double>();
            double lo = Math.Min(min, max), hi = Math.Max(min, max);
            if (!(step > 0) || (hi - lo) / step > 500)
                return t;
            double first = Math.Ceiling(lo / step - 1e-9);
            for (int i = 0; (first + i) * step <= hi + step * 1e-9; i++)
                t.Add(Math.Round((first + i) * step, 10));
            return t;
        }

        /// <summary>Where a value falls along axis k, 0 at its start and 1 at its end.</summary>
        private double Frac(ChartLayout l, int k, double v)
        {
            double f = l.Max[k] == l.Min[k] ? 0.5 : (v - l.Min[k]) / (l.Max[k] - l.Min[k]);
            Axis ax = k == 0 ? this.ChartArea.AxisX : k == 1 ? this.ChartArea.AxisY : this.ChartArea.AxisY2;
            return ax.Reversed ? 1 - f : f;
        }

        /// <summary>Position of a data point of a group (group 1 against Y2).</summary>
        internal PointF Map(ChartLayout l, int group, double x, double y)
        {
            if (group == 0 && l.Polar)
            {
                double rad = Math.Max(0, this.Frac(l, 1, y)) * l.Radius;
                double ang = this.Angle(x);
                return new PointF(l.Center.X + (float)(Math.Cos(ang) * rad), l.Center.Y + (float)(Math.Sin(ang) * rad));
            }
            float fx = (float)this.Frac(l, 0, x), fy = (float)this.Frac(l, group == 1 ? 2 : 1, y);
            if (this.ChartArea.Inverted)
                return new PointF(l.Plot.Left + fy * l.Plot.Width, l.Plot.Bottom - fx * l.Plot.Height);
            return new PointF(l.Plot.Left + fx * l.Plot.Width, l.Plot.Bottom - fy * l.Plot.Height);
        }

        /// <summary>Screen angle (radians, clockwise from East) of a polar angle in degrees.
        /// Reversed X runs clockwise.</summary>
        private double Angle(double deg)
        {
            double start = this.ChartGroups[0].Polar.start;
            return (start + (this.ChartArea.AxisX.Reversed ? deg : -deg)) * Math.PI / 180;
        }

        /// <summary>Sum of the earlier series of a stacked group at point i, where they share its X.</summary>
        internal double StackBase(ChartGroup group, int s, int i)
        {
            double sum = 0;
            if (!group.Stacked)
                return 0;
            ChartDataSeries me = group.ChartData.SeriesList[s];
            for (int j = 0; j < s; j++)
            {
                ChartDataSeries other = group.ChartData.SeriesList[j];
                double v = other.Y.Value(i);
                if (other.Count == me.Count && other.XAt(i) == me.XAt(i) && !double.IsNaN(v))
                    sum += v;
            }
            return sum;
        }

        private Color SeriesColor(int index, Color own)
        {
            return this.colorGeneration == ColorGeneration.Flow || own.IsEmpty ? Palette[index % Palette.Length] : own;
        }

        private static Color Fade(Color c, int alpha)
        {
            return Color.FromArgb(c.A * Math.Max(0, Math.Min(255, alpha)) / 255, c);
        }

        private Brush FillBrush(FillStyle f, RectangleF r)
        {
            Color c1 = Fade(f.Color1, f.Alpha), c2 = Fade(f.Color2, f.Alpha);
            if (f.FillType == FillTypeEnum.GradientSigmaEndsIn && r.Width > 0 && r.Height > 0)
            {
                LinearGradientBrush b = new LinearGradientBrush(r, c2, c1, this.ChartArea.Inverted ? 0f : 90f);
                b.SetSigmaBellShape(0.5f);
                return b;
            }
            if (f.HatchStyle == HatchStyleEnum.NoHatch)
                return new SolidBrush(c2);
            return new HatchBrush((HatchStyle)f.HatchStyle, c2, c1);
        }

        private void Render(Graphics g, Rectangle bounds)
        {
            ChartLayout l = this.Layout(g, bounds);
            Area a = this.ChartArea;
            using (Brush back = new SolidBrush(this.BackColor))
                g.FillRectangle(back, bounds);
            if (a.Style.Opaque && a.Style.BackColor.A > 0)
                using (Brush b = new SolidBrush(a.Style.BackColor))
                    g.FillRectangle(b, l.Area);
            DrawBorder(g, a.Style.Border, l.Area);

            if (a.PlotArea.BackColor.A > 0)
            {
                using (Brush b = a.PlotArea.HatchStyle == HatchStyleEnum.NoHatch ? (Brush)new SolidBrush(a.PlotArea.BackColor)
                    : new HatchBrush((HatchStyle)a.PlotArea.HatchStyle, this.ForeColor, a.PlotArea.BackColor))
                {
                    if (l.Polar)
                        g.FillEllipse(b, l.Plot);
                    else
                        g.FillRectangle(b, l.Plot);
                }
            }
            this.DrawGrids(g, l);

            Region clip = g.Clip;
            if (CanClip(g))
                g.SetClip(RectangleF.Inflate(l.Plot, 1, 1), CombineMode.Intersect);
            if (!l.Polar)
                this.DrawGroup(g, l, 1);
            this.DrawGroup(g, l, 0);
            g.Clip = clip;

            this.DrawAxes(g, l);
            using (Brush fore = new SolidBrush(this.ForeColor))
            {
                if (!l.Header.IsEmpty)
                    DrawText(g, this.Header.Text, this.Font, fore, l.Header, StringAlignment.Center);
                if (!l.Footer.IsEmpty)
                    DrawText(g, this.Footer.Text, this.Font, fore, l.Footer, StringAlignment.Center);
            }
            this.DrawLegend(g, l);
            this.DrawLabels(g, l);
        }

        /// <summary>
        /// False for Mono's printer graphics, whose clipping drops what is drawn, so it is drawn
        /// unclipped there.
        /// </summary>
        private static bool CanClip(Graphics g)
        {
            return !g.IsMonoPrinter();
        }

        /// <summary>Text in r's width; the height is left open (Mono's printer graphics drops
        /// lines a layout height cuts).</summary>
        private static void DrawText(Graphics g, string text, Font f, Brush b, RectangleF r, StringAlignment align)
        {
            using (StringFormat sf = new StringFormat { Alignment = align })
                g.DrawPrinterString(text, f, b, new RectangleF(r.X, r.Y, r.Width + 1, 0), sf);
        }

        private static void DrawBorder(Graphics g, Border b, RectangleF r)
        {
            if (b.BorderStyle == BorderStyleEnum.Solid)
            {
                using (Pen p = new Pen(b.Color, b.Thickness))
                    g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
            }
            else if (b.BorderStyle == BorderStyleEnum.Groove)
            {
                // A groove: a dark line with a light one just inside it.
                float t = Math.Max(1, b.Thickness / 2f);
                using (Pen dark = new Pen(ControlPaint.Dark(b.Color), t))
                using (Pen light = new Pen(ControlPaint.LightLight(b.Color), t))
                {
                    g.DrawRectangle(dark, r.X, r.Y, r.Width, r.Height);
                    g.DrawRectangle(light, r.X + t, r.Y + t, r.Width - 2 * t, r.Height - 2 * t);
                }
            }
        }

        private static Pen GridPen(ChartGridStyle s)
        {
            Pen p = new Pen(s.Color);
            if (s.Pattern == LinePatternEnum.Dash)
                p.DashStyle = DashStyle.Dash;
            return p;
        }

        private void DrawGrids(Graphics g, ChartLayout l)
        {
            Axis[] axes = { this.ChartArea.AxisX, this.ChartArea.AxisY, this.ChartArea.AxisY2 };
            for (int k = 0; k < 3; k++)
            {
                for (int major = 0; major < 2; major++)
                {
                    ChartGridStyle gs = major == 1 ? axes[k].GridMajor : axes[k].GridMinor;
                    if (!gs.Visible || (l.Polar && k == 2))
                        continue;
                    List<double> ticks = major == 1 ? l.Ticks[k] : Ticks(l.Min[k], l.Max[k], l.Minor[k]);
                    using (Pen p = GridPen(gs))
                    {
                        foreach (double v in ticks)
                        {
                            if (major == 0 && l.Ticks[k].Exists(t => Math.Abs(t - v) < l.Minor[k] / 100))
                                continue;
                            if (l.Polar && k == 0)
                            {
                                PointF end = this.Map(l, 0, v, l.Max[1]);
                                g.DrawLine(p, l.Center, end);
                            }
                            else if (l.Polar)
                            {
                                float rad = (float)this.Frac(l, 1, v) * l.Radius;
                                if (rad > 0)
                                    g.DrawEllipse(p, l.Center.X - rad, l.Center.Y - rad, 2 * rad, 2 * rad);
                            }
                            else
                            {
                                float f = (float)this.Frac(l, k, v);
                                if (l.Side[k] % 2 == 0)
                                    g.DrawLine(p, l.Plot.Left + f * l.Plot.Width, l.Plot.Top, l.Plot.Left + f * l.Plot.Width, l.Plot.Bottom);
                                else
                                    g.DrawLine(p, l.Plot.Left, l.Plot.Bottom - f * l.Plot.Height, l.Plot.Right, l.Plot.Bottom - f * l.Plot.Height);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Areas (stacked when the group says so) or lines with symbols.</summary>
        private void DrawGroup(Graphics g, ChartLayout l, int gi)
        {
            ChartGroup group = this.ChartGroups[gi];
            ChartDataSeriesCollection list = group.ChartData.SeriesList;
            for (int s = 0; s < list.Count; s++)
            {
                ChartDataSeries series = list[s];
                if (group.ChartType == Chart2DTypeEnum.Area)
                {
                    List<PointF> top = new List<PointF>(), bottom = new List<PointF>();
                    for (int i = 0; i < series.Count; i++)
                    {
                        double x = series.XAt(i), y = series.Y.Value(i), b = this.StackBase(group, s, i);
                        if (double.IsNaN(x) || double.IsNaN(y))
                            continue;
                        top.Add(this.Map(l, gi, x, b + y));
                        bottom.Insert(0, this.Map(l, gi, x, b));
                    }
                    if (top.Count < 2)
                        continue;
                    top.AddRange(bottom);
                    PointF[] poly = top.ToArray();
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddPolygon(poly);
                        using (Brush b = this.FillBrush(series.FillStyle, path.GetBounds()))
                            g.FillPath(b, path);
                        if (!series.LineStyle.Color.IsEmpty)
                            using (Pen p = new Pen(series.LineStyle.Color))
                                g.DrawPath(p, path);
                    }
                    continue;
                }

                Color color = this.SeriesColor(s, series.LineStyle.Color);
                using (Pen pen = new Pen(color))
                using (Pen sym = new Pen(series.SymbolStyle.Color.IsEmpty ? color : this.SeriesColor(s, series.SymbolStyle.Color)))
                {
                    if (series.LineStyle.Pattern == LinePatternEnum.Dash)
                        pen.DashStyle = DashStyle.Dash;
                    List<PointF> run = new List<PointF>();
                    for (int i = 0; i <= series.Count; i++)
                    {
                        double x = i < series.Count ? series.XAt(i) : double.NaN, y = series.Y.Value(i);
                        if (!double.IsNaN(x) && !double.IsNaN(y))
                        {
                            PointF p = this.Map(l, gi, x, y);
                            run.Add(p);
                            if (series.SymbolStyle.Shape != SymbolShapeEnum.None)
                                g.DrawRectangle(sym, p.X - 2, p.Y - 2, 4, 4);
                            continue;
                        }
                        // A missing value breaks the line.
                        if (run.Count > 1)
                            g.DrawLines(pen, run.ToArray());
                        run.Clear();
                    }
                }
            }
        }

        private void DrawAxes(Graphics g, ChartLayout l)
        {
            Axis[] axes = { this.ChartArea.AxisX, this.ChartArea.AxisY, this.ChartArea.AxisY2 };
            using (Pen box = new Pen(this.ForeColor))
            {
                if (l.Polar)
                    g.DrawEllipse(box, l.Plot);
                else if (this.ChartArea.PlotArea.Boxed)
                    g.DrawRectangle(box, l.Plot.X, l.Plot.Y, l.Plot.Width, l.Plot.Height);
            }
            for (int k = 0; k < 3; k++)
            {
                Axis ax = axes[k];
                if (!ax.Visible || (l.Polar && k == 2))
                    continue;
                Font f = ax.Font ?? this.Font;
                Color c = ax.ForeColor.IsEmpty ? this.ForeColor : ax.ForeColor;
                using (Pen p = new Pen(c))
                using (Brush b = new SolidBrush(c))
                using (StringFormat sf = new StringFormat())
                {
                    if (l.Polar)
                        this.DrawPolarAxis(g, l, k, ax, f, b, sf);
                    else
                        this.DrawAxis(g, l, k, ax, f, p, b, sf);
                }
            }
        }

        /// <summary>Angle labels round the circle; radius labels along the start direction and the
        /// radius title below.</summary>
        private void DrawPolarAxis(Graphics g, ChartLayout l, int k, Axis ax, Font f, Brush b, StringFormat sf)
        {
            foreach (double v in l.Ticks[k])
            {
                if (k == 0)
                {
                    double ang = this.Angle(v);
                    float cos = (float)Math.Cos(ang), sin = (float)Math.Sin(ang);
                    sf.Alignment = cos > 0.3 ? StringAlignment.Near : cos < -0.3 ? StringAlignment.Far : StringAlignment.Center;
                    sf.LineAlignment = sin > 0.3 ? StringAlignment.Near : sin < -0.3 ? StringAlignment.Far : StringAlignment.Center;
                    g.DrawPrinterString(ax.Format(v), f, b, l.Center.X + cos * (l.Radius + Gap), l.Center.Y + sin * (l.Radius + Gap), sf);
                }
                else
                {
                    PointF p = this.Map(l, 0, 0, v);
                    g.DrawPrinterString(ax.Format(v), f, b, p.X + 2, p.Y);
                }
            }
            if (k == 1 && ax.Text != "")
                DrawTitle(g, ax, f, b, new PointF(l.Center.X, l.Plot.Bottom + l.LabelExtent[0] + Gap + l.TitleSize[1].Height / 2), false);
        }

        /// <summary>Axis line, ticks, tick labels and title on the axis' side of the plot.</summary>
        private void DrawAxis(Graphics g, ChartLayout l, int k, Axis ax, Font f, Pen p, Brush b, StringFormat sf)
        {
            RectangleF r = l.Plot;
            int side = l.Side[k];
            bool horizontal = side % 2 == 0;
            float edge = side == 0 ? r.Bottom : side == 1 ? r.Left : side == 2 ? r.Top : r.Right;
            float outward = side == 0 || side == 3 ? 1 : -1;
            if (horizontal)
                g.DrawLine(p, r.Left, edge, r.Right, edge);
            else
                g.DrawLine(p, edge, r.Top, edge, r.Bottom);

            foreach (double v in Ticks(l.Min[k], l.Max[k], l.Minor[k]))
                this.DrawTick(g, l, k, p, v, edge, outward * Tick / 2);
            foreach (double v in l.Ticks[k])
            {
                PointF t = this.DrawTick(g, l, k, p, v, edge, outward * Tick);
                string text = ax.Format(v);
                if (side == 0 && ax.AnnotationRotation != 0)
                {
                    // Turned labels end at the tick and hang down to the left.
                    GraphicsState st = g.Save();
                    g.TranslateTransform(t.X, t.Y + 2);
                    g.RotateTransform(-ax.AnnotationRotation);
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawPrinterString(text, f, b, 0, 0, sf);
                    g.Restore(st);
                    continue;
                }
                sf.Alignment = horizontal ? StringAlignment.Center : side == 1 ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = !horizontal ? StringAlignment.Center : side == 0 ? StringAlignment.Near : StringAlignment.Far;
                g.DrawPrinterString(text, f, b, horizontal ? t.X : t.X + outward * 2, horizontal ? t.Y + outward * 2 : t.Y, sf);
            }

            if (ax.Text == "")
                return;
            SizeF ts = l.TitleSize[k];
            float along = horizontal ? ts.Width : ts.Height;
            float start = horizontal ? r.Left + along / 2 : r.Bottom - along / 2;
            float end = horizontal ? r.Right - along / 2 : r.Top + along / 2;
            float pos = ax.Alignment == StringAlignment.Near ? start : ax.Alignment == StringAlignment.Far ? end : (start + end) / 2;
            float off = edge + outward * (Tick + 2 + l.LabelExtent[k] + Gap + (horizontal ? ts.Height : ts.Width) / 2);
            bool turned = (ax.rotation ?? (horizontal ? RotationEnum.Rotate0 : RotationEnum.Rotate270)) == RotationEnum.Rotate270;
            DrawTitle(g, ax, f, b, horizontal ? new PointF(pos, off) : new PointF(off, pos), turned);
        }

        /// <summary>Draws a tick of length len (signed, outwards) at value v; returns its outer end.</summary>
        private PointF DrawTick(Graphics g, ChartLayout l, int k, Pen p, double v, float edge, float len)
        {
            float f = (float)this.Frac(l, k, v);
            if (l.Side[k] % 2 == 0)
            {
                float x = l.Plot.Left + f * l.Plot.Width;
                g.DrawLine(p, x, edge, x, edge + len);
                return new PointF(x, edge + len);
            }
            float y = l.Plot.Bottom - f * l.Plot.Height;
            g.DrawLine(p, edge, y, edge + len, y);
            return new PointF(edge + len, y);
        }

        private static void DrawTitle(Graphics g, Axis ax, Font f, Brush b, PointF center, bool turned)
        {
            GraphicsState st = g.Save();
            g.TranslateTransform(center.X, center.Y);
            if (turned)
                g.RotateTransform(270);
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawPrinterString(ax.Text, f, b, 0, 0, sf);
            g.Restore(st);
        }

        private void DrawLegend(Graphics g, ChartLayout l)
        {
            if (l.Legend.IsEmpty)
                return;
            Style st = this.Legend.Style;
            if (st.Opaque && st.BackColor.A > 0)
                using (Brush b = new SolidBrush(st.BackColor))
                    g.FillRectangle(b, l.Legend);
            DrawBorder(g, st.Border, l.Legend);
            Font f = st.Font ?? this.Font;
            float lh = f.GetHeight(g);
            using (Brush fore = new SolidBrush(this.ForeColor))
            {
                for (int i = 0; i < l.LegendItems.Count; i++)
                {
                    ChartDataSeries s = l.LegendItems[i];
                    RectangleF e = l.LegendEntries[i];
                    RectangleF sw = new RectangleF(e.X, e.Y + (lh - lh * 0.6f) / 2, 2 * lh, lh * 0.6f);
                    if (l.LegendArea[i])
                    {
                        using (Brush b = this.FillBrush(s.FillStyle, sw))
                            g.FillRectangle(b, sw);
                        using (Pen p = new Pen(this.ForeColor))
                            g.DrawRectangle(p, sw.X, sw.Y, sw.Width, sw.Height);
                    }
                    else
                    {
                        Color c = this.SeriesColor(l.LegendIndex[i], s.LineStyle.Color);
                        using (Pen p = new Pen(c))
                        {
                            if (s.LineStyle.Pattern == LinePatternEnum.Dash)
                                p.DashStyle = DashStyle.Dash;
                            float y = e.Y + lh / 2;
                            g.DrawLine(p, sw.Left, y, sw.Right, y);
                            p.DashStyle = DashStyle.Solid;
                            if (s.SymbolStyle.Shape != SymbolShapeEnum.None)
                                g.DrawRectangle(p, sw.X + sw.Width / 2 - 2, y - 2, 4, 4);
                        }
                    }
                    g.DrawPrinterString(s.Label ?? "", f, fore, e.X + 2.5f * lh, e.Y);
                }
            }
        }

        private void DrawLabels(Graphics g, ChartLayout l)
        {
            List<Label> list = this.ChartLabels.LabelsCollection.list;
            for (int i = 0; i < list.Count; i++)
            {
                Label lab = list[i];
                if (!lab.Visible)
                    continue;
                RectangleF box = l.LabelBoxes[i];
                using (Pen fore = new Pen(this.ForeColor))
                using (Brush text = new SolidBrush(this.ForeColor))
                {
                    if (lab.Connected)
                    {
                        PointF p = l.LabelAnchors[i];
                        g.DrawLine(fore, p, new PointF(Math.Max(box.Left, Math.Min(p.X, box.Right)), Math.Max(box.Top, Math.Min(p.Y, box.Bottom))));
                    }
                    GraphicsState st = g.Save();
                    g.TranslateTransform(box.X + box.Width / 2, box.Y + box.Height / 2);
                    g.RotateTransform(-lab.RotationOverride);
                    RectangleF r = new RectangleF(-box.Width / 2, -box.Height / 2, box.Width, box.Height);
                    if (lab.Style.Opaque && lab.Style.BackColor.A > 0)
                        using (Brush b = new SolidBrush(lab.Style.BackColor))
                            g.FillRectangle(b, r);
                    if (lab.Image != null)
                        g.DrawImage(lab.Image, r);
                    else
                        DrawText(g, lab.Text, lab.Style.Font ?? this.Font, text, RectangleF.Inflate(r, -2, -1),
                            lab.Style.HorizontalAlignment == AlignHorzEnum.Center ? StringAlignment.Center : StringAlignment.Near);
                    DrawBorder(g, lab.Style.Border, r);
                    g.Restore(st);
                }
            }
        }

        #endregion Drawing

        #region Hit-testing

        public ChartRegionEnum ChartRegionFromCoord(int x, int y)
        {
            ChartLayout l = this.ClientLayout();
            if (l.Legend.Contains(x, y))
                return ChartRegionEnum.Legend;
            if (l.Plot.Contains(x, y))
                return ChartRegionEnum.PlotArea;
            return ChartRegionEnum.Chart;
        }

        /// <summary>
        /// Nearest series (and point) of a group to a client point, in pixels. Lines measure to the
        /// segments, Points to the points; yOnly measures along the screen's Y only, nearer X
        /// breaking ties. only limits the search to one series.
        /// </summary>
        internal bool Nearest(ChartGroup group, int x, int y, PlotElementEnum el, int only, bool yOnly,
            ref int series, ref int point, ref int dist)
        {
            ChartLayout l = this.ClientLayout();
            ChartDataSeriesCollection list = group.ChartData.SeriesList;
            double best = double.MaxValue, bestTie = double.MaxValue;
            bool found = false;
            for (int s = 0; s < list.Count; s++)
            {
                if (only >= 0 && s != only)
                    continue;
                PointF prev = PointF.Empty;
                bool hasPrev = false;
                for (int i = 0; i < list[s].Count; i++)
                {
                    double xv = list[s].XAt(i), yv = list[s].Y.Value(i);
                    if (double.IsNaN(xv) || double.IsNaN(yv))
                    {
                        hasPrev = false;
                        continue;
                    }
                    PointF p = this.Map(l, group.index, xv, yv + this.StackBase(group, s, i));
                    double d, tie = 0;
                    if (yOnly)
                    {
                        d = Math.Abs(p.Y - y);
                        tie = Math.Abs(p.X - x);
                    }
                    else if (el == PlotElementEnum.Lines && hasPrev)
                        d = SegmentDistance(prev, p, x, y);
                    else
                        d = Math.Sqrt((p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y));
                    if (d < best || (d == best && tie < bestTie))
                    {
                        best = d;
                        bestTie = tie;
                        series = s;
                        point = i;
                        found = true;
                    }
                    prev = p;
                    hasPrev = true;
                }
            }
            if (found)
                dist = (int)Math.Round(Math.Min(best, int.MaxValue));
            return found;
        }

        private static double SegmentDistance(PointF a, PointF b, float x, float y)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.X) * dx + (y - a.Y) * dy) / len));
            double px = a.X + t * dx - x, py = a.Y + t * dy - y;
            return Math.Sqrt(px * px + py * py);
        }

        #endregion Hit-testing

        #region Images and printing

        /// <summary>Copies the chart, at the control's size, to the clipboard.</summary>
        public void SaveImage(ImageFormat f)
        {
            this.SaveImage(f, Size.Empty);
        }

        /// <summary>Copies the chart to the clipboard; Size.Empty is the control's size.</summary>
        public void SaveImage(ImageFormat f, Size s)
        {
            ChartImage.ToClipboard(this.Draw, s.IsEmpty ? this.Size : s, f);
        }

        public void SaveImage(string file, ImageFormat f, Size s)
        {
            ChartImage.Save(this.Draw, s.IsEmpty ? this.Size : s, file, f);
        }

        /// <summary>Prints the chart on the default printer, sized on the page by scale.</summary>
        public void PrintChart(PrintScaleEnum scale)
        {
            using (PrintDocument doc = new PrintDocument())
            {
                doc.DocumentName = this.Name;
                ChartImage.Print(this.Draw, this.Size, scale, doc);
            }
        }

        #endregion Images and printing
    }
}
