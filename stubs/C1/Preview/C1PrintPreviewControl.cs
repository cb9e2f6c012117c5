// Stand-in for the outside preview control C1.Win.C1Preview.C1PrintPreviewControl, written from
// C1PrintForm's designer code: a tool strip over a preview pane that shows a C1PrintDocument's
// pages in a WinForms PrintPreviewControl. The outline, thumbnail and text-search panes are
// kept for the designer's settings and not shown.
using System.ComponentModel;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
    /// <summary>
    /// Setting PreviewPane.Document stores any object, but only a C1PrintDocument reaches the view:
    /// MakePrintDocument turns it into a print document, which is then redrawn, and anything else
    /// empties the view. The constructor wires the strip's buttons straight to that view. One page
    /// sets a 1×1 grid, two pages 2×1 and four pages 2×2. Next page raises StartPage by one, and
    /// Print opens the document's print dialog only when a C1PrintDocument is set. BeginInit and
    /// EndInit do nothing here.
    /// </summary>
    public class PreviewOutlineView : Control
    {
    }

    public class PreviewTextSearchPanel : Control
    {
    }

    public class PreviewThumbnailView : Control
    {
        public bool UseImageAsThumbnail { get; set; }
    }

    public class PreviewPane : Control
    {
        private object document;
        internal PrintPreviewControl view = new PrintPreviewControl { Dock = DockStyle.Fill, AutoZoom = true };

        public PreviewPane()
        {
            this.Controls.Add(this.view);
        }

        /// <summary>The document shown; a C1PrintDocument is laid out into pages here.</summary>
        public object Document
        {
            get { return this.document; }
            set
            {
                this.document = value;
                C1PrintDocument doc = value as C1PrintDocument;
                this.view.Document = doc == null ? null : doc.MakePrintDocument();
                this.view.InvalidatePreview();
            }
        }

        public bool IntegrateExternalTools { get; set; }
    }

    public class NavigationToolBar
    {
        public NavigationToolBar()
        {
            this.HistoryNext = new ToolStripButton("Next page");
        }

        public ToolStripButton HistoryNext { get; private set; }
        public string ToolTipPageNo { get; set; }
    }

    public class PageToolBar
    {
        public PageToolBar()
        {
            this.Continuous = new ToolStripButton("One page");
            this.Facing = new ToolStripButton("Two pages");
            this.FacingContinuous = new ToolStripButton("Four pages");
        }

        public ToolStripButton Continuous { get; private set; }
        public ToolStripButton Facing { get; private set; }
        public ToolStripButton FacingContinuous { get; private set; }
    }

    public class TextToolBar
    {
        public TextToolBar()
        {
            this.Find = new ToolStripButton();
            this.SelectText = new ToolStripButton();
        }

        public ToolStripButton Find { get; private set; }
        public ToolStripButton SelectText { get; private set; }
    }

    public class PreviewToolBars
    {
        public PreviewToolBars()
        {
            this.Navigation = new NavigationToolBar();
            this.Page = new PageToolBar();
            this.Text = new TextToolBar();
        }

        public NavigationToolBar Navigation { get; private set; }
        public PageToolBar Page { get; private set; }
        public TextToolBar Text { get; private set; }
    }

    public class C1PrintPreviewControl : Control, ISupportInitialize
    {
        public C1PrintPreviewControl()
        {
            this.PreviewOutlineView = new PreviewOutlineView();
            this.PreviewPane = new PreviewPane { Dock = DockStyle.Fill };
            this.PreviewTextSearchPanel = new PreviewTextSearchPanel();
            this.PreviewThumbnailView = new PreviewThumbnailView();
            this.ToolBars = new PreviewToolBars();

            // Print, one page, next page, two pages side by side, four pages.
            PrintPreviewControl view = this.PreviewPane.view;
            ToolStripButton print = new ToolStripButton("Print");
            print.Click += (s, e) =>
            {
                C1PrintDocument doc = this.PreviewPane.Document as C1PrintDocument;
                if (doc != null)
                    doc.PrintDialog(null, null, true);
            };
            PageToolBar page = this.ToolBars.Page;
            page.Continuous.Click += (s, e) => { view.Columns = 1; view.Rows = 1; };
            this.ToolBars.Navigation.HistoryNext.Click += (s, e) => view.StartPage++;
            page.Facing.Click += (s, e) => { view.Columns = 2; view.Rows = 1; };
            page.FacingContinuous.Click += (s, e) => { view.Columns = 2; view.Rows = 2; };
            ToolStrip strip = new ToolStrip();
            strip.Items.AddRange(new ToolStripItem[] { print, page.Continuous, this.ToolBars.Navigation.HistoryNext, page.Facing, page.FacingContinuous });
            this.Controls.Add(this.PreviewPane);
            this.Controls.Add(strip);
        }

        public PreviewOutlineView PreviewOutlineView { get; private set; }
        public PreviewPane PreviewPane { get; private set; }
        public PreviewTextSearchPanel PreviewTextSearchPanel { get; private set; }
        public PreviewThumbnailView PreviewThumbnailView { get; private set; }
        public PreviewToolBars ToolBars { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
