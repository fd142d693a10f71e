/*
 * Edits the settings kept in SysConfig.xml in the application's startup folder. On load, the
 * SysConfig section is read into the text boxes. Each Modify button opens a folder browser for the
 * text box whose name ends in the same digit. Save checks the fields in screen order and stops at
 * the first bad one; otherwise it writes the seven keys back to the same file, refreshes shared
 * SysParam values through LoadParm and closes the form. Close shuts the form without writing
 * anything.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;


namespace LorvaTia
{
    public partial class ConfigInitFile : Form
    {
        public ConfigInitFile()
        {
            InitializeComponent();
        }

        private void ConfigInitFile_Load(object sender, EventArgs e)
        {
            // The path is built from Application.StartupPath the same way here, in OkButton_Click
            // and in LoadParm, so all three work on one file.
            SysProfile.Profile profXml = new SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
            this.Text0.Text = profXml.GetValue("SysConfig", "InvoiceDirectory", "c:\\Invoices");
            // The integer third argument gives a numeric read, so the result is turned into text
            // for the box. Save converts it back with Convert.ToInt32, so the key keeps an integer
            // value.
            this.InteralText.Text = profXml.GetValue("SysConfig", "Interval", 3).ToString();
            this.Text1.Text = profXml.GetValue("SysConfig", "CommandDirectory", @"C:\Commands");
            this.Commandtext.Text = profXml.GetValue("SysConfig", "CommandName", "Command");

            this.Text2.Text = profXml.GetValue("SysConfig", "AnswerDirectory", @"C:\Answer");
            this.AnswerText.Text = profXml.GetValue("SysConfig", "AnswerName", @"Answer");

            // The print folder and the invoice folder are given the same fallback path here. Save
            // rejects equal folders, so one of the two must be changed before saving can succeed.
            this.Text3.Text = profXml.GetValue("SysConfig", "PrnOutFolder", "c:\\Invoices");
        
        }

        private void ModifyButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The button's name picks the text box. For ModifyButton2 the last character is "2",
            // so the dialog reads and writes Text2. Only one trailing character is taken, and the
            // lookup searches bgPanel.Controls by name. Each text box must therefore stay a direct
            // child of bgPanel and keep its name, or the indexer finds nothing.
            string comName = ((Button)sender).Name;
            string sNum = comName.Substring(comName.Length - 1, 1);
            fbd.SelectedPath = this.bgPanel.Controls["Text" + sNum].Text;
            fbd.ShowDialog();
            this.bgPanel.Controls["Text" + sNum].Text = fbd.SelectedPath;
            fbd.Dispose();
            fbd = null;

        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Checks run in the order the fields appear on screen. The first failure shows a
            // message, moves focus to that field and returns before anything is written.
            if (SysFun.IsNullOrEmpty(Text0.Text))
            {
                MessageBox.Show("Invoice folder can't be null.");
                Text0.Focus();
                return;
            }
            if (!SysFun.DirectoryExsit(Text0.Text))
            {
                MessageBox.Show("Invoice folder not exsit.");
                Text0.Focus();
                return;
            }
            if (SysFun.IsNullOrEmpty(InteralText.Text))
            {
                MessageBox.Show("Intergal can't be null.");
                InteralText.Focus();
                return;
            }
            // This check comes before the save, so the Convert.ToInt32 call below only sees text
            // that IsInteger has accepted.
            if (!SysFun.IsInteger(InteralText.Text))
            {
                MessageBox.Show("Intergal must be Integer.");
                InteralText.Focus();
                return;
            }
            if (SysFun.IsNullOrEmpty(Text1.Text))
            {
                MessageBox.Show("Command folder can't be null.");
                Text1.Focus();
                return;
            }
            if (!SysFun.DirectoryExsit(Text1.Text))
            {
                MessageBox.Show("Command folder not exsit.");
                Text1.Focus();
                return;
            }
            // The two file-name fields are only checked for being empty, while the four folder
            // fields must also pass DirectoryExsit.
            if (SysFun.IsNullOrEmpty(Commandtext.Text))
            {
                MessageBox.Show("Command file name can't be null.");
                Commandtext.Focus();
                return;
            }
            if (SysFun.IsNullOrEmpty(Text2.Text))
            {
                MessageBox.Show("Answer folder can't be null.");
                Text2.Focus();
                return;
            }
            if (!SysFun.DirectoryExsit(Text2.Text))
            {
                MessageBox.Show("Answer folder not exsit.");
                Text2.Focus();
                return;
            }
            if (SysFun.IsNullOrEmpty(AnswerText.Text))
            {
                MessageBox.Show("Answer file name can't be null.");
                AnswerText.Focus();
                return;
            }

            if (SysFun.IsNullOrEmpty(Text3.Text))
            {
                MessageBox.Show("Print folder can't be null.");
                Text3.Focus();
                return;
            }
            if (!SysFun.DirectoryExsit(Text3.Text))
            {
                MessageBox.Show("Print folder not exsit.");
                Text3.Focus();
                return;
            }
            // The invoice folder and the print output folder must not be the same directory, in
            // any letter case and with or without a trailing backslash.
            if (string.Compare(Text0.Text.Trim().TrimEnd('\\'), Text3.Text.Trim().TrimEnd('\\'), true) == 0)
            {
                MessageBox.Show("InvoiceFolder and PrinterOutputFolder must be different.");
                return;
            }

            // The keys are written only after every check has passed. This form writes no value
            // for mode, AutoZeroset or Printer.
            SysProfile.Profile profXml = new SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
            profXml.SetValue("SysConfig", "InvoiceDirectory", Text0.Text);
            profXml.SetValue("SysConfig", "Interval", Convert.ToInt32(InteralText.Text));
            profXml.SetValue("SysConfig", "CommandDirectory", Text1.Text);
            profXml.SetValue("SysConfig", "CommandName", Commandtext.Text);
            profXml.SetValue("SysConfig", "AnswerDirectory", Text2.Text);
            profXml.SetValue("SysConfig", "AnswerName", AnswerText.Text);
            profXml.SetValue("SysConfig", "PrnOutFolder", Text3.Text);

            // LoadParm re-reads the file just written, so SysParam.InvoicePath takes the new
            // invoice folder before the form closes.
            LoadParm();
            MessageBox.Show("Config OK!");
            this.Close();
        }

        private void LoadParm()
        {
            SysProfile.Profile prof = new SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
            // The stored mode is upper-cased before matching, so "training" selects Mode.Training.
            // A value that matches no case leaves SysParam.SysMode as it was, since there is no
            // default branch.
            switch (prof.GetValue("SysConfig", "mode", "Disabled").ToUpper())
            {
               
                case "DISABLED":
                    SysParam.SysMode = Mode.Disabled;
                    break;
                case "TRAINING":
                    SysParam.SysMode = Mode.Training;
                    break;
                case "NORMAL":
                    SysParam.SysMode = Mode.Normal;
                    break;
                case "REPRINT":
                    SysParam.SysMode = Mode.Reprint;
                    break;
                case "CLIENT":
                    SysParam.SysMode = Mode.Client;
                    break;                
            }

            // These keys have no field on this form, so SysParam gets whatever the file already
            // holds for them.
            SysParam.AutoZeroSet = prof.GetValue("SysConfig", "AutoZeroset", 0);
            SysParam.PrinterName = prof.GetValue("SysConfig", "Printer", "");
            SysParam.InvoicePath = prof.GetValue("SysConfig", "InvoiceDirectory", @"c:\Invoices");
        }

    }
}
