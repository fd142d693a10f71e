namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing DateTimeSetForm.
    public class DateTimeSetForm : System.Windows.Forms.Form
    {
        public string Socket;
    }
}
