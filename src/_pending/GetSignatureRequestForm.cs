namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing GetSignatureRequestForm.
    public class GetSignatureRequestForm : System.Windows.Forms.Form
    {
        public bool BSign; public System.Windows.Forms.DialogResult Result; public string ReturnValue;
    }
}
