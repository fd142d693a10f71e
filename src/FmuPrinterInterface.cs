namespace LorvaTia
{
    public struct FmuPrinterInterface
    {
        /// <summary>
        /// Pairs a numeric device type with its interface text.
        /// </summary>
        public int FmuType;
        public string FmuInterface;
    }
}
