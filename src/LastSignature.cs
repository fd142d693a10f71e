/*
 * Holds five strings, with the date and the time kept as separate fields.
 */
namespace LorvaTia
{
    public struct LastSignature
    {
        public string TotalProgressiveNumber;
        public string DailyNumber;
        public string IssuingdDate;
        public string IssuingTime;
        public string LastSign;
    }
}
