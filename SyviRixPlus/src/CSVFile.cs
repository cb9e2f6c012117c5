using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    /// <summary>
    /// Class used to hold data imported/exported in CSV format.
    /// InvariantCulture can be set to make American style
    /// CSV import/export
    /// </summary>
    public class CSVFile : TransferFile
    {
        /// <summary>
        /// Get/sets whether to use Invariant Culture for import and export
        /// </summary>
        public bool InvariantCulture { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SyviRixPlus.CSVFile"/> class.
        /// </summary>
        public CSVFile() : base()
        {
            // The culture-aware ParseCSV methods are the default. Set this before calling Import
            // to use Parse instead.
            this.InvariantCulture = false;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SyviRixPlus.CSVFile"/> class and imports data.
        /// </summary>
        /// <param name="FileName">Full path of file to import</param>
        public CSVFile(String FileName) : this()
        {
            // This runs before any property can be set, so this constructor always imports with
            // InvariantCulture false.
            this.Import(FileName);
        }

        /// <summary>
        /// Import the CSVFile from specified directory
        /// </summary>
        /// <param name="FileName">Full directory path and filename</param>
        /// <param name="deleteOnImport">Whether the file should be deleted after import</param>
        /// <returns>Whether or not import was successful</returns>
        public override bool Import(String FileName, bool deleteOnImport = false)
        {
            bool returnValue = false;

            if (FileName.Length >= 0)
            {
                // FileMode.Open throws when the file is missing; this is outside the try, so the
                // exception reaches the caller.
                FileStream inputStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader txtRdr = new StreamReader(inputStream);

                StatusLog.addToStatusLog("CSVFile.Import() Importing " + FileName + 
                    ", InvariantCulture =  " + InvariantCulture.ToString(),
                    BelteVio.StatusLog.LogLevel.Debug);
                               
                try
                {
                    returnValue = importHeader(txtRdr);                                    // Import Header
                    
                    // A survey that fails to parse is skipped, and reading continues from wherever
                    // that survey stopped.
                    while (returnValue && !txtRdr.EndOfStream)      // Import Surveys until EOF is reached
                    {
                        if (importSurvey(txtRdr))
                            this.myInclinometer.Surveys.Add(this.mySurvey);
                    }
                }
                catch (Exception exc)       // log uncaught exceptions
                {
                    BelteVio.StatusLog.addToStatusLog(exc);
                    returnValue = false;
                }
                finally
                {
                    // The stream must be closed before the delete below, or the delete fails on
                    // the open file.
                    if (inputStream != null)
                        inputStream.Close();
                }
                // A file with no installation header, or one that throws, is reported to the user.
                if (!returnValue)
                    MessageBox.Show("Error importing file: " + FileName, "Import file error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    if (deleteOnImport && returnValue)
                        System.IO.File.Delete(FileName);
                }
                catch (Exception exc)       // log uncaught exceptions and display message to user
                {
                    MessageBox.Show("Cannot delete file: " + FileName, "Import file error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BelteVio.StatusLog.addToStatusLog(exc);
                }
            }

            return returnValue;
        }
        
        /// <summary>
        /// Imports header record to myInclinometer.
        /// </summary>
        /// <param name="strm"><see cref="StreamReader"/> containing import data</param>
        /// <returns>Whether or not import was successful</returns>
        protected override bool importHeader(StreamReader strm)
        {
            bool returnValue = false;
            String importStr = strm.ReadLine();

            // On an empty file ReadLine returns null and Contains throws; the catch in Import
            // reports it.
            while (!importStr.Contains("Installation v") && !strm.EndOfStream)
            {               // skip lines until Installation header is found
                importStr = strm.ReadLine();
            }
            try
            {
                // If no header was found, the last line read is parsed, which normally throws and
                // returns false, so Import shows its error.
                if (InvariantCulture)
                    myInclinometer = Inclinometer.Parse(importStr);
                else
                    myInclinometer = Inclinometer.ParseCSV(importStr);
                
                StatusLog.addToStatusLog("CSVFile.ImportHeader() imported " + 
                    myInclinometer.Site + ", " + myInclinometer.InclinometerName,
                    BelteVio.StatusLog.LogLevel.Debug);
                
                returnValue = true;
            }
            catch (Exception exc)
            {
                BelteVio.StatusLog.addToStatusLog(exc);
            }
            return returnValue;
        }

        /// <summary>
        /// Imports <see cref="SolnoVik.Survey"/> from <see cref="Stream"/>
        /// </summary>
        /// <param name="strm">
        /// <see cref="StreamReader"/> containing import data</param>
        /// <returns>
        /// Whether or not import was successful
        /// </returns>
        protected bool importSurvey(StreamReader strm)
        {
            bool returnValue = false;
            // Starting from "" forces at least one read before the header test.
            String importStr = "";

            while (!importStr.Contains("Survey v") && !strm.EndOfStream)
            {               // skip lines until Survey header is found
                importStr = strm.ReadLine();
            }

            try
            {
                if (InvariantCulture)
                    mySurvey = Survey.Parse(importStr);
                else
                    mySurvey = Survey.ParseCSV(importStr);

                // The data lines must directly follow the survey header.
                mySurvey.SurveyData = importData(strm);

                // A survey counts only if every depth was read. For example, Num_Depths 40 with
                // one unparsable line gives 39 records, and the survey is dropped.
                returnValue = (mySurvey.Num_Depths == mySurvey.SurveyData.Count);
            }
            catch (Exception exc)
            {
                BelteVio.StatusLog.addToStatusLog(exc);
            }
            StatusLog.addToStatusLog("CSVFile.ImportSurvey() Header imported " + mySurvey.SurveyDateTime.ToString(),
                BelteVio.StatusLog.LogLevel.Debug);
            return returnValue;

        }

        /// <summary>
        /// Imports survey data (e.g Depths, X, and Y axis), called directly after header import
        /// </summary>
        /// <param name="strm"><see cref="StreamReader"/> with import data</param>
        /// <returns>List of all <see cref="SurveyDataRecord"/>s</returns>
        override protected List<SurveyDataRecord> importData(StreamReader strm)
        {
            String importStr = "";
            SurveyDataRecord temp = null;
            List<SurveyDataRecord> AllRecords = new List<SurveyDataRecord>();
            
            // At most Num_Depths lines are read, fewer at end of file.
            for (int i = 0; i < mySurvey.Num_Depths && !strm.EndOfStream; i++)
            {
                importStr = strm.ReadLine();
                try
                {
                    if (InvariantCulture)
                        temp = SurveyDataRecord.Parse(importStr);
                    else
                        temp = SurveyDataRecord.ParseCSV(importStr);
                    
                    AllRecords.Add(temp);

                    StatusLog.addToStatusLog("CSVFile.ImportData() imported SurveyDataRecord: " + temp.ToString(),
                        BelteVio.StatusLog.LogLevel.Verbose);
                }
                catch (FormatException fmt)
                {
                    // Only a column-heading line in first position is discounted; stepping i back
                    // lets the loop still read Num_Depths records.
                    if(i==0 && importStr.Contains("Depth"))     //If line was header row, skip
                        --i;
                    else
                        StatusLog.addToStatusLog(fmt);  //can't parse record, log exception
                }
                catch (Exception exc)
                {
                    // Any other failing line is still consumed and counted, so its survey fails
                    // the count check.
                    BelteVio.StatusLog.addToStatusLog(exc);
                }

            }

            return AllRecords;
        }

    }
}
