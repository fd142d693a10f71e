/*
 * Groups printer name, type, port and speed strings, two flags, an output folder and an int
 * format.
 */
namespace LorvaTia
{
    public struct POS
    {
        public string PrinterType;
        public string PrinterName;
        public string PrinterPort;
        public string PrinterBaute;
        public bool CutPaper;
        public bool PrintToFile;
        public string PrintToFileFolder;
        public int PrintFormat;
    }
}
