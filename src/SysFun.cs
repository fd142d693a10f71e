using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Shared helpers: the frame counter and the text conversions of the device frames, the
    /// device's error codes and their texts, the formats of the answer files, and the reading and
    /// writing of text files.
    /// </summary>
    static partial class SysFun
    {
        /// <summary>
        /// The frame sequence number. FmuPrinter.Fetch_FSN advances it after every exchange, and
        /// a sequence mismatch puts it back to 100, the value it starts from.
        /// </summary>
        public static int FSNNumber = 100;

        /// <summary>
        /// The Greek code page that Get_XL and Fetch_XL use above 0x80.
        /// </summary>
        private static readonly Encoding GreekEncoding = Encoding.GetEncoding(1253);

        /// <summary>
        /// One reply byte as text. Bytes up to 0x80 keep their value (0x80 stands for '/' inside
        /// header text), higher ones are read in the Greek code page. Fetch_XL turns it back.
        /// Example: 0x2F gives "/", 0xC1 gives "Α".
        /// </summary>
        public static string Get_XL(byte b)
        {
            if (b <= 0x80)
            {
                return ((char)b).ToString();
            }
            return GreekEncoding.GetString(new byte[] { b });
        }

        /// <summary>
        /// The frame byte of one character, the reverse of Get_XL.
        /// </summary>
        public static byte Fetch_XL(char c)
        {
            if (c <= (char)0x80)
            {
                return (byte)c;
            }
            return GreekEncoding.GetBytes(new char[] { c })[0];
        }

        /// <summary>
        /// The frame bytes of a text, one byte per character through Fetch_XL(char).
        /// </summary>
        public static byte[] Fetch_XL(string s)
        {
            byte[] bytes = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                bytes[i] = Fetch_XL(s[i]);
            }
            return bytes;
        }

        /// <summary>
        /// Whether a byte may go into a signed text block: CR, LF and every byte from the space
        /// up. Other control bytes (0x02 and 0x03 frame the serial link) are dropped.
        /// </summary>
        public static bool IsValid(byte b)
        {
            return b >= 0x20 || b == 0x0D || b == 0x0A;
        }

        /// <summary>
        /// The most bytes of text in one '@' frame: a frame is at most 512 bytes, less the 12-byte
        /// header and the "@/" of the command.
        /// </summary>
        private const int SignBlockSize = 512 - 12 - 2;

        /// <summary>
        /// Splits a text to sign into the blocks sent one per '@' frame, each at most
        /// SignBlockSize bytes in the system code page. An empty text gives no block.
        /// </summary>
        public static string[] Fetch_Text(string sText)
        {
            List<string> blocks = new List<string>();
            StringBuilder block = new StringBuilder();
            int iBytes = 0;
            foreach (char c in sText)
            {
                int iCharBytes = Encoding.Default.GetByteCount(new char[] { c });
                if (iBytes + iCharBytes > SignBlockSize)
                {
                    blocks.Add(block.ToString());
                    block.Length = 0;
                    iBytes = 0;
                }
                block.Append(c);
                iBytes += iCharBytes;
            }
            if (block.Length > 0)
            {
                blocks.Add(block.ToString());
            }
            return blocks.ToArray();
        }

        /// <summary>
        /// The text of the device's error code (field 0 of a reply), keyed in mylanguage.
        /// "00" is success; codes 07 and 08 are not used.
        /// </summary>
        private static readonly Dictionary<string, string> ErrorKeys = new Dictionary<string, string>
        {
            { "00", "NoErrorsSucess" },
            { "01", "Wrongnumberoffields" },
            { "02", "Fieldtoolong" },
            { "03", "Fieldtoosmall" },
            { "04", "Fieldfixedsizemismatch" },
            { "05", "Fieldrangeortypecheckfailed" },
            { "06", "Badrequestcode" },
            { "09", "Printingtypebad" },
            { "0A", "Cannotexecutewithdayopen" },
            { "0B", "RTCprogrammingrequiresjumper" },
            { "0C", "RTCdateortimeinvalid" },
            { "0D", "Norecordsinfiscalperiod" },
            { "0E", "Deviceisbusyinanothertask" },
            { "0F", "Nomoreheaderrecordsallowed" },
            { "10", "Cannotexecutewithblockopen" },
            { "11", "BlockNotOpen" },
            { "12", "Baddatastream" },
            { "13", "Badsignaturefield" },
            { "14", "Zclosuretimelimit" },
            { "15", "Zclosurenotfound" },
            { "16", "Zclosurerecordbad" },
            { "17", "Userbrowsinginprogress" },
            { "18", "Signaturedailylimitreached" },
            { "19", "Printerpaperenddetected" },
            { "1A", "Printerisoffline" },
            { "1B", "Fiscalunitisoffline" },
            { "1C", "Fatalhardwareerror" },
            { "1D", "Fiscalunitisfull" },
            { "1E", "Nodatapassedforsignature" },
            { "1F", "Signaturedoesnotexist" },
            { "20", "Batteryfaultdetected" },
            { "21", "Recoveryinprogress" },
            { "22", "RecoveryonlyafterCMOSreset" },
            { "23", "Real-TimeClockneedsprogramming" },
            { "24", "Zclosuredatewarning" },
            { "25", "Badcharacterinstream" },
            // Not a device code: FmuPrinter and ComFmuPrinter throw "PD" when the device does not
            // answer.
            { "PD", "Printerconnectfailure" }
        };

        /// <summary>
        /// The error code of a reply's field 0, or "" when it is "00" (success). Callers throw
        /// the code and turn it into text with GetErrorInfo.
        /// </summary>
        public static string GetErrorCode(string s)
        {
            string sCode = s.Trim();
            if (sCode == "00")
            {
                return "";
            }
            return sCode;
        }

        /// <summary>
        /// The text, in the current language, of an error code from GetErrorCode or of "PD".
        /// Any other message is returned as it is.
        /// </summary>
        public static string GetErrorInfo(string s)
        {
            string sKey;
            if (ErrorKeys.TryGetValue(s.Trim(), out sKey))
            {
                return mylanguage.GetString(sKey);
            }
            return s;
        }

        /// <summary>
        /// A counter as the _b files write it: zero-padded on the left and cut to its last
        /// iLength characters. Example: ("5", 4) gives "0005".
        /// </summary>
        public static string Fetch_FormatString(string s, int iLength)
        {
            string sTemp = s.PadLeft(iLength, '0');
            return sTemp.Substring(sTemp.Length - iLength, iLength);
        }

        /// <summary>
        /// The encoding of the _a backup files, by SysParam.iEncodingMode: 0 the system code page,
        /// 1 UTF-8.
        /// </summary>
        public static Encoding getEncoding()
        {
            if (SysParam.iEncodingMode == 1)
            {
                return Encoding.UTF8;
            }
            return Encoding.Default;
        }

        /// <summary>
        /// The program's folder, without a trailing backslash.
        /// </summary>
        public static string getAppCurr()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// The file that Program.GetLanague reads the window title from, beside the program.
        /// </summary>
        public static string getLanagueXml()
        {
            return getAppCurr() + @"\Lanague.xml";
        }

        public static bool DirectoryExsit(string sPath)
        {
            return Directory.Exists(sPath);
        }

        /// <summary>
        /// Whether both folders of the _a, _b and _c backup files exist.
        /// </summary>
        public static bool ABCFileExsits(string sPath1, string sPath2)
        {
            return Directory.Exists(sPath1) && Directory.Exists(sPath2);
        }

        public static bool Is_ReadOnlyFile(string sPath)
        {
            return (File.GetAttributes(sPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        public static string Fetch_Text(string sPath, Encoding encoding)
        {
            return File.ReadAllText(sPath, encoding);
        }

        /// <summary>
        /// The whole text of a file in its detected encoding, or "" when the file is missing (a
        /// device with no header file has an empty header).
        /// </summary>
        public static string Fetch_Txt(string sPath)
        {
            if (!File.Exists(sPath))
            {
                return "";
            }
            return File.ReadAllText(sPath, GetDefaultEncoding(sPath));
        }

        /// <summary>
        /// The first line of a request file (the command), or its second line (the invoice file
        /// name). A missing line gives "".
        /// </summary>
        public static string Fetch_LineText(string sPath, bool bFirst)
        {
            string[] lines = File.ReadAllLines(sPath, GetDefaultEncoding(sPath));
            int index = bFirst ? 0 : 1;
            return index < lines.Length ? lines[index] : "";
        }

        /// <summary>
        /// The encoding that a file's byte-order mark names (BOMStream), else the system code
        /// page.
        /// </summary>
        public static Encoding GetDefaultEncoding(string sPath)
        {
            return BOMStream.GetEncoding(sPath);
        }

        /// <summary>
        /// Writes a text file in the system code page, replacing any file there.
        /// </summary>
        public static void CreateANSIText(string sText, string sPath)
        {
            CreateEncodingText(sText, sPath, Encoding.Default);
        }

        /// <summary>
        /// Writes a text file in the given encoding, replacing any file there. The system code
        /// page is written without a byte-order mark, so an answer file starts with its flag.
        /// </summary>
        public static void CreateEncodingText(string sText, string sPath, Encoding encoding)
        {
            if (encoding == Encoding.Default)
            {
                File.WriteAllBytes(sPath, encoding.GetBytes(sText));
                return;
            }
            File.WriteAllText(sPath, sText, encoding);
        }

        /// <summary>
        /// True for null, empty or blank text.
        /// </summary>
        public static bool IsNullOrEmpty(string s)
        {
            return s == null || s.Trim().Length == 0;
        }

        /// <summary>
        /// Whether the text parses as an int, so that int.Parse and Convert.ToInt32 accept it.
        /// </summary>
        public static bool IsInteger(string s)
        {
            int i;
            return int.TryParse(s, out i);
        }

        public static bool IsDecimal(string s)
        {
            decimal d;
            return decimal.TryParse(s, out d);
        }

        /// <summary>
        /// Pads a field of an answer file on the left to iLength characters. Example: ("5", '0',
        /// 4) gives "0005".
        /// </summary>
        public static string Fetch_FormatLeft(string s, char c, int iLength)
        {
            return s.PadLeft(iLength, c);
        }

        /// <summary>
        /// The device's ddMMyy date as the answer files write it, yyMMdd. Example: "060611" gives
        /// "110606".
        /// </summary>
        public static string Format_FMUDate(string s)
        {
            return s.Substring(4, 2) + s.Substring(2, 2) + s.Substring(0, 2);
        }

        /// <summary>
        /// A status reply ('?') split into its '/' fields: 0 the error code and 1, 2 the status
        /// bytes, all hex, then the data from field 3 as in every reply. A full reply has 17
        /// fields, and field 16 is "1" when closures are missing from the backups.
        /// </summary>
        public static List<string> Fetch_Status(string s)
        {
            return new List<string>(s.Split(new char[] { '/' }));
        }

        /// <summary>
        /// The note on the second line of an answer file: the error code and the two status bytes
        /// of a status reply (fields 0 to 2, hex) as three decimal digits each. Example:
        /// "00/04/00/..." gives "000 004 000".
        /// </summary>
        public static string Fetch_DriverBStatus(string s)
        {
            List<string> status = Fetch_Status(s);
            return Convert.ToInt32(status[0], 16).ToString("000") + " "
                + Convert.ToInt32(status[1], 16).ToString("000") + " "
                + Convert.ToInt32(status[2], 16).ToString("000");
        }

        /// <summary>
        /// The data lines of a demo answer, in the order of a signed invoice's answer: a signature
        /// of 40 'X', daily number, progressive number, date and time, serial number and next Z
        /// number of the demo signature.
        /// </summary>
        public static string Fetch_ReturnValue()
        {
            return "".PadRight(40, 'X') + "\r\n" + "DEMO" + " \r\n" + Fetch_FormatLeft("0595", '0', 8) + "\r\n"
                + Format_FMUDate("060611") + "1132" + "\r\n" + "DEMO123456" + "\r\n" + "0004";
        }
    }
}
