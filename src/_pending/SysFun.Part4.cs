using System; using System.Collections.Generic; using System.Text; using System.Windows.Forms;
namespace LorvaTia
{
    // PLACEHOLDER shells of SysFun members not written yet. Whoever writes a member for real deletes
    // its shell here (the file goes when it is empty). Signatures follow the callers.
    static partial class SysFun
    {
        public static List<string> PrintZReport(string sSocket) { throw new NotImplementedException(); }
        public static List<string> GetLostB(string sSocket) { throw new NotImplementedException(); }
        public static List<string> GetLostZ(string sSocket) { throw new NotImplementedException(); }
        public static List<string> GetAllTheZ(string sSocket) { throw new NotImplementedException(); }
    }
}
