/*
 * Defines the RLM host-id kinds, the status and license-type codes the license manager compares
 * against, an exception for license failures, and a report kept as XML. ExpirationReport goes
 * through XmlSerializer both ways: Save writes the serialized text to a file and Load reads it
 * back. A blank file counts as no report.
 */
using System;
using System.Linq;
using System.Text;

namespace SolnoVik.Licensing
{
    #region Public Enums

    /// <summary>
    /// Members other than RLM_UID_MAXLEN are host-id kinds passed to rlm_hostid. RLM_UID_MAXLEN
    /// sets the size of the byte buffer each id is read into.
    /// </summary>
    public enum RLM_UID
    {
        RLM_UID_MAXLEN = 76,
        RLM_UID_COMPUTER_UUID = 1,
        RLM_UID_ETHERNET =      3,
        RLM_UID_SERIAL_NUMBER = 5
    }
    
    public enum LicenseStatus {
        ENCRYPTION_SEEDS_MISMATCH = -102
    }

    public enum LicenseType
    {
		/// <summary>
		/// Compared with rlm_license_type to mark a checked-out license as a demo.
		/// </summary>
		DEMO = 4
    }
    
    #endregion

    #region Exceptions

    [global::System.Serializable]
	public class LicenseException : Exception
	{
		public LicenseException() {}
		public LicenseException(string message) : base(message) {}
		public LicenseException(string message, Exception inner) : base(message, inner) {}
	}

    #endregion

    #region ExpirationReport

    [global::System.Xml.Serialization.XmlRootAttribute("ExpirationReport")]
	public class ExpirationReport
	{
        public ExpirationReport() {}

		#region Properties

		/// <summary> This is the date a report was last generated.</summary>
		public string ReportDate {
			get { return m_reportDate; }
			set { m_reportDate = value; }
		}

		/// <summary> This is the level of the report currently generated. </summary>
		public int ReportType {
			get { return m_reportType; }
			set { m_reportType = value; }
		}

		#endregion

		#region Methods

		/// <summary> Save a report file to the path specified </summary>
		public void Save(string filePath) {
			// Serializes into memory first, then decodes the bytes as UTF-8 and writes them as
			// text, replacing any file already at that path.
			using (var fs = new System.IO.MemoryStream()) {
				var ser = new global::System.Xml.Serialization.XmlSerializer(typeof(ExpirationReport));
				ser.Serialize(fs, this);
				int length = fs.ToArray().Length;
				System.IO.File.WriteAllText(filePath, System.Text.Encoding.UTF8.GetString(fs.ToArray(), 0, length));
			}
		}

		/// <summary> Load a report file from the path specified </summary>
		public static ExpirationReport Load(string path) {
			string s = System.IO.File.ReadAllText(path);
			// A blank or whitespace-only file returns null rather than a default report, so
			// callers must handle null.
			if (String.IsNullOrWhiteSpace(s)) {
				return null;
			}
			using (var ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(s))) {
				var ser = new global::System.Xml.Serialization.XmlSerializer(typeof(ExpirationReport));
				return ser.Deserialize(ms) as ExpirationReport;
			}
		}

		#endregion

		#region Private Serialized Member Variables

		[global::System.Xml.Serialization.XmlAttribute("ReportDate")]
		private string m_reportDate = string.Empty;

		[global::System.Xml.Serialization.XmlAttribute("ReportType")]
		private int m_reportType = 1000; 

		#endregion
	}

    #endregion
}
