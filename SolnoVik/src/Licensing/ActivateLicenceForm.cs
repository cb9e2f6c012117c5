using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Level = SolnoVik.DigiLicense.Level;

namespace SolnoVik.Licensing
{
    public partial class ActivateLicenceForm : Form
    {
        /// <summary>
        /// Saved the number of trial day remaining, informed in constructor
        /// </summary>
        private int m_trialDays;

        /// <summary>
        /// Returns true if a license was successfully loaded or the trial mode was started.
        /// </summary>
        public bool ActivationSuccessFull { get; private set; }

        /// <summary>
        /// Construct the activation dialog.
        /// </summary>
        /// <param name="trialDaysRemaining">Pass zero if no trial</param>
        public ActivateLicenceForm(int trialDaysRemaining, int checkoutError)
        {
            InitializeComponent();
            m_trialDays = trialDaysRemaining;
            labelSerialNumber.Text = LicenseManager.SerialNumber;

            // A checkout error of -102 is handled like success: the trial length is set to 30 days
            // and the branch below shows the trial or licensed status instead of an error.
            if (checkoutError == -102)
                m_trialDays = 30;
            radioButtonTrial.Text = string.Format("Start a trial ({0} days)", 30);

            // Any other nonzero checkout code is shown as an invalid license, with the RLM text
            // for that code.
            if ((checkoutError != -102) &&
                (checkoutError != 0))
            {
                //
                //No Valid license
                //
                labelLicenseStatus.Text = "Unlicensed - basic features available";
                labelLicenseStatus.Visible = true;
                labelLicenseFileNotValid.Text = "Invalid license - " + Reprise.RLM.GetMessage(checkoutError);
                labelLicenseFileNotValid.Visible = true;
            }
            else
            {
                //
                //Trial license
                //
                if (LicenseManager.IsDemoLicense)
                {
                    // The expiry date is today plus the days passed in, e.g. 12 days remaining
                    // gives today + 12.
                    labelLicenseStatus.Text = string.Format("Valid - Expires on {0}", DateTime.Today.AddDays(trialDaysRemaining));
                    radioButtonTrial.Text = string.Format("Continue trial ({0} days remaining)", m_trialDays);
                    radioButtonTrial.Checked = true;
                }
                else
                {
                    //
                    //There is a valid and not expired license
                    //
                    if (LicenseManager.LicensedAs.HasFlag(Level.Advanced))
                    {
                        labelLicenseStatus.Text = "Valid";
                    }
                    else
                    {
                        labelLicenseStatus.Text = "Unlicensed - basic features available";
                    }
                }
            }
        }

