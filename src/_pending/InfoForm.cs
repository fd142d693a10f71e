namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing InfoForm.
    public class InfoForm : System.Windows.Forms.Form
    {
        public bool OK; public string Info;
    }
}
