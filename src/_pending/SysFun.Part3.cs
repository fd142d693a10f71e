using System; using System.Collections.Generic; using System.Text; using System.Windows.Forms;
namespace LorvaTia
{
    // PLACEHOLDER shells of SysFun members not written yet. Whoever writes a member for real deletes
    // its shell here (the file goes when it is empty). Signatures follow the callers.
    static partial class SysFun
    {
        public static RecRule Fetch_RegRule(string sMode) { throw new NotImplementedException(); }
        public static bool IsInvoice(ref RecRule rule, string sText, ref FmuDriver fmu) { throw new NotImplementedException(); }
        public static EText Fetch_EText(string sMode) { throw new NotImplementedException(); }
        public static bool ChannelMutiInvoices(string sPath, bool bTrain) { throw new NotImplementedException(); }
        public static CopiesPrinter? Get_CopiesPrinter(string sPath, List<CopiesPrinter> list, bool bEnable) { throw new NotImplementedException(); }
        public static void Copy_CopiesFile(string sPath, List<CopiesPrinter> list, bool bEnable, ref List<string> files) { throw new NotImplementedException(); }
        public static void SignPrinter(Signature sign, string sMode, Invoice invoice, FmuDriver fmu, DataGridView grid, bool b1, bool b2, bool bNormal) { throw new NotImplementedException(); }
    }
}
