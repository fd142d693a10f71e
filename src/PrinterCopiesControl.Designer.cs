namespace LorvaTia
{
    partial class PrinterCopiesControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.NotelLabel = new System.Windows.Forms.Label();
            this.NoteText = new System.Windows.Forms.TextBox();
            this.PrinterLabel = new System.Windows.Forms.Label();
            this.PrinterCombox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // NotelLabel
            // 
            this.NotelLabel.AutoSize = true;
            this.NotelLabel.Location = new System.Drawing.Point(17, 12);
            this.NotelLabel.Name = "NotelLabel";
            this.NotelLabel.Size = new System.Drawing.Size(29, 12);
            this.NotelLabel.TabIndex = 0;
            this.NotelLabel.Text = "Note";
            // 
            // NoteText
            // 
            this.NoteText.Location = new System.Drawing.Point(115, 12);
            this.NoteText.Name = "NoteText";
            this.NoteText.Size = new System.Drawing.Size(256, 21);
            this.NoteText.TabIndex = 1;
            // 
            // PrinterLabel
            // 
            this.PrinterLabel.AutoSize = true;
            this.PrinterLabel.Location = new System.Drawing.Point(17, 41);
            this.PrinterLabel.Name = "PrinterLabel";
            this.PrinterLabel.Size = new System.Drawing.Size(47, 12);
            this.PrinterLabel.TabIndex = 2;
            this.PrinterLabel.Text = "Printer";
            // 
            // PrinterCombox
            // 
            this.PrinterCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrinterCombox.DropDownWidth = 500;
            this.PrinterCombox.FormattingEnabled = true;
            this.PrinterCombox.Location = new System.Drawing.Point(115, 41);
            this.PrinterCombox.Name = "PrinterCombox";
            this.PrinterCombox.Size = new System.Drawing.Size(256, 20);
            this.PrinterCombox.TabIndex = 3;
            // 
            // PrinterCopiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PrinterCombox);
            this.Controls.Add(this.PrinterLabel);
            this.Controls.Add(this.NoteText);
            this.Controls.Add(this.NotelLabel);
            this.Name = "PrinterCopiesControl";
            this.Size = new System.Drawing.Size(386, 72);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label NotelLabel;
        private System.Windows.Forms.TextBox NoteText;
        private System.Windows.Forms.Label PrinterLabel;
        private System.Windows.Forms.ComboBox PrinterCombox;

        #endregion
    }
}
