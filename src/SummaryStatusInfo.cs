/*
 * Holds five counter values as strings, so any arithmetic on them needs parsing first.
 */
namespace LorvaTia
{
    public struct SummaryStatusInfo
    {
        public string LastZClosureNumber;
        public string TotalProgressiveNumberOfSignatures;
        public string DialyNumberOfSignatures;
        public string CurrentSignatureBlockCount;
        public string RemainingDialySignatures;
    }

}
