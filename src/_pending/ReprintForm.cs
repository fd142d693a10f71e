namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing ReprintForm.
    public class ReprintForm : System.Windows.Forms.Form
    {
        public FmuDriver myFmuDriver;
    }
}
