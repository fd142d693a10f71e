using System.Windows.Forms;
using System;
using LorvaTia.SysProfile;
using System.Collections.Generic;
namespace LorvaTia
{
	public partial class RecRuleEditForm:Form
	{
		private System.ComponentModel.IContainer components = null;

		private GroupBox RuleGroupBox;
		private Label TitleLabel;
		private TextBox RuleTextBox;
		private Label InfoLabel;
		private Button OKButton;
		private Button DelButton;
		private Button CancelButton;
		private Button AddButton;
		private ListView TokenListView;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TabPage tabPage3;
		private TextBox TotalLengthText;
		private TextBox TotalText;
		private Label label1;
		private Label TotalLabel;
		private TextBox GSTLengthText;
		private TextBox GSTText;
		private Label label2;
		private Label label3;
		private TabPage tabPage4;
		private Label ESDLabel;
		private TextBox TokenText;
		private Label TokenLabel;
		private ComboBox ESDComboBox;
		private TabPage tabPage5;
		private ComboBox PrinterCombox;
		private Label PrinterLabel;
		private TextBox PrinterTokenText;
		private Label PrinterTokenLabel;
		private TabPage tabPage6;
		private GroupBox groupBox1;
		private ListView FilterRulelistView;
		private Button FilterRuleButton;
		private Label label4;
		private TextBox FilterRuleText;
		private Label label5;
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows 窗体设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.RuleGroupBox = new System.Windows.Forms.GroupBox();
			this.TokenListView = new System.Windows.Forms.ListView();
			this.AddButton = new System.Windows.Forms.Button();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.RuleTextBox = new System.Windows.Forms.TextBox();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.DelButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.TotalLengthText = new System.Windows.Forms.TextBox();
			this.TotalText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TotalLabel = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.GSTLengthText = new System.Windows.Forms.TextBox();
			this.GSTText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.ESDComboBox = new System.Windows.Forms.ComboBox();
			this.ESDLabel = new System.Windows.Forms.Label();
			this.TokenText = new System.Windows.Forms.TextBox();
			this.TokenLabel = new System.Windows.Forms.Label();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.PrinterCombox = new System.Windows.Forms.ComboBox();
			this.PrinterLabel = new System.Windows.Forms.Label();
			this.PrinterTokenText = new System.Windows.Forms.TextBox();
			this.PrinterTokenLabel = new System.Windows.Forms.Label();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.FilterRulelistView = new System.Windows.Forms.ListView();
			this.FilterRuleButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.FilterRuleText = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.RuleGroupBox.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// RuleGroupBox
			// 
			this.RuleGroupBox.Controls.Add(this.TokenListView);
			this.RuleGroupBox.Controls.Add(this.AddButton);
			this.RuleGroupBox.Controls.Add(this.TitleLabel);
			this.RuleGroupBox.Controls.Add(this.RuleTextBox);
			this.RuleGroupBox.Controls.Add(this.InfoLabel);
			this.RuleGroupBox.Location = new System.Drawing.Point(6, 6);
			this.RuleGroupBox.Name = "RuleGroupBox";
			this.RuleGroupBox.Size = new System.Drawing.Size(390, 230);
			this.RuleGroupBox.TabIndex = 0;
			this.RuleGroupBox.TabStop = false;
			this.RuleGroupBox.Text = "Find token";
			// 
			// TokenListView
			// 
			this.TokenListView.CheckBoxes = true;
			this.TokenListView.Location = new System.Drawing.Point(24, 66);
			this.TokenListView.Name = "TokenListView";
			this.TokenListView.Size = new System.Drawing.Size(345, 121);
			this.TokenListView.TabIndex = 5;
			this.TokenListView.UseCompatibleStateImageBehavior = false;
			this.TokenListView.View = System.Windows.Forms.View.List;
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(287, 22);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(83, 34);
			this.AddButton.TabIndex = 4;
			this.AddButton.Text = "Add";
			this.AddButton.UseVisualStyleBackColor = true;
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// TitleLabel
			// 
			this.TitleLabel.Location = new System.Drawing.Point(22, 192);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(343, 31);
			this.TitleLabel.TabIndex = 2;
			this.TitleLabel.Text = "if the token is found anywhere ,then the document is acknowledged as invoice";
			// 
			// RuleTextBox
			// 
			this.RuleTextBox.Location = new System.Drawing.Point(24, 35);
			this.RuleTextBox.Name = "RuleTextBox";
			this.RuleTextBox.Size = new System.Drawing.Size(212, 21);
			this.RuleTextBox.TabIndex = 1;
			// 
			// InfoLabel
			// 
			this.InfoLabel.AutoSize = true;
			this.InfoLabel.Location = new System.Drawing.Point(22, 20);
			this.InfoLabel.Name = "InfoLabel";
			this.InfoLabel.Size = new System.Drawing.Size(29, 12);
			this.InfoLabel.TabIndex = 0;
			this.InfoLabel.Text = "Rule";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(28, 272);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(119, 34);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// DelButton
			// 
			this.DelButton.Location = new System.Drawing.Point(153, 272);
			this.DelButton.Name = "DelButton";
			this.DelButton.Size = new System.Drawing.Size(119, 34);
			this.DelButton.TabIndex = 2;
			this.DelButton.Text = "Delete";
			this.DelButton.UseVisualStyleBackColor = true;
			this.DelButton.Click += new System.EventHandler(this.DelButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.Location = new System.Drawing.Point(278, 272);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(119, 34);
			this.CancelButton.TabIndex = 3;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Location = new System.Drawing.Point(7, 2);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(414, 267);
			this.tabControl1.TabIndex = 4;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.RuleGroupBox);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(406, 242);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Find token";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.TotalLengthText);
			this.tabPage2.Controls.Add(this.TotalText);
			this.tabPage2.Controls.Add(this.label1);
			this.tabPage2.Controls.Add(this.TotalLabel);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(406, 242);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Find Total";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// TotalLengthText
			// 
			this.TotalLengthText.Location = new System.Drawing.Point(126, 59);
			this.TotalLengthText.Name = "TotalLengthText";
			this.TotalLengthText.Size = new System.Drawing.Size(32, 21);
			this.TotalLengthText.TabIndex = 1;
			this.TotalLengthText.Text = "0";
			this.TotalLengthText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TotalText
			// 
			this.TotalText.Location = new System.Drawing.Point(126, 17);
			this.TotalText.Name = "TotalText";
			this.TotalText.Size = new System.Drawing.Size(221, 21);
			this.TotalText.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Total length";
			// 
			// TotalLabel
			// 
			this.TotalLabel.AutoSize = true;
			this.TotalLabel.Location = new System.Drawing.Point(17, 17);
			this.TotalLabel.Name = "TotalLabel";
			this.TotalLabel.Size = new System.Drawing.Size(71, 12);
			this.TotalLabel.TabIndex = 0;
			this.TotalLabel.Text = "Total token";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.GSTLengthText);
			this.tabPage3.Controls.Add(this.GSTText);
			this.tabPage3.Controls.Add(this.label2);
			this.tabPage3.Controls.Add(this.label3);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(406, 242);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Find GST";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// GSTLengthText
			// 
			this.GSTLengthText.Location = new System.Drawing.Point(142, 65);
			this.GSTLengthText.Name = "GSTLengthText";
			this.GSTLengthText.Size = new System.Drawing.Size(32, 21);
			this.GSTLengthText.TabIndex = 4;
			this.GSTLengthText.Text = "0";
			this.GSTLengthText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// GSTText
			// 
			this.GSTText.Location = new System.Drawing.Point(142, 23);
			this.GSTText.Name = "GSTText";
			this.GSTText.Size = new System.Drawing.Size(221, 21);
			this.GSTText.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(33, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "GST length";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(33, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "GST token";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.ESDComboBox);
			this.tabPage4.Controls.Add(this.ESDLabel);
			this.tabPage4.Controls.Add(this.TokenText);
			this.tabPage4.Controls.Add(this.TokenLabel);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(406, 242);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "CONNECT TO ESD";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// ESDComboBox
			// 
			this.ESDComboBox.FormattingEnabled = true;
			this.ESDComboBox.Location = new System.Drawing.Point(91, 63);
			this.ESDComboBox.Name = "ESDComboBox";
			this.ESDComboBox.Size = new System.Drawing.Size(220, 20);
			this.ESDComboBox.TabIndex = 3;
			// 
			// ESDLabel
			// 
			this.ESDLabel.AutoSize = true;
			this.ESDLabel.Location = new System.Drawing.Point(29, 63);
			this.ESDLabel.Name = "ESDLabel";
			this.ESDLabel.Size = new System.Drawing.Size(23, 12);
			this.ESDLabel.TabIndex = 2;
			this.ESDLabel.Text = "ESD";
			// 
			// TokenText
			// 
			this.TokenText.Location = new System.Drawing.Point(91, 17);
			this.TokenText.Name = "TokenText";
			this.TokenText.Size = new System.Drawing.Size(220, 21);
			this.TokenText.TabIndex = 1;
			// 
			// TokenLabel
			// 
			this.TokenLabel.AutoSize = true;
			this.TokenLabel.Location = new System.Drawing.Point(29, 17);
			this.TokenLabel.Name = "TokenLabel";
			this.TokenLabel.Size = new System.Drawing.Size(35, 12);
			this.TokenLabel.TabIndex = 0;
			this.TokenLabel.Text = "Token";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.PrinterCombox);
			this.tabPage5.Controls.Add(this.PrinterLabel);
			this.tabPage5.Controls.Add(this.PrinterTokenText);
			this.tabPage5.Controls.Add(this.PrinterTokenLabel);
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(406, 242);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "tabPage5";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// PrinterCombox
			// 
			this.PrinterCombox.FormattingEnabled = true;
			this.PrinterCombox.Location = new System.Drawing.Point(124, 71);
			this.PrinterCombox.Name = "PrinterCombox";
			this.PrinterCombox.Size = new System.Drawing.Size(220, 20);
			this.PrinterCombox.TabIndex = 7;
			// 
			// PrinterLabel
			// 
			this.PrinterLabel.AutoSize = true;
			this.PrinterLabel.Location = new System.Drawing.Point(62, 71);
			this.PrinterLabel.Name = "PrinterLabel";
			this.PrinterLabel.Size = new System.Drawing.Size(47, 12);
			this.PrinterLabel.TabIndex = 6;
			this.PrinterLabel.Text = "Printer";
			// 
			// PrinterTokenText
			// 
			this.PrinterTokenText.Location = new System.Drawing.Point(124, 25);
			this.PrinterTokenText.Name = "PrinterTokenText";
			this.PrinterTokenText.Size = new System.Drawing.Size(220, 21);
			this.PrinterTokenText.TabIndex = 5;
			// 
			// PrinterTokenLabel
			// 
			this.PrinterTokenLabel.AutoSize = true;
			this.PrinterTokenLabel.Location = new System.Drawing.Point(62, 25);
			this.PrinterTokenLabel.Name = "PrinterTokenLabel";
			this.PrinterTokenLabel.Size = new System.Drawing.Size(35, 12);
			this.PrinterTokenLabel.TabIndex = 4;
			this.PrinterTokenLabel.Text = "Token";
			// 
			// tabPage6
			// 
			this.tabPage6.Controls.Add(this.groupBox1);
			this.tabPage6.Location = new System.Drawing.Point(4, 21);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(406, 242);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.Text = "Filter token";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.FilterRulelistView);
			this.groupBox1.Controls.Add(this.FilterRuleButton);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.FilterRuleText);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(8, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(390, 230);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Filter token";
			// 
			// FilterRulelistView
			// 
			this.FilterRulelistView.CheckBoxes = true;
			this.FilterRulelistView.Location = new System.Drawing.Point(24, 66);
			this.FilterRulelistView.Name = "FilterRulelistView";
			this.FilterRulelistView.Size = new System.Drawing.Size(345, 121);
			this.FilterRulelistView.TabIndex = 5;
			this.FilterRulelistView.UseCompatibleStateImageBehavior = false;
			this.FilterRulelistView.View = System.Windows.Forms.View.List;
			// 
			// FilterRuleButton
			// 
			this.FilterRuleButton.Location = new System.Drawing.Point(287, 22);
			this.FilterRuleButton.Name = "FilterRuleButton";
			this.FilterRuleButton.Size = new System.Drawing.Size(83, 34);
			this.FilterRuleButton.TabIndex = 4;
			this.FilterRuleButton.Text = "Add";
			this.FilterRuleButton.UseVisualStyleBackColor = true;
			this.FilterRuleButton.Click += new System.EventHandler(this.FilterRuleButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(22, 192);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(343, 31);
			this.label4.TabIndex = 2;
			this.label4.Text = "if the token is found anywhere ,execute  the current Mode";
			// 
			// FilterRuleText
			// 
			this.FilterRuleText.Location = new System.Drawing.Point(24, 35);
			this.FilterRuleText.Name = "FilterRuleText";
			this.FilterRuleText.Size = new System.Drawing.Size(212, 21);
			this.FilterRuleText.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(22, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "Rule";
			// 
			// RecRuleEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 310);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.DelButton);
			this.Controls.Add(this.OKButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecRuleEditForm";
			this.ShowInTaskbar = false;
			this.Text = "Recognition rule edit";
			this.Load += new System.EventHandler(this.RecRuleEditForm_Load);
			this.RuleGroupBox.ResumeLayout(false);
			this.RuleGroupBox.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			this.tabPage6.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
