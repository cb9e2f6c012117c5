/*
 * Tracks which feature level the application runs at, using the DNA protection library and a
 * license file kept under the user's local application data folder. The public static class only
 * forwards calls and reads back the level held in a static field of the internal class. Checking
 * validates the product key against that file and maps the result to Advanced, Evaluation or
 * Basic, and for the last two it goes straight on to the license dialog. That dialog lets the user
 * activate, leave things as they are, or deactivate, and the results of the library calls are
 * written to the status log.
 */
using System;
using BelteVio;
using System.Windows.Forms;
namespace SolnoVik
{
    public static class DigiLicense
    {
        /// <summary>
        /// Values are powers of two with Evaluation as zero, so under Flags Evaluation is the empty
        /// combination; the code here compares levels only with ==.
        /// </summary>
        [Flags()]
        public enum Level
        {
            
            Evaluation = 0,
            Basic = 1,
            Advanced = 2,
            OEM = 4
        }

        
        public static Level LicensedAs
        {
            get { return MyLicense.LicensedAs; }
        }
        

        /// <summary>
        /// Runs the full check, which may show dialogs, and returns the level it settles on.
        /// </summary>
        public static Level CheckLicense()
        {
            MyLicense.CheckLicense();
            return MyLicense.LicensedAs;
        }
        
        /// <summary>
        /// Shows the license dialog for the current level and returns the level left after any
        /// activation or deactivation.
        /// </summary>
        public static Level UpdateLicense()
        {
            
            MyLicense.UpdateLicense();
            return MyLicense.LicensedAs;
        }
        
    }

    internal sealed class MyLicense
    {
        private static RegistrySettings mSettings = null;
        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        private static RegistrySettings settings
        {
            get
            {
                if (mSettings == null)
                {
                    mSettings = new RegistrySettings();
                }
                return mSettings;
            }
        }
        public static string ProductKey = "YOUR-DNA-PRODUCT-KEY";
        internal static string license = "";
        /// <summary>
        /// Stays Basic until a check or the dialog changes it.
        /// </summary>
        private static DigiLicense.Level mLicensedAs = DigiLicense.Level.Basic;

