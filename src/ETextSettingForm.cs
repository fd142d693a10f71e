/*
 * Edits, in a two-group dialog, the twenty string fields of the owning ModelCreate window's gEText
 * object. The constructor builds the controls and then replaces the field-label and button
 * captions with text from mylanguage. On Load, each gEText field is copied into its Text_n box:
 * Text_1 to Text_10 are in the left group and Text_11 to Text_20 in the right. OkButton_Click
 * copies the boxes back in the same order, and Cancel closes without copying. The form must be
 * shown with a ModelCreate as Owner, and edits stay only in the boxes until OK is pressed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;

namespace LorvaTia
{
    //**!<summary>［参考］电子文本设定画面</summary>
    public class ETextSettingForm : Form
    {
        //*-------------------------------------------------*
        //*  state object controls                   画面部品
        //*-------------------------------------------------*
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its DialogResult is Cancel and it has no handler, so on a modally shown form it closes
        /// the dialog and gEText keeps the values it had when the dialog opened.
        /// </summary>
        private System.Windows.Forms.Button CancelButton;
        /// <summary>
        /// It has both a DialogResult of OK and a Click handler: the handler writes gEText first,
        /// then the form closes with that result.
        /// </summary>
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label TokenLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// The LText_ boxes sit under the Length header, are disabled, and carry fixed text set in
        /// the designer. Neither Load nor OK reads or writes them.
        /// </summary>
        private System.Windows.Forms.TextBox LText_20;
        /// <summary>
        /// The Text_ boxes are the only editable inputs. Text_n maps to the nth gEText field, in
        /// the order used by both Load and OK.
        /// </summary>
        private System.Windows.Forms.TextBox Text_20;
        private System.Windows.Forms.Label Label20;
        private System.Windows.Forms.TextBox LText_19;
        private System.Windows.Forms.TextBox Text_19;
        private System.Windows.Forms.TextBox LText_18;
        private System.Windows.Forms.TextBox Text_18;
        private System.Windows.Forms.TextBox LText_17;
        private System.Windows.Forms.TextBox Text_17;
        private System.Windows.Forms.TextBox LText_16;
        private System.Windows.Forms.TextBox Text_16;
        private System.Windows.Forms.TextBox LText_15;
        private System.Windows.Forms.TextBox Text_15;
        private System.Windows.Forms.TextBox LText_14;
        private System.Windows.Forms.TextBox Text_14;
        private System.Windows.Forms.TextBox LText_13;
        private System.Windows.Forms.TextBox Text_13;
        private System.Windows.Forms.TextBox LText_12;
        private System.Windows.Forms.TextBox Text_12;
        private System.Windows.Forms.TextBox LText_11;
        private System.Windows.Forms.TextBox Text_11;
        /// <summary>
        /// LengthLabel1 and TokenLabel1 head the right group's columns. Like LengthLabel, they are
        /// not given a caption from mylanguage, so they keep their designer captions.
        /// </summary>
        private System.Windows.Forms.Label LengthLabel1;
        private System.Windows.Forms.Label TokenLabel1;
        private System.Windows.Forms.Label Label11;
        private System.Windows.Forms.TextBox LText_10;
        private System.Windows.Forms.TextBox Text_10;
        private System.Windows.Forms.Label Label10;
        private System.Windows.Forms.TextBox LText_9;
        private System.Windows.Forms.TextBox Text_9;
        private System.Windows.Forms.Label Label9;
        private System.Windows.Forms.TextBox LText_8;
        private System.Windows.Forms.TextBox Text_8;
        private System.Windows.Forms.Label Label8;
        private System.Windows.Forms.TextBox LText_7;
        private System.Windows.Forms.TextBox Text_7;
        private System.Windows.Forms.Label Label7;
        private System.Windows.Forms.TextBox LText_6;
        private System.Windows.Forms.TextBox Text_6;
        private System.Windows.Forms.Label Label6;
        private System.Windows.Forms.TextBox LText_5;
        private System.Windows.Forms.TextBox Text_5;
        private System.Windows.Forms.Label Label5;
        private System.Windows.Forms.TextBox LText_4;
        private System.Windows.Forms.TextBox Text_4;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.TextBox LText_3;
        private System.Windows.Forms.TextBox Text_3;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.TextBox LText_2;
        private System.Windows.Forms.TextBox Text_2;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.TextBox LText_1;
        private System.Windows.Forms.TextBox Text_1;
        private System.Windows.Forms.Label LengthLabel;
        private System.Windows.Forms.Label Label19;
        private System.Windows.Forms.Label Label18;
        private System.Windows.Forms.Label Label17;
        private System.Windows.Forms.Label Label16;
        private System.Windows.Forms.Label Label15;
        private System.Windows.Forms.Label Label14;
        private System.Windows.Forms.Label Label13;
        private System.Windows.Forms.Label Label12;

        //*-------------------------------------------------*
        //*  Initialize Function
        //*-------------------------------------------------*
        public ETextSettingForm()
        {
            // InitializeComponent must run first, because Read_Resource writes to label and button
            // fields that stay null until the designer code creates them.
            InitializeComponent();
            // Replaces the designer captions with localized ones before the form is shown.
            Read_Resource();
        }

        //*-------------------------------------------------*
        //*  Lang Resource read
        //*-------------------------------------------------*
        private void Read_Resource()
        {
            // Each key is looked up in mylanguage. Label1 to Label20 line up with Text_1 to
            // Text_20, so the text for LabelN captions the box that feeds the nth gEText field.
            // The group box titles are left as designed.
            OkButton.Text = mylanguage.GetString("OK");
            CancelButton.Text = mylanguage.GetString("Cancel");
            TokenLabel.Text = mylanguage.GetString("Token");
            Label1.Text = mylanguage.GetString("Editortaxcode");
            Label2.Text = mylanguage.GetString("ReceiverTaxcode");
            Label3.Text = mylanguage.GetString("SerialnumberESD");
            Label4.Text = mylanguage.GetString("Card NumberReceiptCollection");
            Label5.Text = mylanguage.GetString("Datetime");
            Label6.Text = mylanguage.GetString("Dailysignaturecounter");
            Label7.Text = mylanguage.GetString("Progressivesignaturecounter");
            Label8.Text = mylanguage.GetString("typeofDocument");
            Label9.Text = mylanguage.GetString("Numberofstamp");
            Label10.Text = mylanguage.GetString("Numberofdocument");
            Label11.Text = mylanguage.GetString("NETA");
            Label12.Text = mylanguage.GetString("NETB");
            Label13.Text = mylanguage.GetString("NETC");
            Label14.Text = mylanguage.GetString("NETD");
            Label15.Text = mylanguage.GetString("NETE");
            Label16.Text = mylanguage.GetString("TAXA");
            Label17.Text = mylanguage.GetString("TAXB");
            Label18.Text = mylanguage.GetString("TAXC");
            Label19.Text = mylanguage.GetString("TAXD");
            Label20.Text = mylanguage.GetString("SIGNATURE");
         }

        //*-------------------------------------------------*
        //**!<summary>［?定］交易按?的事件方法。</summary>
        /// <param name="sender" type="System.Object">
        ///     <para>
        ///          事件源。
        ///     </para>
        /// </param>
        /// <param name="e" type="System.EventArgs">
        ///     <para>
        ///          X件。
        ///     </para>
        /// </param>
        //*-------------------------------------------------*
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Owner is cast to ModelCreate. An owner of another type throws InvalidCastException,
            // and with no owner the next gEText access throws NullReferenceException. Values are
            // stored exactly as typed, with no trimming, length check or validation, so an empty
            // box stores an empty string.
            ModelCreate WindowID = (ModelCreate)Owner;
            WindowID.gEText.Editortaxcode = Text_1.Text; //tax code
            WindowID.gEText.ReceiverTaxcode = Text_2.Text;
            WindowID.gEText.SerialnumberESD = Text_3.Text;
            WindowID.gEText.CardNumberReceiptCollection = Text_4.Text;
            WindowID.gEText.Datetime = Text_5.Text;
            WindowID.gEText.Dailysignaturecounter = Text_6.Text;
            WindowID.gEText.Progressivesignaturecounter = Text_7.Text;
            WindowID.gEText.TypeofDocument = Text_8.Text;
            WindowID.gEText.Numberofstamp = Text_9.Text;
            WindowID.gEText.Numberofdocument = Text_10.Text;
            WindowID.gEText.NETA = Text_11.Text;
            WindowID.gEText.NETB = Text_12.Text;
            WindowID.gEText.NETC = Text_13.Text;
            WindowID.gEText.NETD = Text_14.Text;
            WindowID.gEText.NETE = Text_15.Text;
            WindowID.gEText.TAXA = Text_16.Text;
            WindowID.gEText.TAXB = Text_17.Text;
            WindowID.gEText.TAXC =  Text_18.Text;
            WindowID.gEText.TAXD = Text_19.Text;
            WindowID.gEText.SIGNATURE = Text_20.Text;
            return;
        }
        //*-------------------------------------------------*
        //**!<summary>［?定］画面?期化事件方法。</summary>
        /// <param name="sender" type="System.Object">
        ///     <para>
        ///          事件源。
        ///     </para>
        /// </param>
        /// <param name="e" type="System.EventArgs">
        ///     <para>
        ///          X件。
        ///     </para>
        /// </param>
        //*-------------------------------------------------*
        private void ETextSettingForm_Load(object sender, System.EventArgs e)
        {
            // Runs on the Load event before the form is first displayed, so the boxes show the
            // current gEText values; it has the same Owner requirement as OkButton_Click. A null
            // field leaves its box empty, because TextBox treats null Text as an empty string.
            ModelCreate WindowID = (ModelCreate)Owner;
            Text_1.Text = WindowID.gEText.Editortaxcode;
            Text_2.Text = WindowID.gEText.ReceiverTaxcode;
            Text_3.Text = WindowID.gEText.SerialnumberESD;
            Text_4.Text = WindowID.gEText.CardNumberReceiptCollection;
            Text_5.Text = WindowID.gEText.Datetime;
            Text_6.Text = WindowID.gEText.Dailysignaturecounter;
            Text_7.Text = WindowID.gEText.Progressivesignaturecounter;
            Text_8.Text = WindowID.gEText.TypeofDocument;
            Text_9.Text = WindowID.gEText.Numberofstamp;
            Text_10.Text = WindowID.gEText.Numberofdocument;
            Text_11.Text = WindowID.gEText.NETA;
            Text_12.Text = WindowID.gEText.NETB;
            Text_13.Text = WindowID.gEText.NETC;
            Text_14.Text = WindowID.gEText.NETD;
            Text_15.Text = WindowID.gEText.NETE;
            Text_16.Text = WindowID.gEText.TAXA;
            Text_17.Text = WindowID.gEText.TAXB;
            Text_18.Text = WindowID.gEText.TAXC;
            Text_19.Text = WindowID.gEText.TAXD;
            Text_20.Text = WindowID.gEText.SIGNATURE;
        }
        
        #region -------------------  COMPONENT DESIGNER GENERATED CODE  ------------------------

        //-----------------------------------------------------
        // Members
        //-----------------------------------------------------

        //*-------------------------------------------------*
        // 包含必需的设计­器变量。
        //*-------------------------------------------------*
        private System.ComponentModel.IContainer components = null;


        //*-------------------------------------------------*
        // 清理所有正在使用的资源。
        //*-------------------------------------------------*
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, and only then are managed
            // components released.
            if (disposing)
            {
                // components starts as null and is not assigned anywhere in this class, so the
                // check keeps Dispose from being called on null.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal releases the window handle and the child controls, including both
            // group boxes and everything inside them.
            base.Dispose(disposing);
        }


        //*-------------------------------------------------*
        // 设计画面控件
        //*-------------------------------------------------*
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.LText_10 = new System.Windows.Forms.TextBox();
            this.Text_10 = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.LText_9 = new System.Windows.Forms.TextBox();
            this.Text_9 = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.LText_8 = new System.Windows.Forms.TextBox();
            this.Text_8 = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.LText_7 = new System.Windows.Forms.TextBox();
            this.Text_7 = new System.Windows.Forms.TextBox();
            this.LText_6 = new System.Windows.Forms.TextBox();
            this.Text_6 = new System.Windows.Forms.TextBox();
            this.LText_5 = new System.Windows.Forms.TextBox();
            this.Text_5 = new System.Windows.Forms.TextBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.LText_4 = new System.Windows.Forms.TextBox();
            this.Text_4 = new System.Windows.Forms.TextBox();
            this.LText_3 = new System.Windows.Forms.TextBox();
            this.Text_3 = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.LText_2 = new System.Windows.Forms.TextBox();
            this.Text_2 = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.LText_1 = new System.Windows.Forms.TextBox();
            this.Text_1 = new System.Windows.Forms.TextBox();
            this.LengthLabel = new System.Windows.Forms.Label();
            this.TokenLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.LText_20 = new System.Windows.Forms.TextBox();
            this.Text_20 = new System.Windows.Forms.TextBox();
            this.Label20 = new System.Windows.Forms.Label();
            this.LText_19 = new System.Windows.Forms.TextBox();
            this.Text_19 = new System.Windows.Forms.TextBox();
            this.LText_18 = new System.Windows.Forms.TextBox();
            this.Text_18 = new System.Windows.Forms.TextBox();
            this.LText_17 = new System.Windows.Forms.TextBox();
            this.Text_17 = new System.Windows.Forms.TextBox();
            this.LText_16 = new System.Windows.Forms.TextBox();
            this.Text_16 = new System.Windows.Forms.TextBox();
            this.LText_15 = new System.Windows.Forms.TextBox();
            this.Text_15 = new System.Windows.Forms.TextBox();
            this.LText_14 = new System.Windows.Forms.TextBox();
            this.Text_14 = new System.Windows.Forms.TextBox();
            this.LText_13 = new System.Windows.Forms.TextBox();
            this.Text_13 = new System.Windows.Forms.TextBox();
            this.LText_12 = new System.Windows.Forms.TextBox();
            this.Text_12 = new System.Windows.Forms.TextBox();
            this.LText_11 = new System.Windows.Forms.TextBox();
            this.Text_11 = new System.Windows.Forms.TextBox();
            this.LengthLabel1 = new System.Windows.Forms.Label();
            this.TokenLabel1 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.Label18 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label16 = new System.Windows.Forms.Label();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label6);
            this.groupBox1.Controls.Add(this.LText_10);
            this.groupBox1.Controls.Add(this.Text_10);
            this.groupBox1.Controls.Add(this.Label10);
            this.groupBox1.Controls.Add(this.LText_9);
            this.groupBox1.Controls.Add(this.Text_9);
            this.groupBox1.Controls.Add(this.Label9);
            this.groupBox1.Controls.Add(this.LText_8);
            this.groupBox1.Controls.Add(this.Text_8);
            this.groupBox1.Controls.Add(this.Label8);
            this.groupBox1.Controls.Add(this.LText_7);
            this.groupBox1.Controls.Add(this.Text_7);
            this.groupBox1.Controls.Add(this.LText_6);
            this.groupBox1.Controls.Add(this.Text_6);
            this.groupBox1.Controls.Add(this.LText_5);
            this.groupBox1.Controls.Add(this.Text_5);
            this.groupBox1.Controls.Add(this.Label5);
            this.groupBox1.Controls.Add(this.LText_4);
            this.groupBox1.Controls.Add(this.Text_4);
            this.groupBox1.Controls.Add(this.LText_3);
            this.groupBox1.Controls.Add(this.Text_3);
            this.groupBox1.Controls.Add(this.Label3);
            this.groupBox1.Controls.Add(this.LText_2);
            this.groupBox1.Controls.Add(this.Text_2);
            this.groupBox1.Controls.Add(this.Label2);
            this.groupBox1.Controls.Add(this.LText_1);
            this.groupBox1.Controls.Add(this.Text_1);
            this.groupBox1.Controls.Add(this.LengthLabel);
            this.groupBox1.Controls.Add(this.TokenLabel);
            this.groupBox1.Controls.Add(this.Label1);
            this.groupBox1.Controls.Add(this.Label4);
            this.groupBox1.Controls.Add(Label7);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(499, 336);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setting";
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(24, 214);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(179, 12);
            this.Label7.TabIndex = 20;
            this.Label7.Text = "Progressive signature counter";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(24, 187);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(143, 12);
            this.Label6.TabIndex = 17;
            this.Label6.Text = "Daily signature counter";
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(24, 133);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(185, 12);
            this.Label4.TabIndex = 11;
            this.Label4.Text = "Card Number Receipt Collection";
            // 
            // LText_10
            // 
            this.LText_10.Enabled = false;
            this.LText_10.Location = new System.Drawing.Point(382, 295);
            this.LText_10.Name = "LText_10";
            this.LText_10.Size = new System.Drawing.Size(100, 21);
            this.LText_10.TabIndex = 31;
            this.LText_10.Text = "7";
            this.LText_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_10
            // 
            this.Text_10.Location = new System.Drawing.Point(170, 295);
            this.Text_10.Name = "Text_10";
            this.Text_10.Size = new System.Drawing.Size(172, 21);
            this.Text_10.TabIndex = 30;
            // 
            // Label10
            // 
            this.Label10.AutoSize = true;
            this.Label10.Location = new System.Drawing.Point(24, 295);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(113, 12);
            this.Label10.TabIndex = 29;
            this.Label10.Text = "Number of document";
            // 
            // LText_9
            // 
            this.LText_9.Enabled = false;
            this.LText_9.Location = new System.Drawing.Point(382, 268);
            this.LText_9.Name = "LText_9";
            this.LText_9.Size = new System.Drawing.Size(100, 21);
            this.LText_9.TabIndex = 28;
            this.LText_9.Text = "6";
            this.LText_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_9
            // 
            this.Text_9.Location = new System.Drawing.Point(170, 268);
            this.Text_9.Name = "Text_9";
            this.Text_9.Size = new System.Drawing.Size(172, 21);
            this.Text_9.TabIndex = 27;
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(24, 268);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(95, 12);
            this.Label9.TabIndex = 26;
            this.Label9.Text = "Number of stamp";
            // 
            // LText_8
            // 
            this.LText_8.Enabled = false;
            this.LText_8.Location = new System.Drawing.Point(382, 241);
            this.LText_8.Name = "LText_8";
            this.LText_8.Size = new System.Drawing.Size(100, 21);
            this.LText_8.TabIndex = 25;
            this.LText_8.Text = "3";
            this.LText_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_8
            // 
            this.Text_8.Location = new System.Drawing.Point(170, 241);
            this.Text_8.Name = "Text_8";
            this.Text_8.Size = new System.Drawing.Size(172, 21);
            this.Text_8.TabIndex = 24;
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(24, 241);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(101, 12);
            this.Label8.TabIndex = 23;
            this.Label8.Text = "type of Document";
            // 
            // LText_7
            // 
            this.LText_7.Enabled = false;
            this.LText_7.Location = new System.Drawing.Point(382, 214);
            this.LText_7.Name = "LText_7";
            this.LText_7.Size = new System.Drawing.Size(100, 21);
            this.LText_7.TabIndex = 22;
            this.LText_7.Text = "5";
            this.LText_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_7
            // 
            this.Text_7.Location = new System.Drawing.Point(170, 214);
            this.Text_7.Name = "Text_7";
            this.Text_7.Size = new System.Drawing.Size(172, 21);
            this.Text_7.TabIndex = 21;
            // 
            // LText_6
            // 
            this.LText_6.Enabled = false;
            this.LText_6.Location = new System.Drawing.Point(382, 187);
            this.LText_6.Name = "LText_6";
            this.LText_6.Size = new System.Drawing.Size(100, 21);
            this.LText_6.TabIndex = 19;
            this.LText_6.Text = "5";
            this.LText_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_6
            // 
            this.Text_6.Location = new System.Drawing.Point(170, 187);
            this.Text_6.Name = "Text_6";
            this.Text_6.Size = new System.Drawing.Size(172, 21);
            this.Text_6.TabIndex = 18;
            // 
            // LText_5
            // 
            this.LText_5.Enabled = false;
            this.LText_5.Location = new System.Drawing.Point(382, 160);
            this.LText_5.Name = "LText_5";
            this.LText_5.Size = new System.Drawing.Size(100, 21);
            this.LText_5.TabIndex = 16;
            this.LText_5.Text = "12";
            this.LText_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_5
            // 
            this.Text_5.Location = new System.Drawing.Point(170, 160);
            this.Text_5.Name = "Text_5";
            this.Text_5.Size = new System.Drawing.Size(172, 21);
            this.Text_5.TabIndex = 15;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(24, 160);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(59, 12);
            this.Label5.TabIndex = 14;
            this.Label5.Text = "Date time";
            // 
            // LText_4
            // 
            this.LText_4.Enabled = false;
            this.LText_4.Location = new System.Drawing.Point(382, 133);
            this.LText_4.Name = "LText_4";
            this.LText_4.Size = new System.Drawing.Size(100, 21);
            this.LText_4.TabIndex = 13;
            this.LText_4.Text = "19";
            this.LText_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_4
            // 
            this.Text_4.Location = new System.Drawing.Point(170, 133);
            this.Text_4.Name = "Text_4";
            this.Text_4.Size = new System.Drawing.Size(172, 21);
            this.Text_4.TabIndex = 12;
            // 
            // LText_3
            // 
            this.LText_3.Enabled = false;
            this.LText_3.Location = new System.Drawing.Point(382, 106);
            this.LText_3.Name = "LText_3";
            this.LText_3.Size = new System.Drawing.Size(100, 21);
            this.LText_3.TabIndex = 10;
            this.LText_3.Text = "12";
            this.LText_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_3
            // 
            this.Text_3.Location = new System.Drawing.Point(170, 106);
            this.Text_3.Name = "Text_3";
            this.Text_3.Size = new System.Drawing.Size(172, 21);
            this.Text_3.TabIndex = 9;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(24, 106);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(107, 12);
            this.Label3.TabIndex = 8;
            this.Label3.Text = "Serial number ESD";
            // 
            // LText_2
            // 
            this.LText_2.Enabled = false;
            this.LText_2.Location = new System.Drawing.Point(382, 79);
            this.LText_2.Name = "LText_2";
            this.LText_2.Size = new System.Drawing.Size(100, 21);
            this.LText_2.TabIndex = 7;
            this.LText_2.Text = "9";
            this.LText_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_2
            // 
            this.Text_2.Location = new System.Drawing.Point(170, 79);
            this.Text_2.Name = "Text_2";
            this.Text_2.Size = new System.Drawing.Size(172, 21);
            this.Text_2.TabIndex = 6;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(24, 79);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(107, 12);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "Receiver Tax code";
            // 
            // LText_1
            // 
            this.LText_1.Enabled = false;
            this.LText_1.Location = new System.Drawing.Point(382, 52);
            this.LText_1.Name = "LText_1";
            this.LText_1.Size = new System.Drawing.Size(100, 21);
            this.LText_1.TabIndex = 4;
            this.LText_1.Text = "9";
            this.LText_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_1
            // 
            this.Text_1.Location = new System.Drawing.Point(170, 52);
            this.Text_1.Name = "Text_1";
            this.Text_1.Size = new System.Drawing.Size(172, 21);
            this.Text_1.TabIndex = 3;
            // 
            // LengthLabel
            // 
            this.LengthLabel.AutoSize = true;
            this.LengthLabel.Location = new System.Drawing.Point(380, 28);
            this.LengthLabel.Name = "LengthLabel";
            this.LengthLabel.Size = new System.Drawing.Size(41, 12);
            this.LengthLabel.TabIndex = 2;
            this.LengthLabel.Text = "Length";
            // 
            // TokenLabel
            // 
            this.TokenLabel.AutoSize = true;
            this.TokenLabel.Location = new System.Drawing.Point(168, 28);
            this.TokenLabel.Name = "TokenLabel";
            this.TokenLabel.Size = new System.Drawing.Size(35, 12);
            this.TokenLabel.TabIndex = 1;
            this.TokenLabel.Text = "Token";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(24, 52);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(95, 12);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Editor tax code";
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(523, 375);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(119, 32);
            this.CancelButton.TabIndex = 7;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(385, 375);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(119, 32);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.LText_20);
            this.groupBox2.Controls.Add(this.Text_20);
            this.groupBox2.Controls.Add(this.Label20);
            this.groupBox2.Controls.Add(this.LText_19);
            this.groupBox2.Controls.Add(this.Text_19);
            this.groupBox2.Controls.Add(this.LText_18);
            this.groupBox2.Controls.Add(this.Text_18);
            this.groupBox2.Controls.Add(this.LText_17);
            this.groupBox2.Controls.Add(this.Text_17);
            this.groupBox2.Controls.Add(this.LText_16);
            this.groupBox2.Controls.Add(this.Text_16);
            this.groupBox2.Controls.Add(this.LText_15);
            this.groupBox2.Controls.Add(this.Text_15);
            this.groupBox2.Controls.Add(this.LText_14);
            this.groupBox2.Controls.Add(this.Text_14);
            this.groupBox2.Controls.Add(this.LText_13);
            this.groupBox2.Controls.Add(this.Text_13);
            this.groupBox2.Controls.Add(this.LText_12);
            this.groupBox2.Controls.Add(this.Text_12);
            this.groupBox2.Controls.Add(this.LText_11);
            this.groupBox2.Controls.Add(this.Text_11);
            this.groupBox2.Controls.Add(this.LengthLabel1);
            this.groupBox2.Controls.Add(this.TokenLabel1);
            this.groupBox2.Controls.Add(this.Label19);
            this.groupBox2.Controls.Add(this.Label18);
            this.groupBox2.Controls.Add(this.Label17);
            this.groupBox2.Controls.Add(this.Label16);
            this.groupBox2.Controls.Add(this.Label15);
            this.groupBox2.Controls.Add(this.Label14);
            this.groupBox2.Controls.Add(this.Label13);
            this.groupBox2.Controls.Add(this.Label12);
            this.groupBox2.Controls.Add(this.Label11);
            this.groupBox2.Location = new System.Drawing.Point(517, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(499, 336);
            this.groupBox2.TabIndex = 32;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Setting";
            // 
            // LText_20
            // 
            this.LText_20.Enabled = false;
            this.LText_20.Location = new System.Drawing.Point(382, 295);
            this.LText_20.Name = "LText_20";
            this.LText_20.Size = new System.Drawing.Size(100, 21);
            this.LText_20.TabIndex = 31;
            this.LText_20.Text = "40";
            this.LText_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_20
            // 
            this.Text_20.Location = new System.Drawing.Point(170, 295);
            this.Text_20.Name = "Text_20";
            this.Text_20.Size = new System.Drawing.Size(172, 21);
            this.Text_20.TabIndex = 30;
            // 
            // Label20
            // 
            this.Label20.AutoSize = true;
            this.Label20.Location = new System.Drawing.Point(24, 295);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(59, 12);
            this.Label20.TabIndex = 29;
            this.Label20.Text = "SIGNATURE";
            // 
            // LText_19
            // 
            this.LText_19.Enabled = false;
            this.LText_19.Location = new System.Drawing.Point(382, 268);
            this.LText_19.Name = "LText_19";
            this.LText_19.Size = new System.Drawing.Size(100, 21);
            this.LText_19.TabIndex = 28;
            this.LText_19.Text = "10";
            this.LText_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_19
            // 
            this.Text_19.Location = new System.Drawing.Point(170, 268);
            this.Text_19.Name = "Text_19";
            this.Text_19.Size = new System.Drawing.Size(172, 21);
            this.Text_19.TabIndex = 27;
            // 
            // LText_18
            // 
            this.LText_18.Enabled = false;
            this.LText_18.Location = new System.Drawing.Point(382, 241);
            this.LText_18.Name = "LText_18";
            this.LText_18.Size = new System.Drawing.Size(100, 21);
            this.LText_18.TabIndex = 25;
            this.LText_18.Text = "10";
            this.LText_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_18
            // 
            this.Text_18.Location = new System.Drawing.Point(170, 241);
            this.Text_18.Name = "Text_18";
            this.Text_18.Size = new System.Drawing.Size(172, 21);
            this.Text_18.TabIndex = 24;
            // 
            // LText_17
            // 
            this.LText_17.Enabled = false;
            this.LText_17.Location = new System.Drawing.Point(382, 214);
            this.LText_17.Name = "LText_17";
            this.LText_17.Size = new System.Drawing.Size(100, 21);
            this.LText_17.TabIndex = 22;
            this.LText_17.Text = "10";
            this.LText_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_17
            // 
            this.Text_17.Location = new System.Drawing.Point(170, 214);
            this.Text_17.Name = "Text_17";
            this.Text_17.Size = new System.Drawing.Size(172, 21);
            this.Text_17.TabIndex = 21;
            // 
            // LText_16
            // 
            this.LText_16.Enabled = false;
            this.LText_16.Location = new System.Drawing.Point(382, 187);
            this.LText_16.Name = "LText_16";
            this.LText_16.Size = new System.Drawing.Size(100, 21);
            this.LText_16.TabIndex = 19;
            this.LText_16.Text = "10";
            this.LText_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_16
            // 
            this.Text_16.Location = new System.Drawing.Point(170, 187);
            this.Text_16.Name = "Text_16";
            this.Text_16.Size = new System.Drawing.Size(172, 21);
            this.Text_16.TabIndex = 18;
            // 
            // LText_15
            // 
            this.LText_15.Enabled = false;
            this.LText_15.Location = new System.Drawing.Point(382, 160);
            this.LText_15.Name = "LText_15";
            this.LText_15.Size = new System.Drawing.Size(100, 21);
            this.LText_15.TabIndex = 16;
            this.LText_15.Text = "10";
            this.LText_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_15
            // 
            this.Text_15.Location = new System.Drawing.Point(170, 160);
            this.Text_15.Name = "Text_15";
            this.Text_15.Size = new System.Drawing.Size(172, 21);
            this.Text_15.TabIndex = 15;
            // 
            // LText_14
            // 
            this.LText_14.Enabled = false;
            this.LText_14.Location = new System.Drawing.Point(382, 133);
            this.LText_14.Name = "LText_14";
            this.LText_14.Size = new System.Drawing.Size(100, 21);
            this.LText_14.TabIndex = 13;
            this.LText_14.Text = "10";
            this.LText_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_14
            // 
            this.Text_14.Location = new System.Drawing.Point(170, 133);
            this.Text_14.Name = "Text_14";
            this.Text_14.Size = new System.Drawing.Size(172, 21);
            this.Text_14.TabIndex = 12;
            // 
            // LText_13
            // 
            this.LText_13.Enabled = false;
            this.LText_13.Location = new System.Drawing.Point(382, 106);
            this.LText_13.Name = "LText_13";
            this.LText_13.Size = new System.Drawing.Size(100, 21);
            this.LText_13.TabIndex = 10;
            this.LText_13.Text = "10";
            this.LText_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_13
            // 
            this.Text_13.Location = new System.Drawing.Point(170, 106);
            this.Text_13.Name = "Text_13";
            this.Text_13.Size = new System.Drawing.Size(172, 21);
            this.Text_13.TabIndex = 9;
            // 
            // LText_12
            // 
            this.LText_12.Enabled = false;
            this.LText_12.Location = new System.Drawing.Point(382, 79);
            this.LText_12.Name = "LText_12";
            this.LText_12.Size = new System.Drawing.Size(100, 21);
            this.LText_12.TabIndex = 7;
            this.LText_12.Text = "10";
            this.LText_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_12
            // 
            this.Text_12.Location = new System.Drawing.Point(170, 79);
            this.Text_12.Name = "Text_12";
            this.Text_12.Size = new System.Drawing.Size(172, 21);
            this.Text_12.TabIndex = 6;
            // 
            // LText_11
            // 
            this.LText_11.Enabled = false;
            this.LText_11.Location = new System.Drawing.Point(382, 52);
            this.LText_11.Name = "LText_11";
            this.LText_11.Size = new System.Drawing.Size(100, 21);
            this.LText_11.TabIndex = 4;
            this.LText_11.Text = "10";
            this.LText_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text_11
            // 
            this.Text_11.Location = new System.Drawing.Point(170, 52);
            this.Text_11.Name = "Text_11";
            this.Text_11.Size = new System.Drawing.Size(172, 21);
            this.Text_11.TabIndex = 3;
            // 
            // LengthLabel1
            // 
            this.LengthLabel1.AutoSize = true;
            this.LengthLabel1.Location = new System.Drawing.Point(380, 28);
            this.LengthLabel1.Name = "LengthLabel1";
            this.LengthLabel1.Size = new System.Drawing.Size(41, 12);
            this.LengthLabel1.TabIndex = 2;
            this.LengthLabel1.Text = "Length";
            // 
            // TokenLabel1
            // 
            this.TokenLabel1.AutoSize = true;
            this.TokenLabel1.Location = new System.Drawing.Point(168, 28);
            this.TokenLabel1.Name = "TokenLabel1";
            this.TokenLabel1.Size = new System.Drawing.Size(35, 12);
            this.TokenLabel1.TabIndex = 1;
            this.TokenLabel1.Text = "Token";
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new System.Drawing.Point(24, 268);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(35, 12);
            this.Label19.TabIndex = 0;
            this.Label19.Text = "TAX D";
            // 
            // Label18
            // 
            this.Label18.AutoSize = true;
            this.Label18.Location = new System.Drawing.Point(24, 241);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(35, 12);
            this.Label18.TabIndex = 0;
            this.Label18.Text = "TAX C";
            // 
            // Label17
            // 
            this.Label17.AutoSize = true;
            this.Label17.Location = new System.Drawing.Point(24, 214);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(35, 12);
            this.Label17.TabIndex = 0;
            this.Label17.Text = "TAX B";
            // 
            // Label16
            // 
            this.Label16.AutoSize = true;
            this.Label16.Location = new System.Drawing.Point(24, 187);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.Size(35, 12);
            this.Label16.TabIndex = 0;
            this.Label16.Text = "TAX A";
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.Label15.Location = new System.Drawing.Point(24, 160);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(35, 12);
            this.Label15.TabIndex = 0;
            this.Label15.Text = "NET E";
            // 
            // Label14
            // 
            this.Label14.AutoSize = true;
            this.Label14.Location = new System.Drawing.Point(24, 133);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(35, 12);
            this.Label14.TabIndex = 0;
            this.Label14.Text = "NET D";
            // 
            // Label13
            // 
            this.Label13.AutoSize = true;
            this.Label13.Location = new System.Drawing.Point(24, 106);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(35, 12);
            this.Label13.TabIndex = 0;
            this.Label13.Text = "NET C";
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Location = new System.Drawing.Point(24, 79);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(35, 12);
            this.Label12.TabIndex = 0;
            this.Label12.Text = "NET B";
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(24, 52);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(35, 12);
            this.Label11.TabIndex = 0;
            this.Label11.Text = "NET A";
            // 
            // ETextSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1027, 423);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "ETextSettingForm";
            this.Text = "E-Text Setting";
            this.Load += new System.EventHandler(this.ETextSettingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
