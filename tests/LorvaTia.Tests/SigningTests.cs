/*
 * Drives SysFun's invoice path end to end. Rule files decide whether text is an invoice.
 * SignPrinter prints the signed text to a loopback network printer, a print-to-file printer or a
 * named queue, and keeps backups that ReprintForm later searches. Rule and layout files go next to
 * the application as R<model>.xml and F<model>.xml under a random model name, and are deleted
 * afterwards. SysParam values are static and shared by the whole process, so each test that
 * changes them saves them first and restores them in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using LorvaTia.SysProfile;
using Xunit;

namespace LorvaTia.Tests
{
    public class SigningTests
    {
        /// <summary>
        /// A 40-character signature value; the printed sign line and the e-text record both carry
        /// it unchanged.
        /// </summary>
        private const string Sign40 = "0123456789ABCDEF0123456789ABCDEF01234567";

        /// <summary>
        /// A network POS printer on 127.0.0.1: the text of everything printed to it, once the
        /// printer connection closes.
        /// </summary>
        private static Task<string> Listen(TcpListener listener)
        {
            return Task.Run(() =>
            {
                // Only one connection is accepted per call, so every print that is expected to
                // reach the printer needs its own Listen started before it.
                using (TcpClient client = listener.AcceptTcpClient())
                using (MemoryStream all = new MemoryStream())
                {
                    client.GetStream().CopyTo(all);
                    return Encoding.Default.GetString(all.ToArray());
                }
            });
        }

        private static POS NetworkPrinter(TcpListener listener)
        {
            return new POS
            {
                PrinterType = "NETWORK",
                PrinterName = "NETWORK",
                PrinterPort = "127.0.0.1",
                PrinterBaute = ((IPEndPoint)listener.LocalEndpoint).Port.ToString()
            };
        }

        private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void AnInvoiceIsRecognisedOrRefusedByItsRule()
        {
            // The random model name makes R<model>.xml unique, so Fetch_RegRule reads only the
            // five rules written here.
            string model = "T" + Path.GetRandomFileName().Replace(".", "");
            string file = SysFun.getAppCurr() + "\\R" + model + ".xml";
            try
            {
                Profile rules = new Xml(file);
                rules.SetValue("Rule", "Count", 5);
                rules.SetValue("Rule", "Rule_1", "110");
                rules.SetValue("Rule", "RuleValue_1", "INVOICE|RECEIPT");
                rules.SetValue("Rule", "Rule_2", "111");
                rules.SetValue("Rule", "RuleValue_2", "TOTAL|12");
                rules.SetValue("Rule", "Rule_3", "112");
                rules.SetValue("Rule", "RuleValue_3", "VAT|8");
                rules.SetValue("Rule", "Rule_4", "115");
                rules.SetValue("Rule", "RuleValue_4", "PROFORMA");
                rules.SetValue("Rule", "Rule_5", "114");
                rules.SetValue("Rule", "RuleValue_5", "TABLE 5|Kitchen");
                RecRule rule = SysFun.Fetch_RegRule(model);
                FmuDriver fmu = new FmuDriver { Printer1 = new POS { PrinterName = "NETWORK", PrinterType = "NETWORK" } };

                Assert.True(SysFun.IsInvoice(ref rule, "RECEIPT 17\r\nTOTAL   1.234,50\r\nVAT 12.30\r\n", ref fmu));
                Assert.Equal(1234.50m, rule.myTotal);
                Assert.Equal(12.30m, rule.myGst);
                Assert.Equal("NETWORK", fmu.Printer1.PrinterName);

                // Each of these text samples is refused for one reason: no INVOICE or RECEIPT
                // word, the PROFORMA word of rule 115 present, no TOTAL line, or a TOTAL that is
                // not a number.
                Assert.False(SysFun.IsInvoice(ref rule, "ORDER 17\r\nTOTAL 5,00\r\nVAT 1,00\r\n", ref fmu));
                Assert.False(SysFun.IsInvoice(ref rule, "INVOICE PROFORMA\r\nTOTAL 5,00\r\nVAT 1,00\r\n", ref fmu));
                Assert.False(SysFun.IsInvoice(ref rule, "INVOICE 18\r\nVAT 1,00\r\n", ref fmu));
                Assert.False(SysFun.IsInvoice(ref rule, "INVOICE 18\r\nTOTAL five\r\nVAT 1,00\r\n", ref fmu));

                // Rule 114 matches TABLE 5 in the text and renames Printer1 to Kitchen; the change
                // is visible through fmu after the call.
                Assert.True(SysFun.IsInvoice(ref rule, "INVOICE 19 TABLE 5\r\nTOTAL 5,00\r\nVAT 1,00\r\n", ref fmu));
                Assert.Equal("Kitchen", fmu.Printer1.PrinterName);

                // A rule fetched for an empty model name accepts any text as an invoice.
                RecRule none = SysFun.Fetch_RegRule("");
                Assert.True(SysFun.IsInvoice(ref none, "anything", ref fmu));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ASignedInvoiceReachesTheNetworkPrinterWithItsSignatureAndLeavesItsBackups()
        {
            string model = "T" + Path.GetRandomFileName().Replace(".", "");
            // The layout file supplies the labels Fetch_EText reads: Editortaxcode AFM: and NETA
            // NET A. Both labels appear in the invoice text below.
            string layoutFile = SysFun.getAppCurr() + "\\F" + model + ".xml";
            string[] roots = { TempFolder(), TempFolder(), TempFolder(), TempFolder() };
            string invoiceFolder = TempFolder();
            string[] saved = { SysParam.BackupPosition1, SysParam.BackupPosition2, SysParam.BackupEPosition1, SysParam.BackupEPosition2 };
            bool savedEText = SysParam.gbCreateEText;
            EText savedLayout = SysParam.gNoramlDefaultEtext;
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SysParam.BackupPosition1 = roots[0];
                SysParam.BackupPosition2 = roots[1];
                SysParam.BackupEPosition1 = roots[2];
                SysParam.BackupEPosition2 = roots[3];
                // With gbCreateEText on, SignPrinter also writes the _e.txt record into the two
                // BackupEPosition roots that are checked at the end.
                SysParam.gbCreateEText = true;
                Profile layout = new Xml(layoutFile);
                layout.SetValue("EText", "Editortaxcode", "AFM:");
                layout.SetValue("EText", "NETA", "NET A");
                SysParam.gNoramlDefaultEtext = SysFun.Fetch_EText(model);

                string text = "INVOICE 17\r\nAFM:123456789\r\nNET A  10,00\r\nTOTAL 12,40\r\n";
                string invoicePath = Path.Combine(invoiceFolder, "inv.txt");
                File.WriteAllText(invoicePath, text);
                Invoice invoice = new Invoice { InvoicePath = invoicePath, InvoiceNote = text, InvoiceType = "TXT", DefaultEncoding = Encoding.Default };
                FmuDriver fmu = new FmuDriver { Printer1 = NetworkPrinter(listener), Printer2 = new POS { PrinterName = "N/A", PrinterType = "N/A" } };
                // As the device answers "S": progressive, daily, ddMMyy, HHmmss, signature, serial, next Z.
                Signature sign = new Signature("123", "1", "150324", "093000", Sign40, "ABC12345678", "42", "41");
                Task<string> printed = Listen(listener);

                SysFun.SignPrinter(sign, "", invoice, fmu, null, false, false, true);

                // Worked sign line from the Signature above: the 40-character sign, daily 1 padded
                // to 0001, progressive 123 padded to 00000123, then date 150324 with time 093000
                // as 2403150930 (yyMMddHHmm, seconds dropped), then the serial.
                string signLine = Sign40 + " 0001 00000123 2403150930 ABC12345678";
                Assert.True(printed.Wait(5000));
                // The sign line follows the invoice text directly, and the text arrives unchanged
                // before it.
                Assert.Contains(text + signLine + "\r\n", printed.Result);
                Assert.True(File.Exists(invoicePath));

                foreach (string root in new string[] { roots[0], roots[1] })
                {
                    // Get_SlipSignature: day folders "20*" of the device, first slip "...0001_b.txt",
                    // slip number in the third field.
                    string[] days = Directory.GetDirectories(Path.Combine(root, "ABC12345678"), "20*");
                    // Both plain backup roots get a folder per device serial, and under it a day
                    // folder named yyyyMMdd from sign date 150324, here 20240315.
                    Assert.Equal(new string[] { Path.Combine(root, "ABC12345678", "20240315") }, days);
                    string[] slips = Directory.GetFiles(days[0], "ABC12345678*0001_b.txt");
                    Assert.Single(slips);
                    Assert.Equal(signLine, File.ReadAllText(slips[0]).Trim());
                    Assert.Equal(123, int.Parse(File.ReadAllText(slips[0]).Split(' ')[2]));
                    // The refeed recovery: <serial>*<next Z>????_a.txt holds the text signed.
                    string[] signedText = Directory.GetFiles(days[0], "ABC12345678*0042????_a.txt");
                    // The _a and _b files share one stem, so one is found from the other by
                    // swapping the suffix.
                    Assert.Equal(new string[] { slips[0].Replace("_b.txt", "_a.txt") }, signedText);
                    Assert.Equal(text, File.ReadAllText(signedText[0]));
                }
                foreach (string root in new string[] { roots[2], roots[3] })
                {
                    // The e-text name is the serial, the sign date as yyMMdd, next Z 42 padded to
                    // 0042, daily 0001, then _e.txt.
                    string eFile = Path.Combine(root, "ABC12345678", "20240315", "ABC12345678240315" + "00420001_e.txt");
                    // Semicolon-separated record: the number after AFM: in the text, the serial,
                    // date and time as yyyyMMddHHmm, the daily and progressive numbers, the NET A
                    // amount 10,00 as printed, and the signature last.
                    Assert.Equal("123456789;;ABC12345678;;202403150930;1;123;;;;10,00;;;;;;;;;" + Sign40, File.ReadAllText(eFile));
                }
            }
            finally
            {
                listener.Stop();
                SysParam.BackupPosition1 = saved[0];
                SysParam.BackupPosition2 = saved[1];
                SysParam.BackupEPosition1 = saved[2];
                SysParam.BackupEPosition2 = saved[3];
                SysParam.gbCreateEText = savedEText;
                SysParam.gNoramlDefaultEtext = savedLayout;
                File.Delete(layoutFile);
                foreach (string root in roots)
                {
                    Directory.Delete(root, true);
                }
                Directory.Delete(invoiceFolder, true);
            }
        }

        [Fact]
        public void CopiesGoToTheirPrintersWithTheirNotesAndADemoInvoiceIsRemovedOncePrinted()
        {
            string invoiceFolder = TempFolder();
            string fileFolder = TempFolder();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                string text = "INVOICE 17\r\nTOTAL 12,40\r\n";
                string invoicePath = Path.Combine(invoiceFolder, "inv.txt");
                File.WriteAllText(invoicePath, text);
                // Each CopiesPrinter pairs a note printed above the copy with a printer name.
                // NETWORK matches Printer1 and Office matches Printer2, which prints to a file in
                // fileFolder.
                List<CopiesPrinter> copies = new List<CopiesPrinter> { new CopiesPrinter("COPY KITCHEN", "NETWORK"), new CopiesPrinter("COPY OFFICE", "Office") };
                FmuDriver fmu = new FmuDriver
                {
                    Printer1 = NetworkPrinter(listener),
                    Printer2 = new POS { PrinterName = "Office", PrinterType = "Office", PrintToFile = true, PrintToFileFolder = fileFolder, PrintFormat = 1 },
                    EnableCopies = true,
                    CopiesNum = 2,
                    CopiesPrinterList = copies
                };

                Assert.Null(SysFun.Get_CopiesPrinter(invoicePath, copies, true));
                List<string> files = new List<string>();
                // Copy_CopiesFile writes one copy file per CopiesPrinter, two here, and lists
                // their paths in files in the same order as copies. Get_CopiesPrinter returns null
                // for the original, and also for a copy when its last argument is false.
                SysFun.Copy_CopiesFile(invoicePath, copies, true, ref files);
                Assert.Equal(2, files.Count);
                Assert.Null(SysFun.Get_CopiesPrinter(files[0], copies, false));

                // A demo Signature: DEMO as the daily number and an X-filled sign. Its time has
                // four digits, 0930, and still prints as 2403150930.
                Signature demo = new Signature { DailySignNumber = "DEMO", Sign = "".PadRight(40, 'X'), SignDate = "150324", SignTime = "0930", DeviceSerialNumber = "ABC12345678" };
                string[] printed = new string[2];
                for (int i = 0; i < 2; i++)
                {
                    CopiesPrinter? copy = SysFun.Get_CopiesPrinter(files[i], copies, true);
                    Assert.Equal(copies[i], copy.Value);
                    Invoice invoice = new Invoice { InvoicePath = files[i], InvoiceNote = File.ReadAllText(files[i]), DefaultEncoding = Encoding.Default, CopyNote = copy.Value.CopyNote, CopyPrinter = copy.Value.CopyPrinter };
                    // Only the first copy goes to the network listener; the second goes to
                    // Printer2's file, read after the loop.
                    Task<string> network = i == 0 ? Listen(listener) : null;
                    SysFun.SignPrinter(demo, "", invoice, fmu, null, false, false, false);
                    if (network != null)
                    {
                        Assert.True(network.Wait(5000));
                        printed[i] = network.Result;
                    }
                    // Each demo-signed copy is removed once printed, whether it went to the
                    // network or to a file.
                    Assert.False(File.Exists(files[i]));
                }
                printed[1] = File.ReadAllText(Path.Combine(fileFolder, "inv_COPY2.txt"));

                // Both outputs start with the copy note and then the invoice text. The file
                // printer, set to PrintFormat 1, puts DEMO on the line after the sign; the network
                // printer keeps it on the sign line.
                Assert.Contains("COPY KITCHEN\r\n" + text + "".PadRight(40, 'X') + " DEMO ", printed[0]);
                Assert.EndsWith(" 2403150930 ABC12345678\r\n", printed[0]);
                Assert.StartsWith("COPY OFFICE\r\n" + text + "".PadRight(40, 'X') + "\r\nDEMO ", printed[1]);
                Assert.EndsWith(" 2403150930 ABC12345678\r\n", printed[1]);
                // The original invoice stays, and no subfolder is left in its folder.
                Assert.True(File.Exists(invoicePath));
                Assert.Empty(Directory.GetDirectories(invoiceFolder));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(invoiceFolder, true);
                Directory.Delete(fileFolder, true);
            }
        }

        /// <summary>
        /// A printer by name: the CUPS queue PDF of stubs/printer.sh, which writes each job into
        /// ~/PDF; pdftotext reads the text back. Mono prints the page's hundredths of an inch as
        /// points, so the signature line fits on the page at 8 pt.
        /// </summary>
        [Fact]
        public void AnInvoiceForAPrinterByNameComesOutOfItsQueueWithItsSignature()
        {
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            string invoiceFolder = TempFolder();
            // Taken one second early, so a PDF written during this test passes the LastWriteTime
            // check even with coarse timestamps. Older PDFs in the folder are ignored.
            DateTime start = DateTime.Now.AddSeconds(-1);
            try
            {
                string text = "INVOICE 17\r\nTOTAL 12,40\r\n";
                string invoicePath = Path.Combine(invoiceFolder, "inv.txt");
                File.WriteAllText(invoicePath, text);
                Invoice invoice = new Invoice { InvoicePath = invoicePath, InvoiceNote = text, DefaultEncoding = Encoding.Default };
                FmuDriver fmu = new FmuDriver { Printer1 = new POS { PrinterName = "PDF", PrinterType = "PDF" }, Printer2 = new POS { PrinterName = "N/A", PrinterType = "N/A" }, InvoiceFont1 = new Font("Arial", 8f) };

                SysFun.SignPrinter(new Signature("123", "1", "150324", "093000", Sign40, "ABC12345678", "42", "41"), "", invoice, fmu, null, false, false, false);

                string pdf = null;
                // The queue writes the PDF some time after SignPrinter returns. The loop polls
                // every 300 ms for up to 100 tries, about 30 seconds.
                for (int i = 0; (i < 100) && (pdf == null); i++)
                {
                    System.Threading.Thread.Sleep(300);
                    pdf = Directory.Exists(output) ? Directory.GetFiles(output, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) >= start) : null;
                }
                Assert.NotNull(pdf);
                // With -layout and - as output, pdftotext writes the page text to standard output
                // and keeps the sign line on one line for the Contains check.
                Process reader = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                string printed = reader.StandardOutput.ReadToEnd();
                reader.WaitForExit();
                File.Delete(pdf);
                Assert.Contains("TOTAL 12,40", printed);
                Assert.Contains(Sign40 + " 0001 00000123 2403150930 ABC12345678", printed);
            }
            finally
            {
                Directory.Delete(invoiceFolder, true);
            }
        }

        [Fact]
        public void ReprintFindsASignedDocumentInTheBackupsAndPrintsItAgainWithItsSignature()
        {
            string root = TempFolder();
            string savedRoot = SysParam.BackupPosition1;
            string savedSecond = SysParam.BackupPosition2;
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SysParam.BackupPosition1 = root;
                // An empty second root keeps every backup under root alone. The final count relies
                // on that: one signed document leaves exactly its _a and _b files there.
                SysParam.BackupPosition2 = "";
                string text = "INVOICE 17\r\nTOTAL 12,40\r\n";
                Invoice invoice = new Invoice { InvoicePath = Path.Combine(root, "inv.txt"), InvoiceNote = text, DefaultEncoding = Encoding.Default };
                FmuDriver fmu = new FmuDriver { Printer1 = NetworkPrinter(listener), Printer2 = new POS { PrinterName = "N/A", PrinterType = "N/A" } };
                Task<string> first = Listen(listener);
                // This first print both reaches the listener and writes the backups that the
                // reprint form searches.
                SysFun.SignPrinter(new Signature("123", "1", "150324", "093000", Sign40, "ABC12345678", "42", "41"), "", invoice, fmu, null, false, false, true);
                Assert.True(first.Wait(5000));

                using (ReprintForm form = new ReprintForm())
                {
                    form.myFmuDriver = fmu;
                    // DatePicker, FileListBox and both click handlers are private, so reflection
                    // drives the form without showing it. The date selects the 20240315 folder
                    // written for sign date 150324.
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    ((DateTimePicker)typeof(ReprintForm).GetField("DatePicker", flags).GetValue(form)).Value = new DateTime(2024, 3, 15);
                    typeof(ReprintForm).GetMethod("QueryButton_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                    ListBox files = (ListBox)typeof(ReprintForm).GetField("FileListBox", flags).GetValue(form);
                    // Only the _a file, which holds the signed text, is listed: serial, date
                    // yyMMdd, next Z 0042, daily 0001.
                    Assert.Equal(new object[] { "ABC1234567824031500420001_a.txt" }, files.Items.Cast<object>().ToArray());
                    files.SelectedIndex = 0;
                    Task<string> again = Listen(listener);
                    typeof(ReprintForm).GetMethod("PrintButton_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.True(again.Wait(5000));
                    // The reprint sends the same text as the first print, sign line included.
                    Assert.Equal(first.Result, again.Result);
                }
                // Reprinting adds no backup; the day folder still holds only the _a and _b files.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(root, "ABC12345678", "20240315")).Length);
            }
            finally
            {
                listener.Stop();
                SysParam.BackupPosition1 = savedRoot;
                SysParam.BackupPosition2 = savedSecond;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AMultiInvoiceFileIsSplitIntoOneFilePerInvoice()
        {
            string folder = TempFolder();
            bool savedEnable = SysParam.EnableMultiInvoice;
            string savedSplit = SysParam.MultiInvoicesSplitText;
            try
            {
                SysParam.EnableMultiInvoice = true;
                // The marker line that separates invoices inside one file when EnableMultiInvoice
                // is on.
                SysParam.MultiInvoicesSplitText = "=====CUT=====";
                string many = Path.Combine(folder, "many.txt");
                File.WriteAllText(many, "INVOICE 1\r\n=====CUT=====\r\nINVOICE 2\r\n=====CUT=====\r\nINVOICE 3\r\n=====CUT=====\r\n");
                string single = Path.Combine(folder, "single.txt");
                File.WriteAllText(single, "INVOICE 4\r\n");

                // With the second argument true, the file is left whole and false comes back. A
                // file without the marker also gives false. Only the marked file with false is
                // split, and that call returns true.
                Assert.False(SysFun.ChannelMutiInvoices(many, true));
                Assert.False(SysFun.ChannelMutiInvoices(single, false));
                Assert.True(SysFun.ChannelMutiInvoices(many, false));

                // After the split the source file is gone, and each part is written as
                // <name>_<n>.txt with its own trailing CRLF. The trailing marker adds no empty
                // part, so four files remain: three parts plus the untouched single.txt.
                Assert.False(File.Exists(many));
                Assert.Equal("INVOICE 1\r\n", File.ReadAllText(Path.Combine(folder, "many_1.txt")));
                Assert.Equal("INVOICE 2\r\n", File.ReadAllText(Path.Combine(folder, "many_2.txt")));
                Assert.Equal("INVOICE 3\r\n", File.ReadAllText(Path.Combine(folder, "many_3.txt")));
                Assert.Equal(4, Directory.GetFiles(folder).Length);
            }
            finally
            {
                SysParam.EnableMultiInvoice = savedEnable;
                SysParam.MultiInvoicesSplitText = savedSplit;
                Directory.Delete(folder, true);
            }
        }
    }
}
