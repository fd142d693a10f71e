namespace LorvaTia
{
    partial class PrinterSetting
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

        private void InitializeComponent()
        {
            this.PrinterListBox = new System.Windows.Forms.ListBox();
            this.AlternnateGroupBox = new System.Windows.Forms.GroupBox();
            this.EnableAltCheckBox = new System.Windows.Forms.CheckBox();
            this.AlternatePrinterListBox = new System.Windows.Forms.ListBox();
            this.StandardGroupBox = new System.Windows.Forms.GroupBox();
            this.IbmRadio = new System.Windows.Forms.RadioButton();
            this.GenericRadio = new System.Windows.Forms.RadioButton();
            this.EsponRadio = new System.Windows.Forms.RadioButton();
            this.ConversionGroupBox = new System.Windows.Forms.GroupBox();
            this.ConversionRadio4 = new System.Windows.Forms.RadioButton();
            this.ConversionRadio3 = new System.Windows.Forms.RadioButton();
            this.ConversionRadio2 = new System.Windows.Forms.RadioButton();
            this.ConversionRadio1 = new System.Windows.Forms.RadioButton();
            this.PrintOutputGroupBox = new System.Windows.Forms.GroupBox();
            this.SignatureCheckBox = new System.Windows.Forms.CheckBox();
            this.PrintToFileCheckBox = new System.Windows.Forms.CheckBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.ScaleGroupBox = new System.Windows.Forms.GroupBox();
            this.ScaleText = new System.Windows.Forms.TextBox();
            this.AlternnateGroupBox.SuspendLayout();
            this.StandardGroupBox.SuspendLayout();
            this.ConversionGroupBox.SuspendLayout();
            this.PrintOutputGroupBox.SuspendLayout();
            this.ScaleGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PrinterListBox
            // 
            this.PrinterListBox.FormattingEnabled = true;
            this.PrinterListBox.ItemHeight = 12;
            this.PrinterListBox.Location = new System.Drawing.Point(13, 13);
            this.PrinterListBox.Name = "PrinterListBox";
            this.PrinterListBox.Size = new System.Drawing.Size(260, 76);
            this.PrinterListBox.TabIndex = 0;
            // 
            // AlternnateGroupBox
            // 
            this.AlternnateGroupBox.AutoSize = true;
            this.AlternnateGroupBox.Controls.Add(this.EnableAltCheckBox);
            this.AlternnateGroupBox.Controls.Add(this.AlternatePrinterListBox);
            this.AlternnateGroupBox.Location = new System.Drawing.Point(280, 13);
            this.AlternnateGroupBox.Name = "AlternnateGroupBox";
            this.AlternnateGroupBox.Size = new System.Drawing.Size(282, 155);
            this.AlternnateGroupBox.TabIndex = 1;
            this.AlternnateGroupBox.TabStop = false;
            this.AlternnateGroupBox.Text = "Alternate destination printer";
            // 
            // EnableAltCheckBox
            // 
            this.EnableAltCheckBox.AutoSize = true;
            this.EnableAltCheckBox.Location = new System.Drawing.Point(6, 113);
            this.EnableAltCheckBox.Name = "EnableAltCheckBox";
            this.EnableAltCheckBox.Size = new System.Drawing.Size(204, 16);
            this.EnableAltCheckBox.TabIndex = 3;
            this.EnableAltCheckBox.Text = "Enable alt destination printer";
            this.EnableAltCheckBox.UseVisualStyleBackColor = true;
            this.EnableAltCheckBox.CheckedChanged += new System.EventHandler(this.EnableAltCheckBox_CheckedChanged);
            // 
            // AlternatePrinterListBox
            // 
            this.AlternatePrinterListBox.Enabled = false;
            this.AlternatePrinterListBox.FormattingEnabled = true;
            this.AlternatePrinterListBox.ItemHeight = 12;
            this.AlternatePrinterListBox.Location = new System.Drawing.Point(6, 18);
            this.AlternatePrinterListBox.Name = "AlternatePrinterListBox";
            this.AlternatePrinterListBox.Size = new System.Drawing.Size(266, 76);
            this.AlternatePrinterListBox.TabIndex = 2;
            // 
            // StandardGroupBox
            // 
            this.StandardGroupBox.Controls.Add(this.IbmRadio);
            this.StandardGroupBox.Controls.Add(this.GenericRadio);
            this.StandardGroupBox.Controls.Add(this.EsponRadio);
            this.StandardGroupBox.Location = new System.Drawing.Point(13, 96);
            this.StandardGroupBox.Name = "StandardGroupBox";
            this.StandardGroupBox.Size = new System.Drawing.Size(260, 72);
            this.StandardGroupBox.TabIndex = 2;
            this.StandardGroupBox.TabStop = false;
            this.StandardGroupBox.Text = "Standard";
            // 
            // IbmRadio
            // 
            this.IbmRadio.AutoSize = true;
            this.IbmRadio.Location = new System.Drawing.Point(94, 30);
            this.IbmRadio.Name = "IbmRadio";
            this.IbmRadio.Size = new System.Drawing.Size(41, 16);
            this.IbmRadio.TabIndex = 2;
            this.IbmRadio.TabStop = true;
            this.IbmRadio.Text = "IBM";
            this.IbmRadio.UseVisualStyleBackColor = true;
            // 
            // GenericRadio
            // 
            this.GenericRadio.AccessibleName = "";
            this.GenericRadio.AutoSize = true;
            this.GenericRadio.Checked = true;
            this.GenericRadio.Location = new System.Drawing.Point(172, 30);
            this.GenericRadio.Name = "GenericRadio";
            this.GenericRadio.Size = new System.Drawing.Size(65, 16);
            this.GenericRadio.TabIndex = 1;
            this.GenericRadio.TabStop = true;
            this.GenericRadio.Text = "Generic";
            this.GenericRadio.UseVisualStyleBackColor = true;
            // 
            // EsponRadio
            // 
            this.EsponRadio.AutoSize = true;
            this.EsponRadio.Location = new System.Drawing.Point(16, 30);
            this.EsponRadio.Name = "EsponRadio";
            this.EsponRadio.Size = new System.Drawing.Size(53, 16);
            this.EsponRadio.TabIndex = 0;
            this.EsponRadio.TabStop = true;
            this.EsponRadio.Text = "Epson";
            this.EsponRadio.UseVisualStyleBackColor = true;
            // 
            // ConversionGroupBox
            // 
            this.ConversionGroupBox.Controls.Add(this.ConversionRadio4);
            this.ConversionGroupBox.Controls.Add(this.ConversionRadio3);
            this.ConversionGroupBox.Controls.Add(this.ConversionRadio2);
            this.ConversionGroupBox.Controls.Add(this.ConversionRadio1);
            this.ConversionGroupBox.Location = new System.Drawing.Point(13, 175);
            this.ConversionGroupBox.Name = "ConversionGroupBox";
            this.ConversionGroupBox.Size = new System.Drawing.Size(260, 50);
            this.ConversionGroupBox.TabIndex = 3;
            this.ConversionGroupBox.TabStop = false;
            this.ConversionGroupBox.Text = "Conversion";
            // 
            // ConversionRadio4
            // 
            this.ConversionRadio4.AutoSize = true;
            this.ConversionRadio4.Checked = true;
            this.ConversionRadio4.Location = new System.Drawing.Point(199, 20);
            this.ConversionRadio4.Name = "ConversionRadio4";
            this.ConversionRadio4.Size = new System.Drawing.Size(47, 16);
            this.ConversionRadio4.TabIndex = 6;
            this.ConversionRadio4.TabStop = true;
            this.ConversionRadio4.Text = "none";
            this.ConversionRadio4.UseVisualStyleBackColor = true;
            // 
            // ConversionRadio3
            // 
            this.ConversionRadio3.AutoSize = true;
            this.ConversionRadio3.Location = new System.Drawing.Point(138, 20);
            this.ConversionRadio3.Name = "ConversionRadio3";
            this.ConversionRadio3.Size = new System.Drawing.Size(41, 16);
            this.ConversionRadio3.TabIndex = 5;
            this.ConversionRadio3.TabStop = true;
            this.ConversionRadio3.Text = "DEC";
            this.ConversionRadio3.UseVisualStyleBackColor = true;
            // 
            // ConversionRadio2
            // 
            this.ConversionRadio2.AutoSize = true;
            this.ConversionRadio2.Location = new System.Drawing.Point(77, 20);
            this.ConversionRadio2.Name = "ConversionRadio2";
            this.ConversionRadio2.Size = new System.Drawing.Size(41, 16);
            this.ConversionRadio2.TabIndex = 4;
            this.ConversionRadio2.TabStop = true;
            this.ConversionRadio2.Text = "869";
            this.ConversionRadio2.UseVisualStyleBackColor = true;
            // 
            // ConversionRadio1
            // 
            this.ConversionRadio1.AutoSize = true;
            this.ConversionRadio1.Location = new System.Drawing.Point(16, 20);
            this.ConversionRadio1.Name = "ConversionRadio1";
            this.ConversionRadio1.Size = new System.Drawing.Size(41, 16);
            this.ConversionRadio1.TabIndex = 3;
            this.ConversionRadio1.TabStop = true;
            this.ConversionRadio1.Text = "737";
            this.ConversionRadio1.UseVisualStyleBackColor = true;
            // 
            // PrintOutputGroupBox
            // 
            this.PrintOutputGroupBox.Controls.Add(this.SignatureCheckBox);
            this.PrintOutputGroupBox.Controls.Add(this.PrintToFileCheckBox);
            this.PrintOutputGroupBox.Location = new System.Drawing.Point(13, 232);
            this.PrintOutputGroupBox.Name = "PrintOutputGroupBox";
            this.PrintOutputGroupBox.Size = new System.Drawing.Size(260, 50);
            this.PrintOutputGroupBox.TabIndex = 4;
            this.PrintOutputGroupBox.TabStop = false;
            this.PrintOutputGroupBox.Text = "Print Output";
            // 
            // SignatureCheckBox
            // 
            this.SignatureCheckBox.AutoSize = true;
            this.SignatureCheckBox.Location = new System.Drawing.Point(138, 20);
            this.SignatureCheckBox.Name = "SignatureCheckBox";
            this.SignatureCheckBox.Size = new System.Drawing.Size(108, 16);
            this.SignatureCheckBox.TabIndex = 5;
            this.SignatureCheckBox.Text = "Signature only";
            this.SignatureCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrintToFileCheckBox
            // 
            this.PrintToFileCheckBox.AutoSize = true;
            this.PrintToFileCheckBox.Location = new System.Drawing.Point(6, 20);
            this.PrintToFileCheckBox.Name = "PrintToFileCheckBox";
            this.PrintToFileCheckBox.Size = new System.Drawing.Size(102, 16);
            this.PrintToFileCheckBox.TabIndex = 4;
            this.PrintToFileCheckBox.Text = "Print to File";
            this.PrintToFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(29, 299);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(92, 27);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(151, 299);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(92, 27);
            this.CancelButton.TabIndex = 6;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ScaleGroupBox
            // 
            this.ScaleGroupBox.Controls.Add(this.ScaleText);
            this.ScaleGroupBox.Location = new System.Drawing.Point(280, 175);
            this.ScaleGroupBox.Name = "ScaleGroupBox";
            this.ScaleGroupBox.Size = new System.Drawing.Size(282, 50);
            this.ScaleGroupBox.TabIndex = 7;
            this.ScaleGroupBox.TabStop = false;
            this.ScaleGroupBox.Text = "Scale Factor";
            // 
            // ScaleText
            // 
            this.ScaleText.Location = new System.Drawing.Point(91, 19);
            this.ScaleText.Name = "ScaleText";
            this.ScaleText.Size = new System.Drawing.Size(100, 21);
            this.ScaleText.TabIndex = 0;
            // 
            // PrinterSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 347);
            this.Controls.Add(this.ScaleGroupBox);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.PrintOutputGroupBox);
            this.Controls.Add(this.ConversionGroupBox);
            this.Controls.Add(this.StandardGroupBox);
            this.Controls.Add(this.AlternnateGroupBox);
            this.Controls.Add(this.PrinterListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select a printer";
            this.Load += new System.EventHandler(this.PrinterSetting_Load);
            this.AlternnateGroupBox.ResumeLayout(false);
            this.AlternnateGroupBox.PerformLayout();
            this.StandardGroupBox.ResumeLayout(false);
            this.StandardGroupBox.PerformLayout();
            this.ConversionGroupBox.ResumeLayout(false);
            this.ConversionGroupBox.PerformLayout();
            this.PrintOutputGroupBox.ResumeLayout(false);
            this.PrintOutputGroupBox.PerformLayout();
            this.ScaleGroupBox.ResumeLayout(false);
            this.ScaleGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox PrinterListBox;
        private System.Windows.Forms.GroupBox AlternnateGroupBox;
        private System.Windows.Forms.CheckBox EnableAltCheckBox;
        private System.Windows.Forms.ListBox AlternatePrinterListBox;
        private System.Windows.Forms.GroupBox StandardGroupBox;
        private System.Windows.Forms.RadioButton EsponRadio;
        private System.Windows.Forms.RadioButton IbmRadio;
        private System.Windows.Forms.RadioButton GenericRadio;
        private System.Windows.Forms.GroupBox ConversionGroupBox;
        private System.Windows.Forms.RadioButton ConversionRadio4;
        private System.Windows.Forms.RadioButton ConversionRadio3;
        private System.Windows.Forms.RadioButton ConversionRadio2;
        private System.Windows.Forms.RadioButton ConversionRadio1;
        private System.Windows.Forms.GroupBox PrintOutputGroupBox;
        private System.Windows.Forms.CheckBox SignatureCheckBox;
        private System.Windows.Forms.CheckBox PrintToFileCheckBox;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.GroupBox ScaleGroupBox;
        private System.Windows.Forms.TextBox ScaleText;
    }
}
