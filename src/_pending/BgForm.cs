namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing BgForm.
    public class BgForm : System.Windows.Forms.Form
    {

    }
}
