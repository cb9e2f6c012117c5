/*
 * Edits one survey header and its depth readings in a Windows form, working either against a
 * database data set or against an in-memory Survey object. On Load, when a database is set, the
 * survey's "Surveys" and "SurveyData" tables are fetched by SurveyID, and a default header row is
 * created if none exists. FillFormFromDataSet then copies the header into the controls and binds
 * the grid to the readings. Choosing a survey type shows or hides grid columns and enables only
 * the matching correction fields, and the shift buttons rotate the A and B readings in place. OK
 * copies the controls back and saves through the adapters, inserting the header first for a new
 * survey so its identity can be stamped on each reading; with no data set it writes into the
 * Survey object instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using BelteVio;

namespace SolnoVik
{
    /// <summary>
    /// Every constructor calls InitializeComponent first, so the designer layout and event wiring
    /// exist before any field is set.
    /// </summary>
    public class SurveyDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the "Surveys" header table and the "SurveyData" readings table for the current
        /// survey. It stays null until Load runs with a database, and the fill, save and shift code
        /// all index into it by those table names.
        /// </summary>
        private DataSet dsSurvey;
        /// <summary>
        /// Set only by the constructor that takes a Survey; when no database data set exists, OK
        /// writes the edited values back into this object.
        /// </summary>
        Survey mSurvey;
        private IContainer components;
        private ComboBox cboType;
        private Label label26;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label22;
        private Label label21;
        private TextBox txtSensorSN;
        private Label label20;
        private Label label19;
        private Label label18;
        private TextBox txtOperator;
        private Label label17;
        private NumericUpDown nudPasses;
        private Label label16;
        private DateTimePicker dtSurveyDate;
        private Label label15;
        private Label label14;
        private SplitContainer splitContainer1;
        private DataGridView dgvSurveyData;
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtNumDepths;
        private NumericUpDown nudInstConst;
        private SplitContainer splitContainer2;
        private Button btnShift270;
        private Button btnShift180;
        private Label label1;
        private Button btnShift90;
        private NumericUpDown nudRotationB;
        private NumericUpDown nudRotationA;
        private NumericUpDown nudOffsetB;
        private NumericUpDown nudOffsetA;
        private NumericUpDown nudSensitivityB;
        private NumericUpDown nudSensitivityA;
        private Label label2;
        private NumericUpDown nudReadingSet;
        private DataGridViewTextBoxColumn ParentID;
        private DataGridViewTextBoxColumn Depth;
        private DataGridViewTextBoxColumn A0;
        private DataGridViewTextBoxColumn A180;
        private DataGridViewTextBoxColumn B0;
        private DataGridViewTextBoxColumn B180;
        private NumericUpDown nudMoveB;
        private NumericUpDown nudMoveA;
        private Label lblSurveyOffsetB;
        private Label lblSurveyOffsetA;
        /// <summary>
        /// Selects the insert-then-stamp save path in btnOK_Click; Load also sets it when no header
        /// row was found for SurveyID.
        /// </summary>
        public bool isNewSurvey { get; set; }
        /// <summary>
        /// Used to look up the inclinometer for depth units and the default constant; Load may
        /// replace it with the installation recorded on the survey.
        /// </summary>
        public Int32 InstallationID { get; set; }
        /// <summary>
        /// Key passed to GetSurveyDataSet in Load, and written into the id cell of rows the user
        /// adds to the grid.
        /// </summary>
        public Int32 SurveyID { get; set; }

        public SolnoVikbase DigiDB { get; set; } // reference to the database where the survey will be saved...
        
        /// <summary>
        /// Without a database Load returns at once, so the controls keep their designer defaults.
        /// </summary>
        public SurveyDialog()
        {
            InitializeComponent();
            isNewSurvey = false;
        }
        
        /// <summary>
        /// SurveyID stays at its default of 0 here, so Load asks for survey 0; when that returns no
        /// header row, Load builds a new default one for InstID.
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, Int32 InstID, bool isNew = false)
        {
            InitializeComponent();
            isNewSurvey = isNew;
            DigiDB = DB;
            InstallationID = InstID;
        }

        /// <summary>
        /// InstallationID stays 0 here, so Load resolves the installation from the survey's own
        /// header row.
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, Int32 ID)
        {
            InitializeComponent();
            isNewSurvey = false;
            DigiDB = DB;

            SurveyID = ID; 
        }

        /// <summary>
        /// Fills the controls from the Survey object right away. If DB is not null, Load later
        /// refills them from the database copy of the same id, so the object's values only remain
        /// on screen when DB is null.
        /// </summary>
        public SurveyDialog(SolnoVikbase DB, Survey survy) : this(DB, survy.SurveyID)
        {
            mSurvey = survy; 
            FillFormFromSurvey();
        }

        /// <summary>
        /// Handles Delete and the Ctrl+V, C, X and Z shortcuts before the focused control sees
        /// them; returning true marks the key as consumed, otherwise the base form handles it as
        /// usual.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool OnCall = false;
            if (keyData == (Keys.Delete))
            {
                // Rows are removed only when the grid itself has focus and whole rows are
                // selected, so Delete inside an edited cell or a text box keeps its normal
                // meaning. The grid's uncommitted new-row slot is skipped because the grid refuses
                // to remove it.
                if (dgvSurveyData.Focused && dgvSurveyData.SelectedRows.Count > 0)
                {
                    foreach(System.Windows.Forms.DataGridViewRow dr in dgvSurveyData.SelectedRows) 
                    {
                        if (!dr.IsNewRow)
                            dgvSurveyData.Rows.Remove(dr); 
                    }

                    OnCall = true; 
                }
            }
        
            else if(keyData == (Keys.V | Keys.Control))
            {
            // copy/paste etc. functionality....
            TextBox aTb = this.ActiveControl as TextBox;
            // Clipboard shortcuts act only when a TextBox has focus; in any other control they
            // fall through to the base handler.
            if (aTb != null)
            {
                aTb.Paste();
                OnCall = true; 
            }
            }
            else if(keyData == (Keys.C | Keys.Control))
            {
            TextBox aTb = this.ActiveControl as TextBox;
            // Copy is skipped when the selection is empty, so the clipboard keeps its content and
            // the key passes on.
            if (aTb != null && !string.IsNullOrEmpty(aTb.SelectedText))
            {
                aTb.Copy();
                OnCall = true; 
            }
            }
            else if(keyData == (Keys.X | Keys.Control))
            {
            TextBox aTb = this.ActiveControl as TextBox;
            if (aTb != null)
            {
                aTb.Cut();
                OnCall = true;
            }
            }
            else if(keyData == (Keys.Z | Keys.Control))
            {
            TextBox aTb = this.ActiveControl as TextBox;
            if (aTb != null)
            {
                aTb.Undo();
                OnCall = true;
            }
            }

            // Only unhandled keys reach the base form, which still processes the form's other
            // shortcuts.
            if(!OnCall)
            return base.ProcessCmdKey(ref msg, keyData);
            else
            return OnCall; 
        }
        
        private void SurveyDialog_Load(object sender, EventArgs e)
        {
            // Without a database there is nothing to load; a form built from a Survey object keeps
            // the values FillFormFromSurvey set.
            if (DigiDB == null)
            {
                return;
            }

            Inclinometer myInst = DigiDB.GetInclinometer(InstallationID);

            // Can't use InstallationId here when creating a new survey for a new installation--this function
            // kept returning null for myInst.
            dsSurvey = DigiDB.GetSurveyDataSet(SurveyID);
            // When InstallationID finds no inclinometer, the id is taken from the Survey object or
            // else from the first header row, and the lookup is retried. If neither source exists,
            // the id is unchanged and myInst may stay null.
            if (myInst == null)
            {
              if (mSurvey != null)
              {
                InstallationID = mSurvey.InstID;
			  }
              else if (dsSurvey.Tables["Surveys"].Rows.Count > 0)
              {
                InstallationID = dsSurvey.Tables["Surveys"].Rows[0].Field<int>("InstID");
              }
              myInst = DigiDB.GetInclinometer(InstallationID);
            }

            // Fill data set, as always...
            if (dsSurvey.Tables["Surveys"].Rows.Count == 0)
            {
                // No header row means no stored survey has this id, so the dialog switches to
                // new-survey mode and builds a header with neutral corrections: sensitivities of
                // 1, zero bias, rotation and translation, one pass and reading set 1.
                isNewSurvey = true;
                // create a new row
                DataRow dr = dsSurvey.Tables["Surveys"].NewRow();

                // Takes whatever SurveyID value the new row's column supplies. UserAddedRow stamps
                // it into added readings, and OK replaces it with the database identity after the
                // insert.
                SurveyID = dr.Field<Int32>("SurveyID");
                dr["InstID"] = InstallationID;
                dr["SurveyDateTime"] = DateTime.Now;
                dr["NumPasses"] = (Int16)1;
                dr["Operator"] = "";
                dr["SurveyType"] = (Int16)0;
                dr["SensorSN"] = "";
                dr["Num_Depths"] = 0;
                dr["Sensitivity_A"] = 1.0;
                dr["Sensitivity_B"] = 1.0;
                dr["Bias_A"] = 0;
                dr["Bias_B"] = 0;
                dr["Rot_Corr_A"] = 0.0;
                dr["Rot_Corr_B"] = 0.0;
                dr["H_Offset_A"] = 0.0f;
                dr["H_Offset_B"] = 0.0f;
                dr["SettlementCorrected"] = 0;
                dr["CutAtBottom"] = false;
                dr["WaterLevel"] = 0.0f; // Water level in sensor units (when no sensor was required, this was another way of representing "the bottom").
                // The instrument constant comes from the inclinometer when one was found, else
                // 25000, which matches the designer default of nudInstConst.
                if (myInst != null)
                {
                    dr["Actl_Cnst"] = myInst.InstrumentConstant;
                }
                else
                {
                    dr["Actl_Cnst"] = 25000;
                }
                dr["Rdg_Set"] = 1;

                // The row must be in the table before FillFormFromDataSet runs, because that
                // method always reads Rows[0].
                dsSurvey.Tables["Surveys"].Rows.Add(dr);
            }

            // set column header text labels ...
            if(myInst != null)
            {
                // Only the translation labels depend on depth units. Any unit other than Feet is
                // labelled in metres, and the labels keep their designer text when no inclinometer
                // was found.
                if(myInst.DepthUnits == Inclinometer.MeasurementUnits.Feet)
                {
                    lblSurveyOffsetA.Text = "Translate A (ft):";
                    lblSurveyOffsetB.Text = "Translate B (ft):";
                }
                else
                {
                    lblSurveyOffsetA.Text = "Translate A (m):";
                    lblSurveyOffsetB.Text = "Translate B (m):";
                }
            }

            if (isNewSurvey)
            {
                this.Text = "Add New Survey";
            }
            // load sensors combobox 
            cboType.Items.Clear();
            // Adding the items and setting SelectedItem fires cboType_SelectedIndexChanged while
            // the grid still holds its designer columns; FillFormFromDataSet later selects the
            // stored type.
            cboType.Items.Add(Survey.SensorType.Inclinometer);
            cboType.Items.Add(Survey.SensorType.IPI);
            cboType.Items.Add(Survey.SensorType.Settlement);
            cboType.Items.Add(Survey.SensorType.Spiral);
            cboType.SelectedItem = Survey.SensorType.Inclinometer;

            // Only an existing survey with an owner is stretched, and only when it is shorter than
            // the parent's client area. For example, a parent 800 pixels high with a 770-pixel
            // client area gives a dialog 760 high, placed 30 pixels below and 20 pixels right of
            // the parent's top-left corner.
            if (!isNewSurvey && (this.Owner != null))
            {
                if (this.Height < this.Owner.ParentForm.ClientRectangle.Height)
                {
                    this.Height = this.Owner.ParentForm.ClientRectangle.Height - 10;
                    Point NewLocation = this.Owner.ParentForm.Location;
                    NewLocation.Y = NewLocation.Y + (this.Owner.ParentForm.Height - this.Owner.ParentForm.ClientRectangle.Height);
                    NewLocation.X += 20;
                    this.Location = NewLocation;
                }
            }

            // Runs last so the header row, created above if needed, is already in place.
            FillFormFromDataSet();
        }

        /// <summary>
        /// Binding replaces the grid's columns with those of SurveyData, and column 0 is hidden.
        /// Each numeric assignment throws if its value lies outside the control's designer range,
        /// such as a rotation beyond -1 to 1 or more than 4 passes.
        /// </summary>
        void FillFormFromSurvey()
        {
            dgvSurveyData.Columns.Clear();

            dgvSurveyData.DataSource = mSurvey.SurveyData;

            dgvSurveyData.Columns[0].Visible = false;

            dtSurveyDate.Value = mSurvey.SurveyDateTime;
            nudPasses.Value = mSurvey.NumPasses;
            txtOperator.Text = mSurvey.Operator;
            nudInstConst.Value = mSurvey.Actl_Cnst;
            cboType.SelectedItem = mSurvey.SurveyType;
            txtSensorSN.Text = mSurvey.SensorSN;
            txtNumDepths.Text = mSurvey.Num_Depths.ToString();
            nudReadingSet.Value = mSurvey.Rdg_Set;
            nudSensitivityA.Value = (decimal)mSurvey.Sensitivity_A;
            nudSensitivityB.Value = (decimal)mSurvey.Sensitivity_B;
            nudOffsetA.Value = (decimal)mSurvey.Offset_A;
            nudOffsetB.Value = (decimal)mSurvey.Offset_B;
            nudRotationA.Value = (decimal)mSurvey.Rot_Corr_A;
            nudRotationB.Value = (decimal)mSurvey.Rot_Corr_B;

            nudMoveA.Value = (decimal)mSurvey.TranslationA;
            nudMoveB.Value = (decimal)mSurvey.TranslationB;
        }

        void FillFormFromDataSet()
        {
            // Note: This form does not handle the case when there are
            // more than one rows in the Surveys Table..
            // In other words, if we accidentally retrieve multiple surveys when we call this form,
            // for example, if the surveyID wasn't unique, we only
            // take the first one...
            dgvSurveyData.Columns.Clear();

            // Binding the grid directly to the SurveyData table means grid edits, deletions and
            // the shift buttons all change the rows the adapter later saves.
            dgvSurveyData.DataSource = dsSurvey.Tables["SurveyData"];

            // Column 0 holds the survey id, which UserAddedRow and the OK path set by code, so it
            // is hidden.
            dgvSurveyData.Columns[0].Visible = false;

            // Only the first header row is read. Field<T> needs each column's stored type to match
            // exactly, for example Int16 for NumPasses and SurveyType and double for the
            // correction values.
            DataRow dr = dsSurvey.Tables["Surveys"].Rows[0];

            dtSurveyDate.Value = dr.Field<DateTime>("SurveyDateTime");
            nudPasses.Value = dr.Field<Int16>("NumPasses");
            txtOperator.Text = dr["Operator"].ToString();
            nudInstConst.Value = dr.Field<int>("Actl_Cnst");
            // The stored Int16 is cast to SensorType so SelectedItem matches one of the enum items
            // added in Load; a changed selection reruns cboType_SelectedIndexChanged against the
            // newly bound columns.
            cboType.SelectedItem = (Survey.SensorType)dr.Field<Int16>("SurveyType");
            txtSensorSN.Text = dr["SensorSN"].ToString();
            txtNumDepths.Text = dr["Num_Depths"].ToString();
            nudReadingSet.Value = dr.Field<int>("Rdg_Set");
            nudSensitivityA.Value = (decimal)dr.Field<double>("Sensitivity_A");
            nudSensitivityB.Value = (decimal)dr.Field<double>("Sensitivity_B");
            nudOffsetA.Value = (decimal)dr.Field<double>("Bias_A");
            nudOffsetB.Value = (decimal)dr.Field<double>("Bias_B");
            nudRotationA.Value = (decimal)dr.Field<double>("Rot_Corr_A");
            nudRotationB.Value = (decimal)dr.Field<double>("Rot_Corr_B");
            nudMoveA.Value = (decimal)dr.Field<double>("H_Offset_A");
            nudMoveB.Value = (decimal)dr.Field<double>("H_Offset_B");
        }

        /// <summary>
        /// Copies every control back into the first header row, changing the same DataRow the
        /// adapter will save; btnOK_Click calls it just before each Update.
        /// </summary>
        void FillDataSetFromForm()
        {
            // via reference...
            DataRow dr = dsSurvey.Tables["Surveys"].Rows[0];
            dr["SurveyDateTime"] = dtSurveyDate.Value;
            dr["NumPasses"] = (Int16)nudPasses.Value;
            dr["Operator"] = txtOperator.Text;
            dr["Actl_Cnst"] = (Int32)nudInstConst.Value;
            dr["SurveyType"] = (Survey.SensorType)cboType.SelectedItem;
            dr["SensorSN"] = txtSensorSN.Text;
            dr["Num_Depths"] = dgvSurveyData.RowCount - 1; // number of depths is readings - 1 (row counts include the new row slot row above)...
            dr["Rdg_Set"] = (Int32)nudReadingSet.Value;
            dr["Sensitivity_A"] = (double)nudSensitivityA.Value;
            dr["Sensitivity_B"] = (double)nudSensitivityB.Value;
            dr["Bias_A"] = (double)nudOffsetA.Value;
            dr["Bias_B"] = (double)nudOffsetB.Value;
            dr["Rot_Corr_A"] = (double)nudRotationA.Value;
            dr["Rot_Corr_B"] = (double)nudRotationB.Value;
            dr["H_Offset_A"] = (double)nudMoveA.Value;
            dr["H_Offset_B"] = (double)nudMoveB.Value;

            dgvSurveyData.Columns.Clear();

            dgvSurveyData.DataSource = dsSurvey.Tables["SurveyData"];
        }

        /// <summary>
        /// DialogResult is set to OK first; the only case that turns it into Cancel is an existing
        /// survey with neither a data set nor a Survey object.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            if (isNewSurvey)
            {
                // When dealing with a new survey, the ordering of events is important... 
                // We have to first save the newsurvey table, then pull out the respective
                // survey ID before we can save the survey data values
                
                if (dsSurvey != null)
                {
                    // The connection is opened here and left open through the adapter update and
                    // the identity query. An adapter leaves an already-open connection open, and
                    // SELECT @@Identity returns the last identity generated on that same
                    // connection.
                    if (!DigiDB.isOpen)
                    {
                        DigiDB.Connection.Open();
                    }

                    // The header row must hold the form's values before it is inserted.
                    FillDataSetFromForm();

                    DataRow dr = dsSurvey.Tables["Surveys"].Rows[0];

                    DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);

                    DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);

                    Int32 nSurveyID = 0;

                    // Pull out the identity number of the last survey saved...
                    string MySQL1 = "SELECT @@Identity";
                    using (DbCommand myCmd = DigiDB.GetCommand(MySQL1))
                    {
                        myCmd.CommandType = CommandType.Text;
                        object oRes = myCmd.ExecuteScalar();

                        // TryParse leaves nSurveyID at 0 when the result does not parse as an
                        // integer.
                        Int32.TryParse(oRes.ToString(), out nSurveyID);
                    }

                    // The SurveyID column is made writable so the database identity can replace
                    // the provisional id in the header row.
                    dsSurvey.Tables["Surveys"].Columns["SurveyID"].ReadOnly = false;
                    dsSurvey.Tables["Surveys"].Rows[0]["SurveyID"] = nSurveyID;

                    // now we have to make sure the surveyID is set all through the survey data now loaded...
                    // or we will have orphan rows in the SurveyData Table
                    foreach (DataRow drow in dsSurvey.Tables["SurveyData"].Rows)
                    {
                        // Each reading row, including those typed in before the header was saved,
                        // gets the new id. For example, a header saved as identity 57 gives all
                        // its depth rows SurveyID 57 before their own insert.
                        drow["SurveyID"] = nSurveyID;
                    }

                    // finally, update the SurveyData Table for the surveys...
                    DigiDB.GetSurveyDataAdapter().Update(dsSurvey.Tables["SurveyData"]);

                    // The connection is closed through the database wrapper once the readings are
                    // saved.
                    DigiDB.CloseDb();
                }
            }
            else
            {
                // when editing an existing survey, we can just update all of the rows...

                if (dsSurvey != null)
                {
                    // Header and readings are saved as two separate adapter updates; if either
                    // throws, the error is shown and logged, and the handler returns before Close.
                    try
                    {
                        FillDataSetFromForm();
                        // Update writes only rows whose state changed, so a table with no edits
                        // issues no commands.
                        DigiDB.GetSurveyAdapter().Update(dsSurvey.Tables["Surveys"]);
                        DigiDB.GetSurveyDataAdapter().Update(dsSurvey.Tables["SurveyData"]);

                        DigiDB.Connection.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, "A problem was encountered trying to save the Survey to the database.\nThis may be caused by a missing or invalid entry.", "Save Survey Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        StatusLog.addToStatusLog(ex);

                        return;
                    }

                }
                else
                {
                    // Without a data set the edits go into the Survey object, and the caller sees
                    // them through the same instance it passed in.
                    if (mSurvey != null)
                    {
                        mSurvey.SurveyDateTime = dtSurveyDate.Value;
                        mSurvey.NumPasses = (Int16)nudPasses.Value;
                        mSurvey.Operator = txtOperator.Text;
                        mSurvey.Actl_Cnst = (int)nudInstConst.Value;
                        // If nothing is selected, or the item is not a SensorType, the existing
                        // type is kept.
                        mSurvey.SurveyType = (cboType.SelectedItem as Survey.SensorType?) ?? mSurvey.SurveyType;
                        mSurvey.SensorSN = txtSensorSN.Text;
                        // Here the depth count is the object's own reading count, with no grid
                        // slot to subtract.
                        mSurvey.Num_Depths = (Int16)mSurvey.SurveyData.Count; // number of depths is readings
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
                    else
                    {
                        // With neither a data set nor a Survey object there is nothing to save, so
                        // the result becomes Cancel.
                        DialogResult = DialogResult.Cancel;
                    }
                }
            }
            this.Close();
        }


        /// <summary>
        /// Nothing is written to the database; Esc reaches this button too, because it is the
        /// form's CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The count shown is the grid's RowCount, while FillDataSetFromForm stores RowCount minus
        /// one for the new-row slot.
        /// </summary>
        private void dgvSurveyData_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            txtNumDepths.Text = dgvSurveyData.RowCount.ToString();
        }

        private void dgvSurveyData_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            txtNumDepths.Text = dgvSurveyData.RowCount.ToString();
        }

        /// <summary>
        /// Every change first enables all correction fields and disables the shift buttons. Each
        /// type then hides its unused reading columns and disables the corrections it does not use;
        /// indices 1 to 5 follow the bound column order after the hidden id column.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgvSurveyData.Columns[0].Visible = false;
            btnShift180.Enabled = false;
            btnShift270.Enabled = false;
            btnShift90.Enabled = false;
            // enable these boxes by default...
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
            switch ((Survey.SensorType)cboType.SelectedItem)
            {
                // Inclinometer is the only type that enables the 90, 180 and 270 degree shift
                // buttons.
                case Survey.SensorType.Inclinometer:
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = true;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = true;
                    btnShift180.Enabled = true;
                    btnShift270.Enabled = true;
                    btnShift90.Enabled = true;
                    break;

                // IPI hides columns 3 and 5 but keeps the instrument constant and translations
                // editable.
                case Survey.SensorType.IPI:
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = false; // hide 
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = false;
                    // disable certain controls that are hidden
                    nudPasses.Enabled = false;
                    nudOffsetA.Enabled = false;
                    nudOffsetB.Enabled = false;
                    nudRotationA.Enabled = false;
                    nudRotationB.Enabled = false;
                    nudSensitivityA.Enabled = false;
                    nudSensitivityB.Enabled = false;
                    break;

                // Settlement shows only column 1 and disables every numeric field except the
                // reading set.
                case Survey.SensorType.Settlement:
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = false;
                    dgvSurveyData.Columns[3].Visible = false;
                    dgvSurveyData.Columns[4].Visible = false;
                    dgvSurveyData.Columns[5].Visible = false;

                    // disable a bunch of things we don't need...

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

                // Spiral shows all reading columns, but among the numeric fields only passes, bias
                // A and the reading set stay editable.
                case Survey.SensorType.Spiral:
                    dgvSurveyData.Columns[1].Visible = true;
                    dgvSurveyData.Columns[2].Visible = true;
                    dgvSurveyData.Columns[3].Visible = true;
                    dgvSurveyData.Columns[4].Visible = true;
                    dgvSurveyData.Columns[5].Visible = true;

                    // disable constant since spirals won't need it
                    nudInstConst.Enabled = false;
                    nudMoveA.Enabled = false;
                    nudMoveB.Enabled = false;
                    nudOffsetB.Enabled = false;
                    nudRotationA.Enabled = false;
                    nudRotationB.Enabled = false;
                    nudSensitivityA.Enabled = false;
                    nudSensitivityB.Enabled = false;

                    break;

                // Any other type value shows every column and leaves all fields enabled.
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
        /// A row typed into the new-row slot starts with the current SurveyID in column 0 and zeros
        /// in the depth and reading cells, so its readings are not null when shifted or saved.
        /// </summary>
        private void dgvSurveyData_UserAddedRow(System.Object sender, DataGridViewRowEventArgs e)
        {
            dgvSurveyData.CurrentRow.Cells[0].Value = SurveyID;
            dgvSurveyData.CurrentRow.Cells[1].Value = 0;
            dgvSurveyData.CurrentRow.Cells[2].Value = 0;
            dgvSurveyData.CurrentRow.Cells[3].Value = 0;
            dgvSurveyData.CurrentRow.Cells[4].Value = 0;
            dgvSurveyData.CurrentRow.Cells[5].Value = 0;
        }

        /// <summary>
        /// Rotates readings 90 degrees clockwise in place on the bound table: A0 takes B0, A180
        /// takes B180, B0 takes A180 and B180 takes A0. With A0=10, A180=-12, B0=5 and B180=-7, a
        /// row becomes A0=5, A180=-7, B0=-12, B180=10. Every row must hold integers in all four
        /// columns, because Field&lt;Int32&gt; cannot read a null.
        /// </summary>
        private void btnShift90_Click(object sender, EventArgs e)
        {
            // Clockwise 90 degrees...
            // Make A into B
            // and B into A'
            Int32 TempA0;
            Int32 TempA180;
            Int32 TempB0;
            Int32 TempB180;
            foreach (DataRow dr in dsSurvey.Tables["SurveyData"].Rows)
            {
                TempA0 = dr.Field<Int32>("A_0");
                TempA180 = dr.Field<Int32>("A_180");
                TempB0 = dr.Field<Int32>("B_0");
                TempB180 = dr.Field<Int32>("B_180");

                dr["A_0"] = TempB0;
                dr["A_180"] = TempB180;
                dr["B_0"] = TempA180;
                dr["B_180"] = TempA0;
            }
        }

        /// <summary>
        /// Swaps each face with its opposite, so the same example row becomes A0=-12, A180=10,
        /// B0=-7, B180=5; applying it twice restores the original values.
        /// </summary>
        private void btnShift180_Click(object sender, EventArgs e)
        {
            // Clockwise 180 degrees == counter-clockwise 180 degrees themathematicaly
            Int32 TempA0;
            Int32 TempA180;
            Int32 TempB0;
            Int32 TempB180;
            foreach (DataRow dr in dsSurvey.Tables["SurveyData"].Rows)
            {
                TempA0 = dr.Field<Int32>("A_0");
                TempA180 = dr.Field<Int32>("A_180");
                TempB0 = dr.Field<Int32>("B_0");
                TempB180 = dr.Field<Int32>("B_180");

                dr["A_0"] = TempA180;
                dr["A_180"] = TempA0;
                dr["B_0"] = TempB180;
                dr["B_180"] = TempB0;
            }
        }

        /// <summary>
        /// Inverse of the 90 degree shift: A0 takes B180, A180 takes B0, B0 takes A0 and B180 takes
        /// A180. The example row becomes A0=-7, A180=5, B0=10, B180=-12, and a 90 followed by a 270
        /// restores it.
        /// </summary>
        private void btnShift270_Click(object sender, EventArgs e)
        {
            // Clockwise 270 degrees or counter clockwise 90 degrees
            // Make A into B'
            // and B into A
            Int32 TempA0;
            Int32 TempA180;
            Int32 TempB0;
            Int32 TempB180;
            foreach (DataRow dr in dsSurvey.Tables["SurveyData"].Rows)
            {
                TempA0 = dr.Field<Int32>("A_0");
                TempA180 = dr.Field<Int32>("A_180");
                TempB0 = dr.Field<Int32>("B_0");
                TempB180 = dr.Field<Int32>("B_180");

                dr["A_0"] = TempB180;
                dr["A_180"] = TempB0;
                dr["B_0"] = TempA0;
                dr["B_180"] = TempA180;
            }
        }

        /// <summary>
        /// Cancelling the edit puts back the cell's previous value when typed text can't be
        /// converted to the column type, and handling the event keeps the grid's default error
        /// dialog from showing.
        /// </summary>
        private void dgvSurveyData_DataError(System.Object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            dgvSurveyData.CancelEdit();
        }
        /// <summary>
        /// Attached to the operator and sensor serial boxes; it suppresses quote, double quote,
        /// angle brackets, ampersand and percent as they are typed.
        /// </summary>
        private void text_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\'' || e.KeyChar == '\"' || e.KeyChar == '>' || e.KeyChar == '<' || e.KeyChar == '&' || e.KeyChar == '%')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }


            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the two-pane layout: a fixed left panel of header fields with OK and Cancel, and
        /// on the right the readings grid above the shift buttons. It also sets control ranges and
        /// defaults, makes Cancel the form's CancelButton and wires every event handler used above.
        /// The grid's six designer columns are replaced whenever FillFormFromDataSet or
        /// FillFormFromSurvey rebind it.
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
            this.nudPasses.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudPasses.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPasses.Name = "nudPasses";
            this.nudPasses.Size = new System.Drawing.Size(52, 22);
            this.nudPasses.TabIndex = 6;
            this.nudPasses.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this.nudMoveB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMoveB.Location = new System.Drawing.Point(128, 496);
            this.nudMoveB.Margin = new System.Windows.Forms.Padding(4);
            this.nudMoveB.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudMoveB.Name = "nudMoveB";
            this.nudMoveB.Size = new System.Drawing.Size(160, 22);
            this.nudMoveB.TabIndex = 32;
            // 
            // nudMoveA
            // 
            this.nudMoveA.DecimalPlaces = 3;
            this.nudMoveA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMoveA.Location = new System.Drawing.Point(128, 464);
            this.nudMoveA.Margin = new System.Windows.Forms.Padding(4);
            this.nudMoveA.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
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
            this.nudReadingSet.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudReadingSet.Name = "nudReadingSet";
            this.nudReadingSet.Size = new System.Drawing.Size(52, 22);
            this.nudReadingSet.TabIndex = 4;
            this.nudReadingSet.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudRotationB
            // 
            this.nudRotationB.DecimalPlaces = 4;
            this.nudRotationB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.nudRotationB.Location = new System.Drawing.Point(128, 432);
            this.nudRotationB.Margin = new System.Windows.Forms.Padding(4);
            this.nudRotationB.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRotationB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudRotationB.Name = "nudRotationB";
            this.nudRotationB.Size = new System.Drawing.Size(160, 22);
            this.nudRotationB.TabIndex = 28;
            // 
            // nudRotationA
            // 
            this.nudRotationA.DecimalPlaces = 4;
            this.nudRotationA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.nudRotationA.Location = new System.Drawing.Point(128, 400);
            this.nudRotationA.Margin = new System.Windows.Forms.Padding(4);
            this.nudRotationA.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRotationA.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudRotationA.Name = "nudRotationA";
            this.nudRotationA.Size = new System.Drawing.Size(160, 22);
            this.nudRotationA.TabIndex = 26;
            // 
            // nudOffsetB
            // 
            this.nudOffsetB.DecimalPlaces = 1;
            this.nudOffsetB.Location = new System.Drawing.Point(128, 368);
            this.nudOffsetB.Margin = new System.Windows.Forms.Padding(4);
            this.nudOffsetB.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudOffsetB.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudOffsetB.Name = "nudOffsetB";
            this.nudOffsetB.Size = new System.Drawing.Size(160, 22);
            this.nudOffsetB.TabIndex = 24;
            // 
            // nudOffsetA
            // 
            this.nudOffsetA.DecimalPlaces = 1;
            this.nudOffsetA.Location = new System.Drawing.Point(128, 336);
            this.nudOffsetA.Margin = new System.Windows.Forms.Padding(4);
            this.nudOffsetA.Maximum = new decimal(new int[] {
            179000000,
            0,
            0,
            0});
            this.nudOffsetA.Minimum = new decimal(new int[] {
            179000000,
            0,
            0,
            -2147483648});
            this.nudOffsetA.Name = "nudOffsetA";
            this.nudOffsetA.Size = new System.Drawing.Size(160, 22);
            this.nudOffsetA.TabIndex = 22;
            // 
            // nudSensitivityB
            // 
            this.nudSensitivityB.DecimalPlaces = 3;
            this.nudSensitivityB.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
            this.nudSensitivityB.Location = new System.Drawing.Point(129, 304);
            this.nudSensitivityB.Margin = new System.Windows.Forms.Padding(4);
            this.nudSensitivityB.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudSensitivityB.Name = "nudSensitivityB";
            this.nudSensitivityB.Size = new System.Drawing.Size(160, 22);
            this.nudSensitivityB.TabIndex = 20;
            this.nudSensitivityB.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // nudSensitivityA
            // 
            this.nudSensitivityA.DecimalPlaces = 3;
            this.nudSensitivityA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
            this.nudSensitivityA.Location = new System.Drawing.Point(129, 272);
            this.nudSensitivityA.Margin = new System.Windows.Forms.Padding(4);
            this.nudSensitivityA.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudSensitivityA.Name = "nudSensitivityA";
            this.nudSensitivityA.Size = new System.Drawing.Size(160, 22);
            this.nudSensitivityA.TabIndex = 18;
            this.nudSensitivityA.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // nudInstConst
            // 
            this.nudInstConst.Location = new System.Drawing.Point(128, 236);
            this.nudInstConst.Margin = new System.Windows.Forms.Padding(4);
            this.nudInstConst.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nudInstConst.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInstConst.Name = "nudInstConst";
            this.nudInstConst.Size = new System.Drawing.Size(160, 22);
            this.nudInstConst.TabIndex = 16;
            this.nudInstConst.Value = new decimal(new int[] {
            25000,
            0,
            0,
            0});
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
            this.splitContainer2.SplitterDistance = 489;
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
            this.dgvSurveyData.Size = new System.Drawing.Size(600, 489);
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
    }
}
