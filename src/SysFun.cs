using System;
using System.Collections.Generic;
using System.Text;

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
    }
}
