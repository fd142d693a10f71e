using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// The logs, the messages to the user and the small windows. The logs are text
    /// files under the program's folder, one entry a line: Save_Log writes Log\log.txt (shown by
    /// HistoryLog), Save_LorvaTiaLog writes LorvaTia\log.txt (shown by LorvaTiaLog) and
    /// Save_OperaterInfo writes the file it is given, Operation\log.txt (shown by OperationLog).
    /// </summary>
    static partial class SysFun
    {
        /// <summary>
        /// The log that Save_Log appends to and HistoryLog shows.
        /// </summary>
        public static string getHistoryLogFile()
        {
            return SysFun.getAppCurr() + @"\Log\log.txt";
        }

        /// <summary>
        /// The device error log that Save_LorvaTiaLog appends to and LorvaTiaLog shows.
        /// </summary>
        public static string getLorvaTiaLogFile()
        {
            return SysFun.getAppCurr() + @"\LorvaTia\log.txt";
        }

        /// <summary>
        /// Adds a row to the log grid (index, date and time, note, status: the main window's four
        /// columns) and the same entry as a line to the history log. sKind is "Error" or "Info",
        /// shown in the current language. A null grid (the main window not loaded yet) gets no row.
        /// </summary>
        public static void Save_Log(string sText, string sKind, DataGridView grid)
        {
            string sTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sStatus = mylanguage.GetString(sKind);
            if (grid != null)
            {
                grid.Rows.Add(grid.Rows.Count + 1, sTime, sText, sStatus);
            }
            SysFun.Append_Log(SysFun.getHistoryLogFile(), sTime + "\t" + sText + "\t" + sStatus);
        }

        /// <summary>
        /// Appends a device error text to the LorvaTia error log.
        /// </summary>
        public static void Save_LorvaTiaLog(string sText)
        {
            SysFun.Append_Log(SysFun.getLorvaTiaLogFile(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + sText);
        }

        /// <summary>
        /// Appends who works with the program, and when, to the operation log sPath: the time,
        /// the computer and the user signed in. The main window writes it each time it loads its
        /// settings.
        /// </summary>
        public static void Save_OperaterInfo(string sPath)
        {
            SysFun.Append_Log(sPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + Environment.MachineName + "\t" + Environment.UserName);
        }

        /// <summary>
        /// Appends one line to a log file, creating its folder and the file when missing. The
        /// viewers read the file with the same encoding.
        /// </summary>
        private static void Append_Log(string sPath, string sLine)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.AppendAllText(sPath, sLine + "\r\n", Encoding.Default);
        }

        /// <summary>
        /// Brings the main window back from the tray, as a double click on the tray icon does.
        /// Nothing happens before the main window exists (the devices are first polled from
        /// Program.Main).
        /// </summary>
        public static void ShowMainForm()
        {
            if (SysParam.gFmuForm == null) return;
            SysParam.gFmuForm.myNotify_MouseDoubleClick(null, null);
        }

        /// <summary>
        /// Shows sText in the small message window above the taskbar without stopping the caller.
        /// One window is kept in SysParam.gTaskbarForm until the user closes it; a later message
        /// replaces the text in it.
        /// </summary>
        public static void ShowTaskForm(string sText)
        {
            if (SysParam.gTaskbarForm == null)
            {
                SysParam.gTaskbarForm = new TaskbarForm();
            }
            SysParam.gTaskbarForm.Message = sText;
            SysParam.gTaskbarForm.Show();
            SysParam.gTaskbarForm.BringToFront();
        }

        /// <summary>
        /// Gives a control, in practice a CommForm, the program's common font. Child controls that
        /// keep their parent's font follow it; those with a font of their own keep theirs.
        /// </summary>
        public static void Change_ControlFont(Control control)
        {
            control.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        /// <summary>
        /// The registration serial of this copy, or "" when none is registered. The first commit
        /// holds no registration: the Help menu's first item starts the remote control tool, and
        /// the register window that the texts "Register", "SN", "KEY" and "MachineCode:" belong to
        /// is not part of the program, so no serial is ever registered or read and the check in
        /// the Normal pass always reports the verify failure.
        /// </summary>
        public static string Get_RegisterSerial()
        {
            return "";
        }
    }
}
