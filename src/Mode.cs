/*
 * An internal enum of six modes with explicit values from 0 to 5.
 */
namespace LorvaTia
{
    internal enum Mode
    {
        /// <summary>
        /// Disabled is 0, so a Mode left at its default reads as Disabled.
        /// </summary>
        Disabled = 0,
        Training = 1,
        Normal = 2,
        Demo = 3,
        Reprint = 4,
        Client = 5
    }
}
