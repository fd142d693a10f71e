namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing HistoryLog.
    public class HistoryLog : System.Windows.Forms.Form
    {

    }
}
