namespace LorvaTia
{
    /// <summary>
    /// The operation log (Help, LOG): when the main window loaded its settings, on which computer
    /// and for which user, as SysFun.Save_OperaterInfo writes them.
    /// </summary>
    public class OperationLog : LogViewForm
    {
        public OperationLog()
            : base("OperationLog", SysFun.getAppCurr() + @"\Operation\log.txt")
        {
        }
    }
}
