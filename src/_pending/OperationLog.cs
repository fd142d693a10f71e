namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing OperationLog.
    public class OperationLog : System.Windows.Forms.Form
    {

    }
}
