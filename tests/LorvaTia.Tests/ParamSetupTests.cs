/*
 * Tests the settings window, which writes SysConfig.xml beside the program. Field and Call reach
 * the form's private fields and handlers by name through reflection. WithCleanConfig gives each
 * test an empty config and a temp root for folders, then puts the real file back. The first test
 * saves settings and reads them back as raw keys and through FMUMainForm.Fetch_FmuDriver. The
 * second checks the refusal when a slot lacks a folder. The third opens the settings from the main
 * window, saves, and checks that exactly one restarted copy of the program appears and writes the
 * device's answer into the config.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FmuDevice;
using LorvaTia.SysProfile;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// ParamSetup is shown without a modal loop (run under xvfb-run), its controls are filled and
    /// its handlers invoked. It writes SysConfig.xml beside the program, which the tests share, so
    /// each test backs the file up and restores it.
    /// </summary>
    public class ParamSetupTests
    {
        /// <summary>
        /// Every test here writes this one shared file, so all of them go through WithCleanConfig.
        /// </summary>
        private static readonly string Config = Application.StartupPath + "\\SysConfig.xml";

        private static T Field<T>(object form, string name)
        {
            // A wrong name makes GetField return null, and GetValue on null then throws
            // NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static object Call(object form, string name, params object[] args)
        {
            // An exception inside the invoked handler comes out wrapped in
            // TargetInvocationException.
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Runs the test with no SysConfig.xml and temporary folders under root, then puts the
        /// file back as it was.
        /// </summary>
        private static void WithCleanConfig(Action<string> test)
        {
            string backup = Config + ".paramsetup";
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (File.Exists(Config))
            {
                // The config is copied aside and then deleted, so the test starts with no file at
                // all.
                File.Copy(Config, backup, true);
                File.Delete(Config);
            }
            Directory.CreateDirectory(root);
            mylanguage.Set_Language("EN");
            try
            {
                test(root);
            }
            finally
            {
                // What the test wrote is deleted before the move, since File.Move fails when the
                // target already exists. With no config at the start, there is none afterwards
                // either.
                File.Delete(Config);
                if (File.Exists(backup))
                {
                    File.Move(backup, Config);
                }
                Directory.Delete(root, true);
            }
        }

        private static string Folder(string root, string name)
        {
            // CreateDirectory also succeeds for an existing folder. Its FullName gives the
            // absolute path that the form stores.
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        [Fact]
        public void SavedSettingsAreTheOnesFetchFmuDriverReadsBack()
        {
            WithCleanConfig(root =>
            {
                string invoice = Folder(root, "invoice");
                string request = Folder(root, "request");
                string answer = Folder(root, "answer");
                ParamSetup setup = new ParamSetup();
                setup.Show();
                Field<TextBox>(setup, "InvoiceText").Text = invoice;
                Field<TextBox>(setup, "RequestText").Text = request;
                Field<TextBox>(setup, "AnswerText").Text = answer;
                // One ESD gives the grid a single row, whose cell 1 takes the address. The save
                // records this as a count of 1 with that interface.
                Field<NumericUpDown>(setup, "EsdNumeric").Value = 1;
                Field<DataGridView>(setup, "EsdDataGridView").Rows[0].Cells[1].Value = "127.0.0.1";
                // The printer arrays are indexed by printer. Printer 0 is set up as network with
                // an IP and paper cut. Printer 1 is COM with a port, a baud rate and font size 12.
                // Printer 0's font is left as it is and reads back as 10.
                Field<ComboBox[]>(setup, "PrinterComboBox")[0].SelectedItem = "NETWORK";
                Field<TextBox[]>(setup, "IPText")[0].Text = "127.0.0.1";
                Field<CheckBox[]>(setup, "CutCheckBox")[0].Checked = true;
                Field<ComboBox[]>(setup, "PrinterComboBox")[1].SelectedItem = "COM";
                Field<TextBox[]>(setup, "PortText")[1].Text = "COM3";
                Field<ComboBox[]>(setup, "BaudComboBox")[1].Text = "9600";
                Field<float[]>(setup, "gFontSize")[1] = 12f;
                // The copies choose among the installed printers; the test machine has none.
                Field<ComboBox>(setup, "gPrinters").Items.Add("Copy printer");
                Field<CheckBox>(setup, "CopiesCheckBox").Checked = true;
                // Two copies give two PrinterCopiesControl entries in the panel. The second gets a
                // note but no printer.
                Field<NumericUpDown>(setup, "CopiesNumeric").Value = 2;
                Control.ControlCollection copies = Field<FlowLayoutPanel>(setup, "CopiesPanel").Controls;
                ((PrinterCopiesControl)copies[0]).Set_Note("A");
                ((PrinterCopiesControl)copies[0]).Set_Printer("Copy printer");
                ((PrinterCopiesControl)copies[1]).Set_Note("B");
                Call(setup, "SaveButton_Click", null, EventArgs.Empty);
                // bOk is true only after the save got past its checks.
                Assert.True(setup.bOk);
                setup.Dispose();

                // Program.Main reads the devices of each slot.
                Profile profile = new Xml(Config);
                // The keys carry the slot number 1 and printer numbers from 1.
                Assert.Equal(1, profile.GetValue("SysConfig", "Fmu1_SignPrinterCount", 0));
                Assert.Equal(0, profile.GetValue("SysConfig", "Fmu1_SignPrinter_1_type", -1));
                Assert.Equal("127.0.0.1", profile.GetValue("SysConfig", "Fmu1_SignPrinter_1_interface", ""));

                // Existing backup folders keep Fetch_FmuDriver from opening the backup dialog.
                profile.SetValue("SysConfig", "BackupDirectory1", Folder(root, "abc"));
                profile.SetValue("SysConfig", "BackupDirectory2", Folder(root, "backupabc"));
                // The main window is only constructed, not shown, so that Fetch_FmuDriver can fill
                // FmuList from the saved file.
                FMUMainForm main = new FMUMainForm(null);
                Call(main, "Fetch_FmuDriver", new Xml(Config), false);
                List<FmuDriver> list = Field<List<FmuDriver>>(main, "FmuList");
                main.Dispose();
                Assert.Single(list);
                FmuDriver fmu = list[0];
                Assert.Equal(invoice, fmu.InvoicePath);
                Assert.Equal(request, fmu.RequestPath);
                Assert.Equal(answer, fmu.AnswerPath);
                // The invoice note is expected to be the last segment of the invoice folder path,
                // here "invoice".
                Assert.Equal("invoice", fmu.InvoiceNote);
                Assert.Equal("NETWORK", fmu.Printer1.PrinterName);
                Assert.Equal("127.0.0.1", fmu.Printer1.PrinterPort);
                Assert.True(fmu.Printer1.CutPaper);
                Assert.Equal("COM", fmu.Printer2.PrinterName);
                Assert.Equal("COM3", fmu.Printer2.PrinterPort);
                Assert.Equal("9600", fmu.Printer2.PrinterBaute);
                Assert.False(fmu.Printer2.CutPaper);
                Assert.Equal(10f, fmu.InvoiceFont1.Size);
                Assert.Equal(12f, fmu.InvoiceFont2.Size);
                Assert.True(fmu.EnableCopies);
                Assert.Equal(2, fmu.CopiesNum);
                // A copy note is read back as the language's COPY text, a space and the typed
                // note, so "A" becomes that text plus " A".
                Assert.Equal(mylanguage.GetString("COPY") + " A", fmu.CopiesPrinterList[0].CopyNote);
                Assert.Equal("Copy printer", fmu.CopiesPrinterList[0].CopyPrinter);
                Assert.Equal(mylanguage.GetString("COPY") + " B", fmu.CopiesPrinterList[1].CopyNote);
            });
        }

        [Fact]
        public void AnEmptyRequiredFolderIsRefusedAndShown()
        {
            WithCleanConfig(root =>
            {
                ParamSetup setup = new ParamSetup();
                setup.Show();
                // With no slot in use, slot 1 must be set.
                Assert.Equal(mylanguage.GetString("DataFilesFoldercan'tbenull."), Call(setup, "Check_Param"));

                // Slot 3 has a device and an invoice folder but no request folder; the refusal
                // shows slot 3.
                ComboBox slot = Field<ComboBox>(setup, "SlotComboBox");
                // Index 2 is slot 3. The values entered while it is selected stay with slot 3
                // after switching back to index 0.
                slot.SelectedIndex = 2;
                Field<TextBox>(setup, "InvoiceText").Text = Folder(root, "invoice");
                Field<NumericUpDown>(setup, "EsdNumeric").Value = 1;
                slot.SelectedIndex = 0;
                Assert.Equal(mylanguage.GetString("RequestsInFoldercan'tbenull."), Call(setup, "Check_Param"));
                // The refusal moves the selector back to the slot that failed.
                Assert.Equal(2, slot.SelectedIndex);
                Assert.False(setup.bOk);
                setup.Dispose();
                // A refused check writes nothing, so no config exists after the test.
                Assert.False(File.Exists(Config));
            });
        }

        /// <summary>
        /// Param Setup's OK from the main window ends the program and starts it again from its
        /// folder. The restarted program reads the saved settings at its start and asks their
        /// device for its serial, and on its answer notes the device in SysConfig.xml. The
        /// handler runs on a thread of its own, since Application.Exit closes that thread's forms.
        /// </summary>
        [Fact]
        public void OkRestartsTheProgramFromItsFolderWithTheSavedSettings()
        {
            WithCleanConfig(root =>
            {
                Exception error = null;
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        FMUMainForm main = new FMUMainForm(null);
                        // The timer belongs to this thread. The menu handler shows ParamSetup
                        // modally, and the tick runs inside that modal loop, fills the form and
                        // saves it.
                        System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 200 };
                        ok.Tick += delegate
                        {
                            foreach (Form form in Application.OpenForms)
                            {
                                if (form is ParamSetup)
                                {
                                    ok.Stop();
                                    Field<TextBox>(form, "InvoiceText").Text = Folder(root, "invoice");
                                    Field<TextBox>(form, "RequestText").Text = Folder(root, "request");
                                    Field<TextBox>(form, "AnswerText").Text = Folder(root, "answer");
                                    Field<NumericUpDown>(form, "EsdNumeric").Value = 1;
                                    Field<DataGridView>(form, "EsdDataGridView").Rows[0].Cells[1].Value = "127.0.0.1";
                                    Call(form, "SaveButton_Click", null, EventArgs.Empty);
                                    return;
                                }
                            }
                        };
                        ok.Start();
                        Call(main, "paramSetupToolStripMenuItem_Click", null, EventArgs.Empty);
                        ok.Dispose();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
                // WinForms forms need a single-threaded apartment, so the thread is set to STA
                // before it starts.
                thread.SetApartmentState(ApartmentState.STA);
                using (Device device = new Device(24222))
                {
                    // The device is started before the thread so that it can answer the restarted
                    // program's request.
                    device.Start();
                    thread.Start();
                    thread.Join();
                    // Application.Exit posts its quit to the thread that WinForms started on;
                    // taken off here, it ends no later dialog.
                    Application.DoEvents();
                    Assert.Null(error);
                    string answered = "";
                    // The config is polled up to 100 times, 300 ms apart (about 30 seconds), until
                    // the restarted program has written a non-empty InterFace.
                    for (int i = 0; (i < 100) && (answered.Length == 0); i++)
                    {
                        Thread.Sleep(300);
                        try
                        {
                            answered = new Xml(Config).GetValue("OKLorvaTia", "InterFace", "");
                        }
                        catch (System.Xml.XmlException)
                        {
                            // Read while the restarted program was writing it; read again.
                        }
                    }
                    // Mono runs it as "mono <folder>/LorvaTiaDriverB.exe 123".
                    string command = Path.Combine(Application.StartupPath, "LorvaTiaDriverB.exe") + "\0" + "123";
                    int restarted = 0;
                    // Each numeric /proc entry is a process. Every match is killed and counted,
                    // and exactly one restart is expected.
                    foreach (string proc in Directory.GetDirectories("/proc"))
                    {
                        int pid;
                        if (int.TryParse(Path.GetFileName(proc), out pid) && File.Exists(proc + "/cmdline") && File.ReadAllText(proc + "/cmdline").Contains(command))
                        {
                            Process.GetProcessById(pid).Kill();
                            restarted++;
                        }
                    }
                    Assert.Equal(1, restarted);
                    // The noted interface must equal the address entered in the ESD grid.
                    Assert.Equal("127.0.0.1", answered);
                }
            });
        }
    }
}
