/*
 * Lets the user view and change four backup folder paths stored under the SysConfig section of
 * SysConfig.xml in the startup folder: a required folder and an optional second folder for the ABC
 * set (Text0, Text1) and for the E set (Text4, Text5). The constructor hides the Text2 and Text3
 * rows and loads the localized captions. Load fills the boxes from the file and creates default
 * folders for blank entries. The Modify buttons share one folder-picker handler, and Save checks
 * the boxes before writing all four keys back and closing.
 */
namespace LorvaTia
{
    using IrisSkin2;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class BackupFile : BgForm
    {
        private Button Button1save;
        private Button Button2cancel;
        private IContainer components = null;
        private Button ExitButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Button ModifyButton0;
        private Button ModifyButton1;
        private Button ModifyButton2;
        private Button ModifyButton3;
        private Button ModifyButton4;
        private Button ModifyButton5;
        private Button SaveButton;
        /// <summary>
        /// ModifyButton0_Click finds these boxes by Name, so each box must keep the same final
        /// digit as its Modify button.
        /// </summary>
        private TextBox Text0;
        private TextBox Text1;
        private TextBox Text2;
        private TextBox Text3;
        private TextBox Text4;
        private TextBox Text5;

        /// <summary>
        /// Hides the Text2 and Text3 rows with their labels and buttons; Load and Save never read
        /// those two boxes. Read_Resource overwrites the designer captions, so it has to run after
        /// InitializeComponent.
        /// </summary>
        public BackupFile()
        {
            this.InitializeComponent();
            label3.Visible = false;
            this.Text2.Visible = false;
            this.ModifyButton2.Visible = false;
            label4.Visible = false;
            this.Text3.Visible = false;
            this.ModifyButton3.Visible = false;
            this.Read_Resource();
        }

        /// <summary>
        /// Runs after the constructor, so the boxes start from the stored values. Each key that is
        /// missing or blank after trimming is replaced by a subfolder of SysFun.getAppCurr(), which
        /// is created if absent. For example, an empty BackupDirectory1 becomes getAppCurr() +
        /// \ABC. These defaults only appear on screen; nothing is written to SysConfig.xml until
        /// Save.
        /// </summary>
        private void BackupFile_Load(object sender, EventArgs e)
        {
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + "\\SysConfig.xml");
            Text0.Text = profile.GetValue("SysConfig", "BackupDirectory1", "");
            Text1.Text = profile.GetValue("SysConfig", "BackupDirectory2", "");
            Text4.Text = profile.GetValue("SysConfig", "BackupEDirectory1", "");
            Text5.Text = profile.GetValue("SysConfig", "BackupEDirectory2", "");
            if (Text0.Text.Trim().Length == 0)
            {
                Text0.Text = SysFun.getAppCurr() + @"\ABC";
                if (!Directory.Exists(Text0.Text))
                {
                    Directory.CreateDirectory(Text0.Text);
                }
            }
            if (Text4.Text.Trim().Length == 0)
            {
                Text4.Text = SysFun.getAppCurr() + @"\E";
                if (!Directory.Exists(Text4.Text))
                {
                    Directory.CreateDirectory(Text4.Text);
                }
            }
            if (Text1.Text.Trim().Length == 0)
            {
                Text1.Text = SysFun.getAppCurr() + @"\BACKUPABC";
                if (!Directory.Exists(Text1.Text))
                {
                    Directory.CreateDirectory(Text1.Text);
                }
            }
            if (Text5.Text.Trim().Length == 0)
            {
                Text5.Text = SysFun.getAppCurr() + @"\BACKUPE";
                if (!Directory.Exists(Text5.Text))
                {
                    Directory.CreateDirectory(Text5.Text);
                }
            }
        }

