using System;
using System.Data;
using System.Windows.Forms;

using SolnoVik;
using SolnoVik.Licensing;
using BelteVio;

namespace SyviRixPlus
{
    /// <summary>
    /// The main window: an MDI container holding the open database, with the list of its
    /// installations and the list of the selected installation's surveys.
    /// </summary>
    public partial class frmMain : Form
    {
        public SolnoVikbase DigiDB { get; private set; }

        public frmMain()
        {
            InitializeComponent();
            UpdateTitle();
        }

        /// <summary>
        /// InstID of the selected installation, or -1 when none is selected.
        /// </summary>
        public int CurrentInstID
        {
            get { return SelectedID(dgvInstallations, "InstID"); }
        }

        /// <summary>
        /// SurveyID of the selected survey, or -1 when none is selected.
        /// </summary>
        public int CurrentSurveyID
        {
            get { return SelectedID(dgvSurveys, "SurveyID"); }
        }

        private static int SelectedID(DataGridView dgv, string column)
        {
            if (null == dgv.CurrentRow)
                return -1;
            DataRowView drv = dgv.CurrentRow.DataBoundItem as DataRowView;
            if (null == drv)
                return -1;
            return drv.Row.Field<int>(column);
        }

        private void UpdateTitle()
        {
            this.Text = "SyviRixPlus (" + DigiLicense.LicensedAs + " Features)";
            if (DigiDB != null)
                this.Text = this.Text + " - " + DigiDB.GetDataBaseName;
            mnuInstallation.Enabled = (DigiDB != null);
            mnuSurvey.Enabled = (DigiDB != null);
        }

        private void OpenDatabase(string fileName)
        {
            if (DigiDB != null)
                DigiDB.CloseDb();
            DigiDB = null;
            try
            {
                DigiDB = new SolnoVikbase(fileName);
            }
            catch (Exception ex)
            {
                DigiDB = null;
                StatusLog.addToStatusLog(ex);
                MessageBox.Show(this, "The database " + fileName + " could not be opened.\n" + ex.Message, "Open Database",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateTitle();
            FillInstallations();
        }

        private void FillInstallations()
        {
            dgvInstallations.Columns.Clear();
            dgvInstallations.DataSource = (DigiDB == null) ? null : DigiDB.GetInclinometerTable();
            ShowColumns(dgvInstallations, new string[] { "Site", "Installation", "Descr" }, new string[] { "Site", "Installation", "Description" });
            FillSurveys();
        }

        private void FillSurveys()
        {
            dgvSurveys.Columns.Clear();
            int instID = CurrentInstID;
            dgvSurveys.DataSource = (DigiDB == null || instID < 0) ? null : DigiDB.GetSurveyTable(instID);
            ShowColumns(dgvSurveys, new string[] { "Rdg_Set", "SurveyDateTime", "Operator" }, new string[] { "Set", "Date", "User" });
        }

        /// <summary>
        /// Hides every column but the named ones, which get the given headers.
        /// </summary>
        private static void ShowColumns(DataGridView dgv, string[] names, string[] headers)
        {
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                int n = Array.IndexOf(names, col.Name);
                col.Visible = (n >= 0);
                if (n >= 0)
                {
                    col.HeaderText = headers[n];
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
            }
        }

        #region File menu

        private void mnuNewDatabase_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Database (*.dpw)|*.dpw";
                dlg.DefaultExt = "dpw";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    SolnoVikbase.CreateNewDB(dlg.FileName);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                    MessageBox.Show(this, "The database " + dlg.FileName + " could not be created.\n" + ex.Message, "New Database",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                OpenDatabase(dlg.FileName);
            }
        }

        private void mnuOpenDatabase_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Database (*.dpw)|*.dpw";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    OpenDatabase(dlg.FileName);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DigiDB != null)
                DigiDB.CloseDb();
        }

        #endregion

        #region Installation and Survey menus

        private void dgvInstallations_SelectionChanged(object sender, EventArgs e)
        {
            FillSurveys();
        }

        private void mnuDeleteInstallation_Click(object sender, EventArgs e)
        {
            int instID = CurrentInstID;
            if (instID < 0)
                return;
            DataRowView drv = (DataRowView)dgvInstallations.CurrentRow.DataBoundItem;
            if (MessageBox.Show(this, "Delete installation " + drv["Site"] + ":" + drv["Installation"] + " and all its surveys?",
                "Delete Installation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            DigiDB.DeleteInclinometer(instID);
            FillInstallations();
        }

        private void mnuNewSurvey_Click(object sender, EventArgs e)
        {
            int instID = CurrentInstID;
            if (instID < 0)
                return;
            using (SurveyDialog dlg = new SurveyDialog(DigiDB, instID, true))
            {
                dlg.ShowDialog();
            }
            FillSurveys();
        }

        private void mnuEditSurvey_Click(object sender, EventArgs e)
        {
            int surveyID = CurrentSurveyID;
            if (surveyID < 0)
                return;
            using (SurveyDialog dlg = new SurveyDialog(DigiDB, surveyID))
            {
                dlg.ShowDialog();
            }
            FillSurveys();
        }

        private void mnuDeleteSurvey_Click(object sender, EventArgs e)
        {
            int surveyID = CurrentSurveyID;
            if (surveyID < 0)
                return;
            if (MessageBox.Show(this, "Delete the selected survey and its readings?", "Delete Survey",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            DigiDB.DeleteSurvey(surveyID);
            FillSurveys();
        }

        #endregion

        private void mnuLicense_Click(object sender, EventArgs e)
        {
            LicenseManager.ShowLicenseStatus();
        }
    }
}
