namespace LorvaTia
{
    /// <summary>
    /// Texts read from the language file (SysFun.getLanagueXml) by Program.GetLanague.
    /// </summary>
    static class Lanage
    {
        public static string MainForm_Title;
    }
}
