/*
 * Groups paths, notes, two POS settings, two fonts and copy options into one value type.
 */
using System.Collections.Generic;

namespace LorvaTia
{
    public struct FmuDriver
    {
        public string InvoicePath;
        public POS Printer1;
        public POS Printer2;
        public System.Drawing.Font InvoiceFont1;
        public System.Drawing.Font InvoiceFont2;
        public string InvoiceHeaderInfo;
        public string Mode;
        public bool EnableCopies;
        public int CopiesNum;
        /// <summary>
        /// The list is a reference, so copies of this struct share one list, and it stays null
        /// until assigned.
        /// </summary>
        public List<CopiesPrinter> CopiesPrinterList;
        public string RequestPath;
        public string AnswerPath;
        public string RequestNote;
        public string AnswerNote;
        public string InvoiceNote;
    } 
}