        /// <summary>
        /// Walks only the form's direct children, so a TextBox placed inside a container control
        /// keeps its text.
        /// </summary>
        private void clearControls()
        {
            foreach (Control control in base.Controls)
            {
                if (control is TextBox)
                {
                    control.Text = "";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Designer layout: from top to bottom, at y 123 to 293, the rows are Text0, Text4, Text1,
        /// Text5, Text2 and Text3. All six Modify buttons are wired to ModifyButton0_Click. The
        /// Name strings set here are what that handler looks up, so they must keep the TextN and
        /// ModifyButtonN pattern.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.Text0 = new System.Windows.Forms.TextBox();
            this.ModifyButton0 = new System.Windows.Forms.Button();
            this.ModifyButton1 = new System.Windows.Forms.Button();
            this.Text1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Text2 = new System.Windows.Forms.TextBox();
            this.ModifyButton2 = new System.Windows.Forms.Button();
            this.Text3 = new System.Windows.Forms.TextBox();
            this.ModifyButton3 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.Text4 = new System.Windows.Forms.TextBox();
            this.ModifyButton4 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.Text5 = new System.Windows.Forms.TextBox();
            this.ModifyButton5 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ABC backup path1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 191);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "ABC backup path2";
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(364, 361);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(157, 56);
            this.SaveButton.TabIndex = 6;
            this.SaveButton.Tag = "Backup Position1";
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(540, 361);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(157, 56);
            this.ExitButton.TabIndex = 7;
            this.ExitButton.Tag = "Backup Position1";
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // Text0
            // 
            this.Text0.Location = new System.Drawing.Point(249, 123);
            this.Text0.Name = "Text0";
            this.Text0.Size = new System.Drawing.Size(274, 21);
            this.Text0.TabIndex = 1;
            // 
            // ModifyButton0
            // 
            this.ModifyButton0.Location = new System.Drawing.Point(535, 123);
            this.ModifyButton0.Name = "ModifyButton0";
            this.ModifyButton0.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton0.TabIndex = 2;
            this.ModifyButton0.Text = "Modify";
            this.ModifyButton0.UseVisualStyleBackColor = true;
            this.ModifyButton0.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // ModifyButton1
            // 
            this.ModifyButton1.Location = new System.Drawing.Point(535, 191);
            this.ModifyButton1.Name = "ModifyButton1";
            this.ModifyButton1.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton1.TabIndex = 5;
            this.ModifyButton1.Text = "Modify";
            this.ModifyButton1.UseVisualStyleBackColor = true;
            this.ModifyButton1.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // Text1
            // 
            this.Text1.Location = new System.Drawing.Point(249, 191);
            this.Text1.Name = "Text1";
            this.Text1.Size = new System.Drawing.Size(274, 21);
            this.Text1.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 259);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "Reprint backup path";
            // 
            // Text2
            // 
            this.Text2.Location = new System.Drawing.Point(249, 259);
            this.Text2.Name = "Text2";
            this.Text2.Size = new System.Drawing.Size(274, 21);
            this.Text2.TabIndex = 9;
            // 
            // ModifyButton2
            // 
            this.ModifyButton2.Location = new System.Drawing.Point(535, 259);
            this.ModifyButton2.Name = "ModifyButton2";
            this.ModifyButton2.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton2.TabIndex = 10;
            this.ModifyButton2.Text = "Modify";
            this.ModifyButton2.UseVisualStyleBackColor = true;
            this.ModifyButton2.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // Text3
            // 
            this.Text3.Location = new System.Drawing.Point(249, 293);
            this.Text3.Name = "Text3";
            this.Text3.Size = new System.Drawing.Size(274, 21);
            this.Text3.TabIndex = 12;
            // 
            // ModifyButton3
            // 
            this.ModifyButton3.Location = new System.Drawing.Point(535, 293);
            this.ModifyButton3.Name = "ModifyButton3";
            this.ModifyButton3.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton3.TabIndex = 13;
            this.ModifyButton3.Text = "Modify";
            this.ModifyButton3.UseVisualStyleBackColor = true;
            this.ModifyButton3.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 293);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "The problem  invoice backup path";
            // 
            // Text4
            // 
            this.Text4.Location = new System.Drawing.Point(249, 157);
            this.Text4.Name = "Text4";
            this.Text4.Size = new System.Drawing.Size(274, 21);
            this.Text4.TabIndex = 15;
            // 
            // ModifyButton4
            // 
            this.ModifyButton4.Location = new System.Drawing.Point(535, 157);
            this.ModifyButton4.Name = "ModifyButton4";
            this.ModifyButton4.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton4.TabIndex = 16;
            this.ModifyButton4.Text = "Modify";
            this.ModifyButton4.UseVisualStyleBackColor = true;
            this.ModifyButton4.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "E backup path1";
            // 
            // Text5
            // 
            this.Text5.Location = new System.Drawing.Point(249, 225);
            this.Text5.Name = "Text5";
            this.Text5.Size = new System.Drawing.Size(274, 21);
            this.Text5.TabIndex = 18;
            // 
            // ModifyButton5
            // 
            this.ModifyButton5.Location = new System.Drawing.Point(535, 225);
            this.ModifyButton5.Name = "ModifyButton5";
            this.ModifyButton5.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton5.TabIndex = 19;
            this.ModifyButton5.Text = "Modify";
            this.ModifyButton5.UseVisualStyleBackColor = true;
            this.ModifyButton5.Click += new System.EventHandler(this.ModifyButton0_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 225);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 17;
            this.label6.Text = "E backup path2";
            // 
            // BackupFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 443);
            this.Controls.Add(this.Text5);
            this.Controls.Add(this.ModifyButton5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.Text4);
            this.Controls.Add(this.ModifyButton4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Text3);
            this.Controls.Add(this.ModifyButton3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.ModifyButton2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Text1);
            this.Controls.Add(this.Text0);
            this.Controls.Add(this.ModifyButton1);
            this.Controls.Add(this.ModifyButton0);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.label2);
            this.Name = "BackupFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BackupFile";
            this.Load += new System.EventHandler(this.BackupFile_Load);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.SaveButton, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.ExitButton, 0);
            this.Controls.SetChildIndex(this.ModifyButton0, 0);
            this.Controls.SetChildIndex(this.ModifyButton1, 0);
            this.Controls.SetChildIndex(this.Text0, 0);
            this.Controls.SetChildIndex(this.Text1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.ModifyButton2, 0);
            this.Controls.SetChildIndex(this.Text2, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.ModifyButton3, 0);
            this.Controls.SetChildIndex(this.Text3, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.ModifyButton4, 0);
            this.Controls.SetChildIndex(this.Text4, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.ModifyButton5, 0);
            this.Controls.SetChildIndex(this.Text5, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shared by every Modify button: the last character of the clicked button's Name picks the
        /// box, so ModifyButton4 gives "4" and then Text4. This works only for single-digit
        /// suffixes and for boxes that are direct children of the form, because Controls[name] does
        /// not search nested controls.
        /// </summary>
        private void ModifyButton0_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            string name = ((Button)sender).Name;
            string sNum = name.Substring(name.Length - 1, 1);
            dialog.SelectedPath = this.Controls["Text" + sNum].Text;
            // The dialog result is not checked, so SelectedPath is copied back to the box whether
            // the user confirms or cancels.
            dialog.ShowDialog();
            this.Controls["Text" + sNum].Text = dialog.SelectedPath;
            dialog.Dispose();
            dialog = null;
        }

        /// <summary>
        /// Replaces the designer captions with strings that mylanguage looks up by key. label5,
        /// label6, ModifyButton4 and ModifyButton5 keep their designer text.
        /// </summary>
        public void Read_Resource()
        {
            this.label1.Text = mylanguage.GetString("ABCbackuppath1");
            this.label2.Text = mylanguage.GetString("ABCbackuppath2");
            this.label3.Text = mylanguage.GetString("Reprintbackuppath");
            this.label4.Text = mylanguage.GetString("The problem  invoice backup path");
            this.SaveButton.Text = mylanguage.GetString("Save");
            this.ExitButton.Text = mylanguage.GetString("Exit");
            this.ModifyButton0.Text = mylanguage.GetString("Modify");
            this.ModifyButton1.Text = mylanguage.GetString("Modify");
            this.ModifyButton2.Text = mylanguage.GetString("Modify");
            this.ModifyButton3.Text = mylanguage.GetString("Modify");
            this.Text = mylanguage.GetString("BackupFile");
        }

        /// <summary>
        /// Checks the boxes in the order Text0, Text1, Text4, Text5 and stops at the first failure,
        /// showing a message and focusing that box. Text0 and Text4 must name existing folders.
        /// Text1 and Text5 may be blank, but if filled they must exist and differ from Text0 or
        /// Text4. The equality test is an exact string comparison, so C:\Bak and C:\Bak\ count as
        /// different.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (SysFun.IsNullOrEmpty(this.Text0.Text))
            {
                MessageBox.Show(mylanguage.GetString("Invoicefoldercan'tbenull."));
                this.Text0.Focus();
            }
            else if (!SysFun.DirectoryExsit(this.Text0.Text))
            {
                MessageBox.Show(mylanguage.GetString("Invoicefoldernotexsit."));
                this.Text0.Focus();
            }
            else
            {
                // A whitespace-only Text1 counts as blank here and is saved as an empty string
                // below.
                if (this.Text1.Text.Trim().Length > 0)
                {
                    if (SysFun.IsNullOrEmpty(this.Text1.Text))
                    {
                        MessageBox.Show(mylanguage.GetString("Invoicefoldercan'tbenull."));
                        this.Text1.Focus();
                        return;
                    }
                    if (!SysFun.DirectoryExsit(this.Text1.Text))
                    {
                        MessageBox.Show(mylanguage.GetString("Invoicefoldernotexsit."));
                        this.Text1.Focus();
                        return;
                    }
                    if (this.Text0.Text == this.Text1.Text)
                    {
                        MessageBox.Show(mylanguage.GetString("Foldercan'tbeequaltoBackupPosition1"));
                        this.Text1.Focus();
                        return;
                    }
                }

                if (SysFun.IsNullOrEmpty(this.Text4.Text))
                {
                    MessageBox.Show(mylanguage.GetString("Invoicefoldercan'tbenull."));
                    this.Text4.Focus();
                }
                else if (!SysFun.DirectoryExsit(this.Text4.Text))
                {
                    MessageBox.Show(mylanguage.GetString("Invoicefoldernotexsit."));
                    this.Text4.Focus();
                }
                else
                {
                    if (this.Text5.Text.Trim().Length > 0)
                    {
                        if (SysFun.IsNullOrEmpty(this.Text5.Text))
                        {
                            MessageBox.Show(mylanguage.GetString("Invoicefoldercan'tbenull."));
                            this.Text5.Focus();
                            return;
                        }
                        if (!SysFun.DirectoryExsit(this.Text5.Text))
                        {
                            MessageBox.Show(mylanguage.GetString("Invoicefoldernotexsit."));
                            this.Text5.Focus();
                            return;
                        }
                        if (this.Text4.Text == this.Text5.Text)
                        {
                            MessageBox.Show(mylanguage.GetString("Foldercan'tbeequaltoBackupPosition1"));
                            this.Text5.Focus();
                            return;
                        }
                    }
                    // Reached only when every check has passed. Each stored path loses one
                    // trailing backslash, so C:\Bak\ is saved as C:\Bak. The Substring(Length - 1)
                    // calls need a non-empty string, which the checks above ensure for Text0 and
                    // Text4 and the Trim test ensures for Text1 and Text5.
                    LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(Application.StartupPath + @"\SysConfig.xml");
                    profile.SetValue("SysConfig", "BackupDirectory1", (this.Text0.Text.Substring(this.Text0.Text.Length - 1, 1) == @"\") ? this.Text0.Text.Substring(0, this.Text0.Text.Length - 1) : this.Text0.Text);
                    if (this.Text1.Text.Trim().Length > 0)
                    {
                        profile.SetValue("SysConfig", "BackupDirectory2", (this.Text1.Text.Substring(this.Text1.Text.Length - 1, 1) == @"\") ? this.Text1.Text.Substring(0, this.Text1.Text.Length - 1) : this.Text1.Text);
                    }
                    else
                    {
                        // A blank optional path is stored as an empty string, which Load later
                        // replaces with its default folder.
                        profile.SetValue("SysConfig", "BackupDirectory2", "");
                    }
                    profile.SetValue("SysConfig", "BackupEDirectory1", (this.Text4.Text.Substring(this.Text4.Text.Length - 1, 1) == @"\") ? this.Text4.Text.Substring(0, this.Text4.Text.Length - 1) : this.Text4.Text);
                    if (this.Text5.Text.Trim().Length > 0)
                    {
                        profile.SetValue("SysConfig", "BackupEDirectory2", (this.Text5.Text.Substring(this.Text5.Text.Length - 1, 1) == @"\") ? this.Text5.Text.Substring(0, this.Text5.Text.Length - 1) : this.Text5.Text);
                    }
                    else
                    {
                        profile.SetValue("SysConfig", "BackupEDirectory2", "");
                    }
                    MessageBox.Show("Save OK.");
                    base.Close();
                }
            }
        }
    }
}
