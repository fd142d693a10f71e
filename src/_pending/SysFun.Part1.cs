using System; using System.Collections.Generic; using System.Text; using System.Windows.Forms;
namespace LorvaTia
{
    // PLACEHOLDER shells of SysFun members not written yet. Whoever writes a member for real deletes
    // its shell here (the file goes when it is empty). Signatures follow the callers.
    static partial class SysFun
    {
        public static string getAppCurr() { throw new NotImplementedException(); }
        public static string getLanagueXml() { throw new NotImplementedException(); }
        public static bool DirectoryExsit(string sPath) { throw new NotImplementedException(); }
        public static bool ABCFileExsits(string sPath1, string sPath2) { throw new NotImplementedException(); }
        public static bool Is_ReadOnlyFile(string sPath) { throw new NotImplementedException(); }
        public static string Fetch_Text(string sPath, Encoding encoding) { throw new NotImplementedException(); }
        public static string Fetch_Txt(string sPath) { throw new NotImplementedException(); }
        public static string Fetch_LineText(string sPath, bool bFirst) { throw new NotImplementedException(); }
        public static Encoding GetDefaultEncoding(string sPath) { throw new NotImplementedException(); }
        public static void CreateANSIText(string sText, string sPath) { throw new NotImplementedException(); }
        public static void CreateEncodingText(string sText, string sPath, Encoding encoding) { throw new NotImplementedException(); }
        public static bool IsNullOrEmpty(string s) { throw new NotImplementedException(); }
        public static bool IsInteger(string s) { throw new NotImplementedException(); }
        public static bool IsDecimal(string s) { throw new NotImplementedException(); }
        public static string Fetch_FormatLeft(string s, char c, int length) { throw new NotImplementedException(); }
        public static string Format_FMUDate(string s) { throw new NotImplementedException(); }
        public static List<string> Fetch_Status(string s) { throw new NotImplementedException(); }
        public static string Fetch_DriverBStatus(string s) { throw new NotImplementedException(); }
        public static string Fetch_ReturnValue() { throw new NotImplementedException(); }
    }
}
