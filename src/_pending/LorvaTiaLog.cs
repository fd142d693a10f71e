namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing LorvaTiaLog.
    public class LorvaTiaLog : System.Windows.Forms.Form
    {

    }
}
