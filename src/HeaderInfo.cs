/*
 * Holds six numbered pairs of a font string and an info string, plus two int counters.
 */
namespace LorvaTia
{
    public struct HeaderInfo
    {
        public string HeaderFont1;
        public string HeaderInfo1;
        public string HeaderFont2;
        public string HeaderInfo2;
        public string HeaderFont3;
        public string HeaderInfo3;
        public string HeaderFont4;
        public string HeaderInfo4;
        public string HeaderFont5;
        public string HeaderInfo5;
        public string HeaderFont6;
        public string HeaderInfo6;
        /// <summary>
        /// Both counters default to zero, and the struct itself never updates them.
        /// </summary>
        public int HeaderWritenCount;
        public int HeaderRemainingCount;
    }
}
