namespace LorvaTia
{
    // PLACEHOLDER shell: delete this file when writing Lanage.
    static class Lanage
    {
        public static string MainForm_Title;
    }
}
