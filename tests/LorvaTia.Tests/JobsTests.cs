/*
 * Each test gets a fresh instance of the class. The constructor saves SysConfig.xml to a .jobs
 * copy, makes temporary folders, and writes a config that points at them, at the device and at a
 * printer listener. It then starts both, sets SysParam.SignaturePrinter and runs the form's Load
 * handler. Dispose undoes these steps: it disposes the form, clears the static SysParam fields it
 * set, stops the listener and device, restores the saved config and deletes the folders. Request
 * and the direct calls to myNormal run one pass on the test thread, so anything that must answer
 * the driver during the pass runs on a Task or on a Forms timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using FmuDevice;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// The jobs as the main window runs them: a SysConfig.xml beside the program that points at
    /// folders of the test, at the device stand-in on 127.0.0.1 and at a network printer that the
    /// test listens for on 127.0.0.1:9100. The window loads its settings as at its start, then one
    /// Normal pass (the work timer's tick) serves the request files.
    /// </summary>
    public class JobsTests : IDisposable
    {
        /// <summary>
        /// A Windows path beside the program; the form reads its settings from this file.
        /// </summary>
        private static readonly string Config = Application.StartupPath + "\\SysConfig.xml";
        /// <summary>
        /// A random name, so each test instance gets its own folders under the temp folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Device device = new Device(24222);
        private readonly TcpListener printer = new TcpListener(IPAddress.Loopback, 9100);
        private readonly FMUMainForm form;

        public JobsTests()
        {
            // The real config is copied aside so Dispose can restore it. The overwrite flag
            // replaces a copy left behind by an aborted run.
            File.Copy(Config, Config + ".jobs", true);
            foreach (string folder in new[] { "invoices", "requests", "answers", "backup1", "backup2", "lostz", "ebackup1" })
            {
                Directory.CreateDirectory(Path.Combine(this.root, folder));
            }
            // The request and answer base names "request" and "answer" give the file names
            // request.txt and answer.txt that Request uses.
            File.WriteAllText(Config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><profile><section name=\"SysConfig\">"
                + Entry("Language", "EN") + Entry("mode", "Disabled")
                + Entry("Fmu1_InvoiceDirectory", this.Folder("invoices")) + Entry("Fmu1_SignPrinterCount", "1")
                + Entry("Fmu1_SignPrinter_1_interface", "127.0.0.1")
                + Entry("Fmu1_Printer1", "NETWORK") + Entry("Fmu1_PrinterIP1", "127.0.0.1")
                + Entry("Fmu1_RequestDirectory", this.Folder("requests")) + Entry("Fmu1_Request", "request")
                + Entry("Fmu1_AnswerDirectory", this.Folder("answers")) + Entry("Fmu1_Answer", "answer")
                + Entry("BackupDirectory1", this.Folder("backup1")) + Entry("BackupDirectory2", this.Folder("backup2"))
                + Entry("ThelostZbackuppath", this.Folder("lostz"))
                + "</section></profile>");
            // The messages compared in these tests are the English ones.
            mylanguage.Set_Language("EN");
            this.device.Start();
            this.printer.Start();
            // A list with one device. Some tests add a second address to it, so Dispose sets it
            // back to null.
            SysParam.SignaturePrinter = new List<string> { "127.0.0.1" };
            this.form = new FMUMainForm(null);
            // The form is never shown here, so its Load handler is invoked directly to read the
            // settings, as it would at start.
            this.Call("FMUMainForm_Load", null, EventArgs.Empty);
        }

        public void Dispose()
        {
            this.form.Dispose();
            // These statics outlive the form, and clearing them keeps the next test's form from
            // seeing this one's.
            SysParam.gFmuForm = null;
            SysParam.MyDataGridView = null;
            SysParam.SignaturePrinter = null;
            this.printer.Stop();
            this.device.Dispose();
            File.Copy(Config + ".jobs", Config, true);
            File.Delete(Config + ".jobs");
            Directory.Delete(this.root, true);
        }

        private static string Entry(string name, string value)
        {
            // The value goes into the XML as it is, with no escaping, so it must not contain
            // markup characters such as < or &.
            return "<entry name=\"" + name + "\">" + value + "</entry>";
        }

        private string Folder(string name)
        {
            return Path.Combine(this.root, name);
        }

        private void Call(string name, params object[] args)
        {
            // An exception inside the invoked method comes back wrapped in a
            // TargetInvocationException.
            typeof(FMUMainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, args);
        }

        /// <summary>
        /// Puts a request file, runs one Normal pass and returns the lines of the answer file.
        /// </summary>
        private string[] Request(string text)
        {
            File.WriteAllText(Path.Combine(this.Folder("requests"), "request.txt"), text);
            this.Call("myNormal", true);
            // The pass consumes the request file, so its absence shows that the request was
            // served.
            Assert.False(File.Exists(Path.Combine(this.Folder("requests"), "request.txt")));
            return File.ReadAllLines(Path.Combine(this.Folder("answers"), "answer.txt"));
        }

        [Fact]
        public void AnInvoiceRequestIsSignedAnsweredPrintedAndBackedUp()
        {
            File.WriteAllText(Path.Combine(this.Folder("invoices"), "invoice.txt"), "SHOP\r\nTOTAL 10.00\r\n");
            // myNormal blocks the test thread, so the printer connection is accepted on a
            // background task. CopyTo reads until the driver closes the connection.
            Task<byte[]> printed = Task.Run(() =>
            {
                using (TcpClient client = this.printer.AcceptTcpClient())
                using (MemoryStream all = new MemoryStream())
                {
                    client.GetStream().CopyTo(all);
                    return all.ToArray();
                }
            });

            // The invoice request. The answer has a result code of "0", the note "000 000 000" and
            // the 40-digit signature, then the number "0001 " with a trailing space.
            string[] answer = this.Request("I\r\n\r\n");

            Assert.Equal("0", answer[0]);
            Assert.Equal("000 000 000", answer[1]);
            Assert.Matches("^[0-9A-F]{40}$", answer[2]);
            Assert.Equal("0001 ", answer[3]);
            Assert.Equal("00000001", answer[4]);
            Assert.Equal("FMU00024222", answer[6]);
            // The served invoice is removed from the invoice folder.
            Assert.False(File.Exists(Path.Combine(this.Folder("invoices"), "invoice.txt")));
            Assert.True(printed.Wait(5000));
            string text = System.Text.Encoding.Default.GetString(printed.Result);
            Assert.Contains("TOTAL 10.00", text);
            // The printed receipt must carry both the invoice text and the signature from the
            // answer.
            Assert.Contains(answer[2], text);
            // The backup can sit in a subfolder of backup1, so all folders are searched for the
            // file ending in 0001_b.txt.
            Assert.Single(Directory.GetFiles(this.Folder("backup1"), "*0001_b.txt", SearchOption.AllDirectories));
        }

        [Fact]
        public void AStatusRequestIsAnsweredWithTheDevicesNote()
        {
            string[] answer = this.Request("?\r\n");

            Assert.Equal(new[] { "0", "000 000 000" }, new[] { answer[0], answer[1] });
            Assert.Equal("FMU00024222", answer[5]);
        }
        [Fact]
        public void TheDemoPassPrintsEachInvoiceWithTheDemoSignature()
        {
            File.WriteAllText(Path.Combine(this.Folder("invoices"), "sale.txt"), "SHOP\r\nTOTAL 5.00\r\n");
            Task<byte[]> printed = Task.Run(() =>
            {
                using (TcpClient client = this.printer.AcceptTcpClient())
                using (MemoryStream all = new MemoryStream())
                {
                    client.GetStream().CopyTo(all);
                    return all.ToArray();
                }
            });

            // A pass with false handles the invoices without a request file and signs them with
            // forty X characters.
            this.Call("myNormal", false);

            Assert.True(printed.Wait(5000));
            string text = System.Text.Encoding.Default.GetString(printed.Result);
            Assert.Contains("TOTAL 5.00", text);
            Assert.Contains("".PadRight(40, 'X'), text);
            Assert.False(File.Exists(Path.Combine(this.Folder("invoices"), "sale.txt")));
        }

        [Fact]
        public void TheMenusSaveTheModeTheOptionsAndTheLanguage()
        {
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Config);
            ToolStripMenuItem normal = (ToolStripMenuItem)typeof(FMUMainForm).GetField("normalToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // myModeClick gets the Normal item as sender and must save the mode to the file and to
            // SysParam.SysMode.
            this.Call("myModeClick", normal, EventArgs.Empty);
            Assert.Equal("Normal", profile.GetValue("SysConfig", "mode", ""));
            Assert.Equal(Mode.Normal, SysParam.SysMode);

            ToolStripMenuItem after24h = (ToolStripMenuItem)typeof(FMUMainForm).GetField("DriverBPrintZ24HMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // Changing Checked raises the handler, which saves the option. The default of true
            // passed to GetValue means that reading false proves the value was written.
            after24h.Checked = false;
            Assert.False(profile.GetValue("SysOption", "PrintZafter24h", true));
            Assert.False(SysParam.gbPrintZafter24h);
            after24h.Checked = true;

            ToolStripMenuItem greek = (ToolStripMenuItem)typeof(FMUMainForm).GetField("DriverBGKMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // Checking the Greek item saves GK and switches the message language, and unchecking
            // it goes back to EN.
            greek.Checked = true;
            Assert.Equal("GK", profile.GetValue("SysConfig", "Language", ""));
            Assert.Equal("Επιτυχία δίχως προβλήματα", mylanguage.GetString("NoErrorsSucess"));
            greek.Checked = false;
            Assert.Equal("EN", profile.GetValue("SysConfig", "Language", ""));
            // SysMode is static, and Dispose does not reset it, so the test puts back Disabled
            // itself.
            SysParam.SysMode = Mode.Disabled;
        }

        [Fact]
        public void AZRequestClosesTheDayOnTheDeviceAndAnswersItsSignature()
        {
            string[] answer = this.Request("Z\r\n");

            Assert.Equal(new[] { "0", "000 000 000" }, new[] { answer[0], answer[1] });
            Assert.Matches("^[0-9A-F]{40}$", answer[2]);
            // Unlike the invoice answer, the Z answer's number "0001" has no trailing space, and
            // its backup file ends in _c.txt.
            Assert.Equal("0001", answer[3]);
            Assert.Single(Directory.GetFiles(this.Folder("backup1"), "*0001_c.txt", SearchOption.AllDirectories));
        }

        [Fact]
        public void AnXRequestPrintsTheReportAndAnswersTheNote()
        {
            string[] answer = this.Request("X\r\n");

            Assert.Equal(new[] { "0", "000 000 000" }, answer);
        }

        [Fact]
        public void WithTwoDevicesAnXRequestPrintsTheReportOnEach()
        {
            // A second device on the same port but a different loopback address.
            using (Device second = new Device(24222, "127.0.0.2"))
            {
                second.Start();
                SysParam.SignaturePrinter.Add("127.0.0.2");
                File.WriteAllText(Path.Combine(this.Folder("requests"), "request.txt"), "X\r\n");

                this.Call("myNormal", true);

                // With two devices the second answer goes to answer.txt.X2.
                Assert.True(File.Exists(Path.Combine(this.Folder("answers"), "answer.txt.X2")));
                foreach (string address in SysParam.SignaturePrinter)
                {
                    // Field 15 of the status: the reports in the device's log.
                    object status = null;
                    // The return value is not checked here; only the status field read below is.
                    new FmuPrinter().ReceiveFlag(address, "STATUS", ref status, false);
                    Assert.Equal("1", status.ToString().Split('/')[15]);
                }
            }
        }

        [Fact]
        public void WithTwoDevicesTheWorkTimerStaysOffUntilTheLastOneIsServed()
        {
            List<FmuDriver> drivers = (List<FmuDriver>)typeof(FMUMainForm).GetField("FmuList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // The same driver is added twice, so one pass serves two devices.
            drivers.Add(drivers[0]);
            System.Windows.Forms.Timer work = (System.Windows.Forms.Timer)typeof(FMUMainForm).GetField("myWorkTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // Without its backup folders each device shows a message box; the state of the work
            // timer is noted as each box is closed.
            string saved = SysParam.BackupPosition1;
            // A backup folder that does not exist makes each device's part of the pass show a
            // message box.
            SysParam.BackupPosition1 = this.Folder("missing");
            List<bool> enabled = new List<bool>();
            // This is a Forms timer. The message box's modal loop pumps its ticks on the test
            // thread, so it can note the work timer's state and close each box.
            Timer close = new Timer { Interval = 200 };
            close.Tick += delegate
            {
                // The boxes have an empty title, and the main form is excluded. ToList takes a
                // snapshot because closing a form changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "" && f != this.form).ToList())
                {
                    enabled.Add(work.Enabled);
                    box.Close();
                }
            };
            close.Start();
            try
            {
                this.Call("myNormal", true);
            }
            finally
            {
                close.Dispose();
                SysParam.BackupPosition1 = saved;
            }

            // Two boxes, one for each device, with the work timer off at both; it is back on only
            // after the pass ends.
            Assert.Equal(new[] { false, false }, enabled);
            Assert.True(work.Enabled);
        }

        [Fact]
        public void AModelIsListedAndDeletedWithItsRuleAndLayoutFiles()
        {
            // A model is a .mod file beside the program, together with an R and an F XML file of
            // the same name.
            string model = Application.StartupPath + "\\JOBSMODEL";
            File.WriteAllText(model + ".mod", "SHOP\r\n");
            File.WriteAllText(Application.StartupPath + "\\RJOBSMODEL.xml", "<profile />");
            File.WriteAllText(Application.StartupPath + "\\FJOBSMODEL.xml", "<profile />");
            // Load_ListBox fills the list from the model files, and the test then selects the new
            // one.
            this.Call("Load_ListBox");
            ListBox models = (ListBox)typeof(FMUMainForm).GetField("ModeListBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            models.SelectedItem = "JOBSMODEL";
            Assert.Equal("JOBSMODEL", models.SelectedItem);

            // Deleting the selected model must remove it from the list and delete all three of its
            // files.
            this.Call("DeleteButton_Click", null, EventArgs.Empty);

            Assert.DoesNotContain("JOBSMODEL", models.Items.Cast<string>());
            Assert.False(File.Exists(model + ".mod"));
            Assert.False(File.Exists(Application.StartupPath + "\\RJOBSMODEL.xml"));
            Assert.False(File.Exists(Application.StartupPath + "\\FJOBSMODEL.xml"));
        }

        [Fact]
        public void TheDriverBDemoItemAnswersRequestsWithoutTheDevice()
        {
            ToolStripMenuItem demo = (ToolStripMenuItem)typeof(FMUMainForm).GetField("toolStripMenuItem14", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            this.Call("toolStripMenuItem14_Click", demo, EventArgs.Empty);
            // The device and the printer listener are stopped first, so the answer can only come
            // from demo mode.
            this.device.Dispose();
            File.WriteAllText(Path.Combine(this.Folder("invoices"), "invoice.txt"), "SHOP\r\n");
            this.printer.Stop();

            string[] answer = this.Request("I\r\n");

            Assert.Equal(new[] { "0", "000 000 000", "".PadRight(40, 'X'), "DEMO " }, answer.Take(4).ToArray());
            Assert.False(File.Exists(Path.Combine(this.Folder("invoices"), "invoice.txt")));
            // DriverBDemo is static and Dispose does not reset it.
            SysParam.DriverBDemo = false;
        }

        [Fact]
        public void ClosingTheWindowOnlyHidesItButExitClosesIt()
        {
            this.form.Show();
            // Close on the shown window only hides it, and the form stays undisposed.
            this.form.Close();
            Assert.False(this.form.IsDisposed);
            // Closing an owned form takes it out of OwnedForms.
            Form owned = new Form { Owner = this.form };
            owned.Show();

            // The exit item must close every owned form and then dispose the window.
            this.Call("toolStripMenuItem1_Click", null, EventArgs.Empty);
            Assert.True(owned.IsDisposed);
            Assert.True(this.form.IsDisposed);
        }

        /// <summary>
        /// An SMTP server on 127.0.0.1:25 that takes one mail and returns what it was sent.
        /// </summary>
        private static Task<string> TakeOneMail(TcpListener smtp)
        {
            // A minimal SMTP dialogue: it greets with 220 and replies 250 to each command. After
            // DATA it replies 354 and keeps body lines until a line holding only a dot, and then
            // replies 250. QUIT gets 221 and ends the loop. For example, EHLO, MAIL, RCPT, DATA,
            // body and QUIT get 250, 250, 250, 354, 250 and 221.
            return Task.Run(() =>
            {
                using (TcpClient client = smtp.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    StringBuilder all = new StringBuilder();
                    writer.WriteLine("220 localhost");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        all.AppendLine(line);
                        string verb = line.ToUpperInvariant();
                        if (verb.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".")
                            {
                                all.AppendLine(line);
                            }
                        }
                        writer.WriteLine(verb.StartsWith("QUIT") ? "221 bye" : "250 OK");
                        if (verb.StartsWith("QUIT"))
                        {
                            break;
                        }
                    }
                    return all.ToString();
                }
            });
        }

        [Fact]
        public void WithETextOnAnInvoiceRequestIsAnsweredOnceAndItsETextMailed()
        {
            // Port 25 on loopback must be free for this test.
            TcpListener smtp = new TcpListener(IPAddress.Loopback, 25);
            smtp.Start();
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Config);
            profile.SetValue("SysConfig", "BackupEDirectory1", this.Folder("ebackup1"));
            profile.SetValue("SysConfig", "CreateEText", true);
            profile.SetValue("SysConfig", "Receivers", "office@shop.lan");
            profile.SetValue("SysConfig", "SentEmail", "driver@shop.lan");
            profile.SetValue("SysConfig", "Smtp", "127.0.0.1");
            // The new settings are written to the config file and then loaded into the driver
            // through Fetch_FmuDriver, without reloading the whole form.
            this.Call("Fetch_FmuDriver", profile, false);
            File.WriteAllText(Path.Combine(this.Folder("invoices"), "invoice.txt"), "SHOP\r\nTOTAL 10.00\r\n");
            // Send shows its result in a message box, closed here from inside its modal loop.
            Timer close = new Timer { Interval = 200 };
            close.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "" && f != this.form).ToList())
                {
                    box.Close();
                }
            };
            close.Start();
            try
            {
                // The SMTP listener must be accepting before the request, because the mail is sent
                // during the pass.
                Task<string> mail = TakeOneMail(smtp);

                string[] answer = this.Request("I\r\n");

                Assert.Equal("0", answer[0]);
                // Exactly one e-text backup, ending in _e.txt, is expected in ebackup1 or its
                // subfolders.
                string eFile = Assert.Single(Directory.GetFiles(this.Folder("ebackup1"), "*_e.txt", SearchOption.AllDirectories));
                Assert.True(mail.Wait(5000));
                Assert.Contains("RCPT TO:<office@shop.lan>", mail.Result);
                Assert.Contains(Path.GetFileName(eFile), mail.Result);
                // The attachment is sent as base64 wrapped over several lines, so the line breaks
                // are removed before searching.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(eFile)), mail.Result.Replace(Environment.NewLine, ""));

                // A mail prepared again on the same SendMail goes only where the second one says.
                mail = TakeOneMail(smtp);
                SendMail again = new SendMail { Host = "127.0.0.1" };
                again.InitMessage(new MailAddress("driver@shop.lan"), "first@shop.lan", "E-text", "", new List<string> { eFile });
                // The second call passes no attachments. The test expects both the first recipient
                // and the attachment to be gone.
                again.InitMessage(new MailAddress("driver@shop.lan"), "second@shop.lan", "E-text", "", null);
                again.Send();
                Assert.True(mail.Wait(5000));
                Assert.DoesNotContain("first@shop.lan", mail.Result);
                Assert.DoesNotContain(Path.GetFileName(eFile), mail.Result);
            }
            finally
            {
                close.Dispose();
                smtp.Stop();
                // Fetch_FmuDriver copied these settings into static SysParam fields. Dispose
                // restores only the file, so the statics are reset here.
                SysParam.gbCreateEText = false;
                SysParam.gsReceivers = "";
            }
        }
    }
}
