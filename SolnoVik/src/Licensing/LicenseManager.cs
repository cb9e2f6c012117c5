/*
 * Wraps the RLM licensing library behind static state: the product name and version set by
 * SetProduct feed every checkout, the demo install and the data folder path. CheckOutLicense first
 * checks the RLM DLL's SHA-256 against stored values, then checks a license out, copies serial,
 * days left, demo flag and level into static properties, and checks it back in at once.
 * InstallRLMDetachedDemo writes a demo license file, starts a detached trial and then runs
 * CheckOutLicense. GenerateLicenseRequest writes this machine's host ids to a text file for
 * sending to the vendor. SetProduct should run before the other calls, since each of them reads
 * the product and version.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Reprise;

using System.IO;
using Level = SolnoVik.DigiLicense.Level;

namespace SolnoVik.Licensing
{
    public class LicenseManager
    {
        
        #region Members

        /// <summary>
        /// Reflects only the most recent CheckOutLicense call, which resets it to false before
        /// reading the license.
        /// </summary>
        public static bool IsDemoLicense { get { return m_isLicenseDemo; } }
        public static string SerialNumber { get; private set; } = "None";
        public static int DaysLeftForLicense { get; private set; } = 0;
        public static Level LicensedAs { get; set; } = Level.Basic;
        
        /// <summary>
        /// Trial length in days, passed to rlm_detached_demo.
        /// </summary>
        internal const int DEMO_DAYS = 30;

        static string m_product = "SyviRix";
        static string m_currentVersion = "1.0";

        private static bool m_isLicenseDemo = false;
        /// <summary>
        /// Creates the folder on any read where it is missing. The folder name follows m_product,
        /// so calling SetProduct moves it.
        /// </summary>
        public static string ProductProgramDataPath {
            get {
                string dir = System.IO.Path.Combine
                    (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), m_product);
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }
                return dir; 
            }
        } 

        #endregion

        #region Methods

        /// <summary>
        /// Private so no instance can be made; all state and behaviour are static.
        /// </summary>
        private LicenseManager() {}

        /// <summary>
        /// Builds the version string from the two numbers, for example 2 and 5 give "2.5", which is
        /// the version requested at checkout.
        /// </summary>
        public static void SetProduct(string product, int majorVersion, int minorVersion) {
            m_product = product;
            m_currentVersion = string.Format("{0}.{1}", majorVersion, minorVersion);
        }

        public static void ShowLicenseStatus() {
            using (var frm = new ActivateLicenceForm(DaysLeftForLicense, 0)) {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true whenever rlm_detached_demo gives 0 or 1, whatever the following checkout
        /// finds; msg then holds the checkout's error text, which is empty on success. On any other
        /// code, msg holds an error message and the result is false.
        /// </summary>
        public static bool InstallRLMDetachedDemo(out string msg) {
            const string demoPermanentLicense = "LICENSE dratevo rlm_demo 1.0 permanent uncounted hostid=DEMO _ck=297bfcb261 sig=" +
                    "\"60P0450H3WH5107053QF6AJXM12U9NUVXQDB11R22GKME6YHW8T94QVBARNVGKYRWJCAVVMXT4\"";

            string localPermanentRLMLicense = Path.Combine(ProductProgramDataPath, "demolic.lic");

            // An existing demo license file is left as it is, so repeated calls don't rewrite it.
            if (!File.Exists(localPermanentRLMLicense)) {
                File.WriteAllText(localPermanentRLMLicense, demoPermanentLicense);
            }

            // The license line carries the current product name and version, so the trial covers
            // only that product and version.
            string licString = "LICENSE dratevo " + m_product + " " + m_currentVersion + " 1-jan-2000 0 hostid=any type=demo";

            nint rlmDemo = Reprise.RLM.rlm_init(ProductProgramDataPath, null, null);
            int ret = Reprise.RLM.rlm_detached_demo(rlmDemo, DEMO_DAYS, licString);

            if (ret == 0 || ret == 1) {
                Reprise.RLM.rlm_act_destroy_handle(rlmDemo);
                CheckOutLicense(out msg);
                return true;
            }
            
            // The code maps -137 to a fixed message; any other code takes its text from
            // rlm_errstring using the same handle.
            if (ret == -137) {
                msg = "A trial license has already been used on this computer.";
            } else {
                byte[] buf = new byte[512];
                msg = RLM.marshalToString(RLM.rlm_errstring((IntPtr)0, rlmDemo, buf));
            }
            // The handle is freed only after its error text has been read.
            Reprise.RLM.rlm_act_destroy_handle(rlmDemo);
            return false;
        }

        public static void GenerateLicenseRequest(string filePath) {
            // delete if old item exists (just in case)
            if (File.Exists(filePath)) {
                File.Delete(filePath);
            }



            // Opens RLM on the current directory, not the product data folder, because only host
            // ids are read here.
            nint rlm = Reprise.RLM.rlm_init(".", null, null);

            byte[] byteBuffer = new byte[(int)RLM_UID.RLM_UID_MAXLEN];
            System.Text.ASCIIEncoding asciiString = new System.Text.ASCIIEncoding();

            Reprise.RLM.rlm_hostid(rlm, (int)RLM_UID.RLM_UID_COMPUTER_UUID, byteBuffer);
            string computerUID1 = asciiString.GetString(byteBuffer);

            // A fresh zeroed buffer for each id keeps bytes of an earlier, longer id from leaking
            // into a shorter one.
            byteBuffer = new byte[(int)RLM_UID.RLM_UID_MAXLEN];
            Reprise.RLM.rlm_hostid(rlm, (int)RLM_UID.RLM_UID_ETHERNET, byteBuffer);
            string computerUID2 = asciiString.GetString(byteBuffer);

            byteBuffer = new byte[(int)RLM_UID.RLM_UID_MAXLEN];
            Reprise.RLM.rlm_hostid(rlm, (int)RLM_UID.RLM_UID_SERIAL_NUMBER, byteBuffer);
            string computerUID3 = asciiString.GetString(byteBuffer);

            Reprise.RLM.rlm_close(rlm);

            // save uids to text file to be emailed for processing

            StringBuilder sb = new StringBuilder();
            // Trimming removes the NUL padding left after each id in its fixed-size buffer. The
            // last id is added without a newline, so the file holds three lines with no trailing
            // newline.
            sb.AppendLine(computerUID1.Trim(new char[] { '\0' }));
            sb.AppendLine(computerUID2.Trim(new char[] { '\0' }));
            sb.Append(computerUID3.Trim(new char[] { '\0' }));

            File.WriteAllText(filePath, sb.ToString());
        }

        public static int CheckOutLicense(out string error) {

            // Public state is reset first, so any failed path leaves a Basic level, serial "None"
            // and no demo flag.
            m_isLicenseDemo = false;
            LicensedAs = Level.Basic;
            SerialNumber = "None";
            error = string.Empty;

            // A hash mismatch makes WarnSpyAndKill throw, so nothing below runs and the exception
            // reaches the caller.
            if (!IsRLMCheckSumValid()) {
                WarnSpyAndKill();
            }

            nint rlm = Reprise.RLM.rlm_init(ProductProgramDataPath, null, null);
            int status = Reprise.RLM.rlm_stat(rlm);
            // This code returns to the caller with no message; any other nonzero init status shows
            // a message and asks the application to exit.
            if (status == (int)LicenseStatus.ENCRYPTION_SEEDS_MISMATCH) {
                return status;
            } else if (status != 0) {
                MessageBox.Show(string.Format("Error {0} initializing license system", status));
                Application.Exit();
            }

            // Now checkout a license
            nint lic = Reprise.RLM.rlm_checkout(rlm, m_product, m_currentVersion, 1);
            status = Reprise.RLM.rlm_license_stat(lic);
            if (status == 0) {
                BelteVio.StatusLog.addDebugMessage("Checkout of " + m_product + " license OK.");
            } else {
                BelteVio.StatusLog.addError("Error checking out license " + m_product + ": " + RLM.GetMessage(status));
            }

            // Only status 0 or 1 fills in license details. Other positive values keep the defaults
            // set at the start.
            if (status < 0) {
                BelteVio.StatusLog.addDebugMessage(string.Format("First-pass license aquisition failed with error {0}: {1}", status, RLM.GetMessage(status)));
            } else if ((status == 0) || (status == 1)) {
                // No error, so license found.  This is what you want
                SerialNumber = RLM.marshalToString(RLM.rlm_license_contract(lic));
                DaysLeftForLicense = RLM.rlm_license_exp_days(lic);
                m_isLicenseDemo = RLM.rlm_license_type(lic) == (int)LicenseType.DEMO;
                string options = RLM.marshalToString(RLM.rlm_license_options(lic));
                
                // Advanced license is everything.  No restrictions on License level            
                LicensedAs = Level.Advanced;
                
                if (m_isLicenseDemo) {
                    SerialNumber = "Evaluation";
                }
            }
            // The license is released right after its details are read, so none is held afterward;
            // callers rely on the returned status and the static properties.
            RLM.rlm_checkin(lic);
            lic = (IntPtr)0;

            return status;
        }

        /// <summary>
        /// Checks SHA hash sum 'tampering detection' method
        /// </summary>
        private static bool IsRLMCheckSumValid() {

            //COD hash begin
            string[] HashOfDllCOD = new string[2];
            HashOfDllCOD[0] = "04\u200C\u200Bdb\u200C\u200Ba6\u200C\u200Ba8\u200C\u200Bb3\u200C\u200B20\u200C\u200Bbb\u200C\u200B6e\u200C\u200Beb\u200C\u200B09\u200C\u200B14\u200C\u200B94\u200C\u200B8a\u200C\u200B7d\u200C\u200Bf2\u200C\u200B6e\u200C\u200B5a\u200C\u200B9d\u200C\u200Bb4\u200C\u200B94\u200C\u200B28\u200C\u200B72\u200C\u200B14\u200C\u200B62\u200C\u200B5f\u200C\u200B0b\u200C\u200B4b\u200C\u200B98\u200C\u200Ba6\u200C\u200Bb8\u200C\u200Bab\u200C\u200Baf";
            HashOfDllCOD[1] = "99\u200C\u200B31\u200C\u200B17\u200C\u200B45\u200C\u200Bf2\u200C\u200Bc9\u200C\u200Bcc\u200C\u200Bb0\u200C\u200Bac\u200C\u200B49\u200C\u200B5f\u200C\u200Bac\u200C\u200B1e\u200C\u200B61\u200C\u200Bda\u200C\u200B3d\u200C\u200B92\u200C\u200Bad\u200C\u200B02\u200C\u200B0b\u200C\u200B81\u200C\u200Be9\u200C\u200B1f\u200C\u200B65\u200C\u200B04\u200C\u200B1e\u200C\u200Baa\u200C\u200B30\u200C\u200B2e\u200C\u200Bbe\u200C\u200B77\u200C\u200Be6";
            //COD hash end
            string hashOfDLLComputedNow = "";
            bool ret = false;

            string pathRLMAppFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rlm1501.dll");
            try {
                if (File.Exists(pathRLMAppFolder)) {
                    //Get the SHA256 of the file
                    using (System.Security.Cryptography.SHA256 shaM = System.Security.Cryptography.SHA256.Create()) {
                        using (var stream = File.OpenRead(pathRLMAppFolder)) {
                            // BitConverter gives uppercase pairs joined by '-', such as "AB-CD".
                            // Swapping '-' for the separator used in the stored entries and
                            // lowercasing makes the result match their format.
                            hashOfDLLComputedNow = BitConverter.ToString(shaM.ComputeHash(File.ReadAllBytes(pathRLMAppFolder))).Replace("-", "\u200C\u200B").ToLower().Trim();
                        }
                    }
                    //Compare it to any of the passed in hashSum
                    foreach (string hash in HashOfDllCOD) {
                        if (hash.Equals(hashOfDLLComputedNow)) {
                            ret = true;
                        }
                    }
                    return ret;
                } else {
                    // The resource text is joined with the DLL path before formatting, and the
                    // product name fills the placeholder.
                    MessageBox.Show(string.Format(Properties.Resources.RLMMissing + pathRLMAppFolder, m_product));
                    return false;
                }

            } catch (Exception) {
                // Any exception while hashing is reported as tampering and treated as a failed
                // check.
                MessageBox.Show(string.Format(Properties.Resources.RLMTamper, m_product));
                return false;
            }
        }

        private static void WarnSpyAndKill() {
            MessageBox.Show(string.Format(Properties.Resources.RLMTamper, m_product));
            BelteVio.RegistrySettings settings = new BelteVio.RegistrySettings();
            // Uses the SupportURL registry value when present, or a built-in address otherwise.
            var oUrl = settings.GetAttribute("SupportURL"); 
            if (oUrl!=null) {
                System.Diagnostics.Process.Start(oUrl.ToString());
            } else {
                System.Diagnostics.Process.Start("https://www.vendor.example/product/support/");
            }
            // Throwing here stops CheckOutLicense before RLM is ever initialized.
            throw new LicenseException(Properties.Resources.RLMTamper);
        }

        private static ExpirationReport GetExpirationReport() {
            string path = Path.Combine(ProductProgramDataPath, "ExpirationReport.xml");

            ExpirationReport report = new ExpirationReport();
            if (File.Exists(path)) {
                // Load can return null for a blank file, so this method can return null. A missing
                // file gives a default report instead.
                report = ExpirationReport.Load(path);
            }
            return report;
        }
        #endregion        
    }
}
