/*
 * A settings dialog that edits the ten slot groups and the general entries of the "SysConfig"
 * section of one XML profile. One set of controls serves every slot. Switching the selector stores
 * the shown slot's controls into an in-memory dictionary, then refills the controls from that
 * dictionary or, for entries not touched yet, from the file. Two count spinners decide how many
 * signature-device rows and copy controls exist, and each row added reads its saved values through
 * the same lookup. OK stores the shown slot, checks the folders of the slots in use and jumps to
 * the first failing slot, or writes the dictionary and the general entries; Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using LorvaTia.SysProfile;

namespace LorvaTia
{
    /// <summary>
    /// Parameter setup of the ten FMU slots and of the general settings in SysConfig.xml beside
    /// the program. The slot selector shows one slot at a time; the values of every slot shown are
    /// kept until OK, which checks the folders of each slot in use, writes the settings under the
    /// names that Program.Main and FMUMainForm.Fetch_FmuDriver read, and sets bOk. The caller then
    /// restarts the program, so the new settings are read at its start.
    /// </summary>
    public class ParamSetup : CommForm
    {
        /// <summary>
        /// True once the user confirmed and the settings were saved.
        /// </summary>
        public bool bOk = false;
        private IContainer components = null;
        /// <summary>
        /// The profile over SysConfig.xml beside the program, created in ParamSetup_Load. Every
        /// Get_Value that misses gValues, and every write in Save_Param, goes through it, so none
        /// of them may run before the form has loaded.
        /// </summary>
        private Profile gProfile;
        /// <summary>
        /// Values of the slots shown so far, keyed by the entry name ("Fmu2_Printer1"). Entries of
        /// slots not shown yet are read from the file, and only these entries are written on OK.
        /// </summary>
        private Dictionary<string, object> gValues = new Dictionary<string, object>();
        /// <summary>
        /// The slot whose values the controls hold; 0 before the first slot is shown.
        /// </summary>
        private int giSlot = 0;
        /// <summary>
        /// The installed printers, handed to each copy's printer list.
        /// </summary>
        private ComboBox gPrinters = new ComboBox();
        /// <summary>
        /// Font of each printer group (index k: 0 for Printer1, 1 for Printer2) for the slot shown.
        /// Load_Slot fills these three arrays from the entries and FontButton_Click changes them.
        /// Store_Slot turns them back into a name, a size as text and four style flags.
        /// </summary>
        private string[] gFontName = new string[2];
        private float[] gFontSize = new float[2];
        private FontStyle[] gFontStyle = new FontStyle[2];

        /// <summary>
        /// Controls shared by all ten slots; only giSlot tells which slot they currently hold.
        /// </summary>
        private Label SlotLabel;
        private ComboBox SlotComboBox;
        private GroupBox SlotGroupBox;
        private Label InvoiceLabel;
        private TextBox InvoiceText;
        private Button ModifyButton0;
        private Label InvoiceNameLabel;
        private TextBox InvoiceNameText;
        private Label RequestLabel;
        private TextBox RequestText;
        private Button ModifyButton1;
        private Label RequestNameLabel;
        private TextBox RequestNameText;
        private Label AnswerLabel;
        private TextBox AnswerText;
        private Button ModifyButton2;
        private Label AnswerNameLabel;
        private TextBox AnswerNameText;
        private Label ModeLabel;
        private ComboBox ModeComboBox;
        private CheckBox WaterMarkCheckBox;
        private Label EsdLabel;
        private NumericUpDown EsdNumeric;
        private DataGridView EsdDataGridView;
        private DataGridViewComboBoxColumn TypeColumn;
        private DataGridViewTextBoxColumn InterfaceColumn;
        /// <summary>
        /// Per-printer controls are two-element arrays indexed like the font arrays;
        /// Init_PrinterGroup creates element k of each.
        /// </summary>
        private GroupBox[] PrinterGroupBox = new GroupBox[2];
        private Label[] PrinterLabel = new Label[2];
        private ComboBox[] PrinterComboBox = new ComboBox[2];
        private Label[] PortLabel = new Label[2];
        private TextBox[] PortText = new TextBox[2];
        private Label[] BaudLabel = new Label[2];
        private ComboBox[] BaudComboBox = new ComboBox[2];
        private Label[] IPLabel = new Label[2];
        private TextBox[] IPText = new TextBox[2];
        private CheckBox[] CutCheckBox = new CheckBox[2];
        private Label[] LinesLabel = new Label[2];
        private RadioButton[] Lines1Radio = new RadioButton[2];
        private RadioButton[] Lines2Radio = new RadioButton[2];
        private RadioButton[] Lines4Radio = new RadioButton[2];
        private CheckBox[] PrintToFileCheckBox = new CheckBox[2];
        private TextBox[] PrintToFileText = new TextBox[2];
        private Button[] PrintToFileButton = new Button[2];
        private Button[] FontButton = new Button[2];
        private Label[] FontLabel = new Label[2];
        private CheckBox CopiesCheckBox;
        private Label CopiesLabel;
        private NumericUpDown CopiesNumeric;
        private FlowLayoutPanel CopiesPanel;
        /// <summary>
        /// The general controls map one to one to the entries read in ParamSetup_Load and written
        /// in Save_Param; they do not change with the slot.
        /// </summary>
        private GroupBox GeneralGroupBox;
        private Label IntervalLabel;
        private NumericUpDown IntervalNumeric;
        private Label SecondsLabel;
        private Label LeftLabel;
        private NumericUpDown LeftNumeric;
        private Label TopLabel;
        private NumericUpDown TopNumeric;
        private Label ActiveModeLabel;
        private ComboBox ActiveModeComboBox;
        private Label EncodingLabel;
        private NumericUpDown EncodingNumeric;
        private CheckBox EnableInvoiceCheckBox;
        private CheckBox AsTxtCheckBox;
        private CheckBox CreateETextCheckBox;
        private CheckBox MultiInvoicesCheckBox;
        private Label MultiInvoicesLabel;
        private TextBox MultiInvoicesText;
        private Label ReceiversLabel;
        private TextBox ReceiversText;
        private Label SentEmailLabel;
        private TextBox SentEmailText;
        private Label AccountLabel;
        private TextBox AccountText;
        private Label PasswordLabel;
        private TextBox PasswordText;
        private Label SmtpLabel;
        private TextBox SmtpText;
        private Label SubjectLabel;
        private TextBox SubjectText;
        private Label BodyLabel;
        private TextBox BodyText;
        private Button PrinterSettingButton;
        private Button InitFileButton;
        private Button SaveButton;
        private Button ExitButton;

        public ParamSetup()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which fills the printer arrays that this indexes;
            // it replaces the designer texts with localized ones. Settings are read later, in
            // ParamSetup_Load.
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

        /// <summary>
        /// Builds the layout: the slot selector, the slot group whose controls every slot shares,
        /// the general group to its right and the four buttons. Each folder's Modify button holds
        /// its TextBox in Tag and each Text Style button holds its group index; the shared click
        /// handlers read these back.
        /// </summary>
        private void InitializeComponent()
        {
            this.SlotLabel = new Label();
            this.SlotComboBox = new ComboBox();
            this.SlotGroupBox = new GroupBox();
            this.InvoiceLabel = new Label();
            this.InvoiceText = new TextBox();
            this.ModifyButton0 = new Button();
            this.InvoiceNameLabel = new Label();
            this.InvoiceNameText = new TextBox();
            this.RequestLabel = new Label();
            this.RequestText = new TextBox();
            this.ModifyButton1 = new Button();
            this.RequestNameLabel = new Label();
            this.RequestNameText = new TextBox();
            this.AnswerLabel = new Label();
            this.AnswerText = new TextBox();
            this.ModifyButton2 = new Button();
            this.AnswerNameLabel = new Label();
            this.AnswerNameText = new TextBox();
            this.ModeLabel = new Label();
            this.ModeComboBox = new ComboBox();
            this.WaterMarkCheckBox = new CheckBox();
            this.EsdLabel = new Label();
            this.EsdNumeric = new NumericUpDown();
            this.EsdDataGridView = new DataGridView();
            this.TypeColumn = new DataGridViewComboBoxColumn();
            this.InterfaceColumn = new DataGridViewTextBoxColumn();
            this.CopiesCheckBox = new CheckBox();
            this.CopiesLabel = new Label();
            this.CopiesNumeric = new NumericUpDown();
            this.CopiesPanel = new FlowLayoutPanel();
            this.GeneralGroupBox = new GroupBox();
            this.IntervalLabel = new Label();
            this.IntervalNumeric = new NumericUpDown();
            this.SecondsLabel = new Label();
            this.LeftLabel = new Label();
            this.LeftNumeric = new NumericUpDown();
            this.TopLabel = new Label();
            this.TopNumeric = new NumericUpDown();
            this.ActiveModeLabel = new Label();
            this.ActiveModeComboBox = new ComboBox();
            this.EncodingLabel = new Label();
            this.EncodingNumeric = new NumericUpDown();
            this.EnableInvoiceCheckBox = new CheckBox();
            this.AsTxtCheckBox = new CheckBox();
            this.CreateETextCheckBox = new CheckBox();
            this.MultiInvoicesCheckBox = new CheckBox();
            this.MultiInvoicesLabel = new Label();
            this.MultiInvoicesText = new TextBox();
            this.ReceiversLabel = new Label();
            this.ReceiversText = new TextBox();
            this.SentEmailLabel = new Label();
            this.SentEmailText = new TextBox();
            this.AccountLabel = new Label();
            this.AccountText = new TextBox();
            this.PasswordLabel = new Label();
            this.PasswordText = new TextBox();
            this.SmtpLabel = new Label();
            this.SmtpText = new TextBox();
            this.SubjectLabel = new Label();
            this.SubjectText = new TextBox();
            this.BodyLabel = new Label();
            this.BodyText = new TextBox();
            this.PrinterSettingButton = new Button();
            this.InitFileButton = new Button();
            this.SaveButton = new Button();
            this.ExitButton = new Button();
            ((ISupportInitialize)(this.EsdNumeric)).BeginInit();
            ((ISupportInitialize)(this.EsdDataGridView)).BeginInit();
            ((ISupportInitialize)(this.CopiesNumeric)).BeginInit();
            ((ISupportInitialize)(this.IntervalNumeric)).BeginInit();
            ((ISupportInitialize)(this.LeftNumeric)).BeginInit();
            ((ISupportInitialize)(this.TopNumeric)).BeginInit();
            ((ISupportInitialize)(this.EncodingNumeric)).BeginInit();
            this.SlotGroupBox.SuspendLayout();
            this.GeneralGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SlotLabel
            // 
            this.SlotLabel.AutoSize = true;
            this.SlotLabel.Location = new Point(12, 15);
            this.SlotLabel.Name = "SlotLabel";
            this.SlotLabel.Text = "ESD";
            // 
            // SlotComboBox
            // 
            this.SlotComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SlotComboBox.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            this.SlotComboBox.Location = new Point(142, 12);
            this.SlotComboBox.Name = "SlotComboBox";
            this.SlotComboBox.Size = new Size(60, 20);
            this.SlotComboBox.TabIndex = 0;
            this.SlotComboBox.SelectedIndexChanged += new EventHandler(this.SlotComboBox_SelectedIndexChanged);
            // 
            // InvoiceLabel
            // 
            this.InvoiceLabel.AutoSize = true;
            this.InvoiceLabel.Location = new Point(10, 23);
            this.InvoiceLabel.Name = "InvoiceLabel";
            this.InvoiceLabel.Text = "Invoice Folder";
            // 
            // InvoiceText
            // 
            this.InvoiceText.Location = new Point(130, 20);
            this.InvoiceText.Name = "InvoiceText";
            this.InvoiceText.Size = new Size(250, 21);
            this.InvoiceText.TabIndex = 0;
            // 
            // ModifyButton0
            // 
            this.ModifyButton0.Location = new Point(385, 19);
            this.ModifyButton0.Name = "ModifyButton0";
            this.ModifyButton0.Size = new Size(60, 23);
            this.ModifyButton0.TabIndex = 1;
            this.ModifyButton0.Tag = this.InvoiceText;
            this.ModifyButton0.Text = "Modify";
            this.ModifyButton0.UseVisualStyleBackColor = true;
            this.ModifyButton0.Click += new EventHandler(this.ModifyButton_Click);
            // 
            // InvoiceNameLabel
            // 
            this.InvoiceNameLabel.AutoSize = true;
            this.InvoiceNameLabel.Location = new Point(455, 23);
            this.InvoiceNameLabel.Name = "InvoiceNameLabel";
            this.InvoiceNameLabel.Text = "File";
            // 
            // InvoiceNameText
            // 
            this.InvoiceNameText.Location = new Point(515, 20);
            this.InvoiceNameText.Name = "InvoiceNameText";
            this.InvoiceNameText.Size = new Size(75, 21);
            this.InvoiceNameText.TabIndex = 2;
            // 
            // RequestLabel
            // 
            this.RequestLabel.AutoSize = true;
            this.RequestLabel.Location = new Point(10, 51);
            this.RequestLabel.Name = "RequestLabel";
            this.RequestLabel.Text = "Requests In Folder";
            // 
            // RequestText
            // 
            this.RequestText.Location = new Point(130, 48);
            this.RequestText.Name = "RequestText";
            this.RequestText.Size = new Size(250, 21);
            this.RequestText.TabIndex = 3;
            // 
            // ModifyButton1
            // 
            this.ModifyButton1.Location = new Point(385, 47);
            this.ModifyButton1.Name = "ModifyButton1";
            this.ModifyButton1.Size = new Size(60, 23);
            this.ModifyButton1.TabIndex = 4;
            this.ModifyButton1.Tag = this.RequestText;
            this.ModifyButton1.Text = "Modify";
            this.ModifyButton1.UseVisualStyleBackColor = true;
            this.ModifyButton1.Click += new EventHandler(this.ModifyButton_Click);
            // 
            // RequestNameLabel
            // 
            this.RequestNameLabel.AutoSize = true;
            this.RequestNameLabel.Location = new Point(455, 51);
            this.RequestNameLabel.Name = "RequestNameLabel";
            this.RequestNameLabel.Text = "Request";
            // 
            // RequestNameText
            // 
            this.RequestNameText.Location = new Point(515, 48);
            this.RequestNameText.Name = "RequestNameText";
            this.RequestNameText.Size = new Size(75, 21);
            this.RequestNameText.TabIndex = 5;
            // 
            // AnswerLabel
            // 
            this.AnswerLabel.AutoSize = true;
            this.AnswerLabel.Location = new Point(10, 79);
            this.AnswerLabel.Name = "AnswerLabel";
            this.AnswerLabel.Text = "Answers In Folder";
            // 
            // AnswerText
            // 
            this.AnswerText.Location = new Point(130, 76);
            this.AnswerText.Name = "AnswerText";
            this.AnswerText.Size = new Size(250, 21);
            this.AnswerText.TabIndex = 6;
            // 
            // ModifyButton2
            // 
            this.ModifyButton2.Location = new Point(385, 75);
            this.ModifyButton2.Name = "ModifyButton2";
            this.ModifyButton2.Size = new Size(60, 23);
            this.ModifyButton2.TabIndex = 7;
            this.ModifyButton2.Tag = this.AnswerText;
            this.ModifyButton2.Text = "Modify";
            this.ModifyButton2.UseVisualStyleBackColor = true;
            this.ModifyButton2.Click += new EventHandler(this.ModifyButton_Click);
            // 
            // AnswerNameLabel
            // 
            this.AnswerNameLabel.AutoSize = true;
            this.AnswerNameLabel.Location = new Point(455, 79);
            this.AnswerNameLabel.Name = "AnswerNameLabel";
            this.AnswerNameLabel.Text = "Answer";
            // 
            // AnswerNameText
            // 
            this.AnswerNameText.Location = new Point(515, 76);
            this.AnswerNameText.Name = "AnswerNameText";
            this.AnswerNameText.Size = new Size(75, 21);
            this.AnswerNameText.TabIndex = 8;
            // 
            // ModeLabel
            // 
            this.ModeLabel.AutoSize = true;
            this.ModeLabel.Location = new Point(10, 107);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Text = "Signature Criteria";
            // 
            // ModeComboBox
            // 
            this.ModeComboBox.Location = new Point(130, 104);
            this.ModeComboBox.Name = "ModeComboBox";
            this.ModeComboBox.Size = new Size(250, 20);
            this.ModeComboBox.TabIndex = 9;
            // 
            // WaterMarkCheckBox
            // 
            this.WaterMarkCheckBox.AutoSize = true;
            this.WaterMarkCheckBox.Location = new Point(385, 106);
            this.WaterMarkCheckBox.Name = "WaterMarkCheckBox";
            this.WaterMarkCheckBox.TabIndex = 10;
            this.WaterMarkCheckBox.Text = "Print watermark";
            this.WaterMarkCheckBox.UseVisualStyleBackColor = true;
            // 
            // EsdLabel
            // 
            this.EsdLabel.AutoSize = true;
            this.EsdLabel.Location = new Point(10, 135);
            this.EsdLabel.Name = "EsdLabel";
            this.EsdLabel.Text = "ESD QTY";
            // 
            // EsdNumeric
            // 
            this.EsdNumeric.Location = new Point(130, 132);
            this.EsdNumeric.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.EsdNumeric.Name = "EsdNumeric";
            this.EsdNumeric.Size = new Size(60, 21);
            this.EsdNumeric.TabIndex = 11;
            this.EsdNumeric.ValueChanged += new EventHandler(this.EsdNumeric_ValueChanged);
            // 
            // TypeColumn
            // 
            this.TypeColumn.HeaderText = "Interface";
            this.TypeColumn.Name = "TypeColumn";
            this.TypeColumn.Width = 150;
            // 
            // InterfaceColumn
            // 
            this.InterfaceColumn.HeaderText = "ESD";
            this.InterfaceColumn.Name = "InterfaceColumn";
            this.InterfaceColumn.Width = 300;
            // 
            // EsdDataGridView
            // 
            this.EsdDataGridView.AllowUserToAddRows = false;
            this.EsdDataGridView.AllowUserToDeleteRows = false;
            this.EsdDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.EsdDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.TypeColumn,
            this.InterfaceColumn});
            this.EsdDataGridView.Location = new Point(10, 158);
            this.EsdDataGridView.Name = "EsdDataGridView";
            this.EsdDataGridView.RowTemplate.Height = 23;
            this.EsdDataGridView.Size = new Size(580, 90);
            this.EsdDataGridView.TabIndex = 12;
            // 
            // CopiesCheckBox
            // 
            this.CopiesCheckBox.AutoSize = true;
            this.CopiesCheckBox.Location = new Point(10, 476);
            this.CopiesCheckBox.Name = "CopiesCheckBox";
            this.CopiesCheckBox.TabIndex = 15;
            this.CopiesCheckBox.Text = "Enable print N copies";
            this.CopiesCheckBox.UseVisualStyleBackColor = true;
            // 
            // CopiesLabel
            // 
            this.CopiesLabel.AutoSize = true;
            this.CopiesLabel.Location = new Point(250, 477);
            this.CopiesLabel.Name = "CopiesLabel";
            this.CopiesLabel.Text = "Number of copies";
            // 
            // CopiesNumeric
            // 
            this.CopiesNumeric.Location = new Point(380, 474);
            this.CopiesNumeric.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.CopiesNumeric.Name = "CopiesNumeric";
            this.CopiesNumeric.Size = new Size(60, 21);
            this.CopiesNumeric.TabIndex = 16;
            this.CopiesNumeric.ValueChanged += new EventHandler(this.CopiesNumeric_ValueChanged);
            // 
            // CopiesPanel
            // 
            this.CopiesPanel.AutoScroll = true;
            this.CopiesPanel.BorderStyle = BorderStyle.FixedSingle;
            this.CopiesPanel.FlowDirection = FlowDirection.TopDown;
            this.CopiesPanel.Location = new Point(10, 502);
            this.CopiesPanel.Name = "CopiesPanel";
            this.CopiesPanel.Size = new Size(580, 140);
            this.CopiesPanel.TabIndex = 17;
            this.CopiesPanel.WrapContents = false;
            // 
            // SlotGroupBox
            // 
            this.SlotGroupBox.Controls.Add(this.InvoiceLabel);
            this.SlotGroupBox.Controls.Add(this.InvoiceText);
            this.SlotGroupBox.Controls.Add(this.ModifyButton0);
            this.SlotGroupBox.Controls.Add(this.InvoiceNameLabel);
            this.SlotGroupBox.Controls.Add(this.InvoiceNameText);
            this.SlotGroupBox.Controls.Add(this.RequestLabel);
            this.SlotGroupBox.Controls.Add(this.RequestText);
            this.SlotGroupBox.Controls.Add(this.ModifyButton1);
            this.SlotGroupBox.Controls.Add(this.RequestNameLabel);
            this.SlotGroupBox.Controls.Add(this.RequestNameText);
            this.SlotGroupBox.Controls.Add(this.AnswerLabel);
            this.SlotGroupBox.Controls.Add(this.AnswerText);
            this.SlotGroupBox.Controls.Add(this.ModifyButton2);
            this.SlotGroupBox.Controls.Add(this.AnswerNameLabel);
            this.SlotGroupBox.Controls.Add(this.AnswerNameText);
            this.SlotGroupBox.Controls.Add(this.ModeLabel);
            this.SlotGroupBox.Controls.Add(this.ModeComboBox);
            this.SlotGroupBox.Controls.Add(this.WaterMarkCheckBox);
            this.SlotGroupBox.Controls.Add(this.EsdLabel);
            this.SlotGroupBox.Controls.Add(this.EsdNumeric);
            this.SlotGroupBox.Controls.Add(this.EsdDataGridView);
            // Printer1 and Printer2 have the same fields, one group each.
            for (int k = 0; k < 2; k++)
            {
                this.Init_PrinterGroup(k);
                this.SlotGroupBox.Controls.Add(this.PrinterGroupBox[k]);
            }
            this.SlotGroupBox.Controls.Add(this.CopiesCheckBox);
            this.SlotGroupBox.Controls.Add(this.CopiesLabel);
            this.SlotGroupBox.Controls.Add(this.CopiesNumeric);
            this.SlotGroupBox.Controls.Add(this.CopiesPanel);
            this.SlotGroupBox.Location = new Point(12, 40);
            this.SlotGroupBox.Name = "SlotGroupBox";
            this.SlotGroupBox.Size = new Size(600, 652);
            this.SlotGroupBox.TabIndex = 1;
            this.SlotGroupBox.TabStop = false;
            // 
            // IntervalLabel
            // 
            this.IntervalLabel.AutoSize = true;
            this.IntervalLabel.Location = new Point(10, 23);
            this.IntervalLabel.Name = "IntervalLabel";
            this.IntervalLabel.Text = "Search interval";
            // 
            // IntervalNumeric
            // 
            this.IntervalNumeric.Location = new Point(130, 20);
            this.IntervalNumeric.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.IntervalNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.IntervalNumeric.Name = "IntervalNumeric";
            this.IntervalNumeric.Size = new Size(60, 21);
            this.IntervalNumeric.TabIndex = 0;
            this.IntervalNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // SecondsLabel
            // 
            this.SecondsLabel.AutoSize = true;
            this.SecondsLabel.Location = new Point(195, 23);
            this.SecondsLabel.Name = "SecondsLabel";
            this.SecondsLabel.Text = "seconds";
            // 
            // LeftLabel
            // 
            this.LeftLabel.AutoSize = true;
            this.LeftLabel.Location = new Point(10, 51);
            this.LeftLabel.Name = "LeftLabel";
            this.LeftLabel.Text = "Left";
            // 
            // LeftNumeric
            // 
            this.LeftNumeric.Location = new Point(130, 48);
            this.LeftNumeric.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.LeftNumeric.Name = "LeftNumeric";
            this.LeftNumeric.Size = new Size(60, 21);
            this.LeftNumeric.TabIndex = 1;
            // 
            // TopLabel
            // 
            this.TopLabel.AutoSize = true;
            this.TopLabel.Location = new Point(200, 51);
            this.TopLabel.Name = "TopLabel";
            this.TopLabel.Text = "Top";
            // 
            // TopNumeric
            // 
            this.TopNumeric.Location = new Point(245, 48);
            this.TopNumeric.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.TopNumeric.Name = "TopNumeric";
            this.TopNumeric.Size = new Size(65, 21);
            this.TopNumeric.TabIndex = 2;
            // 
            // ActiveModeLabel
            // 
            this.ActiveModeLabel.AutoSize = true;
            this.ActiveModeLabel.Location = new Point(10, 79);
            this.ActiveModeLabel.Name = "ActiveModeLabel";
            this.ActiveModeLabel.Text = "Active model";
            // 
            // ActiveModeComboBox
            // 
            this.ActiveModeComboBox.Location = new Point(130, 76);
            this.ActiveModeComboBox.Name = "ActiveModeComboBox";
            this.ActiveModeComboBox.Size = new Size(180, 20);
            this.ActiveModeComboBox.TabIndex = 3;
            // 
            // EncodingLabel
            // 
            this.EncodingLabel.AutoSize = true;
            this.EncodingLabel.Location = new Point(10, 107);
            this.EncodingLabel.Name = "EncodingLabel";
            this.EncodingLabel.Text = "Encoding mode";
            // 
            // EncodingNumeric
            // 
            this.EncodingNumeric.Location = new Point(130, 104);
            this.EncodingNumeric.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.EncodingNumeric.Name = "EncodingNumeric";
            this.EncodingNumeric.Size = new Size(60, 21);
            this.EncodingNumeric.TabIndex = 4;
            // 
            // EnableInvoiceCheckBox
            // 
            this.EnableInvoiceCheckBox.AutoSize = true;
            this.EnableInvoiceCheckBox.Location = new Point(10, 133);
            this.EnableInvoiceCheckBox.Name = "EnableInvoiceCheckBox";
            this.EnableInvoiceCheckBox.TabIndex = 5;
            this.EnableInvoiceCheckBox.Text = "Enable invoice 1";
            this.EnableInvoiceCheckBox.UseVisualStyleBackColor = true;
            // 
            // AsTxtCheckBox
            // 
            this.AsTxtCheckBox.AutoSize = true;
            this.AsTxtCheckBox.Location = new Point(10, 157);
            this.AsTxtCheckBox.Name = "AsTxtCheckBox";
            this.AsTxtCheckBox.TabIndex = 6;
            this.AsTxtCheckBox.Text = "Answers as text";
            this.AsTxtCheckBox.UseVisualStyleBackColor = true;
            // 
            // CreateETextCheckBox
            // 
            this.CreateETextCheckBox.AutoSize = true;
            this.CreateETextCheckBox.Location = new Point(10, 181);
            this.CreateETextCheckBox.Name = "CreateETextCheckBox";
            this.CreateETextCheckBox.TabIndex = 7;
            this.CreateETextCheckBox.Text = "Create E-text";
            this.CreateETextCheckBox.UseVisualStyleBackColor = true;
            // 
            // MultiInvoicesCheckBox
            // 
            this.MultiInvoicesCheckBox.AutoSize = true;
            this.MultiInvoicesCheckBox.Location = new Point(10, 205);
            this.MultiInvoicesCheckBox.Name = "MultiInvoicesCheckBox";
            this.MultiInvoicesCheckBox.TabIndex = 8;
            this.MultiInvoicesCheckBox.Text = "Enable Multi Invoices";
            this.MultiInvoicesCheckBox.UseVisualStyleBackColor = true;
            // 
            // MultiInvoicesLabel
            // 
            this.MultiInvoicesLabel.AutoSize = true;
            this.MultiInvoicesLabel.Location = new Point(10, 232);
            this.MultiInvoicesLabel.Name = "MultiInvoicesLabel";
            this.MultiInvoicesLabel.Text = "Multi Invoices";
            // 
            // MultiInvoicesText
            // 
            this.MultiInvoicesText.Location = new Point(130, 229);
            this.MultiInvoicesText.Name = "MultiInvoicesText";
            this.MultiInvoicesText.Size = new Size(180, 21);
            this.MultiInvoicesText.TabIndex = 9;
            // 
            // ReceiversLabel
            // 
            this.ReceiversLabel.AutoSize = true;
            this.ReceiversLabel.Location = new Point(10, 260);
            this.ReceiversLabel.Name = "ReceiversLabel";
            this.ReceiversLabel.Text = "Receivers";
            // 
            // ReceiversText
            // 
            this.ReceiversText.Location = new Point(130, 257);
            this.ReceiversText.Name = "ReceiversText";
            this.ReceiversText.Size = new Size(180, 21);
            this.ReceiversText.TabIndex = 10;
            // 
            // SentEmailLabel
            // 
            this.SentEmailLabel.AutoSize = true;
            this.SentEmailLabel.Location = new Point(10, 288);
            this.SentEmailLabel.Name = "SentEmailLabel";
            this.SentEmailLabel.Text = "Sender e-mail";
            // 
            // SentEmailText
            // 
            this.SentEmailText.Location = new Point(130, 285);
            this.SentEmailText.Name = "SentEmailText";
            this.SentEmailText.Size = new Size(180, 21);
            this.SentEmailText.TabIndex = 11;
            // 
            // AccountLabel
            // 
            this.AccountLabel.AutoSize = true;
            this.AccountLabel.Location = new Point(10, 316);
            this.AccountLabel.Name = "AccountLabel";
            this.AccountLabel.Text = "Account";
            // 
            // AccountText
            // 
            this.AccountText.Location = new Point(130, 313);
            this.AccountText.Name = "AccountText";
            this.AccountText.Size = new Size(180, 21);
            this.AccountText.TabIndex = 12;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Location = new Point(10, 344);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Text = "Pwd";
            // 
            // PasswordText
            // 
            this.PasswordText.Location = new Point(130, 341);
            this.PasswordText.Name = "PasswordText";
            this.PasswordText.PasswordChar = '*';
            this.PasswordText.Size = new Size(180, 21);
            this.PasswordText.TabIndex = 13;
            // 
            // SmtpLabel
            // 
            this.SmtpLabel.AutoSize = true;
            this.SmtpLabel.Location = new Point(10, 372);
            this.SmtpLabel.Name = "SmtpLabel";
            this.SmtpLabel.Text = "SMTP";
            // 
            // SmtpText
            // 
            this.SmtpText.Location = new Point(130, 369);
            this.SmtpText.Name = "SmtpText";
            this.SmtpText.Size = new Size(180, 21);
            this.SmtpText.TabIndex = 14;
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.AutoSize = true;
            this.SubjectLabel.Location = new Point(10, 400);
            this.SubjectLabel.Name = "SubjectLabel";
            this.SubjectLabel.Text = "Subject";
            // 
            // SubjectText
            // 
            this.SubjectText.Location = new Point(130, 397);
            this.SubjectText.Name = "SubjectText";
            this.SubjectText.Size = new Size(180, 21);
            this.SubjectText.TabIndex = 15;
            // 
            // BodyLabel
            // 
            this.BodyLabel.AutoSize = true;
            this.BodyLabel.Location = new Point(10, 428);
            this.BodyLabel.Name = "BodyLabel";
            this.BodyLabel.Text = "Body";
            // 
            // BodyText
            // 
            this.BodyText.Location = new Point(130, 425);
            this.BodyText.Multiline = true;
            this.BodyText.Name = "BodyText";
            this.BodyText.ScrollBars = ScrollBars.Vertical;
            this.BodyText.Size = new Size(180, 80);
            this.BodyText.TabIndex = 16;
            // 
            // GeneralGroupBox
            // 
            this.GeneralGroupBox.Controls.Add(this.IntervalLabel);
            this.GeneralGroupBox.Controls.Add(this.IntervalNumeric);
            this.GeneralGroupBox.Controls.Add(this.SecondsLabel);
            this.GeneralGroupBox.Controls.Add(this.LeftLabel);
            this.GeneralGroupBox.Controls.Add(this.LeftNumeric);
            this.GeneralGroupBox.Controls.Add(this.TopLabel);
            this.GeneralGroupBox.Controls.Add(this.TopNumeric);
            this.GeneralGroupBox.Controls.Add(this.ActiveModeLabel);
            this.GeneralGroupBox.Controls.Add(this.ActiveModeComboBox);
            this.GeneralGroupBox.Controls.Add(this.EncodingLabel);
            this.GeneralGroupBox.Controls.Add(this.EncodingNumeric);
            this.GeneralGroupBox.Controls.Add(this.EnableInvoiceCheckBox);
            this.GeneralGroupBox.Controls.Add(this.AsTxtCheckBox);
            this.GeneralGroupBox.Controls.Add(this.CreateETextCheckBox);
            this.GeneralGroupBox.Controls.Add(this.MultiInvoicesCheckBox);
            this.GeneralGroupBox.Controls.Add(this.MultiInvoicesLabel);
            this.GeneralGroupBox.Controls.Add(this.MultiInvoicesText);
            this.GeneralGroupBox.Controls.Add(this.ReceiversLabel);
            this.GeneralGroupBox.Controls.Add(this.ReceiversText);
            this.GeneralGroupBox.Controls.Add(this.SentEmailLabel);
            this.GeneralGroupBox.Controls.Add(this.SentEmailText);
            this.GeneralGroupBox.Controls.Add(this.AccountLabel);
            this.GeneralGroupBox.Controls.Add(this.AccountText);
            this.GeneralGroupBox.Controls.Add(this.PasswordLabel);
            this.GeneralGroupBox.Controls.Add(this.PasswordText);
            this.GeneralGroupBox.Controls.Add(this.SmtpLabel);
            this.GeneralGroupBox.Controls.Add(this.SmtpText);
            this.GeneralGroupBox.Controls.Add(this.SubjectLabel);
            this.GeneralGroupBox.Controls.Add(this.SubjectText);
            this.GeneralGroupBox.Controls.Add(this.BodyLabel);
            this.GeneralGroupBox.Controls.Add(this.BodyText);
            this.GeneralGroupBox.Location = new Point(624, 12);
            this.GeneralGroupBox.Name = "GeneralGroupBox";
            this.GeneralGroupBox.Size = new Size(324, 520);
            this.GeneralGroupBox.TabIndex = 2;
            this.GeneralGroupBox.TabStop = false;
            // 
            // PrinterSettingButton
            // 
            this.PrinterSettingButton.Location = new Point(636, 560);
            this.PrinterSettingButton.Name = "PrinterSettingButton";
            this.PrinterSettingButton.Size = new Size(140, 31);
            this.PrinterSettingButton.TabIndex = 3;
            this.PrinterSettingButton.Text = "Set printer";
            this.PrinterSettingButton.UseVisualStyleBackColor = true;
            this.PrinterSettingButton.Click += new EventHandler(this.PrinterSettingButton_Click);
            // 
            // InitFileButton
            // 
            this.InitFileButton.Location = new Point(796, 560);
            this.InitFileButton.Name = "InitFileButton";
            this.InitFileButton.Size = new Size(140, 31);
            this.InitFileButton.TabIndex = 4;
            this.InitFileButton.Text = "Setting";
            this.InitFileButton.UseVisualStyleBackColor = true;
            this.InitFileButton.Click += new EventHandler(this.InitFileButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new Point(636, 652);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(140, 31);
            this.SaveButton.TabIndex = 5;
            this.SaveButton.Text = "OK";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(796, 652);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(140, 31);
            this.ExitButton.TabIndex = 6;
            this.ExitButton.Text = "Cancel";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // ParamSetup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(960, 704);
            this.Controls.Add(this.SlotLabel);
            this.Controls.Add(this.SlotComboBox);
            this.Controls.Add(this.SlotGroupBox);
            this.Controls.Add(this.GeneralGroupBox);
            this.Controls.Add(this.PrinterSettingButton);
            this.Controls.Add(this.InitFileButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.ExitButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParamSetup";
            this.Text = "Param Setup";
            this.Load += new EventHandler(this.ParamSetup_Load);
            ((ISupportInitialize)(this.EsdNumeric)).EndInit();
            ((ISupportInitialize)(this.EsdDataGridView)).EndInit();
            ((ISupportInitialize)(this.CopiesNumeric)).EndInit();
            ((ISupportInitialize)(this.IntervalNumeric)).EndInit();
            ((ISupportInitialize)(this.LeftNumeric)).EndInit();
            ((ISupportInitialize)(this.TopNumeric)).EndInit();
            ((ISupportInitialize)(this.EncodingNumeric)).EndInit();
            this.SlotGroupBox.ResumeLayout(false);
            this.SlotGroupBox.PerformLayout();
            this.GeneralGroupBox.ResumeLayout(false);
            this.GeneralGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The group of Printer1 (k = 0) or Printer2 (k = 1): the printer (a printer by name, or a
        /// COM or NETWORK POS printer), the COM port and baud rate, the network address, the paper
        /// cut, the lines of the signature, printing to a file and the font.
        /// </summary>
        private void Init_PrinterGroup(int k)
        {
            // Element k of every per-printer array is created here; Read_Resource and Load_Slot
            // later index these arrays for k = 0 and 1, so this must run first.
            this.PrinterGroupBox[k] = new GroupBox();
            this.PrinterLabel[k] = new Label();
            this.PrinterComboBox[k] = new ComboBox();
            this.PortLabel[k] = new Label();
            this.PortText[k] = new TextBox();
            this.BaudLabel[k] = new Label();
            this.BaudComboBox[k] = new ComboBox();
            this.IPLabel[k] = new Label();
            this.IPText[k] = new TextBox();
            this.CutCheckBox[k] = new CheckBox();
            this.LinesLabel[k] = new Label();
            this.Lines1Radio[k] = new RadioButton();
            this.Lines2Radio[k] = new RadioButton();
            this.Lines4Radio[k] = new RadioButton();
            this.PrintToFileCheckBox[k] = new CheckBox();
            this.PrintToFileText[k] = new TextBox();
            this.PrintToFileButton[k] = new Button();
            this.FontButton[k] = new Button();
            this.FontLabel[k] = new Label();
            this.PrinterGroupBox[k].SuspendLayout();
            // 
            // PrinterLabel
            // 
            this.PrinterLabel[k].AutoSize = true;
            this.PrinterLabel[k].Location = new Point(8, 23);
            this.PrinterLabel[k].Text = "Printer";
            // 
            // PrinterComboBox
            // 
            this.PrinterComboBox[k].DropDownStyle = ComboBoxStyle.DropDownList;
            // A DropDownList lets only listed items be chosen, which is why Load_Slot adds a saved
            // name that is not in the list before selecting it.
            this.PrinterComboBox[k].DropDownWidth = 400;
            this.PrinterComboBox[k].Location = new Point(80, 20);
            this.PrinterComboBox[k].Size = new Size(195, 20);
            this.PrinterComboBox[k].TabIndex = 0;
            // 
            // PortLabel
            // 
            this.PortLabel[k].AutoSize = true;
            this.PortLabel[k].Location = new Point(8, 51);
            this.PortLabel[k].Text = "Port";
            // 
            // PortText
            // 
            this.PortText[k].Location = new Point(80, 48);
            this.PortText[k].Size = new Size(70, 21);
            this.PortText[k].TabIndex = 1;
            // 
            // BaudLabel
            // 
            this.BaudLabel[k].AutoSize = true;
            this.BaudLabel[k].Location = new Point(155, 51);
            this.BaudLabel[k].Text = "BaudRate";
            // 
            // BaudComboBox
            // 
            this.BaudComboBox[k].Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            // The listed rates are suggestions only: this box is not a drop-down list, so
            // Load_Slot can show any saved text and Store_Slot saves whatever is typed.
            this.BaudComboBox[k].Location = new Point(210, 48);
            this.BaudComboBox[k].Size = new Size(65, 20);
            this.BaudComboBox[k].TabIndex = 2;
            // 
            // IPLabel
            // 
            this.IPLabel[k].AutoSize = true;
            this.IPLabel[k].Location = new Point(8, 79);
            this.IPLabel[k].Text = "IP";
            // 
            // IPText
            // 
            this.IPText[k].Location = new Point(80, 76);
            this.IPText[k].Size = new Size(120, 21);
            this.IPText[k].TabIndex = 3;
            // 
            // CutCheckBox
            // 
            this.CutCheckBox[k].AutoSize = true;
            this.CutCheckBox[k].Location = new Point(205, 78);
            this.CutCheckBox[k].TabIndex = 4;
            this.CutCheckBox[k].Text = "Cut Paper";
            this.CutCheckBox[k].UseVisualStyleBackColor = true;
            // 
            // LinesLabel
            // 
            this.LinesLabel[k].AutoSize = true;
            this.LinesLabel[k].Location = new Point(8, 105);
            this.LinesLabel[k].Text = "LINES OF SIGNATURE";
            // 
            // Lines1Radio, Lines2Radio, Lines4Radio
            // 
            this.Lines1Radio[k].Location = new Point(8, 123);
            // The three radios have PrinterGroupBox[k] as their parent and no other radio is in
            // it, so checking one clears the other two.
            this.Lines1Radio[k].Size = new Size(85, 16);
            this.Lines1Radio[k].TabIndex = 5;
            this.Lines1Radio[k].Text = "1 line";
            this.Lines1Radio[k].UseVisualStyleBackColor = true;
            this.Lines2Radio[k].Location = new Point(95, 123);
            this.Lines2Radio[k].Size = new Size(85, 16);
            this.Lines2Radio[k].TabIndex = 6;
            this.Lines2Radio[k].Text = "2 lines";
            this.Lines2Radio[k].UseVisualStyleBackColor = true;
            this.Lines4Radio[k].Location = new Point(182, 123);
            this.Lines4Radio[k].Size = new Size(85, 16);
            this.Lines4Radio[k].TabIndex = 7;
            this.Lines4Radio[k].Text = "4 lines";
            this.Lines4Radio[k].UseVisualStyleBackColor = true;
            // 
            // PrintToFileCheckBox
            // 
            this.PrintToFileCheckBox[k].AutoSize = true;
            this.PrintToFileCheckBox[k].Location = new Point(8, 153);
            this.PrintToFileCheckBox[k].TabIndex = 8;
            this.PrintToFileCheckBox[k].Text = "Print To File";
            this.PrintToFileCheckBox[k].UseVisualStyleBackColor = true;
            // 
            // PrintToFileText
            // 
            this.PrintToFileText[k].Location = new Point(115, 151);
            this.PrintToFileText[k].Size = new Size(115, 21);
            this.PrintToFileText[k].TabIndex = 9;
            // 
            // PrintToFileButton
            // 
            this.PrintToFileButton[k].Location = new Point(233, 150);
            this.PrintToFileButton[k].Size = new Size(44, 23);
            this.PrintToFileButton[k].TabIndex = 10;
            // Tag gives ModifyButton_Click the box to fill, the same way as for the three folder
            // buttons.
            this.PrintToFileButton[k].Tag = this.PrintToFileText[k];
            this.PrintToFileButton[k].Text = "Modify";
            this.PrintToFileButton[k].UseVisualStyleBackColor = true;
            this.PrintToFileButton[k].Click += new EventHandler(this.ModifyButton_Click);
            // 
            // FontButton
            // 
            this.FontButton[k].Location = new Point(8, 179);
            this.FontButton[k].Size = new Size(100, 23);
            this.FontButton[k].TabIndex = 11;
            // Boxed index k, unboxed in FontButton_Click to pick this group's font arrays.
            this.FontButton[k].Tag = k;
            this.FontButton[k].Text = "Text Style";
            this.FontButton[k].UseVisualStyleBackColor = true;
            this.FontButton[k].Click += new EventHandler(this.FontButton_Click);
            // 
            // FontLabel
            // 
            this.FontLabel[k].AutoSize = true;
            // Has no text until Show_Font sets it from Load_Slot.
            this.FontLabel[k].Location = new Point(115, 184);
            // 
            // PrinterGroupBox
            // 
            this.PrinterGroupBox[k].Controls.Add(this.PrinterLabel[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PrinterComboBox[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PortLabel[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PortText[k]);
            this.PrinterGroupBox[k].Controls.Add(this.BaudLabel[k]);
            this.PrinterGroupBox[k].Controls.Add(this.BaudComboBox[k]);
            this.PrinterGroupBox[k].Controls.Add(this.IPLabel[k]);
            this.PrinterGroupBox[k].Controls.Add(this.IPText[k]);
            this.PrinterGroupBox[k].Controls.Add(this.CutCheckBox[k]);
            this.PrinterGroupBox[k].Controls.Add(this.LinesLabel[k]);
            this.PrinterGroupBox[k].Controls.Add(this.Lines1Radio[k]);
            this.PrinterGroupBox[k].Controls.Add(this.Lines2Radio[k]);
            this.PrinterGroupBox[k].Controls.Add(this.Lines4Radio[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PrintToFileCheckBox[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PrintToFileText[k]);
            this.PrinterGroupBox[k].Controls.Add(this.PrintToFileButton[k]);
            this.PrinterGroupBox[k].Controls.Add(this.FontButton[k]);
            this.PrinterGroupBox[k].Controls.Add(this.FontLabel[k]);
            // Side by side: k = 0 at x 10, k = 1 at x 305, each 285 wide. Tab indexes 13 and 14
            // fall between the ESD grid (12) and the copies check box (15).
            this.PrinterGroupBox[k].Location = new Point(10 + (295 * k), 256);
            this.PrinterGroupBox[k].Name = "PrinterGroupBox" + (k + 1).ToString();
            this.PrinterGroupBox[k].Size = new Size(285, 210);
            this.PrinterGroupBox[k].TabIndex = 13 + k;
            this.PrinterGroupBox[k].TabStop = false;
            this.PrinterGroupBox[k].Text = "Printer" + (k + 1).ToString();
            this.PrinterGroupBox[k].ResumeLayout(false);
            this.PrinterGroupBox[k].PerformLayout();
        }

        /// <summary>
        /// Texts come from mylanguage by key. Both printer groups use the same keys except for the
        /// group title, which is Printer1 or Printer2.
        /// </summary>
        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("ParamSetup");
            this.SlotLabel.Text = mylanguage.GetString("ESD");
            this.InvoiceLabel.Text = mylanguage.GetString("DataFiles");
            this.InvoiceNameLabel.Text = mylanguage.GetString("File");
            this.RequestLabel.Text = mylanguage.GetString("RequestsInFolder");
            this.RequestNameLabel.Text = mylanguage.GetString("Request");
            this.AnswerLabel.Text = mylanguage.GetString("AnswersInFolder");
            this.AnswerNameLabel.Text = mylanguage.GetString("Answer");
            this.ModifyButton0.Text = mylanguage.GetString("Modify");
            this.ModifyButton1.Text = mylanguage.GetString("Modify");
            this.ModifyButton2.Text = mylanguage.GetString("Modify");
            this.ModeLabel.Text = mylanguage.GetString("SignatureCriteria");
            this.WaterMarkCheckBox.Text = mylanguage.GetString("PrintWaterMark");
            this.EsdLabel.Text = mylanguage.GetString("LORVATIAQUANTITY:");
            this.TypeColumn.HeaderText = mylanguage.GetString("Interface");
            this.InterfaceColumn.HeaderText = mylanguage.GetString("ESD");
            // The item index is the device type saved in _SignPrinter_N_type: 0 Ethernet, 1 serial.
            this.TypeColumn.Items.Clear();
            this.TypeColumn.Items.Add(mylanguage.GetString("Ethernet"));
            this.TypeColumn.Items.Add(mylanguage.GetString("SerialPort"));
            for (int k = 0; k < 2; k++)
            {
                this.PrinterGroupBox[k].Text = mylanguage.GetString("Printer" + (k + 1).ToString());
                this.PrinterLabel[k].Text = mylanguage.GetString("Printer");
                this.PortLabel[k].Text = mylanguage.GetString("Port");
                this.BaudLabel[k].Text = mylanguage.GetString("BaudRate");
                this.IPLabel[k].Text = mylanguage.GetString("IP");
                this.CutCheckBox[k].Text = mylanguage.GetString("CutPaper");
                this.LinesLabel[k].Text = mylanguage.GetString("LINESOFSIGNATURE");
                this.Lines1Radio[k].Text = mylanguage.GetString("print signature in 1 lines");
                this.Lines2Radio[k].Text = mylanguage.GetString("print signature in 2 lines");
                this.Lines4Radio[k].Text = mylanguage.GetString("print signature in 4 lines");
                this.PrintToFileCheckBox[k].Text = mylanguage.GetString("PrintToFile");
                this.PrintToFileButton[k].Text = mylanguage.GetString("Modify");
                this.FontButton[k].Text = mylanguage.GetString("TextStyle");
            }
            this.CopiesCheckBox.Text = mylanguage.GetString("EnableprintNcopies");
            this.CopiesLabel.Text = mylanguage.GetString("Numberofcopies");
            this.IntervalLabel.Text = mylanguage.GetString("Searchinterval");
            this.SecondsLabel.Text = mylanguage.GetString("seconds");
            this.LeftLabel.Text = mylanguage.GetString("Left");
            this.TopLabel.Text = mylanguage.GetString("Top");
            this.ActiveModeLabel.Text = mylanguage.GetString("ActiveMode");
            this.EncodingLabel.Text = mylanguage.GetString("EncodingMode");
            this.EnableInvoiceCheckBox.Text = mylanguage.GetString("EnableInvoice_1");
            this.AsTxtCheckBox.Text = mylanguage.GetString("AsTxt");
            this.CreateETextCheckBox.Text = mylanguage.GetString("CreateEText");
            this.MultiInvoicesCheckBox.Text = mylanguage.GetString("EnableMultiInvoices");
            this.MultiInvoicesLabel.Text = mylanguage.GetString("MultiInvoices");
            this.ReceiversLabel.Text = mylanguage.GetString("Receivers");
            this.SentEmailLabel.Text = mylanguage.GetString("SentEmail");
            this.AccountLabel.Text = mylanguage.GetString("Account");
            this.PasswordLabel.Text = mylanguage.GetString("Pwd");
            this.SmtpLabel.Text = mylanguage.GetString("Smtp");
            this.SubjectLabel.Text = mylanguage.GetString("Subject");
            this.BodyLabel.Text = mylanguage.GetString("Body");
            this.PrinterSettingButton.Text = mylanguage.GetString("Setprinter");
            this.InitFileButton.Text = mylanguage.GetString("Setting");
            this.SaveButton.Text = mylanguage.GetString("OK");
            this.ExitButton.Text = mylanguage.GetString("Cancel");
        }

        /// <summary>
        /// Fills the printer and model lists, shows the general settings and then slot 1. The
        /// defaults are those that Program.Main and FMUMainForm read for a missing entry.
        /// </summary>
        private void ParamSetup_Load(object sender, EventArgs e)
        {
            // A new profile each time the form loads. Values read here and entries written in
            // Save_Param go through this same object.
            this.gProfile = new Xml(Application.StartupPath + "\\SysConfig.xml");
            // Read once here; both printer lists and every copy control draw on this one list.
            foreach (string sPrinter in PrinterSettings.InstalledPrinters)
            {
                this.gPrinters.Items.Add(sPrinter);
            }
            for (int k = 0; k < 2; k++)
            {
                // An empty entry leaves the printer unset; COM and NETWORK are POS printers.
                this.PrinterComboBox[k].Items.Add("");
                this.PrinterComboBox[k].Items.Add("COM");
                this.PrinterComboBox[k].Items.Add("NETWORK");
                // Order in each list: empty, COM, NETWORK, then the installed printers in the
                // order the system reports them.
                foreach (object item in this.gPrinters.Items)
                {
                    this.PrinterComboBox[k].Items.Add(item);
                }
            }
            // The models are the .mod files in the program folder, as in the main window's list.
            foreach (string sFile in Directory.GetFiles(SysFun.getAppCurr(), "*.mod"))
            {
                // The same name goes into both lists. Both boxes are editable, so a saved model
                // with no .mod file is still shown as text.
                this.ModeComboBox.Items.Add(Path.GetFileNameWithoutExtension(sFile));
                this.ActiveModeComboBox.Items.Add(Path.GetFileNameWithoutExtension(sFile));
            }
            // Only Fmu1_Interval is read (by FMUMainForm_Load), so the interval is a general
            // setting.
            this.IntervalNumeric.Value = Math.Max(1, this.gProfile.GetValue("SysConfig", "Fmu1_Interval", 1));
            // The spinners accept 0 to 10000; the defaults 40 and 800 apply when the entries are
            // missing.
            this.LeftNumeric.Value = this.gProfile.GetValue("SysConfig", "ILeft", 40);
            this.TopNumeric.Value = this.gProfile.GetValue("SysConfig", "ITop", 800);
            this.ActiveModeComboBox.Text = this.gProfile.GetValue("SysConfig", "ActiveMode", "");
            // The encoding spinner accepts 0 to 9.
            this.EncodingNumeric.Value = this.gProfile.GetValue("SysConfig", "EncodingMode", 0);
            this.EnableInvoiceCheckBox.Checked = this.gProfile.GetValue("SysConfig", "EnableInvoice_1", false);
            this.AsTxtCheckBox.Checked = this.gProfile.GetValue("SysConfig", "AsTxt", false);
            this.CreateETextCheckBox.Checked = this.gProfile.GetValue("SysConfig", "CreateEText", false);
            this.MultiInvoicesCheckBox.Checked = this.gProfile.GetValue("SysConfig", "EnableMultiInvoices", false);
            this.MultiInvoicesText.Text = this.gProfile.GetValue("SysConfig", "MultiInvoicesSplitText", "");
            this.ReceiversText.Text = this.gProfile.GetValue("SysConfig", "Receivers", "");
            this.SentEmailText.Text = this.gProfile.GetValue("SysConfig", "SentEmail", "");
            this.AccountText.Text = this.gProfile.GetValue("SysConfig", "Account", "");
            this.PasswordText.Text = this.gProfile.GetValue("SysConfig", "Password", "");
            this.SmtpText.Text = this.gProfile.GetValue("SysConfig", "Smtp", "");
            this.SubjectText.Text = this.gProfile.GetValue("SysConfig", "Subject", "");
            this.BodyText.Text = this.gProfile.GetValue("SysConfig", "Body", "");
            // Setting the index raises SlotComboBox_SelectedIndexChanged, which shows slot 1.
            // giSlot is still 0 then, so nothing is stored first.
            this.SlotComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Keeps the values of the slot shown and shows the selected one.
        /// </summary>
        private void SlotComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // giSlot is 0 only before the first slot is shown, when the controls hold no slot's
            // values and must not be stored.
            if (this.giSlot > 0)
            {
                this.Store_Slot(this.giSlot);
            }
            // Index 0 to 9 maps to slot 1 to 10.
            this.Load_Slot(this.SlotComboBox.SelectedIndex + 1);
        }

        /// <summary>
        /// The entry name of a slot's setting. Example: slot 2 and "Printer1" give
        /// "Fmu2_Printer1".
        /// </summary>
        private string Entry(int iSlot, string sName)
        {
            return "Fmu" + iSlot.ToString() + "_" + sName;
        }

        /// <summary>
        /// A value kept in gValues, from a slot shown earlier in this session, wins over the file.
        /// The cast assumes the entry was stored as a string; Store_Slot stores the font size with
        /// ToString so that it can be read back through this overload.
        /// </summary>
        private string Get_Value(string sEntry, string sDefault)
        {
            if (this.gValues.ContainsKey(sEntry))
            {
                return (string)this.gValues[sEntry];
            }
            return this.gProfile.GetValue("SysConfig", sEntry, sDefault);
        }

        /// <summary>
        /// Entries read through this overload (SignPrinterCount, SignPrinter_N_type, NumCopies) are
        /// stored as int by Store_Slot, so the unboxing cast matches.
        /// </summary>
        private int Get_Value(string sEntry, int iDefault)
        {
            if (this.gValues.ContainsKey(sEntry))
            {
                return (int)this.gValues[sEntry];
            }
            return this.gProfile.GetValue("SysConfig", sEntry, iDefault);
        }

        /// <summary>
        /// Every flag that Store_Slot keeps is a bool, taken from a Checked value or a comparison,
        /// and it is read back here.
        /// </summary>
        private bool Get_Value(string sEntry, bool bDefault)
        {
            if (this.gValues.ContainsKey(sEntry))
            {
                return (bool)this.gValues[sEntry];
            }
            return this.gProfile.GetValue("SysConfig", sEntry, bDefault);
        }

        private void Load_Slot(int i)
        {
            // Set first: Set_EsdRows and Set_CopiesRows read the entries of giSlot, so the rows
            // they add must come from the new slot.
            this.giSlot = i;
            this.InvoiceText.Text = this.Get_Value(this.Entry(i, "InvoiceDirectory"), "");
            this.InvoiceNameText.Text = this.Get_Value(this.Entry(i, "InvoiceName"), "invoice");
            this.RequestText.Text = this.Get_Value(this.Entry(i, "RequestDirectory"), "");
            this.RequestNameText.Text = this.Get_Value(this.Entry(i, "Request"), "");
            this.AnswerText.Text = this.Get_Value(this.Entry(i, "AnswerDirectory"), "");
            this.AnswerNameText.Text = this.Get_Value(this.Entry(i, "Answer"), "");
            this.ModeComboBox.Text = this.Get_Value(this.Entry(i, "Mode"), "");
            this.WaterMarkCheckBox.Checked = this.Get_Value(this.Entry(i, "PrintWaterMark"), false);
            // Clearing first makes Set_EsdRows rebuild every row from the new slot's entries
            // instead of keeping rows of the slot shown before.
            this.EsdDataGridView.Rows.Clear();
            // Clamped to 0..9 so the spinner accepts it: a saved 12 shows 9 rows and -1 shows
            // none. A changed value raises EsdNumeric_ValueChanged, which fills the rows. An
            // unchanged value raises nothing, so Set_EsdRows is also called directly below.
            this.EsdNumeric.Value = Math.Min(this.EsdNumeric.Maximum, Math.Max(0, this.Get_Value(this.Entry(i, "SignPrinterCount"), 0)));
            this.Set_EsdRows();
            for (int k = 0; k < 2; k++)
            {
                string n = (k + 1).ToString();
                string sPrinter = this.Get_Value(this.Entry(i, "Printer" + n), "");
                // The lists are shared by all slots, so a name added here, for example a printer
                // not installed on this computer, stays listed when other slots are shown. Without
                // it the DropDownList could not show the saved name.
                if (!this.PrinterComboBox[k].Items.Contains(sPrinter))
                {
                    this.PrinterComboBox[k].Items.Add(sPrinter);
                }
                this.PrinterComboBox[k].SelectedItem = sPrinter;
                this.PortText[k].Text = this.Get_Value(this.Entry(i, "PrinterComPort" + n), "");
                this.BaudComboBox[k].Text = this.Get_Value(this.Entry(i, "PrinterComRate" + n), "");
                this.IPText[k].Text = this.Get_Value(this.Entry(i, "PrinterIP" + n), "");
                // The cut is read from the key of the printer's own kind; both are saved.
                this.CutCheckBox[k].Checked = this.Get_Value(this.Entry(i, ((sPrinter == "NETWORK") ? "PrinterNetCut" : "PrinterComCut") + n), false);
                // Four wins over two: saved PrintFour and PrintTwo both true check the 4 lines
                // radio; both false check the 1 line radio.
                bool bFour = this.Get_Value(this.Entry(i, "PrintFour" + n), false);
                bool bTwo = this.Get_Value(this.Entry(i, "PrintTwo" + n), false);
                this.Lines4Radio[k].Checked = bFour;
                this.Lines2Radio[k].Checked = !bFour && bTwo;
                this.Lines1Radio[k].Checked = !bFour && !bTwo;
                this.PrintToFileCheckBox[k].Checked = this.Get_Value(this.Entry(i, "PrintToFile" + n), false);
                this.PrintToFileText[k].Text = this.Get_Value(this.Entry(i, "PrintToFileFolder" + n), "");
                this.gFontName[k] = this.Get_Value(this.Entry(i, "PrinterFontName" + n), "Arial");
                float size;
                // A missing, unparsable or non-positive size falls back to 10, so the Font built
                // in FontButton_Click always gets a positive size. Example: "0" or "abc" both give
                // 10.
                if (!float.TryParse(this.Get_Value(this.Entry(i, "PrinterFontSize" + n), "10"), out size) || (size <= 0f))
                {
                    size = 10f;
                }
                this.gFontSize[k] = size;
                // Each saved flag adds its style bit; Regular is 0, so a false flag adds nothing.
                // Example: Bold and Underline true give Bold | Underline.
                FontStyle style = FontStyle.Regular;
                style |= this.Get_Value(this.Entry(i, "PrinterFontBold" + n), false) ? FontStyle.Bold : FontStyle.Regular;
                style |= this.Get_Value(this.Entry(i, "PrinterFontItalic" + n), false) ? FontStyle.Italic : FontStyle.Regular;
                style |= this.Get_Value(this.Entry(i, "PrinterFontStrikeout" + n), false) ? FontStyle.Strikeout : FontStyle.Regular;
                style |= this.Get_Value(this.Entry(i, "PrinterUnderLine" + n), false) ? FontStyle.Underline : FontStyle.Regular;
                this.gFontStyle[k] = style;
                this.Show_Font(k);
            }
            this.CopiesCheckBox.Checked = this.Get_Value(this.Entry(i, "LorvaTiaChecked"), false);
            // As with the ESD rows, emptying the panel first makes Set_CopiesRows create every
            // copy control anew from this slot's entries.
            this.CopiesPanel.Controls.Clear();
            // Clamped to 0..9. The call below covers a value equal to the one shown before, which
            // raises no ValueChanged.
            this.CopiesNumeric.Value = Math.Min(this.CopiesNumeric.Maximum, Math.Max(0, this.Get_Value(this.Entry(i, "NumCopies"), 0)));
            this.Set_CopiesRows();
        }

        /// <summary>
        /// Keeps the values of the controls as the slot's entries, to be written on OK.
        /// </summary>
        private void Store_Slot(int i)
        {
            // Overwrites the slot's entries each time, so the last values shown win. Nothing
            // reaches the file until Save_Param.
            this.gValues[this.Entry(i, "InvoiceDirectory")] = this.InvoiceText.Text;
            this.gValues[this.Entry(i, "InvoiceName")] = this.InvoiceNameText.Text;
            this.gValues[this.Entry(i, "RequestDirectory")] = this.RequestText.Text;
            this.gValues[this.Entry(i, "Request")] = this.RequestNameText.Text;
            this.gValues[this.Entry(i, "AnswerDirectory")] = this.AnswerText.Text;
            this.gValues[this.Entry(i, "Answer")] = this.AnswerNameText.Text;
            this.gValues[this.Entry(i, "Mode")] = this.ModeComboBox.Text;
            this.gValues[this.Entry(i, "PrintWaterMark")] = this.WaterMarkCheckBox.Checked;
            // Commits a cell still being edited so its value is read below.
            this.EsdDataGridView.EndEdit();
            // The count saved is the number of rows present, which Set_EsdRows keeps equal to the
            // spinner.
            this.gValues[this.Entry(i, "SignPrinterCount")] = this.EsdDataGridView.Rows.Count;
            for (int j = 1; j <= this.EsdDataGridView.Rows.Count; j++)
            {
                DataGridViewRow row = this.EsdDataGridView.Rows[j - 1];
                // Row j maps to SignPrinter_j, counting from 1. The type is the index of the cell
                // text in TypeColumn's items; text that is not found gives -1, which is saved as 0
                // (Ethernet).
                this.gValues[this.Entry(i, "SignPrinter_" + j.ToString() + "_type")] = Math.Max(0, this.TypeColumn.Items.IndexOf(row.Cells[0].Value));
                // Convert.ToString turns an empty cell's null into an empty string.
                this.gValues[this.Entry(i, "SignPrinter_" + j.ToString() + "_interface")] = Convert.ToString(row.Cells[1].Value);
            }
            for (int k = 0; k < 2; k++)
            {
                string n = (k + 1).ToString();
                // The Text of a DropDownList is the selected item, or empty when nothing is
                // selected.
                this.gValues[this.Entry(i, "Printer" + n)] = this.PrinterComboBox[k].Text;
                this.gValues[this.Entry(i, "PrinterComPort" + n)] = this.PortText[k].Text;
                this.gValues[this.Entry(i, "PrinterComRate" + n)] = this.BaudComboBox[k].Text;
                // One check box feeds both cut entries, so whichever key Load_Slot picks by
                // printer kind holds the value shown.
                this.gValues[this.Entry(i, "PrinterComCut" + n)] = this.CutCheckBox[k].Checked;
                this.gValues[this.Entry(i, "PrinterIP" + n)] = this.IPText[k].Text;
                this.gValues[this.Entry(i, "PrinterNetCut" + n)] = this.CutCheckBox[k].Checked;
                // Only the 2 and 4 line flags are saved. The 1 line choice leaves both false,
                // which Load_Slot maps back to the 1 line radio.
                this.gValues[this.Entry(i, "PrintTwo" + n)] = this.Lines2Radio[k].Checked;
                this.gValues[this.Entry(i, "PrintFour" + n)] = this.Lines4Radio[k].Checked;
                this.gValues[this.Entry(i, "PrintToFile" + n)] = this.PrintToFileCheckBox[k].Checked;
                this.gValues[this.Entry(i, "PrintToFileFolder" + n)] = this.PrintToFileText[k].Text;
                this.gValues[this.Entry(i, "PrinterFontName" + n)] = this.gFontName[k];
                // Kept as text and read back in Load_Slot through the string overload and
                // TryParse.
                this.gValues[this.Entry(i, "PrinterFontSize" + n)] = this.gFontSize[k].ToString();
                this.gValues[this.Entry(i, "PrinterFontBold" + n)] = (this.gFontStyle[k] & FontStyle.Bold) != 0;
                this.gValues[this.Entry(i, "PrinterFontItalic" + n)] = (this.gFontStyle[k] & FontStyle.Italic) != 0;
                this.gValues[this.Entry(i, "PrinterFontStrikeout" + n)] = (this.gFontStyle[k] & FontStyle.Strikeout) != 0;
                this.gValues[this.Entry(i, "PrinterUnderLine" + n)] = (this.gFontStyle[k] & FontStyle.Underline) != 0;
            }
            this.gValues[this.Entry(i, "LorvaTiaChecked")] = this.CopiesCheckBox.Checked;
            // The number of copy controls, which Set_CopiesRows keeps equal to the spinner.
            this.gValues[this.Entry(i, "NumCopies")] = this.CopiesPanel.Controls.Count;
            for (int j = 1; j <= this.CopiesPanel.Controls.Count; j++)
            {
                // Every control in CopiesPanel is a PrinterCopiesControl added by Set_CopiesRows;
                // control j-1 is copy j.
                PrinterCopiesControl copy = (PrinterCopiesControl)this.CopiesPanel.Controls[j - 1];
                this.gValues[this.Entry(i, j.ToString() + "_Note")] = copy.Note;
                this.gValues[this.Entry(i, j.ToString() + "_Printer")] = copy.Get_Printer();
            }
        }

        private void EsdNumeric_ValueChanged(object sender, EventArgs e)
        {
            this.Set_EsdRows();
        }

        /// <summary>
        /// One row per signature device of the slot shown, as many as the quantity. A row added
        /// shows the device's saved type and interface.
        /// </summary>
        private void Set_EsdRows()
        {
            // Rows are removed from the end, so the rows that stay keep their edits.
            int iCount = (int)this.EsdNumeric.Value;
            while (this.EsdDataGridView.Rows.Count > iCount)
            {
                this.EsdDataGridView.Rows.RemoveAt(this.EsdDataGridView.Rows.Count - 1);
            }
            // Each row added is number Rows.Count + 1 and reads its saved type and interface from
            // gValues or the file. Edits to a removed row are lost unless a slot switch stored
            // them first. Example: changing the quantity from 3 to 1 and back to 3 restores rows 2
            // and 3 from the last stored values.
            while (this.EsdDataGridView.Rows.Count < iCount)
            {
                string j = (this.EsdDataGridView.Rows.Count + 1).ToString();
                int iType = this.Get_Value(this.Entry(this.giSlot, "SignPrinter_" + j + "_type"), 0);
                // Type 1 shows SerialPort; 0 or any other number shows Ethernet.
                this.EsdDataGridView.Rows.Add(this.TypeColumn.Items[(iType == 1) ? 1 : 0], this.Get_Value(this.Entry(this.giSlot, "SignPrinter_" + j + "_interface"), ""));
            }
        }

        private void CopiesNumeric_ValueChanged(object sender, EventArgs e)
        {
            this.Set_CopiesRows();
        }

        /// <summary>
        /// One PrinterCopiesControl per copy of the slot shown, as many as the number of copies. A
        /// copy added shows its saved note and printer, chosen among the installed printers.
        /// </summary>
        private void Set_CopiesRows()
        {
            // Same pattern as Set_EsdRows: trim from the end, disposing each control removed, then
            // append controls numbered from Controls.Count + 1.
            int iCount = (int)this.CopiesNumeric.Value;
            while (this.CopiesPanel.Controls.Count > iCount)
            {
                Control copy = this.CopiesPanel.Controls[this.CopiesPanel.Controls.Count - 1];
                this.CopiesPanel.Controls.Remove(copy);
                copy.Dispose();
            }
            while (this.CopiesPanel.Controls.Count < iCount)
            {
                string j = (this.CopiesPanel.Controls.Count + 1).ToString();
                PrinterCopiesControl copy = new PrinterCopiesControl();
                // Each copy gets gPrinters as its list of printers to choose from.
                copy.MyCombox = this.gPrinters;
                copy.Set_Note(this.Get_Value(this.Entry(this.giSlot, j + "_Note"), ""));
                copy.Set_Printer(this.Get_Value(this.Entry(this.giSlot, j + "_Printer"), ""));
                this.CopiesPanel.Controls.Add(copy);
            }
        }

        private void Show_Font(int k)
        {
            // Shows name and size only, for example "Arial, 10"; the style flags are not shown.
            this.FontLabel[k].Text = this.gFontName[k] + ", " + this.gFontSize[k].ToString();
        }

        private void FontButton_Click(object sender, EventArgs e)
        {
            // Tag holds the group index set in Init_PrinterGroup.
            int k = (int)((Button)sender).Tag;
            FontDialog fd = new FontDialog();
            // The dialog starts on the group's current font; Cancel leaves the arrays and the
            // label unchanged.
            fd.Font = new Font(this.gFontName[k], this.gFontSize[k], this.gFontStyle[k]);
            if (fd.ShowDialog() == DialogResult.OK)
            {
                this.gFontName[k] = fd.Font.Name;
                // Only the arrays change; the entries follow on the next Store_Slot.
                this.gFontSize[k] = fd.Font.Size;
                this.gFontStyle[k] = fd.Font.Style;
                this.Show_Font(k);
            }
            fd.Dispose();
        }

        /// <summary>
        /// Each Modify button carries in its Tag the box of the folder it chooses.
        /// </summary>
        private void ModifyButton_Click(object sender, EventArgs e)
        {
            // Serves the three folder boxes and both print-to-file boxes, since each of these
            // buttons holds its TextBox in Tag.
            TextBox box = (TextBox)((Button)sender).Tag;
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Starts at the current text; Cancel leaves the box unchanged.
            fbd.SelectedPath = box.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                box.Text = fbd.SelectedPath;
            }
            fbd.Dispose();
        }

        private void PrinterSettingButton_Click(object sender, EventArgs e)
        {
            // Modal. It gets no values from this form, and nothing in it changes gValues or the
            // controls here.
            PrinterSetting setting = new PrinterSetting();
            setting.ShowDialog();
            setting.Dispose();
        }

        private void InitFileButton_Click(object sender, EventArgs e)
        {
            // Modal like the printer setting dialog, and it takes no values from this form.
            ConfigInitFile config = new ConfigInitFile();
            config.ShowDialog();
            config.Dispose();
        }

        /// <summary>
        /// A slot is in use when it has an invoice folder or a signature device; with none in use,
        /// slot 1 must be set, since the program needs one. Fetch_FmuDriver takes every slot with
        /// an invoice folder, and the work loop lists the request and answer folders of each, so
        /// these three folders must exist for every slot in use, as must the folder of a printer
        /// that prints to a file. The first failure shows its slot, focuses the box and gives the
        /// message; an empty string means that everything can be saved.
        /// </summary>
        private string Check_Param()
        {
            // Stores the shown slot first so that Is_Used and Check_Folder see its current edits
            // through Get_Value.
            this.Store_Slot(this.giSlot);
            // First pass: finds out whether any slot is in use at all.
            bool bAny = false;
            for (int i = 1; i <= 10; i++)
            {
                bAny = bAny || this.Is_Used(i);
            }
            for (int i = 1; i <= 10; i++)
            {
                // Skips unused slots, except slot 1 when no slot is in use. Example: no slot used,
                // so bAny is false; slot 1 is checked and fails with the empty invoice folder
                // message, and slots 2 to 10 are skipped. With only slot 3 used, bAny is true and
                // only slot 3 is checked.
                if (!this.Is_Used(i) && (bAny || (i > 1)))
                {
                    continue;
                }
                // The checks stop at the first message, in this order: invoice, request and answer
                // folders, then print-to-file of Printer1 and Printer2.
                string sMessage = this.Check_Folder(i, "InvoiceDirectory", "DataFilesFoldercan'tbenull.", "DataFilesFoldernotexsit.", this.InvoiceText);
                if (sMessage.Length == 0)
                {
                    sMessage = this.Check_Folder(i, "RequestDirectory", "RequestsInFoldercan'tbenull.", "RequestsInFoldernotexsit.", this.RequestText);
                }
                if (sMessage.Length == 0)
                {
                    sMessage = this.Check_Folder(i, "AnswerDirectory", "AnswersInFoldercan'tbenull.", "AnswersInFoldernotexsit.", this.AnswerText);
                }
                for (int k = 0; (k < 2) && (sMessage.Length == 0); k++)
                {
                    if (this.Get_Value(this.Entry(i, "PrintToFile" + (k + 1).ToString()), false))
                    {
                        // Print-to-file gives the same message for an empty folder and for a
                        // missing one.
                        sMessage = this.Check_Folder(i, "PrintToFileFolder" + (k + 1).ToString(), "Printtofilefoldernotexsit.", "Printtofilefoldernotexsit.", this.PrintToFileText[k]);
                    }
                }
                if (sMessage.Length > 0)
                {
                    // Returns before later slots are checked, so slot i is the one left shown.
                    return sMessage;
                }
            }
            // The split text is needed only when multi invoices are on.
            if (this.MultiInvoicesCheckBox.Checked && SysFun.IsNullOrEmpty(this.MultiInvoicesText.Text))
            {
                this.MultiInvoicesText.Focus();
                return mylanguage.GetString("MultiInvoicescan'tbenull");
            }
            // Empty means every check passed.
            return "";
        }

        private bool Is_Used(int i)
        {
            // A blank or whitespace invoice folder together with a zero count means unused. Values
            // come from gValues first, so a slot edited in this session is judged by its edits.
            return (this.Get_Value(this.Entry(i, "InvoiceDirectory"), "").Trim().Length > 0) || (this.Get_Value(this.Entry(i, "SignPrinterCount"), 0) > 0);
        }

        private string Check_Folder(int i, string sName, string sNullKey, string sNotExistKey, Control box)
        {
            string sPath = this.Get_Value(this.Entry(i, sName), "");
            string sMessage = "";
            // Empty is tested before existence, so each problem gets its own message key.
            if (SysFun.IsNullOrEmpty(sPath))
            {
                sMessage = mylanguage.GetString(sNullKey);
            }
            else if (!SysFun.DirectoryExsit(sPath))
            {
                sMessage = mylanguage.GetString(sNotExistKey);
            }
            if (sMessage.Length > 0)
            {
                // Switching the selector raises SlotComboBox_SelectedIndexChanged, which stores
                // the shown slot and loads slot i, so the shared box passed in shows slot i's
                // failing value before it gets focus. When slot i is already shown the index does
                // not change and nothing reloads.
                this.SlotComboBox.SelectedIndex = i - 1;
                box.Focus();
            }
            return sMessage;
        }

        /// <summary>
        /// Writes the entries of every slot shown and the general settings. Entries of slots never
        /// shown stay as they are in the file.
        /// </summary>
        private void Save_Param()
        {
            // Stores the shown slot so that its latest values are written with the rest.
            this.Store_Slot(this.giSlot);
            // Writes only the entries of slots shown in this session, each with the type it was
            // stored as: string, int or bool.
            foreach (KeyValuePair<string, object> item in this.gValues)
            {
                this.gProfile.SetValue("SysConfig", item.Key, item.Value);
            }
            // The general entries follow; they are written whichever slots were shown, and the
            // spinners' decimal values are cast to int.
            this.gProfile.SetValue("SysConfig", "Fmu1_Interval", (int)this.IntervalNumeric.Value);
            this.gProfile.SetValue("SysConfig", "ILeft", (int)this.LeftNumeric.Value);
            this.gProfile.SetValue("SysConfig", "ITop", (int)this.TopNumeric.Value);
            this.gProfile.SetValue("SysConfig", "ActiveMode", this.ActiveModeComboBox.Text);
            this.gProfile.SetValue("SysConfig", "EncodingMode", (int)this.EncodingNumeric.Value);
            this.gProfile.SetValue("SysConfig", "EnableInvoice_1", this.EnableInvoiceCheckBox.Checked);
            this.gProfile.SetValue("SysConfig", "AsTxt", this.AsTxtCheckBox.Checked);
            this.gProfile.SetValue("SysConfig", "CreateEText", this.CreateETextCheckBox.Checked);
            this.gProfile.SetValue("SysConfig", "EnableMultiInvoices", this.MultiInvoicesCheckBox.Checked);
            this.gProfile.SetValue("SysConfig", "MultiInvoicesSplitText", this.MultiInvoicesText.Text);
            this.gProfile.SetValue("SysConfig", "Receivers", this.ReceiversText.Text);
            this.gProfile.SetValue("SysConfig", "SentEmail", this.SentEmailText.Text);
            this.gProfile.SetValue("SysConfig", "Account", this.AccountText.Text);
            this.gProfile.SetValue("SysConfig", "Password", this.PasswordText.Text);
            this.gProfile.SetValue("SysConfig", "Smtp", this.SmtpText.Text);
            this.gProfile.SetValue("SysConfig", "Subject", this.SubjectText.Text);
            this.gProfile.SetValue("SysConfig", "Body", this.BodyText.Text);
        }

        /// <summary>
        /// Saves only when every check passes; bOk then tells the caller to restart the program.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Check_Param may switch the shown slot and focus the failing box before returning its
            // message.
            string sMessage = this.Check_Param();
            if (sMessage.Length > 0)
            {
                MessageBox.Show(sMessage);
                // The form stays open and nothing is written; gValues keeps every edit for another
                // try.
                return;
            }
            this.Save_Param();
            this.bOk = true;
            base.Close();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Closes without writing; bOk stays false and gValues is dropped with the form.
            base.Close();
        }
    }
}
