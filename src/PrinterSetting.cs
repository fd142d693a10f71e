/*
 * Lets the user choose a main printer, an optional alternate printer, output flags and a scale
 * factor, all stored in the "SysConfig" section of SysConfig.xml beside the executable. On Load,
 * both lists are filled with the installed printers before LoadConfig matches the saved names
 * against them. OK validates the scale factor, writes every setting, refreshes
 * SysParam.PrinterName and closes. Cancel closes without writing anything.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using LorvaTia.SysProfile;

namespace LorvaTia
{
    public partial class PrinterSetting : Form
    {
        public PrinterSetting()
        {
            InitializeComponent();
        }

        private void PrinterSetting_Load(object sender, EventArgs e)
        {
            foreach (String sPrinter in PrinterSettings.InstalledPrinters)
            {
                PrinterListBox.Items.Add(sPrinter);
                AlternatePrinterListBox.Items.Add(sPrinter);
            }
            LoadConfig();
        }

        private void LoadConfig()
        {
            Profile Config = new Xml(Application.StartupPath + "\\SysConfig.xml");
            String sParm = Config.GetValue("SysConfig", "Printer", "");

            // Names are matched by exact string equality. If the saved printer is no longer
            // installed, nothing is selected here and the next check falls back to the first
            // printer.
            int idx = 0;
            for (; idx < PrinterListBox.Items.Count; idx++)
            {
                if (sParm == PrinterListBox.Items[idx].ToString())
                {
                    PrinterListBox.SelectedIndex = idx;
                    break;
                }
            }
            if (PrinterListBox.Items.Count > 0 && PrinterListBox.SelectedIndex == -1)
                PrinterListBox.SelectedIndex = 0;

            // When this changes Checked to true, it raises CheckedChanged, which enables the
            // alternate list.
            EnableAltCheckBox.Checked = Config.GetValue("SysConfig", "altdstprinterenabled", false);

            if (EnableAltCheckBox.Checked)
            {
                // The alternate printer is looked up only when it is enabled, and it has no
                // fallback, so an unknown name leaves the list unselected.
                String sAlterParm = Config.GetValue("SysConfig", "altdstprinter", "");

                idx = 0;
                for (; idx < AlternatePrinterListBox.Items.Count; idx++)
                {
                    if (sAlterParm == AlternatePrinterListBox.Items[idx].ToString())
                    {
                        AlternatePrinterListBox.SelectedIndex = idx;
                        break;
                    }
                }
            }
            PrintToFileCheckBox.Checked = Config.GetValue("SysConfig", "PrnOutToFile", false);

            SignatureCheckBox.Checked = Config.GetValue("SysConfig", "PrnOutDigestOnly", false);
            // When the key is absent, "1.80" is the default.
            this.ScaleText.Text = Config.GetValue("SysConfig", "ScaleF", "1.80");
        }

        private void EnableAltCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            AlternatePrinterListBox.Enabled = EnableAltCheckBox.Checked;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Validation comes first, so an invalid scale writes nothing and leaves the dialog
            // open.
            if (!(SysFun.IsDecimal(ScaleText.Text)))
            {
                MessageBox.Show("Scale Factor must be decimal");
                return;
            }

            Profile Config = new Xml(Application.StartupPath + "\\SysConfig.xml");
            // No selection, for example when no printers are installed, is saved as an empty
            // string.
            Config.SetValue("SysConfig", "Printer", PrinterListBox.SelectedIndex == -1 ? "" : PrinterListBox.Items[PrinterListBox.SelectedIndex].ToString());

            Config.SetValue("SysConfig", "altdstprinterenabled", EnableAltCheckBox.Checked);
            if (EnableAltCheckBox.Checked)
                Config.SetValue("SysConfig", "altdstprinter", AlternatePrinterListBox.SelectedIndex == -1 ? "" : AlternatePrinterListBox.Items[AlternatePrinterListBox.SelectedIndex].ToString());
            else
                Config.SetValue("SysConfig", "altdstprinter", "");

            Config.SetValue("SysConfig", "PrnOutToFile", PrintToFileCheckBox.Checked);
            Config.SetValue("SysConfig", "PrnOutDigestOnly", SignatureCheckBox.Checked);
            Config.SetValue("SysConfig", "ScaleF", this.ScaleText.Text);
            // The saved name is read back so the global SysParam.PrinterName matches the file; the
            // other settings are not refreshed here.
            this.LoadParm();
            MessageBox.Show("Config OK!");
            Close();
        }

        private void LoadParm()
        {
            Profile Config = new Xml(Application.StartupPath + "\\SysConfig.xml");
            SysParam.PrinterName = Config.GetValue("SysConfig", "Printer", "");     		//自定义配置
        }
    }
}