        private static string mlicenseFile;
        /// <summary>
        /// Built once and cached, with a fallback title and publisher when the registry values are
        /// blank, giving LocalApplicationData\Publisher\Title\Syvirix.CDM.
        /// </summary>
        private static string _licenseFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(mlicenseFile))
                {
                    string Title = (string)settings.GetAttribute("Title");
                    if (string.IsNullOrWhiteSpace(Title)) Title = "SyviRix";
                    string Publisher = (string)settings.GetAttribute("Publisher");
                    if (string.IsNullOrWhiteSpace(Publisher)) Publisher = "Contoso";
                    mlicenseFile =
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                        "\\" + Publisher + "\\" + Title + "\\Syvirix.CDM";
                }
                return mlicenseFile;
            }
        }

        internal static DigiLicense.Level LicensedAs
        {
            get { return mLicensedAs; }
            set { mLicensedAs = value; }
        }

        internal static void CheckLicense()
        {
            int ret = 0;
            // The file path is given to the library before validation so it reads this
            // application's license file.
            ret = softworkz.DNA.DNA_SetProperties("CDMPATHNAME", _licenseFile);
            ret = softworkz.DNA.DNA_Validate(ProductKey);
            StatusLog.addToStatusLog("DNA_Validate Result: " + softworkz.DNA.DNA_Error(ret) + "(" + ret + ") ");
            if (ret <= 0) //eval or activated license
            {
                // An empty EVAL_CODE marks a full activation, and a non-empty one marks a trial.
                if (softworkz.DNA.DNA_Param("EVAL_CODE") == "") {
                    // A negative result still ends as Advanced here, but the library's error text
                    // is shown first as a warning.
                    if(ret<0) MessageBox.Show(softworkz.DNA.DNA_Error(ret), "License Activation", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LicensedAs = DigiLicense.Level.Advanced;
                     
                    license = softworkz.DNA.DNA_Param("ACTIVATION_CODE");
                    StatusLog.addToStatusLog("License: " + license + " - Advanced");
                }
                else
                {
                    LicensedAs = DigiLicense.Level.Evaluation;
                    license = softworkz.DNA.DNA_Param("ACTIVATION_CODE");
                    StatusLog.addToStatusLog("Evaluation License: " + license + " - Evaluation");
                    // Trial users always see the dialog so they can activate fully or remove the
                    // trial.
                    UpdateLicense();
                }

            }
            else //no valid license so basic or a pro demo
            {
                // No valid license drops to Basic and opens the dialog to offer activation.
                LicensedAs = DigiLicense.Level.Basic;
                license = "";
                UpdateLicense();
            }

        }

        internal static void UpdateLicense()
        {
            string Title = "License";
            string Label = "";
            int ret=0;
            // Setting the path again covers calls that arrive through the public class without a
            // prior check; reading the path also fills mlicenseFile, which the delete below uses.
            ret= softworkz.DNA.DNA_SetProperties("CDMPATHNAME", _licenseFile);
            frmSplash frm = new frmSplash();
            // Title and label follow the level; Basic leaves the form's deactivate setting at
            // whatever the form starts with.
            if (LicensedAs== DigiLicense.Level.Basic)
            {
                Title = "Basic Features Only.";
                Label = "";
            }
            else if (LicensedAs == DigiLicense.Level.Evaluation)
            {
                Title = "Advanced Features Trial Version";
                Label = license + " - Expires on: " + softworkz.DNA.DNA_Param("EXPIRY_DATE");
                frm.setDeactivate(false);
            }
            else
            {
                Title = "Advanced Features Licensed.";
                frm.setDeactivate(true);
                // An empty expiry date means no expiry suffix is shown.
                if (softworkz.DNA.DNA_Param("EXPIRY_DATE") == "")
                    Label = license ;
                else
                    Label = license + " - Expires on: " + softworkz.DNA.DNA_Param("EXPIRY_DATE");
            }
            frm.Text = Title;
            frm.LabelText = Label;
            DialogResult dlg = frm.ShowDialog();
            frm.Close();
            // Ignore leaves level and license unchanged and logs nothing.
            if(dlg == DialogResult.Ignore) return;
            if (dlg == DialogResult.OK)
            {
                // A trial's license file is deleted before activating; if it still exists the user
                // is told and the method returns with the trial state kept.
                if (LicensedAs == DigiLicense.Level.Evaluation)
                {
                    System.IO.File.Delete(mlicenseFile);
                    if (!System.IO.File.Exists(mlicenseFile))
                    {
                        LicensedAs = DigiLicense.Level.Basic;
                        license = "";
                    }
                    else
                    {
                        MessageBox.Show(
                          "Evaluation License not deleted"
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Error);
                        return;
                    }
                }
                // As in the check, a result at or below zero counts as success, and EVAL_CODE
                // again decides between trial and full.
                ret = softworkz.DNA.DNA_ProtectionOK(ProductKey, 2, 0);
                if (ret <= 0)
                {
                    license = softworkz.DNA.DNA_Param("ACTIVATION_CODE");
                    if (softworkz.DNA.DNA_Param("EVAL_CODE") == "")
                    {
                        LicensedAs = DigiLicense.Level.Advanced;
                        
                        MessageBox.Show(
                          "License " + license + " activated"
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Information);

                    }
                    else
                    {
                        LicensedAs = DigiLicense.Level.Evaluation;
                        MessageBox.Show(
                          "Evaluation License activated"
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // On failure the level is not changed, so it stays Basic if the trial file was
                    // just deleted.
                    MessageBox.Show(
                          "No License activated - running in Demo mode\n" +
                          softworkz.DNA.DNA_Error(ret) + "(" + ret + ")"
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Information);
                }
                StatusLog.addToStatusLog("DNA_ProtectionOK Result: " + softworkz.DNA.DNA_Error(ret) + "(" + ret + ") for License Code: "+license);

                return;

            }
            // Any dialog result other than Ignore or OK is taken as a request to deactivate, using
            // a password entered in a second form.
            frmLicense frm2 = new frmLicense();
            frm2.LabelCode = license;
            frm2.ShowDialog();
            string password = frm2.getPassword;
            ret = softworkz.DNA.DNA_Deactivate(ProductKey, password);
            StatusLog.addToStatusLog("DNA_Deactivate Result: " + softworkz.DNA.DNA_Error(ret) + "(" + ret + ") for License Code: " + license);
            // Only zero counts as a successful deactivation.
            if (ret == 0)
            {
                LicensedAs = DigiLicense.Level.Basic;
                MessageBox.Show(
                          "License " + license + " De-activated"
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Information);
                // Cleared after the message so the message can still show the code being
                // deactivated.
                license = "";

            }
            else {
                MessageBox.Show(
                          softworkz.DNA.DNA_Error(ret)
                          , "License Activation"
                          , MessageBoxButtons.OK
                          , MessageBoxIcon.Error);
            }

            frm2.Close();
        }
    }
}
