using System;
using System.IO;

namespace LorvaTia
{
    /// <summary>
    /// Keeps one copy of the program running from its folder at a time. The first copy opens the
    /// mark file LorvaTia.lock in the program's folder, shared with nobody and with its first byte
    /// locked, and holds it until the process ends; a later copy cannot open or lock it. A named
    /// Mutex would do on Windows alone, but under Mono it is not seen by other processes.
    /// </summary>
    static class SingleApplication
    {
        /// <summary>
        /// Held open for the life of the process; the system releases it when the process ends.
        /// </summary>
        private static FileStream myMark = null;

        /// <summary>
        /// False when this copy got the mark and now holds it, true when another copy holds it.
        /// </summary>
        public static bool IsAlreadyRunning()
        {
            FileStream mark = null;
            try
            {
                mark = new FileStream(SysFun.getAppCurr() + @"\LorvaTia.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                mark.Lock(0, 1);
            }
            catch (IOException)
            {
                if (mark != null) mark.Close();
                return true;
            }
            myMark = mark;
            return false;
        }
    }
}
