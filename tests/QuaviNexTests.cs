/*
 * Runs the DataMateDAQ and YModemComm classes against a Python device script, reached over a
 * pseudo-terminal pair that socat creates, and checks CalcCRC on its own. Each test builds a
 * StandIn, which starts socat and then the script on the device end of the link. The test then
 * drives the class under test through the other end and disposes the StandIn, which stops both
 * processes. The script's mode argument ("readout" or "logger") and its key=value pairs set the
 * replies the DAQ tests read back.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using QuaviNex;
using Xunit;

namespace SyviRixPlus.Tests
{
    public class QuaviNexTests
    {
        /// <summary>
        /// The folder of the test assembly; the sample data is looked up under it.
        /// </summary>
        static readonly string TestFolder = Path.GetDirectoryName(typeof(QuaviNexTests).Assembly.Location);
        static readonly string LoggerFolder = Path.Combine(TestFolder, "data", "logger");

        /// <summary>The device stand-in (stubs/serial/device.py) on a socat pty pair.</summary>
        sealed class StandIn : IDisposable
        {
            readonly Process socat, device;
            public readonly string Port;
            readonly string devicePort;

            public StandIn(string mode, string arguments)
            {
                // A GUID in the link names keeps concurrent StandIns from sharing a path.
                string name = Path.Combine(Path.GetTempPath(), "quavinex" + Guid.NewGuid().ToString("N"));
                Port = name + "-pc";
                devicePort = name + "-dev";
                // socat joins two raw, echo-less ptys and links them at Port (the side the code
                // under test opens) and devicePort (the side the script opens).
                socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + devicePort) { UseShellExecute = false });
                // Polls up to 100 times at 50 ms, about 5 s, for both links to appear; after that
                // it goes on without them.
                for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(devicePort)); i++)
                    Thread.Sleep(50);
                string dir = TestFolder;
                // Climbs parent directories from the assembly folder until one holds
                // stubs/serial/device.py.
                while (!File.Exists(Path.Combine(dir, "stubs", "serial", "device.py")))
                    dir = Path.GetDirectoryName(dir);
                // The script gets, in order, its mode, the device-side pty and the caller's
                // arguments.
                var info = new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "serial", "device.py") + "\" " + mode + " " + devicePort + " " + arguments);
                info.UseShellExecute = false;
                info.RedirectStandardError = true;
                var opened = new ManualResetEvent(false);
                device = new Process { StartInfo = info };
                // Any stderr line releases the wait below, so the constructor returns once the
                // script reports its port.
                device.ErrorDataReceived += (sender, e) => opened.Set();   // "device: ... on <port>"
                device.Start();
                device.BeginErrorReadLine();
                // The wait's result is ignored: after 5 s the test goes on and fails in its own
                // asserts if the script never opened.
                opened.WaitOne(5000);
            }

            public void Dispose()
            {
                // Killing the script before socat, then waiting for both, frees the ptys before
                // their links are deleted.
                device.Kill();
                socat.Kill();
                device.WaitForExit();
                socat.WaitForExit();
                File.Delete(Port);
                File.Delete(devicePort);
            }
        }

        [Fact]
        public void DataMateDAQReadsProbesAndChannels()
        {
            // The thread culture is saved so it can be restored in the finally block, whatever the
            // asserts do.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A comma-decimal culture: the readout's replies are read as the device writes them.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Replies: A and B are raw probe counts, R/S metric, P/Q English, channel 3 gives
                // 2.5, channel 4 is absent and channel 5's "2.5.1" cannot be parsed.
                using (var device = new StandIn("readout", "A=1234 B=-567 R=3.25 S=-1.44 P=1.28 Q=-0.57 3=2.5 5=2.5.1"))
                {
                    // The prescale is set to Metric before the first read.
                    var daq = new DataMateDAQ { CommPortName = device.Port, is50309Compatible = false };
                    daq.setPrescale(DataMateDAQ.Units.Metric);
                    Assert.Equal(1234, daq.readA());
                    Assert.Equal(-567, daq.readB());
                    Assert.Equal(3.25, daq.readAMetric());
                    Assert.Equal(-1.44, daq.readBMetric());
                    Assert.Equal(1.28, daq.readAEnglish());
                    Assert.Equal(-0.57, daq.readBEnglish());
                    Assert.Equal(2.5, daq.readADVolts(3));
                    // 999999 is what readADVolts returns when it has no usable value.
                    Assert.Equal(999999, daq.readADVolts(4));   // no answer
                    Assert.Equal(999999, daq.readADVolts(5));   // an answer that does not parse
                    // Channels 9 and 0 fall outside the range readADVolts indexes, so they throw
                    // instead of returning 999999.
                    Assert.Throws<IndexOutOfRangeException>(() => daq.readADVolts(9));
                    Assert.Throws<IndexOutOfRangeException>(() => daq.readADVolts(0));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DataMateDAQInLegacyModeReadsOnlyProbes()
        {
            // With --legacy the script still offers R, so the metric read below fails because
            // DataMateDAQ refuses it, not because a reply is missing.
            using (var device = new StandIn("readout", "--legacy A=1234 B=-567 R=3.25"))
            {
                var daq = new DataMateDAQ(device.Port);
                Assert.Equal(1234, daq.readA());
                Assert.Equal(-567, daq.readB());
                Assert.Throws<InvalidOperationException>(() => daq.readAMetric());
                Assert.Throws<InvalidOperationException>(() => daq.setPrescale(DataMateDAQ.Units.English));
            }
        }

        /// <summary>Links to the logger, sends GetSurveyList and returns the reply.</summary>
        static string GetSurveyList(string arguments)
        {
            // The logger is given the data/logger folder, quoted so spaces survive, followed by
            // the test's own options.
            using (var device = new StandIn("logger", "\"" + LoggerFolder + "\" " + arguments))
            {
                var ymodem = new YModemComm();
                ymodem.PortName = device.Port;
                try
                {
                    // The order is connect, send the command, receive the reply.
                    Assert.True(ymodem.YModemConnect());
                    Assert.True(ymodem.YModemSend(DMCommands.GetSurveyList));
                    return ymodem.YModemRecieveString();
                }
                finally
                {
                    // Disconnect runs even when an assert fails, before StandIn's Dispose kills
                    // the script.
                    ymodem.YModemDisconnect();
                }
            }
        }

        [Fact]
        public void YModemReceivesSurveyListOfSeveralBlocks()
        {
            // d.txt holds 1523 bytes: one 1024 byte block and four of 128.
            Assert.Equal(File.ReadAllText(Path.Combine(LoggerFolder, "d.txt")), GetSurveyList(""));
        }

        [Fact]
        public void YModemRecoversFromCorruptedBlock()
        {
            // The script is told to corrupt a block ("--corrupt 2"), and the text must still come
            // through unchanged.
            Assert.Equal(File.ReadAllText(Path.Combine(LoggerFolder, "d.txt")), GetSurveyList("--corrupt 2"));
        }

        [Fact]
        public void CrcOfCheckString()
        {
            // CalcCRC is private, so it is reached through reflection and called with the whole
            // buffer: offset 0, length 9.
            MethodInfo crc = typeof(YModemComm).GetMethod("CalcCRC", BindingFlags.NonPublic | BindingFlags.Instance);
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal((ushort)0x31C3, crc.Invoke(new YModemComm(), new object[] { data, 0, data.Length }));
        }
    }
}