        /// <summary>
        /// Cancel the the action and close the dialog
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Activate the code entered
        /// </summary>
        private void ButtonActivate_Click(object sender, EventArgs e)
        {
            // Clears the error from the previous attempt so that only the current outcome is
            // shown.
            labelLicenseFileNotValid.Visible = false;
            /*The request serial number radio button selected*/
            if (radioButtonRequest.Checked)
            {
                SaveFileDialog dlg = new SaveFileDialog()
                {
                    FileName = "LicenseRequest.lic",
                };
                using (dlg)
                {
                    DialogResult ret = dlg.ShowDialog();
                    if (ret != DialogResult.OK)
                        return;
                    // The request file is written before the follow-up form opens; cancelling the
                    // save dialog skips both.
                    LicenseManager.GenerateLicenseRequest(dlg.FileName);
                    RequestLicenseForm requestLicenseForm = new RequestLicenseForm();
                    requestLicenseForm.FileName = dlg.FileName;
                    using (requestLicenseForm)
                    {
                        requestLicenseForm.ShowDialog();
                    }
                }
                return;
            }
            /*Load the trial license radio button selected*/
            if (radioButtonTrial.Checked)
            {
                string message = string.Empty;
                // An active demo license is continued without installing the trial again.
                bool successfull = LicenseManager.IsDemoLicense;
                if (!successfull)
                    successfull = LicenseManager.InstallRLMDetachedDemo(out message);
                if (successfull)
                {
                    ActivationSuccessFull = true;
                    Close();
                }
                labelTrialExpired.Text = message;
                labelTrialExpired.Visible = true;
                return;
            }

            /*Load the license file radio button selected*/
            if (radioButtonLicenseFile.Checked)
            {
                //
                //Check the license file existence
                //
                if (!File.Exists(textBoxFileName.Text))
                {
                    labelLicenseFileNotValid.Text = "The licence file does not exist.";
                    labelLicenseFileNotValid.Visible = true;
                    return;
                }
                //
                //Find the destiny file path
                //
                string fileDestPath = Path.Combine(LicenseManager.ProductProgramDataPath, Path.GetFileName(textBoxFileName.Text));
                //
                //Check license file already existis. If exitis, ask the user to overwrite it.
                //
                if (File.Exists(fileDestPath))
                {
                    // The destination keeps the source file name, so a file with a different name
                    // is added beside any existing license rather than replacing it.
                    string licenceFileName = Path.GetFileNameWithoutExtension(fileDestPath);
                    if (MessageBox.Show("A license with the name " + licenceFileName + " already exists." +
                            " Do you want to overwrite it?", "License exists", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        return;

                    // The old file is deleted only after the user answers Yes, because File.Copy
                    // without the overwrite flag throws when the destination exists.
                    File.Delete(fileDestPath);
                }
                //
                //Copy license file destiny
                //
                File.Copy(textBoxFileName.Text, fileDestPath);
                //
                //Load de license file
                //
                string message;
                int checkOutStatus = LicenseManager.CheckOutLicense(out message);
                // Both 0 and 1 count as a successful checkout; any other status keeps the dialog
                // open and shows the message.
                if (((checkOutStatus != 0) && (checkOutStatus != 1)))
                {
                    /*Invalid license, show the error message*/
                    labelLicenseFileNotValid.Text = message;
                    labelLicenseFileNotValid.Visible = true;
                    return;
                }
                //
                //Exit from the form. Now the license will be loaded.
                //
                ActivationSuccessFull = true;
                Close();

            }
        }

        /// <summary>
        /// Show the dialog to search for a license file
        /// </summary>
        private void ButtonBrowseLicenseFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog { Filter = @"License file (*lic)|*.lic" };
            using (dlg)
            {
                DialogResult ret = dlg.ShowDialog();
                if (ret != DialogResult.OK) { return; }
                textBoxFileName.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Change the button text from activate to request
        /// </summary>
        private void RadioButtonSerialNumber_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs on both check and uncheck of the request option, so every other
            // option gets "&Activate".
            if (radioButtonRequest.Checked)
            {
                buttonActivate.Text = "&Request";
                return;
            }
            buttonActivate.Text = "&Activate";
        }

        private void ActivateLicenceForm_Load(object sender, EventArgs e)
        {
            BelteVio.RegistrySettings rs = new BelteVio.RegistrySettings();
            var tmpFile = rs.GetAttribute("LogoFileSmall");
            if (tmpFile != null)
            {
                // The logo path is relative to the startup folder; if loading fails, the error is
                // logged and the designer image stays.
                string appPath = Application.StartupPath + "\\" + tmpFile.ToString();
                try
                {
                    pictureBoxLogo.Image = new Bitmap(appPath);
                }
                catch (Exception ex)
                {
                    BelteVio.StatusLog.addToStatusLog("ActivateLicenceForm_Load(): Error loading logo" + ex, 1);
                }
            }
            tmpFile = rs.GetAttribute("Title");
            if (tmpFile != null)
            {
                // A title from the registry replaces the designer text; without one, the default
                // title stays.
                labelTitle.Text = string.Format("Welcome to {0}", tmpFile.ToString());
            }
        }
    }
}
