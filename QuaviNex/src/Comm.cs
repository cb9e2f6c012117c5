using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using BelteVio;

namespace QuaviNex
{
	/// <summary>
	/// A parameterless instance opens no port until is50309Compatible is set, which reinitializes
	/// the port.
	/// </summary>
	public class DataMateDAQ
	{
		SerialPort serialPort = new SerialPort();

		ASCIIEncoding encoder = new ASCIIEncoding();

		private bool mIs50309 = true;

		/// <summary>
		/// Indicates whether or not this library is operating in Blastware mode for connection testing and ping.
		/// Setting this value reinitializes and reopens the port.
		/// </summary>
		public bool is50309Compatible {
			get
			{
				return mIs50309;
			}
			set
			{
				mIs50309 = value;
				// Changing the mode always closes and reopens the port with the new line settings.
				initializePort();
			}
		}


		/// <summary>
		/// Sets and gets the comm port this instance binds itself to. 
		/// Setting this value closes the port if it is open.
		/// </summary>
		public string CommPortName
		{
			get { return serialPort.PortName; }
			set
			{
				if (serialPort.IsOpen)
					serialPort.Close();
				// The port is left closed after renaming and is reopened only by initializePort.
				serialPort.PortName = value;
			}
		}
		public enum Units
		{
			English,
			Metric,
			Volts
		}

