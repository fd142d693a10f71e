namespace LorvaTia
{
    partial class ConfigInitFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Text0 = new System.Windows.Forms.TextBox();
            this.ModifyButton0 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.InteralText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Text1 = new System.Windows.Forms.TextBox();
            this.ModifyButton1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.Commandtext = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ModifyButton2 = new System.Windows.Forms.Button();
            this.Text2 = new System.Windows.Forms.TextBox();
            this.AnswerText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ModifyButton3 = new System.Windows.Forms.Button();
            this.Text3 = new System.Windows.Forms.TextBox();
            this.bgPanel = new System.Windows.Forms.Panel();
            this.OkButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Search invoice files in folder:";
            // 
            // Text0
            // 
            this.Text0.Location = new System.Drawing.Point(9, 25);
            this.Text0.Name = "Text0";
            this.Text0.Size = new System.Drawing.Size(274, 21);
            this.Text0.TabIndex = 1;
            // 
            // ModifyButton0
            // 
            this.ModifyButton0.Location = new System.Drawing.Point(295, 24);
            this.ModifyButton0.Name = "ModifyButton0";
            this.ModifyButton0.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton0.TabIndex = 2;
            this.ModifyButton0.Text = "Modify";
            this.ModifyButton0.UseVisualStyleBackColor = true;
            this.ModifyButton0.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Search interval";
            // 
            // InteralText
            // 
            this.InteralText.Location = new System.Drawing.Point(110, 60);
            this.InteralText.Name = "InteralText";
            this.InteralText.Size = new System.Drawing.Size(69, 21);
            this.InteralText.TabIndex = 4;
            this.InteralText.Text = "3";
            this.InteralText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Put command files in folder:";
            // 
            // Text1
            // 
            this.Text1.Location = new System.Drawing.Point(9, 127);
            this.Text1.Name = "Text1";
            this.Text1.Size = new System.Drawing.Size(274, 21);
            this.Text1.TabIndex = 1;
            // 
            // ModifyButton1
            // 
            this.ModifyButton1.Location = new System.Drawing.Point(295, 126);
            this.ModifyButton1.Name = "ModifyButton1";
            this.ModifyButton1.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton1.TabIndex = 2;
            this.ModifyButton1.Text = "Modify";
            this.ModifyButton1.UseVisualStyleBackColor = true;
            this.ModifyButton1.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 164);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "Command file name";
            // 
            // Commandtext
            // 
            this.Commandtext.Location = new System.Drawing.Point(9, 188);
            this.Commandtext.Name = "Commandtext";
            this.Commandtext.Size = new System.Drawing.Size(274, 21);
            this.Commandtext.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 226);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(185, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "Search answer files in folder:";
            // 
            // ModifyButton2
            // 
            this.ModifyButton2.Location = new System.Drawing.Point(295, 249);
            this.ModifyButton2.Name = "ModifyButton2";
            this.ModifyButton2.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton2.TabIndex = 9;
            this.ModifyButton2.Text = "Modify";
            this.ModifyButton2.UseVisualStyleBackColor = true;
            this.ModifyButton2.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // Text2
            // 
            this.Text2.Location = new System.Drawing.Point(10, 250);
            this.Text2.Name = "Text2";
            this.Text2.Size = new System.Drawing.Size(274, 21);
            this.Text2.TabIndex = 8;
            // 
            // AnswerText
            // 
            this.AnswerText.Location = new System.Drawing.Point(10, 311);
            this.AnswerText.Name = "AnswerText";
            this.AnswerText.Size = new System.Drawing.Size(274, 21);
            this.AnswerText.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 287);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "Answer file name";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 347);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(125, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "Print to File folder";
            // 
            // ModifyButton3
            // 
            this.ModifyButton3.Location = new System.Drawing.Point(295, 370);
            this.ModifyButton3.Name = "ModifyButton3";
            this.ModifyButton3.Size = new System.Drawing.Size(75, 23);
            this.ModifyButton3.TabIndex = 14;
            this.ModifyButton3.Text = "Modify";
            this.ModifyButton3.UseVisualStyleBackColor = true;
            this.ModifyButton3.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // Text3
            // 
            this.Text3.Location = new System.Drawing.Point(10, 371);
            this.Text3.Name = "Text3";
            this.Text3.Size = new System.Drawing.Size(274, 21);
            this.Text3.TabIndex = 13;
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.label7);
            this.bgPanel.Controls.Add(this.label1);
            this.bgPanel.Controls.Add(this.ModifyButton3);
            this.bgPanel.Controls.Add(this.Text0);
            this.bgPanel.Controls.Add(this.Text3);
            this.bgPanel.Controls.Add(this.ModifyButton0);
            this.bgPanel.Controls.Add(this.AnswerText);
            this.bgPanel.Controls.Add(this.Text1);
            this.bgPanel.Controls.Add(this.label6);
            this.bgPanel.Controls.Add(this.ModifyButton1);
            this.bgPanel.Controls.Add(this.label5);
            this.bgPanel.Controls.Add(this.label2);
            this.bgPanel.Controls.Add(this.ModifyButton2);
            this.bgPanel.Controls.Add(this.InteralText);
            this.bgPanel.Controls.Add(this.Text2);
            this.bgPanel.Controls.Add(this.label3);
            this.bgPanel.Controls.Add(this.Commandtext);
            this.bgPanel.Controls.Add(this.label4);
            this.bgPanel.Location = new System.Drawing.Point(3, 12);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(381, 399);
            this.bgPanel.TabIndex = 16;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(149, 429);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(104, 23);
            this.OkButton.TabIndex = 16;
            this.OkButton.Text = "Save";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(269, 429);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(104, 23);
            this.CloseButton.TabIndex = 17;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ConfigInitFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 473);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.bgPanel);
            this.MaximizeBox = false;
            this.Name = "ConfigInitFile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FMU Driver B Init File";
            this.Load += new System.EventHandler(this.ConfigInitFile_Load);
            this.bgPanel.ResumeLayout(false);
            this.bgPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Text0;
        private System.Windows.Forms.Button ModifyButton0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox InteralText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox Text1;
        private System.Windows.Forms.Button ModifyButton1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox Commandtext;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button ModifyButton2;
        private System.Windows.Forms.TextBox Text2;
        private System.Windows.Forms.TextBox AnswerText;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ModifyButton3;
        private System.Windows.Forms.TextBox Text3;
        private System.Windows.Forms.Panel bgPanel;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CloseButton;
    }
}
