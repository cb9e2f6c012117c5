using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelteVio;
using System.Globalization;

namespace SolnoVik
{
    public partial class frmZones : Form
    {
        private Plot mPlot;
        private string ds = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public frmZones(Plot plot)
        {
            InitializeComponent();
            mPlot = plot;
        }

        private void frmZones_Load(object sender, EventArgs e)
        {
            float elevation;
            dgvZones.Columns[0].Visible = false;  //don't diaply zone number since we have only one plot
            // In elevation mode each depth is shown as installation elevation minus depth. For
            // example, elevation 100 and top depth 2.5 show 97.5.
            if (mPlot.ShowElevation)
            {
                elevation = (float)mPlot.Inst.Elevation;
                foreach (Zone zone in mPlot.Zones)
                {
                    dgvZones.Rows.Add(new object[] { zone.ZoneNum, elevation - zone.Top, elevation - zone.Bottom });
                }
            }
            else
            {
                foreach (Zone zone in mPlot.Zones)
                {
                    dgvZones.Rows.Add(new object[] { zone.ZoneNum, zone.Top, zone.Bottom });
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Zone zone = null;
            short zoneNum = 0;
            // A null cell keeps the value of the row above, starting from the installation's top
            // and bottom, given as elevations in elevation mode like the cells. An unparsable cell
            // becomes 0, since TryParse zeroes its output on failure.
            float top = mPlot.Inst.DepthTop;
            float bottom = mPlot.Inst.DepthBottom;
            if (mPlot.ShowElevation)
            {
                top = (float)mPlot.Inst.Elevation - top;
                bottom = (float)mPlot.Inst.Elevation - bottom;
            }

            // The form closes only after this handler returns, so the zones are rebuilt first.
            DialogResult = DialogResult.OK;
            mPlot.Zones.Clear();
            // Zones are renumbered from 1 in grid order, and the hidden number column is ignored.
            zoneNum = 1;
            foreach (DataGridViewRow row in this.dgvZones.Rows)
            {
                float elevation;
                elevation = (float)mPlot.Inst.Elevation;
                if (!row.IsNewRow)
                {
                    if (row.Cells[1].Value != null)
                        float.TryParse(row.Cells[1].Value.ToString(), out top);
                    if (row.Cells[2].Value != null)
                        float.TryParse(row.Cells[2].Value.ToString(), out bottom);
                    zone = new Zone() { ZoneNum = zoneNum++, Top = top, Bottom = bottom, PlotID = mPlot.PlotID };
                    // The same subtraction as in Load turns entered elevations back into depths.
                    if (mPlot.ShowElevation)
                    {
                        zone.Top = elevation - zone.Top;
                        zone.Bottom = elevation - zone.Bottom;
                    }
                    mPlot.Zones.Add(zone);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void dgvZones_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            short zoneNum = 0;
            float value = 0;
            DataGridViewCell cell = dgvZones.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // An emptied cell stays empty, and OK carries the value above into it. (Mono's grid
            // also reports the first cell typed into a new row as empty here, and keeps the text.)
            if (cell.Value == null)
                return;
            if (e.ColumnIndex == 0)
            {
                short.TryParse(cell.Value.ToString(), out zoneNum);
                cell.Value = zoneNum.ToString();
            }
            else
            {
                // Unparsable text becomes 0. Values are rewritten with two decimals in the current
                // culture, so 3.456 becomes 3.46, matching how btnOK parses them.
                float.TryParse(cell.Value.ToString(), out value);
                cell.Value = value.ToString("0.00");
            }
        }

        /// <summary>
        /// makes "Delete" key cause datagrid delete current row, otherwise Delete key
        /// would trigger the Delte button on the main form which is only appropriate to
        /// delete only a plot.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && dgvZones.CurrentRow != null && !dgvZones.IsCurrentCellInEditMode && !dgvZones.CurrentRow.IsNewRow)
            {
                dgvZones.Rows.Remove(dgvZones.CurrentRow);
            }
            // The key is still passed on after the row is removed.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }//frmZones
}
