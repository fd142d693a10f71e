/*
 * Displays a whole log file read-only in one scrolling text box with word wrap off, so each entry
 * stays on its own line. Subclasses pass only the title key and the file path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Shows one of the program's log files as it is, one entry a line, oldest first. OperationLog,
    /// LorvaTiaLog and HistoryLog each name their file and title.
    /// </summary>
    public class LogViewForm : CommForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox LogText;
        private System.Windows.Forms.Button ExitButton;
        private string sLogFile;

        /// <summary>
        /// sTitle is the mylanguage key of the window title, sLogFile the log it shows.
        /// </summary>
        public LogViewForm(string sTitle, string sLogFile)
        {
            this.InitializeComponent();
            // The path is kept for Load, so the file is read each time the form opens rather than
            // when it is built.
            this.sLogFile = sLogFile;
            this.Text = mylanguage.GetString(sTitle);
            this.ExitButton.Text = mylanguage.GetString("Exit");
        }

        /// <summary>
        /// A log that was never written shows empty.
        /// </summary>
        private void LogViewForm_Load(object sender, EventArgs e)
        {
            // The whole file is loaded at once and replaces the box's text.
            this.LogText.Text = SysFun.Fetch_Txt(this.sLogFile);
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

        /// <summary>
        /// Both scroll bars are needed because word wrap is off and long entries run past the box's
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogText = new System.Windows.Forms.TextBox();
            this.ExitButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LogText
            // 
            this.LogText.Location = new System.Drawing.Point(12, 12);
            this.LogText.Multiline = true;
            this.LogText.Name = "LogText";
            this.LogText.ReadOnly = true;
            this.LogText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LogText.Size = new System.Drawing.Size(596, 380);
            this.LogText.TabIndex = 0;
            this.LogText.WordWrap = false;
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(508, 402);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(100, 28);
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // LogViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 440);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.LogText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogViewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.LogViewForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
