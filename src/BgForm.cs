namespace LorvaTia
{
    /// <summary>
    /// Base form of the main window (FMUMainForm) and the backup folders window (BackupFile). Both
    /// lay out their own controls and use only what a Form offers, so nothing is added here.
    /// </summary>
    public class BgForm : System.Windows.Forms.Form
    {
    }
}
