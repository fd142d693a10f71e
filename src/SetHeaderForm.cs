/*
 * The caller sets Socket and FmuHeader, then shows the form. Load copies the six font and text
 * pairs of FmuHeader into the spinners and boxes. Save copies them back into a HeaderInfo that
 * FmuPrinter.ReceiveFlag sends with "SETH", passed boxed by ref so the reply can replace it.
 * FmuHeader takes the reply only when it is not null and the returned error text is blank;
 * otherwise the form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Shows the six header lines of a device (font and text of each, as "GETH" read them) and
    /// writes the edited lines back with "SETH". The device reads the header again after writing
    /// it, and FmuHeader then holds what it read.
    /// </summary>
    public class SetHeaderForm : CommForm
    {
        /// <summary>
        /// Port or connection name passed to FmuPrinter.ReceiveFlag; the caller sets it before
        /// showing the form.
        /// </summary>
        public string Socket;
        /// <summary>
        /// The header as the device holds it; the caller sets it before showing the form.
        /// </summary>
        public HeaderInfo FmuHeader;
        private IContainer components = null;
        private Label FontLabel;
        private Label TextLabel;
        private Label HeaderLabel1;
        /// <summary>
        /// Each spinner holds whole numbers from 0 to 99; setting its Value outside that range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown FontUpDown1;
        private TextBox HeaderText1;
        private Label HeaderLabel2;
        private NumericUpDown FontUpDown2;
        private TextBox HeaderText2;
        private Label HeaderLabel3;
        private NumericUpDown FontUpDown3;
        private TextBox HeaderText3;
        private Label HeaderLabel4;
        private NumericUpDown FontUpDown4;
        private TextBox HeaderText4;
        private Label HeaderLabel5;
        private NumericUpDown FontUpDown5;
        private TextBox HeaderText5;
        private Label HeaderLabel6;
        private NumericUpDown FontUpDown6;
        private TextBox HeaderText6;
        private Button SaveButton;
        private Button ExitButton;

        public SetHeaderForm()
        {
            this.InitializeComponent();
            // Called after InitializeComponent so the labels and buttons exist; the row numbers 1
            // to 6 keep their designer text.
            this.Read_Resource();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Six rows 30 pixels apart, each a number label, a font spinner and a text box, followed
        /// by the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.FontLabel = new Label();
            this.TextLabel = new Label();
            this.HeaderLabel1 = new Label();
            this.FontUpDown1 = new NumericUpDown();
            this.HeaderText1 = new TextBox();
            this.HeaderLabel2 = new Label();
            this.FontUpDown2 = new NumericUpDown();
            this.HeaderText2 = new TextBox();
            this.HeaderLabel3 = new Label();
            this.FontUpDown3 = new NumericUpDown();
            this.HeaderText3 = new TextBox();
            this.HeaderLabel4 = new Label();
            this.FontUpDown4 = new NumericUpDown();
            this.HeaderText4 = new TextBox();
            this.HeaderLabel5 = new Label();
            this.FontUpDown5 = new NumericUpDown();
            this.HeaderText5 = new TextBox();
            this.HeaderLabel6 = new Label();
            this.FontUpDown6 = new NumericUpDown();
            this.HeaderText6 = new TextBox();
            this.SaveButton = new Button();
            this.ExitButton = new Button();
            ((ISupportInitialize)(this.FontUpDown1)).BeginInit();
            ((ISupportInitialize)(this.FontUpDown2)).BeginInit();
            ((ISupportInitialize)(this.FontUpDown3)).BeginInit();
            ((ISupportInitialize)(this.FontUpDown4)).BeginInit();
            ((ISupportInitialize)(this.FontUpDown5)).BeginInit();
            ((ISupportInitialize)(this.FontUpDown6)).BeginInit();
            this.SuspendLayout();
            // 
            // FontLabel
            // 
            this.FontLabel.AutoSize = true;
            this.FontLabel.Location = new Point(40, 16);
            this.FontLabel.Name = "FontLabel";
            this.FontLabel.Size = new Size(65, 12);
            this.FontLabel.TabIndex = 0;
            this.FontLabel.Text = "Text Style";
            // 
            // TextLabel
            // 
            this.TextLabel.AutoSize = true;
            this.TextLabel.Location = new Point(110, 16);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new Size(71, 12);
            this.TextLabel.TabIndex = 1;
            this.TextLabel.Text = "Header Info";
            // 
            // HeaderLabel1
            // 
            this.HeaderLabel1.AutoSize = true;
            this.HeaderLabel1.Location = new Point(13, 44);
            this.HeaderLabel1.Name = "HeaderLabel1";
            this.HeaderLabel1.Size = new Size(11, 12);
            this.HeaderLabel1.TabIndex = 2;
            this.HeaderLabel1.Text = "1";
            // 
            // FontUpDown1
            // 
            this.FontUpDown1.Location = new Point(40, 40);
            this.FontUpDown1.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown1.Name = "FontUpDown1";
            this.FontUpDown1.Size = new Size(60, 21);
            this.FontUpDown1.TabIndex = 3;
            // 
            // HeaderText1
            // 
            this.HeaderText1.Location = new Point(110, 40);
            this.HeaderText1.Name = "HeaderText1";
            this.HeaderText1.Size = new Size(330, 21);
            this.HeaderText1.TabIndex = 4;
            // 
            // HeaderLabel2
            // 
            this.HeaderLabel2.AutoSize = true;
            this.HeaderLabel2.Location = new Point(13, 74);
            this.HeaderLabel2.Name = "HeaderLabel2";
            this.HeaderLabel2.Size = new Size(11, 12);
            this.HeaderLabel2.TabIndex = 5;
            this.HeaderLabel2.Text = "2";
            // 
            // FontUpDown2
            // 
            this.FontUpDown2.Location = new Point(40, 70);
            this.FontUpDown2.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown2.Name = "FontUpDown2";
            this.FontUpDown2.Size = new Size(60, 21);
            this.FontUpDown2.TabIndex = 6;
            // 
            // HeaderText2
            // 
            this.HeaderText2.Location = new Point(110, 70);
            this.HeaderText2.Name = "HeaderText2";
            this.HeaderText2.Size = new Size(330, 21);
            this.HeaderText2.TabIndex = 7;
            // 
            // HeaderLabel3
            // 
            this.HeaderLabel3.AutoSize = true;
            this.HeaderLabel3.Location = new Point(13, 104);
            this.HeaderLabel3.Name = "HeaderLabel3";
            this.HeaderLabel3.Size = new Size(11, 12);
            this.HeaderLabel3.TabIndex = 8;
            this.HeaderLabel3.Text = "3";
            // 
            // FontUpDown3
            // 
            this.FontUpDown3.Location = new Point(40, 100);
            this.FontUpDown3.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown3.Name = "FontUpDown3";
            this.FontUpDown3.Size = new Size(60, 21);
            this.FontUpDown3.TabIndex = 9;
            // 
            // HeaderText3
            // 
            this.HeaderText3.Location = new Point(110, 100);
            this.HeaderText3.Name = "HeaderText3";
            this.HeaderText3.Size = new Size(330, 21);
            this.HeaderText3.TabIndex = 10;
            // 
            // HeaderLabel4
            // 
            this.HeaderLabel4.AutoSize = true;
            this.HeaderLabel4.Location = new Point(13, 134);
            this.HeaderLabel4.Name = "HeaderLabel4";
            this.HeaderLabel4.Size = new Size(11, 12);
            this.HeaderLabel4.TabIndex = 11;
            this.HeaderLabel4.Text = "4";
            // 
            // FontUpDown4
            // 
            this.FontUpDown4.Location = new Point(40, 130);
            this.FontUpDown4.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown4.Name = "FontUpDown4";
            this.FontUpDown4.Size = new Size(60, 21);
            this.FontUpDown4.TabIndex = 12;
            // 
            // HeaderText4
            // 
            this.HeaderText4.Location = new Point(110, 130);
            this.HeaderText4.Name = "HeaderText4";
            this.HeaderText4.Size = new Size(330, 21);
            this.HeaderText4.TabIndex = 13;
            // 
            // HeaderLabel5
            // 
            this.HeaderLabel5.AutoSize = true;
            this.HeaderLabel5.Location = new Point(13, 164);
            this.HeaderLabel5.Name = "HeaderLabel5";
            this.HeaderLabel5.Size = new Size(11, 12);
            this.HeaderLabel5.TabIndex = 14;
            this.HeaderLabel5.Text = "5";
            // 
            // FontUpDown5
            // 
            this.FontUpDown5.Location = new Point(40, 160);
            this.FontUpDown5.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown5.Name = "FontUpDown5";
            this.FontUpDown5.Size = new Size(60, 21);
            this.FontUpDown5.TabIndex = 15;
            // 
            // HeaderText5
            // 
            this.HeaderText5.Location = new Point(110, 160);
            this.HeaderText5.Name = "HeaderText5";
            this.HeaderText5.Size = new Size(330, 21);
            this.HeaderText5.TabIndex = 16;
            // 
            // HeaderLabel6
            // 
            this.HeaderLabel6.AutoSize = true;
            this.HeaderLabel6.Location = new Point(13, 194);
            this.HeaderLabel6.Name = "HeaderLabel6";
            this.HeaderLabel6.Size = new Size(11, 12);
            this.HeaderLabel6.TabIndex = 17;
            this.HeaderLabel6.Text = "6";
            // 
            // FontUpDown6
            // 
            this.FontUpDown6.Location = new Point(40, 190);
            this.FontUpDown6.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.FontUpDown6.Name = "FontUpDown6";
            this.FontUpDown6.Size = new Size(60, 21);
            this.FontUpDown6.TabIndex = 18;
            // 
            // HeaderText6
            // 
            this.HeaderText6.Location = new Point(110, 190);
            this.HeaderText6.Name = "HeaderText6";
            this.HeaderText6.Size = new Size(330, 21);
            this.HeaderText6.TabIndex = 19;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new Point(110, 230);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(90, 31);
            this.SaveButton.TabIndex = 20;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(270, 230);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(90, 31);
            this.ExitButton.TabIndex = 21;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // SetHeaderForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(460, 276);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.HeaderText6);
            this.Controls.Add(this.FontUpDown6);
            this.Controls.Add(this.HeaderLabel6);
            this.Controls.Add(this.HeaderText5);
            this.Controls.Add(this.FontUpDown5);
            this.Controls.Add(this.HeaderLabel5);
            this.Controls.Add(this.HeaderText4);
            this.Controls.Add(this.FontUpDown4);
            this.Controls.Add(this.HeaderLabel4);
            this.Controls.Add(this.HeaderText3);
            this.Controls.Add(this.FontUpDown3);
            this.Controls.Add(this.HeaderLabel3);
            this.Controls.Add(this.HeaderText2);
            this.Controls.Add(this.FontUpDown2);
            this.Controls.Add(this.HeaderLabel2);
            this.Controls.Add(this.HeaderText1);
            this.Controls.Add(this.FontUpDown1);
            this.Controls.Add(this.HeaderLabel1);
            this.Controls.Add(this.TextLabel);
            this.Controls.Add(this.FontLabel);
            this.MaximizeBox = false;
            this.Name = "SetHeaderForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fmu Headers";
            this.Load += new EventHandler(this.SetHeaderForm_Load);
            ((ISupportInitialize)(this.FontUpDown1)).EndInit();
            ((ISupportInitialize)(this.FontUpDown2)).EndInit();
            ((ISupportInitialize)(this.FontUpDown3)).EndInit();
            ((ISupportInitialize)(this.FontUpDown4)).EndInit();
            ((ISupportInitialize)(this.FontUpDown5)).EndInit();
            ((ISupportInitialize)(this.FontUpDown6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("FmuHeaders");
            this.FontLabel.Text = mylanguage.GetString("TextStyle");
            this.TextLabel.Text = mylanguage.GetString("HeaderInfo");
            this.SaveButton.Text = mylanguage.GetString("Save");
            this.ExitButton.Text = mylanguage.GetString("Exit");
        }

        private void SetHeaderForm_Load(object sender, EventArgs e)
        {
            // A font the device reports above 99 makes this assignment throw, and the load stops
            // at that row.
            this.FontUpDown1.Value = this.Fetch_Font(this.FmuHeader.HeaderFont1);
            this.HeaderText1.Text = this.FmuHeader.HeaderInfo1;
            this.FontUpDown2.Value = this.Fetch_Font(this.FmuHeader.HeaderFont2);
            this.HeaderText2.Text = this.FmuHeader.HeaderInfo2;
            this.FontUpDown3.Value = this.Fetch_Font(this.FmuHeader.HeaderFont3);
            this.HeaderText3.Text = this.FmuHeader.HeaderInfo3;
            this.FontUpDown4.Value = this.Fetch_Font(this.FmuHeader.HeaderFont4);
            this.HeaderText4.Text = this.FmuHeader.HeaderInfo4;
            this.FontUpDown5.Value = this.Fetch_Font(this.FmuHeader.HeaderFont5);
            this.HeaderText5.Text = this.FmuHeader.HeaderInfo5;
            this.FontUpDown6.Value = this.Fetch_Font(this.FmuHeader.HeaderFont6);
            this.HeaderText6.Text = this.FmuHeader.HeaderInfo6;
        }

        /// <summary>
        /// A font as the device gives it, e.g. "02" gives 2; an empty font is 0, as SETH sends it.
        /// </summary>
        private decimal Fetch_Font(string sFont)
        {
            // int.Parse throws FormatException for text that is not a whole number; there is no
            // fallback.
            return string.IsNullOrEmpty(sFont) ? 0 : int.Parse(sFont);
        }

        /// <summary>
        /// Sends the six lines as they stand in the boxes; the written and remaining counts are
        /// the device's own and go back unchanged. The form closes only after the device accepted
        /// the header, so on an error the user can change the lines and retry.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            HeaderInfo header = this.FmuHeader;
            // The spinner's whole value turns back into text without padding, so a font loaded
            // from "02" goes back as "2".
            header.HeaderFont1 = this.FontUpDown1.Value.ToString();
            header.HeaderInfo1 = this.HeaderText1.Text;
            header.HeaderFont2 = this.FontUpDown2.Value.ToString();
            header.HeaderInfo2 = this.HeaderText2.Text;
            header.HeaderFont3 = this.FontUpDown3.Value.ToString();
            header.HeaderInfo3 = this.HeaderText3.Text;
            header.HeaderFont4 = this.FontUpDown4.Value.ToString();
            header.HeaderInfo4 = this.HeaderText4.Text;
            header.HeaderFont5 = this.FontUpDown5.Value.ToString();
            header.HeaderInfo5 = this.HeaderText5.Text;
            header.HeaderFont6 = this.FontUpDown6.Value.ToString();
            header.HeaderInfo6 = this.HeaderText6.Text;
            FmuPrinter printer = new FmuPrinter();
            object o = header;
            // o goes in as the edited header and may come back replaced by the header the device
            // read after writing.
            string err = printer.ReceiveFlag(this.Socket, "SETH", ref o, true);
            // A null reply leaves the form open with no message here, keeping the edits in the
            // boxes.
            if (o == null)
            {
                return;
            }
            if (err.Trim().Length == 0)
            {
                // The cast stores the reply as FmuHeader, so a caller reading it after the form
                // closes gets the device's read-back header.
                this.FmuHeader = (HeaderInfo)o;
                base.Close();
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Closes without sending anything to the device.
            this.Close();
        }
    }
}
