/*
 * Loads the four FTP entries into text boxes when the form opens and writes them back on Save.
 * Before saving, it checks them in order: server, port present, port numeric, user, password. A
 * fresh profile object is opened for each load and each save, so nothing is cached between them.
 * Exit closes the form without writing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Edits the FTP server, port, user and password kept in SysConfig.xml beside the executable
    /// (section "SysConfig", entries Ftp, FtpPort, FtpUser and FtpPwd). Every box must be filled
    /// and the port must be a whole number before anything is saved.
    /// </summary>
    public class FtpSettingForm : CommForm
    {
        private IContainer components = null;
        private Label FtpLabel;
        private Label PortLabel;
        private Label UserLabel;
        private Label PwdLabel;
        private TextBox FtpText;
        private TextBox PortText;
        private TextBox UserText;
        private TextBox PwdText;
        private Button SaveButton;
        private Button ExitButton;

        public FtpSettingForm()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent, so the translated texts replace the designer's
            // English ones.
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
            this.FtpLabel = new Label();
            this.PortLabel = new Label();
            this.UserLabel = new Label();
            this.PwdLabel = new Label();
            this.FtpText = new TextBox();
            this.PortText = new TextBox();
            this.UserText = new TextBox();
            this.PwdText = new TextBox();
            this.SaveButton = new Button();
            this.ExitButton = new Button();
            this.SuspendLayout();
            // 
            // FtpLabel
            // 
            this.FtpLabel.AutoSize = true;
            this.FtpLabel.Location = new Point(30, 28);
            this.FtpLabel.Name = "FtpLabel";
            this.FtpLabel.Size = new Size(23, 12);
            this.FtpLabel.TabIndex = 0;
            this.FtpLabel.Text = "Ftp";
            // 
            // FtpText
            // 
            this.FtpText.Location = new Point(110, 25);
            this.FtpText.Name = "FtpText";
            this.FtpText.Size = new Size(200, 21);
            this.FtpText.TabIndex = 1;
            // 
            // PortLabel
            // 
            this.PortLabel.AutoSize = true;
            this.PortLabel.Location = new Point(30, 63);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new Size(29, 12);
            this.PortLabel.TabIndex = 2;
            this.PortLabel.Text = "Port";
            // 
            // PortText
            // 
            this.PortText.Location = new Point(110, 60);
            this.PortText.Name = "PortText";
            this.PortText.Size = new Size(200, 21);
            this.PortText.TabIndex = 3;
            // 
            // UserLabel
            // 
            this.UserLabel.AutoSize = true;
            this.UserLabel.Location = new Point(30, 98);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Size = new Size(29, 12);
            this.UserLabel.TabIndex = 4;
            this.UserLabel.Text = "User";
            // 
            // UserText
            // 
            this.UserText.Location = new Point(110, 95);
            this.UserText.Name = "UserText";
            this.UserText.Size = new Size(200, 21);
            this.UserText.TabIndex = 5;
            // 
            // PwdLabel
            // 
            this.PwdLabel.AutoSize = true;
            this.PwdLabel.Location = new Point(30, 133);
            this.PwdLabel.Name = "PwdLabel";
            this.PwdLabel.Size = new Size(23, 12);
            this.PwdLabel.TabIndex = 6;
            this.PwdLabel.Text = "Pwd";
            // 
            // PwdText
            // 
            this.PwdText.Location = new Point(110, 130);
            this.PwdText.Name = "PwdText";
            this.PwdText.PasswordChar = '*';
            this.PwdText.Size = new Size(200, 21);
            this.PwdText.TabIndex = 7;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new Point(60, 175);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(90, 31);
            this.SaveButton.TabIndex = 8;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(190, 175);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(90, 31);
            this.ExitButton.TabIndex = 9;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // FtpSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 222);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.PwdText);
            this.Controls.Add(this.PwdLabel);
            this.Controls.Add(this.UserText);
            this.Controls.Add(this.UserLabel);
            this.Controls.Add(this.PortText);
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.FtpText);
            this.Controls.Add(this.FtpLabel);
            this.MaximizeBox = false;
            this.Name = "FtpSettingForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ftp Setting";
            this.Load += new EventHandler(this.FtpSettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("FtpSetting");
            this.FtpLabel.Text = mylanguage.GetString("Ftp");
            this.PortLabel.Text = mylanguage.GetString("Port");
            this.UserLabel.Text = mylanguage.GetString("User");
            this.PwdLabel.Text = mylanguage.GetString("Pwd");
            this.SaveButton.Text = mylanguage.GetString("Save");
            this.ExitButton.Text = mylanguage.GetString("Exit");
        }

        private void FtpSettingForm_Load(object sender, EventArgs e)
        {
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
            // The empty default fills a box when its entry is missing, so a first run shows all
            // four boxes empty.
            this.FtpText.Text = profile.GetValue("SysConfig", "Ftp", "");
            this.PortText.Text = profile.GetValue("SysConfig", "FtpPort", "");
            this.UserText.Text = profile.GetValue("SysConfig", "FtpUser", "");
            this.PwdText.Text = profile.GetValue("SysConfig", "FtpPwd", "");
        }

        /// <summary>
        /// The first failed check shows its message, focuses its box and leaves SysConfig.xml
        /// unchanged; the form closes after saving.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The checks run top to bottom in tab order and stop at the first failure, so only one
            // message shows per click. For example, a blank server and a blank port report only
            // the server.
            if (this.FtpText.Text.Trim().Length == 0)
            {
                MessageBox.Show(mylanguage.GetString("Ftpcan'tbenull!"));
                this.FtpText.Focus();
            }
            else if (this.PortText.Text.Trim().Length == 0)
            {
                MessageBox.Show(mylanguage.GetString("Portcan'tbenull!"));
                this.PortText.Focus();
            }
            else if (!SysFun.IsInteger(this.PortText.Text.Trim()))
            {
                MessageBox.Show(mylanguage.GetString("Portmustbeintger!"));
                this.PortText.Focus();
            }
            else if (this.UserText.Text.Trim().Length == 0)
            {
                MessageBox.Show(mylanguage.GetString("Usercan'tbenull!"));
                this.UserText.Focus();
            }
            else if (this.PwdText.Text.Length == 0)
            {
                MessageBox.Show(mylanguage.GetString("Passwordcan'tbenull!"));
                this.PwdText.Focus();
            }
            else
            {
                // Server, port and user are stored trimmed; the password is stored exactly as
                // typed.
                LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
                profile.SetValue("SysConfig", "Ftp", this.FtpText.Text.Trim());
                profile.SetValue("SysConfig", "FtpPort", this.PortText.Text.Trim());
                profile.SetValue("SysConfig", "FtpUser", this.UserText.Text.Trim());
                profile.SetValue("SysConfig", "FtpPwd", this.PwdText.Text);
                // The form closes only after all four SetValue calls have returned.
                base.Close();
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
