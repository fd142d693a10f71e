/*
 * Checks the XML-backed Profile. Reading a file that doesn't exist yet gives the supplied string,
 * int and bool defaults. Values written with SetValue are read back by a new Xml over the same
 * file.
 */
using System.IO;
using LorvaTia.SysProfile;
using Xunit;

namespace LorvaTia.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void ValuesRoundTripThroughTheFileAndMissingOnesReadAsDefaults()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            Profile missing = new Xml(file);
            Assert.Equal("EN", missing.GetValue("SysConfig", "Language", "EN"));
            Assert.Equal(7, missing.GetValue("SysConfig", "Fmu1_SignPrinterCount", 7));
            Assert.True(missing.GetValue("SysOption", "PrintZafter24h", true));
            // Reading alone creates no file; the first SetValue below does.
            Assert.False(File.Exists(file));

            missing.SetValue("SysConfig", "Language", "GK");
            missing.SetValue("SysConfig", "Fmu1_SignPrinterCount", 2);
            missing.SetValue("SysOption", "PrintZafter24h", false);
            // This write replaces GK, so the reread further down sees EN.
            missing.SetValue("SysConfig", "Language", "EN");

            Profile again = new Xml(file);
            Assert.Equal("EN", again.GetValue("SysConfig", "Language", "x"));
            Assert.Equal(2, again.GetValue("SysConfig", "Fmu1_SignPrinterCount", 0));
            Assert.False(again.GetValue("SysOption", "PrintZafter24h", true));
            // Keys are looked up per section: an unknown key, or a known key under another
            // section, gives the default.
            Assert.Equal("none", again.GetValue("SysConfig", "Missing", "none"));
            Assert.Equal(3, again.GetValue("OtherSection", "Fmu1_SignPrinterCount", 3));
            File.Delete(file);
        }
    }
}
