/*
 * An internal value type grouping an int flag with three strings.
 */
namespace LorvaTia
{
    struct DriverBInfo
    {
        public int DriverBFlag;
        public string RStatus;
        public string DriverBNote;
        public string ErrorInfo;
    }
}
