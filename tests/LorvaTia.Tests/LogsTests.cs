/*
 * Tests that log entries reach the grid and their files, that a second running copy is refused,
 * and that message windows are held in shared SysParam fields. KeepingFile takes a snapshot of a
 * log file's state before a check and restores it afterwards, so the history and device-error logs
 * are left as they were found. The grid test builds its own four-column DataGridView and compares
 * grid cells with the tab-separated line written to the file. The operation log is written into a
 * random temp folder, which the test then deletes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LorvaTia.Tests
{
    public class LogsTests
    {
        /// <summary>
        /// Runs the check with the log's state kept: the lines added by the check are cut off
        /// again afterwards, and a file or folder the check created is removed.
        /// </summary>
        private static void KeepingFile(string file, Action check)
        {
            // Whether the folder and the file existed is read before the check runs, so the
            // finally block knows which of the three undo steps applies.
            string folder = Path.GetDirectoryName(file);
            bool folderExisted = Directory.Exists(folder);
            bool existed = File.Exists(file);
            // Lines added by the check lie past this length. For example, a 100-byte log grown to
            // 160 bytes is cut back to its first 100 bytes.
            long length = existed ? new FileInfo(file).Length : 0;
            try
            {
                check();
            }
            finally
            {
                // A folder that did not exist before holds only what the check created, so a
                // recursive delete also removes the file inside it.
                if (!folderExisted)
                {
                    Directory.Delete(folder, true);
                }
                else if (!existed)
                {
                    File.Delete(file);
                }
                else
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open))
                    {
                        stream.SetLength(length);
                    }
                }
            }
        }

        /// <summary>
        /// The file must hold at least one line. An empty file gives an index of -1 and throws.
        /// </summary>
        private static string LastLine(string file)
        {
            string[] lines = File.ReadAllLines(file);
            return lines[lines.Length - 1];
        }

        [Fact]
        public void LogEntryReachesTheGridAndItsFile()
        {
            mylanguage.Set_Language("EN");
            DataGridView grid = new DataGridView();
            // With the new-row placeholder turned off, Rows.Count counts only the rows that
            // Save_Log added.
            grid.AllowUserToAddRows = false;
            // The cell assertions below index these four columns as 0 to 3 in this order.
            grid.Columns.Add("Column1", "Index");
            grid.Columns.Add("Column2", "DateTime");
            grid.Columns.Add("Column3", "Note");
            grid.Columns.Add("Column4", "Status");
            string file = SysFun.getHistoryLogFile();
            KeepingFile(file, () =>
            {
                SysFun.Save_Log("ChangeMode:Normal", "Info", grid);
                SysFun.Save_Log("a.txt isn't a vaild invoice.", "Error", grid);

                Assert.Equal(2, grid.Rows.Count);
                DataGridViewRow row = grid.Rows[1];
                // The index cell of the second entry is 2, so entries are numbered from 1.
                Assert.Equal(2, row.Cells[0].Value);
                Assert.Equal("a.txt isn't a vaild invoice.", row.Cells[2].Value);
                Assert.Equal("Error", row.Cells[3].Value);
                // The file line is the grid's date-time cell, the note and the status joined by
                // tabs, so both places get the same timestamp text.
                Assert.Equal(row.Cells[1].Value + "\ta.txt isn't a vaild invoice.\tError", LastLine(file));

                // Before the main window has loaded, the grid is null and only the file gets it.
                SysFun.Save_Log("Not find device", "Error", null);
                Assert.EndsWith("\tNot find device\tError", LastLine(file));
            });
            grid.Dispose();
        }

        [Fact]
        public void DeviceErrorsAndOperationsGoToTheirOwnLogs()
        {
            KeepingFile(SysFun.getLorvaTiaLogFile(), () =>
            {
                SysFun.Save_LorvaTiaLog("Device busy");
                Assert.EndsWith("\tDevice busy", LastLine(SysFun.getLorvaTiaLogFile()));
            });

            // The operation log's folder is made when missing.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The path's Operation folder does not exist under the new random folder, so
            // Save_OperaterInfo must create it. The expected line ends with the machine and user
            // names, separated by tabs.
            SysFun.Save_OperaterInfo(folder + @"\Operation\log.txt");
            Assert.EndsWith("\t" + Environment.MachineName + "\t" + Environment.UserName, LastLine(folder + @"\Operation\log.txt"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SecondCopyIsRefusedWhileTheFirstHoldsTheMark()
        {
            // The first call in this process returns false. The mark it takes is still held when
            // the other thread asks.
            Assert.False(SingleApplication.IsAlreadyRunning());

            bool second = false;
            Thread other = new Thread(() => { second = SingleApplication.IsAlreadyRunning(); });
            other.Start();
            // Join ensures the other thread has written second before it is read.
            other.Join();
            Assert.True(second);
        }

        [Fact]
        public void RegistrationSerialIsEmptyWithNothingRegistered()
        {
            // With nothing registered, the serial is expected to be the empty string, not null.
            Assert.Equal("", SysFun.Get_RegisterSerial());
        }

        [Fact]
        public void MessageWindowsAreKeptOneAtATimeAndClearedWhenClosed()
        {
            SysFun.ShowTaskForm("ESD DISCONNECTION");
            TaskbarForm task = SysParam.gTaskbarForm;
            Assert.NotNull(task);
            // A second ShowTaskForm reuses the form already shown and replaces its message,
            // instead of opening another window.
            SysFun.ShowTaskForm("Device busy");
            Assert.Same(task, SysParam.gTaskbarForm);
            Assert.Equal("Device busy", task.Message);
            // Closing the form clears SysParam.gTaskbarForm, so the next ShowTaskForm creates a
            // new one.
            task.Close();
            Assert.Null(SysParam.gTaskbarForm);

            InfoForm info = new InfoForm();
            info.OK = true;
            info.Info = "Device busy";
            info.Show();
            // The global is set only after Show. The form's own close then sets it back to null.
            SysParam.gInfoForm = info;
            info.Close();
            Assert.Null(SysParam.gInfoForm);
        }
    }
}
