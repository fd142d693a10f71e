/*
 * Collects a range for a printer report, given either as two Z numbers or as two dates, and sends
 * it through FmuPrinter.ReceiveFlag on Socket. The caller sets Socket and, when needed,
 * bReadFiscalReport before showing the form. With the flag clear, OK sends GETZ or GETF and closes
 * the form when no error comes back. With the flag set, OK sends ReadZ or ReadF and shows the
 * reply in a FiscalReportForm; in Z-number mode it also fetches the report lines one by one with
 * the Q command.
 */
namespace LorvaTia
{
    using IrisSkin2;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows.Forms;

    public class ZToZForm : CommForm
    {
        /// <summary>
        /// Set by the caller. It switches OK between the GETZ/GETF commands and the ReadZ/ReadF
        /// commands, which also open a FiscalReportForm.
        /// </summary>
        public bool bReadFiscalReport = false;
        private Button CancelButton;
        private IContainer components = null;
        private DateTimePicker Date1;
        private DateTimePicker Date2;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Button OKButton;
        /// <summary>
        /// Passed unchanged as the first argument of every ReceiveFlag call; this class never
        /// assigns it.
        /// </summary>
        public string Socket;
        private RadioButton BYZRadio;
        private RadioButton BYDateRadio;
        private TextBox Text_1;
        private TextBox Text_2;

        public ZToZForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Date1 and Date2 sit at the same positions as Text_1 and Text_2, so this handler and
        /// BYZRadio_CheckedChanged swap which pair is visible. Both radio buttons raise
        /// CheckedChanged on a switch, and each handler follows only its own button.
        /// </summary>
        private void BYDateRadio_CheckedChanged(object sender, EventArgs e)
        {
            this.Date1.Visible = this.BYDateRadio.Checked;
            this.Date2.Visible = this.BYDateRadio.Checked;
        }

