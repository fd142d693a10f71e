/*
 * Dialog that asks for a module name. The constructor builds the controls and replaces their
 * captions with localized strings. OK stores the typed text in FileName, sets Return to "OK" and
 * closes the dialog; Cancel closes it and leaves Return as it was. After the dialog closes,
 * callers read Return and FileName to tell whether a name was accepted.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sunisoft.IrisSkin;

namespace LorvaTia
{
    public class NewModuleForm : System.Windows.Forms.Form
    {
        #region ========变量========
      
        private string fileName;
        /// <summary>
        /// Only OK with a non-blank name sets this to "OK", so callers can compare it to tell
        /// acceptance from a cancel or a closed window.
        /// </summary>
        private string sReturn = "";

        public string Return
        {

            get
            {

                return sReturn;

            }

            set
            {

                sReturn = value;

            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        #endregion

        #region ========设计器生成变量声明========
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.TextBox FileNameText;
        private System.ComponentModel.IContainer components = null;
        
        #endregion


       #region ========初始化与释放========
        public NewModuleForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the localized texts overwrite the designer's
            // English captions.
            Read_Resource();
        }
        private void Read_Resource()
        {
            label1.Text = mylanguage.GetString("Enterthemodelname");

            OKButton.Text = mylanguage.GetString("OK");
            CancelButton.Text = mylanguage.GetString("Cancel");

            this.Text = mylanguage.GetString("NewModule");
        }


     

        /// <summary>
        /// 释放所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ========设计器生成代码========

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.FileNameText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter the model name";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(283, 18);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(102, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(283, 53);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(102, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // FileNameText
            // 
            this.FileNameText.Location = new System.Drawing.Point(43, 97);
            this.FileNameText.Name = "FileNameText";
            this.FileNameText.Size = new System.Drawing.Size(342, 21);
            this.FileNameText.TabIndex = 3;
            // 
            // NewModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 135);
            this.Controls.Add(this.FileNameText);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewModuleForm";
            this.ShowInTaskbar = false;
            this.Text = "New Module";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ========事件处理========

        /// <summary>
        /// FileName is assigned before the check, so a whitespace-only entry such as "  " is still
        /// stored there while the dialog stays open and Return is unchanged.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            fileName = FileNameText.Text;
            if (fileName.Trim().Length == 0)
            {
            
            }
            else
            {
             
                   sReturn = "OK";
                    this.Close();

            }

        }

        /// <summary>
        /// Closes without changing Return or FileName.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

       
    }

   

}
