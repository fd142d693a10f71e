namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing ParamSetup.
    public class ParamSetup : System.Windows.Forms.Form
    {
        public bool bOk;
    }
}
