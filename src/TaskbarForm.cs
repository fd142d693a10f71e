/*
 * Shows a fixed-size, always-on-top tool window with one centred label whose text is set through
 * Message; its title is fetched from mylanguage when it is constructed. On Load it moves to the
 * bottom-right corner of the primary screen's working area, and on close it clears the shared
 * SysParam.gTaskbarForm only while that still refers to this window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// The small message window that SysFun.ShowTaskForm opens in the corner above the taskbar, for
    /// device faults met while a command runs. It stays on top without taking the caller's turn and
    /// clears SysParam.gTaskbarForm when the user closes it.
    /// </summary>
    public class TaskbarForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label MessageLabel;

        public TaskbarForm()
        {
            this.InitializeComponent();
            this.Text = mylanguage.GetString("LorvaTiaDriver");
        }

        /// <summary>
        /// The text shown in the window.
        /// </summary>
        public string Message
        {
            get { return this.MessageLabel.Text; }
            set { this.MessageLabel.Text = value; }
        }

        private void TaskbarForm_Load(object sender, EventArgs e)
        {
            // WorkingArea leaves out the taskbar, so the window ends just above it. Width and
            // Height include the border, so the whole window fits, not just its 260 by 110 client
            // area.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // This takes effect only because StartPosition is Manual; another start position would
            // let Windows move the window.
            this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
        }

        private void TaskbarForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Compared first, so that closing an older window does not clear the reference to a
            // newer one stored there since.
            if (SysParam.gTaskbarForm == this)
            {
                SysParam.gTaskbarForm = null;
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
            this.MessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MessageLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TaskbarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 110);
            this.Controls.Add(this.MessageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskbarForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TaskbarForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TaskbarForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
