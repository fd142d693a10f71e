using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// A message window that the device code shows with Show(), not ShowDialog(), when several
    /// devices are in use, so that signing goes on while the message is up. The caller keeps it in
    /// SysParam.gInfoForm so that only one is open; closing it clears SysParam.gInfoForm again.
    /// </summary>
    public class InfoForm : CommForm
    {
        /// <summary>
        /// Set before Show: true gives the window an OK button that closes it.
        /// </summary>
        public bool OK = false;
        /// <summary>
        /// Set before Show: the message text.
        /// </summary>
        public string Info = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.Button OKButton;

        public InfoForm()
        {
            this.InitializeComponent();
            this.Text = mylanguage.GetString("Info");
            this.OKButton.Text = mylanguage.GetString("OK");
        }

        private void InfoForm_Load(object sender, EventArgs e)
        {
            this.InfoLabel.Text = this.Info;
            this.OKButton.Visible = this.OK;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (SysParam.gInfoForm == this)
            {
                SysParam.gInfoForm = null;
            }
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
            this.InfoLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InfoLabel
            // 
            this.InfoLabel.Location = new System.Drawing.Point(12, 12);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(296, 80);
            this.InfoLabel.TabIndex = 0;
            this.InfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(120, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(80, 28);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // InfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 140);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.InfoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InfoForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InfoForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
