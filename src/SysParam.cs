/*
 * Holds process-wide state as static members of SysParam, read and written by forms and other
 * classes without an instance. This state covers printer and layout values, backup directories,
 * the serial port objects, signature data, the gbPrint flags and the e-text and mail settings. The
 * properties pass straight through to private static fields, with no checks or locking, so every
 * reader sees the last value written from anywhere. CopiesPrinter pairs a note with a printer
 * name.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.IO.Ports;
using System.Xml.Serialization;
namespace LorvaTia
{
    /// <summary>
    /// CopiesPrinter is a struct, so it is copied by value. Changing a field on a copy taken out of
    /// a collection leaves the stored item as it was.
    /// </summary>
    public struct CopiesPrinter
    {
        public string CopyNote;
        public string CopyPrinter;
        public CopiesPrinter(string copyNote, string copyPrinter)
        {
            CopyNote = copyNote;
            CopyPrinter = copyPrinter; 
        }
    }
    static class SysParam
    {
        /// <summary>
        /// GbFirstExecute starts as true. No member here resets it.
        /// </summary>
        public static bool GbFirstExecute = true;
        public static bool GbAllTheZ = false;
        public static DataGridView MyDataGridView = null;
        /// <summary>
        /// gDriverB is null until something assigns it, so check HasValue before reading Value.
        /// </summary>
        public static Nullable<DriverBInfo> gDriverB;
        public static bool DriverBDemo = false;

        public static string ThePrombleBackupDirectory;

        private static Mode sysMode;
        private static string language;
        private static int autoZeroSet;
        private static string printerName;
        private static string invoicePath;
        private static int signType;
        private static bool firstRefeed=true;
        private static string backupPosition1;
        private static string backupposition2;
        private static string backupEPosition1;
        private static string backupEposition2;
        private static string reprintBackupDirectory;
        /// <summary>
        /// comSerialPort stays null until the ComSerialPort setter assigns it.
        /// </summary>
        private static SerialPort comSerialPort = null;
        /// <summary>
        /// The dictionary is created when the type is initialized, so SerialList is non-null unless
        /// a caller sets it to null. Setting it swaps the dictionary for every user.
        /// </summary>
        private static Dictionary<string, Mycom> serilaList = new Dictionary<string, Mycom>();
        public static string DFileTxt;
        public static Encoding DFileEncoding;
        public static bool HasNotSign = false;
        public static string Sign = "";
        /// <summary>
        /// SignaturePrinter starts as null, while SignatureDic and SignatureESD start as empty
        /// dictionaries.
        /// </summary>
        public static List<string> SignaturePrinter = null;
        public static Dictionary<string, int> SignatureDic = new Dictionary<string, int>();
        public static Dictionary<string, string> SignatureESD = new Dictionary<string, string>();
        //FMU Rule
        public static RecRule gRecRule;
        public static RecRule gDefaultRecRule;
        public static string gDefaultMode;
        public static string myModeFile;
        /// <summary>
        /// Of these eight flags, the first six default to true and the last two to false.
        /// </summary>
        public static bool gbPrintZafter24h = true;
        public static bool gbPrintZatMemoryfull = true;
        public static bool gbPrintZtoallLorvaTia = true;
        public static bool gbStoredtheNonsigndocument = true;
        public static bool gbCheckbcfilesbeforeZ = true;
        public static bool gbCheckcfilesbeforeZ = true;
        public static bool gbPrintZDailyToAllFmu = false;
        public static bool gbSignHasTotalGst = false;
        /// <summary>
        /// Both form references stay null until assigned, so callers must check them before use.
        /// </summary>
        public static FMUMainForm gFmuForm=null;
        public static InfoForm gInfoForm = null;

        public static bool EnableInvoice_1 = false;
        public static bool ChannelText = false;
        public static int ILeft = 40;
        public static int ITop = 800;
        public static string ActiveModel = "";
        public static float gCopyFont = 16;
        public static bool bExecuteCommand = false;
        public static string Invoice_Text;
        public static int iEncodingMode = 0;
        public static TaskbarForm gTaskbarForm = null;

        //Print multi invoices 
        public static bool EnableMultiInvoice = false;
        /// <summary>
        /// MultiInvoicesSplitText starts empty, and EnableMultiInvoice starts as false.
        /// </summary>
        public static string MultiInvoicesSplitText = "";

        public static Mode SysMode
        {
            get { return SysParam.sysMode; }
            set { SysParam.sysMode = value; }
        }

        public static string Language
        {
            get { return SysParam.language; }
            set { SysParam.language = value; }
        }

        /// <summary>
        /// AutoZeroSet and SignType have no initializer, so they read as 0 until they are set.
        /// </summary>
        public static int AutoZeroSet
        {
            get { return SysParam.autoZeroSet; }
            set { SysParam.autoZeroSet = value; }
        }

        public static string PrinterName
        {
            get { return SysParam.printerName; }
            set { SysParam.printerName = value; }
        }

        public static string InvoicePath
        {
            get { return SysParam.invoicePath; }
            set { SysParam.invoicePath = value; }
        }

        public static int SignType
        {
            get { return SysParam.signType; }
            set { SysParam.signType = value; }

        }

        public static string BackupPosition1
        {
            get { return SysParam.backupPosition1; }
            set { SysParam.backupPosition1 = value; }
        }
        /// <summary>
        /// This property is backed by backupposition2 with a lowercase p, and BackupEPosition2 by
        /// backupEposition2. Check the field name when editing either one.
        /// </summary>
        public static string BackupPosition2
        {
            get { return SysParam.backupposition2; }
            set { SysParam.backupposition2 = value; }
        }
        public static string BackupEPosition1
        {
            get { return SysParam.backupEPosition1; }
            set { SysParam.backupEPosition1 = value; }
        }
        public static string BackupEPosition2
        {
            get { return SysParam.backupEposition2; }
            set { SysParam.backupEposition2 = value; }
        }
        public static string ReprintBackupDirectory
        {
            get { return SysParam.reprintBackupDirectory; }
            set { SysParam.reprintBackupDirectory = value; }
        }
        public static bool FirstRefeed
        {
            get { return SysParam.firstRefeed; }
            set { SysParam.firstRefeed = value; }
        }
        public static SerialPort ComSerialPort
        {
            get { return SysParam.comSerialPort; }
            set { SysParam.comSerialPort = value; }
        }

        public static Dictionary<string, Mycom> SerialList
        {
            get { return SysParam.serilaList; }
            set { SysParam.serilaList = value; }
        }

        //UPS
        public static bool gbPrintWaterMark = false;
        //Etext and double receipt printing
        public static bool gbCreateEText = false;
        /// <summary>
        /// The mail-related strings all start empty rather than null.
        /// </summary>
        public static string gsReceivers = "";
        public static string gsSentEmail = "";
        public static string gsAccount = "";
        public static string gsPassword = "";
        public static string gsSmtp = "";
        public static string gsSubject = "";
        public static string gsBody = "";

        public static EText gDefaultEtext;
        public static EText gNoramlDefaultEtext;

        /// <summary>
        /// gRefeedFmu starts as an empty dictionary that callers share.
        /// </summary>
        public static Dictionary<string, string> gRefeedFmu = new Dictionary<string, string>();    
    }
} 
