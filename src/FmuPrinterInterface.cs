/*
 * A public value type pairing an int with a string.
 */
namespace LorvaTia
{
    public struct FmuPrinterInterface
    {
        public int FmuType;
        public string FmuInterface;
    }
}
