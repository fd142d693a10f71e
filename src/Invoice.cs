/*
 * Groups paths, notes, a type string, an int sign type, a text encoding and copy fields.
 */
using System.Text;

namespace LorvaTia
{
    /// <summary>
    /// Invoice structure
    /// </summary>
    public struct Invoice
    {
        public string InvoicePath;
        public string InvoiceNote;
        public string InvoiceType;
        public int SignType;
        public string NewInvoiceNote;
        public string OrginalNote;
        /// <summary>
        /// Encoding is a reference type, so copies of this struct share one instance, and it is
        /// null until set.
        /// </summary>
        public Encoding DefaultEncoding;
        public bool FactInvoice;
        public string CopyNote;
        public string CopyPrinter;
    }
}
