/*
 * Lets the user view and change a device's clock. On opening, the form fills its boxes from the
 * device's reply; Default copies the computer's clock into them; Save sends them back and closes
 * only on success. Both pickers hold a full DateTime, but the date is read only from the first and
 * the time only from the second. Socket is set by the caller and passed to both device calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Reads a device's clock when it opens and sets it on Save, both through FmuPrinter's
    /// "DateTime": with no value it reads the clock ("ddMMyyHHmm..."), with a value
    /// "ddMMyy/HHmm" it sets it. Default puts the computer's date and time in the boxes.
    /// </summary>
    public class DateTimeSetForm : CommForm
    {
        /// <summary>
        /// This is passed unchanged to FmuPrinter.ReceiveFlag on load and on save; the form never
        /// sets it itself.
        /// </summary>
        public string Socket;
        private IContainer components = null;
        private Label DateTimeLabel;
        private DateTimePicker DatePicker;
        private DateTimePicker TimePicker;
        private Button DefaultButton;
        private Button SaveButton;
        private Button ExitButton;

        public DateTimeSetForm()
        {
            this.InitializeComponent();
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
            this.DateTimeLabel = new Label();
            this.DatePicker = new DateTimePicker();
            this.TimePicker = new DateTimePicker();
            this.DefaultButton = new Button();
            this.SaveButton = new Button();
            this.ExitButton = new Button();
            this.SuspendLayout();
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.AutoSize = true;
            this.DateTimeLabel.Location = new Point(24, 32);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new Size(53, 12);
            this.DateTimeLabel.TabIndex = 0;
            this.DateTimeLabel.Text = "DateTime";
            // 
            // DatePicker
            // 
            this.DatePicker.CustomFormat = "dd/MM/yyyy";
            this.DatePicker.Format = DateTimePickerFormat.Custom;
            this.DatePicker.Location = new Point(110, 28);
            this.DatePicker.Name = "DatePicker";
            this.DatePicker.Size = new Size(110, 21);
            this.DatePicker.TabIndex = 1;
            // 
            // TimePicker
            // 
            this.TimePicker.CustomFormat = "HH:mm";
            this.TimePicker.Format = DateTimePickerFormat.Custom;
            this.TimePicker.Location = new Point(230, 28);
            this.TimePicker.Name = "TimePicker";
            this.TimePicker.ShowUpDown = true;
            this.TimePicker.Size = new Size(70, 21);
            this.TimePicker.TabIndex = 2;
            // 
            // DefaultButton
            // 
            this.DefaultButton.Location = new Point(24, 80);
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Size = new Size(84, 31);
            this.DefaultButton.TabIndex = 3;
            this.DefaultButton.Text = "Default";
            this.DefaultButton.UseVisualStyleBackColor = true;
            this.DefaultButton.Click += new EventHandler(this.DefaultButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new Point(120, 80);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(84, 31);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(216, 80);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(84, 31);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // DateTimeSetForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 130);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.DefaultButton);
            this.Controls.Add(this.TimePicker);
            this.Controls.Add(this.DatePicker);
            this.Controls.Add(this.DateTimeLabel);
            this.MaximizeBox = false;
            this.Name = "DateTimeSetForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DateTime Setting";
            this.Load += new EventHandler(this.DateTimeSetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("DateTimeSetting");
            this.DateTimeLabel.Text = mylanguage.GetString("DateTime");
            this.DefaultButton.Text = mylanguage.GetString("Default");
            this.SaveButton.Text = mylanguage.GetString("Save");
            this.ExitButton.Text = mylanguage.GetString("Exit");
        }

        /// <summary>
        /// The reply starts with the date as ddMMyy and the time as HHmm, e.g. "2405251432" for
        /// 24/05/2025 14:32. When the device does not answer, the boxes keep the computer's clock.
        /// </summary>
        private void DateTimeSetForm_Load(object sender, EventArgs e)
        {
            FmuPrinter printer = new FmuPrinter();
            object o = null;
            string err = printer.ReceiveFlag(this.Socket, "DateTime", ref o, true);
            // A reply is used only when o came back filled and the error text is blank; otherwise
            // the pickers keep their initial value.
            if ((o == null) || (err.Trim().Length != 0))
            {
                return;
            }
            // Only the first ten characters are parsed, so the reply must start with ten digits in
            // that order. The invariant culture maps a two-digit year such as 25 to 2025.
            DateTime clock = DateTime.ParseExact(o.ToString().Substring(0, 10), "ddMMyyHHmm", CultureInfo.InvariantCulture);
            // Both pickers get the whole value, and each shows only its own part through its
            // custom format.
            this.DatePicker.Value = clock;
            this.TimePicker.Value = clock;
        }

        private void DefaultButton_Click(object sender, EventArgs e)
        {
            this.DatePicker.Value = DateTime.Now;
            this.TimePicker.Value = DateTime.Now;
        }

        /// <summary>
        /// Sends the date and the time as "ddMMyy/HHmm", e.g. "240525/1432". The form closes only
        /// after the device accepted it, so on an error the user can change the values and retry.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            FmuPrinter printer = new FmuPrinter();
            // The slash is joined outside the format strings, so the culture's date separator
            // never replaces it.
            object o = this.DatePicker.Value.ToString("ddMMyy", CultureInfo.InvariantCulture) + "/" + this.TimePicker.Value.ToString("HHmm", CultureInfo.InvariantCulture);
            string err = printer.ReceiveFlag(this.Socket, "DateTime", ref o, true);
            if (o == null)
            {
                return;
            }
            if (err.Trim().Length == 0)
            {
                base.Close();
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
