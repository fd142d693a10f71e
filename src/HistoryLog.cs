namespace LorvaTia
{
    /// <summary>
    /// The history log (Help, History log): every entry the main window's log grid has shown, kept
    /// across runs by SysFun.Save_Log.
    /// </summary>
    public class HistoryLog : LogViewForm
    {
        public HistoryLog()
            : base("Historylog", SysFun.getHistoryLogFile())
        {
        }
    }
}
