/*
 * Builds one button for each signature device that answers a query, and lets the user pick one. On
 * load, each number in SysParam.SignaturePrinter is queried through FmuPrinter.ReceiveFlag, and
 * failed or silent devices are skipped. Clicking a device button fills ReturnValue and FmuDevNo
 * and closes the form. If no device answers, the form closes on its own and ReturnValue stays
 * null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;



namespace LorvaTia
{
	public class LorvaTiaForm : CommForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox LorvaTiaText;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;

		public string ReturnValue = null;	//返回签名服务器序列号
		public string FmuDevNo = null;

		private System.ComponentModel.IContainer components = null;

		public LorvaTiaForm()
		{
			this.InitializeComponent();
			Read_Resource();
		}


		private void Read_Resource()
		{
			this.ExitButton.Text = mylanguage.GetString("Exit");
		}

		private void LorvaTia_Load(object sender, EventArgs e)
		{
			Load_Button();
		}

		private void Load_Button()
		{
			// Clearing also removes the designer's placeholder buttons, so the panel's control
			// count equals the number of devices that answered.
			if (panel1.Controls.Count > 0)
				panel1.Controls.Clear();

			int j = 0;
			FmuPrinter fmu = null;
			object infor = null;
			string ret, name;

			foreach(string myDevNo in SysParam.SignaturePrinter)
			{
				fmu = new FmuPrinter();
				infor = null;
				ret = fmu.ReceiveFlag(myDevNo, "M", ref infor, false);
				// A device is skipped when ReceiveFlag returns a non-empty message, which is
				// logged as an error, or when it returns no info object.
				if((ret.Length > 0) || (infor == null))
				{
					if(ret.Length>0)
						SysFun.Save_Log(ret, "Error", SysParam.MyDataGridView);
					continue;
				}

				name = infor.ToString();
				Button mybutton = new Button();
				mybutton.Size = new System.Drawing.Size(239, 54);
				// Buttons are stacked in 61-pixel steps: j = 0, 1, 2 gives y = 14, 75, 136. These
				// match the placeholders, and the panel's AutoScroll reaches any further buttons.
				mybutton.Location = new System.Drawing.Point(27, 14 + 61 * j);
				mybutton.Tag = myDevNo;
				mybutton.Text = infor.ToString() + "(" + myDevNo + ")";
				mybutton.Click += new System.EventHandler(myClicked);
				mybutton.Parent = panel1;
				j++;
			}

			if (panel1.Controls.Count == 0) 
				this.Close();

			this.LorvaTiaText.Text = panel1.Controls.Count.ToString();
		}

		//签名按键
		private void myClicked(object sender, EventArgs e)
		{
			// Button text is "name(devNo)". For "Alpha(07)", FmuDevNo gets "Alpha" and ReturnValue
			// gets "07" from the Tag.
			FmuDevNo = ((Button)sender).Text.Split('(')[0];
			this.ReturnValue = System.Convert.ToString(((Button)sender).Tag);
			this.Close();
		}

		private void ExitButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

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
			this.label1 = new System.Windows.Forms.Label();
			this.LorvaTiaText = new System.Windows.Forms.TextBox();
			this.ExitButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "LorvaTia:";
			// 
			// LorvaTiaText
			// 
			this.LorvaTiaText.Enabled = false;
			this.LorvaTiaText.Location = new System.Drawing.Point(95, 13);
			this.LorvaTiaText.Name = "LorvaTiaText";
			this.LorvaTiaText.Size = new System.Drawing.Size(100, 21);
			this.LorvaTiaText.TabIndex = 1;
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(201, 13);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(107, 23);
			this.ExitButton.TabIndex = 2;
			this.ExitButton.Text = "Exit";
			this.ExitButton.UseVisualStyleBackColor = true;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.button3);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Location = new System.Drawing.Point(13, 44);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(295, 206);
			this.panel1.TabIndex = 3;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(27, 136);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(239, 54);
			this.button3.TabIndex = 2;
			this.button3.Text = "button3";
			this.button3.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(27, 75);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(239, 54);
			this.button2.TabIndex = 1;
			this.button2.Text = "button2";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(27, 14);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(239, 54);
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// LorvaTiaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(320, 260);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.LorvaTiaText);
			this.Controls.Add(this.label1);
			this.MinimizeBox = false;
			this.Name = "LorvaTiaForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.LorvaTia_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
