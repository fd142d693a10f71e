/*
 * The tests call FmuPrinter.ReceiveFlag with an address, a command, a ref object and a flag, and
 * expect an empty string back on success. The ref object carries input in, such as receipt text,
 * and the command's result out: a status string, a Signature, a SummaryStatusInfo or true. Each
 * UDP test starts its own Device on port 24222 and disposes it at the end. The serial test needs
 * no device, because it checks private members of Mycom and ComFmuPrinter by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using FmuDevice;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// FmuPrinter's UDP jobs against the device stand-in on 127.0.0.1:24222.
    /// </summary>
    public class FmuDeviceTests
    {
        [Fact]
        public void StatusAndVersionAreReadFromTheDevice()
        {
            using (Device device = new Device(24222))
            {
                device.Start();
                FmuPrinter printer = new FmuPrinter();
                object status = null;
                // STATUS returns one slash-separated string. A new device gives 17 fields, and the
                // first one is "00".
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "STATUS", ref status, false));
                string[] fields = status.ToString().Split('/');
                Assert.Equal(17, fields.Length);
                Assert.Equal("00", fields[0]);

                object version = null;
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "VERSION", ref version, false));
                Assert.StartsWith("\\FmuDevice\\", version.ToString());
            }
        }

        [Fact]
        public void EachSignatureAdvancesTheCounters()
        {
            using (Device device = new Device(24222))
            {
                device.Start();
                FmuPrinter printer = new FmuPrinter();
                // The receipt text goes in through the ref object, and a Signature comes back out
                // in its place.
                object first = "RECEIPT 1\r\nTOTAL 1,00\r\n";
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "S", ref first, true));
                object second = "RECEIPT 2\r\nTOTAL 2,00\r\n";
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "S", ref second, true));

                Signature a = (Signature)first;
                Signature b = (Signature)second;
                // Signing twice in a row raises both the progressive number and the daily number
                // by exactly one.
                Assert.Equal(int.Parse(a.ProgressiveNumber) + 1, int.Parse(b.ProgressiveNumber));
                Assert.Equal(int.Parse(a.DailySignNumber) + 1, int.Parse(b.DailySignNumber));
                // The signature is 40 upper-case hex digits, and two different receipts must give
                // different signatures.
                Assert.Matches("^[0-9A-F]{40}$", b.Sign);
                Assert.NotEqual(a.Sign, b.Sign);
                // No Z closure has run on a new device, so the last closure is 0 and the next one
                // is 1.
                Assert.Equal("0", b.LastZClosureNumber);
                Assert.Equal("1", b.NextZNumber);
            }
        }

        [Fact]
        public void TheSerialPathLaysOutThePortSettingsAsWindowsDoesAndSendsTheTextsBytes()
        {
            // The Win32 DCB: 28 bytes, the byte size at offset 18.
            Type dcb = typeof(Mycom).GetNestedType("DCB", BindingFlags.NonPublic);
            Assert.Equal(28, Marshal.SizeOf(dcb));
            Assert.Equal(18, (int)Marshal.OffsetOf(dcb, "ByteSize"));

            // Greek letters check that the frame holds the bytes of Encoding.Default, the system's
            // ANSI code page, not UTF-8 or UTF-16.
            string text = "ΑΠΟΔΕΙΞΗ 1,00";
            byte[] frame = (byte[])typeof(ComFmuPrinter).GetMethod("Get_SignTextBlockCommand", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new object[] { text } });
            byte[] bytes = Encoding.Default.GetBytes(text);
            // Three bytes of the frame come before the text, so the text's bytes must start at
            // offset 3.
            Assert.Equal(bytes, frame.Skip(3).Take(bytes.Length));
        }

        [Fact]
        public void XReportIsPrintedWithoutClosingTheDay()
        {
            using (Device device = new Device(24222))
            {
                device.Start();
                FmuPrinter printer = new FmuPrinter();
                object report = null;
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "X", ref report, true));
                // X reports success by putting true into the ref object.
                Assert.Equal(true, report);

                object summary = null;
                // A last Z closure of 0 after the X report shows that the X report did not close
                // the day.
                Assert.Equal("", printer.ReceiveFlag("127.0.0.1", "ZZ", ref summary, true));
                Assert.Equal("0", ((SummaryStatusInfo)summary).LastZClosureNumber);
            }
        }
    }
}
