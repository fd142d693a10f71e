// Stand-in for the IrisSkin skin library (Sunisoft.IrisSkin.SkinEngine), which is not to be had here.
// It holds the members that CommForm sets and leaves the look of the forms as it is.
using System.Windows.Forms;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine
    {
        public SkinEngine(Form form) { }

        public string SerialNumber { get; set; }

        public string SkinFile { get; set; }
    }
}

namespace IrisSkin2
{
}
