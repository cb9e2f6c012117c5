/*
 * Shows a progress bar, a read-only message box and a Cancel button for a long operation running
 * on the UI thread. Setters and message methods redraw the form and call Application.DoEvents, so
 * the form repaints and a Cancel click is handled between the caller's steps. Cancel sets Abort,
 * which appends a notice and runs the optional onAbort callback. Messages sent from another thread
 * are marshalled to the UI thread through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Threading;



namespace BelteVio
{
	public partial class ProgressDialog : Form
	{

		public delegate void AbortDelegate();
		public AbortDelegate onAbort = null;
		
        private bool mAbort = false;
        /// <summary>
        /// Each assignment of true appends "Aborting" and calls onAbort again. Assigning false only
        /// clears the flag.
        /// </summary>
        public bool Abort
		{
			get
			{
				return mAbort;
			}
			set
			{
				mAbort = value;
				if (value)
				{
					AddMessage("Aborting\n");
					if (onAbort != null) { onAbort(); }
				}
			}
		}


        public bool showCancel
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }
        }

        public bool showMessageBox
        {
            get { return MessageBox.Visible; }
            set { MessageBox.Visible = value; }
        }


        public bool showProgressBar
        {
            get { return pnlProgress.Visible; }
            set { pnlProgress.Visible = value; }

        }

        /// <summary>
        /// Clamps out-of-range values to the bar's limits. With the default 0 to 100 range, 150
        /// shows as 100 and -5 as 0.
        /// </summary>
        public int ProgressPercent
        {
            get { return ProgressBar.Value; }
            set
            {
                if (value < ProgressBar.Minimum)
                {
                    ProgressBar.Value = ProgressBar.Minimum;
                }
                else if (value > ProgressBar.Maximum)
                {
                    ProgressBar.Value = ProgressBar.Maximum;
                }
                else
                {
                    ProgressBar.Value = value;

                }

                // Repaints and pumps pending messages so that the bar updates and Cancel clicks
                // are processed while the caller loops.
                this.Refresh();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Milliseconds that the closing handler blocks the UI thread before the form closes.
        /// </summary>
        public int waitOnClosing = 1000;

		public ProgressDialog()
		{
			InitializeComponent();
		}

		public ProgressDialog(AbortDelegate abort) : this()
		{
			onAbort = abort;
		}

		private void frmProgress_Load(object sender, EventArgs e)
		{
			this.Text = "Progress";
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Abort = true;
		}

		delegate void SetTextCallback(string text);

		public void ClearMessages()
		{
			MessageBox.Clear();
		}

		/// <summary>
		/// Replaces the whole text, while AddMessage appends. A call from a worker thread waits on
		/// Invoke until the UI thread has run it.
		/// </summary>
		public void NewMessage(string msg)
		{
			if (MessageBox.InvokeRequired)
			{
				this.Invoke(new SetTextCallback(NewMessage),new object[]{msg});
			}
			else
			{
				MessageBox.Text = msg;
				this.Refresh();
			}
			Application.DoEvents();

		}
		
		public void AddMessage(string msg)
		{
			if (MessageBox.InvokeRequired)
			{
				this.Invoke(new SetTextCallback(AddMessage),new object[]{msg});
			}
			else
			{
				MessageBox.AppendText(msg);
				this.Refresh();
			}
			Application.DoEvents();
		}

        private void ProgressDialog_FormClosing( object sender, FormClosingEventArgs e)
        {
            Thread.Sleep(waitOnClosing);
        }

		/// <summary>
		/// Ctrl+C copies the message box selection even when another control has focus.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.C))
			{
				this.MessageBox.Copy();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
