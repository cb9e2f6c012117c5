/*
 * Keeps at most one database open in DigiDB and shows it as two linked grids: the installations of
 * the database, and the surveys of whichever installation row is current. Every menu action reads
 * the current row through CurrentInstID or CurrentSurveyID, works on DigiDB, then refreshes the
 * grids. FillInstallations always ends by calling FillSurveys, and a change of installation
 * selection also refills the surveys, so the survey grid follows the installation grid. Boring
 * logs, reports and report lists open as non-modal child windows. Print and save commands go to
 * the active child when it implements IPrintable.
 */
using System;
using System.Data;
using System.Drawing.Printing;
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
        /// <summary>
        /// Null while no database is open. Only OpenDatabase assigns it, and UpdateTitle enables or
        /// disables the data menus from it.
        /// </summary>
        public SolnoVikbase DigiDB { get; private set; }

        public frmMain()
        {
            InitializeComponent();
            // DigiDB is still null here, so the installation, survey, report and import menus
            // start out disabled.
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

        /// <summary>
        /// The selected installation with its surveys and boring log, or null when none is
        /// selected.
        /// </summary>
        private Inclinometer CurrentInclinometerWithData()
        {
            int instID = CurrentInstID;
            // The negative check keeps -1 away from the database. A row can only be current when
            // FillInstallations has bound a table, which needs DigiDB to be set.
            return instID < 0 ? null : DigiDB.GetInclinometerWithData(instID);
        }

        /// <summary>
        /// Returns -1 when there is no current row or the row is not backed by a DataRowView.
        /// Otherwise it reads the named integer column from the underlying DataRow, so it depends
        /// on the grid being bound to a DataTable.
        /// </summary>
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
            // The title always shows the licence level; the database name is appended only while
            // one is open.
            this.Text = "SyviRixPlus (" + DigiLicense.LicensedAs + " Features)";
            if (DigiDB != null)
                this.Text = this.Text + " - " + DigiDB.GetDataBaseName;
            mnuInstallation.Enabled = (DigiDB != null);
            mnuSurvey.Enabled = (DigiDB != null);
            mnuReport.Enabled = (DigiDB != null);
            mnuImportFile.Enabled = (DigiDB != null);
        }

        /// <summary>
        /// Closes any open database first, so only one is held at a time. DigiDB is cleared before
        /// the constructor runs, so a failed open leaves no database rather than the closed one.
        /// The title and the grids are refreshed either way; after a failure they end up empty.
        /// </summary>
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
            // Removes the previous table's columns before binding the new one.
            dgvInstallations.Columns.Clear();
            dgvInstallations.DataSource = (DigiDB == null) ? null : DigiDB.GetInclinometerTable();
            // ShowColumns runs after binding because the grid has no columns until DataSource is
            // set. Surveys are refilled next because rebinding may change the current
            // installation.
            ShowColumns(dgvInstallations, new string[] { "Site", "Installation", "Descr" }, new string[] { "Site", "Installation", "Description" });
            FillSurveys();
        }

        private void FillSurveys()
        {
            dgvSurveys.Columns.Clear();
            int instID = CurrentInstID;
            // With no database or no current installation, the survey grid is unbound and so
            // empty.
            dgvSurveys.DataSource = (DigiDB == null || instID < 0) ? null : DigiDB.GetSurveyTable(instID);
            ShowColumns(dgvSurveys, new string[] { "Rdg_Set", "SurveyDateTime", "Operator" }, new string[] { "Set", "Date", "User" });
        }

        /// <summary>
        /// Hides every column but the named ones, which get the given headers.
        /// </summary>
        private static void ShowColumns(DataGridView dgv, string[] names, string[] headers)
        {
            // names and headers are parallel arrays. For example, a column named "Descr" is found
            // at index 2 and gets the header "Description", while a column such as "InstID" is not
            // in names and is hidden.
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
            // The new file is opened only after creation succeeds. On cancel or failure the
            // current database stays open.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Database (*.dpw)|*.dpw";
                dlg.DefaultExt = "dpw";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // CreateNewDB only creates the file; OpenDatabase then closes the current
                    // database and opens this one.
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

        /// <summary>
        /// The database is closed whichever way the window was closed, including through mnuExit.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DigiDB != null)
                DigiDB.CloseDb();
        }

        #endregion

        #region Installation and Survey menus

        /// <summary>
        /// This also fires while FillInstallations rebinds the grid; FillSurveys runs again at its
        /// end anyway.
        /// </summary>
        private void dgvInstallations_SelectionChanged(object sender, EventArgs e)
        {
            FillSurveys();
        }

        private void mnuDeleteInstallation_Click(object sender, EventArgs e)
        {
            int instID = CurrentInstID;
            if (instID < 0)
                return;
            // A non-negative CurrentInstID means CurrentRow exists and is bound to a DataRowView,
            // which this direct cast relies on.
            DataRowView drv = (DataRowView)dgvInstallations.CurrentRow.DataBoundItem;
            if (MessageBox.Show(this, "Delete installation " + drv["Site"] + ":" + drv["Installation"] + " and all its surveys?",
                "Delete Installation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The whole installation list is refilled, which also refills the surveys.
            DigiDB.DeleteInclinometer(instID);
            FillInstallations();
        }

        private void mnuNewSurvey_Click(object sender, EventArgs e)
        {
            int instID = CurrentInstID;
            if (instID < 0)
                return;
            // This form is given the installation ID and true; the two-argument form in
            // mnuEditSurvey is given a survey ID. The survey list is refilled whatever the dialog
            // returns.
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

        #region Import

        /// <summary>
        /// One filter per importer, in the order of the switch in ImportFile. The Incli2 filter
        /// takes both its survey files and its .sit site files.
        /// </summary>
        public const string ImportFilter = "CSV (*.csv)|*.csv|DDM (*.txt)|*.txt|GTilt (*.gtl)|*.gtl|Geokon (*.csv)|*.csv|"
            + "Incli2 survey or site (*.txt;*.sit)|*.txt;*.sit|RST (*.rst)|*.rst|SisGeo (*.geo)|*.geo";

        private void mnuImportFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = ImportFilter;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // An Incli2 or SisGeo survey may go to the selected installation, or make its own.
                Inclinometer inst = null;
                // Filter index 5 is Incli2 and 7 is SisGeo. A .sit site file is not asked about,
                // so it always makes or joins its own installation. For example, with an
                // installation selected, an Incli2 .txt file brings up the question, but a .sit
                // file goes straight to import.
                if (CurrentInstID >= 0 && (dlg.FilterIndex == 5 || dlg.FilterIndex == 7) && !dlg.FileName.EndsWith(".sit"))
                {
                    inst = DigiDB.GetInclinometer(CurrentInstID);
                    if (MessageBox.Show(this, "Add the survey to installation " + inst.Site + ":" + inst.InclinometerName + "?",
                        "Import File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        inst = null;
                }
                // After import the installation list is refilled. The imported installation is
                // then made current, which moves the survey grid to it.
                Inclinometer imported = ImportFile(DigiDB, dlg.FileName, dlg.FilterIndex, inst);
                FillInstallations();
                if (imported != null)
                    SelectInstallation(imported.InstID);
            }
        }

        /// <summary>
        /// Imports one file with the importer of the filter index (1-based, as in ImportFilter).
        /// Given an installation, an Incli2 or SisGeo survey file adds its survey to it; otherwise
        /// the file makes its own installation, or joins the one of the same site and name.
        /// Returns the installation, or null when nothing was imported (the importer has shown
        /// why).
        /// </summary>
        public static Inclinometer ImportFile(SolnoVikbase db, string fileName, int filterIndex, Inclinometer inst)
        {
            // Whether the result is added as a survey or as an installation depends on toInst
            // alone, not on the importer. mnuImportFile passes an installation only for indices 5
            // and 7, the two importers built with it.
            bool toInst = inst != null;
            TransferFile file;
            switch (filterIndex)
            {
                case 1: file = new CSVFile(); break;
                case 2: file = new DDMFile(); break;
                case 3: file = new GTiltFile(); break;
                case 4: file = new GeokonFile(); break;
                case 5: file = toInst ? new Incli2File(inst) : new Incli2File(); break;
                case 6: file = new RSTFile(); break;
                // Index 7 and any other index outside 1 to 6 use the SisGeo importer.
                default: file = toInst ? new SisGeoFile(inst) : new SisGeoFile(); break;
            }
            // A failed import returns null and adds nothing to the database.
            if (!file.Import(fileName))
                return null;
            if (toInst)
                return db.AddSurvey(file.mySurvey, inst, false) ? inst : null;
            // A negative result from AddInclinometerWithData counts as failure. On success, the
            // caller uses the returned object's InstID to select it.
            return db.AddInclinometerWithData(file.myInclinometer) < 0 ? null : file.myInclinometer;
        }

        /// <summary>
        /// Imports an old DMM database into the open database; with none open, converts it to a
        /// new .dpw beside it (named as ConvertDMMDb names it) and opens that.
        /// </summary>
        private void mnuImportDMMDatabase_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "DMM Database (*.mdb)|*.mdb";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // Set only when ConvertDMMDb returns without throwing; only then is the converted
                // file opened.
                bool converted = false;
                try
                {
                    if (DigiDB != null)
                        ImportDmmDatabase.ImportDMMDb(dlg.FileName, DigiDB);
                    else
                    {
                        ImportDmmDatabase.ConvertDMMDb(dlg.FileName);
                        converted = true;
                    }
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                    MessageBox.Show(this, "The database " + dlg.FileName + " could not be imported.\n" + ex.Message, "Import DMM Database",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (converted)
                    OpenDatabase(dlg.FileName.Substring(0, dlg.FileName.LastIndexOf('.')) + ".dpw");
                else
                    FillInstallations();
            }
        }

        /// <summary>
        /// Scans the bound rows for a matching InstID and makes that row's Site cell current,
        /// because a cell in a hidden column cannot be made current. Changing the current cell
        /// triggers SelectionChanged, which refills the surveys. If no row matches, the selection
        /// stays as it was.
        /// </summary>
        private void SelectInstallation(int instID)
        {
            foreach (DataGridViewRow row in dgvInstallations.Rows)
            {
                DataRowView drv = row.DataBoundItem as DataRowView;
                if (drv != null && drv.Row.Field<int>("InstID") == instID)
                {
                    dgvInstallations.CurrentCell = row.Cells[dgvInstallations.Columns["Site"].Index];
                    break;
                }
            }
        }

        #endregion

        #region Print and save the active window

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            // A child window that does not implement IPrintable is ignored, and so is the command
            // when no child is active. Printing uses a new PrinterSettings, which describes the
            // default printer.
            IPrintable doc = ActiveMdiChild as IPrintable;
            if (doc != null)
                doc.Print(new PrinterSettings());
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            IPrintable doc = ActiveMdiChild as IPrintable;
            if (doc != null)
                doc.PrintWithPreview();
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            IPrintable doc = ActiveMdiChild as IPrintable;
            if (doc != null)
                doc.Save();
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            IPrintable doc = ActiveMdiChild as IPrintable;
            if (doc != null)
                doc.SaveAs();
        }

        #endregion

        #region Boring log, depth correction and reports

        private void mnuBoringLog_Click(object sender, EventArgs e)
        {
            // The boring log gets the installation loaded with its surveys and boring log, and
            // opens as a non-modal child of this window.
            Inclinometer inst = CurrentInclinometerWithData();
            if (inst == null)
                return;
            frmBoringLog frm = new frmBoringLog(DigiDB, inst);
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuClassicCorrection_Click(object sender, EventArgs e)
        {
            // The survey list is refilled only when the dialog closes with OK.
            Survey survey = CurrentSurveyID < 0 ? null : DigiDB.GetSurvey(CurrentSurveyID);
            if (survey == null)
                return;
            using (frmClassicATCorrection frm = new frmClassicATCorrection(DigiDB, survey))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                    FillSurveys();
            }
        }

        /// <summary>
        /// A new report of one plot type (A and B plots) for an installation, as Report New makes
        /// it: the installation is set first, because the plots are made from its surveys.
        /// </summary>
        public static Report NewReport(Inclinometer inst, Plot.Type type)
        {
            Report report = new Report();
            report.setInclinometer(inst);
            report.SetTemplate(type);
            return report;
        }

        private void mnuNewReport_Click(object sender, EventArgs e)
        {
            Inclinometer inst = CurrentInclinometerWithData();
            if (inst == null)
                return;
            // Enum names are shown with underscores replaced by spaces; the reply is turned back
            // before Enum.Parse, so both forms must map one to one.
            string[] types = Enum.GetNames(typeof(Plot.Type));
            for (int i = 0; i < types.Length; i++)
                types[i] = types[i].Replace('_', ' ');
            string reply = MenuDialog.ShowDialog("Type of plot:", "New Report", types);
            // An empty reply is treated as a cancelled choice.
            if (reply == "")
                return;
            frmReport frm = new frmReport(NewReport(inst, (Plot.Type)Enum.Parse(typeof(Plot.Type), reply.Replace(' ', '_'))));
            // The database is handed to the report after construction and before the window is
            // shown.
            frm.digiDB = DigiDB;
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuOpenReport_Click(object sender, EventArgs e)
        {
            ShowReportList(false);
        }

        private void mnuApplyTemplate_Click(object sender, EventArgs e)
        {
            // true makes the list show templates rather than saved reports.
            ShowReportList(true);
        }

        /// <summary>
        /// The list opens the chosen report or template as another child of this window.
        /// </summary>
        private void ShowReportList(bool templates)
        {
            Inclinometer inst = CurrentInclinometerWithData();
            if (inst == null)
                return;
            // Like the report window, the list opens non-modally, so the main window stays usable
            // while it is open.
            frmLoadReports frm = new frmLoadReports(DigiDB, inst, templates);
            frm.MdiParent = this;
            frm.Show();
        }

        #endregion

        private void mnuLicense_Click(object sender, EventArgs e)
        {
            // Opens the licence status display; the licence level is also shown in the title by
            // UpdateTitle.
            LicenseManager.ShowLicenseStatus();
        }
    }
}
