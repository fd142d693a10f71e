/*
 * Holds flags, two string lists, tokens, lengths, decimal amounts and two string-to-string
 * dictionaries.
 */
using System.Collections.Generic;

namespace LorvaTia
{
    public struct RecRule
    {
        public bool HasToken;
        public bool HasTotal;
        public bool HasGST;
        public bool HasFilterMode;
        public List<string> myList;
        public List<string> FilterModeList;
        public string myTotalToken;
        public string myGstToken;
        public int myTotalLength;
        public int myGstLength;
        public decimal myTotal;
        public decimal myGst;
        /// <summary>
        /// The lists and dictionaries are references, so copies of this struct share them, and each
        /// is null until assigned.
        /// </summary>
        public Dictionary<string, string> fmuDic;
        public Dictionary<string, string> invoicePrinterDic;
    }
}
