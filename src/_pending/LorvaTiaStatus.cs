namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing LorvaTiaStatus.
    public class LorvaTiaStatus : System.Windows.Forms.Form
    {
        public string Socket; public System.Collections.Generic.List<string> Status; public string Version;
    }
}
