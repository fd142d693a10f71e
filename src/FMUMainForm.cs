/*
 * Runs a tray-resident Windows Forms driver that acts on each tick of a work timer according to a
 * mode stored in SysConfig.xml. Demo mode signs invoice text files with a fixed fake signature,
 * training mode opens a model editor on pending invoices, and normal mode reads command files from
 * each configured request folder. In normal mode it queries or drives the signature devices listed
 * in SysParam.SignaturePrinter through FmuPrinter.ReceiveFlag and writes answer files.
 * FMUMainForm_Load fills FmuList and many SysParam globals from the config, and it is run again
 * after any mode or settings change. Toolbar and tray menus dispatch device services by the
 * numeric Tag on each menu item.
 */
namespace LorvaTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// The form lives mostly hidden. It starts at zero opacity, hides itself when minimized, and a
    /// user close only minimizes it unless gbClose is set. Two timers drive it. myTimer updates the
    /// status clock and sends VERSION to every known device once a second. myWorkTimer runs one
    /// pass of the current mode per tick. Apart from the designer controls, the state that lasts
    /// across ticks is FmuList, gIndex, gbFirstVerfiy and the SysParam globals this form reads and
    /// writes.
    /// </summary>
    public class FMUMainForm : BgForm
    {
        private bool ReadyState;
        private bool bOk;
        private bool bPdfCreatorHasError;
        /// <summary>
        /// Written only in the queued-invoice block of myNormal, where it ends up holding the last
        /// index of the queued list.
        /// </summary>
        private int giSignCount;
        /// <summary>
        /// The driver whose invoices were queued last in myNormal. It is set together with gList
        /// and gOKList.
        /// </summary>
        private FmuDriver gFmu;
        private Panel MainPanel;
        private ToolStrip MyToolScript;
        private ToolStripDropDownButton ModeToolButton;
        private ToolStripMenuItem disabledToolStripMenuItem;
        private ToolStripMenuItem normalToolStripMenuItem;
        private ToolStripMenuItem trainToolStripMenuItem;
        private ToolStripMenuItem demoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Timer myTimer;
        private StatusStrip myScript;
        private ToolStripStatusLabel StatusLabel;
        private ToolStripDropDownButton SettingToolButton;
        private ToolStripMenuItem paramSetupToolStripMenuItem;
        private System.Windows.Forms.Timer myWorkTimer;
        private ToolStripMenuItem backupFileToolStripMenuItem;
        private ToolStripDropDownButton RegisterToolButton;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripMenuItem registerToolStripMenuItem1;
        private ToolStripMenuItem updateToolStripMenuItem;
        public DataGridView myDataGridView;
        private NotifyIcon myNotify;
        private ContextMenuStrip myContextMenu;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripButton ReprintToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private ListBox ModeListBox;
        private Label label1;
        private Button DeleteButton;
        private Button AdjustButton;
        private ToolStripButton ReportButton1;
        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem lOGToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem ftpSettingToolStripMenuItem;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem geekToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MANUALMenuItem;
        private ToolStripDropDownButton ServicesButton;
        private ToolStripMenuItem dailyToolStripMenuItem;
        private ToolStripMenuItem printReportToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem fmuStatusToolStripMenuItem;
        private ToolStripMenuItem clearErrorToolStripMenuItem;
        private ToolStripMenuItem cancelToolStripMenuItem;
        private ToolStripMenuItem fmuDateTimeToolStripMenuItem;
        private ToolStripMenuItem fmuHeadersToolStripMenuItem;
        private ToolStripMenuItem refeedToolStripMenuItem;
        private ToolStripMenuItem getSlipSignaturesToolStripMenuItem;
        private ToolStripMenuItem getZSignToolStripMenuItem;
        private ToolStripMenuItem receiveToolStripMenuItem;
        private ToolStripMenuItem theLostZToolStripMenuItem;
        private ToolStripMenuItem allTheZToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem errorsToolStripMenuItem;
        private ToolStripMenuItem historyToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem fisaclMemoryReportToolStripMenuItem;
        private ToolStripMenuItem hardwareTestToolStripMenuItem;
        private ToolStripMenuItem eToolStripMenuItem;
        private ToolStripMenuItem OptionStripMenuItem;
        private ToolStripMenuItem printZAfter24hToolStripMenuItem;
        private ToolStripMenuItem printZAtMemoryFullToolStripMenuItem;
        private ToolStripMenuItem printZToAllLorvaTiasToolStripMenuItem;
        private ToolStripMenuItem storedTheNonSignDocumentToolStripMenuItem;
        private ToolStripMenuItem checkbcFilesBeforeZToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        public Label TitleLabel;
        public Panel TitlePanel;
        private ToolStripMenuItem ReadFiscalReportToolStripMenuItem;
        private ToolStripMenuItem checkcFilesBeforeZToolStripMenuItem;
        private ContextMenuStrip DriverBContextMenu;
        private ToolStripMenuItem enableToolStripMenuItem;
        private ToolStripMenuItem parameSetupToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem aboutLorvaTiaDriverBToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem servicesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem ServiceDialyClosureMenuItem;
        private ToolStripMenuItem ServicePrintReportMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem ServiceFmuStatusMenuItem;
        private ToolStripMenuItem ServiceFmuDateTimeMenuItem;
        private ToolStripMenuItem ServiceFmuHeadersMenuItem;
        private ToolStripMenuItem ServiceRefeedMenuItem;
        private ToolStripMenuItem ServiceGetSlipSignaturesMenuItem;
        private ToolStripMenuItem ServiceGetZSignaturesMenuItem;
        private ToolStripMenuItem ServiceTheLostBMenuItem;
        private ToolStripMenuItem ServiceTheLostZMenuItem;
        private ToolStripMenuItem ServiceAllTheZMenuItem;
        private ToolStripSeparator toolStripMenuItem11;
        private ToolStripMenuItem ServiceErrorsMenuItem;
        private ToolStripSeparator toolStripMenuItem12;
        private ToolStripMenuItem ServiceFisaclMemoryReportMenuItem;
        private ToolStripMenuItem ServiceReadFiscalMemoryMenuItem;
        private ToolStripMenuItem ServiceHardwareTestMenuItem;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem OptionScriptMenuItem;
        private ToolStripMenuItem DriverBPrintZ24HMenuItem;
        private ToolStripMenuItem DriverBPrintZAtFullMenuItem;
        private ToolStripMenuItem DriverBCheckBCMenuItem;
        private ToolStripMenuItem DriverBCheckCMenuItem;
        private ToolStripMenuItem DriverBLanguageMenuItem;
        private ToolStripMenuItem DriverBENMenuItem;
        private ToolStripMenuItem DriverBGKMenuItem;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem printZDailyToALLFMUToolStripMenuItem;
        private Label label2;
        /// <summary>
        /// Holds one FmuDriver for each numbered FmuN entry (N from 1 to 10) in SysConfig.xml whose
        /// invoice directory is not blank. The list keeps config order. Fetch_FmuDriver does not
        /// return until the list has at least one entry, so handlers that use element 0 find one
        /// after a load.
        /// </summary>
        private List<FmuDriver> FmuList = null;
        /// <summary>
        /// Public flag that the first FMUMainForm_Load run clears. Later loads leave it false.
        /// </summary>
        public bool gbFirst = true;
        /// <summary>
        /// Makes the normal-mode tick log the verify-failure message only once. After that first
        /// log it stays false for the life of the form, whichever of the two checks in
        /// myWorkTimer_Tick logged it.
        /// </summary>
        private bool gbFirstVerfiy = true;
        public int gIndex = 0;
        /// <summary>
        /// Set to the queued invoice list when myNormal finds queued invoices for a driver.
        /// </summary>
        private List<Invoice> gList = new List<Invoice>();
        /// <summary>
        /// Rebuilt in myNormal's queued-invoice block, mapping every device address to the string
        /// "1".
        /// </summary>
        private Dictionary<string, string> gOKList = new Dictionary<string, string>();
        private Dictionary<string, string> gFailPrinter = new Dictionary<string, string>();
        /// <summary>
        /// While false, FMUMainForm_FormClosing turns a user close into a minimize. The Exit menu
        /// and a confirmed parameter setup set it to true so the form can really close.
        /// </summary>
        private bool gbClose = false;
        /// <summary>
        /// Designer container that owns the two timers, the tray icon and both context menus, so
        /// Dispose releases them together.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds the controls, sets every text for the current language, and closes and disposes
        /// the serial port passed in if it is open. A port that is not open, or a null one, is left
        /// alone. It then points the tray icon at the fuller menu and wires that menu's handlers.
        /// </summary>
        public FMUMainForm(SerialPort sPort)
        {
            this.InitializeComponent();
            this.ReadResource();
            if ((sPort != null) && sPort.IsOpen)
            {
                sPort.Close();
                sPort.Dispose();
                sPort = null;
            }
            // Replaces the one-item Exit menu that InitializeComponent attached to the tray icon
            // with DriverBContextMenu, which carries mode, setup, service, language and option
            // entries.
            this.myNotify.ContextMenuStrip = this.DriverBContextMenu;
            this.myNotify.BalloonTipText = "LorvaTia Driver B";
            this.myNotify.BalloonTipTitle = "LorvaTia Driver B";
            this.myNotify.Text = "LorvaTiaDriver B";
            // Zero opacity keeps the window invisible when it is first shown. Only
            // myNotify_MouseDoubleClick sets it back to 1.
            base.Opacity = 0.0;
            // The tray items are wired here, once, after InitializeComponent has created them.
            // Calling this again would attach every handler a second time.
            this.LoadDriverBEvent();
        }

        /// <summary>
        /// Opens the model editor on the selected model's .mod file, with the work timer stopped so
        /// no tick runs while the modal editor is open. Afterwards it refreshes the model list and
        /// recomputes the global rule and E text from the Fmu1 mode in the config.
        /// </summary>
        private void AdjustButton_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedIndex is -1. The user gets the localized prompt, and
            // neither the timer nor any file is touched.
            if ((this.ModeListBox.SelectedIndex < 0) || (this.ModeListBox.Items.Count == 0))
            {
                MessageBox.Show(mylanguage.GetString("PleaseselectSignatureCriteria"));
            }
            else
            {
                string modelName = this.ModeListBox.Items[this.ModeListBox.SelectedIndex].ToString();
                // The path is rebuilt as the application folder, a backslash, the list name and
                // ".mod". If that file is gone by the time of the click, nothing happens and the
                // timer keeps its state.
                if (File.Exists(Application.StartupPath + @"\" + modelName + ".mod"))
                {
                    Invoice invoice = new Invoice {
                        InvoicePath = Application.StartupPath + @"\" + modelName + ".mod"
                    };
                    // The model text is read with the encoding SysFun.GetDefaultEncoding picks for
                    // the file. The invoice is marked as TXT and starts with an empty new note.
                    Encoding defaultEncoding = SysFun.GetDefaultEncoding(invoice.InvoicePath);
                    invoice.InvoiceNote = SysFun.Fetch_Text(invoice.InvoicePath, defaultEncoding);
                    invoice.InvoiceType = "TXT";
                    invoice.NewInvoiceNote = "";
                    // Stopped for the whole time the editor is open. It is turned back on
                    // unconditionally at the end. In Disabled mode the next tick then runs
                    // myDisabled and switches it off again.
                    this.myWorkTimer.Enabled = false;
                    ModelCreate create = new ModelCreate();
                    // The editor always gets the first configured driver, whatever model is
                    // selected.
                    create.fmuDriver = this.FmuList[0];
                    create.MyMainForm = this;
                    create.Adjust = true;
                    create.gInvoice = invoice;
                    create.WindowState = FormWindowState.Maximized;
                    create.ShowDialog();
                    base.BringToFront();
                    base.Activate();
                    this.Load_ListBox();
                    // Rereads the config after the editor closes, so the next signing pass uses
                    // the rule, and the E text when that feature is on, that match the Fmu1 mode
                    // as it is now stored.
                    LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
                    SysParam.gRecRule = SysFun.Fetch_RegRule(profile.GetValue("SysConfig", "Fmu1_Mode", ""));
                    if (SysParam.gbCreateEText)
                    {
                        SysParam.gDefaultEtext = SysFun.Fetch_EText(profile.GetValue("SysConfig", "Fmu1_Mode", ""));
                    }
                    this.myWorkTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the backup-folder dialog centred on the primary screen, then runs FMUMainForm_Load
        /// so that backup paths, drivers and mode are all reread. Fetch_FmuDriver calls this
        /// handler itself when the backup folders fail their check. That call reaches
        /// Fetch_FmuDriver again from inside its own loop.
        /// </summary>
        private void backupFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupFile backup = new BackupFile();
            backup.Owner = this;
            this.ChangeDriverBPosition(backup);
            backup.ShowDialog();
            backup.Dispose();
            backup = null;
            // The full reload also resets the mode items and the work timer from the config. It
            // does more than refresh the backup paths.
            this.FMUMainForm_Load(null, EventArgs.Empty);
        }

        /// <summary>
        /// Centres a dialog on the primary screen's working area, which leaves out the taskbar.
        /// Example: a working area 1920 wide and a form 400 wide give Left = (1920 - 400) / 2 =
        /// 760.
        /// </summary>
        private void ChangeDriverBPosition(Form sender)
        {
            sender.StartPosition = FormStartPosition.Manual;
            sender.Left = (Screen.PrimaryScreen.WorkingArea.Width - sender.Width) / 2;
            sender.Top = (Screen.PrimaryScreen.WorkingArea.Height - sender.Height) / 2;
        }

        /// <summary>
        /// Writes an answer and consumes its request. SysFun.CreateEncodingText writes sAnswerText
        /// to sAnswerFileName with Encoding.Default, and then the request file is deleted. If
        /// either step throws, the message is shown in a box. When the write throws, the request is
        /// kept and can be picked up again on a later tick.
        /// </summary>
        private void Channel_DriverBText(string sAnswerFileName, string sFileName, string sAnswerText)
        {
            try
            {
                SysFun.CreateEncodingText(sAnswerText, sAnswerFileName, Encoding.Default);
                // Fetch_FMUDriverBRequest skips a request whose answer file exists, and deleting
                // the request removes it from the scan altogether. With several devices each
                // device writes its own answer file, so only the first write finds the request to
                // delete. File.Delete does not throw for the later calls, because it does not
                // throw when the file is missing.
                File.Delete(sFileName);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Gives a two-character uppercase hex form of one byte. The Visual Basic Hex function
        /// gives no leading zero, so a single digit gets a "0" in front. Examples: 10 gives "A",
        /// then "0A"; 255 gives "FF" unchanged.
        /// </summary>
        public string ConvertTo16Str(byte b)
        {
            string s = Microsoft.VisualBasic.Conversion.Hex(b);
            if (s.Trim().Length == 1)
            {
                s = "0" + s;
            }
            return s;
        }

        /// <summary>
        /// Deletes the selected model's three files: the .mod text and the .xml files with the same
        /// name prefixed by F and by R. Then it refreshes the list. File.Delete does not throw for
        /// a missing file, so a model without its xml files is still removed. Any other error shows
        /// its message and stops the remaining deletes.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if ((this.ModeListBox.SelectedIndex < 0) || (this.ModeListBox.Items.Count == 0))
                {
                    MessageBox.Show(mylanguage.GetString("PleaseselectSignatureCriteria"));
                }
                else
                {
                    string modelName = this.ModeListBox.Items[this.ModeListBox.SelectedIndex].ToString();
                    File.Delete(Application.StartupPath + @"\" + modelName + ".mod");
                    File.Delete(Application.StartupPath + @"\F" + modelName + ".xml");
                    File.Delete(Application.StartupPath + @"\R" + modelName + ".xml");
                    this.Load_ListBox();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Keeps the two language items mutually exclusive. Both the toolbar English item and the
        /// tray English item use this handler, but it always sets the tray Greek item. When this
        /// unchecks a checked Greek item, that item's handler runs first and sets English to the
        /// value it already has, so no further event fires. Select_Language then runs in both
        /// handlers, which stores the same language twice.
        /// </summary>
        private void englishToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            this.DriverBGKMenuItem.Checked = !this.DriverBENMenuItem.Checked;
            this.Select_Language();
        }

        /// <summary>
        /// The mirror image of the English handler: a checked Greek item unchecks the tray English
        /// item, and the language is applied and saved.
        /// </summary>
        private void geekToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            this.DriverBENMenuItem.Checked = !this.DriverBGKMenuItem.Checked;
            this.Select_Language();
        }

        /// <summary>
        /// Anything other than a checked tray English item counts as Greek, "GK". The global
        /// language is set, mylanguage loads it, ReadResource reapplies every control text, and the
        /// choice is written to SysConfig/Language under the folder SysFun.getAppCurr returns.
        /// </summary>
        private void Select_Language()
        {
            if (this.DriverBENMenuItem.Checked)
            {
                SysParam.Language = "EN";
            }
            else
            {
                SysParam.Language = "GK";
            }
            mylanguage.Set_Language(SysParam.Language);
            this.ReadResource();
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + @"\SysConfig.xml");
            profile.SetValue("SysConfig", "Language", SysParam.Language);
        }

        /// <summary>
        /// Rebuilds FmuList from the numbered SysConfig keys and loads the remaining settings into
        /// SysParam globals and menu checks. It loops until at least one driver exists and both
        /// backup folders pass SysFun.ABCFileExsits, opening the parameter or backup dialog
        /// whenever a check fails. Several globals are overwritten for each driver, so after the
        /// loop they hold the last configured driver's values. bECopies likewise ends up with the
        /// last driver's copy setting.
        /// </summary>
        private void Fetch_FmuDriver(LorvaTia.SysProfile.Profile sysProfile, ref bool bECopies)
        {
            SysParam.gbCreateEText = sysProfile.GetValue("SysConfig", "CreateEText", false);
            // The only way out is the break taken once drivers and backup folders are valid. Each
            // pass after a dialog asks the same profile object for its values again.
            while (true)
            {
                // A fresh list for each pass, so drivers read on a failed pass are not added
                // twice.
                this.FmuList = new List<FmuDriver>();
                for (int i = 1; i <= 10; i++)
                {
                    // A non-blank FmuN_InvoiceDirectory is what defines driver N. Gaps are
                    // allowed: with only Fmu1 and Fmu3 set, the list has two entries, in that
                    // order.
                    if (sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_InvoiceDirectory", "").Trim().Length > 0)
                    {
                        FmuDriver fmu = new FmuDriver {
                            InvoicePath = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_InvoiceDirectory", "")
                        };
                        // PrinterName and PrinterType both come from the same FmuN_Printer1 key.
                        // Only the exact names COM and NETWORK load the port and cut settings
                        // below; any other name leaves them unset.
                        POS printer1 = new POS {
                            PrinterName = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Printer1", ""),
                            PrinterType = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Printer1", "")
                        };
                        // The global printer name is overwritten for each driver, so the last
                        // driver's Printer1 name is the one that stays.
                        SysParam.PrinterName = printer1.PrinterName;
                        // Format is 2 when PrintFour is set, otherwise 1 when PrintTwo is set,
                        // otherwise 0. PrintFour wins when both are set.
                        int printFormat = 0;
                        if (sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintFour1", false))
                        {
                            printFormat = 2;
                        }
                        else if (sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintTwo1", false))
                        {
                            printFormat = 1;
                        }
                        printer1.PrintFormat = printFormat;
                        string printerName = printer1.PrinterName;
                        if (printerName == "COM")
                        {
                            printer1.PrinterPort = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComPort1", "");
                            printer1.PrinterBaute = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComRate1", "");
                            printer1.CutPaper = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComCut1", false);
                        }
                        else if (printerName == "NETWORK")
                        {
                            printer1.PrinterPort = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterIP1", "");
                            // For network printers the IP goes into PrinterPort, and the fixed
                            // value 9100 goes into PrinterBaute, where COM printers keep their
                            // configured rate.
                            printer1.PrinterBaute = "9100";
                            printer1.CutPaper = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterNetCut1", false);
                        }
                        printer1.PrintToFile = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintToFile1", false);
                        printer1.PrintToFileFolder = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintToFileFolder1", "");
                        fmu.Printer1 = printer1;
                        // The second printer is read with the same rules from the keys ending in
                        // 2.
                        POS printer2 = new POS {
                            PrinterName = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Printer2", ""),
                            PrinterType = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Printer2", "")
                        };
                        printFormat = 0;
                        if (sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintFour2", false))
                        {
                            printFormat = 2;
                        }
                        else if (sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintTwo2", false))
                        {
                            printFormat = 1;
                        }
                        printer2.PrintFormat = printFormat;
                        printerName = printer2.PrinterName;
                        if (printerName == "COM")
                        {
                            printer2.PrinterPort = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComPort2", "");
                            printer2.PrinterBaute = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComRate2", "");
                            printer2.CutPaper = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterComCut2", false);
                        }
                        else if (printerName == "NETWORK")
                        {
                            printer2.PrinterPort = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterIP2", "");
                            printer2.PrinterBaute = "9100";
                            printer2.CutPaper = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterNetCut2", false);
                        }
                        printer2.PrintToFile = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintToFile2", false);
                        printer2.PrintToFileFolder = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintToFileFolder2", "");
                        fmu.Printer2 = printer2;
                        string name = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontName1", "Arial");
                        string fontSize = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontSize1", "10");
                        // The size goes through float.Parse, which uses the current culture and
                        // throws on text that is not a number. A parsed size of zero or below
                        // falls back to 10 points when the font is built.
                        float size = float.Parse(fontSize);
                        FontStyle fontStyle = FontStyle.Regular;
                        // Each flag ORs in its style. A false flag ORs in Regular, which is zero
                        // and adds nothing. Example: Bold and Underline set gives Bold |
                        // Underline.
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontBold1", false) ? FontStyle.Bold : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontItalic1", false) ? FontStyle.Italic : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontStrikeout1", false) ? FontStyle.Strikeout : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterUnderLine1", false) ? FontStyle.Underline : FontStyle.Regular;
                        fmu.InvoiceFont1 = new Font(name, (size <= 0f) ? 10f : size, fontStyle);
                        name = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontName2", "Arial");
                        fontSize = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontSize2", "10");
                        size = float.Parse(fontSize);
                        fontStyle = FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontBold2", false) ? FontStyle.Bold : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontItalic2", false) ? FontStyle.Italic : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterFontStrikeout2", false) ? FontStyle.Strikeout : FontStyle.Regular;
                        fontStyle |= sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrinterUnderLine2", false) ? FontStyle.Underline : FontStyle.Regular;
                        fmu.InvoiceFont2 = new Font(name, (size <= 0f) ? 10f : size, fontStyle);
                        fmu.Mode = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Mode", "");
                        // Copies need both the FmuN_LorvaTiaChecked flag and FmuN_NumCopies above
                        // zero. A count of zero clears the flag even when the flag is set.
                        bool copiesEnabled = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_LorvaTiaChecked", false);
                        int copyCount = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_NumCopies", 0);
                        // The watermark setting is one global, overwritten for each driver in
                        // turn.
                        SysParam.gbPrintWaterMark = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_PrintWaterMark", false);
                        if (copyCount == 0)
                        {
                            copiesEnabled = false;
                        }
                        bECopies = copiesEnabled;
                        List<CopiesPrinter> list = new List<CopiesPrinter>();
                        if (copiesEnabled && (copyCount > 0))
                        {
                            int copyNumber = 1;
                            // Builds one CopiesPrinter for each copy number from 1 to the count,
                            // reading FmuN_k_Note and FmuN_k_Printer. The note gets the localized
                            // COPY word and a space in front. Example: Fmu2 with two copies reads
                            // Fmu2_1_Note, Fmu2_1_Printer, Fmu2_2_Note and Fmu2_2_Printer.
                            while (copyNumber <= copyCount)
                            {
                                CopiesPrinter printer = new CopiesPrinter();
                                printer.CopyNote = mylanguage.GetString("COPY") + " " + sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_" + copyNumber.ToString() + "_Note", "");
                                printer.CopyPrinter = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_" + copyNumber.ToString() + "_Printer", "");
                                list.Add(printer);
                                copyNumber++;
                            }
                        }
                        fmu.EnableCopies = copiesEnabled;
                        fmu.CopiesNum = copyCount;
                        fmu.CopiesPrinterList = list;
                        // The receipt rule, the default rule, the default mode and the optional E
                        // text are globals taken from this driver's mode. With several drivers,
                        // the last one's mode is what remains.
                        SysParam.gRecRule = SysFun.Fetch_RegRule(fmu.Mode);
                        SysParam.gDefaultRecRule = SysParam.gRecRule;
                        SysParam.gDefaultMode = fmu.Mode;
                        if (SysParam.gbCreateEText)
                        {
                            SysParam.gDefaultEtext = SysFun.Fetch_EText(fmu.Mode);
                            SysParam.gNoramlDefaultEtext = SysParam.gDefaultEtext;
                        }
                        // The header text is read from Header\Header_N.txt, where N is the config
                        // index and not the position in the list.
                        fmu.InvoiceHeaderInfo = SysFun.Fetch_Txt(SysFun.getAppCurr() + @"\Header\Header_" + i.ToString() + ".txt");
                        fmu.RequestPath = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_RequestDirectory", "");
                        fmu.RequestNote = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Request", "");
                        fmu.AnswerPath = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_AnswerDirectory", "");
                        fmu.AnswerNote = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_Answer", "");
                        fmu.InvoiceNote = sysProfile.GetValue("SysConfig", "Fmu" + i.ToString() + "_InvoiceName", "invoice");
                        this.FmuList.Add(fmu);
                    }
                }
                // When no driver is configured, parameter setup opens. A confirmed setup starts
                // the exit and restart path. A cancelled setup lets the loop run again, which
                // opens setup once more for as long as nothing is configured.
                if (this.FmuList.Count == 0)
                {
                    this.paramSetupToolStripMenuItem_Click(null, System.EventArgs.Empty);
                }
                else
                {
                    SysParam.BackupPosition1 = sysProfile.GetValue("SysConfig", "BackupDirectory1", "");
                    SysParam.BackupPosition2 = sysProfile.GetValue("SysConfig", "BackupDirectory2", "");
                    SysParam.BackupEPosition1 = sysProfile.GetValue("SysConfig", "BackupEDirectory1", "");
                    SysParam.BackupEPosition2 = sysProfile.GetValue("SysConfig", "BackupEDirectory2", "");
                    SysParam.ReprintBackupDirectory = sysProfile.GetValue("SysConfig", "ReprintBackupDirectory", "");
                    SysParam.ThePrombleBackupDirectory = sysProfile.GetValue("SysConfig", "ThelostZbackuppath", "");
                    // Both primary backup folders must be non-blank and pass SysFun.ABCFileExsits
                    // before the loop ends. Otherwise the backup dialog opens, and its reload runs
                    // this method again, nested inside the current call.
                    if ((SysParam.BackupPosition1.Trim().Length != 0) && (SysParam.BackupPosition2.Trim().Length != 0) && SysFun.ABCFileExsits(SysParam.BackupPosition1, SysParam.BackupPosition2))
                    {
                        break;
                    }
                    this.backupFileToolStripMenuItem_Click(null, System.EventArgs.Empty);
                }
            }
            // These settings are read only after the loop ends; gbCreateEText, which the loop
            // tests, is read before it.
            SysParam.EnableInvoice_1 = sysProfile.GetValue("SysConfig", "EnableInvoice_1", false);
            // The SysOption flags default to true when missing, except PrintZDailyToAllFmu, which
            // defaults to false.
            SysParam.gbPrintZafter24h = sysProfile.GetValue("SysOption", "PrintZafter24h", true);
            SysParam.gbPrintZatMemoryfull = sysProfile.GetValue("SysOption", "PrintZatMemoryfull", true);
            SysParam.gbPrintZtoallLorvaTia = sysProfile.GetValue("SysOption", "PrintZtoallLorvaTia", true);
            SysParam.gbStoredtheNonsigndocument = sysProfile.GetValue("SysOption", "StoredtheNonsigndocument", true);
            SysParam.gbCheckbcfilesbeforeZ = sysProfile.GetValue("SysOption", "CheckbcfilesbeforeZ", true);
            SysParam.gbCheckcfilesbeforeZ = sysProfile.GetValue("SysOption", "CheckcfilesbeforeZ", true);
            SysParam.gbPrintZDailyToAllFmu = sysProfile.GetValue("SysOption", "PrintZDailyToAllFmu", false);
            SysParam.ChannelText = sysProfile.GetValue("SysConfig", "AsTxt", false);
            // The default print offsets are 40 and 800 when the keys are missing.
            SysParam.ILeft = sysProfile.GetValue("SysConfig", "ILeft", 40);
            SysParam.ITop = sysProfile.GetValue("SysConfig", "ITop", 800);
            SysParam.ActiveModel = sysProfile.GetValue("SysConfig", "ActiveMode", "");
            SysParam.iEncodingMode = sysProfile.GetValue("SysConfig", "EncodingMode", 0);
            SysParam.EnableMultiInvoice = sysProfile.GetValue("SysConfig", "EnableMultiInvoices", false);
            SysParam.MultiInvoicesSplitText = sysProfile.GetValue("SysConfig", "MultiInvoicesSplitText", "");
            // The mail settings are copied into globals exactly as stored.
            SysParam.gsReceivers = sysProfile.GetValue("SysConfig", "Receivers", "");
            SysParam.gsSentEmail = sysProfile.GetValue("SysConfig", "SentEmail", "");
            SysParam.gsAccount = sysProfile.GetValue("SysConfig", "Account", "");
            SysParam.gsPassword = sysProfile.GetValue("SysConfig", "Password", "");
            SysParam.gsSmtp = sysProfile.GetValue("SysConfig", "Smtp", "");
            SysParam.gsSubject = sysProfile.GetValue("SysConfig", "Subject", "");
            SysParam.gsBody = sysProfile.GetValue("SysConfig", "Body", "");
            // The global invoice header always comes from Header_1.txt, whichever drivers exist.
            SysParam.Invoice_Text = SysFun.Fetch_Txt(SysFun.getAppCurr() + @"\Header\Header_" + 1.ToString() + ".txt");
            // Setting Checked to a different value raises the items' CheckedChanged handlers.
            // myOptionClick then writes the same value straight back to SysOption. An unchanged
            // value raises no event. The toolbar and tray copies are both set so they agree after
            // a load.
            this.printZAfter24hToolStripMenuItem.Checked = SysParam.gbPrintZafter24h;
            this.printZAtMemoryFullToolStripMenuItem.Checked = SysParam.gbPrintZatMemoryfull;
            this.printZToAllLorvaTiasToolStripMenuItem.Checked = SysParam.gbPrintZtoallLorvaTia;
            this.storedTheNonSignDocumentToolStripMenuItem.Checked = SysParam.gbStoredtheNonsigndocument;
            this.checkbcFilesBeforeZToolStripMenuItem.Checked = SysParam.gbCheckbcfilesbeforeZ;
            this.checkcFilesBeforeZToolStripMenuItem.Checked = SysParam.gbCheckcfilesbeforeZ;
            this.DriverBPrintZ24HMenuItem.Checked = SysParam.gbPrintZafter24h;
            this.DriverBPrintZAtFullMenuItem.Checked = SysParam.gbPrintZatMemoryfull;
            this.DriverBCheckBCMenuItem.Checked = SysParam.gbCheckbcfilesbeforeZ;
            this.DriverBCheckCMenuItem.Checked = SysParam.gbCheckcfilesbeforeZ;
            this.printZDailyToALLFMUToolStripMenuItem.Checked = SysParam.gbPrintZDailyToAllFmu;
        }

        /// <summary>
        /// Scans a driver's request folder and returns the pending requests, keyed by the request
        /// file's full path. A file qualifies when its name without extension is RequestNote, or
        /// RequestNote plus a 3-character numeric suffix, and its first line, trimmed, is ?, I, Z
        /// or X. A request already answered is skipped. That covers both a plain answer file and
        /// any per-device answer file for it.
        /// </summary>
        private Dictionary<string, DriverBAnswer> Fetch_FMUDriverBRequest(FmuDriver fmu)
        {
            Dictionary<string, DriverBAnswer> dictionary = new Dictionary<string, DriverBAnswer>();
            // Directory.GetFiles throws when RequestPath is blank or missing. The exception ends
            // the whole normal-mode pass, and myNormal's catch logs it.
            foreach (string requestFile in Directory.GetFiles(fmu.RequestPath))
            {
                string requestName = Path.GetFileNameWithoutExtension(requestFile);
                string suffix = "";
                try
                {
                    // Takes whatever follows the prefix length, without checking the prefix yet. A
                    // name shorter than RequestNote makes Substring throw, and that file is
                    // skipped. Example: RequestNote "req" with file "req123.txt" gives "123", and
                    // "req.txt" gives "".
                    suffix = requestName.Substring(fmu.RequestNote.Length, requestName.Length - fmu.RequestNote.Length);
                }
                catch
                {
                    continue;
                }
                bool exentedYear = false;
                if (suffix.Length == 3)
                {
                    try
                    {
                        int.Parse(suffix);
                        exentedYear = true;
                    }
                    catch
                    {
                        continue;
                    }
                }
                // Without a suffix the whole name must equal RequestNote. With one, the leading
                // part must equal it. Both comparisons are case-sensitive. Example: RequestNote
                // "req" accepts "req042" but not "abc042" or "REQ".
                if ((!exentedYear && (requestName == fmu.RequestNote)) || (exentedYear && (requestName.Substring(0, fmu.RequestNote.Length) == fmu.RequestNote)))
                {
                    string answerName = fmu.AnswerNote;
                    if (exentedYear)
                    {
                        answerName = answerName + suffix;
                    }
                    // The answer path is AnswerPath, a backslash, AnswerNote plus the same suffix,
                    // and the request's extension. Example: AnswerNote "ans" and request
                    // "req042.txt" give AnswerPath\ans042.txt.
                    string path = fmu.AnswerPath + @"\" + answerName + Path.GetExtension(requestFile);
                    if (File.Exists(path))
                    {
                        continue;
                    }
                    // Per-device answers add a dot, the request type word and a device number
                    // after the answer name. A matching file of any of these four kinds counts as
                    // answered, just as the plain answer file does.
                    if (Directory.GetFiles(fmu.AnswerPath, answerName + Path.GetExtension(requestFile) + ".Status?").Length > 0)
                    {
                        continue;
                    }
                    if (Directory.GetFiles(fmu.AnswerPath, answerName + Path.GetExtension(requestFile) + ".Z?").Length > 0)
                    {
                        continue;
                    }
                    if (Directory.GetFiles(fmu.AnswerPath, answerName + Path.GetExtension(requestFile) + ".X?").Length > 0)
                    {
                        continue;
                    }
                    if (Directory.GetFiles(fmu.AnswerPath, answerName + Path.GetExtension(requestFile) + ".I?").Length > 0)
                    {
                        continue;
                    }
                    // The trimmed first line is the command. A file whose command is not one of
                    // the four stays in the folder and is looked at again on every scan.
                    string command = SysFun.Fetch_LineText(requestFile, true).Trim();
                    if ((command == "?") || (command == "I") || (command == "Z") || (command == "X"))
                    {
                        string invoiceFileName = "";
                        if (command == "I")
                        {
                            invoiceFileName = SysFun.Fetch_LineText(requestFile, false).Trim();
                            if (invoiceFileName.Length == 0)
                            {
                                invoiceFileName = fmu.InvoiceNote;
                                if (exentedYear)
                                {
                                    invoiceFileName = invoiceFileName + suffix;
                                }
                                invoiceFileName = fmu.InvoicePath + @"\" + invoiceFileName + Path.GetExtension(requestFile);
                            }
                            else
                            {
                                // A named invoice is joined to InvoicePath and must resolve inside
                                // that folder. A name that climbs out with "..", or one that
                                // cannot be resolved, fails the check, and the request is left
                                // unanswered in the folder.
                                invoiceFileName = SysFun.Fetch_LineText(requestFile, false).Trim();
                                invoiceFileName = fmu.InvoicePath + @"\" + invoiceFileName;
                                if (!IsInsideFolder(fmu.InvoicePath, invoiceFileName))
                                {
                                    continue;
                                }
                            }
                        }
                        DriverBAnswer answer = new DriverBAnswer {
                            Request = command,
                            AnswerFileName = path,
                            Exented = exentedYear,
                            RequestFileName = requestFile,
                            InvoiceFileName = invoiceFileName
                        };
                        // The keys are the full paths that GetFiles returns, so each request file
                        // appears once.
                        dictionary.Add(requestFile, answer);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Resolves both paths to full form and compares them ignoring case, after making the
        /// folder end in exactly one separator. Without that separator, C:\inv would also accept
        /// C:\inv2\a.txt. Any error while resolving a path returns false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up a device serial in SysParam.gRefeedFmu. If the serial is there, the method
        /// returns the fixed status line and removes the entry, so only the next answer for that
        /// device carries it. Otherwise it returns null, and callers keep the status they already
        /// have.
        /// </summary>
        private string Fetch_RefeedStatus(string sMachine)
        {
            string status = null;
            if (SysParam.gRefeedFmu.ContainsKey(sMachine))
            {
                status = "000 004 000";
                SysParam.gRefeedFmu.Remove(sMachine);
            }
            return status;
        }

        private Invoice Fetch_InvoiceText(ref FmuDriver fmu, string sFileName, string sInvoiceFileName)
        {
            Invoice invoice = new Invoice {
                InvoicePath = null,
                InvoiceNote = null,
                InvoiceType = null,
                NewInvoiceNote = null
            };
            string oldPath = fmu.InvoicePath;
            string invoiceText = null;
            Encoding encoding = Encoding.Default;
            if (File.Exists(sInvoiceFileName))
            {
                encoding = SysFun.GetDefaultEncoding(sInvoiceFileName);
                invoiceText = SysFun.Fetch_Text(sInvoiceFileName, encoding);
            }
            // fmu is passed by ref and its InvoicePath is replaced by the invoice file itself. The
            // callers later delete fmuDriver.InvoicePath, which is how the signed invoice file
            // gets removed.
            fmu.InvoicePath = sInvoiceFileName;
            invoice.InvoicePath = sInvoiceFileName;
            invoice.InvoiceNote = invoiceText;
            invoice.InvoiceType = "TXT";
            encoding = Encoding.Default;
            invoice.DefaultEncoding = encoding;
            return invoice;
        }

        /// <summary>
        /// Returns the first acceptable invoice found in sPath, or an Invoice whose fields are all
        /// null when none is found. Files are skipped when listed in sHasChanelFileName, when their
        /// extension is not .txt in any case, when they are read-only, or when
        /// SysFun.ChannelMutiInvoices returns true for them. Outside training mode, text that
        /// SysFun.IsInvoice rejects is logged and the search goes on.
        /// </summary>
        private Invoice Fetch_InvoiceFile(string sPath, bool IsTrain, bool bCopy, string sCopyFileName, Dictionary<string, string> sHasChanelFileName, ref FmuDriver fmu)
        {
            Invoice invoice = new Invoice {
                InvoicePath = null,
                InvoiceNote = null,
                InvoiceType = null,
                NewInvoiceNote = null
            };
            // Creates the folder the first time, so the GetFiles call that follows does not throw.
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            string[] files = Directory.GetFiles(sPath);
            // Outside training mode, a requested copy file that exists narrows the search to that
            // one file.
            if ((!IsTrain && bCopy) && File.Exists(sCopyFileName))
            {
                files = new string[] { sCopyFileName };
            }
            foreach (string path in files)
            {
                if ((sHasChanelFileName != null) && sHasChanelFileName.ContainsKey(path))
                {
                    continue;
                }
                if (Path.GetExtension(path).ToLower() != ".txt")
                {
                    continue;
                }
                if (SysFun.Is_ReadOnlyFile(path))
                {
                    continue;
                }
                if (SysFun.ChannelMutiInvoices(path, IsTrain))
                {
                    continue;
                }
                Encoding defaultEncoding = SysFun.GetDefaultEncoding(path);
                invoice.InvoicePath = path;
                invoice.InvoiceNote = SysFun.Fetch_Text(path, defaultEncoding);
                invoice.OrginalNote = invoice.InvoiceNote;
                defaultEncoding = Encoding.Default;
                invoice.DefaultEncoding = defaultEncoding;
                invoice.InvoiceType = "TXT";
                // IsInvoice receives the global rule and the driver by ref, so the call can change
                // either of them. A rejected file is logged again on every pass for as long as it
                // stays in the folder.
                if (!IsTrain && !SysFun.IsInvoice(ref SysParam.gRecRule, invoice.InvoiceNote, ref fmu))
                {
                    SysFun.Save_Log(Path.GetFileName(path) + " isn't a vaild invoice.", "Error", this.myDataGridView);
                    // The fields are cleared so the Invoice returned after the last file still
                    // says that nothing was found.
                    invoice.InvoicePath = null;
                    invoice.InvoiceNote = null;
                    invoice.InvoiceType = null;
                    invoice.NewInvoiceNote = null;
                }
                else
                {
                    return invoice;
                }
            }
            return invoice;
        }

        /// <summary>
        /// Both timers stop first, so no tick starts while the form goes away. Then every serial
        /// connection in SysParam.SerialList that reports itself open is closed. Any error in this
        /// cleanup is swallowed.
        /// </summary>
        private void FMUMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.myTimer.Enabled = false;
            this.myWorkTimer.Enabled = false;
            try
            {
                if ((SysParam.SerialList != null) && (SysParam.SerialList.Count > 0))
                {
                    foreach (string printerAddress in SysParam.SerialList.Keys)
                    {
                        if (SysParam.SerialList[printerAddress].Opened)
                        {
                            SysParam.SerialList[printerAddress].Close();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only user closes are intercepted, such as the title-bar button or Alt+F4. Unless gbClose
        /// is set, the close is cancelled and the window is minimized, and FMUMainForm_SizeChanged
        /// then hides it. Closes for any other reason, such as Application.Exit or Windows shutting
        /// down, go through.
        /// </summary>
        private void FMUMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                try
                {
                    if (!this.gbClose)
                    {
                        if (base.WindowState != FormWindowState.Minimized)
                        {
                            base.WindowState = FormWindowState.Minimized;
                        }
                        e.Cancel = true;
                        return;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs when the form is first shown and again after a mode change, the backup dialog or
        /// the tray Demo toggle. Each run rereads SysConfig.xml, rebuilds FmuList, sets the work
        /// timer's interval and state from the stored mode, and refreshes the model list. The form
        /// and its grid are stored in SysParam only the first time.
        /// </summary>
        private void FMUMainForm_Load(object sender, EventArgs e)
        {
            if (SysParam.gFmuForm == null)
            {
                SysParam.gFmuForm = this;
            }
            if (SysParam.MyDataGridView == null)
            {
                SysParam.MyDataGridView = this.myDataGridView;
            }
            // Checking a tray language item whose state changes fires its CheckedChanged handler,
            // which applies and saves the language again.
            if (SysParam.Language == "GK")
            {
                this.DriverBGKMenuItem.Checked = true;
            }
            else
            {
                this.DriverBENMenuItem.Checked = true;
            }
            if (this.gbFirst)
            {
                this.gbFirst = false;
            }
            // Operator information is appended to Operation\log.txt on every load, not only at
            // start-up.
            SysFun.Save_OperaterInfo(SysFun.getAppCurr() + @"\Operation\log.txt");
            this.disabledToolStripMenuItem.Checked = false;
            this.trainToolStripMenuItem.Checked = false;
            this.normalToolStripMenuItem.Checked = false;
            LorvaTia.SysProfile.Profile sysProfile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
            bool bECopies = false;
            this.Fetch_FmuDriver(sysProfile, ref bECopies);
            // The work timer is switched off and comes back on only for Training, Normal or Demo.
            // The interval is Fmu1_Interval in seconds, default 1. Example: 5 gives 5000 ms.
            this.myWorkTimer.Enabled = false;
            this.myWorkTimer.Interval = sysProfile.GetValue("SysConfig", "Fmu1_Interval", 1) * 1000;
            // The mode is upper-cased, so any casing matches. An unknown value leaves
            // SysParam.SysMode as it was, checks no mode item, and keeps the work timer off.
            string mode = sysProfile.GetValue("SysConfig", "mode", "Disabled").ToUpper();
            if (mode != null)
            {
                if (!(mode == "DISABLED"))
                {
                    if (mode == "TRAINING")
                    {
                        SysParam.SysMode = Mode.Training;
                        this.trainToolStripMenuItem.Checked = true;
                        this.myWorkTimer.Enabled = true;
                    }
                    else if (mode == "NORMAL")
                    {
                        SysParam.SysMode = Mode.Normal;
                        this.normalToolStripMenuItem.Checked = true;
                        this.myWorkTimer.Enabled = true;
                    }
                    else if (mode == "DEMO")
                    {
                        SysParam.SysMode = Mode.Demo;
                        this.demoToolStripMenuItem.Checked = true;
                        this.myWorkTimer.Enabled = true;
                    }
                }
                else
                {
                    SysParam.SysMode = Mode.Disabled;
                    this.disabledToolStripMenuItem.Checked = true;
                }
            }
            // Only the tray Demo entry, stored as DriverBMode, sets this. When it is on,
            // normal-mode requests are answered with fixed fake data and no device is contacted.
            if (sysProfile.GetValue("SysConfig", "DriverBMode", "").ToUpper() == "DEMO")
            {
                this.toolStripMenuItem14.Checked = true;
                SysParam.DriverBDemo = true;
            }
            else
            {
                SysParam.DriverBDemo = false;
                this.toolStripMenuItem14.Checked = false;
            }
            if (SysParam.SysMode == Mode.Normal)
            {
                // The tray entry shows the action it will take: Disabled while in normal mode,
                // Enable otherwise.
                this.enableToolStripMenuItem.Text = mylanguage.GetString("Disabled");
            }
            else
            {
                this.enableToolStripMenuItem.Text = mylanguage.GetString("Enable");
            }
            this.Load_ListBox();
            // Sends the M command to every known device on each load and discards both the reply
            // and the message.
            if (SysParam.SignaturePrinter != null)
            {
                for (int i = 0; i < SysParam.SignaturePrinter.Count; i++)
                {
                    FmuPrinter printer = new FmuPrinter();
                    object result = null;
                    string message = printer.ReceiveFlag(SysParam.SignaturePrinter[i], "M", ref result, false);
                }
            }
        }

        /// <summary>
        /// A minimized window is also hidden, so it leaves the taskbar. Double-clicking the tray
        /// icon brings it back.
        /// </summary>
        private void FMUMainForm_SizeChanged(object sender, EventArgs e)
        {
            if (base.WindowState == FormWindowState.Minimized)
            {
                base.Visible = false;
            }
        }

        private void ftpSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FtpSettingForm form = new FtpSettingForm();
            form.ShowDialog();
            form.Dispose();
            form = null;
        }

        /// <summary>
        /// Looks up a slip signature by number in the first backup folder, under the device number
        /// and its sub-folders whose names start with 20. In each folder it reads the first file
        /// matching device*0001_b.txt and compares the third space-separated field. It stops at the
        /// first folder whose opening number is at least the wanted one, then searches every _b
        /// file of the folder before it. Example: folders starting at 1 and 50, wanted 30: the
        /// first folder is searched.
        /// </summary>
        private void Get_SlipSignature(string sFmuNo, string sNo)
        {
            string message = mylanguage.GetString("Signaturedoesnotexist");
            string folder = SysParam.BackupPosition1;
            // Adds a backslash only when the path does not already end in one. Fetch_FmuDriver's
            // loop leaves BackupPosition1 non-blank, so there is a last character to check.
            if (folder.Trim().Substring(folder.Length - 1, 1) == @"\")
            {
                folder = folder + sFmuNo;
            }
            else
            {
                folder = folder + @"\" + sFmuNo;
            }
            if (!Directory.Exists(folder))
            {
                MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string lastFolder = null;
            bool found = false;
            // The walk relies on GetDirectories returning the day folders in ascending name order.
            foreach (string dayFolder in Directory.GetDirectories(folder, "20*", SearchOption.TopDirectoryOnly))
            {
                foreach (string file in Directory.GetFiles(dayFolder, sFmuNo + "*0001_b.txt"))
                {
                    string slipText = SysFun.Fetch_Txt(file);
                    string[] parts = slipText.Split(new char[] { ' ' });
                    // The number is compared as an int, so a field "0070" matches a request for
                    // 70. A hit on a folder's first file is shown straight away.
                    if (int.Parse(parts[2]) == int.Parse(sNo))
                    {
                        MessageBox.Show(slipText, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (!(int.Parse(sNo) > int.Parse(parts[2])))
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
                lastFolder = dayFolder;
            }
            // lastFolder is still null when there are no day folders, or when the first folder's
            // opening number is already above the wanted one.
            if (lastFolder == null)
            {
                MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The chosen folder is searched across all its _b files, not just the 0001 file.
                foreach (string file in Directory.GetFiles(lastFolder, sFmuNo + "*_b.txt"))
                {
                    string slipText = SysFun.Fetch_Txt(file);
                    string[] parts = slipText.Split(new char[] { ' ' });
                    if (int.Parse(parts[2]) == int.Parse(sNo))
                    {
                        MessageBox.Show(slipText, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it the timers, the tray icon and both context
        /// menus, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout for the toolbar, grid, model list, status bar, tray icon and both
        /// context menus. Menu Tag strings are the codes that myModeClick (0 to 3), myOptionClick
        /// (0 to 6) and ServiceMenu_Click switch on, and a service has the same Tag in the toolbar
        /// and the tray. Most tray items get their Click handlers in LoadDriverBEvent. myTimer
        /// starts enabled with a 1000 ms interval, while myWorkTimer starts off until
        /// FMUMainForm_Load sets a mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FMUMainForm));
            this.MainPanel = new Panel();
            this.TitlePanel = new Panel();
            this.TitleLabel = new Label();
            this.DeleteButton = new Button();
            this.AdjustButton = new Button();
            this.ModeListBox = new ListBox();
            this.myScript = new StatusStrip();
            this.StatusLabel = new ToolStripStatusLabel();
            this.myDataGridView = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.MyToolScript = new ToolStrip();
            this.ModeToolButton = new ToolStripDropDownButton();
            this.disabledToolStripMenuItem = new ToolStripMenuItem();
            this.normalToolStripMenuItem = new ToolStripMenuItem();
            this.trainToolStripMenuItem = new ToolStripMenuItem();
            this.demoToolStripMenuItem = new ToolStripMenuItem();
            this.ReprintToolStripButton = new ToolStripButton();
            this.ReportButton1 = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.ServicesButton = new ToolStripDropDownButton();
            this.dailyToolStripMenuItem = new ToolStripMenuItem();
            this.printReportToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.OptionStripMenuItem = new ToolStripMenuItem();
            this.printZAfter24hToolStripMenuItem = new ToolStripMenuItem();
            this.printZAtMemoryFullToolStripMenuItem = new ToolStripMenuItem();
            this.printZToAllLorvaTiasToolStripMenuItem = new ToolStripMenuItem();
            this.storedTheNonSignDocumentToolStripMenuItem = new ToolStripMenuItem();
            this.checkbcFilesBeforeZToolStripMenuItem = new ToolStripMenuItem();
            this.checkcFilesBeforeZToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.fmuStatusToolStripMenuItem = new ToolStripMenuItem();
            this.clearErrorToolStripMenuItem = new ToolStripMenuItem();
            this.cancelToolStripMenuItem = new ToolStripMenuItem();
            this.fmuDateTimeToolStripMenuItem = new ToolStripMenuItem();
            this.fmuHeadersToolStripMenuItem = new ToolStripMenuItem();
            this.refeedToolStripMenuItem = new ToolStripMenuItem();
            this.getSlipSignaturesToolStripMenuItem = new ToolStripMenuItem();
            this.getZSignToolStripMenuItem = new ToolStripMenuItem();
            this.receiveToolStripMenuItem = new ToolStripMenuItem();
            this.theLostZToolStripMenuItem = new ToolStripMenuItem();
            this.allTheZToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.errorsToolStripMenuItem = new ToolStripMenuItem();
            this.historyToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.fisaclMemoryReportToolStripMenuItem = new ToolStripMenuItem();
            this.ReadFiscalReportToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem13 = new ToolStripMenuItem();
            this.hardwareTestToolStripMenuItem = new ToolStripMenuItem();
            this.eToolStripMenuItem = new ToolStripMenuItem();
            this.SettingToolButton = new ToolStripDropDownButton();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.englishToolStripMenuItem = new ToolStripMenuItem();
            this.geekToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.paramSetupToolStripMenuItem = new ToolStripMenuItem();
            this.backupFileToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.ftpSettingToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.RegisterToolButton = new ToolStripDropDownButton();
            this.registerToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.MANUALMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.registerToolStripMenuItem1 = new ToolStripMenuItem();
            this.lOGToolStripMenuItem = new ToolStripMenuItem();
            this.label1 = new Label();
            this.myTimer = new System.Windows.Forms.Timer(this.components);
            this.myWorkTimer = new System.Windows.Forms.Timer(this.components);
            this.myNotify = new NotifyIcon(this.components);
            this.myContextMenu = new ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.DriverBContextMenu = new ContextMenuStrip(this.components);
            this.enableToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem14 = new ToolStripMenuItem();
            this.parameSetupToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripSeparator();
            this.aboutLorvaTiaDriverBToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripSeparator();
            this.ServiceDialyClosureMenuItem = new ToolStripMenuItem();
            this.ServicePrintReportMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.DriverBLanguageMenuItem = new ToolStripMenuItem();
            this.DriverBENMenuItem = new ToolStripMenuItem();
            this.DriverBGKMenuItem = new ToolStripMenuItem();
            this.OptionScriptMenuItem = new ToolStripMenuItem();
            this.DriverBPrintZ24HMenuItem = new ToolStripMenuItem();
            this.DriverBPrintZAtFullMenuItem = new ToolStripMenuItem();
            this.DriverBCheckBCMenuItem = new ToolStripMenuItem();
            this.DriverBCheckCMenuItem = new ToolStripMenuItem();
            this.printZDailyToALLFMUToolStripMenuItem = new ToolStripMenuItem();
            this.servicesToolStripMenuItem = new ToolStripMenuItem();
            this.ServiceFmuStatusMenuItem = new ToolStripMenuItem();
            this.ServiceFmuDateTimeMenuItem = new ToolStripMenuItem();
            this.ServiceFmuHeadersMenuItem = new ToolStripMenuItem();
            this.ServiceRefeedMenuItem = new ToolStripMenuItem();
            this.ServiceGetSlipSignaturesMenuItem = new ToolStripMenuItem();
            this.ServiceGetZSignaturesMenuItem = new ToolStripMenuItem();
            this.ServiceTheLostBMenuItem = new ToolStripMenuItem();
            this.ServiceTheLostZMenuItem = new ToolStripMenuItem();
            this.ServiceAllTheZMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem11 = new ToolStripSeparator();
            this.ServiceErrorsMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem12 = new ToolStripSeparator();
            this.ServiceFisaclMemoryReportMenuItem = new ToolStripMenuItem();
            this.ServiceReadFiscalMemoryMenuItem = new ToolStripMenuItem();
            this.ServiceHardwareTestMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.label2 = new Label();
            this.MainPanel.SuspendLayout();
            this.TitlePanel.SuspendLayout();
            this.myScript.SuspendLayout();
            ((ISupportInitialize) this.myDataGridView).BeginInit();
            this.MyToolScript.SuspendLayout();
            this.myContextMenu.SuspendLayout();
            this.DriverBContextMenu.SuspendLayout();
            base.SuspendLayout();
            this.MainPanel.Controls.Add(this.label2);
            this.MainPanel.Controls.Add(this.TitlePanel);
            this.MainPanel.Controls.Add(this.DeleteButton);
            this.MainPanel.Controls.Add(this.AdjustButton);
            this.MainPanel.Controls.Add(this.ModeListBox);
            this.MainPanel.Controls.Add(this.myScript);
            this.MainPanel.Controls.Add(this.myDataGridView);
            this.MainPanel.Controls.Add(this.MyToolScript);
            this.MainPanel.Dock = DockStyle.Fill;
            this.MainPanel.Location = new Point(0, 78);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new Size(1000, 454);
            this.MainPanel.TabIndex = 3;
            this.TitlePanel.Controls.Add(this.TitleLabel);
            this.TitlePanel.Location = new Point(357, 177);
            this.TitlePanel.Name = "TitlePanel";
            this.TitlePanel.Size = new Size(287, 100);
            this.TitlePanel.TabIndex = 8;
            this.TitlePanel.Visible = false;
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Location = new Point(18, 37);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new Size(65, 12);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = "..........";
            this.DeleteButton.Location = new Point(841, 385);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new Size(142, 34);
            this.DeleteButton.TabIndex = 7;
            this.DeleteButton.Text = "Delete";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            this.AdjustButton.Location = new Point(696, 385);
            this.AdjustButton.Name = "AdjustButton";
            this.AdjustButton.Size = new Size(142, 34);
            this.AdjustButton.TabIndex = 6;
            this.AdjustButton.Text = "Adjust";
            this.AdjustButton.UseVisualStyleBackColor = true;
            this.AdjustButton.Click += new System.EventHandler(this.AdjustButton_Click);
            this.ModeListBox.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ModeListBox.ForeColor = Color.Black;
            this.ModeListBox.FormattingEnabled = true;
            this.ModeListBox.ItemHeight = 22;
            this.ModeListBox.Location = new Point(692, 111);
            this.ModeListBox.Name = "ModeListBox";
            this.ModeListBox.Size = new Size(296, 268);
            this.ModeListBox.TabIndex = 4;
            this.ModeListBox.DrawItem += new DrawItemEventHandler(this.ModeListBox_DrawItem);
            this.ModeListBox.SelectedIndexChanged += new System.EventHandler(this.ModeListBox_SelectedIndexChanged);
            this.myScript.Items.AddRange(new ToolStripItem[] { this.StatusLabel });
            this.myScript.Location = new Point(0, 432);
            this.myScript.Name = "myScript";
            this.myScript.Size = new Size(1000, 22);
            this.myScript.TabIndex = 3;
            this.myScript.Text = "statusStrip1";
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new Size(0, 17);
            this.myDataGridView.AllowUserToAddRows = false;
            style.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.myDataGridView.AlternatingRowsDefaultCellStyle = style;
            this.myDataGridView.BackgroundColor = Color.White;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.myDataGridView.ColumnHeadersDefaultCellStyle = style2;
            this.myDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4 });
            this.myDataGridView.GridColor = Color.FromArgb(0xcb, 0xe1, 0xfc);
            this.myDataGridView.Location = new Point(0, 79);
            this.myDataGridView.Name = "myDataGridView";
            this.myDataGridView.ReadOnly = true;
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = Color.FromArgb(0xcb, 0xe1, 0xfc);
            style3.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            style3.ForeColor = SystemColors.WindowText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.myDataGridView.RowHeadersDefaultCellStyle = style3;
            this.myDataGridView.RowTemplate.Height = 23;
            this.myDataGridView.Size = new Size(675, 350);
            this.myDataGridView.TabIndex = 1;
            this.Column1.DataPropertyName = "Index";
            this.Column1.HeaderText = "Index";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 95;
            this.Column2.DataPropertyName = "DateTime";
            this.Column2.HeaderText = "DateTime";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 150;
            this.Column3.DataPropertyName = "Note";
            this.Column3.HeaderText = "Note";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 230;
            this.Column4.DataPropertyName = "Status";
            this.Column4.HeaderText = "Status";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 130;
            this.MyToolScript.Items.AddRange(new ToolStripItem[] { this.ModeToolButton, this.ReprintToolStripButton, this.ReportButton1, this.toolStripButton1, this.ServicesButton, this.SettingToolButton, this.toolStripSeparator1, this.RegisterToolButton });
            this.MyToolScript.Location = new Point(0, 0);
            this.MyToolScript.Name = "MyToolScript";
            this.MyToolScript.Size = new Size(1000, 79);
            this.MyToolScript.TabIndex = 0;
            this.MyToolScript.Tag = "";
            this.MyToolScript.Text = "toolStrip1";
            this.ModeToolButton.DropDownItems.AddRange(new ToolStripItem[] { this.disabledToolStripMenuItem, this.normalToolStripMenuItem, this.trainToolStripMenuItem, this.demoToolStripMenuItem });
            this.ModeToolButton.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ModeToolButton.Image = (Image) manager.GetObject("ModeToolButton.Image");
            this.ModeToolButton.ImageScaling = ToolStripItemImageScaling.None;
            this.ModeToolButton.ImageTransparentColor = Color.Magenta;
            this.ModeToolButton.Name = "ModeToolButton";
            this.ModeToolButton.Size = new Size(154, 76);
            this.ModeToolButton.Text = "Mode Select";
            this.disabledToolStripMenuItem.Name = "disabledToolStripMenuItem";
            this.disabledToolStripMenuItem.Size = new Size(123, 22);
            this.disabledToolStripMenuItem.Tag = "0";
            this.disabledToolStripMenuItem.Text = "Disabled";
            this.disabledToolStripMenuItem.Click += new System.EventHandler(this.myModeClick);
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new Size(123, 22);
            this.normalToolStripMenuItem.Tag = "1";
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.myModeClick);
            this.trainToolStripMenuItem.Name = "trainToolStripMenuItem";
            this.trainToolStripMenuItem.Size = new Size(123, 22);
            this.trainToolStripMenuItem.Tag = "2";
            this.trainToolStripMenuItem.Text = "Train";
            this.trainToolStripMenuItem.Click += new System.EventHandler(this.myModeClick);
            this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
            this.demoToolStripMenuItem.Size = new Size(123, 22);
            this.demoToolStripMenuItem.Tag = "3";
            this.demoToolStripMenuItem.Text = "Demo";
            this.demoToolStripMenuItem.Click += new System.EventHandler(this.myModeClick);
            this.ReprintToolStripButton.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ReprintToolStripButton.Image = (Image) manager.GetObject("ReprintToolStripButton.Image");
            this.ReprintToolStripButton.ImageScaling = ToolStripItemImageScaling.None;
            this.ReprintToolStripButton.ImageTransparentColor = Color.Magenta;
            this.ReprintToolStripButton.Name = "ReprintToolStripButton";
            this.ReprintToolStripButton.Size = new Size(124, 76);
            this.ReprintToolStripButton.Text = "Reprint";
            this.ReprintToolStripButton.Click += new System.EventHandler(this.ReprintToolStripButton_Click);
            this.ReportButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ReportButton1.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ReportButton1.Image = (Image) manager.GetObject("ReportButton1.Image");
            this.ReportButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.ReportButton1.ImageTransparentColor = Color.Magenta;
            this.ReportButton1.Name = "ReportButton1";
            this.ReportButton1.Size = new Size(86, 76);
            this.ReportButton1.Text = "X Report";
            this.ReportButton1.Click += new System.EventHandler(this.ReportButton1_Click);
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = (Image) manager.GetObject("toolStripButton1.Image");
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(86, 76);
            this.toolStripButton1.Text = "Z Report";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.ServicesButton.DoubleClickEnabled = true;
            this.ServicesButton.DropDownItems.AddRange(new ToolStripItem[] { this.dailyToolStripMenuItem, this.printReportToolStripMenuItem, this.toolStripMenuItem3, this.OptionStripMenuItem, this.toolStripSeparator4, this.fmuStatusToolStripMenuItem, this.clearErrorToolStripMenuItem, this.cancelToolStripMenuItem, this.fmuDateTimeToolStripMenuItem, this.fmuHeadersToolStripMenuItem, this.refeedToolStripMenuItem, 
                this.getSlipSignaturesToolStripMenuItem, this.getZSignToolStripMenuItem, this.receiveToolStripMenuItem, this.theLostZToolStripMenuItem, this.allTheZToolStripMenuItem, this.toolStripMenuItem4, this.errorsToolStripMenuItem, this.historyToolStripMenuItem, this.toolStripMenuItem5, this.fisaclMemoryReportToolStripMenuItem, this.ReadFiscalReportToolStripMenuItem, 
                this.toolStripMenuItem13, this.hardwareTestToolStripMenuItem, this.eToolStripMenuItem
             });
            this.ServicesButton.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ServicesButton.Image = (Image) manager.GetObject("ServicesButton.Image");
            this.ServicesButton.ImageScaling = ToolStripItemImageScaling.None;
            this.ServicesButton.ImageTransparentColor = Color.Magenta;
            this.ServicesButton.Name = "ServicesButton";
            this.ServicesButton.Size = new Size(134, 76);
            this.ServicesButton.Text = "Services";
            this.dailyToolStripMenuItem.Name = "dailyToolStripMenuItem";
            this.dailyToolStripMenuItem.Size = new Size(197, 22);
            this.dailyToolStripMenuItem.Tag = "0";
            this.dailyToolStripMenuItem.Text = "Daily Closure";
            this.dailyToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.printReportToolStripMenuItem.Name = "printReportToolStripMenuItem";
            this.printReportToolStripMenuItem.Size = new Size(197, 22);
            this.printReportToolStripMenuItem.Tag = "1";
            this.printReportToolStripMenuItem.Text = "Print Report";
            this.printReportToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(194, 6);
            this.OptionStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.printZAfter24hToolStripMenuItem, this.printZAtMemoryFullToolStripMenuItem, this.printZToAllLorvaTiasToolStripMenuItem, this.storedTheNonSignDocumentToolStripMenuItem, this.checkbcFilesBeforeZToolStripMenuItem, this.checkcFilesBeforeZToolStripMenuItem });
            this.OptionStripMenuItem.Name = "OptionStripMenuItem";
            this.OptionStripMenuItem.Size = new Size(197, 22);
            this.OptionStripMenuItem.Text = "Option";
            this.printZAfter24hToolStripMenuItem.Checked = true;
            this.printZAfter24hToolStripMenuItem.CheckOnClick = true;
            this.printZAfter24hToolStripMenuItem.CheckState = CheckState.Checked;
            this.printZAfter24hToolStripMenuItem.Name = "printZAfter24hToolStripMenuItem";
            this.printZAfter24hToolStripMenuItem.Size = new Size(245, 22);
            this.printZAfter24hToolStripMenuItem.Tag = "0";
            this.printZAfter24hToolStripMenuItem.Text = "Print Z after 24h";
            this.printZAfter24hToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.printZAtMemoryFullToolStripMenuItem.Checked = true;
            this.printZAtMemoryFullToolStripMenuItem.CheckOnClick = true;
            this.printZAtMemoryFullToolStripMenuItem.CheckState = CheckState.Checked;
            this.printZAtMemoryFullToolStripMenuItem.Name = "printZAtMemoryFullToolStripMenuItem";
            this.printZAtMemoryFullToolStripMenuItem.Size = new Size(245, 22);
            this.printZAtMemoryFullToolStripMenuItem.Tag = "1";
            this.printZAtMemoryFullToolStripMenuItem.Text = "Print Z at Memory full";
            this.printZAtMemoryFullToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.printZToAllLorvaTiasToolStripMenuItem.Checked = true;
            this.printZToAllLorvaTiasToolStripMenuItem.CheckOnClick = true;
            this.printZToAllLorvaTiasToolStripMenuItem.CheckState = CheckState.Checked;
            this.printZToAllLorvaTiasToolStripMenuItem.Name = "printZToAllLorvaTiasToolStripMenuItem";
            this.printZToAllLorvaTiasToolStripMenuItem.Size = new Size(245, 22);
            this.printZToAllLorvaTiasToolStripMenuItem.Tag = "2";
            this.printZToAllLorvaTiasToolStripMenuItem.Text = "Print Z to all LorvaTia\'s";
            this.printZToAllLorvaTiasToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.storedTheNonSignDocumentToolStripMenuItem.Checked = true;
            this.storedTheNonSignDocumentToolStripMenuItem.CheckOnClick = true;
            this.storedTheNonSignDocumentToolStripMenuItem.CheckState = CheckState.Checked;
            this.storedTheNonSignDocumentToolStripMenuItem.Name = "storedTheNonSignDocumentToolStripMenuItem";
            this.storedTheNonSignDocumentToolStripMenuItem.Size = new Size(245, 22);
            this.storedTheNonSignDocumentToolStripMenuItem.Tag = "3";
            this.storedTheNonSignDocumentToolStripMenuItem.Text = "Stored the Non sign document";
            this.storedTheNonSignDocumentToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.checkbcFilesBeforeZToolStripMenuItem.Checked = true;
            this.checkbcFilesBeforeZToolStripMenuItem.CheckOnClick = true;
            this.checkbcFilesBeforeZToolStripMenuItem.CheckState = CheckState.Checked;
            this.checkbcFilesBeforeZToolStripMenuItem.Name = "checkbcFilesBeforeZToolStripMenuItem";
            this.checkbcFilesBeforeZToolStripMenuItem.Size = new Size(245, 22);
            this.checkbcFilesBeforeZToolStripMenuItem.Tag = "4";
            this.checkbcFilesBeforeZToolStripMenuItem.Text = "Check _b_c files before Z";
            this.checkbcFilesBeforeZToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.checkcFilesBeforeZToolStripMenuItem.Checked = true;
            this.checkcFilesBeforeZToolStripMenuItem.CheckOnClick = true;
            this.checkcFilesBeforeZToolStripMenuItem.CheckState = CheckState.Checked;
            this.checkcFilesBeforeZToolStripMenuItem.Name = "checkcFilesBeforeZToolStripMenuItem";
            this.checkcFilesBeforeZToolStripMenuItem.Size = new Size(245, 22);
            this.checkcFilesBeforeZToolStripMenuItem.Tag = "5";
            this.checkcFilesBeforeZToolStripMenuItem.Text = "Check _c files before Z";
            this.checkcFilesBeforeZToolStripMenuItem.CheckedChanged += new System.EventHandler(this.myOptionClick);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(194, 6);
            this.fmuStatusToolStripMenuItem.Name = "fmuStatusToolStripMenuItem";
            this.fmuStatusToolStripMenuItem.Size = new Size(197, 22);
            this.fmuStatusToolStripMenuItem.Tag = "2";
            this.fmuStatusToolStripMenuItem.Text = "Fmu Status";
            this.fmuStatusToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.clearErrorToolStripMenuItem.Name = "clearErrorToolStripMenuItem";
            this.clearErrorToolStripMenuItem.Size = new Size(197, 22);
            this.clearErrorToolStripMenuItem.Tag = "3";
            this.clearErrorToolStripMenuItem.Text = "Clear Error";
            this.clearErrorToolStripMenuItem.Visible = false;
            this.clearErrorToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new Size(197, 22);
            this.cancelToolStripMenuItem.Tag = "4";
            this.cancelToolStripMenuItem.Text = "Cancel Cycle";
            this.cancelToolStripMenuItem.Visible = false;
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.fmuDateTimeToolStripMenuItem.Name = "fmuDateTimeToolStripMenuItem";
            this.fmuDateTimeToolStripMenuItem.Size = new Size(197, 22);
            this.fmuDateTimeToolStripMenuItem.Tag = "5";
            this.fmuDateTimeToolStripMenuItem.Text = "Fmu Date Time";
            this.fmuDateTimeToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.fmuHeadersToolStripMenuItem.Name = "fmuHeadersToolStripMenuItem";
            this.fmuHeadersToolStripMenuItem.Size = new Size(197, 22);
            this.fmuHeadersToolStripMenuItem.Tag = "6";
            this.fmuHeadersToolStripMenuItem.Text = "Fmu Headers..";
            this.fmuHeadersToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.refeedToolStripMenuItem.Name = "refeedToolStripMenuItem";
            this.refeedToolStripMenuItem.Size = new Size(197, 22);
            this.refeedToolStripMenuItem.Tag = "7";
            this.refeedToolStripMenuItem.Text = "Refeed";
            this.refeedToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.getSlipSignaturesToolStripMenuItem.Name = "getSlipSignaturesToolStripMenuItem";
            this.getSlipSignaturesToolStripMenuItem.Size = new Size(197, 22);
            this.getSlipSignaturesToolStripMenuItem.Tag = "8";
            this.getSlipSignaturesToolStripMenuItem.Text = "Get Slip Signatures";
            this.getSlipSignaturesToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.getZSignToolStripMenuItem.Name = "getZSignToolStripMenuItem";
            this.getZSignToolStripMenuItem.Size = new Size(197, 22);
            this.getZSignToolStripMenuItem.Tag = "9";
            this.getZSignToolStripMenuItem.Text = "Get Z Signatures";
            this.getZSignToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.receiveToolStripMenuItem.Name = "receiveToolStripMenuItem";
            this.receiveToolStripMenuItem.Size = new Size(197, 22);
            this.receiveToolStripMenuItem.Tag = "10";
            this.receiveToolStripMenuItem.Text = "The Lost B";
            this.receiveToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.theLostZToolStripMenuItem.Name = "theLostZToolStripMenuItem";
            this.theLostZToolStripMenuItem.Size = new Size(197, 22);
            this.theLostZToolStripMenuItem.Tag = "11";
            this.theLostZToolStripMenuItem.Text = "The Lost Z";
            this.theLostZToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.allTheZToolStripMenuItem.Name = "allTheZToolStripMenuItem";
            this.allTheZToolStripMenuItem.Size = new Size(197, 22);
            this.allTheZToolStripMenuItem.Tag = "12";
            this.allTheZToolStripMenuItem.Text = "All The Z";
            this.allTheZToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(194, 6);
            this.errorsToolStripMenuItem.Name = "errorsToolStripMenuItem";
            this.errorsToolStripMenuItem.Size = new Size(197, 22);
            this.errorsToolStripMenuItem.Tag = "13";
            this.errorsToolStripMenuItem.Text = "Errors";
            this.errorsToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.historyToolStripMenuItem.Name = "historyToolStripMenuItem";
            this.historyToolStripMenuItem.Size = new Size(197, 22);
            this.historyToolStripMenuItem.Tag = "14";
            this.historyToolStripMenuItem.Text = "History";
            this.historyToolStripMenuItem.Visible = false;
            this.historyToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(194, 6);
            this.fisaclMemoryReportToolStripMenuItem.Name = "fisaclMemoryReportToolStripMenuItem";
            this.fisaclMemoryReportToolStripMenuItem.Size = new Size(197, 22);
            this.fisaclMemoryReportToolStripMenuItem.Tag = "15";
            this.fisaclMemoryReportToolStripMenuItem.Text = "Fisacl Memory Report";
            this.fisaclMemoryReportToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.ReadFiscalReportToolStripMenuItem.Name = "ReadFiscalReportToolStripMenuItem";
            this.ReadFiscalReportToolStripMenuItem.Size = new Size(197, 22);
            this.ReadFiscalReportToolStripMenuItem.Tag = "18";
            this.ReadFiscalReportToolStripMenuItem.Text = "Read Fiscal Memory";
            this.ReadFiscalReportToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new Size(197, 22);
            this.toolStripMenuItem13.Tag = "19";
            this.toolStripMenuItem13.Text = "Log Reports";
            this.toolStripMenuItem13.Visible = false;
            this.toolStripMenuItem13.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.hardwareTestToolStripMenuItem.Name = "hardwareTestToolStripMenuItem";
            this.hardwareTestToolStripMenuItem.Size = new Size(197, 22);
            this.hardwareTestToolStripMenuItem.Tag = "16";
            this.hardwareTestToolStripMenuItem.Text = "Hardware Test";
            this.hardwareTestToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            this.eToolStripMenuItem.Size = new Size(197, 22);
            this.eToolStripMenuItem.Tag = "17";
            this.eToolStripMenuItem.Text = "Ethernet Setup";
            this.eToolStripMenuItem.Visible = false;
            this.eToolStripMenuItem.Click += new System.EventHandler(this.ServiceMenu_Click);
            this.SettingToolButton.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem6, this.toolStripMenuItem2, this.paramSetupToolStripMenuItem, this.backupFileToolStripMenuItem, this.toolStripSeparator3, this.ftpSettingToolStripMenuItem });
            this.SettingToolButton.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SettingToolButton.Image = (Image) manager.GetObject("SettingToolButton.Image");
            this.SettingToolButton.ImageScaling = ToolStripItemImageScaling.None;
            this.SettingToolButton.ImageTransparentColor = Color.Magenta;
            this.SettingToolButton.Name = "SettingToolButton";
            this.SettingToolButton.Size = new Size(124, 76);
            this.SettingToolButton.Text = "Setting";
            this.toolStripMenuItem6.DropDownItems.AddRange(new ToolStripItem[] { this.englishToolStripMenuItem, this.geekToolStripMenuItem });
            this.toolStripMenuItem6.Image = (Image) manager.GetObject("toolStripMenuItem6.Image");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(148, 22);
            this.toolStripMenuItem6.Text = "Language";
            this.toolStripMenuItem6.Visible = false;
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new Size(115, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.englishToolStripMenuItem_CheckStateChanged);
            this.geekToolStripMenuItem.CheckOnClick = true;
            this.geekToolStripMenuItem.Name = "geekToolStripMenuItem";
            this.geekToolStripMenuItem.Size = new Size(115, 22);
            this.geekToolStripMenuItem.Text = "Greek";
            this.geekToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.geekToolStripMenuItem_CheckStateChanged);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(145, 6);
            this.paramSetupToolStripMenuItem.Image = (Image) manager.GetObject("paramSetupToolStripMenuItem.Image");
            this.paramSetupToolStripMenuItem.Name = "paramSetupToolStripMenuItem";
            this.paramSetupToolStripMenuItem.Size = new Size(148, 22);
            this.paramSetupToolStripMenuItem.Text = "Param Setup";
            this.paramSetupToolStripMenuItem.Click += new System.EventHandler(this.paramSetupToolStripMenuItem_Click);
            this.backupFileToolStripMenuItem.Image = (Image) manager.GetObject("backupFileToolStripMenuItem.Image");
            this.backupFileToolStripMenuItem.Name = "backupFileToolStripMenuItem";
            this.backupFileToolStripMenuItem.Size = new Size(148, 22);
            this.backupFileToolStripMenuItem.Text = "Backup File";
            this.backupFileToolStripMenuItem.Click += new System.EventHandler(this.backupFileToolStripMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(145, 6);
            this.ftpSettingToolStripMenuItem.Name = "ftpSettingToolStripMenuItem";
            this.ftpSettingToolStripMenuItem.Size = new Size(148, 22);
            this.ftpSettingToolStripMenuItem.Text = "Ftp Setting";
            this.ftpSettingToolStripMenuItem.Click += new System.EventHandler(this.ftpSettingToolStripMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 79);
            this.RegisterToolButton.DropDownItems.AddRange(new ToolStripItem[] { this.registerToolStripMenuItem, this.updateToolStripMenuItem, this.MANUALMenuItem, this.toolStripSeparator2, this.registerToolStripMenuItem1, this.lOGToolStripMenuItem });
            this.RegisterToolButton.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.RegisterToolButton.Image = (Image) manager.GetObject("RegisterToolButton.Image");
            this.RegisterToolButton.ImageScaling = ToolStripItemImageScaling.None;
            this.RegisterToolButton.ImageTransparentColor = Color.Magenta;
            this.RegisterToolButton.Name = "RegisterToolButton";
            this.RegisterToolButton.Size = new Size(117, 76);
            this.RegisterToolButton.Text = "Help";
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new Size(162, 22);
            this.registerToolStripMenuItem.Text = "Remote Control";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new Size(162, 22);
            this.updateToolStripMenuItem.Text = "History log";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            this.MANUALMenuItem.Name = "MANUALMenuItem";
            this.MANUALMenuItem.Size = new Size(162, 22);
            this.MANUALMenuItem.Text = "Manual";
            this.MANUALMenuItem.Click += new System.EventHandler(this.MANUALMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(159, 6);
            this.registerToolStripMenuItem1.Name = "registerToolStripMenuItem1";
            this.registerToolStripMenuItem1.Size = new Size(162, 22);
            this.registerToolStripMenuItem1.Text = "About";
            this.registerToolStripMenuItem1.Click += new System.EventHandler(this.registerToolStripMenuItem1_Click);
            this.lOGToolStripMenuItem.Name = "lOGToolStripMenuItem";
            this.lOGToolStripMenuItem.Size = new Size(162, 22);
            this.lOGToolStripMenuItem.Text = "LOG";
            this.lOGToolStripMenuItem.Click += new System.EventHandler(this.lOGToolStripMenuItem_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(781, 85);
            this.label1.Name = "label1";
            this.label1.Size = new Size(113, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Signature Criteria";
            this.label1.Visible = false;
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            this.myWorkTimer.Tick += new System.EventHandler(this.myWorkTimer_Tick);
            this.myNotify.BalloonTipIcon = ToolTipIcon.Info;
            this.myNotify.BalloonTipText = "LorvaTia Driver";
            this.myNotify.BalloonTipTitle = "LorvaTia Driver";
            this.myNotify.ContextMenuStrip = this.myContextMenu;
            this.myNotify.Icon = (Icon) manager.GetObject("myNotify.Icon");
            this.myNotify.Text = "LorvaTia Driver";
            this.myNotify.Visible = true;
            this.myNotify.MouseDoubleClick += new MouseEventHandler(this.myNotify_MouseDoubleClick);
            this.myContextMenu.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1 });
            this.myContextMenu.Name = "myContextMenu";
            this.myContextMenu.Size = new Size(93, 26);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(92, 22);
            this.toolStripMenuItem1.Text = "Exit";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            this.DriverBContextMenu.Items.AddRange(new ToolStripItem[] { this.enableToolStripMenuItem, this.toolStripMenuItem14, this.parameSetupToolStripMenuItem, this.toolStripMenuItem10, this.toolStripMenuItem7, this.aboutLorvaTiaDriverBToolStripMenuItem, this.toolStripMenuItem8, this.ServiceDialyClosureMenuItem, this.ServicePrintReportMenuItem, this.toolStripSeparator5, 
                this.DriverBLanguageMenuItem, this.OptionScriptMenuItem, this.servicesToolStripMenuItem, this.toolStripMenuItem9, this.exitToolStripMenuItem
             });
            this.DriverBContextMenu.Name = "DriverBContextMenu";
            this.DriverBContextMenu.Size = new Size(185, 270);
            this.enableToolStripMenuItem.Name = "enableToolStripMenuItem";
            this.enableToolStripMenuItem.Size = new Size(184, 22);
            this.enableToolStripMenuItem.Text = "Enable";
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new Size(184, 22);
            this.toolStripMenuItem14.Text = "Demo";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            this.parameSetupToolStripMenuItem.Name = "parameSetupToolStripMenuItem";
            this.parameSetupToolStripMenuItem.Size = new Size(184, 22);
            this.parameSetupToolStripMenuItem.Text = "Parame Setup";
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new Size(184, 22);
            this.toolStripMenuItem10.Text = "Backup File";
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new Size(181, 6);
            this.aboutLorvaTiaDriverBToolStripMenuItem.Name = "aboutLorvaTiaDriverBToolStripMenuItem";
            this.aboutLorvaTiaDriverBToolStripMenuItem.Size = new Size(184, 22);
            this.aboutLorvaTiaDriverBToolStripMenuItem.Text = "About LorvaTiaDriverB";
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new Size(181, 6);
            this.ServiceDialyClosureMenuItem.Name = "ServiceDialyClosureMenuItem";
            this.ServiceDialyClosureMenuItem.Size = new Size(184, 22);
            this.ServiceDialyClosureMenuItem.Tag = "0";
            this.ServiceDialyClosureMenuItem.Text = "Daily Closure";
            this.ServicePrintReportMenuItem.Name = "ServicePrintReportMenuItem";
            this.ServicePrintReportMenuItem.Size = new Size(184, 22);
            this.ServicePrintReportMenuItem.Tag = "1";
            this.ServicePrintReportMenuItem.Text = "Print Report";
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(181, 6);
            this.DriverBLanguageMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.DriverBENMenuItem, this.DriverBGKMenuItem });
            this.DriverBLanguageMenuItem.Image = (Image) manager.GetObject("DriverBLanguageMenuItem.Image");
            this.DriverBLanguageMenuItem.Name = "DriverBLanguageMenuItem";
            this.DriverBLanguageMenuItem.Size = new Size(184, 22);
            this.DriverBLanguageMenuItem.Text = "Language";
            this.DriverBENMenuItem.CheckOnClick = true;
            this.DriverBENMenuItem.Name = "DriverBENMenuItem";
            this.DriverBENMenuItem.Size = new Size(107, 22);
            this.DriverBENMenuItem.Text = "English";
            this.DriverBENMenuItem.CheckedChanged += new System.EventHandler(this.englishToolStripMenuItem_CheckStateChanged);
            this.DriverBGKMenuItem.CheckOnClick = true;
            this.DriverBGKMenuItem.Name = "DriverBGKMenuItem";
            this.DriverBGKMenuItem.Size = new Size(107, 22);
            this.DriverBGKMenuItem.Text = "Greek";
            this.DriverBGKMenuItem.CheckedChanged += new System.EventHandler(this.geekToolStripMenuItem_CheckStateChanged);
            this.OptionScriptMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.DriverBPrintZ24HMenuItem, this.DriverBPrintZAtFullMenuItem, this.DriverBCheckBCMenuItem, this.DriverBCheckCMenuItem, this.printZDailyToALLFMUToolStripMenuItem });
            this.OptionScriptMenuItem.Name = "OptionScriptMenuItem";
            this.OptionScriptMenuItem.Size = new Size(184, 22);
            this.OptionScriptMenuItem.Text = "Option";
            this.DriverBPrintZ24HMenuItem.Checked = true;
            this.DriverBPrintZ24HMenuItem.CheckOnClick = true;
            this.DriverBPrintZ24HMenuItem.CheckState = CheckState.Checked;
            this.DriverBPrintZ24HMenuItem.Name = "DriverBPrintZ24HMenuItem";
            this.DriverBPrintZ24HMenuItem.Size = new Size(195, 22);
            this.DriverBPrintZ24HMenuItem.Tag = "0";
            this.DriverBPrintZ24HMenuItem.Text = "Print Z after 24h";
            this.DriverBPrintZAtFullMenuItem.Checked = true;
            this.DriverBPrintZAtFullMenuItem.CheckOnClick = true;
            this.DriverBPrintZAtFullMenuItem.CheckState = CheckState.Checked;
            this.DriverBPrintZAtFullMenuItem.Name = "DriverBPrintZAtFullMenuItem";
            this.DriverBPrintZAtFullMenuItem.Size = new Size(195, 22);
            this.DriverBPrintZAtFullMenuItem.Tag = "1";
            this.DriverBPrintZAtFullMenuItem.Text = "Print Z at Memory full";
            this.DriverBCheckBCMenuItem.Checked = true;
            this.DriverBCheckBCMenuItem.CheckOnClick = true;
            this.DriverBCheckBCMenuItem.CheckState = CheckState.Checked;
            this.DriverBCheckBCMenuItem.Name = "DriverBCheckBCMenuItem";
            this.DriverBCheckBCMenuItem.Size = new Size(195, 22);
            this.DriverBCheckBCMenuItem.Tag = "4";
            this.DriverBCheckBCMenuItem.Text = "Check _b_c files before Z";
            this.DriverBCheckCMenuItem.Checked = true;
            this.DriverBCheckCMenuItem.CheckOnClick = true;
            this.DriverBCheckCMenuItem.CheckState = CheckState.Checked;
            this.DriverBCheckCMenuItem.Name = "DriverBCheckCMenuItem";
            this.DriverBCheckCMenuItem.Size = new Size(195, 22);
            this.DriverBCheckCMenuItem.Tag = "5";
            this.DriverBCheckCMenuItem.Text = "Check _c files before Z";
            this.printZDailyToALLFMUToolStripMenuItem.CheckOnClick = true;
            this.printZDailyToALLFMUToolStripMenuItem.Name = "printZDailyToALLFMUToolStripMenuItem";
            this.printZDailyToALLFMUToolStripMenuItem.Size = new Size(195, 22);
            this.printZDailyToALLFMUToolStripMenuItem.Tag = "6";
            this.printZDailyToALLFMUToolStripMenuItem.Text = "Print Z Daily to ALL FMU";
            this.servicesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.ServiceFmuStatusMenuItem, this.ServiceFmuDateTimeMenuItem, this.ServiceFmuHeadersMenuItem, this.ServiceRefeedMenuItem, this.ServiceGetSlipSignaturesMenuItem, this.ServiceGetZSignaturesMenuItem, this.ServiceTheLostBMenuItem, this.ServiceTheLostZMenuItem, this.ServiceAllTheZMenuItem, this.toolStripMenuItem11, this.ServiceErrorsMenuItem, this.toolStripMenuItem12, 
                this.ServiceFisaclMemoryReportMenuItem, this.ServiceReadFiscalMemoryMenuItem, this.ServiceHardwareTestMenuItem
             });
            this.servicesToolStripMenuItem.Name = "servicesToolStripMenuItem";
            this.servicesToolStripMenuItem.Size = new Size(184, 22);
            this.servicesToolStripMenuItem.Text = "Services";
            this.ServiceFmuStatusMenuItem.Name = "ServiceFmuStatusMenuItem";
            this.ServiceFmuStatusMenuItem.Size = new Size(177, 22);
            this.ServiceFmuStatusMenuItem.Tag = "2";
            this.ServiceFmuStatusMenuItem.Text = "Fmu Status";
            this.ServiceFmuDateTimeMenuItem.Name = "ServiceFmuDateTimeMenuItem";
            this.ServiceFmuDateTimeMenuItem.Size = new Size(177, 22);
            this.ServiceFmuDateTimeMenuItem.Tag = "5";
            this.ServiceFmuDateTimeMenuItem.Text = "Fmu DataTime";
            this.ServiceFmuHeadersMenuItem.Name = "ServiceFmuHeadersMenuItem";
            this.ServiceFmuHeadersMenuItem.Size = new Size(177, 22);
            this.ServiceFmuHeadersMenuItem.Tag = "6";
            this.ServiceFmuHeadersMenuItem.Text = "Fmu Headers..";
            this.ServiceRefeedMenuItem.Name = "ServiceRefeedMenuItem";
            this.ServiceRefeedMenuItem.Size = new Size(177, 22);
            this.ServiceRefeedMenuItem.Tag = "7";
            this.ServiceRefeedMenuItem.Text = "Refeed";
            this.ServiceGetSlipSignaturesMenuItem.Name = "ServiceGetSlipSignaturesMenuItem";
            this.ServiceGetSlipSignaturesMenuItem.Size = new Size(177, 22);
            this.ServiceGetSlipSignaturesMenuItem.Tag = "8";
            this.ServiceGetSlipSignaturesMenuItem.Text = "Get Slip Signatures";
            this.ServiceGetZSignaturesMenuItem.Name = "ServiceGetZSignaturesMenuItem";
            this.ServiceGetZSignaturesMenuItem.Size = new Size(177, 22);
            this.ServiceGetZSignaturesMenuItem.Tag = "9";
            this.ServiceGetZSignaturesMenuItem.Text = "Get Z Signatures";
            this.ServiceTheLostBMenuItem.Name = "ServiceTheLostBMenuItem";
            this.ServiceTheLostBMenuItem.Size = new Size(177, 22);
            this.ServiceTheLostBMenuItem.Tag = "10";
            this.ServiceTheLostBMenuItem.Text = "The Lost B";
            this.ServiceTheLostZMenuItem.Name = "ServiceTheLostZMenuItem";
            this.ServiceTheLostZMenuItem.Size = new Size(177, 22);
            this.ServiceTheLostZMenuItem.Tag = "11";
            this.ServiceTheLostZMenuItem.Text = "The Lost Z";
            this.ServiceAllTheZMenuItem.Name = "ServiceAllTheZMenuItem";
            this.ServiceAllTheZMenuItem.Size = new Size(177, 22);
            this.ServiceAllTheZMenuItem.Tag = "12";
            this.ServiceAllTheZMenuItem.Text = "All The Z";
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new Size(174, 6);
            this.ServiceErrorsMenuItem.Name = "ServiceErrorsMenuItem";
            this.ServiceErrorsMenuItem.Size = new Size(177, 22);
            this.ServiceErrorsMenuItem.Tag = "13";
            this.ServiceErrorsMenuItem.Text = "Errors";
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new Size(174, 6);
            this.ServiceFisaclMemoryReportMenuItem.Name = "ServiceFisaclMemoryReportMenuItem";
            this.ServiceFisaclMemoryReportMenuItem.Size = new Size(177, 22);
            this.ServiceFisaclMemoryReportMenuItem.Tag = "15";
            this.ServiceFisaclMemoryReportMenuItem.Text = "Fisacl Memory Report";
            this.ServiceReadFiscalMemoryMenuItem.Name = "ServiceReadFiscalMemoryMenuItem";
            this.ServiceReadFiscalMemoryMenuItem.Size = new Size(177, 22);
            this.ServiceReadFiscalMemoryMenuItem.Tag = "18";
            this.ServiceReadFiscalMemoryMenuItem.Text = "Read Fiscal Memory";
            this.ServiceHardwareTestMenuItem.Name = "ServiceHardwareTestMenuItem";
            this.ServiceHardwareTestMenuItem.Size = new Size(177, 22);
            this.ServiceHardwareTestMenuItem.Tag = "16";
            this.ServiceHardwareTestMenuItem.Text = "Hardware Test";
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new Size(181, 6);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(184, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(781, 85);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "Signature Criteria";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(1000, 532);
            base.Controls.Add(this.MainPanel);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "FMUMainForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Load += new System.EventHandler(this.FMUMainForm_Load);
            base.SizeChanged += new System.EventHandler(this.FMUMainForm_SizeChanged);
            base.FormClosing += new FormClosingEventHandler(this.FMUMainForm_FormClosing);
            base.FormClosed += new FormClosedEventHandler(this.FMUMainForm_FormClosed);
            base.Controls.SetChildIndex(this.MainPanel, 0);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.TitlePanel.ResumeLayout(false);
            this.TitlePanel.PerformLayout();
            this.myScript.ResumeLayout(false);
            this.myScript.PerformLayout();
            ((ISupportInitialize) this.myDataGridView).EndInit();
            this.MyToolScript.ResumeLayout(false);
            this.MyToolScript.PerformLayout();
            this.myContextMenu.ResumeLayout(false);
            this.DriverBContextMenu.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Wires the tray menu to the toolbar's handlers. Exit, setup, About and backup reuse the
        /// toolbar methods. Each service item goes to ServiceMenu_Click, which reads the same Tag
        /// numbers, and the option items go to myOptionClick. Enable maps to myEnableDisableClick,
        /// which toggles between Normal and Disabled.
        /// </summary>
        private void LoadDriverBEvent()
        {
            this.exitToolStripMenuItem.Click += new EventHandler(this.toolStripMenuItem1_Click);
            this.parameSetupToolStripMenuItem.Click += new EventHandler(this.paramSetupToolStripMenuItem_Click);
            this.aboutLorvaTiaDriverBToolStripMenuItem.Click += new EventHandler(this.registerToolStripMenuItem1_Click);
            this.enableToolStripMenuItem.Click += new EventHandler(this.myEnableDisableClick);
            this.toolStripMenuItem10.Click += new EventHandler(this.backupFileToolStripMenuItem_Click);
            this.ServiceDialyClosureMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServicePrintReportMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceFmuStatusMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceFmuDateTimeMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceFmuHeadersMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceRefeedMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceGetSlipSignaturesMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceGetZSignaturesMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceTheLostBMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceTheLostZMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceAllTheZMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceErrorsMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceFisaclMemoryReportMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceReadFiscalMemoryMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.ServiceHardwareTestMenuItem.Click += new EventHandler(this.ServiceMenu_Click);
            this.DriverBPrintZ24HMenuItem.CheckedChanged += new EventHandler(this.myOptionClick);
            this.DriverBPrintZAtFullMenuItem.CheckedChanged += new EventHandler(this.myOptionClick);
            this.DriverBCheckBCMenuItem.CheckedChanged += new EventHandler(this.myOptionClick);
            this.DriverBCheckCMenuItem.CheckedChanged += new EventHandler(this.myOptionClick);
            this.printZDailyToALLFMUToolStripMenuItem.CheckedChanged += new EventHandler(this.myOptionClick);
        }

        private void lOGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OperationLog log = new OperationLog();
            log.ShowDialog();
            log.Dispose();
            log = null;
        }

        /// <summary>
        /// Lists every .mod file in the folder SysFun.getAppCurr returns, by file name up to the
        /// first dot. Example: Retail.mod shows as Retail. Adjust and Delete build the path back as
        /// name plus .mod, so a file such as a.b.mod is listed as "a" and its own path is not
        /// rebuilt.
        /// </summary>
        private void Load_ListBox()
        {
            this.ModeListBox.Items.Clear();
            foreach (string modelFile in Directory.GetFiles(SysFun.getAppCurr(), "*.mod"))
            {
                string[] pathParts = modelFile.Split(new char[] { '\\', Path.DirectorySeparatorChar });
                string item = pathParts[pathParts.Length - 1].Split(new char[] { '.' })[0];
                this.ModeListBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Opens the manual PDF with the shell's default program, choosing the Greek file when the
        /// language is GK. When the file is missing, nothing happens.
        /// </summary>
        private void MANUALMenuItem_Click(object sender, EventArgs e)
        {
            string file = Path.Combine(Application.StartupPath, "Manual", "LorvaTia Driver Instruction.pdf");
            if (SysParam.Language == "GK")
            {
                file = Path.Combine(Application.StartupPath, "Manual", "Lorvatia manual－GREEK.pdf");
            }
            if (File.Exists(file))
            {
                Process.Start(file);
            }
        }

        private void ModeListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
        }

        private void ModeListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void MyToolScript_SizeChanged(object sender, EventArgs e)
        {
            base.SuspendLayout();
            base.Controls["ListPanel"].Width = base.Width - this.MyToolScript.Width - 3;
            base.Controls["ListPanel"].Left = this.MyToolScript.Width + 3;
            base.ResumeLayout();
        }

        /// <summary>
        /// In Disabled mode the tick switches off its own timer, so no further pass runs until a
        /// reload with another mode turns it back on.
        /// </summary>
        private void myDisabled()
        {
            this.myWorkTimer.Enabled = false;
        }

        /// <summary>
        /// The tray toggle moves only between Normal and Disabled. From Training or Demo it goes to
        /// Normal. The matching toolbar item is passed as sender, so myModeClick reads that item's
        /// Tag.
        /// </summary>
        private void myEnableDisableClick(object sender, EventArgs e)
        {
            if (SysParam.SysMode == Mode.Normal)
            {
                this.myModeClick(this.disabledToolStripMenuItem, e);
            }
            else
            {
                this.myModeClick(this.normalToolStripMenuItem, e);
            }
            if (SysParam.SysMode == Mode.Normal)
            {
                this.enableToolStripMenuItem.Text = mylanguage.GetString("Disabled");
            }
            else
            {
                this.enableToolStripMenuItem.Text = mylanguage.GetString("Enable");
            }
        }

        /// <summary>
        /// Checks only the chosen mode item, stores the mode that its Tag selects (0 Disabled, 1
        /// Normal, 2 Training, 3 Demo) under SysConfig/mode, sets SysParam.SysMode, logs the
        /// change, and reloads. A Tag outside 0 to 3 stores nothing and leaves the mode as it was.
        /// </summary>
        private void myModeClick(object sender, EventArgs e)
        {
            this.disabledToolStripMenuItem.Checked = false;
            this.trainToolStripMenuItem.Checked = false;
            this.normalToolStripMenuItem.Checked = false;
            this.demoToolStripMenuItem.Checked = false;
            ((ToolStripMenuItem) sender).Checked = true;
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
            string modeCode = ((ToolStripMenuItem) sender).Tag.ToString();
            if (modeCode != null)
            {
                if (!(modeCode == "0"))
                {
                    if (modeCode == "1")
                    {
                        profile.SetValue("SysConfig", "mode", "Normal");
                        SysParam.SysMode = Mode.Normal;
                    }
                    else if (modeCode == "2")
                    {
                        profile.SetValue("SysConfig", "mode", "Training");
                        SysParam.SysMode = Mode.Training;
                    }
                    else if (modeCode == "3")
                    {
                        profile.SetValue("SysConfig", "mode", "Demo");
                        SysParam.SysMode = Mode.Demo;
                    }
                }
                else
                {
                    profile.SetValue("SysConfig", "mode", "Disabled");
                    SysParam.SysMode = Mode.Disabled;
                }
            }
            // The reload reads the stored mode back, and that is what starts or stops the work
            // timer for the new mode.
            SysFun.Save_Log("ChangeMode:" + SysParam.SysMode.ToString(), "Info", this.myDataGridView);
            this.FMUMainForm_Load(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Runs one work-timer pass in normal mode (bNormal true) or demo mode (false). The work
        /// timer stays off during the pass so ticks cannot overlap. Demo mode always turns it back
        /// on at the end. Normal mode turns it back on after the last driver, or in the catch when
        /// something throws. Demo signs pending invoices with a fake signature. Normal mode first
        /// recovers lost Z data where a device's status asks for it, then answers each driver's
        /// request files.
        /// </summary>
        private void myNormal(bool bNormal)
        {
            this.myWorkTimer.Enabled = false;
            // The clock timer is switched back on if it has been stopped.
            if (!this.myTimer.Enabled)
            {
                this.myTimer.Enabled = true;
            }
            try
            {
                string demoSignText = "";
                if (!bNormal)
                {
                    // The fake signature is 40 'X' characters. The date and time come from the
                    // local clock as ddMMyy and HHmm.
                    demoSignText = demoSignText.PadRight(40, 'X');
                    for (int i = 0; i < this.FmuList.Count; i++)
                    {
                        FmuDriver fmuDriver = this.FmuList[i];
                        DateTime now = DateTime.Now;
                        Signature signature = new Signature();
                        signature.DailySignNumber = "DEMO";
                        signature.Sign = demoSignText;
                        signature.SignDate = now.ToString("ddMMyy");
                        signature.SignTime = now.ToString("HHmm");
                        signature.DeviceSerialNumber = "ABC12345678";
                        signature.LastZClosureNumber = "0001";
                        SysParam.myModeFile = fmuDriver.Mode;
                        List<string> copyFiles = new List<string>();
                        bool firstCopies = true;
                        // One loop turn signs one invoice file. When copies are enabled, the first
                        // turn writes the copy files and records them in copyFiles. Each later turn
                        // drops one entry, and the loop ends when copyFiles is empty, so each copy file
                        // is picked up by Fetch_InvoiceFile in turn.
                        while (true)
                        {
                            // Demo signing passes no exclusion list and no copy file, so the first
                            // acceptable .txt file in the driver's folder is taken.
                            Invoice gInvoice = this.Fetch_InvoiceFile(fmuDriver.InvoicePath, false, false, "", null, ref fmuDriver);
                            string invoicePath = gInvoice.InvoicePath;
                            if (invoicePath == null)
                            {
                                break;
                            }
                            try
                            {
                                // A value from Get_CopiesPrinter marks this file as a copy and
                                // supplies its note and printer. No value marks it as the fact
                                // invoice.
                                CopiesPrinter? copy = SysFun.Get_CopiesPrinter(invoicePath, fmuDriver.CopiesPrinterList, fmuDriver.EnableCopies);
                                if (firstCopies)
                                {
                                    SysFun.Copy_CopiesFile(invoicePath, fmuDriver.CopiesPrinterList, fmuDriver.EnableCopies, ref copyFiles);
                                    firstCopies = false;
                                }
                                else if (copyFiles.Count > 0)
                                {
                                    // Each later turn drops one entry, so the number of turns
                                    // follows the number of copy files written on the first turn.
                                    copyFiles.RemoveAt(0);
                                }
                                if (copy.HasValue)
                                {
                                    gInvoice.FactInvoice = false;
                                    // In Greek the copy note is also added as the first line of
                                    // the printed text. In English it goes only into CopyNote.
                                    if (SysParam.Language == "GK")
                                    {
                                        gInvoice.InvoiceNote = copy.Value.CopyNote + "\r\n" + gInvoice.InvoiceNote;
                                    }
                                    gInvoice.CopyNote = copy.Value.CopyNote;
                                    gInvoice.CopyPrinter = copy.Value.CopyPrinter;
                                }
                                else
                                {
                                    // The original is the fact invoice. When copies are enabled it
                                    // is labelled with the localized ORIGINAL word, which Greek
                                    // also prints as a first line.
                                    gInvoice.FactInvoice = true;
                                    gInvoice.CopyNote = "";
                                    gInvoice.CopyPrinter = "";
                                    if (fmuDriver.EnableCopies)
                                    {
                                        if (SysParam.Language == "GK")
                                        {
                                            gInvoice.InvoiceNote = mylanguage.GetString("ORIGINAL") + "\r\n" + gInvoice.InvoiceNote;
                                        }
                                        gInvoice.CopyNote = mylanguage.GetString("ORIGINAL");
                                    }
                                }
                                SysFun.SignPrinter(signature, fmuDriver.Mode, gInvoice, fmuDriver, this.myDataGridView, false, false, bNormal);
                                // With no copies left, the loop ends after one invoice. So each
                                // tick signs at most one original, plus its copies, per driver,
                                // and other files wait for later ticks.
                                if (copyFiles.Count > 0)
                                {
                                    continue;
                                }
                                break;
                            }
                            catch (Exception signException)
                            {
                                // A failure is logged and ends this driver's loop. The next driver
                                // in FmuList still runs.
                                SysFun.Save_Log(signException.Message, "Error", this.myDataGridView);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // For each device, STATUS is read first. Devices with no reply or with an
                    // error text are skipped. A status that parses into exactly 17 entries whose
                    // last entry is "1" makes SysFun.GetLostZ run for that device. M is then sent
                    // to every device that answered.
                    if (SysParam.SignaturePrinter != null)
                    {
                        FmuPrinter statusPrinter = new FmuPrinter();
                        foreach (string socket in SysParam.SignaturePrinter)
                        {
                            object statusObj = null;
                            string statusResult = statusPrinter.ReceiveFlag(socket, "STATUS", ref statusObj, false);
                            if (statusObj == null)
                            {
                                continue;
                            }
                            if (statusResult.Trim().Length != 0)
                            {
                                continue;
                            }
                            List<string> status = SysFun.Fetch_Status(statusObj.ToString());
                            if ((status.Count == 17) && (status[16] == "1"))
                            {
                                SysFun.GetLostZ(socket);
                            }
                            statusPrinter.ReceiveFlag(socket, "M", ref statusObj, false);
                        }
                    }
                    // myWorkTimer_Tick calls this branch only when at least one device is known,
                    // and the Count reads below rely on that.
                    for (int j = 0; j < this.FmuList.Count; j++)
                    {
                        FmuDriver fmuDriver = this.FmuList[j];
                        SysParam.myModeFile = fmuDriver.Mode;
                        List<Invoice> queuedInvoices = new List<Invoice>();
                        // queuedInvoices is empty at this point, so this branch runs whenever at least one
                        // signature device is known. Because of that, the block at the end of the
                        // loop always takes the path that turns the work timer back on, after the
                        // last device.
                        if (queuedInvoices.Count < SysParam.SignaturePrinter.Count)
                        {
                            // Checked for every driver on every tick. While the backup folders
                            // fail the check, a message box appears for each driver and no request
                            // is answered.
                            if (!SysFun.ABCFileExsits(SysParam.BackupPosition1, SysParam.BackupPosition2))
                            {
                                MessageBox.Show("ABC Folder or Backup ABC Folder not exsited");
                            }
                            else
                            {
                                // All pending requests for this driver are handled in one pass, in
                                // the order the dictionary returns them.
                                Dictionary<string, DriverBAnswer> requests = this.Fetch_FMUDriverBRequest(fmuDriver);
                                foreach (string requestFile in requests.Keys)
                                {
                                    DriverBAnswer answer = requests[requestFile];
                                    if (SysParam.DriverBDemo)
                                    {
                                        if (answer.Request == "I")
                                        {
                                            string demoAnswerFile = answer.AnswerFileName;
                                            Invoice demoInvoice = this.Fetch_InvoiceText(ref fmuDriver, requestFile, answer.InvoiceFileName);
                                            if (demoInvoice.InvoiceNote == null)
                                            {
                                                // A missing invoice file leaves the request in the
                                                // folder, so it is tried again on the next tick.
                                                continue;
                                            }
                                            Signature demoSign = new Signature {
                                                DailySignNumber = "DEMO",
                                                ProgressiveNumber = "0595",
                                                Sign = "".PadRight(40, 'X'),
                                                SignDate = "060611",
                                                SignTime = "1132",
                                                DeviceSerialNumber = "DEMO123456",
                                                LastZClosureNumber = "0001",
                                                NextZNumber = "0004"
                                            };
                                            string demoText = SysFun.Fetch_ReturnValue();
                                            demoText = "0\r\n000 000 000\r\n" + demoText;
                                            SysFun.SignPrinter(demoSign, "", demoInvoice, fmuDriver, this.myDataGridView, false, false, false);
                                            this.Channel_DriverBText(demoAnswerFile, requestFile, demoText);
                                            if (File.Exists(fmuDriver.InvoicePath))
                                            {
                                                File.Delete(fmuDriver.InvoicePath);
                                            }
                                        }
                                        else if ((answer.Request == "?") || (answer.Request == "Z") || (answer.Request == "X"))
                                        {
                                            DriverBInfo demoInfo = new DriverBInfo {
                                                DriverBFlag = 0,
                                                DriverBNote = "000 000 000"
                                            };
                                            string demoText = SysFun.Fetch_ReturnValue();
                                            demoText = demoInfo.DriverBFlag + "\r\n" + demoInfo.DriverBNote + "\r\n" + demoText;
                                            this.Channel_DriverBText(answer.AnswerFileName, requestFile, demoText);
                                        }
                                        continue;
                                    }
                                    // gDriverB is cleared so the Z and X branches only see a value
                                    // set while this request runs. bExecuteCommand is raised while
                                    // a command runs and lowered after it.
                                    SysParam.gDriverB = null;
                                    SysParam.bExecuteCommand = false;
                                    string request = answer.Request;
                                    if (request == "?")
                                    {
                                        SysParam.bExecuteCommand = true;
                                        // With one device the answer file name is used as it is.
                                        // With several, each device writes its own file: the
                                        // answer name, a dot, Status and the device's 1-based
                                        // position. Example: ans.txt with two devices gives
                                        // ans.txt.Status1 and ans.txt.Status2.
                                        string suffix = (SysParam.SignaturePrinter.Count == 1) ? "" : "Status";
                                        int index = 0;
                                        foreach (string socket in SysParam.SignaturePrinter)
                                        {
                                            index++;
                                            // Each device starts with flag 2 and the fixed note.
                                            // Only a STATUS read with an empty message changes
                                            // that to flag 0 with the note from the reply.
                                            DriverBInfo info = new DriverBInfo {
                                                DriverBFlag = 2,
                                                DriverBNote = "000 000 008"
                                            };
                                            object reply = null;
                                            FmuPrinter printer = new FmuPrinter();
                                            string result = printer.ReceiveFlag(socket, "STATUS", ref reply, false);
                                            string answerFile = answer.AnswerFileName;
                                            if (suffix.Length != 0)
                                            {
                                                answerFile = answerFile + "." + suffix + index;
                                            }
                                            // A missing reply with any error other than the
                                            // localized connect-failure text ends the ? request
                                            // for this and all later devices. A connect failure
                                            // instead goes on and writes a flag-2 answer for that
                                            // device.
                                            if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                            {
                                                break;
                                            }
                                            if (result.Trim().Length == 0)
                                            {
                                                info.DriverBFlag = 0;
                                                info.DriverBNote = SysFun.Fetch_DriverBStatus(reply.ToString());
                                            }
                                            if (info.DriverBFlag == 2)
                                            {
                                                this.Channel_DriverBText(answerFile, requestFile, info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n");
                                            }
                                            else
                                            {
                                                reply = null;
                                                result = printer.ReceiveFlag(socket, "DriverBStatus", ref reply, false);
                                                if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                                {
                                                    break;
                                                }
                                                string answerText = "";
                                                if (result.Trim().Length == 0)
                                                {
                                                    // The DriverBStatus reply is split on '/'. Fields 3
                                                    // and 4 go through Fetch_FormatLeft with '0' to
                                                    // width 4. Field 5 goes through Format_FMUDate and
                                                    // is followed by the first 4 characters of field 6.
                                                    // Fields 7 and 8 come next, then a literal M line,
                                                    // field 10 to width 8 and field 11 to width 2. Field
                                                    // 7 is also the serial checked for a refeed
                                                    // override.
                                                    string[] statusFields = reply.ToString().Split(new char[] { '/' });
                                                    try
                                                    {
                                                        answerText = SysFun.Fetch_FormatLeft(statusFields[3], '0', 4) + "\r\n" + SysFun.Fetch_FormatLeft(statusFields[4], '0', 4) + "\r\n" + SysFun.Format_FMUDate(statusFields[5]) + statusFields[6].Substring(0, 4) + "\r\n" + statusFields[7] + "\r\n" + statusFields[8] + "\r\nM\r\n" + SysFun.Fetch_FormatLeft(statusFields[10], '0', 8) + "\r\n" + SysFun.Fetch_FormatLeft(statusFields[11], '0', 2);
                                                        string refeed = this.Fetch_RefeedStatus(statusFields[7]);
                                                        if (refeed != null)
                                                        {
                                                            info.DriverBNote = refeed;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // A reply with fewer than 12 fields, or with field 6
                                                        // shorter than 4 characters, throws. That ends the
                                                        // loop and leaves this device and the later ones
                                                        // without an answer.
                                                        break;
                                                    }
                                                    answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n" + answerText;
                                                }
                                                // When DriverBStatus returns an error text,
                                                // answerText stays empty and an empty answer file is
                                                // written.
                                                this.Channel_DriverBText(answerFile, requestFile, answerText);
                                            }
                                        }
                                        SysParam.bExecuteCommand = false;
                                    }
                                    else if (request == "I")
                                    {
                                        SysParam.bExecuteCommand = true;
                                        DriverBInfo info = new DriverBInfo {
                                            DriverBFlag = 2,
                                            DriverBNote = "000 000 008"
                                        };
                                        Invoice invoice = this.Fetch_InvoiceText(ref fmuDriver, requestFile, answer.InvoiceFileName);
                                        if (invoice.InvoiceNote == null)
                                        {
                                            SysParam.bExecuteCommand = false;
                                            continue;
                                        }
                                        this.gIndex++;
                                        if (this.gIndex > SysParam.SignaturePrinter.Count)
                                        {
                                            this.gIndex = 1;
                                        }
                                        object reply = invoice.InvoiceNote;
                                        int index = 0;
                                        // With several devices, the answer files end in .I and the
                                        // device's position.
                                        string suffix = (SysParam.SignaturePrinter.Count == 1) ? "" : "I";
                                        FmuPrinter printer = new FmuPrinter();
                                        string result = printer.ReceiveFlag(SysParam.SignaturePrinter[this.gIndex - 1], "STATUS", ref reply, false);
                                        string answerFile = answer.AnswerFileName;
                                        if (suffix.Length != 0)
                                        {
                                            answerFile = answerFile + "." + suffix + this.gIndex;
                                        }
                                        // The same rule as for ?, except that continue moves on to
                                        // the next request and leaves this one for a later tick.
                                        if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                        {
                                            SysParam.bExecuteCommand = false;
                                            continue;
                                        }
                                        if (result.Trim().Length == 0)
                                        {
                                            info.DriverBFlag = 0;
                                            info.DriverBNote = SysFun.Fetch_DriverBStatus(reply.ToString());
                                            reply = invoice.InvoiceNote;
                                            // The S command sends the invoice text in reply. A
                                            // success is an empty message together with a reply
                                            // that can be cast to Signature.
                                            result = printer.ReceiveFlag(SysParam.SignaturePrinter[this.gIndex - 1], "S", ref reply, true);
                                            if ((result.Trim().Length == 0) && (reply != null))
                                            {
                                                Signature sign;
                                                try
                                                {
                                                    sign = (Signature) reply;
                                                }
                                                catch
                                                {
                                                    SysParam.bExecuteCommand = false;
                                                    continue;
                                                }
                                                // The answer lines, in order: the signature, the
                                                // daily number to width 4 followed by a space, the
                                                // progressive number to width 8, the date plus the
                                                // first 4 characters of the time, the device serial,
                                                // and the next Z number to width 4. Flag and status
                                                // lines go in front below.
                                                string answerText = sign.Sign + "\r\n" + SysFun.Fetch_FormatLeft(sign.DailySignNumber, '0', 4) + " \r\n" + SysFun.Fetch_FormatLeft(sign.ProgressiveNumber, '0', 8) + "\r\n" + SysFun.Format_FMUDate(sign.SignDate) + sign.SignTime.Substring(0, 4) + "\r\n" + sign.DeviceSerialNumber + "\r\n" + SysFun.Fetch_FormatLeft(sign.NextZNumber, '0', 4);
                                                string refeed = this.Fetch_RefeedStatus(sign.DeviceSerialNumber);
                                                if (refeed != null)
                                                {
                                                    info.DriverBNote = refeed;
                                                }
                                                answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n" + answerText;
                                                // The signed invoice is printed before the answer is
                                                // written. If printing throws, the outer catch logs
                                                // it and the request stays for another try.
                                                SysFun.SignPrinter(sign, "", invoice, fmuDriver, this.myDataGridView, false, false, true);
                                                this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                if (File.Exists(fmuDriver.InvoicePath))
                                                {
                                                    File.Delete(fmuDriver.InvoicePath);
                                                }
                                                SysParam.bExecuteCommand = false;
                                                continue;
                                            }
                                            // On the DateLimit result the request is left
                                            // unanswered, and the invoice kept, for a later tick.
                                            if (result == "DateLimit")
                                            {
                                                SysParam.bExecuteCommand = false;
                                                continue;
                                            }
                                            // With a single device, a failed signing is answered
                                            // with flag 1 and the invoice file is deleted. With
                                            // several devices, control falls through to try the
                                            // others.
                                            if (SysParam.SignaturePrinter.Count == 1)
                                            {
                                                info.DriverBFlag = 1;
                                                this.Channel_DriverBText(answerFile, requestFile, info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n");
                                                if (File.Exists(fmuDriver.InvoicePath))
                                                {
                                                    File.Delete(fmuDriver.InvoicePath);
                                                }
                                                SysParam.bExecuteCommand = false;
                                                continue;
                                            }
                                        }
                                        else if (info.DriverBFlag == 2)
                                        {
                                            // With a single device, a failed STATUS read is
                                            // answered with flag 2 and the invoice is deleted.
                                            if (SysParam.SignaturePrinter.Count == 1)
                                            {
                                                this.Channel_DriverBText(answerFile, requestFile, info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n");
                                                if (File.Exists(fmuDriver.InvoicePath))
                                                {
                                                    File.Delete(fmuDriver.InvoicePath);
                                                }
                                                SysParam.bExecuteCommand = false;
                                                continue;
                                            }
                                        }
                                        // Fallback over the other devices in list order, skipping
                                        // the one already tried. The first device that signs
                                        // writes the answer, deletes the invoice and ends the
                                        // loop.
                                        foreach (string socket in SysParam.SignaturePrinter)
                                        {
                                            index++;
                                            info = new DriverBInfo {
                                                DriverBFlag = 2,
                                                DriverBNote = "000 000 008"
                                            };
                                            if (this.gIndex == index)
                                            {
                                                continue;
                                            }
                                            printer = new FmuPrinter();
                                            // reply still holds whatever the previous call left in
                                            // it. It is not reset here, unlike in the other
                                            // requests.
                                            result = printer.ReceiveFlag(socket, "STATUS", ref reply, false);
                                            answerFile = answer.AnswerFileName;
                                            if (suffix.Length != 0)
                                            {
                                                answerFile = answerFile + "." + suffix + index;
                                            }
                                            if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                            {
                                                continue;
                                            }
                                            if (result.Trim().Length == 0)
                                            {
                                                info.DriverBFlag = 0;
                                                info.DriverBNote = SysFun.Fetch_DriverBStatus(reply.ToString());
                                                reply = invoice.InvoiceNote;
                                                result = printer.ReceiveFlag(socket, "S", ref reply, true);
                                                if ((result.Trim().Length == 0) && (reply != null))
                                                {
                                                    Signature sign;
                                                    try
                                                    {
                                                        sign = (Signature) reply;
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }
                                                    string answerText = sign.Sign + "\r\n" + SysFun.Fetch_FormatLeft(sign.DailySignNumber, '0', 4) + " \r\n" + SysFun.Fetch_FormatLeft(sign.ProgressiveNumber, '0', 8) + "\r\n" + SysFun.Format_FMUDate(sign.SignDate) + sign.SignTime.Substring(0, 4) + "\r\n" + sign.DeviceSerialNumber + "\r\n" + SysFun.Fetch_FormatLeft(sign.NextZNumber, '0', 4);
                                                    string refeed = this.Fetch_RefeedStatus(sign.DeviceSerialNumber);
                                                    if (refeed != null)
                                                    {
                                                        info.DriverBNote = refeed;
                                                    }
                                                    answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n" + answerText;
                                                    SysFun.SignPrinter(sign, "", invoice, fmuDriver, this.myDataGridView, false, false, true);
                                                    this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                    if (File.Exists(fmuDriver.InvoicePath))
                                                    {
                                                        File.Delete(fmuDriver.InvoicePath);
                                                    }
                                                    break;
                                                }
                                                if (result == "DateLimit")
                                                {
                                                    continue;
                                                }
                                                // Only a failure on the last device in the list
                                                // writes the flag-1 answer and deletes the invoice.
                                                // Failures on earlier devices move on without
                                                // answering.
                                                if (index == SysParam.SignaturePrinter.Count)
                                                {
                                                    info.DriverBFlag = 1;
                                                    this.Channel_DriverBText(answerFile, requestFile, info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n");
                                                    if (File.Exists(fmuDriver.InvoicePath))
                                                    {
                                                        File.Delete(fmuDriver.InvoicePath);
                                                    }
                                                }
                                            }
                                            else if (info.DriverBFlag == 2)
                                            {
                                                if (index == SysParam.SignaturePrinter.Count)
                                                {
                                                    this.Channel_DriverBText(answerFile, requestFile, info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n");
                                                    if (File.Exists(fmuDriver.InvoicePath))
                                                    {
                                                        File.Delete(fmuDriver.InvoicePath);
                                                    }
                                                }
                                            }
                                        }
                                        SysParam.bExecuteCommand = false;
                                    }
                                    else if (request == "Z")
                                    {
                                        SysParam.bExecuteCommand = true;
                                        string answerText = "";
                                        // A Z request runs a Z report on every device in turn.
                                        // With several devices each one writes its own answer
                                        // file, ending in .Z and its position.
                                        string suffix = (SysParam.SignaturePrinter.Count == 1) ? "" : "Z";
                                        int index = 0;
                                        foreach (string socket in SysParam.SignaturePrinter)
                                        {
                                            index++;
                                            DriverBInfo info = new DriverBInfo {
                                                DriverBFlag = 2,
                                                DriverBNote = "000 000 008"
                                            };
                                            object reply = null;
                                            FmuPrinter printer = new FmuPrinter();
                                            string result = printer.ReceiveFlag(socket, "STATUS", ref reply, false);
                                            string answerFile = answer.AnswerFileName;
                                            if (suffix.Length != 0)
                                            {
                                                answerFile = answerFile + "." + suffix + index;
                                            }
                                            if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                            {
                                                break;
                                            }
                                            if (result.Trim().Length == 0)
                                            {
                                                info.DriverBFlag = 0;
                                                info.DriverBNote = SysFun.Fetch_DriverBStatus(reply.ToString());
                                            }
                                            if (info.DriverBFlag == 2)
                                            {
                                                answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n";
                                                this.Channel_DriverBText(answerFile, requestFile, answerText);
                                            }
                                            else
                                            {
                                                // Before the Z report, lost B and C data are fetched
                                                // when the options ask for it, the same way the
                                                // toolbar Z button does it.
                                                if (SysParam.gbCheckbcfilesbeforeZ)
                                                {
                                                    SysFun.GetLostB(socket);
                                                }
                                                if (SysParam.gbCheckcfilesbeforeZ)
                                                {
                                                    SysFun.GetLostZ(socket);
                                                }
                                                SysFun.PrintZReport(socket);
                                                // A gDriverB value with flag 1 after PrintZReport
                                                // turns this device's answer into flag 1 with the
                                                // status note.
                                                if (SysParam.gDriverB.HasValue && (SysParam.gDriverB.Value.DriverBFlag == 1))
                                                {
                                                    info.DriverBFlag = 1;
                                                    answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n";
                                                    this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                }
                                                else if (info.DriverBFlag == 0)
                                                {
                                                    reply = null;
                                                    // GETR's reply is cast to Signature to build the
                                                    // answer. No reply ends the Z request for this
                                                    // device and all later ones.
                                                    result = printer.ReceiveFlag(socket, "GETR", ref reply, false);
                                                    if (reply == null)
                                                    {
                                                        break;
                                                    }
                                                    if (result.Trim().Length == 0)
                                                    {
                                                        try
                                                        {
                                                            Signature zSignature = (Signature) reply;
                                                            // Z answer lines, in order: the signature, the next
                                                            // Z number to width 4, the date and time, the
                                                            // serial, the daily number to width 4 and the
                                                            // progressive number to width 8.
                                                            answerText = zSignature.Sign + "\r\n" + SysFun.Fetch_FormatLeft(zSignature.NextZNumber, '0', 4) + "\r\n" + SysFun.Format_FMUDate(zSignature.SignDate) + zSignature.SignTime.Substring(0, 4) + "\r\n" + zSignature.DeviceSerialNumber + "\r\n" + SysFun.Fetch_FormatLeft(zSignature.DailySignNumber, '0', 4) + "\r\n" + SysFun.Fetch_FormatLeft(zSignature.ProgressiveNumber, '0', 8);
                                                            string refeed = this.Fetch_RefeedStatus(zSignature.DeviceSerialNumber);
                                                            if (refeed != null)
                                                            {
                                                                info.DriverBNote = refeed;
                                                            }
                                                            answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n" + answerText;
                                                        }
                                                        catch
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                }
                                            }
                                        }
                                        SysParam.bExecuteCommand = false;
                                    }
                                    else if (request == "X")
                                    {
                                        // An X request prints an X report on each device through
                                        // ReportButton1_Click. The answer is flag 0 with the
                                        // STATUS note, or flag 1 when gDriverB reports flag 1.
                                        // With several devices the files end in .X and the
                                        // position.
                                        SysParam.bExecuteCommand = true;
                                        string answerText = "";
                                        string suffix = (SysParam.SignaturePrinter.Count == 1) ? "" : "X";
                                        int index = 0;
                                        foreach (string socket in SysParam.SignaturePrinter)
                                        {
                                            index++;
                                            DriverBInfo info = new DriverBInfo {
                                                DriverBFlag = 2,
                                                DriverBNote = "000 000 008"
                                            };
                                            object reply = null;
                                            FmuPrinter printer = new FmuPrinter();
                                            string result = printer.ReceiveFlag(socket, "STATUS", ref reply, false);
                                            string answerFile = answer.AnswerFileName;
                                            if (suffix.Length != 0)
                                            {
                                                answerFile = answerFile + "." + suffix + index;
                                            }
                                            if ((reply == null) && (result != mylanguage.GetString("Printerconnectfailure")))
                                            {
                                                break;
                                            }
                                            if (result.Trim().Length == 0)
                                            {
                                                info.DriverBFlag = 0;
                                                info.DriverBNote = SysFun.Fetch_DriverBStatus(reply.ToString());
                                                answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n";
                                            }
                                            if (info.DriverBFlag == 2)
                                            {
                                                answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n";
                                                this.Channel_DriverBText(answerFile, requestFile, answerText);
                                            }
                                            else
                                            {
                                                // The device as sender makes ReportButton1_Click
                                                // print the X report on the device this loop is on.
                                                this.ReportButton1_Click(socket, System.EventArgs.Empty);
                                                if (SysParam.gDriverB.HasValue && (SysParam.gDriverB.Value.DriverBFlag == 1))
                                                {
                                                    info.DriverBFlag = 1;
                                                    answerText = info.DriverBFlag + "\r\n" + info.DriverBNote + "\r\n";
                                                    this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                }
                                                else if (info.DriverBFlag == 0)
                                                {
                                                    this.Channel_DriverBText(answerFile, requestFile, answerText);
                                                }
                                            }
                                        }
                                        SysParam.bExecuteCommand = false;
                                    }
                                }
                            }
                        }
                        if (queuedInvoices.Count > 0)
                        {
                            this.gList = queuedInvoices;
                            this.giSignCount = 0;
                            this.gFmu = fmuDriver;
                            this.gOKList = new Dictionary<string, string>();
                            for (int k = 0; k < SysParam.SignaturePrinter.Count; k++)
                            {
                                this.gOKList.Add(SysParam.SignaturePrinter[k], "1");
                            }
                            for (int k = 0; k < queuedInvoices.Count; k++)
                            {
                                this.giSignCount = k;
                            }
                        }
                        else if (j == (this.FmuList.Count - 1))
                        {
                            this.myWorkTimer.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (bNormal)
                {
                    this.myWorkTimer.Enabled = true;
                }
                SysFun.Save_Log(exception.Message, "Error", this.myDataGridView);
            }
            if (!bNormal)
            {
                this.myWorkTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Maps the item's Tag to a SysOption key, saves the new checked state under that key, then
        /// updates the matching global. A toolbar item and a tray item with the same Tag share the
        /// key. Checking one does not check the other until the next FMUMainForm_Load sets both
        /// from the globals.
        /// </summary>
        private void myOptionClick(object sender, EventArgs e)
        {
            string key = "";
            switch (((ToolStripMenuItem) sender).Tag.ToString())
            {
                case "0":
                    key = "PrintZafter24h";
                    break;

                case "1":
                    key = "PrintZatMemoryfull";
                    break;

                case "2":
                    key = "PrintZtoallLorvaTia";
                    break;

                case "3":
                    key = "StoredtheNonsigndocument";
                    break;

                case "4":
                    key = "CheckbcfilesbeforeZ";
                    break;

                case "5":
                    key = "CheckcfilesbeforeZ";
                    break;

                case "6":
                    key = "PrintZDailyToAllFmu";
                    break;
            }
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
            // The value is written on every CheckedChanged event, including the ones that
            // FMUMainForm_Load raises itself.
            profile.SetValue("SysOption", key, ((ToolStripMenuItem) sender).Checked);
            switch (((ToolStripMenuItem) sender).Tag.ToString())
            {
                case "0":
                    SysParam.gbPrintZafter24h = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "1":
                    SysParam.gbPrintZatMemoryfull = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "2":
                    SysParam.gbPrintZtoallLorvaTia = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "3":
                    SysParam.gbStoredtheNonsigndocument = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "4":
                    SysParam.gbCheckbcfilesbeforeZ = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "5":
                    SysParam.gbCheckcfilesbeforeZ = ((ToolStripMenuItem) sender).Checked;
                    return;

                case "6":
                    SysParam.gbPrintZDailyToAllFmu = ((ToolStripMenuItem) sender).Checked;
                    break;
            }
        }

        /// <summary>
        /// Training mode: for each driver, the first .txt invoice (training skips the invoice-rule
        /// check) is opened in the model editor. The work timer stays off while the editors are
        /// open and is always turned back on at the end, even after an error. An error for one
        /// driver is logged, and the next driver still runs.
        /// </summary>
        private void myTaining()
        {
            this.myWorkTimer.Enabled = false;
            try
            {
                int index = 0;
                while (index < this.FmuList.Count)
                {
                    FmuDriver driver = this.FmuList[index];
                    Invoice invoice = this.Fetch_InvoiceFile(driver.InvoicePath, true, false, "", null, ref driver);
                    if (invoice.InvoicePath != null)
                    {
                        try
                        {
                            SysFun.ShowMainForm();
                            ModelCreate create = new ModelCreate();
                            create.fmuDriver = driver;
                            create.gInvoice = invoice;
                            create.MyMainForm = this;
                            create.WindowState = FormWindowState.Maximized;
                            create.ShowDialog();
                            base.BringToFront();
                            base.Activate();
                            this.Load_ListBox();
                            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
                            // As with Adjust, the rule and optional E text are recomputed from the
                            // stored Fmu1 mode after each editor closes.
                            SysParam.gRecRule = SysFun.Fetch_RegRule(profile.GetValue("SysConfig", "Fmu1_Mode", ""));
                            if (SysParam.gbCreateEText)
                            {
                                SysParam.gDefaultEtext = SysFun.Fetch_EText(profile.GetValue("SysConfig", "Fmu1_Mode", ""));
                            }
                        }
                        catch (Exception exception)
                        {
                            SysFun.Save_Log(exception.Message, "Error", this.myDataGridView);
                        }
                    }
                    index++;
                }
            }
            catch
            {
            }
            this.myWorkTimer.Enabled = true;
        }

        /// <summary>
        /// Once a second: shows the date and time in the status bar, processes pending window
        /// messages, and sends VERSION to every known device, discarding the answer.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            this.StatusLabel.Text = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
            Application.DoEvents();
            if (SysParam.SignaturePrinter != null)
            {
                FmuPrinter printer = new FmuPrinter();
                foreach (string socket in SysParam.SignaturePrinter)
                {
                    object reply = null;
                    printer.ReceiveFlag(socket, "VERSION", ref reply, false);
                }
            }
        }

        /// <summary>
        /// Runs one pass for the current mode. Normal mode needs at least one known device; with
        /// none, the failure is logged once and nothing else happens. A blank registration serial
        /// is also logged once, but the normal pass still runs.
        /// </summary>
        private void myWorkTimer_Tick(object sender, EventArgs e)
        {
            switch (SysParam.SysMode)
            {
                case Mode.Disabled:
                    this.myDisabled();
                    break;

                case Mode.Training:
                    this.myTaining();
                    break;

                case Mode.Normal:
                    if ((SysParam.SignaturePrinter == null) || (SysParam.SignaturePrinter.Count == 0))
                    {
                        if (this.gbFirstVerfiy)
                        {
                            SysFun.Save_Log(mylanguage.GetString("VerifyFailure!"), "Error", this.myDataGridView);
                            this.gbFirstVerfiy = false;
                        }
                    }
                    else
                    {
                        if (SysFun.Get_RegisterSerial().Trim().Length == 0)
                        {
                            if (this.gbFirstVerfiy)
                            {
                                SysFun.Save_Log(mylanguage.GetString("VerifyFailure!"), "Error", this.myDataGridView);
                                this.gbFirstVerfiy = false;
                            }
                        }
                        this.myNormal(true);
                    }
                    break;

                case Mode.Demo:
                    this.myNormal(false);
                    break;
            }
        }

        /// <summary>
        /// Shows the window from the tray. It clears the start-up transparency, makes the form
        /// visible, restores it from minimized, and brings it to the front.
        /// </summary>
        public void myNotify_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.Opacity = 1.0;
            base.Visible = true;
            if (base.WindowState == FormWindowState.Minimized)
            {
                base.WindowState = FormWindowState.Normal;
            }
            base.Activate();
        }

        /// <summary>
        /// Opens parameter setup with the work timer off. When setup is confirmed, the form allows
        /// itself to close, ends the log helper processes, asks the application to exit, and starts
        /// the driver executable (or a fallback one from the same folder) with a fixed argument.
        /// When setup is cancelled, the work timer is simply turned back on, whatever the mode.
        /// </summary>
        private void paramSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myWorkTimer.Enabled = false;
            ParamSetup setup = new ParamSetup();
            setup.Owner = this;
            this.ChangeDriverBPosition(setup);
            setup.ShowDialog();
            bool bOk = setup.bOk;
            setup.Dispose();
            setup = null;
            if (bOk)
            {
                // Without this, FMUMainForm_FormClosing would cancel the close that the exit
                // triggers.
                this.gbClose = true;
                Process[] processesByName = Process.GetProcessesByName("LorvaTia-Log");
                int index = processesByName.Length - 1;
                while (index >= 0)
                {
                    processesByName[index].Kill();
                    index += -1;
                }
                Application.Exit();
                if (File.Exists(Path.Combine(Application.StartupPath, "LorvaTiaDriverB.exe")))
                {
                    Process.Start(Path.Combine(Application.StartupPath, "LorvaTiaDriverB.exe"), "123");
                }
                else
                {
                    Process.Start(Path.Combine(Application.StartupPath, "CKCX.exe"), "123");
                }
            }
            else
            {
                this.myWorkTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Sets every visible text from the current language's resources. Runs at construction and
        /// after each language switch. The tray enable item is reset to the Enable text here, and
        /// the next FMUMainForm_Load sets it again from the mode.
        /// </summary>
        private void ReadResource()
        {
            this.label1.Text = mylanguage.GetString("SignatureCriteria");
            this.label2.Text = mylanguage.GetString("SignatureCriteria");
            this.Column1.HeaderText = mylanguage.GetString("Index");
            this.Column2.HeaderText = mylanguage.GetString("DateTime");
            this.Column3.HeaderText = mylanguage.GetString("Note");
            this.Column4.HeaderText = mylanguage.GetString("Status");
            base.Refresh();
            this.ModeToolButton.Text = mylanguage.GetString("ModeSelect");
            this.disabledToolStripMenuItem.Text = mylanguage.GetString("Disabled");
            this.normalToolStripMenuItem.Text = mylanguage.GetString("Normal");
            this.trainToolStripMenuItem.Text = mylanguage.GetString("Train");
            this.demoToolStripMenuItem.Text = mylanguage.GetString("DEMO");
            this.ReprintToolStripButton.Text = mylanguage.GetString("Reprint");
            this.SettingToolButton.Text = mylanguage.GetString("Setting");
            this.paramSetupToolStripMenuItem.Text = mylanguage.GetString("ParamSetup");
            this.backupFileToolStripMenuItem.Text = mylanguage.GetString("BackupFile");
            this.ftpSettingToolStripMenuItem.Text = mylanguage.GetString("FtpSetting");
            this.RegisterToolButton.Text = mylanguage.GetString("Help");
            this.registerToolStripMenuItem.Text = mylanguage.GetString("RemoteControl");
            this.updateToolStripMenuItem.Text = mylanguage.GetString("Historylog");
            this.registerToolStripMenuItem1.Text = mylanguage.GetString("About");
            this.lOGToolStripMenuItem.Text = mylanguage.GetString("LOG");
            this.AdjustButton.Text = mylanguage.GetString("Adjust");
            this.DeleteButton.Text = mylanguage.GetString("Delete");
            this.toolStripMenuItem6.Text = mylanguage.GetString("Language");
            this.englishToolStripMenuItem.Text = mylanguage.GetString("English");
            this.geekToolStripMenuItem.Text = mylanguage.GetString("Greek");
            this.ServicesButton.Text = mylanguage.GetString("Services");
            this.dailyToolStripMenuItem.Text = mylanguage.GetString("DailyClosure");
            this.printReportToolStripMenuItem.Text = mylanguage.GetString("PrintReport");
            this.fmuStatusToolStripMenuItem.Text = mylanguage.GetString("FmuStatus");
            this.clearErrorToolStripMenuItem.Text = mylanguage.GetString("ClearError");
            this.cancelToolStripMenuItem.Text = mylanguage.GetString("CancelCycle");
            this.fmuDateTimeToolStripMenuItem.Text = mylanguage.GetString("FmuDateTime");
            this.fmuHeadersToolStripMenuItem.Text = mylanguage.GetString("FmuHeaders");
            this.refeedToolStripMenuItem.Text = mylanguage.GetString("Refeed");
            this.getSlipSignaturesToolStripMenuItem.Text = mylanguage.GetString("GetSlipSignatures");
            this.getZSignToolStripMenuItem.Text = mylanguage.GetString("GetZSignatures");
            this.receiveToolStripMenuItem.Text = mylanguage.GetString("TheLostB");
            this.theLostZToolStripMenuItem.Text = mylanguage.GetString("TheLostZ");
            this.allTheZToolStripMenuItem.Text = mylanguage.GetString("AllTheZ");
            this.errorsToolStripMenuItem.Text = mylanguage.GetString("Errors");
            this.historyToolStripMenuItem.Text = mylanguage.GetString("History");
            this.fisaclMemoryReportToolStripMenuItem.Text = mylanguage.GetString("FisaclMemoryReport");
            this.hardwareTestToolStripMenuItem.Text = mylanguage.GetString("HardwareTest");
            this.eToolStripMenuItem.Text = mylanguage.GetString("EthernetSetup");
            this.ReadFiscalReportToolStripMenuItem.Text = mylanguage.GetString("ReadFiscalMemory");
            this.OptionStripMenuItem.Text = mylanguage.GetString("Option");
            this.printZAfter24hToolStripMenuItem.Text = mylanguage.GetString("Print Z after 24h");
            this.printZAtMemoryFullToolStripMenuItem.Text = mylanguage.GetString("Print Z at Memory full");
            this.printZToAllLorvaTiasToolStripMenuItem.Text = mylanguage.GetString("Print Z to all LorvaTia's");
            this.storedTheNonSignDocumentToolStripMenuItem.Text = mylanguage.GetString("Stored the Non sign document");
            this.checkbcFilesBeforeZToolStripMenuItem.Text = mylanguage.GetString("Check _b_c files before Z");
            this.checkcFilesBeforeZToolStripMenuItem.Text = mylanguage.GetString("Check _c files before Z");
            this.MANUALMenuItem.Text = mylanguage.GetString("Manual");
            this.enableToolStripMenuItem.Text = mylanguage.GetString("Enable");
            this.parameSetupToolStripMenuItem.Text = mylanguage.GetString("ParamSetup");
            this.toolStripMenuItem10.Text = mylanguage.GetString("BackupFile");
            this.ServiceDialyClosureMenuItem.Text = mylanguage.GetString("DailyClosure");
            this.ServicePrintReportMenuItem.Text = mylanguage.GetString("PrintReport");
            this.ServiceFmuStatusMenuItem.Text = mylanguage.GetString("FmuStatus");
            this.ServiceFmuDateTimeMenuItem.Text = mylanguage.GetString("FmuDateTime");
            this.ServiceFmuHeadersMenuItem.Text = mylanguage.GetString("FmuHeaders");
            this.ServiceRefeedMenuItem.Text = mylanguage.GetString("Refeed");
            this.ServiceGetSlipSignaturesMenuItem.Text = mylanguage.GetString("GetSlipSignatures");
            this.ServiceGetZSignaturesMenuItem.Text = mylanguage.GetString("GetZSignatures");
            this.ServiceTheLostBMenuItem.Text = mylanguage.GetString("TheLostB");
            this.ServiceTheLostZMenuItem.Text = mylanguage.GetString("TheLostZ");
            this.ServiceAllTheZMenuItem.Text = mylanguage.GetString("AllTheZ");
            this.ServiceErrorsMenuItem.Text = mylanguage.GetString("Errors");
            this.ServiceFisaclMemoryReportMenuItem.Text = mylanguage.GetString("FisaclMemoryReport");
            this.ServiceReadFiscalMemoryMenuItem.Text = mylanguage.GetString("ReadFiscalMemory");
            this.ServiceHardwareTestMenuItem.Text = mylanguage.GetString("HardwareTest");
            this.toolStripMenuItem14.Text = mylanguage.GetString("DEMO");
            this.OptionScriptMenuItem.Text = mylanguage.GetString("Option");
            this.DriverBPrintZ24HMenuItem.Text = mylanguage.GetString("Print Z after 24h");
            this.DriverBPrintZAtFullMenuItem.Text = mylanguage.GetString("Print Z at Memory full");
            this.DriverBCheckBCMenuItem.Text = mylanguage.GetString("Check _b_c files before Z");
            this.DriverBCheckCMenuItem.Text = mylanguage.GetString("Check _c files before Z");
            this.printZDailyToALLFMUToolStripMenuItem.Text = mylanguage.GetString("Print Z Daily to ALL FMU");
            this.DriverBLanguageMenuItem.Text = mylanguage.GetString("Language");
            this.DriverBENMenuItem.Text = mylanguage.GetString("English");
            this.DriverBGKMenuItem.Text = mylanguage.GetString("Greek");
        }

        /// <summary>
        /// Starts a helper executable from the application folder.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Path.Combine(SysFun.getAppCurr(), "ShowMyPCSSH.exe"));
        }

        private void registerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            this.ChangeDriverBPosition(box);
            box.ShowDialog();
            box.Dispose();
            box = null;
        }

        /// <summary>
        /// Prints an X report. The toolbar passes its button as sender, which opens the device
        /// picker. myNormal passes a device address as a string, and null means the first device. A
        /// picker closed without a choice leaves the value null and nothing is sent. An error text
        /// from the device is logged; a missing reply returns silently.
        /// </summary>
        private void ReportButton1_Click(object sender, EventArgs e)
        {
            if ((SysParam.SignaturePrinter == null) || (SysParam.SignaturePrinter.Count == 0))
            {
                return;
            }
            string returnValue = null;
            if ((sender == null) || (sender is string))
            {
                // The as-cast gives the string sender back, and the ?? falls back to the first
                // device only when sender is null.
                returnValue = (sender as string) ?? SysParam.SignaturePrinter[0];
            }
            else
            {
                LorvaTiaForm form = new LorvaTiaForm();
                form.ShowDialog();
                returnValue = form.ReturnValue;
                form.Dispose();
                form = null;
                Application.DoEvents();
            }
            if (returnValue != null)
            {
                FmuPrinter printer = new FmuPrinter();
                object reply = null;
                string result = printer.ReceiveFlag(returnValue, "X", ref reply, true);
                if (reply == null)
                {
                    return;
                }
                if (result.Trim().Length != 0)
                {
                    SysFun.Save_Log(mylanguage.GetString("PrintXReport:") + result, "Error", this.myDataGridView);
                }
            }
        }

        private void ReprintToolStripButton_Click(object sender, EventArgs e)
        {
            ReprintForm form = new ReprintForm();
            form.myFmuDriver = this.FmuList[0];
            form.ShowDialog();
            form.Dispose();
            form = null;
        }

        /// <summary>
        /// Dispatches a service by the item's Tag. Tag 16 opens the hardware test and tag 13 the
        /// log viewer; neither needs a device. Every other tag needs at least one known device, and
        /// apart from the all-devices daily closure it asks for one through the picker. Tags 3, 4,
        /// 14, 17 and 19 show the picker and then do nothing.
        /// </summary>
        private void ServiceMenu_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(((ToolStripMenuItem) sender).Tag) == 16)
            {
                HardWareTest test = new HardWareTest();
                test.ShowDialog();
                test.Dispose();
                test = null;
            }
            else if (Convert.ToInt32(((ToolStripMenuItem) sender).Tag) == 13)
            {
                LorvaTiaLog log = new LorvaTiaLog();
                log.ShowDialog();
                log.Dispose();
                log = null;
            }
            else
            {
                if ((SysParam.SignaturePrinter == null) || (SysParam.SignaturePrinter.Count == 0))
                {
                    return;
                }
                // Daily closure (Tag 0) with the all-devices option set runs the optional lost-B
                // and lost-C recovery and then the Z report on every device, without asking.
                if (SysParam.gbPrintZDailyToAllFmu && (Convert.ToInt32(((ToolStripMenuItem) sender).Tag) == 0))
                {
                    SysParam.bExecuteCommand = true;
                    foreach (string userSocket in SysParam.SignaturePrinter)
                    {
                        if (SysParam.gbCheckbcfilesbeforeZ)
                        {
                            SysFun.GetLostB(userSocket);
                        }
                        if (SysParam.gbCheckcfilesbeforeZ)
                        {
                            SysFun.GetLostZ(userSocket);
                        }
                        SysFun.PrintZReport(userSocket);
                    }
                    SysParam.bExecuteCommand = false;
                    return;
                }
                string returnValue = null;
                string fmuDevNo = null;
                LorvaTiaForm form = new LorvaTiaForm();
                form.ShowDialog();
                returnValue = form.ReturnValue;
                // FmuDevNo is the device number that Get_SlipSignature uses to find that device's
                // backup folders.
                fmuDevNo = form.FmuDevNo;
                form.Dispose();
                form = null;
                Application.DoEvents();
                if (returnValue != null)
                {
                    switch (Convert.ToInt32(((ToolStripMenuItem) sender).Tag))
                    {
                        case 0:
                            if (SysParam.gbCheckbcfilesbeforeZ)
                            {
                                SysFun.GetLostB(returnValue);
                            }
                            if (SysParam.gbCheckcfilesbeforeZ)
                            {
                                SysFun.GetLostZ(returnValue);
                            }
                            SysFun.PrintZReport(returnValue);
                            return;

                        case 1:
                        {
                            FmuPrinter printer = new FmuPrinter();
                            object reply = null;
                            string result = printer.ReceiveFlag(returnValue, "X", ref reply, true);
                            if (reply != null)
                            {
                                if (result.Trim().Length != 0)
                                {
                                    SysFun.Save_Log(mylanguage.GetString("PrintXReport:") + result, "Error", this.myDataGridView);
                                }
                            }
                            return;
                        }
                        case 2:
                        {
                            FmuPrinter printer = new FmuPrinter();
                            object reply = null;
                            // Status needs two reads: STATUS, then VERSION. The status window
                            // opens only when both succeed. An error text from either is logged,
                            // while a missing reply is not.
                            string result = printer.ReceiveFlag(returnValue, "STATUS", ref reply, true);
                            if (reply != null)
                            {
                                if (result.Trim().Length == 0)
                                {
                                    string statusReply = reply.ToString();
                                    reply = null;
                                    result = null;
                                    result = printer.ReceiveFlag(returnValue, "VERSION", ref reply, true);
                                    if (reply != null)
                                    {
                                        if (result.Trim().Length == 0)
                                        {
                                            LorvaTiaStatus status = new LorvaTiaStatus();
                                            status.Status = SysFun.Fetch_Status(statusReply);
                                            status.Version = reply.ToString();
                                            status.Socket = returnValue;
                                            status.ShowDialog();
                                            status.Dispose();
                                            status = null;
                                        }
                                        else
                                        {
                                            SysFun.Save_Log(result, "Error", this.myDataGridView);
                                        }
                                    }
                                }
                                else
                                {
                                    SysFun.Save_Log(result, "Error", this.myDataGridView);
                                }
                            }
                            return;
                        }
                        case 5:
                        {
                            DateTimeSetForm dateTimeForm = new DateTimeSetForm();
                            dateTimeForm.Socket = returnValue;
                            dateTimeForm.ShowDialog();
                            dateTimeForm.Dispose();
                            dateTimeForm = null;
                            return;
                        }
                        case 6:
                        {
                            FmuPrinter printer = new FmuPrinter();
                            object reply = null;
                            string result = printer.ReceiveFlag(returnValue, "GETH", ref reply, true);
                            if (reply != null)
                            {
                                if (result.Trim().Length == 0)
                                {
                                    // GETH returns the device's header as a HeaderInfo, which the
                                    // edit form receives together with the device address.
                                    HeaderInfo fmuHeader = (HeaderInfo) reply;
                                    SetHeaderForm headerForm = new SetHeaderForm();
                                    headerForm.Socket = returnValue;
                                    headerForm.FmuHeader = fmuHeader;
                                    headerForm.ShowDialog();
                                    headerForm.Dispose();
                                    headerForm = null;
                                }
                                else
                                {
                                    SysFun.Save_Log(result, "Error", this.myDataGridView);
                                }
                            }
                            return;
                        }
                        case 7:
                        {
                            FmuPrinter printer = new FmuPrinter();
                            object reply = null;
                            // Refeed sends M to the chosen device. Only an error text is logged.
                            string result = printer.ReceiveFlag(returnValue, "M", ref reply, true);
                            if (reply != null)
                            {
                                if (result.Trim().Length != 0)
                                {
                                    SysFun.Save_Log(result, "Error", this.myDataGridView);
                                }
                            }
                            return;
                        }
                        case 8:
                        {
                            GetSignatureRequestForm requestForm = new GetSignatureRequestForm();
                            requestForm.Text = "Get Slip Signatures";
                            requestForm.BSign = true;
                            requestForm.ShowDialog();
                            if (requestForm.Result == DialogResult.OK)
                            {
                                // A slip signature is looked up in the backup files on disk, not
                                // on the device.
                                this.Get_SlipSignature(fmuDevNo, requestForm.ReturnValue);
                            }
                            requestForm.Dispose();
                            requestForm = null;
                            return;
                        }
                        case 9:
                        {
                            GetSignatureRequestForm requestForm = new GetSignatureRequestForm();
                            requestForm.Text = "Get Z Signatures";
                            requestForm.ShowDialog();
                            if (requestForm.Result == DialogResult.OK)
                            {
                                string zNumber = requestForm.ReturnValue;
                                FmuPrinter printer = new FmuPrinter();
                                object reply = zNumber;
                                // The requested Z number goes to the device in reply. On success reply
                                // returns as a Signature.
                                string result = printer.ReceiveFlag(returnValue, "ZR", ref reply, true);
                                if (reply == null)
                                {
                                    requestForm.Dispose();
                                    return;
                                }
                                if (result.Trim().Length == 0)
                                {
                                    Signature signature = (Signature) reply;
                                    MessageBox.Show(signature.Sign);
                                }
                                else
                                {
                                    MessageBox.Show(result);
                                }
                            }
                            requestForm.Dispose();
                            requestForm = null;
                            return;
                        }
                        case 10:
                        {
                            // Any recovered lost-B items show the localized OK text; none shows
                            // the no-lost-B text.
                            if (SysFun.GetLostB(returnValue).Count != 0)
                            {
                                MessageBox.Show(mylanguage.GetString("OK"));
                            }
                            else
                            {
                                MessageBox.Show(mylanguage.GetString("NolostBfile"));
                            }
                            return;
                        }
                        case 11:
                        {
                            if (SysFun.GetLostZ(returnValue).Count != 0)
                            {
                                MessageBox.Show(mylanguage.GetString("OK"));
                            }
                            else
                            {
                                MessageBox.Show(mylanguage.GetString("NolostCfile"));
                            }
                            return;
                        }
                        case 12:
                            SysFun.GetAllTheZ(returnValue);
                            return;
                        case 15:
                        {
                            ZToZForm zToZForm = new ZToZForm();
                            zToZForm.Socket = returnValue;
                            zToZForm.ShowDialog();
                            zToZForm.Dispose();
                            zToZForm = null;
                            return;
                        }
                        case 18:
                        {
                            ZToZForm zToZForm = new ZToZForm();
                            zToZForm.Socket = returnValue;
                            // The same window as the fiscal memory report, with a flag that
                            // switches it to reading the fiscal memory.
                            zToZForm.bReadFiscalReport = true;
                            zToZForm.ShowDialog();
                            zToZForm.Dispose();
                            zToZForm = null;
                            return;
                        }
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar Z report. With the to-all option checked it runs the optional lost-B and
        /// lost-C recovery, then the Z report, on each device in list order. Otherwise it does the
        /// same on the one device picked in the dialog, and a picker closed without a choice does
        /// nothing.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if ((SysParam.SignaturePrinter == null) || (SysParam.SignaturePrinter.Count == 0))
            {
                return;
            }
            string returnValue = null;
            if (this.printZToAllLorvaTiasToolStripMenuItem.Checked)
            {
                foreach (string socket in SysParam.SignaturePrinter)
                {
                    returnValue = socket;
                    if (returnValue != null)
                    {
                        if (SysParam.gbCheckbcfilesbeforeZ)
                        {
                            SysFun.GetLostB(returnValue);
                        }
                        if (SysParam.gbCheckcfilesbeforeZ)
                        {
                            SysFun.GetLostZ(returnValue);
                        }
                        SysFun.PrintZReport(returnValue);
                    }
                }
            }
            else
            {
                LorvaTiaForm form = new LorvaTiaForm();
                form.ShowDialog();
                returnValue = form.ReturnValue;
                form.Dispose();
                form = null;
                Application.DoEvents();
                if (returnValue != null)
                {
                    if (SysParam.gbCheckbcfilesbeforeZ)
                    {
                        SysFun.GetLostB(returnValue);
                    }
                    if (SysParam.gbCheckcfilesbeforeZ)
                    {
                        SysFun.GetLostZ(returnValue);
                    }
                    SysFun.PrintZReport(returnValue);
                }
            }
        }

        /// <summary>
        /// Exit: sets gbClose so that FMUMainForm_FormClosing lets the close through, ends the log
        /// helper processes, closes and disposes owned forms, then closes this form. Its FormClosed
        /// handler then stops the timers and closes the serial links.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.gbClose = true;
            Process[] processesByName = Process.GetProcessesByName("LorvaTia-Log");
            int index = processesByName.Length - 1;
            while (index >= 0)
            {
                processesByName[index].Kill();
                index += -1;
            }
            // Counts down from the last index, so a disposed form leaving the owner's list does
            // not shift the forms still to be visited.
            index = base.OwnedForms.Length - 1;
            while (index >= 0)
            {
                Form owned = base.OwnedForms[index];
                owned.Close();
                owned.Dispose();
                index += -1;
            }
            base.Close();
        }

        /// <summary>
        /// The tray Demo toggle. The item has no CheckOnClick, so the check is flipped here.
        /// DriverBMode is saved as Demo or blank, and the reload sets SysParam.DriverBDemo from it.
        /// </summary>
        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            ((ToolStripMenuItem) sender).Checked = !((ToolStripMenuItem) sender).Checked;
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
            if (((ToolStripMenuItem) sender).Checked)
            {
                profile.SetValue("SysConfig", "DriverBMode", "Demo");
            }
            else
            {
                profile.SetValue("SysConfig", "DriverBMode", "");
            }
            this.FMUMainForm_Load(null, System.EventArgs.Empty);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HistoryLog log = new HistoryLog();
            log.Owner = this;
            log.ShowDialog();
            log.Dispose();
            log = null;
        }
    }
}
