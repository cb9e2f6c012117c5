// Stand-in for the outside print document library C1.C1Preview, written from the calls the 004
// forms make: a document of text and tables with a page header and footer, paged into a
// System.Drawing.Printing.PrintDocument (which prints it and feeds the preview control).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.C1Preview
{
    public enum AlignHorzEnum { Left, Center, Right }

    public enum SplitBehaviorEnum { SplitIfNeeded }

    public enum TableSizingModeEnum { Stretch }

    public enum FlowAlignEnum { Left, Center }

    /// <summary>A length, kept in hundredths of an inch (the printer's page unit); Auto means
    /// "as the content needs".</summary>
    public struct Unit
    {
        internal float Value;
        internal bool IsAuto;

        public static readonly Unit Auto = new Unit { IsAuto = true };

        /// <summary>From text such as "0.5cm", "2mm", "1in" or "10pt".</summary>
        public static implicit operator Unit(string s)
        {
            string t = s.Trim().ToLowerInvariant();
            string[] units = { "cm", "mm", "in", "pt" };
            float[] per = { 100 / 2.54f, 10 / 2.54f, 100, 100 / 72f };
            for (int i = 0; i < units.Length; i++)
            {
                if (t.EndsWith(units[i]))
                    return new Unit { Value = float.Parse(t.Substring(0, t.Length - 2), CultureInfo.InvariantCulture) * per[i] };
            }
            // Text that ends in none of the four units is read as a bare number in hundredths of
            // an inch, so "auto" or a percentage throws a FormatException in this stub, unlike
            // C1Preview, whose Unit also takes such forms.
            return new Unit { Value = float.Parse(t, CultureInfo.InvariantCulture) };
        }
    }

    /// <summary>A line for a border or grid line; Empty draws none.</summary>
    public class LineDef
    {
        public LineDef(Color color)
        {
            this.Color = color;
        }

        public static LineDef Default { get { return new LineDef(Color.Black); } }
        public static LineDef Empty { get { return new LineDef(Color.Empty); } }

        public Color Color { get; private set; }
    }

    /// <summary>Spacing or padding round an object; unset sides come from the parent style.</summary>
    public class Offsets
    {
        internal Unit? top, bottom, left, right;

        public Unit Top { get { return this.top ?? default(Unit); } set { this.top = value; } }
        public Unit Bottom { get { return this.bottom ?? default(Unit); } set { this.bottom = value; } }
        public Unit Left { get { return this.left ?? default(Unit); } set { this.left = value; } }
        public Unit Right { get { return this.right ?? default(Unit); } set { this.right = value; } }
        public Unit All { set { this.top = this.bottom = this.left = this.right = value; } }
    }

    public class Borders
    {
        public LineDef Top { get; set; }
        public LineDef Bottom { get; set; }
        public LineDef Left { get; set; }
        public LineDef Right { get; set; }
        public LineDef All { set { this.Top = this.Bottom = this.Left = this.Right = value; } }
    }

    /// <summary>Lines between table cells: Horz above and below, Vert left and right.</summary>
    public class GridLines
    {
        public LineDef Horz { get; set; }
        public LineDef Vert { get; set; }
        public LineDef All { set { this.Horz = this.Vert = value; } }
    }

    /// <summary>How an object looks; what it leaves unset comes from Parent, then from what holds
    /// the object (cell, row group, table, document).</summary>
    public class Style
    {
        internal AlignHorzEnum? textAlignHorz;
        internal FlowAlignEnum? flowAlign;

        public Style()
        {
            this.Spacing = new Offsets();
            this.Padding = new Offsets();
            this.Borders = new Borders();
            this.GridLines = new GridLines();
        }

        public Style Parent { get; set; }
        public Font Font { get; set; }
        public Offsets Spacing { get; private set; }
        public Offsets Padding { get; private set; }
        public Borders Borders { get; private set; }
        public GridLines GridLines { get; private set; }

        public AlignHorzEnum TextAlignHorz
        {
            get { return this.textAlignHorz ?? AlignHorzEnum.Left; }
            set { this.textAlignHorz = value; }
        }

        public FlowAlignEnum FlowAlign
        {
            get { return this.flowAlign ?? FlowAlignEnum.Left; }
            set { this.flowAlign = value; }
        }

        /// <summary>The first value set along the chain of styles, each followed up its parents.</summary>
        internal static T Find<T>(Func<Style, T> get, params Style[] chain) where T : class
        {
            foreach (Style first in chain)
            {
                for (Style s = first; s != null; s = s.Parent)
                {
                    T v = get(s);
                    if (v != null)
                        return v;
                }
            }
            return null;
        }
    }

    public class RenderObject
    {
        public RenderObject()
        {
            this.Style = new Style();
            this.Width = Unit.Auto;
        }

        public Style Style { get; private set; }
        public Unit Width { get; set; }
    }

    public class RenderText : RenderObject
    {
        public RenderText()
        {
            this.Text = "";
        }

        public RenderText(string text)
        {
            this.Text = text;
        }

        public RenderText(C1PrintDocument doc) : this()
        {
        }

        /// <summary>The text takes what it leaves unset from style.</summary>
        public RenderText(string text, Style style) : this(text)
        {
            this.Style.Parent = style;
        }

        /// <summary>[PageNo] and [PageCount] are filled in on each page.</summary>
        public string Text { get; set; }
    }

    public class RenderArea : RenderObject
    {
        public RenderArea()
        {
            this.Children = new List<RenderObject>();
        }

        /// <summary>
        /// Paginate lays out only RenderText and RenderTable children of the body, so anything
        /// inside a nested RenderArea is never printed in this stub, unlike C1Preview, which lays
        /// out an area's children.
        /// </summary>
        public List<RenderObject> Children { get; private set; }
    }

    public class PageLayout
    {
        /// <summary>
        /// This stub draws a header or footer only when it is a RenderText and skips any other
        /// render object set here, whereas C1Preview renders any object as the page header or
        /// footer.
        /// </summary>
        public RenderObject PageHeader { get; set; }
        public RenderObject PageFooter { get; set; }
    }

    public class TableCell
    {
        public TableCell()
        {
            this.Style = new Style();
            this.SpanCols = 1;
        }

        public RenderObject RenderObject { get; set; }
        public Style Style { get; private set; }
        public int SpanCols { get; set; }
    }

    /// <summary>The cells of a table, made when first asked for.</summary>
    public class TableCells
    {
        internal Dictionary<Point, TableCell> cells = new Dictionary<Point, TableCell>();
        internal int Rows, Cols;

        public TableCell this[int row, int col]
        {
            get
            {
                TableCell c;
                if (!this.cells.TryGetValue(new Point(col, row), out c))
                {
                    c = new TableCell();
                    this.cells[new Point(col, row)] = c;
                    this.Rows = Math.Max(this.Rows, row + 1);
                    this.Cols = Math.Max(this.Cols, col + 1);
                }
                return c;
            }
        }
    }

    /// <summary>Rows start to start + count - 1; header rows repeat at the top of each page.</summary>
    public class TableVectorGroup
    {
        internal int start, count;

        public TableVectorGroup()
        {
            this.Style = new Style();
        }

        public bool PageHeader { get; set; }
        public Style Style { get; private set; }
    }

    public class TableVectorGroups
    {
        internal List<TableVectorGroup> list = new List<TableVectorGroup>();

        public TableVectorGroup this[int start, int count]
        {
            get
            {
                TableVectorGroup g = this.list.Find(x => x.start == start && x.count == count);
                if (g == null)
                {
                    g = new TableVectorGroup { start = start, count = count };
                    this.list.Add(g);
                }
                return g;
            }
        }
    }

    /// <summary>
    /// A table. Columns are as wide as their widest single-column cell; Stretch shrinks them all
    /// alike when the table is wider than the page (the document then wraps the text). Rows that
    /// do not fit go on to the next page under the header rows.
    /// </summary>
    public class RenderTable : RenderObject
    {
        public RenderTable(C1PrintDocument doc)
        {
            this.Cells = new TableCells();
            this.RowGroups = new TableVectorGroups();
        }

        public TableCells Cells { get; private set; }
        public TableVectorGroups RowGroups { get; private set; }
        public SplitBehaviorEnum SplitVertBehavior { get; set; }
        /// <summary>
        /// Both split settings are stored but never read. This stub always moves rows that do not
        /// fit onto the next page and never splits a table sideways, squeezing the columns instead,
        /// unlike C1Preview, where SplitHorzBehavior can carry columns onto further pages.
        /// </summary>
        public SplitBehaviorEnum SplitHorzBehavior { get; set; }
        public TableSizingModeEnum ColumnSizingMode { get; set; }
    }

    public class C1PrintDocument
    {
        private Style defaults = new Style { Font = new Font("Arial", 10f) };

        public C1PrintDocument()
        {
            this.PageLayout = new PageLayout();
            this.Body = new RenderArea();
        }

        public PageLayout PageLayout { get; private set; }
        public RenderArea Body { get; private set; }

        /// <summary>Prints on the default printer.</summary>
        public void Print()
        {
            using (PrintDocument d = this.MakePrintDocument())
                d.Print();
        }

        /// <summary>Asks for the printer first (starting from printer and page when given);
        /// true when printed.</summary>
        public bool PrintDialog(PrinterSettings printer, PageSettings page, bool showProgress)
        {
            using (PrintDocument d = this.MakePrintDocument())
            using (PrintDialog dlg = new PrintDialog())
            {
                if (printer != null)
                    d.PrinterSettings = printer;
                if (page != null)
                    d.DefaultPageSettings = page;
                dlg.Document = d;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                if (showProgress)
                    d.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                d.Print();
                return true;
            }
        }

        /// <summary>A PrintDocument that lays the pages out when printing starts and draws one
        /// page per PrintPage.</summary>
        internal PrintDocument MakePrintDocument()
        {
            PrintDocument d = new PrintDocument();
            List<List<Action<Graphics>>> pages = null;
            int index = 0;
            d.BeginPrint += (s, e) => { pages = null; index = 0; };
            d.PrintPage += (s, e) =>
            {
                if (pages == null)
                    pages = this.Paginate(e.Graphics, e.MarginBounds);
                foreach (Action<Graphics> draw in pages[index])
                    draw(e.Graphics);
                e.HasMorePages = ++index < pages.Count;
            };
            return d;
        }

        private static float U(Unit? u)
        {
            return u.HasValue && !u.Value.IsAuto ? u.Value.Value : 0;
        }

        /// <summary>Height of a text block in width w, with its padding and borders.</summary>
        private float TextHeight(Graphics g, RenderText t, float w, params Style[] chain)
        {
            Font f = Style.Find(s => s.Font, chain) ?? this.defaults.Font;
            Offsets pad = t.Style.Padding;
            float inner = Math.Max(1, w - U(pad.left) - U(pad.right));
            return g.MeasurePrinterString(t.Text == "" ? " " : t.Text, f, (int)Math.Ceiling(inner)).Height + U(pad.top) + U(pad.bottom);
        }

        /// <summary>Draws text in r (its padding inside), replacing the page fields.</summary>
        private void DrawText(Graphics g, string text, RectangleF r, Offsets pad, int page, Func<int> count, params Style[] chain)
        {
            if (text.Contains("["))
                text = text.Replace("[PageNo]", page.ToString()).Replace("[PageCount]", count().ToString());
            Font f = Style.Find(s => s.Font, chain) ?? this.defaults.Font;
            AlignHorzEnum? a = null;
            foreach (Style first in chain)
                for (Style s = first; s != null && a == null; s = s.Parent)
                    a = s.textAlignHorz;
            RectangleF inner = RectangleF.FromLTRB(r.Left + U(pad.left), r.Top + U(pad.top), r.Right - U(pad.right), r.Bottom - U(pad.bottom));
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = a == AlignHorzEnum.Center ? StringAlignment.Center : a == AlignHorzEnum.Right ? StringAlignment.Far : StringAlignment.Near;
                // The height is left open: Mono's printer graphics drops lines a layout height cuts.
                g.DrawPrinterString(text, f, Brushes.Black, new RectangleF(inner.X, inner.Y, inner.Width, 0), sf);
            }
        }

        private static void Line(Graphics g, LineDef l, float x1, float y1, float x2, float y2)
        {
            if (l == null || l.Color.IsEmpty)
                return;
            using (Pen p = new Pen(l.Color))
                g.DrawLine(p, x1, y1, x2, y2);
        }

        /// <summary>
        /// Lays the document out on pages of the margin bounds m: page header at the top, footer
        /// at the bottom, the body's objects flowing between them.
        /// </summary>
        private List<List<Action<Graphics>>> Paginate(Graphics g, RectangleF m)
        {
            List<List<Action<Graphics>>> pages = new List<List<Action<Graphics>>>();
            Func<int> count = () => pages.Count;
            RenderText header = this.PageLayout.PageHeader as RenderText;
            RenderText footer = this.PageLayout.PageFooter as RenderText;
            float hh = header == null ? 0 : this.TextHeight(g, header, m.Width, header.Style, this.defaults);
            float fh = footer == null ? 0 : this.TextHeight(g, footer, m.Width, footer.Style, this.defaults);
            float top = m.Top + hh + (header == null ? 0 : U(header.Style.Spacing.bottom));
            float bottom = m.Bottom - fh - (footer == null ? 0 : U(footer.Style.Spacing.top));
            float y = top;

            Action newPage = () =>
            {
                List<Action<Graphics>> page = new List<Action<Graphics>>();
                int no = pages.Count + 1;
                if (header != null)
                {
                    RectangleF r = new RectangleF(m.Left, m.Top, m.Width, hh);
                    page.Add(pg => this.DrawBlock(pg, header, r, no, count));
                }
                if (footer != null)
                {
                    RectangleF r = new RectangleF(m.Left, m.Bottom - fh, m.Width, fh);
                    page.Add(pg => this.DrawBlock(pg, footer, r, no, count));
                }
                pages.Add(page);
                y = top;
            };
            newPage();

            foreach (RenderObject o in this.Body.Children)
            {
                y += U(o.Style.Spacing.top);
                RenderText text = o as RenderText;
                if (text != null)
                {
                    float h = this.TextHeight(g, text, m.Width, text.Style, this.defaults);
                    if (y + h > bottom && y > top)
                        newPage();
                    RectangleF r = new RectangleF(m.Left, y, m.Width, h);
                    int no = pages.Count;
                    pages[pages.Count - 1].Add(pg => this.DrawBlock(pg, text, r, no, count));
                    y += h;
                }
                RenderTable table = o as RenderTable;
                if (table != null)
                    this.PaginateTable(g, table, m, top, bottom, ref y, pages, newPage, count);
                y += U(o.Style.Spacing.bottom);
            }
            return pages;
        }

        private void DrawBlock(Graphics g, RenderText t, RectangleF r, int page, Func<int> count)
        {
            this.DrawText(g, t.Text, r, t.Style.Padding, page, count, t.Style, this.defaults);
            Borders b = t.Style.Borders;
            Line(g, b.Top, r.Left, r.Top, r.Right, r.Top);
            Line(g, b.Bottom, r.Left, r.Bottom, r.Right, r.Bottom);
            Line(g, b.Left, r.Left, r.Top, r.Left, r.Bottom);
            Line(g, b.Right, r.Right, r.Top, r.Right, r.Bottom);
        }

        private void PaginateTable(Graphics g, RenderTable t, RectangleF m, float top, float bottom, ref float y,
            List<List<Action<Graphics>>> pages, Action newPage, Func<int> count)
        {
            int rows = t.Cells.Rows, cols = t.Cells.Cols;
            if (rows == 0)
                return;
            Func<int, Style[]> rowStyles = r => t.RowGroups.list.FindAll(x => r >= x.start && r < x.start + x.count)
                .ConvertAll(x => x.Style).ToArray();
            Func<TableCell, int, Style[]> chain = (c, r) =>
            {
                List<Style> l = new List<Style>();
                if (c != null && c.RenderObject != null)
                    l.Add(c.RenderObject.Style);
                if (c != null)
                    l.Add(c.Style);
                l.AddRange(rowStyles(r));
                l.Add(t.Style);
                l.Add(this.defaults);
                return l.ToArray();
            };
            Func<TableCell, int, Offsets> padding = (c, r) =>
            {
                Offsets p = new Offsets();
                Style[] ch = chain(c, r);
                foreach (Style first in ch)
                    for (Style s = first; s != null; s = s.Parent)
                    {
                        p.top = p.top ?? s.Padding.top;
                        p.bottom = p.bottom ?? s.Padding.bottom;
                        p.left = p.left ?? s.Padding.left;
                        p.right = p.right ?? s.Padding.right;
                    }
                return p;
            };
            // A cell whose object is not a RenderText prints as empty text in this stub, whereas
            // C1Preview draws any render object placed in a cell.
            Func<TableCell, string> textOf = c => c == null ? "" : (c.RenderObject as RenderText)?.Text ?? "";

            // Column widths from single-column cells; Stretch makes them fit the page.
            float[] widths = new float[cols];
            foreach (KeyValuePair<Point, TableCell> kv in t.Cells.cells)
            {
                if (kv.Value.SpanCols > 1)
                    continue;
                Offsets p = padding(kv.Value, kv.Key.Y);
                Font f = Style.Find(s => s.Font, chain(kv.Value, kv.Key.Y)) ?? this.defaults.Font;
                float w = g.MeasurePrinterString(textOf(kv.Value), f).Width + U(p.left) + U(p.right) + 2;
                widths[kv.Key.X] = Math.Max(widths[kv.Key.X], w);
            }
            float total = 0;
            foreach (float w in widths)
                total += w;
            float want = t.Width.IsAuto ? Math.Min(total, m.Width) : Math.Min(t.Width.Value, m.Width);
            for (int c = 0; c < cols && total > 0; c++)
                widths[c] *= want / total;
            float left = t.Style.FlowAlign == FlowAlignEnum.Center ? m.Left + (m.Width - want) / 2 : m.Left;
            float[] xs = new float[cols + 1];
            xs[0] = left;
            for (int c = 0; c < cols; c++)
                xs[c + 1] = xs[c] + widths[c];

            float[] heights = new float[rows];
            for (int r = 0; r < rows; r++)
            {
                heights[r] = this.defaults.Font.GetHeight(g);
                for (int c = 0; c < cols; c++)
                {
                    TableCell cell;
                    if (!t.Cells.cells.TryGetValue(new Point(c, r), out cell))
                        continue;
                    int end = Math.Min(cols, c + Math.Max(1, cell.SpanCols));
                    Offsets p = padding(cell, r);
                    Font f = Style.Find(s => s.Font, chain(cell, r)) ?? this.defaults.Font;
                    float inner = Math.Max(1, xs[end] - xs[c] - U(p.left) - U(p.right));
                    float h = g.MeasurePrinterString(textOf(cell) == "" ? " " : textOf(cell), f, (int)Math.Ceiling(inner)).Height;
                    heights[r] = Math.Max(heights[r], h + U(p.top) + U(p.bottom));
                }
            }

            List<int> headerRows = new List<int>();
            for (int r = 0; r < rows; r++)
                if (t.RowGroups.list.Exists(x => x.PageHeader && r >= x.start && r < x.start + x.count))
                    headerRows.Add(r);

            // One slice of rows per page; every slice begins with the header rows.
            float sliceTop = y;
            bool anyBody = false;
            List<int> slice = new List<int>(headerRows);
            float headH = 0;
            foreach (int r in headerRows)
                headH += heights[r];
            if (y + headH > bottom && y > top)
            {
                newPage();
                sliceTop = y;
            }
            y = sliceTop + headH;
            for (int r = 0; r <= rows; r++)
            {
                bool last = r == rows;
                if (!last && headerRows.Contains(r))
                    continue;
                if (last || (y + heights[r] > bottom && anyBody))
                {
                    List<int> done = slice;
                    float at = sliceTop;
                    pages[pages.Count - 1].Add(pg => this.DrawRows(pg, t, done, at, xs, heights, chain, padding, textOf));
                    if (last)
                        break;
                    newPage();
                    sliceTop = y;
                    slice = new List<int>(headerRows);
                    y = sliceTop + headH;
                    anyBody = false;
                }
                slice.Add(r);
                y += heights[r];
                anyBody = true;
            }
        }

        /// <summary>Draws rows from y0 down: cell text, grid lines per cell, then the table's
        /// borders round them.</summary>
        private void DrawRows(Graphics g, RenderTable t, List<int> rows, float y0, float[] xs, float[] heights,
            Func<TableCell, int, Style[]> chain, Func<TableCell, int, Offsets> padding, Func<TableCell, string> textOf)
        {
            int cols = xs.Length - 1;
            float y = y0;
            foreach (int r in rows)
            {
                for (int c = 0; c < cols;)
                {
                    TableCell cell;
                    t.Cells.cells.TryGetValue(new Point(c, r), out cell);
                    int end = Math.Min(cols, c + Math.Max(1, cell == null ? 1 : cell.SpanCols));
                    RectangleF rect = RectangleF.FromLTRB(xs[c], y, xs[end], y + heights[r]);
                    Style[] ch = chain(cell, r);
                    // Page 0 and a count of 0 are passed here, so [PageNo] or [PageCount] in a
                    // table cell prints 0 in this stub, unlike C1Preview, which fills these tags
                    // in wherever text is rendered.
                    this.DrawText(g, textOf(cell), rect, padding(cell, r), 0, () => 0, ch);
                    LineDef horz = Style.Find(s => s.GridLines.Horz, ch), vert = Style.Find(s => s.GridLines.Vert, ch);
                    Line(g, horz, rect.Left, rect.Top, rect.Right, rect.Top);
                    Line(g, horz, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    Line(g, vert, rect.Left, rect.Top, rect.Left, rect.Bottom);
                    Line(g, vert, rect.Right, rect.Top, rect.Right, rect.Bottom);
                    c = end;
                }
                y += heights[r];
            }
            Borders b = t.Style.Borders;
            Line(g, b.Top, xs[0], y0, xs[cols], y0);
            Line(g, b.Bottom, xs[0], y, xs[cols], y);
            Line(g, b.Left, xs[0], y0, xs[0], y);
            Line(g, b.Right, xs[cols], y0, xs[cols], y);
        }
    }
}
