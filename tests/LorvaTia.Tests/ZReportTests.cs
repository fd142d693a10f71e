/*
 * Tests drive a device listener on a local port through FmuPrinter.ReceiveFlag requests ("S"
 * signs, "ZZ" reads the summary, "ZR" reads a closure, "DateTime" sets the clock). They then call
 * SysFun's Z report and recovery routines and check the files they write under the two backup
 * folders and the lost-Z folder. The constructor starts a new device and points SysParam's static
 * paths at a random temporary root. Dispose puts back every SysParam value the tests change and
 * deletes that root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// The Z report and the recovery of lost _b and _c files, against the device stand-in on
    /// 127.0.0.1:24222 (a fresh one per test) and temporary backup folders.
    /// </summary>
    public class ZReportTests : IDisposable
    {
        private const string Address = "127.0.0.1";
        private readonly FmuDevice.Device device;
        private readonly string root;
        private readonly string backup1;
        private readonly string backup2;
        private readonly string lostZ;
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the constructor overwrites the paths.
        /// </summary>
        private readonly string savedBackup1 = SysParam.BackupPosition1;
        private readonly string savedBackup2 = SysParam.BackupPosition2;
        private readonly string savedLostZ = SysParam.ThePrombleBackupDirectory;
        /// <summary>
        /// The constructor leaves these three flags alone, but tests set them, so they are saved
        /// for Dispose to restore.
        /// </summary>
        private readonly bool savedAfter24h = SysParam.gbPrintZafter24h;
        private readonly bool savedCheckB = SysParam.gbCheckbcfilesbeforeZ;
        private readonly bool savedCheckC = SysParam.gbCheckcfilesbeforeZ;

        public ZReportTests()
        {
            // The port must match Address so that every request reaches this device, and Start
            // must run before the first request.
            this.device = new FmuDevice.Device(24222);
            this.device.Start();
            // A random name gives each test its own root, and all three folders sit under it so
            // one recursive delete in Dispose clears them.
            this.root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            this.backup1 = Path.Combine(this.root, "abc1");
            this.backup2 = Path.Combine(this.root, "abc2");
            this.lostZ = Path.Combine(this.root, "lostz");
            Directory.CreateDirectory(this.backup1);
            Directory.CreateDirectory(this.backup2);
            Directory.CreateDirectory(this.lostZ);
            SysParam.BackupPosition1 = this.backup1;
            SysParam.BackupPosition2 = this.backup2;
            SysParam.ThePrombleBackupDirectory = this.lostZ;
        }

        public void Dispose()
        {
            this.device.Dispose();
            SysParam.BackupPosition1 = this.savedBackup1;
            SysParam.BackupPosition2 = this.savedBackup2;
            SysParam.ThePrombleBackupDirectory = this.savedLostZ;
            SysParam.gbPrintZafter24h = this.savedAfter24h;
            SysParam.gbCheckbcfilesbeforeZ = this.savedCheckB;
            SysParam.gbCheckcfilesbeforeZ = this.savedCheckC;
            // The recursive delete also removes the dated subfolders and files the tests wrote.
            Directory.Delete(this.root, true);
        }

        private static string Request(string sCase, ref object obj)
        {
            // obj carries the input in and the device's result back out, and an empty return
            // string is what the tests treat as success.
            return new FmuPrinter().ReceiveFlag(Address, sCase, ref obj, true);
        }

        private static Signature Sign(string text)
        {
            // On success the text in obj is replaced by the Signature the device returns.
            object obj = text;
            Assert.Equal("", Request("S", ref obj));
            return (Signature)obj;
        }

        private static SummaryStatusInfo Summary()
        {
            object obj = null;
            Assert.Equal("", Request("ZZ", ref obj));
            return (SummaryStatusInfo)obj;
        }

        /// <summary>
        /// The same file under the second backup folder.
        /// </summary>
        private string InBackup2(string file)
        {
            // This swaps the backup1 prefix for backup2, so the path must start with backup1:
            // root\abc1\D\x_c.txt becomes root\abc2\D\x_c.txt.
            return this.backup2 + file.Substring(this.backup1.Length);
        }

        [Fact]
        public void ZReportClosesTheDayAndLeavesItsClosureFileInBothBackups()
        {
            // One signature gives the day something to close.
            Sign("RECEIPT 1\r\nTOTAL 10,00\r\n");
            List<string> files = SysFun.PrintZReport(Address);

            SummaryStatusInfo summary = Summary();
            // After the first Z, the last closure number is 1 and the day's signature count is
            // back to 0.
            Assert.Equal("1", summary.LastZClosureNumber);
            Assert.Equal("0", summary.DialyNumberOfSignatures);
            // "1" asks for closure number 1, and obj comes back as that closure's Signature.
            object obj = "1";
            Assert.Equal("", Request("ZR", ref obj));
            Signature closure = (Signature)obj;
            // SignDate is read as ddMMyy and reordered to yyMMdd, so "AABBCC" becomes "CCBBAA".
            string day = closure.SignDate.Substring(4, 2) + closure.SignDate.Substring(2, 2) + closure.SignDate.Substring(0, 2);
            Assert.Single(files);
            // The name is the serial, then yyMMdd, then the four-digit Z number, then "_c.txt",
            // and the folder is "20" plus yyMMdd.
            Assert.Equal(closure.DeviceSerialNumber + day + "0001_c.txt", Path.GetFileName(files[0]));
            Assert.Equal("20" + day, Path.GetFileName(Path.GetDirectoryName(files[0])));
            Assert.StartsWith(closure.Sign + " ", File.ReadAllText(files[0]));
            Assert.Equal(File.ReadAllText(files[0]), File.ReadAllText(this.InBackup2(files[0])));
        }

        [Fact]
        public void ARefeedAskedForDuringASignatureClosesTheDayAndGivesTheRequestNoResult()
        {
            // With this option on, the device's refeed request during signing leads to a Z instead
            // of only being recorded.
            SysParam.gbPrintZafter24h = true;
            this.device.Refeed = true;
            object obj = "RECEIPT 1\r\n";
            try
            {
                Assert.Equal("", Request("S", ref obj));
                // The signature request succeeds but leaves obj null, and the day is closed as Z
                // 1.
                Assert.Null(obj);
                Assert.Equal("1", Summary().LastZClosureNumber);
            }
            finally
            {
                // gRefeedFmu is static and filled by the refeed, so it is cleared even when an
                // assertion fails.
                SysParam.gRefeedFmu.Clear();
            }
        }

        [Fact]
        public void AClosureFileRemovedFromTheBackupsComesBackThroughGetLostZ()
        {
            Sign("RECEIPT 1\r\n");
            string file = SysFun.PrintZReport(Address)[0];
            string text = File.ReadAllText(file);
            // When both backups are complete, nothing counts as lost.
            Assert.Empty(SysFun.GetLostZ(Address));

            // The file is removed only from backup1, and GetLostZ rewrites it at the same path
            // with the same content.
            File.Delete(file);
            List<string> files = SysFun.GetLostZ(Address);
            Assert.Equal(new List<string> { file }, files);
            Assert.Equal(text, File.ReadAllText(file));
            Assert.False(SysParam.GbAllTheZ);
        }

        [Fact]
        public void AllTheZFetchesEveryClosureIntoTheLostZFolder()
        {
            Sign("RECEIPT 1\r\n");
            string file = SysFun.PrintZReport(Address)[0];

            // GetAllTheZ writes closures into the lost-Z folder even when the backups already hold
            // them.
            List<string> files = SysFun.GetAllTheZ(Address);
            Assert.Single(files);
            Assert.StartsWith(this.lostZ, files[0]);
            Assert.Equal(Path.GetFileName(file), Path.GetFileName(files[0]));
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(files[0]));
        }

        [Fact]
        public void ASignedDocumentWhoseBFileIsRemovedComesBackThroughGetLostB()
        {
            // Two documents signed and backed up as the program does it (printed to a file).
            string printed = Path.Combine(this.root, "printed");
            Directory.CreateDirectory(printed);
            // Printer1 prints to files in the printed folder, and Printer2 is marked "N/A".
            FmuDriver fmu = new FmuDriver
            {
                Printer1 = new POS { PrinterName = "File", PrinterType = "File", PrintToFile = true, PrintToFileFolder = printed },
                Printer2 = new POS { PrinterName = "N/A", PrinterType = "N/A" }
            };
            for (int i = 1; i <= 2; i++)
            {
                string text = "RECEIPT " + i + "\r\nTOTAL 10,00\r\n";
                Invoice invoice = new Invoice { InvoicePath = Path.Combine(printed, "inv" + i + ".txt"), InvoiceNote = text, InvoiceType = "TXT", DefaultEncoding = Encoding.Default };
                // Each device signature goes through SignPrinter, which leaves a _b file in the
                // backups.
                SysFun.SignPrinter(Sign(text), "", invoice, fmu, null, false, false, true);
            }
            Assert.Empty(SysFun.GetLostB(Address));

            // The second document's file name ends in 00010002_b.txt.
            string[] bFiles = Directory.GetFiles(this.backup1, "*00010002_b.txt", SearchOption.AllDirectories);
            Assert.Single(bFiles);
            string line = File.ReadAllText(bFiles[0]);
            File.Delete(bFiles[0]);
            List<string> files = SysFun.GetLostB(Address);
            Assert.Single(files);
            Assert.Equal(Path.GetFileName(bFiles[0]), Path.GetFileName(files[0]));
            // The file is restored with its old content in backup1 and matches the copy in
            // backup2.
            Assert.Equal(line, File.ReadAllText(bFiles[0]));
            Assert.Equal(line, File.ReadAllText(this.InBackup2(bFiles[0])));
        }

        [Fact]
        public void AZForcedByThe24HourLimitFollowsItsOptionAndRecoversTheBFilesFirst()
        {
            // Both checks are on, so a Z forced by the limit first recovers the _b and _c files.
            SysParam.gbCheckbcfilesbeforeZ = true;
            SysParam.gbCheckcfilesbeforeZ = true;
            Sign("RECEIPT 1\r\n");
            // Moved 25 hours on, the device refuses to open a block (code 14), and FmuPrinter
            // asks for the Z with its remote endpoint "127.0.0.1:24222".
            object obj = DateTime.Now.AddHours(25).ToString("ddMMyy/HHmmss");
            Assert.Equal("", Request("DateTime", ref obj));

            // With this option off, the refused signature reports "DateLimit", takes no Z and sets
            // FirstRefeed.
            SysParam.gbPrintZafter24h = false;
            obj = "RECEIPT 2\r\n";
            Assert.Equal("DateLimit", Request("S", ref obj));
            Assert.Equal("0", Summary().LastZClosureNumber);
            Assert.True(SysParam.FirstRefeed);

            // With the option on, the same refusal takes Z 1 and leaves one _c file plus the first
            // document's _b file in backup1.
            SysParam.gbPrintZafter24h = true;
            obj = "RECEIPT 2\r\n";
            Assert.Equal("DateLimit", Request("S", ref obj));
            Assert.Equal("1", Summary().LastZClosureNumber);
            Assert.Single(Directory.GetFiles(this.backup1, "*0001_c.txt", SearchOption.AllDirectories));
            Assert.Single(Directory.GetFiles(this.backup1, "*00010001_b.txt", SearchOption.AllDirectories));
        }
    }
}
