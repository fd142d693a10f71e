using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LorvaTia.SysProfile;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// The service dialogs, driven without a modal loop: each form is shown, its boxes are set and
    /// its buttons clicked. Paths that would show a message box are checked before the message.
    /// </summary>
    public class DialogsTests
    {
        private const string Socket = "127.0.0.1";

        /// <summary>
        /// Reads a private instance field by name. GetField gives null for an unknown name, so a
        /// misspelt control name ends in a NullReferenceException, not in a failed assertion.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Invokes a private instance method and returns its boxed result, or null for a void
        /// method; an exception thrown inside comes back wrapped in a TargetInvocationException.
        /// </summary>
        private static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        [Fact]
        public void TheSignatureRequestTakesOnlyANumber()
        {
            using (GetSignatureRequestForm form = new GetSignatureRequestForm())
            {
                TextBox box = Field<TextBox>(form, "NumberText");
                // A single space is expected to count as an empty number, not as a non-integer.
                box.Text = " ";
                Assert.Equal(mylanguage.GetString("Numbercan'tbenull!"), Call(form, "Check_Number"));
                box.Text = "12a";
                Assert.Equal(mylanguage.GetString("Numbermustbeinteger!"), Call(form, "Check_Number"));
                // The failed checks must leave Result at Cancel.
                Assert.Equal(DialogResult.Cancel, form.Result);

                // The spaces around the digits are expected to be accepted and dropped, so
                // ReturnValue comes back as "42".
                box.Text = " 42 ";
                Assert.Null(Call(form, "Check_Number"));
                // The form itself is passed as sender, as the click event would pass it.
                Call(form, "OKButton_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.Result);
                Assert.Equal("42", form.ReturnValue);
            }
        }

        [Fact]
        public void TheEditedHeaderLinesAreWrittenBackToTheDevice()
        {
            using (FmuDevice.Device device = new FmuDevice.Device(24222))
            {
                device.Start();
                FmuPrinter printer = new FmuPrinter();
                object o = null;
                // An empty string from ReceiveFlag means no error, and GETH puts the device's
                // HeaderInfo into o.
                Assert.Equal("", printer.ReceiveFlag(Socket, "GETH", ref o, true));
                // The header is kept from before the edit so the test can check that the lines it
                // does not touch come back unchanged.
                HeaderInfo before = (HeaderInfo)o;

                using (SetHeaderForm form = new SetHeaderForm())
                {
                    form.Socket = Socket;
                    form.FmuHeader = before;
                    // Showing the form fills its boxes from FmuHeader, as the next assertion
                    // checks, so Socket and FmuHeader must be set first. It also lets PerformClick
                    // work, since PerformClick does nothing on a button that cannot be selected.
                    form.Show();
                    Assert.Equal(before.HeaderInfo1, Field<TextBox>(form, "HeaderText1").Text);
                    Field<TextBox>(form, "HeaderText2").Text = "NEW SHOP LTD";
                    // The font is set as a number but is read back from the device as the string
                    // "2".
                    Field<NumericUpDown>(form, "FontUpDown2").Value = 2;
                    Field<TextBox>(form, "HeaderText6").Text = "THANK YOU";
                    Field<Button>(form, "SaveButton").PerformClick();
                    // A successful save hides the form.
                    Assert.False(form.Visible);
                    Assert.Equal("NEW SHOP LTD", form.FmuHeader.HeaderInfo2);
                }

                // o is cleared so that the second read cannot pass by handing back the header
                // object from the first read.
                o = null;
                Assert.Equal("", printer.ReceiveFlag(Socket, "GETH", ref o, true));
                HeaderInfo after = (HeaderInfo)o;
                Assert.Equal(before.HeaderInfo1, after.HeaderInfo1);
                Assert.Equal("NEW SHOP LTD", after.HeaderInfo2);
                Assert.Equal("2", after.HeaderFont2);
                Assert.Equal("THANK YOU", after.HeaderInfo6);
            }
        }

        [Fact]
        public void TheClockSetInTheDialogIsReadBackWhenItOpensAgain()
        {
            using (FmuDevice.Device device = new FmuDevice.Device(24222))
            {
                device.Start();
                // The seconds are zero because the check below compares hours and minutes only.
                DateTime set = new DateTime(2025, 5, 24, 14, 32, 0);
                using (DateTimeSetForm form = new DateTimeSetForm())
                {
                    form.Socket = Socket;
                    form.Show();
                    Field<DateTimePicker>(form, "DatePicker").Value = set;
                    Field<DateTimePicker>(form, "TimePicker").Value = set;
                    Field<Button>(form, "SaveButton").PerformClick();
                    Assert.False(form.Visible);
                }
                // A new form is used, so its pickers can only get the clock from the device when
                // it is shown.
                using (DateTimeSetForm form = new DateTimeSetForm())
                {
                    form.Socket = Socket;
                    form.Show();
                    Assert.Equal(set.Date, Field<DateTimePicker>(form, "DatePicker").Value.Date);
                    Assert.Equal("14:32", Field<DateTimePicker>(form, "TimePicker").Value.ToString("HH:mm"));
                }
            }
        }

        [Fact]
        public void TheStatusBitsAreShownAsFlagsAndRefreshReadsThemFromTheDevice()
        {
            using (FmuDevice.Device device = new FmuDevice.Device(24222))
            {
                device.Start();
                using (LorvaTiaStatus form = new LorvaTiaStatus())
                {
                    // Bits 0 and 3 of the first byte, bit 6 of the second, and field 16.
                    form.Status = SysFun.Fetch_Status("00/09/40/S1/240525/143200/3/10/2/9997/0/0/1/49/v/4/1");
                    form.Version = "\\FmuDevice\\1.0";
                    form.Socket = Socket;
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "MyDataGridView");
                    // A worked case of the string above: 09 sets rows 0 and 3, 40 is bit 6 of the
                    // second byte and sets row 8 + 6 = 14, and the 1 in field 16 sets row 15. The
                    // third cell of each row holds that flag.
                    Assert.Equal(16, grid.Rows.Count);
                    for (int i = 0; i < 16; i++)
                    {
                        Assert.Equal(i == 0 || i == 3 || i == 14 || i == 15, grid.Rows[i].Cells[2].Value);
                    }
                    Assert.Equal(mylanguage.GetString("CMOSresetindication"), grid.Rows[3].Cells[1].Value);
                    Assert.Equal(mylanguage.GetString("LASTZNOSENDTOSERVER"), grid.Rows[15].Cells[1].Value);
                    Assert.Equal("\\FmuDevice\\1.0", Field<TextBox>(form, "VersionText").Text);

                    Field<Button>(form, "RefreshButton").PerformClick();
                    Assert.Equal(17, form.Status.Count);
                    for (int i = 0; i < 16; i++)
                    {
                        Assert.Equal(false, grid.Rows[i].Cells[2].Value);
                    }
                }
            }
        }

        [Fact]
        public void TheFtpSettingsAreSavedInSysConfigAndShownAgain()
        {
            string file = Path.Combine(Application.StartupPath, "SysConfig.xml");
            // kept is null when no config existed, and the finally block then deletes the file the
            // test wrote instead of restoring one.
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                using (FtpSettingForm form = new FtpSettingForm())
                {
                    form.Show();
                    Field<TextBox>(form, "FtpText").Text = "ftp.example.test";
                    Field<TextBox>(form, "PortText").Text = "2121";
                    Field<TextBox>(form, "UserText").Text = "shop";
                    Field<TextBox>(form, "PwdText").Text = "secret";
                    Field<Button>(form, "SaveButton").PerformClick();
                    Assert.False(form.Visible);
                }
                // The settings are read straight from the file to prove that Save wrote them, not
                // just kept them in memory.
                Profile profile = new Xml(file);
                Assert.Equal("ftp.example.test", profile.GetValue("SysConfig", "Ftp", ""));
                Assert.Equal("2121", profile.GetValue("SysConfig", "FtpPort", ""));
                Assert.Equal("shop", profile.GetValue("SysConfig", "FtpUser", ""));
                Assert.Equal("secret", profile.GetValue("SysConfig", "FtpPwd", ""));
                // A new form must fill its boxes from SysConfig.xml when it is shown.
                using (FtpSettingForm form = new FtpSettingForm())
                {
                    form.Show();
                    Assert.Equal("2121", Field<TextBox>(form, "PortText").Text);
                    form.Close();
                }
            }
            finally
            {
                if (kept == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllBytes(file, kept);
                }
            }
        }
    }
}
