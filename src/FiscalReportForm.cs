/*
 * Shows the report text passed to the constructor in a read-only box and lets the user save it to
 * a text file. Exit asks for confirmation unless a save has completed in this form.
 */
using System;
using System.Windows.Forms;

using System.IO;


namespace LorvaTia
{
    public partial class FiscalReportForm : Form
    {
        public FiscalReportForm(string sNote)
        {
            InitializeComponent();           
            ReportListBox.Text = sNote;
        }
        public String sLogTxt;
        /// <summary>
        /// Set only after both files are written, so cancelling the dialog keeps the exit prompt.
        /// </summary>
        bool HasSave = false;

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text file(*.txt)|*.txt";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                String sFile = sfd.FileName;
                SysFun.CreateANSIText(ReportListBox.Text, sFile);
                // sLogTxt, which the constructor does not set, is written to Log.txt in the folder
                // of the chosen file.
                SysFun.CreateANSIText(sLogTxt, System.IO.Path.GetDirectoryName(sFile) + "\\Log.txt");
                HasSave = true;
            }
            sfd.Dispose();
            sfd = null;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            if (!HasSave)
            {
                if (MessageBox.Show("You don't save this file,do you sure you want to quit?", "info", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)                
                { return; }
            }
            this.Close();
        }
    }
}
