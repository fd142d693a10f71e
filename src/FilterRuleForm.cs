/*
 * A modal dialog that lists three filtering-rule choices, with OK and Cancel buttons that set its
 * DialogResult. The designer's English captions are replaced with strings from mylanguage, and the
 * caller reads the choice from the public myListBox.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace LorvaTia
{
	public partial class FilterRuleForm : Form
	{
		public FilterRuleForm()
		{
			this.InitializeComponent();
			this.Read_Resource();
			// This must come after Read_Resource, which clears the list and re-adds three items,
			// so index 0 selects the first rule by default.
			this.myListBox.SelectedIndex = 0;
		}

		private void Read_Resource()
		{
			this.OkButton.Text = mylanguage.GetString("OK");
			this.CancelButton.Text = mylanguage.GetString("Cancel");
			this.myListBox.Items.Clear();
			this.myListBox.Items.AddRange(new object[]
			{
				mylanguage.GetString("Droptoken"),
				mylanguage.GetString("Insertsignatureafterdocument"),
				mylanguage.GetString("Insertsignaturebetween\u0385\u00AD")
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.CancelButton = new Button();
			this.OkButton = new Button();
			this.myListBox = new ListBox();
			base.SuspendLayout();
			this.CancelButton.DialogResult = DialogResult.Cancel;
			this.CancelButton.Location = new Point(155, 298);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new Size(119, 32);
			this.CancelButton.TabIndex = 5;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.OkButton.DialogResult = DialogResult.OK;
			this.OkButton.Location = new Point(17, 298);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new Size(119, 32);
			this.OkButton.TabIndex = 4;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.myListBox.FormattingEnabled = true;
			this.myListBox.ItemHeight = 12;
			this.myListBox.Items.AddRange(new object[]
			{
				"Drop token",
				"Insert signature after document",
				"Insert signature between…"
			});
			this.myListBox.Location = new Point(2, 6);
			this.myListBox.Name = "myListBox";
			this.myListBox.Size = new Size(286, 280);
			this.myListBox.TabIndex = 3;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(291, 342);
			base.Controls.Add(this.CancelButton);
			base.Controls.Add(this.OkButton);
			base.Controls.Add(this.myListBox);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FilterRuleForm";
			base.ShowInTaskbar = false;
			this.Text = "Filtering Rules";
			base.ResumeLayout(false);
		}

		private Button CancelButton;

		private Button OkButton;

		public ListBox myListBox;

		private IContainer components = null;
	}
}
