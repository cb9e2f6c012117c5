/*
 * Shows the report's annotations in a list box in collection order, so list position i always
 * stands for Annotations[i], and the property grid edits the selected annotation directly in the
 * report. Add and Remove change the collection and then rebuild the list. Grid edits and added or
 * removed items take effect at once. The show flag is written back only by OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolnoVik;

namespace SyviRixPlus
{
    /// <summary>
    /// Edits a report's title block in place: whether it is shown, the block itself
    /// (Annotations[0]: Y 0 puts it at the top of the page, any other Y at the bottom; its size
    /// is in percent of the page and Visible draws its border) and the items in it (text or a
    /// picture, placed in percent of the page).
    /// </summary>
    public class frmTitleBlock : Form
    {
        private Report mReport;

        public frmTitleBlock(Report report)
        {
            InitializeComponent();
            mReport = report;
            chkShow.Checked = mReport.ShowAnnotations;
            fillList();
        }

        private void fillList()
        {
            lstItems.Items.Clear();
            foreach (Annotation a in mReport.Annotations)
                lstItems.Items.Add(a.Name);
            // Selecting the last entry raises SelectedIndexChanged, which puts the new item in the
            // grid; with no entries no event fires, so the grid is cleared here.
            if (lstItems.Items.Count > 0)
                lstItems.SelectedIndex = lstItems.Items.Count - 1;
            else
                pgItem.SelectedObject = null;
        }

        private void lstItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while nothing is selected.
            if (lstItems.SelectedIndex >= 0)
                pgItem.SelectedObject = mReport.Annotations[lstItems.SelectedIndex];
        }

        /// <summary>
        /// Adds a text item; a report with no title block gets the block first, 15% high at the
        /// bottom of the page.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new text's height comes from Annotations[0], so the block must exist first: with
            // the 15-high default block the text gets 46 by 13.
            if (mReport.Annotations.Count == 0)
            {
                Annotation block = new Annotation();
                block.Name = "TitleBlock";
                block.Location = new Point(0, 85);
                block.size = new Size(100, 15);
                block.Visible = true;
                mReport.Annotations.Add(block);
            }
            Annotation text = new Annotation();
            // The number is the count before this item is added, e.g. "text1" when only the block
            // exists.
            text.Name = "text" + mReport.Annotations.Count;
            text.Text = mReport.ReportTitle;
            text.Location = new Point(2, 0);
            text.size = new Size(46, mReport.Annotations[0].size.Height - 2);
            text.Visible = true;
            mReport.Annotations.Add(text);
            fillList();
        }

        /// <summary>
        /// Removes the selected item; removing the block removes the whole title block.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Index -1 (nothing selected) removes nothing.
            if (lstItems.SelectedIndex == 0)
                mReport.Annotations.Clear();
            else if (lstItems.SelectedIndex > 0)
                mReport.Annotations.RemoveAt(lstItems.SelectedIndex);
            fillList();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only this flag waits for OK; closing another way keeps the old value.
            mReport.ShowAnnotations = chkShow.Checked;
        }

        private void InitializeComponent()
        {
            this.chkShow = new System.Windows.Forms.CheckBox();
            this.lstItems = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.pgItem = new System.Windows.Forms.PropertyGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkShow
            // 
            this.chkShow.AutoSize = true;
            this.chkShow.Location = new System.Drawing.Point(8, 8);
            this.chkShow.Name = "chkShow";
            this.chkShow.TabIndex = 0;
            this.chkShow.Text = "Show title block";
            // 
            // lstItems
            // 
            this.lstItems.Location = new System.Drawing.Point(8, 36);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new System.Drawing.Size(140, 316);
            this.lstItems.TabIndex = 1;
            this.lstItems.SelectedIndexChanged += new System.EventHandler(this.lstItems_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 360);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(67, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(81, 360);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(67, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // pgItem
            // 
            this.pgItem.Location = new System.Drawing.Point(156, 36);
            this.pgItem.Name = "pgItem";
            this.pgItem.Size = new System.Drawing.Size(300, 347);
            this.pgItem.TabIndex = 4;
            this.pgItem.ToolbarVisible = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(381, 392);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmTitleBlock
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(464, 424);
            this.Controls.Add(this.chkShow);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.pgItem);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "frmTitleBlock";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Title Block";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkShow;
        private System.Windows.Forms.ListBox lstItems;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.PropertyGrid pgItem;
        private System.Windows.Forms.Button btnOK;
    }
}
