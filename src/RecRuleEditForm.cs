/*
 * Edits one recognition rule whose kind is picked by the Rule code, "110" to "115". The caller
 * sets Rule and RuleValue before showing the form. The Load handler then removes every tab page
 * except the one for that code and fills it from RuleValue. OK checks the inputs, rebuilds
 * RuleValue as '|'-joined text, sets Operation to "Add" and closes; Delete sets Operation to
 * "Del". The two Add buttons write new tokens to their XML lists at once, whether or not the
 * dialog is later confirmed.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using System.Drawing.Printing;
namespace LorvaTia
{
	/// <summary>
	/// RecRuleEditForm 的摘要说明。
	/// </summary>
	public partial class RecRuleEditForm:Form
	{
		/// <summary>
		/// Rule code that picks the tab page and the validation branch; a value matching no case
		/// leaves all six pages shown.
		/// </summary>
		private string sRule;
		/// <summary>
		/// Starts empty, so Load can trim it when the caller never sets it. Its format depends on
		/// the code: a list of tokens for 110 and 115, token|length for 111 and 112, token|ESD
		/// interface for 113, token|printer name for 114.
		/// </summary>
		private string sRuleValue="";
		/// <summary>
		/// Public field also exposed by Operation; it becomes "Add" or "Del" when the form closes
		/// through OK or Delete, and stays "" after Cancel.
		/// </summary>
		public string sOperation="";

		public string Rule
		{
			get { return sRule; }
			set { sRule = value; }
		}

		public string RuleValue
		{
			get { return sRuleValue; }
			set { sRuleValue = value; }
		}

		public string Operation
		{
			get { return sOperation; }
			set { sOperation = value; }
		}

		public RecRuleEditForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Runs after InitializeComponent, because the controls must exist before their
			// designer texts are replaced with localized ones.
			Read_Resource();
		}

		/// <summary>
		/// The form title is assigned twice here; the later key is the one that shows.
		/// </summary>
		private void Read_Resource()
		{ RuleGroupBox.Text = mylanguage.GetString("Findtoken");
			AddButton.Text = mylanguage.GetString("Add");
			TitleLabel.Text = mylanguage.GetString("ifthetokenisfoundanywhere,thenthedocumentisacknowledgedasinvoice");
			InfoLabel.Text = mylanguage.GetString("Rule");
			OKButton.Text = mylanguage.GetString("OK");
			DelButton.Text = mylanguage.GetString("Delete");
			CancelButton.Text = mylanguage.GetString("Cancel");
			this.Text = mylanguage.GetString("Recognition rule edit");
			TokenLabel.Text = mylanguage.GetString("Token");
			ESDLabel.Text = mylanguage.GetString("ESD");
			PrinterTokenLabel.Text = mylanguage.GetString("Token");
			PrinterLabel.Text = mylanguage.GetString("Printer");
			tabPage1.Text = mylanguage.GetString("Findtoken");
			tabPage2.Text = mylanguage.GetString("FindTotal");
			tabPage3.Text = mylanguage.GetString("FindGST");
			tabPage4.Text = mylanguage.GetString("CONNECTTOESD");
			tabPage5.Text = mylanguage.GetString("InvoicePrinter");
			tabPage6.Text = mylanguage.GetString("FilterModeOption");
			TotalLabel.Text = mylanguage.GetString("TotalToken");
			label1.Text = mylanguage.GetString("Totallength");
			this.Text = mylanguage.GetString("RECOGNITIONRULEEDIT");
		}
		/// <summary>
		/// 载入ESD关联的连接
		/// </summary>
		private void Load_ESDCombox()
		{
			// Fixed at 1, so only the Fmu1 keys of SysConfig.xml are read.
			int p_index=1;//要处理的控制中心对象
			SysProfile.Profile ini = new SysProfile.Xml(System.Windows.Forms.Application.StartupPath + "\\SysConfig.xml");
			// Defaults to 1 when the key is missing, so the loop below adds one entry, which is an
			// empty string if that interface key is also absent.
			int esdCount = ini.GetValue("SysConfig", "Fmu" + p_index + "_SignPrinterCount", 1);
			
			Dictionary<string, FmuPrinterInterface> printerInterfaceDict = new Dictionary<string, FmuPrinterInterface>();
			for (int esdIndex = 1; esdIndex <= esdCount; esdIndex++)
			{
				 ESDComboBox.Items.Add(ini.GetValue("SysConfig", "Fmu" + p_index + "_SignPrinter_" +  esdIndex + "_interface", ""));
			}
		}
		/// <summary>
		/// Lists every installed printer except the one named exactly "PDFCreator".
		/// </summary>
		private void Load_PrinterCombox()
		{
			foreach (string printerName in PrinterSettings.InstalledPrinters)
			{
				if (printerName == "PDFCreator")//风格过滤 
				{
					continue;
				}
				else PrinterCombox.Items.Add(printerName);
			}
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// 初始化资源
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RecRuleEditForm_Load(object sender, EventArgs e)
		{
			// Pages are removed from the highest index down, because each removal shifts the later
			// pages left. For "111", removing 5, 4, 3 and 2 and then 0 leaves only the Find Total
			// page.
			switch(this.sRule )
			{
				case "110":
					
					tabControl1.TabPages.Remove(tabControl1.TabPages[5]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[4]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[3]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[2]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
					
					
					RuleGroupBox.Text = mylanguage.GetString("FindToken");
					InfoLabel.Text = mylanguage.GetString("Rule");
					TitleLabel.Text =mylanguage.GetString("ifthetokenisfoundanywhere,thenthedocumentisacknowledgedasinvoice");
					Load_Tokens(sRuleValue);
					break;
				case "111":
					tabControl1.TabPages.Remove(tabControl1.TabPages[5]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[4]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[3]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[2]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[0]);
					// Applied only when the split gives exactly two parts, e.g. "Total:|12" sets
					// "Total:" and "12". Any other value leaves the designer defaults, including
					// length "0".
					string[] ttot=sRuleValue.Split('|');
					if(ttot.Length==2)
					{
						TotalText.Text=ttot[0];
						TotalLengthText.Text =ttot[1];
					}
					break;
				case "112":
					tabControl1.TabPages.Remove(tabControl1.TabPages[5]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[4]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[3]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[0]);
					string[] tgst=sRuleValue.Split('|');
					if(tgst.Length==2)
					{
						GSTText.Text=tgst[0];
						GSTLengthText.Text =tgst[1];
					}
					break;
				case "113":
					tabControl1.TabPages.Remove(tabControl1.TabPages[5]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[4]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[2]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[0]);
					// The list is filled before the saved interface is written to the combo text.
					// Its default drop-down style also shows a saved value that is not in the
					// list.
					Load_ESDCombox();   //如果是这个模式的话，就调用这个方法进行初始化
					string[] tesd=sRuleValue.Split('|');
					if(tesd.Length==2)
					{
						TokenText.Text=tesd[0];
						ESDComboBox.Text=tesd[1];
					}
					break;
				case "114":
					tabControl1.TabPages.Remove(tabControl1.TabPages[5]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[3]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[2]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[0]);
					Load_PrinterCombox();   //如果是这个模式的话，就调用这个方法进行初始化
					string[] tprinter=sRuleValue.Split('|');
					if(tprinter.Length==2)
					{
						PrinterTokenText.Text=tprinter[0];
						PrinterCombox.Text=tprinter[1];
					}
					break;
				case "115":  //过滤模式选项
					
					tabControl1.TabPages.Remove(tabControl1.TabPages[4]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[3]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[2]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
					tabControl1.TabPages.Remove(tabControl1.TabPages[0]);
					
					RuleGroupBox.Text = mylanguage.GetString("FindToken");
					InfoLabel.Text = mylanguage.GetString("Rule");
					Load_FilterTokens(sRuleValue);
					break;
			}
			// An empty value means a new rule, so there is nothing to delete.
			if(sRuleValue.Trim().Length==0)
				DelButton.Enabled=false;
		}
		/// <summary>
		/// Reads TokenRows and then Token_1..Token_n from ConfigToken.xml, skipping blank entries.
		/// An item is checked when it exactly equals one '|' part of the saved value. For example,
		/// "INVOICE|TAX" checks "INVOICE" but not "RECEIPT".
		/// </summary>
		private void Load_Tokens(string sToekn)
		{
			string[] ssRule=null;
			if(sToekn.Trim().Length >0)
				ssRule=sToekn.Split('|');

			SysProfile.Profile ini = new SysProfile.Xml(SysFun.getAppCurr() + "\\ConfigToken.xml");
			int nRows=ini.GetValue("SYS", "TokenRows", 0);
			for(int i=1;i<=nRows;i++)
			{
				if(ini.GetValue("SYS", "Token_" + i,"").Trim().Length==0)
					continue;
				bool bChecked=false;
				if(ssRule!=null)
				{
					for(int j=0;j<ssRule.Length;j++)
					{
						if(ssRule[j]==ini.GetValue("SYS", "Token_" + i,""))
						{
							bChecked=true;
							break;
						}
					}
				}
				ListViewItem lvi=new ListViewItem(ini.GetValue("SYS","Token_" + i,""));
				
				lvi.Checked =bChecked;
				this.TokenListView.Items.Add(lvi);
			}
		}
		/// <summary>
		/// Same as Load_Tokens, but it reads ConfigFilterToken.xml and fills the filter list.
		/// </summary>
		private void Load_FilterTokens(string sToekn)
		{
		
			string[] ssRule=null;
			if(sToekn.Trim().Length >0)
				ssRule=sToekn.Split('|');
			
			SysProfile.Profile ini = new SysProfile.Xml(SysFun.getAppCurr() + "\\ConfigFilterToken.xml");
			int nRows=ini.GetValue("SYS", "TokenRows", 0);
			for(int i=1;i<=nRows;i++)
			{
				if(ini.GetValue("SYS", "Token_" + i,"").Trim().Length==0)
					continue;
				bool bChecked=false;
				if(ssRule!=null)
				{
					for(int j=0;j<ssRule.Length;j++)
					{
						if(ssRule[j]==ini.GetValue("SYS", "Token_" + i,""))
						{
							bChecked=true;
							break;
						}
					}
				}
				ListViewItem lvi=new ListViewItem(ini.GetValue("SYS","Token_" + i,""));
				
				lvi.Checked =bChecked;
				this.FilterRulelistView.Items.Add(lvi);
			}
		}
		/// <summary>
		/// Every failed check returns without closing, so RuleValue and Operation keep their
		/// earlier values.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			switch(this.sRule )
			{
				case "110":
					bool bChecked=false;
					string sTemp="";
					foreach(object ch in this.TokenListView.Items)
					{
						ListViewItem item=(ListViewItem)ch;
						if(item.Checked)
						{
							bChecked=true;
							// Two checked items "A" and "B" build "A|B|" here.
							sTemp += item.Text + "|";
						}
					}
					// With nothing checked the form simply stays open.
					if(!bChecked)
						return;
					// Drops the final '|'; spaces in the items are kept.
					sRuleValue =sTemp.Substring(0,sTemp.Length - 1 );
					break;
				case "111":
					// The length must parse as an integer and be above zero; "0" or "abc" moves
					// focus back. A valid pair is stored as, e.g., "Total|10".
					if(!SysFun.IsInteger(this.TotalLengthText.Text))
					{
						this.TotalLengthText.Focus();
						return ;
					}
					if(Convert.ToInt32(TotalLengthText.Text) >0)
						this.sRuleValue =this.TotalText.Text + "|" + this.TotalLengthText.Text ;
					else
					{
						this.TotalLengthText.Focus();
						return ;
					}
					break;
				case "112":
					if(!SysFun.IsInteger(this.GSTLengthText.Text))
					{
						GSTLengthText.Focus();
						return ;
					}
					if(Convert.ToInt32(this.GSTLengthText.Text) >0)
						this.sRuleValue =this.GSTText.Text + "|" + this.GSTLengthText.Text ;
					else
					{
						GSTLengthText.Focus();
						return ;
					}
					break;
					
				case "113":  
					if(this.TokenText.Text.Trim().Length==0)
					{
						TokenText.Focus();
						return ;
					}
					// '|' is the field separator. A token containing it would split into more than
					// two parts on the next Load and would not be shown.
					if(this.TokenText.Text.IndexOf('|')>=0)
					{
						MessageBox.Show("String can't include the '|'!");
						TokenText.Focus();
						return;
					}
					if(ESDComboBox.Text.Trim().Length==0)
					{
						ESDComboBox.Focus();
						return ;
					}
					
					this.sRuleValue=TokenText.Text + "|" + ESDComboBox.Text ;
					break;
				case "114":  
					if(this.PrinterTokenText.Text.Trim().Length==0)
					{
						PrinterTokenText.Focus();
						return ;
					}
					if(this.PrinterTokenText.Text.IndexOf('|')>=0)
					{
						MessageBox.Show("String can't include the '|'!");
						PrinterTokenText.Focus();
						return;
					}
					if(PrinterCombox.Text.Trim().Length==0)
					{
						PrinterCombox.Focus();
						return ;
					}
					this.sRuleValue=PrinterTokenText.Text + "|" + PrinterCombox.Text ;
					break;
				case "115":
					// bChecked and sTemp were declared in the "110" section, and that scope covers
					// the whole switch, so here they are only reset.
					bChecked=false;
					sTemp="";
					foreach(object ch in this.FilterRulelistView.Items)
					{
						ListViewItem item=(ListViewItem)ch;
						if(item.Checked)
						{
							bChecked=true;
							sTemp += item.Text + "|";
						}
					}
					if(!bChecked)
						return;
					sRuleValue = sTemp.Substring(0, sTemp.Length - 1);
					break;
			}
					
			// Also reached when the code matches no case; RuleValue is then unchanged.
			this.sOperation="Add";
			this.Close();
		}

		/// <summary>
		/// Asks for confirmation only when a rule value exists. Cancel is the default button and
		/// aborts; OK marks the rule for removal.
		/// </summary>
		private void DelButton_Click(object sender, EventArgs e)
		{
			if(this.sRuleValue.Trim().Length >0)
			{
				if( MessageBox.Show(mylanguage.GetString("Itwillnotbepossibletoundotheaction:selectyestodefinitelyremovetherule"),
					"Information",MessageBoxButtons.OKCancel,MessageBoxIcon.Information,MessageBoxDefaultButton.Button2)==DialogResult.Cancel)
					return ;
			}
			this.sOperation="Del";
			this.Close();
		}

		/// <summary>
		/// The token is saved to ConfigToken.xml at once, even if the dialog is later cancelled.
		/// The new list item is unchecked, and duplicates are not detected.
		/// </summary>
		private void AddButton_Click(object sender, EventArgs e)
		{
			if(this.RuleTextBox.Text.Trim().Length==0)
				return;
			if(this.RuleTextBox.Text.IndexOf('|')>=0)
			{
				MessageBox.Show(mylanguage.GetString("ErrorString"));
				return;
			}
			//保存配置文件
			SysProfile.Profile ini = new SysProfile.Xml(SysFun.getAppCurr()+"\\ConfigToken.xml");
			// With TokenRows at 3, this writes TokenRows 4 and stores the text as Token_4.
			int rows=ini.GetValue("SYS", "TokenRows", 0);
			rows =rows+1;
			ini.SetValue("SYS", "TokenRows",  rows);
			ini.SetValue("SYS", "Token_" + rows, RuleTextBox.Text);
			ListViewItem lvi=new ListViewItem(this.RuleTextBox.Text);
			this.TokenListView.Items.Add(lvi);
			this.RuleTextBox.Text="";
		}

		/// <summary>
		/// Same as AddButton_Click, but it appends to ConfigFilterToken.xml and the filter list.
		/// </summary>
		private void FilterRuleButton_Click(object sender, EventArgs e)
		{
			if (this.FilterRuleText.Text.Trim().Length == 0)
				return;
			if (this.FilterRuleText.Text.IndexOf('|') >= 0)
			{
				MessageBox.Show(mylanguage.GetString("ErrorString"));
				return;
			}
			//保存配置文件
			SysProfile.Profile ini = new SysProfile.Xml(SysFun.getAppCurr() + "\\ConfigFilterToken.xml");
			int rows = ini.GetValue("SYS", "TokenRows", 0);
			rows = rows + 1;
			ini.SetValue("SYS", "TokenRows", rows);
			ini.SetValue("SYS", "Token_" + rows, FilterRuleText.Text);
			ListViewItem lvi = new ListViewItem(this.FilterRuleText.Text);
			this.FilterRulelistView.Items.Add(lvi);
			this.FilterRuleText.Text = "";
		}
	}
}
