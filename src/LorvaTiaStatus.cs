/*
 * Shows one device's status flags and firmware version in a read-only grid. Callers set Status,
 * Version and Socket before the form is shown. On Load, Version goes into the text box and
 * Load_Status builds one grid row per flag from Status. Refresh replaces Status with a fresh
 * "STATUS" reply and rebuilds the same rows. Read_Resource replaces the designer's English texts
 * with mylanguage strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Shows the status and the firmware version of one device, as FMUMainForm read them with
    /// "STATUS" and "VERSION". Status is the reply split by SysFun.Fetch_Status: fields 1 and 2 are
    /// the two status bytes in hex, whose bits 0 to 7 are the flags of StatusKeys in turn, and
    /// field 16 is "1" while the last Z has not been received (the field the Normal pass reads).
    /// Refresh reads the status again from Socket.
    /// </summary>
    public class LorvaTiaStatus : CommForm
    {
        /// <summary>
        /// The mylanguage keys of the status bits: the first byte's bits 0 to 7, then the second
        /// byte's bits 0 to 6.
        /// </summary>
        private static readonly string[] StatusKeys = new string[] {
            "Devicebusy", "Fatalerror", "PrinterPaperEnd", "CMOSresetindication",
            "Printeronline", "Useroperationinprogress", "Fiscalunitonline", "BatteryGood",
            "Reservedsettozero", "Opendayinthedevice", "SignatureInProgress", "RecoverInProgress",
            "Fiscalwarningindicator", "Reachedthemaximumnumberofsignatures", "Thefiscalfileisnowfull" };

        /// <summary>
        /// Must hold at least three fields before Load, because Load_Status reads indexes 1 and 2
        /// as hex. A shorter list or non-hex text makes the load throw.
        /// </summary>
        public List<string> Status;
        public string Version;
        /// <summary>
        /// Port or connection name of the device, for the Refresh button's "STATUS" request.
        /// </summary>
        public string Socket;
        private IContainer components = null;
        private DataGridView MyDataGridView;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Note;
        private DataGridViewCheckBoxColumn Flag;
        private Label VersionLabel;
        private TextBox VersionText;
        private Button RefreshButton;
        private Button ExitButton;

        public LorvaTiaStatus()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, since it sets the texts of the controls created
            // there.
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

        private void InitializeComponent()
        {
            this.MyDataGridView = new DataGridView();
            this.Index = new DataGridViewTextBoxColumn();
            this.Note = new DataGridViewTextBoxColumn();
            this.Flag = new DataGridViewCheckBoxColumn();
            this.VersionLabel = new Label();
            this.VersionText = new TextBox();
            this.RefreshButton = new Button();
            this.ExitButton = new Button();
            ((ISupportInitialize)(this.MyDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // MyDataGridView
            // 
            this.MyDataGridView.AllowUserToAddRows = false;
            this.MyDataGridView.AllowUserToDeleteRows = false;
            this.MyDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MyDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Index,
            this.Note,
            this.Flag});
            this.MyDataGridView.Location = new Point(13, 13);
            this.MyDataGridView.Name = "MyDataGridView";
            this.MyDataGridView.ReadOnly = true;
            this.MyDataGridView.RowHeadersVisible = false;
            this.MyDataGridView.RowTemplate.Height = 23;
            this.MyDataGridView.Size = new Size(383, 300);
            this.MyDataGridView.TabIndex = 0;
            // 
            // Index
            // 
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Width = 50;
            // 
            // Note
            // 
            this.Note.HeaderText = "Note";
            this.Note.Name = "Note";
            this.Note.ReadOnly = true;
            this.Note.Width = 250;
            // 
            // Flag
            // 
            this.Flag.HeaderText = "Status";
            this.Flag.Name = "Flag";
            this.Flag.ReadOnly = true;
            this.Flag.Width = 60;
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new Point(13, 327);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(47, 12);
            this.VersionLabel.TabIndex = 1;
            this.VersionLabel.Text = "Version";
            // 
            // VersionText
            // 
            this.VersionText.Location = new Point(90, 324);
            this.VersionText.Name = "VersionText";
            this.VersionText.ReadOnly = true;
            this.VersionText.Size = new Size(306, 21);
            this.VersionText.TabIndex = 2;
            // 
            // RefreshButton
            // 
            this.RefreshButton.Location = new Point(67, 360);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new Size(79, 31);
            this.RefreshButton.TabIndex = 3;
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new EventHandler(this.RefreshButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(263, 360);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(79, 31);
            this.ExitButton.TabIndex = 4;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // LorvaTiaStatus
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(409, 403);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.VersionText);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.MyDataGridView);
            this.MaximizeBox = false;
            this.Name = "LorvaTiaStatus";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fmu Status";
            this.Load += new EventHandler(this.LorvaTiaStatus_Load);
            ((ISupportInitialize)(this.MyDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("FmuStatus");
            this.Index.HeaderText = mylanguage.GetString("Index");
            this.Note.HeaderText = mylanguage.GetString("Note");
            this.Flag.HeaderText = mylanguage.GetString("Status");
            this.VersionLabel.Text = mylanguage.GetString("Version");
            this.RefreshButton.Text = mylanguage.GetString("Refresh");
            this.ExitButton.Text = mylanguage.GetString("Exit");
        }

        private void LorvaTiaStatus_Load(object sender, EventArgs e)
        {
            // A null Version leaves the box empty.
            this.VersionText.Text = this.Version;
            this.Load_Status();
        }

        /// <summary>
        /// One row per flag, numbered from 1 and checked when set. Example: "00/09/00/..." checks
        /// Devicebusy and CMOSresetindication. The last row is field 16 of a full 17-field reply.
        /// </summary>
        private void Load_Status()
        {
            // Cleared first so a Refresh rebuilds the rows instead of appending a second set.
            this.MyDataGridView.Rows.Clear();
            // The second byte is shifted above the first so one mask can test all the flags.
            // Example: fields "09" and "12" give 0x09 | 0x1200 = 0x1209. That sets bits 0 and 3
            // (Devicebusy, CMOSresetindication) and bits 9 and 12 (Opendayinthedevice,
            // Fiscalwarningindicator). Bit 15 has no key and is not shown.
            int bits = Convert.ToInt32(this.Status[1], 16) | (Convert.ToInt32(this.Status[2], 16) << 8);
            for (int i = 0; i < StatusKeys.Length; i++)
            {
                this.MyDataGridView.Rows.Add(i + 1, mylanguage.GetString(StatusKeys[i]), (bits & (1 << i)) != 0);
            }
            // The count check keeps a reply shorter than 17 fields from indexing past its end;
            // such a reply shows this row, numbered 16, unchecked.
            this.MyDataGridView.Rows.Add(StatusKeys.Length + 1, mylanguage.GetString("LASTZNOSENDTOSERVER"), (this.Status.Count == 17) && (this.Status[16] == "1"));
        }

        /// <summary>
        /// Reads the status again, as FMUMainForm does before opening this form; an error text is
        /// logged and the rows stay as they were.
        /// </summary>
        private void RefreshButton_Click(object sender, EventArgs e)
        {
            FmuPrinter printer = new FmuPrinter();
            object o = null;
            string err = printer.ReceiveFlag(this.Socket, "STATUS", ref o, true);
            // With no reply object the click ends silently: nothing is logged and Status is kept.
            if (o == null)
            {
                return;
            }
            // Only a blank error text counts as success, and only then is the reply parsed.
            if (err.Trim().Length == 0)
            {
                this.Status = SysFun.Fetch_Status(o.ToString());
                this.Load_Status();
            }
            else
            {
                SysFun.Save_Log(err, "Error", SysParam.MyDataGridView);
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
