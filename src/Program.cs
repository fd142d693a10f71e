/*
 * Starts the Windows Forms application. It reads the UI language from SysConfig.xml and exits
 * early when launched with no arguments while SingleApplication reports a running instance. It
 * then collects the signature-printer interfaces listed under sections Fmu1 to Fmu10 of that
 * profile and probes each one through FmuPrinter.ReceiveFlag. The results go into the shared
 * SysParam fields SignatureDic, SignatureESD and SignaturePrinter before FMUMainForm is run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using LorvaTia;
using LorvaTia.SysProfile;

namespace LorvaTia
{
    static class Program
    {
        
        static bool gbStart = false;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] sArg)
        {
            Application.EnableVisualStyles();
           
            Application.SetCompatibleTextRenderingDefault(false);
            //get Language
            LorvaTia.SysProfile.Profile myProfile = new Xml(Application.StartupPath + "\\SysConfig.xml");
 

            // The language falls back to "EN" when the key is absent, and it must be applied
            // before the already-running message is fetched so that message comes out localized.
            SysParam.Language = myProfile.GetValue("SysConfig", "Language", "EN");
            mylanguage.Set_Language(SysParam.Language);

            // The single-instance check only runs when there are no arguments, so launching with
            // any argument always allows another instance.
            if (sArg.Length == 0 && SingleApplication.IsAlreadyRunning())
            {
                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                MessageBox.Show(mylanguage.GetString("Alreadyisrunninganinstance"), currentProcess.ProcessName);
                return;
            }

           // This is registered after the instance check, so from here on an unhandled UI-thread
           // exception shows a message box with the time instead of ending the process.
           Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(myException);

            //get FMU和电子签名器接口对应
            #region//获取 FMU和电子签名器接口对应
            int icount = 0;
            // This sums the printer counts over Fmu1 to Fmu10, skipping any Fmu whose
            // InvoiceDirectory is blank or whose count is 0. For example, Fmu1 with 2 printers and
            // Fmu3 with 1 gives icount 3.
            for (int i = 1; i <= 10; i++)
            {
                if (myProfile.GetValue("SysConfig", "Fmu" + i + "_InvoiceDirectory", "").Trim().Length == 0) continue;
                if (myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinterCount", 0) == 0) continue;
                icount = icount + myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinterCount", 0);
            }

            //如果 FMU打印机 接口为0  不打开电子签名器接口
            if (icount > 0)
            {
                //获取 FMU和电子签名器接口对应
                Dictionary<string, int> dicSignaturePrinter = new Dictionary<string, int>();

                for (int i = 1; i <= 10; i++)
                {
                    if (myProfile.GetValue("SysConfig", "Fmu" + i + "_InvoiceDirectory", "").Trim().Length == 0) continue;
                    if (myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinterCount", 0) == 0) continue;
                    // The upper bound is read from the profile again on every pass. A missing key
                    // gives 0, so the loop does not run.
                    for (int j = 1; j <= myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinterCount", 0); j++)
                    {
                       FmuPrinterInterface fpi = new FmuPrinterInterface();
                       fpi.FmuType = myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinter_" + j + "_type", 0);
                       fpi.FmuInterface = myProfile.GetValue("SysConfig", "Fmu" + i + "_SignPrinter_" + j + "_interface", "");


                        // An interface shared by several printers keeps the type of the first one
                        // met. If Fmu1 and Fmu2 both list "COM3" with types 1 and 2, the stored
                        // type is 1.
                        if (dicSignaturePrinter.ContainsKey(fpi.FmuInterface)) continue;
                        dicSignaturePrinter.Add(fpi.FmuInterface, fpi.FmuType);
                        
                    }
                }

                //打开电子签名器接口
                int icountSignature = 0;
                SysParam.SignatureDic = dicSignaturePrinter;
                //为电子标签打开端口
                Dictionary<String, String> dicSignatureESD = new Dictionary<string, string>();

                foreach (string key in dicSignaturePrinter.Keys)
                {
                    string interfaceName = key;
                    FmuPrinter fmuPrinter = new FmuPrinter();
                    object iValue = null;

                    int iResendCount = 0;
                    string sFMUCallMessage;
                    // Each interface gets at most three ReceiveFlag calls. An attempt succeeds
                    // only when the returned message is blank and iValue is non-null.
                    while (true)
                    {
                        iResendCount ++;
                        sFMUCallMessage = fmuPrinter.ReceiveFlag(interfaceName, "M", ref iValue, false);

                        if (sFMUCallMessage.Trim().Length == 0 && iValue != null)
                        {
                            // Only the first answering identifier per interface is kept; the
                            // profile keys under OKLorvaTia are overwritten each time, so they end
                            // up holding the last interface that answered in this loop.
                            if (!dicSignatureESD.ContainsKey(interfaceName)) dicSignatureESD.Add(interfaceName, (iValue).ToString());
                            myProfile.SetValue("OKLorvaTia", "InterFace", interfaceName);
                            myProfile.SetValue("OKLorvaTia", "InterFaceValue", (iValue).ToString());
                            
                            icountSignature++;
                            break;
                        }else
                        if (iResendCount > 2) break;
                    }
                }
                SysParam.SignatureESD = dicSignatureESD;
                List<string> lSignatureESD = new List<string>();
                //-----------------全连接
                if (icountSignature == dicSignaturePrinter.Count)
                {
                    // Every interface answered, so all of them become signature printers, in the
                    // dictionary's key order.
                    foreach (KeyValuePair<string, int> item in dicSignaturePrinter)
                    {
                        lSignatureESD.Add(item.Key);
                    }
                    SysParam.SignaturePrinter = lSignatureESD;
                    
                }
                //-----------------全连接
                else if (SysParam.SignatureESD.Count == 0)
                {
                    // No interface answered. Only the first interface is used: it takes the value
                    // stored under OKLorvaTia/InterFaceValue, or its own name when that key is
                    // absent, and becomes the sole signature printer.
                    foreach (KeyValuePair<string, int> item in dicSignaturePrinter)
                    {
                        string interfaceName = item.Key;
                        
                        dicSignatureESD.Add(interfaceName, myProfile.GetValue("OKLorvaTia", "InterFaceValue", interfaceName));
                        SysParam.SignatureESD = dicSignatureESD;
                        lSignatureESD = new List<string>();
                        lSignatureESD.Add(interfaceName);
                        SysParam.SignaturePrinter = lSignatureESD;
                        
                        break;
                    }
                }else//半连接 
                {
                    // Some but not all interfaces answered. The answering ones are copied into
                    // SignaturePrinter only when it is null or empty; an existing non-empty list
                    // is left unchanged.
                    if (SysParam.SignaturePrinter == null || SysParam.SignaturePrinter.Count == 0)
                    {
                        if (SysParam.SignaturePrinter == null) SysParam.SignaturePrinter = new List<string>();
                        foreach (string key in SysParam.SignatureESD.Keys)
                        {
                            string interfaceName = key;
                            SysParam.SignaturePrinter.Add(interfaceName);
                        }
                    }
                }
            }
            #endregion

            SysParam.GbFirstExecute = false;
            FMUMainForm FMUForm = new FMUMainForm(null);
            
            // This blocks on the message loop until FMUMainForm closes, and then Main returns.
            Application.Run(FMUForm);
        }


        static void myException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show("Error:" + e.Exception.Message.ToString() + " Time:" + DateTime.Now.ToString(), "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        static void GetLanague()
        {
            LorvaTia.SysProfile.Profile ProLanague = new Xml(SysFun.getLanagueXml());

            // The title falls back to "FMU driver A 1.0.0" when the language file lacks the
            // MainForm_Title key.
            Lanage.MainForm_Title = ProLanague.GetValue("Lanague", "MainForm_Title", "FMU driver A 1.0.0");
        }
    }
}
