/*
 * A public value type of twenty string fields and no methods; each field starts as null, so
 * reading one that was never set gives null rather than an empty string.
 */
namespace LorvaTia
{
    public struct EText
    {
        public string Editortaxcode ;
        public string ReceiverTaxcode ;
        public string SerialnumberESD ;
        public string CardNumberReceiptCollection ;
        public string Datetime ;
        public string Dailysignaturecounter ;
        public string Progressivesignaturecounter ;
        public string TypeofDocument ;
        public string Numberofstamp ;
        public string Numberofdocument ;
        /// <summary>
        /// The two groups differ in size: the NET fields run from A to E, the TAX fields only from
        /// A to D.
        /// </summary>
        public string NETA ;
        public string NETB ;
        public string NETC ;
        public string NETD ;
        public string NETE ;
        public string TAXA ;
        public string TAXB ;
        public string TAXC ;
        public string TAXD ;
        public string SIGNATURE ;
    }
}
