/*
 * Holds one signature record as eight string fields, with a constructor that sets all of them in
 * parameter order.
 */
namespace LorvaTia
{
    /// <summary>
    /// As a struct, a Signature is copied on assignment, so changing a field on a copy leaves the
    /// original unchanged.
    /// </summary>
    public struct Signature
    {
        public string ProgressiveNumber;
        public string DailySignNumber;//日签
        public string SignDate;
        public string SignTime;
        public string Sign;
        public string DeviceSerialNumber;//机器号
        public string NextZNumber;
        public string LastZClosureNumber;
        /// <summary>
        /// Arguments are assigned by position, so swapping two string arguments compiles but stores
        /// them in the wrong fields.
        /// </summary>
        public Signature(string progressiveNumber, string dailySignNumber, string signDate, string signTime, string sign, string deviceSerialNumber, string nextZNumber, string lastZClosureNumber)
        {
            this.ProgressiveNumber = progressiveNumber;
            this.DailySignNumber = dailySignNumber;
            this.SignDate = signDate;
            this.SignTime = signTime;
            this.Sign = sign;
            this.DeviceSerialNumber = deviceSerialNumber;
            this.NextZNumber = nextZNumber;
            this.LastZClosureNumber = lastZClosureNumber;
        }
    }
}
