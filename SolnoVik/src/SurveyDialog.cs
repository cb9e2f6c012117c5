/*
 * Edits one survey: its header values in the left panel and its depth readings in a grid. The data
 * comes from one of two places: a dataset that DigiDB returns for SurveyID, holding a "Surveys"
 * header row and a "SurveyData" readings table, or an in-memory Survey passed to a constructor.
 * The constructors only record DigiDB, the IDs and the survey. Load then fetches the dataset and
 * fills the controls; when no header row exists, it first builds a default one with zero readings
 * at the installation's depths. OK writes the controls back, either inserting or updating through
 * DigiDB's adapters or copying into the in-memory survey. The shift buttons and the Delete key
 * change the readings table in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SolnoVik
{
    /// <summary>
    /// Dialog for editing data in the database or panel display
    /// </summary>
    public class SurveyDialog : Form
    {
        /// <summary>
        /// Holds a "Surveys" table with one row and a "SurveyData" table of readings. It stays null
        /// until Load runs with a database.
        /// </summary>
        private System.Data.DataSet dsSurvey;

        /// <summary>
        /// True if this survey has not been saved to the downhole database
        /// </summary>
        public bool isNewSurvey { get; set; }

        /// <summary>
        /// Installation ID for which the survey is being conducted
        /// </summary>
        public int InstallationID { get; set; }

        /// <summary>
        /// SurveyID being worked on
        /// </summary>
        public int SurveyID { get; set; }

        /// <summary>
        /// Reference to main database
        /// </summary>
        public SolnoVikbase DigiDB { get; set; }

        /// <summary>
        /// If not new AND not read from database, the local survey object to use to fill
        /// </summary>
        private Survey mSurvey;

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public SurveyDialog()
            : base()
        {
            // With this constructor DigiDB and the survey stay null, so Load returns at once and
            // OK ends with a Cancel result.
            InitializeComponent();
            isNewSurvey = false;
        }

        /// <summary>
        /// Returns an empty panel with defaults, used to add a survey  
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, int InstID, bool isNew = false)
            : base()
        {
            InitializeComponent();
            // Load sets the flag to true anyway when the dataset has no header row, so passing
            // false does not prevent an insert.
            isNewSurvey = isNew;
            DigiDB = DB;
            // SurveyID keeps its default of 0 here, and that is the ID Load passes to
            // GetSurveyDataSet.
            InstallationID = InstID;
        }

        /// <summary>
        /// Returns a populated panel filled by record from database
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, int ID)
            : base()
        {
            InitializeComponent();
            isNewSurvey = false;
            DigiDB = DB;
            // SurveyID picks the header row and readings that Load fetches for editing.
            SurveyID = ID;
        }

        /// <summary>
        /// Returns a populated panel using survey provided
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, Survey survy)
            : this(DB, survy.SurveyID)
        {
            // The chained constructor records the survey's ID. The form is then filled from the
            // in-memory survey before Load runs.
            mSurvey = survy;
            // This runs before Load. When DigiDB is set, Load later rebinds the grid and refills
            // every control this method sets, from the dataset.
            FillFormFromSurvey();
        }

        #endregion

        #region Functions
        /// <summary>
        /// Process keyboard events on the form, such as cut/paste operations.
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="keyData">Key data that were pressed by the user</param>
        /// <returns>true if the keystroke is processed</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Set by any branch below that acts on the key; while it stays false, the key goes on
            // to the base handler.
            bool Result = false;

            // Delete removes the selected readings only while the grid has focus. Each is deleted
            // through its DataRowView, so the save deletes it (Mono's Rows.Remove only drops the
            // grid row); the grid then removes the row and raises RowsRemoved, which updates the
            // depth count.
            if (Keys.Delete == keyData && dgvSurveyData.Focused)
            {
                if (dgvSurveyData.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow r in dgvSurveyData.SelectedRows)
                        if (!r.IsNewRow)
                            ((DataRowView)r.DataBoundItem).Delete();
                    // The key counts as handled whenever rows were selected, even if the only one
                    // was the blank entry row, so it is not passed on to the grid.
                    Result = true;
                }
            }

            // paste event
            if ((Keys.V | Keys.Control) == keyData)
            {
                // For an active control that is not a TextBox the cast gives null, Result stays
                // false, and the base handler receives Ctrl+V.
                TextBox tb = ActiveControl as TextBox;
                if (tb != null)
                {
                    tb.Paste();
                    Result = true;
                }
            }

            // copy event
            else if ((Keys.C | Keys.Control) == keyData)
            {
                TextBox tb = ActiveControl as TextBox;
                // Copy is taken only when text is selected; otherwise the key goes on to the base
                // handler.
                if (tb != null && (!string.IsNullOrEmpty(tb.SelectedText)))
                {
                    tb.Copy();
                    Result = true;
                }
            }

            // cut event
            else if ((Keys.X | Keys.Control) == keyData)
            {
                // Cut is taken even with no selection, unlike copy above.
                TextBox tb = ActiveControl as TextBox;
                if (tb != null)
                {
                    tb.Cut();
                    Result = true;
                }
            }

            // undo event
            else if ((Keys.Z | Keys.Control) == keyData)
            {
                TextBox tb = ActiveControl as TextBox;
                if (tb != null)
                {
                    tb.Undo();
                    Result = true;
                }
            }

            // Keys not handled here go to the base handler, so other shortcuts and dialog keys
            // still work.
            if (!Result)
                return base.ProcessCmdKey(ref msg, keyData);
            // Reached only when a branch above handled the key, so this returns true.
            return Result;
        }

        /// <summary>
        /// Load the dialog
        /// </summary>
        private void SurveyDialog_Load(object sender, EventArgs e)
        {
            // Mono's grid and DataView cannot serve the grid's blank entry row (leaving the last
            // reading or clicking that row adds a reading there, or fails), so under Mono the grid
            // has none and the readings are the ones loaded or started by a new survey.
            if (Type.GetType("Mono.Runtime") != null)
                dgvSurveyData.AllowUserToAddRows = false;
            // With no database the dataset stays null, so OK uses the in-memory survey branch or
            // cancels.
            if (DigiDB == null)
            {
                if (mSurvey != null)
                {
                    // The type list is filled here because the return below skips the
                    // list-building further down. Selecting the survey's type then runs
                    // cboType_SelectedIndexChanged against the grid already bound to the survey's
                    // data.
                    cboType.Items.AddRange(new object[] { Survey.SensorType.Inclinometer, Survey.SensorType.IPI,
                        Survey.SensorType.Settlement, Survey.SensorType.Spiral });
                    cboType.SelectedItem = mSurvey.SurveyType;
                }
                // The controls keep the values filled by FillFormFromSurvey, or the designer
                // defaults when there is no survey.
                return;
            }
            Inclinometer lInst = DigiDB.GetInclinometer(InstallationID);

            // Everything below reads the "Surveys" and "SurveyData" tables of this dataset by
            // name, so it must hold both even when no survey matches SurveyID.
            this.dsSurvey = DigiDB.GetSurveyDataSet(SurveyID);

            // A dialog built from a survey ID has no InstallationID, so the lookup fails. The
            // installation is then recovered from the in-memory survey or the loaded survey row,
            // and the lookup is tried again.
            if (lInst == null)
            {
                if (mSurvey != null)
                    InstallationID = mSurvey.InstID;
                else if (dsSurvey.Tables["Surveys"].Rows.Count > 0)
                {
                    //Known because the panel displays a survey already linked to an installation record
                    InstallationID = dsSurvey.Tables["Surveys"].Rows[0].Field<int>("InstID");
                }
                // This can still be null when the recovered ID is also unknown. The code below
                // then falls back to default values and skips the unit labels and the seeded
                // readings.
                lInst = DigiDB.GetInclinometer(InstallationID);
            }

            // No survey row means a new survey, whatever flag the constructor got. A default row
            // is built so that FillFormFromDataSet can always read Rows[0].
            if (dsSurvey.Tables["Surveys"].Rows.Count == 0)
            {
                isNewSurvey = true;
                // The row stays detached until it is added further down. Reading its SurveyID with
                // Field<int> needs the column to give new rows a value, as an auto-increment or
                // default column does.
                DataRow row = dsSurvey.Tables["Surveys"].NewRow();
                // The dialog's SurveyID follows whatever key the new row holds. Grid rows added
                // before OK are stamped with it, and OK replaces it on all of them.
                SurveyID = row.Field<int>("SurveyID");
                row["InstID"] = InstallationID;
                row["SurveyDateTime"] = System.DateTime.Now;
                row["NumPasses"] = (short)1;
                row["Operator"] = "";
                row["SurveyType"] = (short)Survey.SensorType.Inclinometer;
                row["SensorSN"] = "";
                // Replaced by the seeded reading count below when readings are made.
                row["Num_Depths"] = 0;
                row["Sensitivity_A"] = 1.0;
                row["Sensitivity_B"] = 1.0;
                row["Bias_A"] = 0;
                row["Bias_B"] = 0;
                row["Rot_Corr_A"] = 0.0;
                row["Rot_Corr_B"] = 0.0;
                row["H_Offset_A"] = 0f;
                row["H_Offset_B"] = 0f;
                row["SettlementCorrected"] = 0;
                row["CutAtBottom"] = false;
                row["WaterLevel"] = 0f;
                // The fallback of 25000 is the same as nudInstConst's designer value.
                if (lInst != null)
                    row["Actl_Cnst"] = lInst.InstrumentConstant;
                else
                    row["Actl_Cnst"] = 25000;
                // Matches nudReadingSet's designer value of 1.
                row["Rdg_Set"] = 1;
                dsSurvey.Tables["Surveys"].Rows.Add(row);
                // The new survey starts with a reading of zeros at each of the installation's
                // depths for the user to fill in: Mono's grid cannot add rows to the readings table
                // through its new row.
                if (lInst != null && lInst.DepthInterval > 0)
                {
                    // Half an interval of slack on the bottom bound keeps the last depth in when
                    // the sum drifts slightly. With top 1, interval 2 and bottom 5, the bound is
                    // 6, giving depths 1, 3 and 5 before 7 ends the loop. Each row is SurveyID,
                    // the depth rounded to three places, and four zero readings, in the table's
                    // column order.
                    for (int i = 0; lInst.DepthTop + i * lInst.DepthInterval <= lInst.DepthBottom + lInst.DepthInterval / 2; i++)
                        dsSurvey.Tables["SurveyData"].Rows.Add(SurveyID, (float)Math.Round(lInst.DepthTop + i * lInst.DepthInterval, 3), 0, 0, 0, 0);
                    // Counts the whole readings table, which is 3 in the example above.
                    row["Num_Depths"] = dsSurvey.Tables["SurveyData"].Rows.Count;
                }
            }

            if (lInst != null)
            {
                // The unit labels change only when the installation is found; otherwise the
                // designer text stays.
                if (lInst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
                {
                    this.lblSurveyOffsetA.Text = "Translate A (ft):";
                    this.lblSurveyOffsetB.Text = "Translate B (ft):";
                }
                else
                {
                    this.lblSurveyOffsetA.Text = "Translate A (m):";
                    this.lblSurveyOffsetB.Text = "Translate B (m):";
                }
            }

            if (isNewSurvey)
                this.Text = "Add New Survey";

            // Clearing keeps the list at four entries, whatever it held before.
            cboType.Items.Clear();
            cboType.Items.Add(Survey.SensorType.Inclinometer);
            cboType.Items.Add(Survey.SensorType.IPI);
            cboType.Items.Add(Survey.SensorType.Settlement);
            cboType.Items.Add(Survey.SensorType.Spiral);
            // Setting the selection raises cboType_SelectedIndexChanged, which indexes grid
            // columns 0 to 5, so those columns must already exist here.
            cboType.SelectedItem = Survey.SensorType.Inclinometer;
            // When editing from an MDI child, a dialog shorter than the owner's parent form is
            // stretched to 10 px less than that form's client height. It is then placed 20 px in
            // and below the parent's frame. For example, with a parent height of 800 and a client
            // height of 760, it moves down 40 px.
            if (!isNewSurvey && Owner != null && Owner.ParentForm != null)
            {
                if (Height < Owner.ParentForm.ClientRectangle.Height)
                {
                    Height = Owner.ParentForm.ClientRectangle.Height - 10;
                    Point dialogLocation = Owner.ParentForm.Location;
                    dialogLocation.Y += Owner.ParentForm.Height - Owner.ParentForm.ClientRectangle.Height;
                    dialogLocation.X += 20;
                    this.Location = dialogLocation;
                }
            }

            // This runs after the type list is filled, so the stored survey type can be selected.
            // A stored type other than Inclinometer changes the index and reruns
            // cboType_SelectedIndexChanged on the freshly bound columns. An Inclinometer survey
            // keeps the index unchanged, and the rebound columns are left all visible, which is
            // what that type shows.
            FillFormFromDataSet();
        }

        /// <summary>
        /// Called from the survey constructor, before Load and while the type list is still empty,
        /// so Load selects the type again when there is no database.
        /// </summary>
        private void FillFormFromSurvey()
        {
            // Clearing the designer columns lets binding rebuild them from the source. The rest of
            // the dialog assumes the order ID, depth, A0, A180, B0, B180, and hides column 0.
            dgvSurveyData.Columns.Clear();
            dgvSurveyData.DataSource = mSurvey.SurveyData;
            dgvSurveyData.Columns[0].Visible = false;
            dtSurveyDate.Value = mSurvey.SurveyDateTime;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside the control's Minimum
            // and Maximum. For example, a survey with NumPasses of 5 fails here against nudPasses'
            // range of 1 to 4.
            nudPasses.Value = mSurvey.NumPasses;
            txtOperator.Text = mSurvey.Operator;
            nudInstConst.Value = mSurvey.Actl_Cnst;
            cboType.SelectedItem = mSurvey.SurveyType;
            txtSensorSN.Text = mSurvey.SensorSN;
            txtNumDepths.Text = mSurvey.Num_Depths.ToString();
            nudReadingSet.Value = mSurvey.Rdg_Set;
            // Casting double to decimal throws OverflowException for values outside decimal's
            // range, such as NaN or infinity.
            nudSensitivityA.Value = (decimal)mSurvey.Sensitivity_A;
            nudSensitivityB.Value = (decimal)mSurvey.Sensitivity_B;
            nudOffsetA.Value = (decimal)mSurvey.Offset_A;
            nudOffsetB.Value = (decimal)mSurvey.Offset_B;
            nudRotationA.Value = (decimal)mSurvey.Rot_Corr_A;
            nudRotationB.Value = (decimal)mSurvey.Rot_Corr_B;
            nudMoveA.Value = (decimal)mSurvey.TranslationA;
            nudMoveB.Value = (decimal)mSurvey.TranslationB;
        }

        /// <summary>
        /// Reads the first header row only; Load makes sure one exists by adding a default row when
        /// the dataset has none.
        /// </summary>
        private void FillFormFromDataSet()
        {
            // Same column order rule as FillFormFromSurvey; the ID column is hidden.
            dgvSurveyData.Columns.Clear();
            dgvSurveyData.DataSource = this.dsSurvey.Tables["SurveyData"];
            dgvSurveyData.Columns[0].Visible = false;

            DataRow row = dsSurvey.Tables["Surveys"].Rows[0];
            // Field<T> with a value type throws on a DBNull cell, so every column read this way
            // must hold a value.
            dtSurveyDate.Value = row.Field<DateTime>("SurveyDateTime");
            // Field<short> needs the column to hold Int16 values; a column of another integer type
            // fails the cast.
            nudPasses.Value = row.Field<short>("NumPasses");
            txtOperator.Text = row["Operator"].ToString();
            nudInstConst.Value = row.Field<int>("Actl_Cnst");
            // The stored Int16 is cast to the enum because the combo items are boxed enum values,
            // and a boxed short would never equal one of them, so nothing would be selected.
            cboType.SelectedItem = (Survey.SensorType)row.Field<Int16>("SurveyType");
            txtSensorSN.Text = row["SensorSN"].ToString();
            // Set after the grid is bound, so the box shows the stored count rather than the count
            // RowsAdded wrote during binding. It keeps that value until rows are next added or
            // removed.
            txtNumDepths.Text = row["Num_Depths"].ToString();
            nudReadingSet.Value = row.Field<int>("Rdg_Set");
            nudSensitivityA.Value = (decimal)row.Field<double>("Sensitivity_A");
            nudSensitivityB.Value = (decimal)row.Field<double>("Sensitivity_B");
            nudOffsetA.Value = (decimal)row.Field<double>("Bias_A");
            nudOffsetB.Value = (decimal)row.Field<double>("Bias_B");
            nudRotationA.Value = (decimal)row.Field<double>("Rot_Corr_A");
            nudRotationB.Value = (decimal)row.Field<double>("Rot_Corr_B");
            nudMoveA.Value = (decimal)row.Field<double>("H_Offset_A");
            nudMoveB.Value = (decimal)row.Field<double>("H_Offset_B");
        }

        /// <summary>
        /// Writes the form into the single survey row and then rebinds the grid to the readings
        /// table.
        /// </summary>
        private void FillDataSetFromForm()
        {
            // Called only from OK's dataset branches, after the pending reading edit has been
            // committed.
            DataRow row = dsSurvey.Tables["Surveys"].Rows[0];
            row["SurveyDateTime"] = dtSurveyDate.Value;
            row["NumPasses"] = (Int16)nudPasses.Value;
            row["Operator"] = txtOperator.Text;
            row["Actl_Cnst"] = (int)nudInstConst.Value;
            // A null SelectedItem cannot be unboxed to the enum, so this throws when no type is
            // selected, and OK's catch then reports a save error.
            row["SurveyType"] = (Survey.SensorType)cboType.SelectedItem;
            row["SensorSN"] = txtSensorSN.Text;
            // Taken from the grid at save time, not from the text in the count box.
            row["Num_Depths"] = ReadingCount;
            row["Rdg_Set"] = (int)nudReadingSet.Value;
            row["Sensitivity_A"] = (double)nudSensitivityA.Value;
            row["Sensitivity_B"] = (double)nudSensitivityB.Value;
            row["Bias_A"] = (double)nudOffsetA.Value;
            row["Bias_B"] = (double)nudOffsetB.Value;
            row["Rot_Corr_A"] = (double)nudRotationA.Value;
            row["Rot_Corr_B"] = (double)nudRotationB.Value;
            row["H_Offset_A"] = (double)nudMoveA.Value;
            row["H_Offset_B"] = (double)nudMoveB.Value;

            dgvSurveyData.Columns.Clear();
            dgvSurveyData.DataSource = this.dsSurvey.Tables["SurveyData"];
        }
        #endregion

        #region Event-Handling Methods

        /// <summary>
        /// OK inserts a new survey, updates an existing one, or copies the form into the in-memory
        /// survey. With none of these it returns Cancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //Always set to OK
            DialogResult = DialogResult.OK;
            // The reading still being edited is committed, or the save writes its row as it was
            // (a new survey's row keeps its placeholder key and the insert fails).
            if (dsSurvey != null)
                BindingContext[dsSurvey.Tables["SurveyData"]].EndCurrentEdit();
            // A new survey with no dataset saves nothing here and still closes with OK.
            if (this.isNewSurvey)
            {
                //Always Insert a new Record
                if (this.dsSurvey != null)
                {
                    try
                    {
                    // The connection is opened here so the insert and the @@Identity query run on
                    // the same open connection, which is where the new key is reported.
                    if (!DigiDB.isOpen)
                        DigiDB.Connection.Open();

                    FillDataSetFromForm();

                    DataRow row = dsSurvey.Tables["Surveys"].Rows[0];

                    // The header row is written first, because the readings need the key it gets
                    // in the database.
                    DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);

                    DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);
                    int newSurveyID;
                    string cmdText = "SELECT @@Identity";
                    using (System.Data.Common.DbCommand dbCmd = DigiDB.GetCommand(cmdText))
                    {
                        dbCmd.CommandType = CommandType.Text;
                        // If the scalar does not parse, newSurveyID stays 0 and the readings are
                        // written with that key.
                        Int32.TryParse(dbCmd.ExecuteScalar().ToString(), out newSurveyID);
                    }

                    // The key column is read-only in the dataset, so it is unlocked before the
                    // inserted key is written back.
                    dsSurvey.Tables["Surveys"].Columns["SurveyID"].ReadOnly = false;
                    dsSurvey.Tables["Surveys"].Rows[0]["SurveyID"] = newSurveyID;
                    // Every reading row is pointed at the inserted survey before the data adapter
                    // writes them, so they reference the new key and not the placeholder one.
                    foreach (System.Data.DataRow x in dsSurvey.Tables["SurveyData"].Rows)
                    {
                        x["SurveyID"] = newSurveyID;
                    }
                    DigiDB.GetSurveyDataAdapter().Update(dsSurvey.Tables["SurveyData"]);
                    }
                    catch (Exception ex)
                    {
                        // After the message, the handler returns, so Close is skipped; the finally
                        // block below still runs.
                        ShowSaveError(ex);
                        return;
                    }
                    finally
                    {
                        // Runs whether the save succeeded or failed, including after the return in
                        // the catch above.
                        DigiDB.CloseDb();
                    }
                }
            }
            else if (dsSurvey != null)
            {
                // On failure the error is shown and logged, and Close is skipped.
                try
                {
                    // Same order as the insert path: the header row first, then the readings.
                    FillDataSetFromForm();
                    DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);
                    DigiDB.GetSurveyDataAdapter().Update(dsSurvey.Tables["SurveyData"]);
                    // Reached only when both updates succeed.
                    DigiDB.Connection.Close();
                }
                catch (Exception ex)
                {
                    ShowSaveError(ex);
                    return;
                }
            }
            else if (mSurvey != null)
            {
                // With no dataset, the controls are copied straight into the Survey passed to the
                // constructor.
                mSurvey.SurveyDateTime = dtSurveyDate.Value;
                mSurvey.NumPasses = (short)nudPasses.Value;
                mSurvey.Operator = txtOperator.Text;
                mSurvey.Actl_Cnst = (int)nudInstConst.Value;
                mSurvey.SurveyType = (Survey.SensorType)cboType.SelectedItem;
                mSurvey.SensorSN = txtSensorSN.Text;
                // The depth count comes from the survey's data list, not from the grid.
                mSurvey.Num_Depths = (short)mSurvey.SurveyData.Count;
                mSurvey.Rdg_Set = (int)nudReadingSet.Value;
                mSurvey.Sensitivity_A = (double)nudSensitivityA.Value;
                mSurvey.Sensitivity_B = (double)nudSensitivityB.Value;
                mSurvey.Offset_A = (double)nudOffsetA.Value;
                mSurvey.Offset_B = (double)nudOffsetB.Value;
                mSurvey.Rot_Corr_A = (double)nudRotationA.Value;
                mSurvey.Rot_Corr_B = (double)nudRotationB.Value;
                mSurvey.TranslationA = (double)nudMoveA.Value;
                mSurvey.TranslationB = (double)nudMoveB.Value;
            }
            else DialogResult = DialogResult.Cancel;
            // Reached after a successful branch or the Cancel case; both failure paths return
            // before it.
            Close();
        }

        /// <summary>
        /// Shows and logs a failed save, and keeps the dialog open (DialogResult was set to OK).
        /// </summary>
        private void ShowSaveError(Exception ex)
        {
            MessageBox.Show(this, "A problem was encountered trying to save the Survey to the database.\nThis may be caused by a missing or invalid entry.", "Save Survey Error",
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
            BelteVio.StatusLog.addToStatusLog(ex);
            // A modal form closes once its DialogResult is anything but None, so this reset is
            // what stops the OK set earlier from closing it.
            DialogResult = DialogResult.None;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc also reaches this button, since it is the form's CancelButton; the designer
            // gives it the Cancel result as well.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The readings in the grid: RowCount without the grid's blank entry row, where it has one.
        /// </summary>
        private int ReadingCount
        {
            // For example, 5 grid rows including the entry row give 4 readings. Under Mono, where
            // Load turns the entry row off, 5 rows give 5.
            get { return dgvSurveyData.RowCount - (dgvSurveyData.AllowUserToAddRows ? 1 : 0); }
        }

        /// <summary>
        /// Keeps the depth count box in step with the grid as rows come and go. Like the save, it
        /// leaves out the grid's blank entry row.
        /// </summary>
        private void dgvSurveyData_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            txtNumDepths.Text = ReadingCount.ToString();
        }

        private void dgvSurveyData_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Fires after the Delete key removes readings, keeping the box in step with the count
            // the save will store.
            txtNumDepths.Text = ReadingCount.ToString();
        }

        /// <summary>
        /// Every control is enabled first, and then each survey type disables what it does not use.
        /// Because of this, switching type never leaves a control disabled from the previous type.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // hide ParentID as a matter of course
            dgvSurveyData.Columns[0].Visible = false;
            btnShift180.Enabled = false;
            btnShift270.Enabled = false;
            btnShift90.Enabled = false;
            nudInstConst.Enabled = true;
            nudPasses.Enabled = true;
            nudMoveA.Enabled = true;
            nudMoveB.Enabled = true;
            nudOffsetA.Enabled = true;
            nudOffsetB.Enabled = true;
            nudRotationA.Enabled = true;
            nudRotationB.Enabled = true;
            nudSensitivityA.Enabled = true;
            nudSensitivityB.Enabled = true;

            // IPI hides A180 and B180, Settlement shows only depth, and only Inclinometer enables
            // the shift buttons.
            switch ((Survey.SensorType)cboType.SelectedItem)
            {
                case Survey.SensorType.Inclinometer:      // inclinometer    
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = true;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = true;
                    btnShift180.Enabled = true;
                    btnShift270.Enabled = true;
                    btnShift90.Enabled = true;
                    break;
                // IPI keeps depth, A0 and B0 visible. It turns off passes, bias, rotation and
                // sensitivity, leaving the instrument constant and translation enabled.
                case Survey.SensorType.IPI:      // IPI
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = false;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = false;
                    nudPasses.Enabled = false;
                    nudOffsetA.Enabled = false;
                    nudOffsetB.Enabled = false;
                    nudRotationA.Enabled = false;
                    nudRotationB.Enabled = false;
                    nudSensitivityA.Enabled = false;
                    nudSensitivityB.Enabled = false;
                    break;
                // Settlement leaves only depth visible and disables every numeric box enabled
                // above.
                case Survey.SensorType.Settlement:      // settlement
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = false;
                    dgvSurveyData.Columns[3].Visible = false;
                    dgvSurveyData.Columns[4].Visible = false;
                    dgvSurveyData.Columns[5].Visible = false;
                    nudInstConst.Enabled = false;
                    nudMoveA.Enabled = false;
                    nudMoveB.Enabled = false;
                    nudPasses.Enabled = false;
                    nudOffsetA.Enabled = false;
                    nudOffsetB.Enabled = false;
                    nudRotationA.Enabled = false;
                    nudRotationB.Enabled = false;
                    nudSensitivityA.Enabled = false;
                    nudSensitivityB.Enabled = false;
                    break;
                // Spiral shows all readings and keeps passes and bias A enabled.
                case Survey.SensorType.Spiral:      // spiral
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = true;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = true;
                    nudInstConst.Enabled = false;
                    nudMoveA.Enabled = false;
                    nudMoveB.Enabled = false;
                    nudOffsetB.Enabled = false;
                    nudRotationA.Enabled = false;
                    nudRotationB.Enabled = false;
                    nudSensitivityA.Enabled = false;
                    nudSensitivityB.Enabled = false;
                    break;
                // Any other enum value shows every column, with all boxes enabled and the shift
                // buttons off.
                default:
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = true;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = true;
                    break;
            }
        }

        /// <summary>
        /// A row the user adds gets the current SurveyID in the hidden column and zero for every
        /// reading. Without this, those cells would be null and the shift buttons would fail on
        /// them.
        /// </summary>
        private void dgvSurveyData_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            dgvSurveyData.CurrentRow.Cells[0].Value = SurveyID;
            // Depth starts at zero too, so a new reading needs its depth typed in.
            dgvSurveyData.CurrentRow.Cells[1].Value = 0;
            dgvSurveyData.CurrentRow.Cells[2].Value = 0;
            dgvSurveyData.CurrentRow.Cells[3].Value = 0;
            dgvSurveyData.CurrentRow.Cells[4].Value = 0;
            dgvSurveyData.CurrentRow.Cells[5].Value = 0;
        }

        /// <summary>
        /// Each click turns the readings a quarter turn. With A0=1, A180=2, B0=3, B180=4, the
        /// result is A0=3, A180=4, B0=2, B180=1. Two clicks give the 180 result and four clicks
        /// restore the original. Field&lt;int&gt; throws on a null reading, so every reading cell
        /// must hold a value.
        /// </summary>
        private void btnShift90_Click(object sender, EventArgs e)
        {
            // Without a dataset, as when editing an in-memory survey, the button does nothing even
            // though the grid shows readings.
            if (dsSurvey == null)
                return;
            int v0, v180, w0, w180;
            foreach (DataRow row in dsSurvey.Tables["SurveyData"].Rows)
            {
                v0 = row.Field<int>("A_0");
                v180 = row.Field<int>("A_180");
                w0 = row.Field<int>("B_0");
                w180 = row.Field<int>("B_180");
                // All four values are read before any is written, so no reading is overwritten
                // before it is moved.
                row["A_0"] = w0;
                row["A_180"] = w180;
                row["B_0"] = v180;
                row["B_180"] = v0;
            }
        }

        /// <summary>
        /// With A0=1, A180=2, B0=3, B180=4, the result is A0=2, A180=1, B0=4, B180=3, the same as
        /// two 90 degree shifts. Running it twice restores the original.
        /// </summary>
        private void btnShift180_Click(object sender, EventArgs e)
        {
            if (dsSurvey == null)
                return;
            int v0, v180, w0, w180;
            foreach (DataRow row in dsSurvey.Tables["SurveyData"].Rows)
            {
                v0 = row.Field<int>("A_0");
                v180 = row.Field<int>("A_180");
                w0 = row.Field<int>("B_0");
                w180 = row.Field<int>("B_180");
                // A and B are each swapped within their own pair; the two axes do not mix.
                row["A_0"] = v180;
                row["A_180"] = v0;
                row["B_0"] = w180;
                row["B_180"] = w0;
            }
        }

        /// <summary>
        /// With A0=1, A180=2, B0=3, B180=4, the result is A0=4, A180=3, B0=1, B180=2, the same as
        /// three 90 degree shifts. A 90 shift after it restores the original.
        /// </summary>
        private void btnShift270_Click(object sender, EventArgs e)
        {
            if (dsSurvey == null)
                return;
            int v0, v180, w0, w180;
            foreach (DataRow row in dsSurvey.Tables["SurveyData"].Rows)
            {
                v0 = row.Field<int>("A_0");
                v180 = row.Field<int>("A_180");
                w0 = row.Field<int>("B_0");
                w180 = row.Field<int>("B_180");
                row["A_0"] = w180;
                row["A_180"] = w0;
                row["B_0"] = v0;
                row["B_180"] = v180;
            }
        }

        /// <summary>
        /// The bad cell edit is reverted and the grid's default error dialog is not shown.
        /// </summary>
        private void dgvSurveyData_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            dgvSurveyData.CancelEdit();
        }

        /// <summary>
        /// Blocks quotes, angle brackets, ampersand and percent as typed into the operator and
        /// sensor serial boxes.
        /// </summary>
        private void text_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only typed characters reach this filter; text pasted through ProcessCmdKey's Paste
            // call does not raise KeyPress.
            if (e.KeyChar == '\'' || e.KeyChar == '"' || e.KeyChar == '>'
                            || e.KeyChar == '<' || e.KeyChar == '&' || e.KeyChar == '%')
                e.Handled = true;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container here; the child controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtSensorSN = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtOperator = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.nudPasses = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.dtSurveyDate = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.nudMoveB = new System.Windows.Forms.NumericUpDown();
            this.nudMoveA = new System.Windows.Forms.NumericUpDown();
            this.lblSurveyOffsetB = new System.Windows.Forms.Label();
            this.lblSurveyOffsetA = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nudReadingSet = new System.Windows.Forms.NumericUpDown();
            this.nudRotationB = new System.Windows.Forms.NumericUpDown();
            this.nudRotationA = new System.Windows.Forms.NumericUpDown();
            this.nudOffsetB = new System.Windows.Forms.NumericUpDown();
            this.nudOffsetA = new System.Windows.Forms.NumericUpDown();
            this.nudSensitivityB = new System.Windows.Forms.NumericUpDown();
            this.nudSensitivityA = new System.Windows.Forms.NumericUpDown();
            this.nudInstConst = new System.Windows.Forms.NumericUpDown();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtNumDepths = new System.Windows.Forms.TextBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgvSurveyData = new System.Windows.Forms.DataGridView();
            this.ParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Depth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A180 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.B0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.B180 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnShift270 = new System.Windows.Forms.Button();
            this.btnShift180 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnShift90 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPasses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadingSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivityB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivityA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstConst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveyData)).BeginInit();
            this.SuspendLayout();
            // 
            // cboType
            // 
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(128, 173);
            this.cboType.Margin = new System.Windows.Forms.Padding(4);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(160, 24);
            this.cboType.TabIndex = 12;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(21, 434);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(78, 17);
            this.label26.TabIndex = 27;
            this.label26.Text = "Rotation B:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(21, 402);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(78, 17);
            this.label25.TabIndex = 25;
            this.label25.Text = "Rotation A:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(21, 370);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(84, 17);
            this.label24.TabIndex = 23;
            this.label24.Text = "Bias Shift B:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(21, 338);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(84, 17);
            this.label23.TabIndex = 21;
            this.label23.Text = "Bias Shift A:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(21, 306);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(88, 17);
            this.label22.TabIndex = 19;
            this.label22.Text = "Sensitivity B:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(21, 274);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 17);
            this.label21.TabIndex = 17;
            this.label21.Text = "Sensitivity A:";
            // 
            // txtSensorSN
            // 
            this.txtSensorSN.Location = new System.Drawing.Point(129, 206);
            this.txtSensorSN.Margin = new System.Windows.Forms.Padding(4);
            this.txtSensorSN.MaxLength = 12;
            this.txtSensorSN.Name = "txtSensorSN";
            this.txtSensorSN.Size = new System.Drawing.Size(160, 22);
            this.txtSensorSN.TabIndex = 14;
            this.txtSensorSN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(21, 210);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 17);
            this.label20.TabIndex = 13;
            this.label20.Text = "Sensor S/N:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(21, 114);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(90, 17);
            this.label19.TabIndex = 7;
            this.label19.Text = "Num Depths:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(20, 238);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(98, 17);
            this.label18.TabIndex = 15;
            this.label18.Text = "Inst. Constant:";
            // 
            // txtOperator
            // 
            this.txtOperator.Location = new System.Drawing.Point(129, 143);
            this.txtOperator.Margin = new System.Windows.Forms.Padding(4);
            this.txtOperator.MaxLength = 3;
            this.txtOperator.Name = "txtOperator";
            this.txtOperator.Size = new System.Drawing.Size(159, 22);
            this.txtOperator.TabIndex = 10;
            this.txtOperator.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(21, 146);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(42, 17);
            this.label17.TabIndex = 9;
            this.label17.Text = "User:";
            // 
            // nudPasses
            // 
            this.nudPasses.Location = new System.Drawing.Point(128, 79);
            this.nudPasses.Margin = new System.Windows.Forms.Padding(4);
            this.nudPasses.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nudPasses.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPasses.Name = "nudPasses";
            this.nudPasses.Size = new System.Drawing.Size(52, 22);
            this.nudPasses.TabIndex = 6;
            this.nudPasses.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(21, 81);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(91, 17);
            this.label16.TabIndex = 5;
            this.label16.Text = "Num Passes:";
            // 
            // dtSurveyDate
            // 
            this.dtSurveyDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtSurveyDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSurveyDate.Location = new System.Drawing.Point(129, 15);
            this.dtSurveyDate.Margin = new System.Windows.Forms.Padding(4);
            this.dtSurveyDate.Name = "dtSurveyDate";
            this.dtSurveyDate.ShowUpDown = true;
            this.dtSurveyDate.Size = new System.Drawing.Size(192, 22);
            this.dtSurveyDate.TabIndex = 2;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(21, 176);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(92, 17);
            this.label15.TabIndex = 11;
            this.label15.Text = "Survey Type:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(21, 20);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(86, 17);
            this.label14.TabIndex = 1;
            this.label14.Text = "SurveyDate:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.nudMoveB);
            this.splitContainer1.Panel1.Controls.Add(this.nudMoveA);
            this.splitContainer1.Panel1.Controls.Add(this.lblSurveyOffsetB);
            this.splitContainer1.Panel1.Controls.Add(this.lblSurveyOffsetA);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.nudReadingSet);
            this.splitContainer1.Panel1.Controls.Add(this.nudRotationB);
            this.splitContainer1.Panel1.Controls.Add(this.nudRotationA);
            this.splitContainer1.Panel1.Controls.Add(this.nudOffsetB);
            this.splitContainer1.Panel1.Controls.Add(this.nudOffsetA);
            this.splitContainer1.Panel1.Controls.Add(this.nudSensitivityB);
            this.splitContainer1.Panel1.Controls.Add(this.nudSensitivityA);
            this.splitContainer1.Panel1.Controls.Add(this.nudInstConst);
            this.splitContainer1.Panel1.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel1.Controls.Add(this.btnOK);
            this.splitContainer1.Panel1.Controls.Add(this.label14);
            this.splitContainer1.Panel1.Controls.Add(this.cboType);
            this.splitContainer1.Panel1.Controls.Add(this.label15);
            this.splitContainer1.Panel1.Controls.Add(this.dtSurveyDate);
            this.splitContainer1.Panel1.Controls.Add(this.label26);
            this.splitContainer1.Panel1.Controls.Add(this.label16);
            this.splitContainer1.Panel1.Controls.Add(this.nudPasses);
            this.splitContainer1.Panel1.Controls.Add(this.label25);
            this.splitContainer1.Panel1.Controls.Add(this.label17);
            this.splitContainer1.Panel1.Controls.Add(this.txtOperator);
            this.splitContainer1.Panel1.Controls.Add(this.label24);
            this.splitContainer1.Panel1.Controls.Add(this.label18);
            this.splitContainer1.Panel1.Controls.Add(this.label23);
            this.splitContainer1.Panel1.Controls.Add(this.label19);
            this.splitContainer1.Panel1.Controls.Add(this.txtNumDepths);
            this.splitContainer1.Panel1.Controls.Add(this.label22);
            this.splitContainer1.Panel1.Controls.Add(this.label20);
            this.splitContainer1.Panel1.Controls.Add(this.txtSensorSN);
            this.splitContainer1.Panel1.Controls.Add(this.label21);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(937, 566);
            this.splitContainer1.SplitterDistance = 332;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // nudMoveB
            // 
            this.nudMoveB.DecimalPlaces = 3;
            this.nudMoveB.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudMoveB.Location = new System.Drawing.Point(128, 496);
            this.nudMoveB.Margin = new System.Windows.Forms.Padding(4);
            this.nudMoveB.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudMoveB.Name = "nudMoveB";
            this.nudMoveB.Size = new System.Drawing.Size(160, 22);
            this.nudMoveB.TabIndex = 32;
            // 
            // nudMoveA
            // 
            this.nudMoveA.DecimalPlaces = 3;
            this.nudMoveA.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudMoveA.Location = new System.Drawing.Point(128, 464);
            this.nudMoveA.Margin = new System.Windows.Forms.Padding(4);
            this.nudMoveA.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudMoveA.Name = "nudMoveA";
            this.nudMoveA.Size = new System.Drawing.Size(160, 22);
            this.nudMoveA.TabIndex = 30;
            // 
            // lblSurveyOffsetB
            // 
            this.lblSurveyOffsetB.AutoSize = true;
            this.lblSurveyOffsetB.Location = new System.Drawing.Point(21, 498);
            this.lblSurveyOffsetB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSurveyOffsetB.Name = "lblSurveyOffsetB";
            this.lblSurveyOffsetB.Size = new System.Drawing.Size(100, 17);
            this.lblSurveyOffsetB.TabIndex = 31;
            this.lblSurveyOffsetB.Text = "Translation  B:";
            // 
            // lblSurveyOffsetA
            // 
            this.lblSurveyOffsetA.AutoSize = true;
            this.lblSurveyOffsetA.Location = new System.Drawing.Point(21, 466);
            this.lblSurveyOffsetA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSurveyOffsetA.Name = "lblSurveyOffsetA";
            this.lblSurveyOffsetA.Size = new System.Drawing.Size(100, 17);
            this.lblSurveyOffsetA.TabIndex = 29;
            this.lblSurveyOffsetA.Text = "Translation  A:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 49);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Legacy Set #:";
            // 
            // nudReadingSet
            // 
            this.nudReadingSet.Location = new System.Drawing.Point(129, 47);
            this.nudReadingSet.Margin = new System.Windows.Forms.Padding(4);
            this.nudReadingSet.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudReadingSet.Name = "nudReadingSet";
            this.nudReadingSet.Size = new System.Drawing.Size(52, 22);
            this.nudReadingSet.TabIndex = 4;
            this.nudReadingSet.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudRotationB
            // 
            this.nudRotationB.DecimalPlaces = 4;
            this.nudRotationB.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            this.nudRotationB.Location = new System.Drawing.Point(128, 432);
            this.nudRotationB.Margin = new System.Windows.Forms.Padding(4);
            this.nudRotationB.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRotationB.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudRotationB.Name = "nudRotationB";
            this.nudRotationB.Size = new System.Drawing.Size(160, 22);
            this.nudRotationB.TabIndex = 28;
            // 
            // nudRotationA
            // 
            this.nudRotationA.DecimalPlaces = 4;
            this.nudRotationA.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            this.nudRotationA.Location = new System.Drawing.Point(128, 400);
            this.nudRotationA.Margin = new System.Windows.Forms.Padding(4);
            this.nudRotationA.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRotationA.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudRotationA.Name = "nudRotationA";
            this.nudRotationA.Size = new System.Drawing.Size(160, 22);
            this.nudRotationA.TabIndex = 26;
            // 
            // nudOffsetB
            // 
            this.nudOffsetB.DecimalPlaces = 1;
            this.nudOffsetB.Location = new System.Drawing.Point(128, 368);
            this.nudOffsetB.Margin = new System.Windows.Forms.Padding(4);
            this.nudOffsetB.Maximum = new decimal(new int[] { 179000000, 0, 0, 0 });
            this.nudOffsetB.Minimum = new decimal(new int[] { 179000000, 0, 0, -2147483648 });
            this.nudOffsetB.Name = "nudOffsetB";
            this.nudOffsetB.Size = new System.Drawing.Size(160, 22);
            this.nudOffsetB.TabIndex = 24;
            // 
            // nudOffsetA
            // 
            this.nudOffsetA.DecimalPlaces = 1;
            this.nudOffsetA.Location = new System.Drawing.Point(128, 336);
            this.nudOffsetA.Margin = new System.Windows.Forms.Padding(4);
            this.nudOffsetA.Maximum = new decimal(new int[] { 179000000, 0, 0, 0 });
            this.nudOffsetA.Minimum = new decimal(new int[] { 179000000, 0, 0, -2147483648 });
            this.nudOffsetA.Name = "nudOffsetA";
            this.nudOffsetA.Size = new System.Drawing.Size(160, 22);
            this.nudOffsetA.TabIndex = 22;
            // 
            // nudSensitivityB
            // 
            this.nudSensitivityB.DecimalPlaces = 3;
            this.nudSensitivityB.Increment = new decimal(new int[] { 1, 0, 0, 327680 });
            this.nudSensitivityB.Location = new System.Drawing.Point(129, 304);
            this.nudSensitivityB.Margin = new System.Windows.Forms.Padding(4);
            this.nudSensitivityB.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudSensitivityB.Name = "nudSensitivityB";
            this.nudSensitivityB.Size = new System.Drawing.Size(160, 22);
            this.nudSensitivityB.TabIndex = 20;
            this.nudSensitivityB.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // nudSensitivityA
            // 
            this.nudSensitivityA.DecimalPlaces = 3;
            this.nudSensitivityA.Increment = new decimal(new int[] { 1, 0, 0, 327680 });
            this.nudSensitivityA.Location = new System.Drawing.Point(129, 272);
            this.nudSensitivityA.Margin = new System.Windows.Forms.Padding(4);
            this.nudSensitivityA.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudSensitivityA.Name = "nudSensitivityA";
            this.nudSensitivityA.Size = new System.Drawing.Size(160, 22);
            this.nudSensitivityA.TabIndex = 18;
            this.nudSensitivityA.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // nudInstConst
            // 
            this.nudInstConst.Location = new System.Drawing.Point(128, 236);
            this.nudInstConst.Margin = new System.Windows.Forms.Padding(4);
            this.nudInstConst.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.nudInstConst.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInstConst.Name = "nudInstConst";
            this.nudInstConst.Size = new System.Drawing.Size(160, 22);
            this.nudInstConst.TabIndex = 16;
            this.nudInstConst.Value = new decimal(new int[] { 25000, 0, 0, 0 });
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(171, 528);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 28);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(17, 528);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 28);
            this.btnOK.TabIndex = 33;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtNumDepths
            // 
            this.txtNumDepths.Enabled = false;
            this.txtNumDepths.Location = new System.Drawing.Point(128, 111);
            this.txtNumDepths.Margin = new System.Windows.Forms.Padding(4);
            this.txtNumDepths.Name = "txtNumDepths";
            this.txtNumDepths.Size = new System.Drawing.Size(159, 22);
            this.txtNumDepths.TabIndex = 8;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvSurveyData);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.btnShift270);
            this.splitContainer2.Panel2.Controls.Add(this.btnShift180);
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.btnShift90);
            this.splitContainer2.Size = new System.Drawing.Size(600, 566);
            this.splitContainer2.SplitterDistance = 488;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 1;
            // 
            // dgvSurveyData
            // 
            this.dgvSurveyData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurveyData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSurveyData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSurveyData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParentID,
            this.Depth,
            this.A0,
            this.A180,
            this.B0,
            this.B180});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSurveyData.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSurveyData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSurveyData.Location = new System.Drawing.Point(0, 0);
            this.dgvSurveyData.Margin = new System.Windows.Forms.Padding(4);
            this.dgvSurveyData.Name = "dgvSurveyData";
            this.dgvSurveyData.RowTemplate.Height = 24;
            this.dgvSurveyData.Size = new System.Drawing.Size(600, 488);
            this.dgvSurveyData.TabIndex = 0;
            this.dgvSurveyData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSurveyData_DataError);
            this.dgvSurveyData.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvSurveyData_RowsAdded);
            this.dgvSurveyData.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvSurveyData_RowsRemoved);
            this.dgvSurveyData.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvSurveyData_UserAddedRow);
            // 
            // ParentID
            // 
            this.ParentID.HeaderText = "SurveyID";
            this.ParentID.Name = "ParentID";
            this.ParentID.Visible = false;
            // 
            // Depth
            // 
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = "0";
            this.Depth.DefaultCellStyle = dataGridViewCellStyle3;
            this.Depth.HeaderText = "Depth";
            this.Depth.MaxInputLength = 9;
            this.Depth.Name = "Depth";
            this.Depth.Width = 80;
            // 
            // A0
            // 
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = "0";
            this.A0.DefaultCellStyle = dataGridViewCellStyle4;
            this.A0.HeaderText = "A0";
            this.A0.MaxInputLength = 9;
            this.A0.Name = "A0";
            this.A0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A0.Width = 80;
            // 
            // A180
            // 
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = "0";
            this.A180.DefaultCellStyle = dataGridViewCellStyle5;
            this.A180.HeaderText = "A180";
            this.A180.MaxInputLength = 9;
            this.A180.Name = "A180";
            this.A180.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A180.Width = 80;
            // 
            // B0
            // 
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = "0";
            this.B0.DefaultCellStyle = dataGridViewCellStyle6;
            this.B0.HeaderText = "B0";
            this.B0.MaxInputLength = 9;
            this.B0.Name = "B0";
            this.B0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.B0.Width = 80;
            // 
            // B180
            // 
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = "0";
            this.B180.DefaultCellStyle = dataGridViewCellStyle7;
            this.B180.HeaderText = "B180";
            this.B180.MaxInputLength = 9;
            this.B180.Name = "B180";
            this.B180.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.B180.Width = 80;
            // 
            // btnShift270
            // 
            this.btnShift270.Location = new System.Drawing.Point(455, 14);
            this.btnShift270.Margin = new System.Windows.Forms.Padding(4);
            this.btnShift270.Name = "btnShift270";
            this.btnShift270.Size = new System.Drawing.Size(120, 28);
            this.btnShift270.TabIndex = 3;
            this.btnShift270.Text = "270 degrees";
            this.btnShift270.UseVisualStyleBackColor = true;
            this.btnShift270.Click += new System.EventHandler(this.btnShift270_Click);
            // 
            // btnShift180
            // 
            this.btnShift180.Location = new System.Drawing.Point(327, 14);
            this.btnShift180.Margin = new System.Windows.Forms.Padding(4);
            this.btnShift180.Name = "btnShift180";
            this.btnShift180.Size = new System.Drawing.Size(120, 28);
            this.btnShift180.TabIndex = 2;
            this.btnShift180.Text = "180 degrees";
            this.btnShift180.UseVisualStyleBackColor = true;
            this.btnShift180.Click += new System.EventHandler(this.btnShift180_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Shift columns clockwise:";
            // 
            // btnShift90
            // 
            this.btnShift90.Location = new System.Drawing.Point(199, 14);
            this.btnShift90.Margin = new System.Windows.Forms.Padding(4);
            this.btnShift90.Name = "btnShift90";
            this.btnShift90.Size = new System.Drawing.Size(120, 28);
            this.btnShift90.TabIndex = 1;
            this.btnShift90.Text = "90 degrees";
            this.btnShift90.UseVisualStyleBackColor = true;
            this.btnShift90.Click += new System.EventHandler(this.btnShift90_Click);
            // 
            // SurveyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(937, 566);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SurveyDialog";
            this.Text = "Edit Survey";
            this.Load += new System.EventHandler(this.SurveyDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudPasses)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadingSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivityB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSensitivityA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstConst)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveyData)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds boxed Survey.SensorType values added in Load, and its selection drives
        /// cboType_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// MaxLength 12 and the KeyPress filter limit what can be typed as the sensor serial.
        /// </summary>
        private System.Windows.Forms.TextBox txtSensorSN;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// MaxLength 3 limits typed operator entries to three characters.
        /// </summary>
        private System.Windows.Forms.TextBox txtOperator;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// The designer range is 1 to 4, which any NumPasses value filled into it must respect.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudPasses;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.DateTimePicker dtSurveyDate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Its six designer columns are cleared and replaced by bound columns each time the dialog
        /// fills or saves, so code refers to columns by index.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvSurveyData;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Disabled in the designer; it only displays the reading count.
        /// </summary>
        private System.Windows.Forms.TextBox txtNumDepths;
        /// <summary>
        /// Designer value 25000 with a minimum of 1, so a stored constant below 1 throws when
        /// filled.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudInstConst;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button btnShift270;
        private System.Windows.Forms.Button btnShift180;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnShift90;
        private System.Windows.Forms.NumericUpDown nudRotationB;
        private System.Windows.Forms.NumericUpDown nudRotationA;
        private System.Windows.Forms.NumericUpDown nudOffsetB;
        /// <summary>
        /// Bias A, written to Bias_A in the dataset or to Offset_A on the in-memory survey.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudOffsetA;
        private System.Windows.Forms.NumericUpDown nudSensitivityB;
        private System.Windows.Forms.NumericUpDown nudSensitivityA;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Legacy set number, stored as Rdg_Set.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudReadingSet;
        /// <summary>
        /// Hidden designer column; the fill methods and cboType_SelectedIndexChanged hide column 0
        /// again after rebinding.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Depth;
        private System.Windows.Forms.DataGridViewTextBoxColumn A0;
        private System.Windows.Forms.DataGridViewTextBoxColumn A180;
        private System.Windows.Forms.DataGridViewTextBoxColumn B0;
        private System.Windows.Forms.DataGridViewTextBoxColumn B180;
        /// <summary>
        /// Translation B, stored as H_Offset_B in the dataset or TranslationB on the in-memory
        /// survey.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudMoveB;
        private System.Windows.Forms.NumericUpDown nudMoveA;
        /// <summary>
        /// Load switches this text between feet and metres once the installation is found.
        /// </summary>
        private System.Windows.Forms.Label lblSurveyOffsetB;
        private System.Windows.Forms.Label lblSurveyOffsetA;

        #endregion

    }
}
