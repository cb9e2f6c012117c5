/*
 * Writes a chart's image to a file or the clipboard, or sends the chart to the printer, for either
 * a 2D or a 3D chart control. A constructor stores the chart, and the destination buttons switch
 * between the image format group and the scale group. The Save/Print click handler reads the
 * checked buttons and the two size boxes to choose the chart call. A file save opens a save dialog
 * when FileName is null, and otherwise writes straight to FileName with an extension built from
 * the format name. A Save/Print click closes the form with OK, and Cancel closes it with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SyviRixPlus
{
    /// <summary>
    /// Dialog for saving a chart to a file or the clipboard, or printing it.
    /// </summary>
    public class SaveChartDialog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Each chart constructor sets only one of mChart and mChart3D. The parameterless
        /// constructor sets neither, and then saving and printing do nothing.
        /// </summary>
        private C1.Win.C1Chart.C1Chart mChart;
        private C1.Win.C1Chart3D.C1Chart3D mChart3D;

        /// <summary>
        /// Null unless the caller sets it, and null makes a file save show a save dialog. A save of
        /// a 2D chart rewrites this property without its extension, so the caller reads the changed
        /// name afterwards.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// False selects the printer, not the clipboard, so the clipboard cannot be chosen through
        /// this property.
        /// </summary>
        public bool SaveToFile
        {
            // Reads true only for the File button, so Clipboard and Printer both read as false.
            get { return rbFile.Checked; }
            set
            {
                // Checking a button raises its CheckedChanged, so saveTo_CheckedChanged updates
                // the groups and the button text as a click would. If that button was already
                // checked, no event fires.
                if (value)
                    rbFile.Checked = true;
                else
                    rbPrinter.Checked = true;
            }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbHeight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbWidth;
        private System.Windows.Forms.GroupBox gbScale;
        private System.Windows.Forms.RadioButton rbFit;
        private System.Windows.Forms.RadioButton rbWidth;
        private System.Windows.Forms.RadioButton rbHeight;
        private System.Windows.Forms.RadioButton rbMax;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.GroupBox gbPrnFmt;
        private System.Windows.Forms.RadioButton rbEMF;
        private System.Windows.Forms.RadioButton rbBmp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbFile;
        private System.Windows.Forms.RadioButton rbClip;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbPng;
        private System.Windows.Forms.RadioButton rbJpeg;
        private System.Windows.Forms.RadioButton rbGif;
        private System.Windows.Forms.RadioButton rbPrinter;

        /// <summary>
        /// The size boxes keep the designer's "0", which getSize parses as a 0 x 0 size.
        /// </summary>
        public SaveChartDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void SaveChartDialog_Load(object sender, EventArgs e)
        {

        }
        public SaveChartDialog(C1.Win.C1Chart3D.C1Chart3D chart)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            mChart3D = chart;         
        }

        public SaveChartDialog( C1.Win.C1Chart.C1Chart chart)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            mChart = chart;          
            // The size fields start at the chart's current size. The 3D constructor leaves them at
            // the designer's "0".
            tbHeight.Text = mChart.Size.Height.ToString();
            tbWidth.Text = mChart.Size.Width.ToString();
        }

        /// <summary>
        /// Feeds the file and clipboard saves. int.Parse uses the current culture and accepts
        /// surrounding spaces and a sign, so " 640 " gives 640 and "-5" gives a negative width. A
        /// number too large for an int throws OverflowException, which the catch also turns into
        /// Size.Empty.
        /// </summary>
        private Size getSize()
        {
            Size size = Size.Empty;
            try
            {
                // Either field failing to parse, or being empty, makes the whole result Size.Empty
                // (0 x 0), even if Width had already been parsed.
                size.Width = int.Parse(tbWidth.Text);
                size.Height = int.Parse(tbHeight.Text);
            }
            catch
            {
                size = Size.Empty;
            }

            return size;
        }

        private Rectangle getRect()
        {
            Rectangle rect = Rectangle.Empty; 
            try
            {
                rect.X=0;
                rect.Y=0;
                rect.Width = int.Parse(tbWidth.Text);
                rect.Height = int.Parse(tbHeight.Text);
            }
            catch
            {
                rect.X=0;
                rect.Y=0;
                if( mChart != null )
                {
                    rect.Width = mChart.Width;
                    rect.Height = mChart.Height;
                }
                else if( mChart3D != null )
                {
                    rect.Width = mChart3D.Width;
                    rect.Height = mChart3D.Height;
                }
            }

            return rect;
        }

        /// <summary>
        /// Used by the direct file save and the clipboard save. The save dialog path reads its
        /// format from the dialog's filter instead.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat getFormat()
        {
            // When no format button is checked, Bmp is used, which is also the designer default.
            if( rbBmp.Checked )
                return System.Drawing.Imaging.ImageFormat.Bmp;
            else if( rbEMF.Checked )
                return System.Drawing.Imaging.ImageFormat.Emf;
            else if( rbGif.Checked )
                return System.Drawing.Imaging.ImageFormat.Gif ;
            else if( rbJpeg.Checked )
                return System.Drawing.Imaging.ImageFormat.Jpeg ;
            else if( rbPng.Checked )
                return System.Drawing.Imaging.ImageFormat.Png ;
            else
                return System.Drawing.Imaging.ImageFormat.Bmp;
        }

        private System.Drawing.Imaging.ImageFormat getImageFormatFromDlg(int index)
        {
            // The index is the 1-based FilterIndex of the save dialog, so cases 1 to 5 must follow
            // the entry order of the filter string in saveImageAs. Reordering the filter without
            // changing this maps a choice to the wrong format.
            switch (index)
            {
                case 1:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case 2:
                    return System.Drawing.Imaging.ImageFormat.Emf;
                case 3:
                    return System.Drawing.Imaging.ImageFormat.Gif;
                case 4:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case 5:
                    return System.Drawing.Imaging.ImageFormat.Png;
                // Any index outside 1 to 5 falls back to Bmp.
                default:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
            }
        }

        /// <summary>
        /// FitToWidth is the fallback when no other scale button is checked. The designer default
        /// rbMax maps to FullPage.
        /// </summary>
        private C1.Win.C1Chart.PrintScaleEnum getScale()
        {
            // Only print calls this, and no size from the boxes reaches the printer. With To Width
            // checked, all four tests fail and the else gives FitToWidth.
            if( rbNone.Checked )
            return  C1.Win.C1Chart.PrintScaleEnum.NotScaled;
            else if ( rbFit.Checked )
                return C1.Win.C1Chart.PrintScaleEnum.FitImage;
            else if ( rbMax.Checked )
                return C1.Win.C1Chart.PrintScaleEnum.FullPage;
            else if ( rbHeight.Checked )
                return C1.Win.C1Chart.PrintScaleEnum.FitToHeight ;
            else
                return C1.Win.C1Chart.PrintScaleEnum.FitToWidth ;
        }

        /// <summary>
        /// Asks the user for a path and saves at the size from the boxes. Print and clipboard never
        /// reach this.
        /// </summary>
        private void saveImageAs()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter =
                "Bitmap (*.bmp)|*.bmp|EMF Enhanced Metafile Format (*.emf)|*.emf" +
                "|Graphics Interchange Format (*.gif)|*.gif|Joint Photographic Experts Group (*.jpg)|*.jpg" +
                "|W3C Portable Network Graphics (*.png)|*.png";

            // The chart control's Name is offered as the starting file name. With neither chart
            // set, the dialog's own default name stays.
            if (mChart != null)
                saveFileDialog.FileName = mChart.Name;
            else if (mChart3D != null)
                saveFileDialog.FileName = mChart3D.Name;
            // Here the file dialog asks before an existing file is replaced, which the direct save
            // through FileName does not do.
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.CheckPathExists = true;
            // With RestoreDirectory false, the process working directory may be left at the folder
            // the user chose.
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.ValidateNames = true;

            // Preselects the filter that matches the checked format button. If no button matches,
            // FilterIndex keeps its default of 1, the Bmp entry. DefaultExt is the extension the
            // dialog adds when the typed name has none.
            if (this.rbBmp.Checked)
            {
                saveFileDialog.DefaultExt = "bmp";
                saveFileDialog.FilterIndex = 1;
            }
            else if (this.rbEMF.Checked)
            {
                saveFileDialog.DefaultExt = "emf";
                saveFileDialog.FilterIndex = 2;
            }
            else if ( this.rbGif.Checked )
            {
                saveFileDialog.DefaultExt = "gif";
                saveFileDialog.FilterIndex = 3;
            }
            else if ( this.rbJpeg.Checked )
            {
                saveFileDialog.DefaultExt = "jpg";
                saveFileDialog.FilterIndex = 4;
            }
            else if( this.rbPng.Checked )
            {
                saveFileDialog.DefaultExt = "png";
                saveFileDialog.FilterIndex = 5;
            }

            // Cancelling the file dialog saves nothing, but btnSave_Click still closes the form
            // with OK afterwards.
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The format comes from the filter the user finally picked in the file dialog, not
                // from the format radio buttons, so changing the filter overrides the earlier
                // choice.
                if (mChart != null)
                    mChart.SaveImage(saveFileDialog.FileName, this.getImageFormatFromDlg(saveFileDialog.FilterIndex), getSize());
                else if (mChart3D != null)
                    mChart3D.SaveImage(saveFileDialog.FileName, this.getImageFormatFromDlg(saveFileDialog.FilterIndex), getSize());
            }
        }

        /// <summary>
        /// Builds the target path from FileName plus the format name and saves at the size from the
        /// boxes.
        /// </summary>
        private void SaveImage(System.Drawing.Imaging.ImageFormat format)
        {
            if (mChart != null)
            {

                // The file name's extension is dropped, so "a.b.png" becomes "a.b" before the
                // format name is appended; dots in the folder names stay.
                FileName = Path.ChangeExtension(FileName, null);

                // The extension is the format's ToString text, such as "Png" for ImageFormat.Png,
                // which gives "a.Png".
                mChart.SaveImage(FileName + "." + format.ToString(), format, getSize());
            }
            else if (mChart3D != null)
            {
                // This branch appends the format name without removing the existing extension, so
                // a FileName of "chart.png" with Png saves as "chart.png.Png". FileName itself is
                // left unchanged here.
                mChart3D.SaveImage(FileName + "." + format.ToString(), format, getSize());
            }
        }
        /// <summary>
        /// The two tests are independent, so a form holding both charts would print both. No
        /// constructor shown sets both.
        /// </summary>
        private void print()
        {
            if (mChart != null)
            {
                mChart.PrintChart(this.getScale());

            }
            if (mChart3D != null)
            {
                // PrintSetup runs before PrintChart for the 3D chart only.
                mChart3D.PrintSetup();
                mChart3D.PrintChart(this.getScale());
            }
        }

        #region "Events"

        /// <summary>
        /// The destination is tested in the order Printer, then File, then anything else. The
        /// format and the size are read at click time, not when a button changes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if( rbPrinter.Checked )
                print();
            else if( rbFile.Checked )
            {
                // A null FileName asks the user for a path. Any set name saves without a prompt
                // and overwrites without asking.
                if (FileName == null)
                    saveImageAs();
                else
                    SaveImage( getFormat() );
            }
            else
            {
                // Reached only for the Clipboard choice. The overload without a file name is used
                // here.
                if (mChart != null)
                    mChart.SaveImage(getFormat(), this.getSize());
                else if (mChart3D != null)
                    mChart3D.SaveImage(getFormat(), this.getSize());
            }
            // The dialog closes with OK even if the file dialog was cancelled or no chart was set.
            DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// btnCancel is also the form's CancelButton, so pressing Escape runs this handler as well.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// All five scale buttons share this handler, and it tests the buttons rather than the
        /// sender. The designer checks To Page before it attaches this handler, so both boxes start
        /// enabled until the first change. getSize reads the boxes whether or not they are enabled.
        /// </summary>
        private void ScaleMethod_CheckedChanged(object sender, EventArgs e)
        {
            // None and To Page take no size input, so both boxes are disabled. To Height and To
            // Width each enable only their own box.
            if( rbNone.Checked || rbMax.Checked )
            {
                tbHeight.Enabled = false;
                tbWidth.Enabled = false;
            }
            else if ( rbFit.Checked )
            {
                tbHeight.Enabled = true;
                tbWidth.Enabled = true;
            }
            else if ( rbHeight.Checked )
            {
                tbHeight.Enabled = true;
                tbWidth.Enabled = false;
            }
            else if ( rbWidth.Checked )
            {
                tbHeight.Enabled = false;
                tbWidth.Enabled = true;
            }
        }

        /// <summary>
        /// The designer checks File before it attaches this handler, so the start state comes from
        /// the designer values: scale group disabled and the button reading "Save".
        /// </summary>
        private void saveTo_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs for all three destination buttons. The format group is only used
            // for file and clipboard, and the scale group only for the printer.
            gbPrnFmt.Enabled = !rbPrinter.Checked;
            gbScale.Enabled = rbPrinter.Checked;
            // Only the label changes. The same btnSave_Click handler runs for both captions.
            btnPrint.Text = rbPrinter.Checked ? "Print" : "Save";
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is released only when disposing is true, that is from Dispose() and not
            // from the finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form disposes the child controls as well, so the buttons and boxes need no
            // separate release.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrint = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbWidth = new System.Windows.Forms.TextBox();
            this.gbScale = new System.Windows.Forms.GroupBox();
            this.rbFit = new System.Windows.Forms.RadioButton();
            this.rbWidth = new System.Windows.Forms.RadioButton();
            this.rbHeight = new System.Windows.Forms.RadioButton();
            this.rbMax = new System.Windows.Forms.RadioButton();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.gbPrnFmt = new System.Windows.Forms.GroupBox();
            this.rbPng = new System.Windows.Forms.RadioButton();
            this.rbJpeg = new System.Windows.Forms.RadioButton();
            this.rbGif = new System.Windows.Forms.RadioButton();
            this.rbEMF = new System.Windows.Forms.RadioButton();
            this.rbBmp = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPrinter = new System.Windows.Forms.RadioButton();
            this.rbFile = new System.Windows.Forms.RadioButton();
            this.rbClip = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox4.SuspendLayout();
            this.gbScale.SuspendLayout();
            this.gbPrnFmt.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(16, 319);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(128, 28);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Save";
            this.btnPrint.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.tbHeight);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.tbWidth);
            this.groupBox4.Location = new System.Drawing.Point(16, 15);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox4.Size = new System.Drawing.Size(128, 112);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Image Size";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 70);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "Height";
            // 
            // tbHeight
            // 
            this.tbHeight.Location = new System.Drawing.Point(72, 68);
            this.tbHeight.Margin = new System.Windows.Forms.Padding(4);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new System.Drawing.Size(41, 22);
            this.tbHeight.TabIndex = 3;
            this.tbHeight.Text = "0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 31);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "Width";
            // 
            // tbWidth
            // 
            this.tbWidth.Location = new System.Drawing.Point(72, 28);
            this.tbWidth.Margin = new System.Windows.Forms.Padding(4);
            this.tbWidth.Name = "tbWidth";
            this.tbWidth.Size = new System.Drawing.Size(41, 22);
            this.tbWidth.TabIndex = 1;
            this.tbWidth.Text = "0";
            // 
            // gbScale
            // 
            this.gbScale.Controls.Add(this.rbFit);
            this.gbScale.Controls.Add(this.rbWidth);
            this.gbScale.Controls.Add(this.rbHeight);
            this.gbScale.Controls.Add(this.rbMax);
            this.gbScale.Controls.Add(this.rbNone);
            this.gbScale.Enabled = false;
            this.gbScale.Location = new System.Drawing.Point(152, 134);
            this.gbScale.Margin = new System.Windows.Forms.Padding(4);
            this.gbScale.Name = "gbScale";
            this.gbScale.Padding = new System.Windows.Forms.Padding(4);
            this.gbScale.Size = new System.Drawing.Size(128, 177);
            this.gbScale.TabIndex = 5;
            this.gbScale.TabStop = false;
            this.gbScale.Text = "Scale Method";
            // 
            // rbFit
            // 
            this.rbFit.Location = new System.Drawing.Point(11, 49);
            this.rbFit.Margin = new System.Windows.Forms.Padding(4);
            this.rbFit.Name = "rbFit";
            this.rbFit.Size = new System.Drawing.Size(96, 30);
            this.rbFit.TabIndex = 1;
            this.rbFit.Text = "To Fit";
            this.rbFit.CheckedChanged += new System.EventHandler(this.ScaleMethod_CheckedChanged);
            // 
            // rbWidth
            // 
            this.rbWidth.Location = new System.Drawing.Point(11, 138);
            this.rbWidth.Margin = new System.Windows.Forms.Padding(4);
            this.rbWidth.Name = "rbWidth";
            this.rbWidth.Size = new System.Drawing.Size(96, 30);
            this.rbWidth.TabIndex = 4;
            this.rbWidth.Text = "To Width";
            this.rbWidth.CheckedChanged += new System.EventHandler(this.ScaleMethod_CheckedChanged);
            // 
            // rbHeight
            // 
            this.rbHeight.Location = new System.Drawing.Point(11, 108);
            this.rbHeight.Margin = new System.Windows.Forms.Padding(4);
            this.rbHeight.Name = "rbHeight";
            this.rbHeight.Size = new System.Drawing.Size(96, 30);
            this.rbHeight.TabIndex = 3;
            this.rbHeight.Text = "To Height";
            this.rbHeight.CheckedChanged += new System.EventHandler(this.ScaleMethod_CheckedChanged);
            // 
            // rbMax
            // 
            this.rbMax.Checked = true;
            this.rbMax.Location = new System.Drawing.Point(11, 79);
            this.rbMax.Margin = new System.Windows.Forms.Padding(4);
            this.rbMax.Name = "rbMax";
            this.rbMax.Size = new System.Drawing.Size(96, 30);
            this.rbMax.TabIndex = 2;
            this.rbMax.TabStop = true;
            this.rbMax.Text = "To Page";
            this.rbMax.CheckedChanged += new System.EventHandler(this.ScaleMethod_CheckedChanged);
            // 
            // rbNone
            // 
            this.rbNone.Location = new System.Drawing.Point(11, 20);
            this.rbNone.Margin = new System.Windows.Forms.Padding(4);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(96, 30);
            this.rbNone.TabIndex = 0;
            this.rbNone.Text = "None";
            this.rbNone.CheckedChanged += new System.EventHandler(this.ScaleMethod_CheckedChanged);
            // 
            // gbPrnFmt
            // 
            this.gbPrnFmt.Controls.Add(this.rbPng);
            this.gbPrnFmt.Controls.Add(this.rbJpeg);
            this.gbPrnFmt.Controls.Add(this.rbGif);
            this.gbPrnFmt.Controls.Add(this.rbEMF);
            this.gbPrnFmt.Controls.Add(this.rbBmp);
            this.gbPrnFmt.Location = new System.Drawing.Point(16, 134);
            this.gbPrnFmt.Margin = new System.Windows.Forms.Padding(4);
            this.gbPrnFmt.Name = "gbPrnFmt";
            this.gbPrnFmt.Padding = new System.Windows.Forms.Padding(4);
            this.gbPrnFmt.Size = new System.Drawing.Size(128, 177);
            this.gbPrnFmt.TabIndex = 4;
            this.gbPrnFmt.TabStop = false;
            this.gbPrnFmt.Text = "Image Format";
            // 
            // rbPng
            // 
            this.rbPng.Location = new System.Drawing.Point(12, 138);
            this.rbPng.Margin = new System.Windows.Forms.Padding(4);
            this.rbPng.Name = "rbPng";
            this.rbPng.Size = new System.Drawing.Size(107, 30);
            this.rbPng.TabIndex = 4;
            this.rbPng.Text = "Png";
            // 
            // rbJpeg
            // 
            this.rbJpeg.Location = new System.Drawing.Point(11, 108);
            this.rbJpeg.Margin = new System.Windows.Forms.Padding(4);
            this.rbJpeg.Name = "rbJpeg";
            this.rbJpeg.Size = new System.Drawing.Size(107, 30);
            this.rbJpeg.TabIndex = 3;
            this.rbJpeg.Text = "Jpeg";
            // 
            // rbGif
            // 
            this.rbGif.Location = new System.Drawing.Point(11, 79);
            this.rbGif.Margin = new System.Windows.Forms.Padding(4);
            this.rbGif.Name = "rbGif";
            this.rbGif.Size = new System.Drawing.Size(107, 30);
            this.rbGif.TabIndex = 2;
            this.rbGif.Text = "Gif";
            // 
            // rbEMF
            // 
            this.rbEMF.Location = new System.Drawing.Point(11, 49);
            this.rbEMF.Margin = new System.Windows.Forms.Padding(4);
            this.rbEMF.Name = "rbEMF";
            this.rbEMF.Size = new System.Drawing.Size(107, 30);
            this.rbEMF.TabIndex = 1;
            this.rbEMF.Text = "EMF";
            // 
            // rbBmp
            // 
            this.rbBmp.Checked = true;
            this.rbBmp.Location = new System.Drawing.Point(11, 20);
            this.rbBmp.Margin = new System.Windows.Forms.Padding(4);
            this.rbBmp.Name = "rbBmp";
            this.rbBmp.Size = new System.Drawing.Size(107, 30);
            this.rbBmp.TabIndex = 0;
            this.rbBmp.TabStop = true;
            this.rbBmp.Text = "Bitmap";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbPrinter);
            this.groupBox1.Controls.Add(this.rbFile);
            this.groupBox1.Controls.Add(this.rbClip);
            this.groupBox1.Location = new System.Drawing.Point(152, 15);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(128, 112);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Save To";
            // 
            // rbPrinter
            // 
            this.rbPrinter.Location = new System.Drawing.Point(24, 82);
            this.rbPrinter.Margin = new System.Windows.Forms.Padding(4);
            this.rbPrinter.Name = "rbPrinter";
            this.rbPrinter.Size = new System.Drawing.Size(75, 20);
            this.rbPrinter.TabIndex = 2;
            this.rbPrinter.Text = "Printer";
            this.rbPrinter.CheckedChanged += new System.EventHandler(this.saveTo_CheckedChanged);
            // 
            // rbFile
            // 
            this.rbFile.Checked = true;
            this.rbFile.Location = new System.Drawing.Point(24, 55);
            this.rbFile.Margin = new System.Windows.Forms.Padding(4);
            this.rbFile.Name = "rbFile";
            this.rbFile.Size = new System.Drawing.Size(75, 20);
            this.rbFile.TabIndex = 1;
            this.rbFile.TabStop = true;
            this.rbFile.Text = "File";
            this.rbFile.CheckedChanged += new System.EventHandler(this.saveTo_CheckedChanged);
            // 
            // rbClip
            // 
            this.rbClip.Location = new System.Drawing.Point(24, 28);
            this.rbClip.Margin = new System.Windows.Forms.Padding(4);
            this.rbClip.Name = "rbClip";
            this.rbClip.Size = new System.Drawing.Size(96, 20);
            this.rbClip.TabIndex = 0;
            this.rbClip.Text = "Clipboard";
            this.rbClip.CheckedChanged += new System.EventHandler(this.saveTo_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(152, 319);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(128, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SaveChartDialog
            // 
            this.AcceptButton = this.btnPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(299, 364);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbScale);
            this.Controls.Add(this.gbPrnFmt);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveChartDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Chart";
            this.Load += new System.EventHandler(this.SaveChartDialog_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbScale.ResumeLayout(false);
            this.gbPrnFmt.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
