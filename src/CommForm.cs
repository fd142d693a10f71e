/*
 * Base window that applies a skin from the application's skin folder and, when it loads, passes
 * itself to SysFun.Change_ControlFont to adjust the fonts of its controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunisoft.IrisSkin;

namespace LorvaTia
{
    /// <summary>
    /// 界面加载模板。
    /// </summary>
    public class CommForm : System.Windows.Forms.Form
    {
        private Sunisoft.IrisSkin.SkinEngine mySkin;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 界面设计代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommForm));
            this.mySkin = new Sunisoft.IrisSkin.SkinEngine(this);
            this.SuspendLayout();
            // 
            // mySkin
            // 
            this.mySkin.SerialNumber = "";
            this.mySkin.SkinFile = null;
            // 
            // CommForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommForm";
            this.Text = "LorvaTia";
            this.Load += new System.EventHandler(this.CommForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region 类变量
        private System.ComponentModel.IContainer components = null;
       
        #endregion

        #region 初始化和释放
        /// <summary>
        /// The skin file is assigned after InitializeComponent because the designer code creates
        /// the skin engine and sets its file to null.
        /// </summary>
        public CommForm()
        {
            InitializeComponent(); 
            
            string filepath = SysFun.getAppCurr() + "\\skin\\MP10.ssk";
            mySkin.SkinFile = filepath;
        }

        #endregion
    
        #region  加载事件

        /// <summary>
        /// Layout is suspended around the font change so the controls are rearranged once, when
        /// layout resumes.
        /// </summary>
        private void CommForm_Load(object sender, System.EventArgs e)
        {
            this.SuspendLayout();
           
            SysFun.Change_ControlFont(this);
            this.ResumeLayout();
        }

        #endregion
    
    }
}
