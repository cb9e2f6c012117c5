/*
 * Writes a leveled text log file whose threshold, folder and default folder are stored as values
 * under the application's RegistrySettings parent key. The state is static and shared by all
 * instances: one writer, an open flag and a cached level. A message is written only when its level
 * number is at or below the threshold, and the file is opened lazily on the first such write.
 * Opening uses FileMode.Create, so each open truncates the file and writes a header first.
 * Changing the file name or folder closes the writer, and the next logged message reopens it at
 * the new location.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace BelteVio
{
    

    public class StatusLog
    {
        public enum LogLevel : int
        {
            None = 0,
            Error = 1,
            Warning = 2,
            Information = 3,
            Debug = 4,
            Verbose = 5,
            // Older names of the same levels, still used by callers
            ERROR = Error, WARN = Warning, INFO = Information, Info = Information, NORMAL_LOGGING = Information,
            DEBUG = Debug, DEBUGGING = Debug, COMM = Debug, MethodTrace = Debug,
            VERBOSE = Verbose, ALL = Verbose, TEDIOUS = Verbose, TRACE_LOGGING = Verbose, Chatty = Verbose
        }

        /// <summary>
        /// Cached threshold. It is reloaded from the registry by reading CurrentLogLevel, and the
        /// first log call does that read while mSettings is still null.
        /// </summary>
        private static int mLogLevel = (int)LogLevel.Error;
        public static int CurrentLogLevel
        {
            get
            {
                // Each read overwrites the cached level with the stored "LogLevel" value,
                // defaulting to Error (1) when none is stored.
                mLogLevel = (int)GetParentKey().GetValue("LogLevel", (int)LogLevel.Error);
                return mLogLevel;
            }
            set
            {
                // Negative values are stored as 0 (None), which suppresses all output.
                if (value < 0)
                {
                    mLogLevel = 0;
                }
                else
                {
                    mLogLevel = value;
                }
                GetParentKey().SetValue("LogLevel", mLogLevel);
            }
        }

		private static string mFileName = "StatusLog.txt";
        public static string FileName
        {
            get { return mFileName; }
            set
            {
                mFileName = value;
                CloseStatusLog();
            }
        }

        public static string LogFilePath
        {
            get
            {
                // Uses the stored "DefaultFilePath" value, or the user's Documents folder when
                // absent, as the fallback for an unset "LogFilePath".
                String defaultLocation = (String)GetParentKey().GetValue("DefaultFilePath", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                return (String)GetParentKey().GetValue("LogFilePath", defaultLocation);
            }
            set
            {
                GetParentKey().SetValue("LogFilePath", value);
                CloseStatusLog();
            }
        }

        /// <summary>
        /// default constructor assumes log level "Error"
        /// </summary>
        public StatusLog() : this((int)LogLevel.Error)
        {
        }

        /// <summary>
        /// override to set user specified log level
        /// </summary>
        /// <param name="logLevel"></param>
        public StatusLog(int logLevel) : this(logLevel, "StatusLog.txt")
        {
        }

        /// <summary>
        /// override to set user specified file name and log level
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="file"></param>
        public StatusLog(int logLevel, string file)
        {
            // Creates mSettings before the level is assigned. openStatusLog only reloads the
            // registry level while mSettings is null, so the logLevel passed here is kept.
            GetParentKey();
            mLogLevel = logLevel;
            // The FileName setter also closes any open log, so the following open starts a fresh
            // file.
            FileName = file.Trim();
            logOpen = false;
            openStatusLog();
        }
        static RegistrySettings mSettings = null;
        private static RegistryKey GetParentKey()
        {
            if (mSettings == null)
            {
                mSettings = new RegistrySettings();
            }

            return mSettings.ParentKey;

        }

        static bool logOpen;
        static BinaryWriter oStream;
        public static void openStatusLog()
        {
            if (mSettings == null)
            {
                mLogLevel = CurrentLogLevel;
            }
            if (string.IsNullOrWhiteSpace(FileName))
            {
                FileName = "StatusLog.txt";
            }

            // The path is built before the open check, so an already open log stays at its old
            // location until CloseStatusLog is called.
            String fullPath = LogFilePath + "\\" + FileName;

            if (logOpen)
            {
                return; //dont open if already open
            }

            try
            {
                oStream = new BinaryWriter(new FileStream(fullPath, FileMode.Create));
            }
            catch (Exception)
            {
                // If the file cannot be created, logOpen stays false, and each later qualifying
                // message tries to open it again.
                return;
            }
            try
            {
                oStream.Write(System.Reflection.Assembly.GetEntryAssembly().GetName().Name + " status log");
                oStream.Write("\nApplication: " + System.Reflection.Assembly.GetEntryAssembly().ToString());
                oStream.Write("\nOS Version: " + Environment.OSVersion.VersionString);
                if (Environment.Is64BitOperatingSystem)
                {
                    oStream.Write(" 64 Bit");
                }
                else
                {
                    oStream.Write(" 32 Bit");
                }
                oStream.Write("\nInstalledUICulture: " + System.Globalization.CultureInfo.InstalledUICulture.EnglishName
                    + "; CurrentUICulture: " + System.Globalization.CultureInfo.CurrentUICulture.EnglishName
                    + "; CurrentRegion: " + System.Globalization.RegionInfo.CurrentRegion.EnglishName);
                oStream.Write("\nCLR Version: " + Environment.Version?.ToString());
                oStream.Write("\nlogLevel: " + mLogLevel);
                oStream.Write("\n" + DateTime.Now);
                oStream.Write("\n");
                oStream.Flush();
                // Set only after the header is written and flushed, so a failure during the header
                // leaves the log marked as closed.
                logOpen = true;
            }
            catch (Exception)
            {
            }
        }
        public static void CloseStatusLog()
        {
            // Cleared first, so the next qualifying message reopens the file, truncating it, even
            // if flushing or closing fails.
            logOpen = false;
            if (oStream != null)
            {
                try
                {
                    oStream.Flush();
                    oStream.Close();
                }
                catch
                {
                }
            }
        }

        public static LogLevel GetEnumeratedLogLevel()
        {
            try
            {
                // If the stored value cannot be read as an int, the cast in CurrentLogLevel
                // throws, and the method then falls back to Verbose.
                return (LogLevel)CurrentLogLevel;
            }
            catch
            {
                return LogLevel.Verbose;
            }
        }

        public static void addDebugMessage(string msg)
        {
            addToStatusLog(msg, LogLevel.Debug);
        }

        public static void addError(string msg)
        {
            addToStatusLog(msg, LogLevel.Error);
        }

        public static void addToStatusLog(string msg, LogLevel level = LogLevel.Information)
        {
            addToStatusLog(msg, (int)level);

        }

        /// <summary>
        /// Lower numbers are more severe. With the threshold at Error (1), an Error message (1) is
        /// written, while a Warning (2) is dropped. Write failures are ignored.
        /// </summary>
        public static void addToStatusLog(string msg, int logLevel)
        {
            if (mSettings == null)
            {
                mLogLevel = CurrentLogLevel;
            }
            if (logLevel <= mLogLevel)
            {
                if (!logOpen)
                {
                    openStatusLog();
                }

                try
                {
                    lock (oStream)
                    {
                        oStream.Write(msg + "\n");
                        oStream.Flush();
                    }

                }
                catch
                {
                }
            }
        }

        public static void addToStatusLog(Exception exception)
        {
            // Uses the cached level without a registry read. The assembled message is logged at
            // Error, so it still passes through the threshold check in the string overload.
            if (mLogLevel == (int)LogLevel.None) { return; } //all errors are suppressed
            

            System.Text.StringBuilder message = new System.Text.StringBuilder(exception.Source);
            message.Append(" Error: ");
            message.Append(exception.Message);
            if (exception.InnerException != null)
            {
                message.Append("\nInner Exception: " + exception.InnerException.Message);
            }
            // The stack trace is added only at Verbose (5). Lower levels get just the source, the
            // message and the inner exception message.
            if (mLogLevel >= (int)LogLevel.Verbose)
            {
                message.Append("\nStackTrace:" + exception.StackTrace);
            }
            addToStatusLog(message.ToString(),(int)LogLevel.Error);
        }

    }
}
