namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing FtpSettingForm.
    public class FtpSettingForm : System.Windows.Forms.Form
    {

    }
}
