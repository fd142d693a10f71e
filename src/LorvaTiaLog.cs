namespace LorvaTia
{
    /// <summary>
    /// The device error log (Services, Errors): the errors the signing devices returned, as
    /// SysFun.Save_LorvaTiaLog writes them.
    /// </summary>
    public class LorvaTiaLog : LogViewForm
    {
        public LorvaTiaLog()
            : base("Errors", SysFun.getLorvaTiaLogFile())
        {
        }
    }
}
