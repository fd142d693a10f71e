namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing TaskbarForm.
    public class TaskbarForm : System.Windows.Forms.Form
    {

    }
}