		public DataMateDAQ()
		{
		}
		public DataMateDAQ(string comPortName)
		{
			serialPort.PortName = comPortName;
			initializePort();
		}
		private void initializePort()
		{
			if (serialPort.IsOpen)
				serialPort.Close();

			// The legacy mode uses 4800 baud, even parity and 7 data bits, and the other mode 9600
			// baud, no parity and 8 data bits; both modes share the stop bit, encoding, terminator
			// and timeout set below.
			if (is50309Compatible)
			{
				serialPort.BaudRate = 4800;
				serialPort.Parity = Parity.Even;
				serialPort.DataBits = 7;
			}
			else
			{
				serialPort.BaudRate = 9600;
				serialPort.Parity = Parity.None;
				serialPort.DataBits = 8;
			}
			serialPort.StopBits = StopBits.One;
			serialPort.Encoding = new ASCIIEncoding();
			// Replies end in a carriage return, so ReadLine waits for "\r"; with a 100 ms timeout,
			// a slow or silent instrument makes the read throw.
			serialPort.NewLine = "\r";
			serialPort.ReadTimeout = 100;
			// Open throws if the port name is unset or the port is in use; the setter of
			// is50309Compatible calls this method too.
			serialPort.Open();
		}
		/// <summary>
		/// Get the current reading from probe A.
		/// Value returned will be in current prescaled units. 
		/// </summary>
		/// <returns>Current reading from probe A</returns>
		public int readA()
		{
			// 999999 is returned when the write or read throws, since the catch swallows it, or
			// when the reply does not parse.
			int value1 = 999999; ;
			try
			{
				serialPort.Write("A");
				// The first byte after "A" is read and discarded before the line is parsed; the
				// value is taken only from the text that follows it up to the carriage return.
				serialPort.ReadByte();
				if (!int.TryParse(serialPort.ReadLine().Trim(), out value1))
					value1 = 999999;


			}
			catch { }
			return value1;
		}
		/// <summary>
		/// Get the current reading from probe B.
		/// Value returned will be in current prescaled units. 
		/// </summary>
		/// <returns>Current reading from probe B</returns>
		public int readB()
		{
			int value1 = 999999;
			try
			{
				serialPort.Write("B");
				serialPort.ReadByte();
				if (!int.TryParse(serialPort.ReadLine().Trim(), out value1))
					value1 = 999999;

			}
			catch { }
			return value1;
		}
		/// <summary>
		/// Sets the prescaled unit for Probe A and Probe B as english, metric, or volts. 
		/// Call will throw exception with Blastware compatibility mode enabled. 
		/// </summary>
		/// <param name="unit"></param>
		public void setPrescale(Units unit)
		{
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");
			// Any unit other than English or Metric, including Volts, sends "V".
			String command = "V";
			if (unit == Units.English)
				command = "E";
			if (unit == Units.Metric)
				command = "M";
			try
			{
				serialPort.Write(command);

			}
			catch { }



		}
		/// <summary>
		/// Gets the current reading from the specified channel.
		/// Values range from 1-8.
		/// Throws exceptions in Blastware compatibility mode or when passed an illegal value.
		/// Return will be in volts.
		/// </summary>
		/// <param name="channel"></param>
		/// <returns>Current reading from channel given as a parameter in volts</returns>
		public double readADVolts(int channel)
		{
			double returnValue = 999999;
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");
			// Only channels 1 to 8 are accepted; the channel is sent as its decimal digit.
			if (channel < 1 || channel > 8)
				throw new IndexOutOfRangeException();
			try
			{
				serialPort.Write("" + channel);
				// Unlike readA and readB, these commands read the reply line directly with no
				// leading byte skipped.
				if (!double.TryParse(serialPort.ReadLine().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out returnValue))
					returnValue = 999999;


			}
			catch { }
			return returnValue;
		}
		/// <summary>
		/// Gets the current reading from probe A in centimeters/second.
		/// Value returned will be in centimeters/secon. 
		/// </summary>
		/// <returns>Current reading from probe A</returns>
		public double readAMetric()
		{
			double returnValue = 999999;
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");

			try
			{
				serialPort.Write("R");
				if (!double.TryParse(serialPort.ReadLine().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out returnValue))
					returnValue = 999999;

			}
			catch { }
			return returnValue;
		}
		/// <summary>
		/// Gets the current reading from probe B in centimeters/second.
		/// Value returned will be in centimeters/secon. 
		/// </summary>
		/// <returns>Current reading from probe B</returns>
		public double readBMetric()
		{
			double returnValue = 999999;
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");
			try
			{
				serialPort.Write("S");
				if (!double.TryParse(serialPort.ReadLine().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out returnValue))
					returnValue = 999999;

			}
			catch { }
			return returnValue;
		}
		/// <summary>
		/// Gets the current reading from probe A in inches/second.
		/// Value returned will be in inches/second.
		/// </summary>
		/// <returns>Current reading from probe A</returns>
		public double readAEnglish()
		{
			double returnValue = 999999;
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");
			try
			{
				serialPort.Write("P");
				if (!double.TryParse(serialPort.ReadLine().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out returnValue))
					returnValue = 999999;

			}
			catch { }
			return returnValue;
		}
		/// <summary>
		/// Gets the current reading from probe B in inches/second.
		/// Value returned will be in inches/second.
		/// </summary>
		/// <returns>Current reading from probe B</returns>
		public double readBEnglish()
		{
			double returnValue = 999999;
			if (is50309Compatible)
				throw new InvalidOperationException("Invalid usage in 50309 compatibility mode.");
			try
			{
				serialPort.Write("Q");
				if (!double.TryParse(serialPort.ReadLine().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out returnValue))
					returnValue = 999999;

			}
			catch { }
			return returnValue;
		}
	}
}

namespace QuaviNex {
    internal static class DMCommands {
        internal static string GetSurveyList = "d";
        internal static string GetSurvey = "s";
        internal static string PutSurvey = "r";
        internal static string DeleteSurvey = "e";
        internal static string GetInstallationList = "a";
        internal static string PutInstallationList = "b";
        internal static string TM = "t";
        internal static string SEND_VERSION = "V";
        internal static string EXIT = "x";
        internal static string TECH = "T";
        internal static string OWERWRITE = "W";
        internal static string NO_PC_RESPONSE = "\0";
        internal static string RESET_DM = "R";
        internal static string ERASE_DM = "M";
        internal static string CONFIRM_RESET = "Y";
    }

}