        private void BYZRadio_CheckedChanged(object sender, EventArgs e)
        {
            this.Text_1.Visible = this.BYZRadio.Checked;
            this.Text_2.Visible = this.BYZRadio.Checked;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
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
        /// BYZRadio starts checked and the date pickers start hidden, which matches number mode.
        /// label1 and label2 serve both modes.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Text_1 = new System.Windows.Forms.TextBox();
            this.Text_2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.Date1 = new System.Windows.Forms.DateTimePicker();
            this.Date2 = new System.Windows.Forms.DateTimePicker();
            this.BYZRadio = new System.Windows.Forms.RadioButton();
            this.BYDateRadio = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(74, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "From";
            // 
            // Text_1
            // 
            this.Text_1.Location = new System.Drawing.Point(141, 49);
            this.Text_1.Name = "Text_1";
            this.Text_1.Size = new System.Drawing.Size(148, 21);
            this.Text_1.TabIndex = 1;
            // 
            // Text_2
            // 
            this.Text_2.AcceptsTab = true;
            this.Text_2.Location = new System.Drawing.Point(141, 99);
            this.Text_2.Name = "Text_2";
            this.Text_2.Size = new System.Drawing.Size(148, 21);
            this.Text_2.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(74, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "To";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(56, 163);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(103, 39);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(204, 163);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(103, 39);
            this.CancelButton.TabIndex = 5;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // Date1
            // 
            this.Date1.Location = new System.Drawing.Point(141, 49);
            this.Date1.Name = "Date1";
            this.Date1.Size = new System.Drawing.Size(148, 21);
            this.Date1.TabIndex = 6;
            this.Date1.Visible = false;
            // 
            // Date2
            // 
            this.Date2.Location = new System.Drawing.Point(141, 99);
            this.Date2.Name = "Date2";
            this.Date2.Size = new System.Drawing.Size(148, 21);
            this.Date2.TabIndex = 7;
            this.Date2.Visible = false;
            // 
            // BYZRadio
            // 
            this.BYZRadio.AutoSize = true;
            this.BYZRadio.Checked = true;
            this.BYZRadio.Location = new System.Drawing.Point(6, 14);
            this.BYZRadio.Name = "BYZRadio";
            this.BYZRadio.Size = new System.Drawing.Size(47, 16);
            this.BYZRadio.TabIndex = 8;
            this.BYZRadio.TabStop = true;
            this.BYZRadio.Text = "By Z";
            this.BYZRadio.UseVisualStyleBackColor = true;
            this.BYZRadio.CheckedChanged += new System.EventHandler(this.BYZRadio_CheckedChanged);
            // 
            // BYDateRadio
            // 
            this.BYDateRadio.AutoSize = true;
            this.BYDateRadio.Location = new System.Drawing.Point(120, 14);
            this.BYDateRadio.Name = "BYDateRadio";
            this.BYDateRadio.Size = new System.Drawing.Size(65, 16);
            this.BYDateRadio.TabIndex = 9;
            this.BYDateRadio.Text = "By Date";
            this.BYDateRadio.UseVisualStyleBackColor = true;
            this.BYDateRadio.CheckedChanged += new System.EventHandler(this.BYDateRadio_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BYDateRadio);
            this.groupBox1.Controls.Add(this.BYZRadio);
            this.groupBox1.Location = new System.Drawing.Point(12, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 36);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            // 
            // ZToZForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 244);
            this.Controls.Add(this.Date2);
            this.Controls.Add(this.Date1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Text_2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Text_1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "ZToZForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Z To Z";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// By number: both values must be integers from 1 to 9999 with From &lt;= To, and
        /// they are sent as "From/To", e.g. "12/15". By date: From must not be after To, and the
        /// dates are sent as ddMMyy, e.g. "010524/310524".
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (this.BYZRadio.Checked)
            {
                if (this.Text_1.Text.Length == 0)
                {
                    MessageBox.Show("From can't be null!");
                    this.Text_1.Focus();
                }
                else if (!SysFun.IsInteger(this.Text_1.Text))
                {
                    MessageBox.Show("From must be integer!");
                    this.Text_1.Focus();
                }
                else if ((int.Parse(this.Text_1.Text) < 1) || (int.Parse(this.Text_1.Text) > 9999))
                {
                    MessageBox.Show("From must be between 1 and 9999!");
                    this.Text_1.Focus();
                }
                else if (this.Text_2.Text.Length == 0)
                {
                    MessageBox.Show("To can't be null!");
                    this.Text_2.Focus();
                }
                else if (!SysFun.IsInteger(this.Text_2.Text))
                {
                    MessageBox.Show("To must be integer!");
                    this.Text_2.Focus();
                }
                else if ((int.Parse(this.Text_2.Text) < 1) || (int.Parse(this.Text_2.Text) > 9999))
                {
                    MessageBox.Show("To must be between 1 and 9999!");
                    this.Text_2.Focus();
                }
                else if (int.Parse(this.Text_1.Text) > int.Parse(this.Text_2.Text))
                {
                    MessageBox.Show("To must >= From!");
                    this.Text_2.Focus();
                }
                else
                {
                    // reply goes in by ref carrying the "From/To" request and is read again after
                    // the call as the printer's answer.
                    FmuPrinter printer = new FmuPrinter();
                    object reply = this.Text_1.Text + "/" + this.Text_2.Text;
                    string err = null;
                    if (this.bReadFiscalReport)
                    {
                        err = printer.ReceiveFlag(this.Socket, "ReadZ", ref reply, true);
                    }
                    else
                    {
                        err = printer.ReceiveFlag(this.Socket, "GETZ", ref reply, true);
                    }
                    // A null reply ends the handler with the form still open and no message shown
                    // here.
                    if (reply == null)
                    {
                        return;
                    }
                    // err is trimmed without a null check, so this path depends on ReceiveFlag
                    // returning a string whenever reply is non-null.
                    if (err.Trim().Length == 0)
                    {
                        // The form closes only when err is blank; otherwise it stays open.
                        if (this.bReadFiscalReport)
                        {
                            Thread.Sleep(10);
                            string bodyTxt = "";
                            object lineReply = "0";
                            string lineErr = printer.ReceiveFlag(this.Socket, "Q", ref lineReply, true);
                            if ((lineReply != null) && (lineErr.Trim().Length == 0))
                            {
                                string[] lineRange = lineReply.ToString().Split(new char[] { ' ' });
                                if (lineRange.Length == 2)
                                {
                                    for (int i = int.Parse(lineRange[0]); 
                                        i <= int.Parse(lineRange[1]); i++)
                                    {
                                        lineReply = i.ToString();
                                        lineErr = printer.ReceiveFlag(this.Socket, "Q", ref lineReply, true);
                                        // A line whose request fails or returns null is skipped
                                        // without a marker, so gaps leave no trace in bodyTxt.
                                        if ((lineReply != null) && (lineErr.Trim().Length == 0))
                                        {
                                            bodyTxt = bodyTxt + lineReply.ToString() + "\r\n";
                                        }
                                        Thread.Sleep(10);
                                    }
                                }
                            }
                            // The ReadZ reply is passed to the report form's constructor, and the
                            // collected lines go to sLogTxt.
                            FiscalReportForm form = new FiscalReportForm(reply.ToString());
                            form.sLogTxt = bodyTxt;
                            form.ShowDialog();
                            form.Dispose();
                            form = null;
                        }
                        base.Close();
                    }
                }
            }
            else
            {
                DateTime fromDate = this.Date1.Value;
                DateTime toDate = this.Date2.Value;
                // Compare returns a positive value only when From is later, so equal values pass.
                // The time parts of the pickers' values also take part in the comparison.
                if (DateTime.Compare(fromDate, toDate) > 0)
                {
                    MessageBox.Show("To must be later than From!");
                    this.Date2.Focus();
                }
                else
                {
                    FmuPrinter printer = new FmuPrinter();
                    object reply = fromDate.ToString("ddMMyy") + "/" + toDate.ToString("ddMMyy");
                    string err = null;
                    if (this.bReadFiscalReport)
                    {
                        err = printer.ReceiveFlag(this.Socket, "ReadF", ref reply, true);
                    }
                    else
                    {
                        err = printer.ReceiveFlag(this.Socket, "GETF", ref reply, true);
                    }
                    if (reply == null)
                    {
                        return;
                    }
                    if (err.Trim().Length == 0)
                    {
                        if (this.bReadFiscalReport)
                        {
                            // In date mode the report form shows only the ReadF reply; no Q line
                            // fetch is done.
                            FiscalReportForm form = new FiscalReportForm(reply.ToString());
                            form.ShowDialog();
                            form.Dispose();
                            form = null;
                        }
                        base.Close();
                    }

                }
            }
        }
    }
}
