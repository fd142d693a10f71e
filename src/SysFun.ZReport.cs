using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// The daily Z closure and the recovery of the backup files that go with it.
    /// The backups of a device sit in &lt;root&gt;\&lt;device serial&gt;\&lt;20yyMMdd&gt;\ (root
    /// BackupPosition1 and BackupPosition2). A signed document is &lt;serial&gt;&lt;yyMMdd&gt;&lt;Z
    /// number, 4&gt;&lt;daily number, 4&gt;_a.txt (its text) and _b.txt (its signature line), a
    /// closure is &lt;serial&gt;&lt;yyMMdd&gt;&lt;Z number, 4&gt;_c.txt (its signature line, the same
    /// shape). A document carries the number of the Z that will close it, the last closure plus
    /// one. SignPrinter writes the _a and _b files; the Z report and the recoveries below write the
    /// rest.
    /// </summary>
    static partial class SysFun
    {
        /// <summary>
        /// Prints the Z report on a device and writes the closure's _c file into both backup
        /// folders. Returns the _c file written, or an empty list. A failure is logged and, while a
        /// request is served (bExecuteCommand), reported through gDriverB with flag 1. A Z forced
        /// by the device (its callers clear FirstRefeed) runs only when its option allows it:
        /// gbPrintZatMemoryfull when no daily signatures remain, gbPrintZafter24h otherwise; the
        /// lost _b and _c files are then recovered first, as gbCheckbcfilesbeforeZ and
        /// gbCheckcfilesbeforeZ ask. Example: "127.0.0.1:24222" is served as "127.0.0.1".
        /// </summary>
        public static List<string> PrintZReport(string sSocket)
        {
            List<string> lstFile = new List<string>();
            string sAddress = Fetch_DeviceAddress(sSocket);
            FmuPrinter printer = new FmuPrinter();
            object oTemp = null;
            // The summary read first gives the number the new closure will carry.
            string sMessage = printer.ReceiveFlag(sAddress, "ZZ", ref oTemp, true);
            if ((oTemp == null) || (sMessage.Trim().Length != 0))
            {
                SysFun.Set_ZReportFailure(sMessage);
                return lstFile;
            }
            SummaryStatusInfo summary = (SummaryStatusInfo)oTemp;
            if (!SysParam.FirstRefeed)
            {
                bool bMemoryFull = int.Parse(summary.RemainingDialySignatures) == 0;
                if ((bMemoryFull && !SysParam.gbPrintZatMemoryfull) || (!bMemoryFull && !SysParam.gbPrintZafter24h))
                {
                    return lstFile;
                }
                if (SysParam.gbCheckbcfilesbeforeZ)
                {
                    SysFun.GetLostB(sSocket);
                }
                if (SysParam.gbCheckcfilesbeforeZ)
                {
                    SysFun.GetLostZ(sSocket);
                }
            }
            oTemp = null;
            // "Z" prints the report and returns the closure just made (closure "0").
            sMessage = printer.ReceiveFlag(sAddress, "Z", ref oTemp, true);
            if ((oTemp == null) || (sMessage.Trim().Length != 0))
            {
                SysFun.Set_ZReportFailure(sMessage);
                return lstFile;
            }
            Signature closure = (Signature)oTemp;
            string sZNumber = SysFun.Fetch_FormatLeft((int.Parse(summary.LastZClosureNumber) + 1).ToString(), '0', 4);
            lstFile.Add(SysFun.Save_ClosureFile(closure, sZNumber, new string[] { SysParam.BackupPosition1, SysParam.BackupPosition2 }));
            return lstFile;
        }

        /// <summary>
        /// Fetches again from the device the signatures of the documents signed since the last Z
        /// (daily numbers 1 to the daily count) whose _b file is missing from BackupPosition1, and
        /// writes each _b file into both backup folders. Returns the _b files written.
        /// </summary>
        public static List<string> GetLostB(string sSocket)
        {
            List<string> lstFile = new List<string>();
            string sAddress = Fetch_DeviceAddress(sSocket);
            FmuPrinter printer = new FmuPrinter();
            string sSerial;
            SummaryStatusInfo summary;
            if (!SysFun.Fetch_DeviceState(printer, sAddress, out sSerial, out summary))
            {
                return lstFile;
            }
            string sZNumber = SysFun.Fetch_FormatLeft((int.Parse(summary.LastZClosureNumber) + 1).ToString(), '0', 4);
            List<string> lstBFile = SysFun.Fetch_BackupFiles(sSerial, sSerial + "*" + sZNumber + "????_b.txt");
            // GbAllTheZ turns a signature that does not exist (1F) into a null result instead of
            // an error shown to the user.
            bool bAllTheZ = SysParam.GbAllTheZ;
            SysParam.GbAllTheZ = true;
            try
            {
                int iDaily = int.Parse(summary.DialyNumberOfSignatures);
                int iProgressive = int.Parse(summary.TotalProgressiveNumberOfSignatures);
                for (int i = 1; i <= iDaily; i++)
                {
                    string sEnd = sZNumber + SysFun.Fetch_FormatLeft(i.ToString(), '0', 4);
                    if (lstBFile.Exists(delegate(string file) { return file.EndsWith(sEnd + "_b.txt"); }))
                    {
                        continue;
                    }
                    // "$" reads a signature by its progressive number; the day's run up to the
                    // device's total.
                    object oTemp = (iProgressive - iDaily + i).ToString();
                    string sMessage = printer.ReceiveFlag(sAddress, "$", ref oTemp, true);
                    if (sMessage.Trim().Length != 0)
                    {
                        break;
                    }
                    if (oTemp == null)
                    {
                        continue;
                    }
                    // Named and placed as SignPrinter names and places it, beside its _a file.
                    Signature sign = (Signature)oTemp;
                    lstFile.Add(SysFun.Save_BackupFile(sign, SysFun.Fetch_BackupName(sign) + "_b.txt", new string[] { SysParam.BackupPosition1, SysParam.BackupPosition2 }));
                }
            }
            finally
            {
                SysParam.GbAllTheZ = bAllTheZ;
            }
            return lstFile;
        }

        /// <summary>
        /// Fetches again from the device the closures (Z 1 to the last) whose _c file is missing
        /// from BackupPosition1, and writes each into both backup folders. Returns the _c files
        /// written.
        /// </summary>
        public static List<string> GetLostZ(string sSocket)
        {
            return SysFun.Fetch_Closures(sSocket, false);
        }

        /// <summary>
        /// Fetches every closure the device holds into SysParam.ThePrombleBackupDirectory (the lost
        /// Z backup path), whatever the backups hold. Returns the _c files written; a path that is
        /// not set or does not exist is refused with a message.
        /// </summary>
        public static List<string> GetAllTheZ(string sSocket)
        {
            if (!SysFun.DirectoryExsit(SysParam.ThePrombleBackupDirectory))
            {
                MessageBox.Show(mylanguage.GetString("The lost Z backup path can be not exsited!"));
                return new List<string>();
            }
            return SysFun.Fetch_Closures(sSocket, true);
        }

        /// <summary>
        /// Reads closures 1 to the last through "ZR": all of them into ThePrombleBackupDirectory
        /// (bAll), or only those missing from BackupPosition1 into both backup folders.
        /// </summary>
        private static List<string> Fetch_Closures(string sSocket, bool bAll)
        {
            List<string> lstFile = new List<string>();
            string sAddress = Fetch_DeviceAddress(sSocket);
            FmuPrinter printer = new FmuPrinter();
            string sSerial;
            SummaryStatusInfo summary;
            if (!SysFun.Fetch_DeviceState(printer, sAddress, out sSerial, out summary))
            {
                return lstFile;
            }
            string[] aRoot = bAll ? new string[] { SysParam.ThePrombleBackupDirectory } : new string[] { SysParam.BackupPosition1, SysParam.BackupPosition2 };
            // The Z numbers already backed up, read from the closure names; a longer name is a
            // document's file.
            List<string> lstZNumber = new List<string>();
            if (!bAll)
            {
                foreach (string file in SysFun.Fetch_BackupFiles(sSerial, sSerial + "*_c.txt"))
                {
                    string sName = Path.GetFileName(file);
                    if (sName.Length == sSerial.Length + 16)
                    {
                        lstZNumber.Add(sName.Substring(sSerial.Length + 6, 4));
                    }
                }
            }
            // GbAllTheZ turns a closure that is not found (15) into a null result instead of an
            // error shown to the user.
            bool bAllTheZ = SysParam.GbAllTheZ;
            SysParam.GbAllTheZ = true;
            try
            {
                for (int i = 1; i <= int.Parse(summary.LastZClosureNumber); i++)
                {
                    string sZNumber = SysFun.Fetch_FormatLeft(i.ToString(), '0', 4);
                    if (lstZNumber.Contains(sZNumber))
                    {
                        continue;
                    }
                    object oTemp = i.ToString();
                    string sMessage = printer.ReceiveFlag(sAddress, "ZR", ref oTemp, true);
                    if (sMessage.Trim().Length != 0)
                    {
                        break;
                    }
                    if (oTemp == null)
                    {
                        continue;
                    }
                    lstFile.Add(SysFun.Save_ClosureFile((Signature)oTemp, sZNumber, aRoot));
                }
            }
            finally
            {
                SysParam.GbAllTheZ = bAllTheZ;
            }
            return lstFile;
        }

        /// <summary>
        /// Reads the device serial number ("M") and its summary ("ZZ"); false when either fails.
        /// </summary>
        private static bool Fetch_DeviceState(FmuPrinter printer, string sAddress, out string sSerial, out SummaryStatusInfo summary)
        {
            sSerial = null;
            summary = new SummaryStatusInfo();
            object oTemp = null;
            string sMessage = printer.ReceiveFlag(sAddress, "M", ref oTemp, true);
            if ((oTemp == null) || (sMessage.Trim().Length != 0))
            {
                return false;
            }
            sSerial = oTemp.ToString();
            oTemp = null;
            sMessage = printer.ReceiveFlag(sAddress, "ZZ", ref oTemp, true);
            if ((oTemp == null) || (sMessage.Trim().Length != 0))
            {
                return false;
            }
            summary = (SummaryStatusInfo)oTemp;
            return true;
        }

        /// <summary>
        /// Writes a closure's _c file, &lt;serial&gt;&lt;yyMMdd&gt;&lt;Z number, 4&gt;_c.txt, under the
        /// closure's date.
        /// </summary>
        private static string Save_ClosureFile(Signature closure, string sZNumber, string[] aRoot)
        {
            return SysFun.Save_BackupFile(closure, closure.DeviceSerialNumber + SysFun.Fetch_SignDate(closure).Substring(0, 6) + sZNumber + "_c.txt", aRoot);
        }

        /// <summary>
        /// Writes the signature line of a document or closure, as the _b file holds it, into
        /// &lt;root&gt;\&lt;serial&gt;\&lt;20yyMMdd&gt;\&lt;name&gt; under each root that is set. Returns the
        /// file under the first root.
        /// </summary>
        private static string Save_BackupFile(Signature sign, string sName, string[] aRoot)
        {
            string sFirstFile = null;
            foreach (string sRoot in aRoot)
            {
                if ((sRoot == null) || (sRoot.Trim().Length == 0))
                {
                    continue;
                }
                string sFile = SysFun.Fetch_BackupFolder(sRoot, sign) + "\\" + sName;
                SysFun.CreateEncodingText(SysFun.Fetch_SignLines(sign, 0)[0], sFile, SysFun.getEncoding());
                if (sFirstFile == null)
                {
                    sFirstFile = sFile;
                }
            }
            return sFirstFile;
        }

        /// <summary>
        /// The files of one device in BackupPosition1 whose names match sPattern, across its day
        /// folders (those whose names start with "20").
        /// </summary>
        private static List<string> Fetch_BackupFiles(string sSerial, string sPattern)
        {
            List<string> lstFile = new List<string>();
            string sFolder = SysFun.Fetch_DeviceFolder(SysParam.BackupPosition1, sSerial);
            if (!Directory.Exists(sFolder))
            {
                return lstFile;
            }
            foreach (string sDayFolder in Directory.GetDirectories(sFolder, "20*", SearchOption.TopDirectoryOnly))
            {
                lstFile.AddRange(Directory.GetFiles(sDayFolder, sPattern));
            }
            return lstFile;
        }

        /// <summary>
        /// &lt;root&gt;\&lt;serial&gt;, with a backslash added only when the root lacks one.
        /// </summary>
        private static string Fetch_DeviceFolder(string sRoot, string sSerial)
        {
            if (sRoot.Substring(sRoot.Length - 1, 1) == "\\")
            {
                return sRoot + sSerial;
            }
            return sRoot + "\\" + sSerial;
        }

        /// <summary>
        /// FmuPrinter passes its remote endpoint ("ip:port") and ComFmuPrinter "COM" + port, while
        /// FmuPrinter.ReceiveFlag wants the address alone.
        /// </summary>
        private static string Fetch_DeviceAddress(string sSocket)
        {
            if (!sSocket.Contains("COM") && (sSocket.IndexOf(':') >= 0))
            {
                return sSocket.Substring(0, sSocket.LastIndexOf(':'));
            }
            return sSocket;
        }

        /// <summary>
        /// A failed Z report: the device's message is logged, and a request being served is
        /// answered with flag 1 through gDriverB, unless a failure is already recorded there.
        /// </summary>
        private static void Set_ZReportFailure(string sMessage)
        {
            if (sMessage.Trim().Length != 0)
            {
                SysFun.Save_Log(mylanguage.GetString("PrintZReport:") + sMessage, "Error", SysParam.MyDataGridView);
            }
            if (SysParam.bExecuteCommand && !SysParam.gDriverB.HasValue)
            {
                SysParam.gDriverB = new DriverBInfo() { DriverBFlag = 1 };
            }
        }
    }
}
