using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Asks for the number of the signature to show: a slip number when BSign is set, otherwise a
    /// Z number. OK accepts only a whole number; then Result is OK and ReturnValue holds the number
    /// without surrounding spaces. Cancel or closing the form leaves Result at Cancel.
    /// </summary>
    public class GetSignatureRequestForm : CommForm
    {
        /// <summary>
        /// Set for a slip number; left false for a Z number.
        /// </summary>
        public bool BSign = false;
        public DialogResult Result = DialogResult.Cancel;
        public string ReturnValue = null;
        private IContainer components = null;
        private Label NumberLabel;
        private TextBox NumberText;
        private Button OKButton;
        private Button CancelButton;

        public GetSignatureRequestForm()
        {
            this.InitializeComponent();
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

        private void InitializeComponent()
        {
            this.NumberLabel = new Label();
            this.NumberText = new TextBox();
            this.OKButton = new Button();
            this.CancelButton = new Button();
            this.SuspendLayout();
            // 
            // NumberLabel
            // 
            this.NumberLabel.AutoSize = true;
            this.NumberLabel.Location = new Point(24, 33);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new Size(47, 12);
            this.NumberLabel.TabIndex = 0;
            this.NumberLabel.Text = "Number";
            // 
            // NumberText
            // 
            this.NumberText.Location = new Point(150, 30);
            this.NumberText.Name = "NumberText";
            this.NumberText.Size = new Size(140, 21);
            this.NumberText.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new Point(56, 80);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(90, 31);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new Point(180, 80);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(90, 31);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // GetSignatureRequestForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(326, 130);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NumberText);
            this.Controls.Add(this.NumberLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetSignatureRequestForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Get Signatures";
            this.Load += new EventHandler(this.GetSignatureRequestForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The title is the caller's, set after construction.
        /// </summary>
        private void Read_Resource()
        {
            this.OKButton.Text = mylanguage.GetString("OK");
            this.CancelButton.Text = mylanguage.GetString("Cancel");
        }

        /// <summary>
        /// BSign is known only once the caller has set it, so the label is chosen here.
        /// </summary>
        private void GetSignatureRequestForm_Load(object sender, EventArgs e)
        {
            this.NumberLabel.Text = this.BSign ? mylanguage.GetString("Numberofdocument") : mylanguage.GetString("ZReport");
        }

        /// <summary>
        /// The message for an entry that is not a number, or null for a number. An empty or blank
        /// entry is refused first, then anything SysFun.IsInteger refuses, e.g. "12a".
        /// </summary>
        private string Check_Number()
        {
            string sNo = this.NumberText.Text.Trim();
            if (sNo.Length == 0)
            {
                return mylanguage.GetString("Numbercan'tbenull!");
            }
            if (!SysFun.IsInteger(sNo))
            {
                return mylanguage.GetString("Numbermustbeinteger!");
            }
            return null;
        }

        /// <summary>
        /// A refused entry shows its message and leaves the form open on the box.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            string message = this.Check_Number();
            if (message != null)
            {
                MessageBox.Show(message);
                this.NumberText.Focus();
                return;
            }
            this.Result = DialogResult.OK;
            this.ReturnValue = this.NumberText.Text.Trim();
            base.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }
    }
}
