/*
 * Tests the model-building window and the signature print preview. A model is saved as three files
 * in the program folder: <name>.mod with the sample text, R<name>.xml with the rules and
 * F<name>.xml with the EText fields. Each test adds or loads rules, clicks Save, then reads the
 * model back through Fetch_RegRule and Fetch_EText and, in the first test, runs IsInvoice on the
 * sample. Delete_Model removes the three files after each test. PreviewSign's private handlers are
 * called through reflection in the order its events would fire: Load, PrintPage twice, then
 * FormClosed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LorvaTia.Tests
{
    /// <summary>
    /// ModelCreate is shown without a modal loop (run under xvfb-run); its rules are set through
    /// Set_Rule, as the rule dialog's answers are applied, and its Save button is clicked.
    /// </summary>
    public class ModelCreateTests
    {
        /// <summary>
        /// Every token used by the rules below (INVOICE, SHOP, TOTAL:, VAT:) appears in these four
        /// lines. The TOTAL: line carries 12.50, the amount IsInvoice is expected to read.
        /// </summary>
        private const string Sample = "SHOP LTD\r\nINVOICE No. 15\r\nTOTAL:     12.50\r\nVAT:        2.40\r\n";

        private static Control Find(Form form, string name)
        {
            // Find searches child controls at every depth and takes the first match. If no control
            // has the name, indexing the empty result throws.
            return form.Controls.Find(name, true)[0];
        }

        private static void Delete_Model(string name)
        {
            // File.Delete raises no error for a missing file, so cleanup also works when a save
            // wrote only some of the files.
            File.Delete(SysFun.getAppCurr() + "\\" + name + ".mod");
            File.Delete(SysFun.getAppCurr() + "\\R" + name + ".xml");
            File.Delete(SysFun.getAppCurr() + "\\F" + name + ".xml");
        }

        [Fact]
        public void APreviewWhoseTextFillsEveryWholeRowPrintsTheSignatureOnAPageOfItsOwn()
        {
            // HasNotSign is a shared global. Its value is kept here and restored in the finally
            // block, so other tests see it unchanged.
            bool saved = SysParam.HasNotSign;
            using (Bitmap bitmap = new Bitmap(200, 200))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (PreviewSign preview = new PreviewSign { Note = "A\r\nB\r\nC", PrintFont = new Font("Arial", 10) })
            {
                // Room for three and a half rows: the three lines fill the whole ones.
                Rectangle margins = new Rectangle(0, 0, 200, (int)(preview.PrintFont.GetHeight(graphics) * 3.5f));
                MethodInfo page = typeof(PreviewSign).GetMethod("MyPrintDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
                SysParam.HasNotSign = true;
                typeof(PreviewSign).GetMethod("PreviewSign_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { null, EventArgs.Empty });
                try
                {
                    // Each call gets fresh event args with the same bounds. The first page takes
                    // the three whole rows and must ask for another page for the signature. The
                    // second page must end printing.
                    PrintPageEventArgs first = new PrintPageEventArgs(graphics, margins, margins, null);
                    page.Invoke(preview, new object[] { null, first });
                    Assert.True(first.HasMorePages);
                    PrintPageEventArgs second = new PrintPageEventArgs(graphics, margins, margins, null);
                    page.Invoke(preview, new object[] { null, second });
                    Assert.False(second.HasMorePages);
                }
                finally
                {
                    SysParam.HasNotSign = saved;
                    typeof(PreviewSign).GetMethod("PreviewSign_FormClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { null, null });
                }
            }
        }

        [Fact]
        public void ATrainingSampleSavedUnderANewNameIsReadBackAndRecognisesItsInvoice()
        {
            // The name is "MC" plus the first 8 hex digits of a new GUID, for example
            // "MC3f2a9b1c". This keeps its three files from clashing with models already in the
            // program folder.
            string name = "MC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string sample = Path.Combine(Path.GetTempPath(), name + ".txt");
            // The sample is written to a temp file because the save is expected to remove the file
            // at InvoicePath.
            File.WriteAllText(sample, Sample);
            ModelCreate create = new ModelCreate();
            create.gInvoice = new Invoice { InvoicePath = sample, InvoiceNote = Sample, InvoiceType = "TXT", DefaultEncoding = Encoding.Default };
            create.Show();
            try
            {
                Assert.Equal(Sample, Find(create, "InvoiceTextBox").Text);
                ListView rules = (ListView)Find(create, "RuleListView");
                // A null item with "Add" appends a rule as code and value. The read-back below
                // pairs 110 with myList, 111 with the total token and length, 112 with the VAT
                // token and length, 113 with fmuDic, 114 with invoicePrinterDic and 115 with
                // FilterModeList.
                create.Set_Rule(null, "110", "INVOICE|SHOP", "Add");
                create.Set_Rule(null, "111", "TOTAL:|5", "Add");
                create.Set_Rule(null, "112", "VAT:|10", "Add");
                create.Set_Rule(null, "113", "SHOP|127.0.0.1", "Add");
                create.Set_Rule(null, "114", "INVOICE|Printer A", "Add");
                create.Set_Rule(null, "115", "COPY", "Add");
                // This is the seventh item, at index 6. Item 1 is then given a new value through
                // "Add" on an existing item. Item 6 is deleted, and item 0 gets an empty action,
                // so 7 added minus 1 deleted leaves 6.
                create.Set_Rule(null, "110", "RECEIPT", "Add");
                create.Set_Rule(rules.Items[1], "111", "TOTAL:|10", "Add");
                create.Set_Rule(rules.Items[6], "110", "RECEIPT", "Del");
                create.Set_Rule(rules.Items[0], "110", "INVOICE|SHOP", "");
                Assert.Equal(6, rules.Items.Count);
                create.gEText.Editortaxcode = "AFM:";
                create.gEText.SIGNATURE = "SIGN:";

                // The name is asked by NewModuleForm, answered from inside its modal loop.
                Timer answer = new Timer();
                // PerformClick on Save blocks inside NewModuleForm's modal loop. That loop's
                // message pump still fires this timer, which finds the dialog among the open forms
                // and answers it.
                answer.Interval = 200;
                answer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form is NewModuleForm)
                        {
                            // The timer stops before answering so that a later tick cannot act on
                            // the dialog again.
                            answer.Stop();
                            // The name is padded with spaces. The files are later found under the
                            // bare name, so the save trims it.
                            Find(form, "FileNameText").Text = " " + name + " ";
                            ((Button)Find(form, "OKButton")).PerformClick();
                            return;
                        }
                    }
                };
                answer.Start();
                ((Button)Find(create, "SaveButton")).PerformClick();
                answer.Dispose();

                // After saving, the form is expected to be closed or at least hidden.
                Assert.True(create.IsDisposed || !create.Visible);
                Assert.False(File.Exists(sample));
                // The .mod file holds the sample text exactly, read back with the same encoding it
                // was given.
                Assert.Equal(Sample, SysFun.Fetch_Text(SysFun.getAppCurr() + "\\" + name + ".mod", Encoding.Default));
                RecRule rule = SysFun.Fetch_RegRule(name);
                Assert.True(rule.HasToken && rule.HasTotal && rule.HasGST && rule.HasFilterMode);
                // The value "INVOICE|SHOP" of rule 110 is split at the bar into two tokens. The
                // total length is 10 from the replaced item 1, not the 5 first added.
                Assert.Equal(new string[] { "INVOICE", "SHOP" }, rule.myList.ToArray());
                Assert.Equal("TOTAL:", rule.myTotalToken);
                Assert.Equal(10, rule.myTotalLength);
                Assert.Equal("VAT:", rule.myGstToken);
                Assert.Equal(10, rule.myGstLength);
                Assert.Equal("127.0.0.1", rule.fmuDic["SHOP"]);
                Assert.Equal("Printer A", rule.invoicePrinterDic["INVOICE"]);
                Assert.Equal(new string[] { "COPY" }, rule.FilterModeList.ToArray());
                EText etext = SysFun.Fetch_EText(name);
                Assert.Equal("AFM:", etext.Editortaxcode);
                Assert.Equal("SIGN:", etext.SIGNATURE);
                // NETA was never set, so it reads back as "".
                Assert.Equal("", etext.NETA);

                FmuDriver fmu = new FmuDriver();
                // With the saved rule, the sample is recognised and its total is read as 12.50. A
                // text without the tokens is rejected.
                Assert.True(SysFun.IsInvoice(ref rule, Sample, ref fmu));
                Assert.Equal(12.50m, rule.myTotal);
                Assert.False(SysFun.IsInvoice(ref rule, "HELLO\r\n", ref fmu));
            }
            finally
            {
                create.Dispose();
                File.Delete(sample);
                Delete_Model(name);
            }
        }

        [Fact]
        public void AnAdjustedModelLoadsItsRulesAndETextAndIsSavedUnderItsNameWithoutAsking()
        {
            string name = "MC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string mod = SysFun.getAppCurr() + "\\" + name + ".mod";
            // Rule files are written before the form opens, in the layout the form loads: a Count,
            // then numbered Rule_n code and RuleValue_n value pairs from 1.
            LorvaTia.SysProfile.Profile rules = new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + "\\R" + name + ".xml");
            rules.SetValue("Rule", "Count", 2);
            rules.SetValue("Rule", "Rule_1", "110");
            rules.SetValue("Rule", "RuleValue_1", "INVOICE");
            rules.SetValue("Rule", "Rule_2", "112");
            rules.SetValue("Rule", "RuleValue_2", "VAT:|10");
            new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + "\\F" + name + ".xml").SetValue("EText", "NETA", "NET A:");
            ModelCreate create = new ModelCreate();
            // With Adjust set and InvoicePath at the model's .mod path, the form loads the R and F
            // files under that name and saves back to it without the name dialog.
            create.Adjust = true;
            create.gInvoice = new Invoice { InvoicePath = mod, InvoiceNote = Sample, InvoiceType = "TXT" };
            create.Show();
            try
            {
                ListView list = (ListView)Find(create, "RuleListView");
                Assert.Equal(2, list.Items.Count);
                // Each list item's Tag holds the rule code, and its second sub-item holds the
                // value.
                Assert.Equal("112", list.Items[1].Tag);
                Assert.Equal("VAT:|10", list.Items[1].SubItems[1].Text);
                Assert.Equal("NET A:", create.gEText.NETA);
                // Deleting rule 112 leaves only rule 110, so the saved rule must have a token and
                // no VAT.
                create.Set_Rule(list.Items[1], "112", "VAT:|10", "Del");
                create.gEText.NETB = "NET B:";

                // No dialog may open: a modal NewModuleForm would hang the test here.
                ((Button)Find(create, "SaveButton")).PerformClick();

                RecRule rule = SysFun.Fetch_RegRule(name);
                Assert.True(rule.HasToken);
                Assert.False(rule.HasGST);
                EText etext = SysFun.Fetch_EText(name);
                // NETA loaded from the F file survives the save together with the newly set NETB.
                Assert.Equal("NET A:", etext.NETA);
                Assert.Equal("NET B:", etext.NETB);
                Assert.False(File.Exists(mod));
            }
            finally
            {
                create.Dispose();
                Delete_Model(name);
            }
        }
    }
}
