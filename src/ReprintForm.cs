/*
 * Loading the form queries the picker's date at once, and each query clears the paths, the list
 * and the preview together. fileList and FileListBox are filled in the same loop, so one list
 * index names the same file in both, which the selection and print handlers rely on. Selecting a
 * file shows its _a text followed by Fetch_SignLine's result. Printing calls Fetch_SignLine again,
 * so it uses the _b file as it stands at the moment of the click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Lists the documents signed on a day (the _a files of every device under
    /// BackupPosition1\&lt;serial&gt;\&lt;20yyMMdd&gt;), shows the chosen one with its signature (the last
    /// line of its _b file) and prints it once more on the printers of myFmuDriver. A reprint
    /// writes no backups.
    /// </summary>
    public class ReprintForm : CommForm
    {
        public FmuDriver myFmuDriver;
        /// <summary>
        /// Full paths of the listed files, at the same indices as the bare file names shown in
        /// FileListBox.
        /// </summary>
        private List<string> fileList = new List<string>();
        private IContainer components = null;
        private Label DateLabel;
        private DateTimePicker DatePicker;
        private Button QueryButton;
        private Label FileLabel;
        private ListBox FileListBox;
        private TextBox NoteText;
        private Button PrintButton;
        private Button ExitButton;

        public ReprintForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the controls exist; it replaces the designer's
            // default texts with those of mylanguage.
            Read_Resource();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("Reprint");
            DateLabel.Text = mylanguage.GetString("DateTime");
            QueryButton.Text = mylanguage.GetString("Query");
            FileLabel.Text = mylanguage.GetString("File");
            PrintButton.Text = mylanguage.GetString("Print");
            ExitButton.Text = mylanguage.GetString("Exit");
        }

        private void ReprintForm_Load(object sender, EventArgs e)
        {
            // Fills the list for the picker's initial date without a click; the handler never
            // reads its sender, so null is harmless.
            this.QueryButton_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Lists the _a files of the chosen day from every device folder of BackupPosition1.
        /// </summary>
        private void QueryButton_Click(object sender, EventArgs e)
        {
            this.fileList.Clear();
            this.FileListBox.Items.Clear();
            this.NoteText.Text = "";
            string root = SysParam.BackupPosition1;
            // A missing or unset backup root leaves the list empty without any message.
            if ((root == null) || !Directory.Exists(root))
            {
                return;
            }
            foreach (string device in Directory.GetDirectories(root))
            {
                // The folder name is the picker's date as eight digits, year first; a device
                // without that folder is skipped.
                string day = device + @"\" + this.DatePicker.Value.ToString("yyyyMMdd");
                if (!Directory.Exists(day))
                {
                    continue;
                }
                string[] files = Directory.GetFiles(day, "*_a.txt");
                // Sorting is per device folder, so the list is grouped by device in the order
                // GetDirectories returns them and sorted by name within each.
                Array.Sort(files);
                foreach (string file in files)
                {
                    this.fileList.Add(file);
                    this.FileListBox.Items.Add(Path.GetFileName(file));
                }
            }
        }

        private void FileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.FileListBox.SelectedIndex < 0)
            {
                return;
            }
            // The index is valid because fileList and the list items are filled together.
            string file = this.fileList[this.FileListBox.SelectedIndex];
            this.NoteText.Text = SysFun.Fetch_Text(file, SysFun.getEncoding()) + "\r\n" + this.Fetch_SignLine(file);
        }

        /// <summary>
        /// The last signature line of the _b file beside an _a file, "" when there is none.
        /// </summary>
        private string Fetch_SignLine(string file)
        {
            string bFile = file.Replace("_a.txt", "_b.txt");
            string line = "";
            if (File.Exists(bFile))
            {
                // Splitting on both characters leaves an empty piece between each CR and LF; the
                // Trim test skips these, and each later nonblank piece overwrites line, so the
                // last one wins.
                foreach (string item in SysFun.Fetch_Text(bFile, SysFun.getEncoding()).Split(new char[] { '\r', '\n' }))
                {
                    if (item.Trim().Length > 0)
                    {
                        line = item.Trim();
                    }
                }
            }
            return line;
        }

        /// <summary>
        /// Rebuilds the signature from its line "&lt;signature&gt; &lt;daily&gt; &lt;progressive&gt;
        /// &lt;yyMMddHHmm&gt; &lt;serial&gt;" and prints the document through SignPrinter as a reprint.
        /// </summary>
        private void PrintButton_Click(object sender, EventArgs e)
        {
            if (this.FileListBox.SelectedIndex < 0)
            {
                return;
            }
            string file = this.fileList[this.FileListBox.SelectedIndex];
            string[] parts = this.Fetch_SignLine(file).Split(' ');
            // The Substring calls below need five fields and a stamp of at least ten characters; a
            // missing _b file gives an empty line, hence one field and the message.
            if ((parts.Length < 5) || (parts[3].Length < 10))
            {
                MessageBox.Show(mylanguage.GetString("Signaturedoesnotexist"));
                return;
            }
            // Arguments go in as progressive, daily, date, time, signature, serial; the yyMMddHHmm
            // stamp is cut into a ddMMyy date from characters 4-5, 2-3 and 0-1, and an HHmm time
            // from characters 6-9.
            Signature sign = new Signature(parts[2], parts[1], parts[3].Substring(4, 2) + parts[3].Substring(2, 2) + parts[3].Substring(0, 2), parts[3].Substring(6, 4), parts[0], parts[4], "", "");
            Invoice invoice = new Invoice();
            invoice.InvoicePath = file;
            // The note is read from disk again rather than taken from NoteText, so the printed
            // text is the file's current content.
            invoice.InvoiceNote = SysFun.Fetch_Text(file, SysFun.getEncoding());
            invoice.InvoiceType = "TXT";
            invoice.DefaultEncoding = Encoding.Default;
            invoice.FactInvoice = true;
            invoice.CopyNote = "";
            invoice.CopyPrinter = "";
            SysFun.SignPrinter(sign, "", invoice, this.myFmuDriver, SysParam.MyDataGridView, false, true, true);
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DateLabel = new Label();
            this.DatePicker = new DateTimePicker();
            this.QueryButton = new Button();
            this.FileLabel = new Label();
            this.FileListBox = new ListBox();
            this.NoteText = new TextBox();
            this.PrintButton = new Button();
            this.ExitButton = new Button();
            this.SuspendLayout();
            // 
            // DateLabel
            // 
            this.DateLabel.AutoSize = true;
            this.DateLabel.Location = new Point(12, 16);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new Size(53, 12);
            this.DateLabel.TabIndex = 0;
            this.DateLabel.Text = "DateTime";
            // 
            // DatePicker
            // 
            this.DatePicker.Format = DateTimePickerFormat.Short;
            this.DatePicker.Location = new Point(90, 12);
            this.DatePicker.Name = "DatePicker";
            this.DatePicker.Size = new Size(120, 21);
            this.DatePicker.TabIndex = 1;
            // 
            // QueryButton
            // 
            this.QueryButton.Location = new Point(224, 10);
            this.QueryButton.Name = "QueryButton";
            this.QueryButton.Size = new Size(79, 25);
            this.QueryButton.TabIndex = 2;
            this.QueryButton.Text = "Query";
            this.QueryButton.UseVisualStyleBackColor = true;
            this.QueryButton.Click += new EventHandler(this.QueryButton_Click);
            // 
            // FileLabel
            // 
            this.FileLabel.AutoSize = true;
            this.FileLabel.Location = new Point(12, 46);
            this.FileLabel.Name = "FileLabel";
            this.FileLabel.Size = new Size(29, 12);
            this.FileLabel.TabIndex = 3;
            this.FileLabel.Text = "File";
            // 
            // FileListBox
            // 
            this.FileListBox.FormattingEnabled = true;
            this.FileListBox.ItemHeight = 12;
            this.FileListBox.Location = new Point(12, 64);
            this.FileListBox.Name = "FileListBox";
            this.FileListBox.Size = new Size(230, 328);
            this.FileListBox.TabIndex = 4;
            this.FileListBox.SelectedIndexChanged += new EventHandler(this.FileListBox_SelectedIndexChanged);
            // 
            // NoteText
            // 
            this.NoteText.Font = new Font("Courier New", 9F);
            this.NoteText.Location = new Point(252, 64);
            this.NoteText.Multiline = true;
            this.NoteText.Name = "NoteText";
            this.NoteText.ReadOnly = true;
            this.NoteText.ScrollBars = ScrollBars.Both;
            this.NoteText.Size = new Size(420, 328);
            this.NoteText.TabIndex = 5;
            this.NoteText.WordWrap = false;
            // 
            // PrintButton
            // 
            this.PrintButton.Location = new Point(482, 404);
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new Size(89, 31);
            this.PrintButton.TabIndex = 6;
            this.PrintButton.Text = "Print";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new EventHandler(this.PrintButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(583, 404);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(89, 31);
            this.ExitButton.TabIndex = 7;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // ReprintForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(684, 447);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.NoteText);
            this.Controls.Add(this.FileListBox);
            this.Controls.Add(this.FileLabel);
            this.Controls.Add(this.QueryButton);
            this.Controls.Add(this.DatePicker);
            this.Controls.Add(this.DateLabel);
            this.MaximizeBox = false;
            this.Name = "ReprintForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reprint";
            this.Load += new EventHandler(this.ReprintForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
