/*
 * Dialog listing saved reports, or templates, for one inclinometer. The constructor must be given
 * the database and instrument; the Load handler fills a grid showing only the report name.
 * Double-click or OK loads the selected report by ID, opens it in a report window under the same
 * MDI parent, and closes this list. Delete removes the selected row from the bound table and
 * writes the table back to the database.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    public partial class frmLoadReports : Form
    {
        private Inclinometer mInst;
        public SolnoVikbase DigiDB { get; set; }
        /// <summary>
        /// When true the grid lists templates instead of the inclinometer's own reports.
        /// </summary>
        private bool templates;

        public frmLoadReports(SolnoVikbase DB,Inclinometer inst, bool OnlyTemplates = false)
        {
            InitializeComponent();
            this.DigiDB = DB;
            mInst = inst;
            templates = OnlyTemplates;
        }

        private void frmLoadReports_Load(object sender, EventArgs e)
        {
            // Every control is disabled before throwing, so the form cannot be used after a
            // missing database.
            if (null == DigiDB)
            {
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Enabled = false;
                }
                throw new DataException("Error opening Database: " + DigiDB);
            }

            FillReportsGrid(templates);
        }

        private void FillReportsGrid(bool IncludeTemplates)
        {
            this.Text = "Saved Reports for ";
            if (IncludeTemplates)
                this.Text = "Apply Templates to ";
            this.Text = this.Text + mInst.Site + ":" + mInst.InclinometerName;

            try
            {
                DataTable reptDT = null ;
                if (IncludeTemplates)
                {
                    // Templates are requested with 0 in place of the inclinometer's ID.
                    reptDT = DigiDB.GetReportsTable(0, IncludeTemplates);
                }
                else
                {
                    reptDT = DigiDB.GetReportsTable(mInst.InstID, IncludeTemplates);
                }
                // Clearing columns first lets the grid regenerate them from the new table's
                // schema.
                dgvReports.Columns.Clear();
                dgvReports.DataSource = reptDT;

                // All columns are hidden, then only ReportName is shown; if the table has no such
                // column, the indexer returns null and the exception is logged by the catch below.
                foreach (DataGridViewColumn col in dgvReports.Columns)
                {
                    col.Visible = false;
                }
                // Show only the report name column
                dgvReports.Columns["ReportName"].HeaderText = "Report Name";
                dgvReports.Columns["ReportName"].Visible = true;
                dgvReports.Columns["ReportName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }  // try - catch
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }  // try-catch ... finally                    
        }  // private void FillReportsGrid()

        public Report getCurrentReport()
        {
            Report rept = null;
            if (null == dgvReports.CurrentRow)
                return rept;

            DataRowView drv = dgvReports.CurrentRow.DataBoundItem as DataRowView;
            if (null != drv && null != drv.Row)
            {
                // Requires an integer ReportID column in the bound table; the report itself is
                // reloaded from the database by that ID.
                int reptID = drv.Row.Field<int>("ReportID");
                rept = DigiDB.GetReport(reptID);
                // A template is bound to this dialog's inclinometer so it can be shown for it.
                if (rept.isTemplate)
                    rept.setInclinometer(mInst);
            }
            return rept;
        }  // public Report getCurrentReport()

        private void ShowReport(Report rept, bool Print=false)
        {
            if (null == rept)
            {
                MessageBox.Show("Please select a Report.");
                return;
            }
            frmReport rptFrm = new frmReport(rept);
            rptFrm.digiDB = DigiDB;
            rptFrm.MdiParent = this.MdiParent;
            rptFrm.Show();
            // When printing, the report window is printed and closed and this list stays open;
            // otherwise the list closes once the report is shown.
            if (Print)
            {
                rptFrm.PrintReportPage(false);
                rptFrm.Close();
                return;
            }
            this.Close();
        }  // private void ShowReport(Report rept)

        // Show the selected report and close this list
        private void dgvReports_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (null != dgvReports.CurrentRow)
                ShowReport(getCurrentReport());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (null != dgvReports.CurrentRow)
                ShowReport(getCurrentReport());
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataTable reptDT = dgvReports.DataSource as DataTable;
            if (null != reptDT && null != dgvReports.CurrentRow)
            {
                DataRowView drv = dgvReports.CurrentRow.DataBoundItem as DataRowView;
                if (null != drv)
                {
                    // Delete only marks the row as deleted in the DataTable; UpdateTable is what
                    // pushes the change to the database.
                    drv.Delete();
                    DigiDB.UpdateTable(reptDT);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
