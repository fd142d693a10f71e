/*
 * Checks SysFun's string and byte helpers: padding and year-first dates in answer files, the
 * byte-to-character mapping of frame text, cutting sign text into frame-sized blocks, and
 * error-code text in both languages. It also covers parsing the slash-separated status reply,
 * BOM-based encoding detection, and reading the request file's two lines.
 */
using System.IO;
using System.Text;
using Xunit;

namespace LorvaTia.Tests
{
    public class SysFunTests
    {
        [Fact]
        public void AnswerFileFieldsArePaddedAndDatesWrittenYearFirst()
        {
            // Fetch_FormatLeft pads on the left with the given character to the given width;
            // Fetch_FormatString pads with zeros, here to 8.
            Assert.Equal("0005", SysFun.Fetch_FormatLeft("5", '0', 4));
            Assert.Equal("00000595", SysFun.Fetch_FormatString("595", 8));
            // The pairs are reversed: 060611 as ddMMyy comes back as 110606.
            Assert.Equal("110606", SysFun.Format_FMUDate("060611"));
            // The demo answer is six CRLF-separated fields: an X-filled 40-character sign, DEMO
            // with a trailing space, a padded counter, date and time as yyMMddHHmm, a serial, and
            // a four-digit number.
            string[] demo = SysFun.Fetch_ReturnValue().Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.Equal(new string[] { "".PadRight(40, 'X'), "DEMO ", "00000595", "1106061132", "DEMO123456", "0004" }, demo);
        }

        [Fact]
        public void FrameTextRoundTripsAndSignTextIsCutIntoFrameSizedBlocks()
        {
            // Get_XL maps a byte to one character and Fetch_XL maps it back, for control bytes,
            // ASCII and the upper range alike.
            foreach (byte b in new byte[] { 0x02, (byte)'/', (byte)'7', 0x80, 0xC1, 0xF9 })
            {
                Assert.Equal(b, SysFun.Fetch_XL(SysFun.Get_XL(b)[0]));
            }
            // ASCII bytes map to themselves, while upper bytes map to Greek letters, here 0xC1 to
            // Α.
            Assert.Equal("Α/", SysFun.Get_XL(0xC1) + SysFun.Get_XL(0x2F));
            Assert.Equal(new byte[] { 0x30, 0x41, 0xC1 }, SysFun.Fetch_XL("0AΑ"));

            // IsValid accepts printable bytes, CR, LF and the upper range, and rejects the control
            // bytes tested here.
            Assert.True(SysFun.IsValid((byte)'@') && SysFun.IsValid((byte)'/') && SysFun.IsValid(0x0D) && SysFun.IsValid(0x0A) && SysFun.IsValid(0xC1));
            Assert.False(SysFun.IsValid(0x02) || SysFun.IsValid(0x03) || SysFun.IsValid(0x0C));

            string text = new string('x', 1000);
            // 1000 characters are cut into blocks of at most 498: 498 + 498 + 4, and they join
            // back unchanged. Empty text gives no blocks.
            string[] blocks = SysFun.Fetch_Text(text);
            Assert.Equal(new int[] { 498, 498, 4 }, System.Array.ConvertAll(blocks, s => s.Length));
            Assert.Equal(text, string.Concat(blocks));
            Assert.Empty(SysFun.Fetch_Text(""));
        }

        [Fact]
        public void ErrorCodesTurnIntoTextInBothLanguages()
        {
            // GetErrorCode turns 00 into empty text and returns any other code as is.
            Assert.Equal("", SysFun.GetErrorCode("00"));
            Assert.Equal("14", SysFun.GetErrorCode("14"));
            try
            {
                // Set_Language changes a global that GetErrorInfo reads, so the finally resets it
                // to EN for the other tests.
                mylanguage.Set_Language("EN");
                Assert.Equal("Z closure time limit", SysFun.GetErrorInfo("14"));
                Assert.Equal("User browsing in progress", SysFun.GetErrorInfo("17"));
                Assert.Equal("ESD DISCONNECTION", SysFun.GetErrorInfo("PD"));
                // Text that is not a known code comes back unchanged.
                Assert.Equal("Refeed failure", SysFun.GetErrorInfo("Refeed failure"));
                mylanguage.Set_Language("GK");
                Assert.Equal("24 Ώρες...Εκδόστε Ζ", SysFun.GetErrorInfo("14"));
                Assert.Equal("Η συσκευή είναι απασχολημένη", SysFun.GetErrorInfo("0E"));
                Assert.Equal("Λάθος Ημέρα η Ώρα", SysFun.GetErrorInfo("0C"));
            }
            finally
            {
                mylanguage.Set_Language("EN");
            }
        }

        [Fact]
        public void StatusReplySplitsIntoItsFieldsAndItsNote()
        {
            string reply = "00/04/00/1/2/3/4/5/6/7/8/9/10/11/12/13/1";
            Assert.Equal(17, SysFun.Fetch_Status(reply).Count);
            Assert.Equal("1", SysFun.Fetch_Status(reply)[16]);
            // Fetch_DriverBStatus reads the first three fields as hex and writes each as three
            // decimal digits: 1A becomes 026, and 08 stays 008.
            Assert.Equal("000 004 000", SysFun.Fetch_DriverBStatus(reply));
            Assert.Equal("026 000 008", SysFun.Fetch_DriverBStatus("1A/0/08/x"));
        }

        [Fact]
        public void EncodingIsDetectedFromTheByteOrderMark()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string utf8 = Path.Combine(dir, "utf8.txt"), utf16 = Path.Combine(dir, "utf16.txt"), ansi = Path.Combine(dir, "ansi.txt");
                File.WriteAllText(utf8, "ΑΒΓ", new UTF8Encoding(true));
                File.WriteAllText(utf16, "ΑΒΓ", Encoding.Unicode);
                File.WriteAllBytes(ansi, new byte[] { (byte)'a', (byte)'b', (byte)'c' });
                // UTF-8 and UTF-16 LE are recognised by their BOMs; a file without a BOM falls
                // back to Encoding.Default.
                Assert.Equal(Encoding.UTF8, SysFun.GetDefaultEncoding(utf8));
                Assert.Equal(Encoding.Unicode, SysFun.GetDefaultEncoding(utf16));
                Assert.Equal(Encoding.Default, SysFun.GetDefaultEncoding(ansi));
                Assert.Equal("ΑΒΓ", SysFun.Fetch_Text(utf16, SysFun.GetDefaultEncoding(utf16)));
                // A file that another reader holds open is read all the same.
                using (new FileStream(utf8, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.Equal(Encoding.UTF8, SysFun.GetDefaultEncoding(utf8));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RequestFileGivesItsCommandAndItsInvoiceName()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                File.WriteAllText(file, "I\r\ninvoice12.txt\r\n", Encoding.Default);
                // The first line is the command and the second the invoice name; a file with only
                // one line gives an empty name.
                Assert.Equal("I", SysFun.Fetch_LineText(file, true));
                Assert.Equal("invoice12.txt", SysFun.Fetch_LineText(file, false));
                File.WriteAllText(file, "?\r\n", Encoding.Default);
                Assert.Equal("", SysFun.Fetch_LineText(file, false));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
