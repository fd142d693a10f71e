using System;
using System.IO;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// The layout editor for invoice models. It shows the sample invoice and lets the user set the
    /// recognition rules (RecRuleEditForm), the place of the signature (FilterRuleForm), the E-text
    /// layout (ETextSettingForm) and the model's name (NewModuleForm), and saves the model beside
    /// the program as name.mod (the sample text), Rname.xml (the rules) and Fname.xml (the E-text).
    /// With Adjust set, gInvoice.InvoicePath is an existing name.mod: its rules and E-text are
    /// loaded and saved again under the same name. In training, the sample invoice is removed from
    /// the invoice folder when the window closes, so the next training pass does not open it again.
    /// </summary>
    public class ModelCreate : CommForm
    {
        public FmuDriver fmuDriver;
        public FMUMainForm MyMainForm;
        public bool Adjust = false;
        public Invoice gInvoice;
        /// <summary>
        /// A field, not a property: ETextSettingForm assigns to its members through Owner.
        /// </summary>
        public EText gEText;

        /// <summary>
        /// The language keys of the rule names, in the order of the rule codes 110 to 115.
        /// </summary>
        private static readonly string[] RuleNames = new string[] { "Findtoken", "FindTotal", "FindGST", "CONNECTTOESD", "InvoicePrinter", "FilterModeOption" };

        private System.ComponentModel.IContainer components = null;
        private TextBox InvoiceTextBox;
        private Panel RightPanel;
        private GroupBox RuleGroupBox;
        private ListView RuleListView;
        private ColumnHeader RuleColumn;
        private ColumnHeader ValueColumn;
        private ComboBox RuleComboBox;
        private Button AddButton;
        private Button ModifyButton;
        private Button FilterButton;
        private Button ETextButton;
        private Button PreviewButton;
        private Button SaveButton;

        public ModelCreate()
        {
            this.InitializeComponent();
            this.Read_Resource();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("ModelCreate");
            this.RuleGroupBox.Text = mylanguage.GetString("RecognitionRules");
            this.RuleColumn.Text = mylanguage.GetString("RecognitionRules");
            this.ValueColumn.Text = mylanguage.GetString("Rule");
            this.AddButton.Text = mylanguage.GetString("Add");
            this.ModifyButton.Text = mylanguage.GetString("Modify");
            this.FilterButton.Text = mylanguage.GetString("FilteringRules");
            this.ETextButton.Text = mylanguage.GetString("ETextSetting");
            this.PreviewButton.Text = mylanguage.GetString("Preview");
            this.SaveButton.Text = mylanguage.GetString("SaveMode");
            foreach (string key in RuleNames)
            {
                this.RuleComboBox.Items.Add(mylanguage.GetString(key));
            }
            this.RuleComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The model's name as FMUMainForm.Load_ListBox lists it: the file name of InvoicePath cut
        /// at its first dot.
        /// </summary>
        private string Get_ModelName()
        {
            string[] parts = this.gInvoice.InvoicePath.Split('\\');
            return parts[parts.Length - 1].Split('.')[0];
        }

        /// <summary>
        /// Shows the sample text. With Adjust, the rules are read from Rname.xml in their saved
        /// order and the E-text from Fname.xml.
        /// </summary>
        private void ModelCreate_Load(object sender, EventArgs e)
        {
            this.InvoiceTextBox.Text = this.gInvoice.InvoiceNote;
            if (this.Adjust)
            {
                string sName = this.Get_ModelName();
                this.Text = mylanguage.GetString("Adjust") + " - " + sName;
                LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + "\\R" + sName + ".xml");
                int count = profile.GetValue("Rule", "Count", 0);
                for (int i = 1; i <= count; i++)
                {
                    this.Set_Rule(null, profile.GetValue("Rule", "Rule_" + i, ""), profile.GetValue("Rule", "RuleValue_" + i, ""), "Add");
                }
                this.gEText = SysFun.Fetch_EText(sName);
            }
        }

        /// <summary>
        /// Applies what RecRuleEditForm returned: "Add" sets the rule's value, or adds a new rule
        /// when item is null; "Del" removes the rule; an empty operation (cancelled) changes
        /// nothing. Each list item holds the rule code in Tag and the value in its second column.
        /// </summary>
        internal void Set_Rule(ListViewItem item, string sRule, string sRuleValue, string sOperation)
        {
            if (sOperation == "Add")
            {
                if (item == null)
                {
                    item = new ListViewItem(mylanguage.GetString(RuleNames[Convert.ToInt32(sRule) - 110]));
                    item.Tag = sRule;
                    item.SubItems.Add(sRuleValue);
                    this.RuleListView.Items.Add(item);
                }
                else
                {
                    item.SubItems[1].Text = sRuleValue;
                }
            }
            else if (sOperation == "Del")
            {
                this.RuleListView.Items.Remove(item);
            }
        }

        /// <summary>
        /// Opens RecRuleEditForm on one rule; item is null for a new rule, which starts empty.
        /// </summary>
        private void Edit_Rule(ListViewItem item, string sRule)
        {
            RecRuleEditForm form = new RecRuleEditForm();
            form.Rule = sRule;
            form.RuleValue = (item == null) ? "" : item.SubItems[1].Text;
            form.ShowDialog();
            this.Set_Rule(item, sRule, form.RuleValue, form.Operation);
            form.Dispose();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            this.Edit_Rule(null, (110 + this.RuleComboBox.SelectedIndex).ToString());
        }

        private void ModifyButton_Click(object sender, EventArgs e)
        {
            if (this.RuleListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = this.RuleListView.SelectedItems[0];
            this.Edit_Rule(item, (string)item.Tag);
        }

        /// <summary>
        /// The chosen filtering rule (0 drop token, 1 signature after the document, 2 signature
        /// between) is kept as the invoice's SignType, which the preview follows.
        /// </summary>
        private void FilterButton_Click(object sender, EventArgs e)
        {
            FilterRuleForm form = new FilterRuleForm();
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.gInvoice.SignType = form.myListBox.SelectedIndex;
            }
            form.Dispose();
        }

        /// <summary>
        /// ETextSettingForm reads and writes gEText through its Owner, so it is shown owned by
        /// this window.
        /// </summary>
        private void ETextButton_Click(object sender, EventArgs e)
        {
            ETextSettingForm form = new ETextSettingForm();
            form.ShowDialog(this);
            form.Dispose();
        }

        /// <summary>
        /// Previews the sample as printed with the invoice font, with a stand-in signature of 40
        /// 'X' (as the demo signs): after the last line of the document when SignType is 1,
        /// otherwise on the last row of the last page as PreviewSign places it. The shared
        /// signature state is restored afterwards.
        /// </summary>
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            bool bHasNotSign = SysParam.HasNotSign;
            string sSign = SysParam.Sign;
            SysParam.Sign = "".PadRight(40, 'X');
            PreviewSign preview = new PreviewSign();
            preview.PrintFont = this.fmuDriver.InvoiceFont1;
            if (this.gInvoice.SignType == 1)
            {
                preview.Note = this.gInvoice.InvoiceNote + "\r\n" + SysParam.Sign;
                SysParam.HasNotSign = false;
            }
            else
            {
                preview.Note = this.gInvoice.InvoiceNote;
                SysParam.HasNotSign = true;
            }
            preview.Text = mylanguage.GetString("PreviewSignature");
            preview.ShowDialog();
            preview.Dispose();
            SysParam.HasNotSign = bHasNotSign;
            SysParam.Sign = sSign;
        }

        /// <summary>
        /// With Adjust the model keeps its name; otherwise NewModuleForm asks for it, and a
        /// cancelled name saves nothing. The window closes once the model is saved.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            string sName;
            if (this.Adjust)
            {
                sName = this.Get_ModelName();
            }
            else
            {
                NewModuleForm form = new NewModuleForm();
                form.ShowDialog();
                string sReturn = form.Return;
                sName = form.FileName;
                form.Dispose();
                if (sReturn != "OK")
                {
                    return;
                }
                sName = sName.Trim();
            }
            this.Save_Model(sName);
            this.Close();
        }

        /// <summary>
        /// Writes the model's files as SysFun.Fetch_RegRule and Fetch_EText read them. The .mod
        /// (the sample text, in the encoding the invoice was taken with) is written only for a new
        /// model: an adjusted model keeps its .mod as it is.
        /// </summary>
        private void Save_Model(string sName)
        {
            string sPath = SysFun.getAppCurr();
            if (!this.Adjust)
            {
                SysFun.CreateEncodingText(this.gInvoice.InvoiceNote, sPath + "\\" + sName + ".mod", this.gInvoice.DefaultEncoding);
            }
            LorvaTia.SysProfile.Profile rule = new LorvaTia.SysProfile.Xml(sPath + "\\R" + sName + ".xml");
            rule.SetValue("Rule", "Count", this.RuleListView.Items.Count);
            for (int i = 1; i <= this.RuleListView.Items.Count; i++)
            {
                ListViewItem item = this.RuleListView.Items[i - 1];
                rule.SetValue("Rule", "Rule_" + i, item.Tag);
                rule.SetValue("Rule", "RuleValue_" + i, item.SubItems[1].Text);
            }
            LorvaTia.SysProfile.Profile etext = new LorvaTia.SysProfile.Xml(sPath + "\\F" + sName + ".xml");
            etext.SetValue("EText", "Editortaxcode", this.gEText.Editortaxcode);
            etext.SetValue("EText", "ReceiverTaxcode", this.gEText.ReceiverTaxcode);
            etext.SetValue("EText", "SerialnumberESD", this.gEText.SerialnumberESD);
            etext.SetValue("EText", "CardNumberReceiptCollection", this.gEText.CardNumberReceiptCollection);
            etext.SetValue("EText", "Datetime", this.gEText.Datetime);
            etext.SetValue("EText", "Dailysignaturecounter", this.gEText.Dailysignaturecounter);
            etext.SetValue("EText", "Progressivesignaturecounter", this.gEText.Progressivesignaturecounter);
            etext.SetValue("EText", "TypeofDocument", this.gEText.TypeofDocument);
            etext.SetValue("EText", "Numberofstamp", this.gEText.Numberofstamp);
            etext.SetValue("EText", "Numberofdocument", this.gEText.Numberofdocument);
            etext.SetValue("EText", "NETA", this.gEText.NETA);
            etext.SetValue("EText", "NETB", this.gEText.NETB);
            etext.SetValue("EText", "NETC", this.gEText.NETC);
            etext.SetValue("EText", "NETD", this.gEText.NETD);
            etext.SetValue("EText", "NETE", this.gEText.NETE);
            etext.SetValue("EText", "TAXA", this.gEText.TAXA);
            etext.SetValue("EText", "TAXB", this.gEText.TAXB);
            etext.SetValue("EText", "TAXC", this.gEText.TAXC);
            etext.SetValue("EText", "TAXD", this.gEText.TAXD);
            etext.SetValue("EText", "SIGNATURE", this.gEText.SIGNATURE);
        }

        /// <summary>
        /// In training the sample invoice is deleted from the invoice folder, saved or not: a
        /// saved model keeps its text in the .mod, and a sample left in the folder would open this
        /// window again on the next pass.
        /// </summary>
        private void ModelCreate_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!this.Adjust)
            {
                File.Delete(this.gInvoice.InvoicePath);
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

        private void InitializeComponent()
        {
            this.InvoiceTextBox = new System.Windows.Forms.TextBox();
            this.RightPanel = new System.Windows.Forms.Panel();
            this.RuleGroupBox = new System.Windows.Forms.GroupBox();
            this.RuleListView = new System.Windows.Forms.ListView();
            this.RuleColumn = new System.Windows.Forms.ColumnHeader();
            this.ValueColumn = new System.Windows.Forms.ColumnHeader();
            this.RuleComboBox = new System.Windows.Forms.ComboBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.ModifyButton = new System.Windows.Forms.Button();
            this.FilterButton = new System.Windows.Forms.Button();
            this.ETextButton = new System.Windows.Forms.Button();
            this.PreviewButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.RightPanel.SuspendLayout();
            this.RuleGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // InvoiceTextBox
            // 
            this.InvoiceTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InvoiceTextBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.InvoiceTextBox.Location = new System.Drawing.Point(0, 0);
            this.InvoiceTextBox.Multiline = true;
            this.InvoiceTextBox.Name = "InvoiceTextBox";
            this.InvoiceTextBox.ReadOnly = true;
            this.InvoiceTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.InvoiceTextBox.Size = new System.Drawing.Size(480, 560);
            this.InvoiceTextBox.TabIndex = 0;
            this.InvoiceTextBox.WordWrap = false;
            // 
            // RightPanel
            // 
            this.RightPanel.Controls.Add(this.RuleGroupBox);
            this.RightPanel.Controls.Add(this.FilterButton);
            this.RightPanel.Controls.Add(this.ETextButton);
            this.RightPanel.Controls.Add(this.PreviewButton);
            this.RightPanel.Controls.Add(this.SaveButton);
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightPanel.Location = new System.Drawing.Point(480, 0);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.Size = new System.Drawing.Size(320, 560);
            this.RightPanel.TabIndex = 1;
            // 
            // RuleGroupBox
            // 
            this.RuleGroupBox.Controls.Add(this.RuleListView);
            this.RuleGroupBox.Controls.Add(this.RuleComboBox);
            this.RuleGroupBox.Controls.Add(this.AddButton);
            this.RuleGroupBox.Controls.Add(this.ModifyButton);
            this.RuleGroupBox.Location = new System.Drawing.Point(6, 6);
            this.RuleGroupBox.Name = "RuleGroupBox";
            this.RuleGroupBox.Size = new System.Drawing.Size(308, 360);
            this.RuleGroupBox.TabIndex = 0;
            this.RuleGroupBox.TabStop = false;
            this.RuleGroupBox.Text = "Recognition Rules";
            // 
            // RuleListView
            // 
            this.RuleListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.RuleColumn, this.ValueColumn });
            this.RuleListView.FullRowSelect = true;
            this.RuleListView.HideSelection = false;
            this.RuleListView.Location = new System.Drawing.Point(6, 20);
            this.RuleListView.MultiSelect = false;
            this.RuleListView.Name = "RuleListView";
            this.RuleListView.Size = new System.Drawing.Size(296, 270);
            this.RuleListView.TabIndex = 0;
            this.RuleListView.UseCompatibleStateImageBehavior = false;
            this.RuleListView.View = System.Windows.Forms.View.Details;
            this.RuleListView.DoubleClick += new System.EventHandler(this.ModifyButton_Click);
            // 
            // RuleColumn
            // 
            this.RuleColumn.Text = "Recognition Rules";
            this.RuleColumn.Width = 120;
            // 
            // ValueColumn
            // 
            this.ValueColumn.Text = "Rule";
            this.ValueColumn.Width = 170;
            // 
            // RuleComboBox
            // 
            this.RuleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RuleComboBox.Location = new System.Drawing.Point(6, 298);
            this.RuleComboBox.Name = "RuleComboBox";
            this.RuleComboBox.Size = new System.Drawing.Size(180, 20);
            this.RuleComboBox.TabIndex = 1;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(192, 296);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(110, 23);
            this.AddButton.TabIndex = 2;
            this.AddButton.Text = "Add";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ModifyButton
            // 
            this.ModifyButton.Location = new System.Drawing.Point(192, 326);
            this.ModifyButton.Name = "ModifyButton";
            this.ModifyButton.Size = new System.Drawing.Size(110, 23);
            this.ModifyButton.TabIndex = 3;
            this.ModifyButton.Text = "Modify";
            this.ModifyButton.UseVisualStyleBackColor = true;
            this.ModifyButton.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // FilterButton
            // 
            this.FilterButton.Location = new System.Drawing.Point(12, 376);
            this.FilterButton.Name = "FilterButton";
            this.FilterButton.Size = new System.Drawing.Size(296, 30);
            this.FilterButton.TabIndex = 1;
            this.FilterButton.Text = "Filtering Rules";
            this.FilterButton.UseVisualStyleBackColor = true;
            this.FilterButton.Click += new System.EventHandler(this.FilterButton_Click);
            // 
            // ETextButton
            // 
            this.ETextButton.Location = new System.Drawing.Point(12, 412);
            this.ETextButton.Name = "ETextButton";
            this.ETextButton.Size = new System.Drawing.Size(296, 30);
            this.ETextButton.TabIndex = 2;
            this.ETextButton.Text = "E-Text Setting";
            this.ETextButton.UseVisualStyleBackColor = true;
            this.ETextButton.Click += new System.EventHandler(this.ETextButton_Click);
            // 
            // PreviewButton
            // 
            this.PreviewButton.Location = new System.Drawing.Point(12, 448);
            this.PreviewButton.Name = "PreviewButton";
            this.PreviewButton.Size = new System.Drawing.Size(296, 30);
            this.PreviewButton.TabIndex = 3;
            this.PreviewButton.Text = "Preview";
            this.PreviewButton.UseVisualStyleBackColor = true;
            this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(12, 484);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(296, 30);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "Save Mode";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ModelCreate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.InvoiceTextBox);
            this.Controls.Add(this.RightPanel);
            this.Name = "ModelCreate";
            this.Text = "ModelCreate";
            this.Load += new System.EventHandler(this.ModelCreate_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ModelCreate_FormClosed);
            this.RightPanel.ResumeLayout(false);
            this.RuleGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
