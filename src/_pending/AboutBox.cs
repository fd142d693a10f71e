namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing AboutBox.
    public class AboutBox : System.Windows.Forms.Form
    {

    }
}
