namespace LorvaTia
{
    // PLACEHOLDER shell: replaced by the real class; delete this file when writing ModelCreate.
    public class ModelCreate : System.Windows.Forms.Form
    {
        public FmuDriver fmuDriver; public FMUMainForm MyMainForm; public bool Adjust; public Invoice gInvoice; public EText gEText;
    }
}
