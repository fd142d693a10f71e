namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing SetHeaderForm.
    public class SetHeaderForm : System.Windows.Forms.Form
    {
        public HeaderInfo FmuHeader; public string Socket;
    }
}
