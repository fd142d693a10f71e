namespace LorvaTia
{
    // PLACEHOLDER shell: delete this file when writing SingleApplication.
    static class SingleApplication
    {
        public static bool IsAlreadyRunning() { return false; }
    }
}
