using System; using System.Collections.Generic; using System.Text; using System.Windows.Forms;
namespace LorvaTia
{
    // PLACEHOLDER shells of SysFun members not written yet. Whoever writes a member for real deletes
    // its shell here (the file goes when it is empty). Signatures follow the callers.
    static partial class SysFun
    {
        public static void Save_Log(string sText, string sKind, DataGridView grid) { throw new NotImplementedException(); }
        public static void Save_LorvaTiaLog(string sText) { throw new NotImplementedException(); }
        public static void Save_OperaterInfo(string sPath) { throw new NotImplementedException(); }
        public static void ShowMainForm() { throw new NotImplementedException(); }
        public static void ShowTaskForm(string sText) { throw new NotImplementedException(); }
        public static void Change_ControlFont(Control control) { throw new NotImplementedException(); }
        public static string Get_RegisterSerial() { throw new NotImplementedException(); }
    }
}
