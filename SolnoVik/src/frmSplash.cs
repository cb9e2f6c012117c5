/*
 * Shows a license/splash dialog and reports the user's choice through DialogResult. On load it
 * reads the "SplashFile" registry value: three known names select embedded images, and any other
 * name is loaded as a file from the startup folder. If that load fails, the error is logged and
 * the designer's default image stays. The buttons are then moved to a shared row near the bottom.
 * Activate, Continue and De-Activate return OK, Ignore and Yes, in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BelteVio;

namespace SolnoVik
{
    public partial class frmSplash : Form
    {
        public bool DontShowAgain;

        public string LabelText {set { lblMessage.Text = value; } }
        public void setDeactivate(bool flag)
        {
            // Only true has an effect; false leaves both buttons as they already are.
            if (flag)
            {
                this.btnLicense.Visible = false;
                this.btnDeactivate.Visible = true;
            }
        }
        public frmSplash()
        {
            InitializeComponent();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            //displays splash screen for the program
            BelteVio.RegistrySettings registrysettings = new BelteVio.RegistrySettings();
            object obj = registrysettings.GetAttribute("SplashFile");
            int bottom;
            if (obj != null)
            {
                if (obj.ToString() == "dgsisplash.png")
                {
                    this.BackgroundImage = global::SolnoVik.Properties.Resources.dgsisplash;
                }
                else if (obj.ToString() == "rtsplash.png")
                {
                    this.BackgroundImage = global::SolnoVik.Properties.Resources.rtsplash;
                }
                else if (obj.ToString() == "sisplash.png")
                {
                    this.BackgroundImage = global::SolnoVik.Properties.Resources.sisplash;
                }
                else
                {
                   // The registry value is treated as a name relative to the startup folder.
                   string file = System.Windows.Forms.Application.StartupPath + @"\" + obj.ToString();
                    try
                    {
                        this.BackgroundImage = new Bitmap(file);
                    }
                    catch (Exception ex) { StatusLog.addToStatusLog("frmAbout_Load(): Error loading logo" + ex, 1); }
                }
            }
            //move the buttons to the bottom of the splash body
            bottom = this.DisplayRectangle.Height - 25 - 10;
            // Leaves 35 pixels below the row; with a 279-pixel-high display area, Top becomes 279
            // - 35 = 244.
            btnContinue.Top = bottom;
            btnLicense.Top = bottom;
            btnDeactivate.Top = bottom;
        }

        private void btnLicense_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown form, so each button ends the dialog.
            DialogResult = DialogResult.OK;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
           DialogResult = DialogResult.Ignore;
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }

    }//frmSplash
}
