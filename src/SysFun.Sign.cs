using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// The recognition rules and E-text layout of a model, the copies and multi-invoice
    /// files of an invoice folder, and SignPrinter, which prints a signed invoice and keeps its
    /// backups.
    /// Backups of a signed document: BackupPosition1\&lt;serial&gt;\&lt;20yyMMdd&gt;\ holds
    /// &lt;serial&gt;&lt;yyMMdd&gt;&lt;next Z, 4&gt;&lt;daily number, 4&gt;_a.txt (the text signed) and the same name
    /// with _b.txt (the signature line); BackupPosition2 repeats the same tree. The E-text goes to
    /// the same tree under BackupEPosition1 and BackupEPosition2, named with _e.txt. The _c files
    /// of that tree are the Z closures, which the Z report writes, not SignPrinter.
    /// </summary>
    static partial class SysFun
    {
        /// <summary>
        /// Lengths of the E-text fields, in the order of EText, as ETextSettingForm shows them.
        /// </summary>
        private static readonly int[] ETextLength = { 9, 9, 12, 19, 12, 5, 5, 3, 6, 7, 10, 10, 10, 10, 10, 10, 10, 10, 10, 40 };

        /// <summary>
        /// Reads R&lt;model&gt;.xml beside the program. A missing file or an empty model name gives a
        /// rule with every Has flag false and empty lists, which accepts any text.
        /// </summary>
        public static RecRule Fetch_RegRule(string sMode)
        {
            RecRule rule = new RecRule();
            rule.myList = new List<string>();
            rule.FilterModeList = new List<string>();
            rule.myTotalToken = "";
            rule.myGstToken = "";
            rule.fmuDic = new Dictionary<string, string>();
            rule.invoicePrinterDic = new Dictionary<string, string>();
            if ((sMode == null) || (sMode.Trim().Length == 0))
            {
                return rule;
            }
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + @"\R" + sMode + ".xml");
            int count = profile.GetValue("Rule", "Count", 0);
            for (int i = 1; i <= count; i++)
            {
                string sValue = profile.GetValue("Rule", "RuleValue_" + i.ToString(), "");
                string[] parts = sValue.Split('|');
                switch (profile.GetValue("Rule", "Rule_" + i.ToString(), ""))
                {
                    case "110":
                        foreach (string token in parts)
                        {
                            if (token.Length > 0)
                            {
                                rule.myList.Add(token);
                            }
                        }
                        rule.HasToken = rule.myList.Count > 0;
                        break;
                    case "111":
                        if ((parts.Length == 2) && int.TryParse(parts[1], out rule.myTotalLength))
                        {
                            rule.myTotalToken = parts[0];
                            rule.HasTotal = true;
                        }
                        break;
                    case "112":
                        if ((parts.Length == 2) && int.TryParse(parts[1], out rule.myGstLength))
                        {
                            rule.myGstToken = parts[0];
                            rule.HasGST = true;
                        }
                        break;
                    case "113":
                        if (parts.Length == 2)
                        {
                            rule.fmuDic[parts[0]] = parts[1];
                        }
                        break;
                    case "114":
                        if (parts.Length == 2)
                        {
                            rule.invoicePrinterDic[parts[0]] = parts[1];
                        }
                        break;
                    case "115":
                        foreach (string token in parts)
                        {
                            if (token.Length > 0)
                            {
                                rule.FilterModeList.Add(token);
                            }
                        }
                        rule.HasFilterMode = rule.FilterModeList.Count > 0;
                        break;
                }
            }
            return rule;
        }

        /// <summary>
        /// A text is an invoice when it holds one of the rule's tokens (any text, with no token
        /// rule), none of its filter tokens, and a readable amount after the total and GST tokens,
        /// which are kept in myTotal and myGst for the signature block. A printer-map token found
        /// in the text sends the invoice to that printer (fmu.Printer1).
        /// </summary>
        public static bool IsInvoice(ref RecRule rule, string sText, ref FmuDriver fmu)
        {
            if (sText == null)
            {
                return false;
            }
            if (rule.HasToken)
            {
                bool bFound = false;
                foreach (string token in rule.myList)
                {
                    if (sText.IndexOf(token) >= 0)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    return false;
                }
            }
            if (rule.HasFilterMode)
            {
                foreach (string token in rule.FilterModeList)
                {
                    if (sText.IndexOf(token) >= 0)
                    {
                        return false;
                    }
                }
            }
            if (rule.HasTotal && !SysFun.Fetch_Amount(sText, rule.myTotalToken, rule.myTotalLength, ref rule.myTotal))
            {
                return false;
            }
            if (rule.HasGST && !SysFun.Fetch_Amount(sText, rule.myGstToken, rule.myGstLength, ref rule.myGst))
            {
                return false;
            }
            if (rule.invoicePrinterDic != null)
            {
                foreach (KeyValuePair<string, string> item in rule.invoicePrinterDic)
                {
                    if (sText.IndexOf(item.Key) >= 0)
                    {
                        fmu.Printer1.PrinterName = item.Value;
                        fmu.Printer1.PrinterType = item.Value;
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The text that follows sToken, at most iLength characters and never past the end of its
        /// line, trimmed. Null when the token is empty or not in the text.
        /// </summary>
        private static string Fetch_TokenValue(string sText, string sToken, int iLength)
        {
            if ((sToken == null) || (sToken.Length == 0))
            {
                return null;
            }
            int index = sText.IndexOf(sToken);
            if (index < 0)
            {
                return null;
            }
            string sValue = sText.Substring(index + sToken.Length);
            if (sValue.Length > iLength)
            {
                sValue = sValue.Substring(0, iLength);
            }
            int end = sValue.IndexOfAny(new char[] { '\r', '\n' });
            if (end >= 0)
            {
                sValue = sValue.Substring(0, end);
            }
            return sValue.Trim();
        }

        /// <summary>
        /// Reads the amount after a token. Either '.' or ',' may be the decimal mark; when both
        /// appear, the last one is. Example: "1.234,50" and "1234.50" both give 1234.50.
        /// </summary>
        private static bool Fetch_Amount(string sText, string sToken, int iLength, ref decimal dValue)
        {
            string sValue = SysFun.Fetch_TokenValue(sText, sToken, iLength);
            if (sValue == null)
            {
                return false;
            }
            sValue = sValue.Replace(" ", "");
            int mark = Math.Max(sValue.LastIndexOf('.'), sValue.LastIndexOf(','));
            if (mark >= 0)
            {
                sValue = sValue.Substring(0, mark).Replace(".", "").Replace(",", "") + "." + sValue.Substring(mark + 1);
            }
            return decimal.TryParse(sValue, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue);
        }

        /// <summary>
        /// Reads F&lt;model&gt;.xml beside the program: each field holds the token that marks its value
        /// in an invoice text. A missing entry reads as "".
        /// </summary>
        public static EText Fetch_EText(string sMode)
        {
            LorvaTia.SysProfile.Profile profile = new LorvaTia.SysProfile.Xml(SysFun.getAppCurr() + @"\F" + sMode + ".xml");
            EText eText = new EText();
            eText.Editortaxcode = profile.GetValue("EText", "Editortaxcode", "");
            eText.ReceiverTaxcode = profile.GetValue("EText", "ReceiverTaxcode", "");
            eText.SerialnumberESD = profile.GetValue("EText", "SerialnumberESD", "");
            eText.CardNumberReceiptCollection = profile.GetValue("EText", "CardNumberReceiptCollection", "");
            eText.Datetime = profile.GetValue("EText", "Datetime", "");
            eText.Dailysignaturecounter = profile.GetValue("EText", "Dailysignaturecounter", "");
            eText.Progressivesignaturecounter = profile.GetValue("EText", "Progressivesignaturecounter", "");
            eText.TypeofDocument = profile.GetValue("EText", "TypeofDocument", "");
            eText.Numberofstamp = profile.GetValue("EText", "Numberofstamp", "");
            eText.Numberofdocument = profile.GetValue("EText", "Numberofdocument", "");
            eText.NETA = profile.GetValue("EText", "NETA", "");
            eText.NETB = profile.GetValue("EText", "NETB", "");
            eText.NETC = profile.GetValue("EText", "NETC", "");
            eText.NETD = profile.GetValue("EText", "NETD", "");
            eText.NETE = profile.GetValue("EText", "NETE", "");
            eText.TAXA = profile.GetValue("EText", "TAXA", "");
            eText.TAXB = profile.GetValue("EText", "TAXB", "");
            eText.TAXC = profile.GetValue("EText", "TAXC", "");
            eText.TAXD = profile.GetValue("EText", "TAXD", "");
            eText.SIGNATURE = profile.GetValue("EText", "SIGNATURE", "");
            return eText;
        }

        /// <summary>
        /// With EnableMultiInvoice set (outside training), a file whose text holds
        /// MultiInvoicesSplitText is cut there (the line break after it dropped) into one file per
        /// invoice, named &lt;name&gt;_1.txt, &lt;name&gt;_2.txt, ... beside it in its own encoding, and the
        /// file itself is deleted. Returns true when the file was split, so the caller passes it over.
        /// </summary>
        public static bool ChannelMutiInvoices(string sPath, bool bTrain)
        {
            if (bTrain || !SysParam.EnableMultiInvoice || (SysParam.MultiInvoicesSplitText.Length == 0))
            {
                return false;
            }
            Encoding encoding = SysFun.GetDefaultEncoding(sPath);
            string sText = SysFun.Fetch_Text(sPath, encoding);
            List<string> invoices = new List<string>();
            foreach (string sPart in sText.Split(new string[] { SysParam.MultiInvoicesSplitText }, StringSplitOptions.None))
            {
                if (sPart.Trim().Length > 0)
                {
                    invoices.Add(sPart.TrimStart('\r', '\n'));
                }
            }
            if (invoices.Count < 2)
            {
                return false;
            }
            string sName = Path.GetDirectoryName(sPath) + @"\" + Path.GetFileNameWithoutExtension(sPath);
            for (int i = 0; i < invoices.Count; i++)
            {
                SysFun.CreateEncodingText(invoices[i], sName + "_" + (i + 1).ToString() + ".txt", encoding);
            }
            File.Delete(sPath);
            return true;
        }

        /// <summary>
        /// The copy that a file of the invoice folder stands for: Copy_CopiesFile names copy n
        /// &lt;name&gt;_COPY&lt;n&gt;.txt, which gives the n-th entry of the list. Null for an original.
        /// </summary>
        public static CopiesPrinter? Get_CopiesPrinter(string sPath, List<CopiesPrinter> list, bool bEnable)
        {
            if (!bEnable || (list == null))
            {
                return null;
            }
            string sName = Path.GetFileNameWithoutExtension(sPath);
            int index = sName.LastIndexOf("_COPY");
            int number;
            if ((index < 0) || !int.TryParse(sName.Substring(index + 5), out number) || (number < 1) || (number > list.Count))
            {
                return null;
            }
            return list[number - 1];
        }

        /// <summary>
        /// Writes one copy of the invoice file per entry of the list beside it
        /// (&lt;name&gt;_COPY1.txt, ...), so the folder pass picks each up in turn, and adds their paths
        /// to files.
        /// </summary>
        public static void Copy_CopiesFile(string sPath, List<CopiesPrinter> list, bool bEnable, ref List<string> files)
        {
            if (!bEnable || (list == null))
            {
                return;
            }
            string sName = Path.GetDirectoryName(sPath) + @"\" + Path.GetFileNameWithoutExtension(sPath);
            for (int i = 1; i <= list.Count; i++)
            {
                string sCopy = sName + "_COPY" + i.ToString() + Path.GetExtension(sPath);
                File.Copy(sPath, sCopy, true);
                files.Add(sCopy);
            }
        }

        /// <summary>
        /// Puts the signature under the invoice text (and the copy note above it) and prints it: a
        /// copy to its own printer, otherwise to Printer1 and to Printer2 when one is set. With
        /// bPreview the signed text is only shown in PreviewSign. A real signature (bNormal, not a
        /// reprint) is first backed up as _a and _b files, with the E-text when gbCreateEText is
        /// set, mailed to gsReceivers. A Demo invoice (not bNormal) is deleted once printed, so the
        /// folder pass moves on. A printer that fails is logged and the others still print.
        /// </summary>
        public static void SignPrinter(Signature sign, string sMode, Invoice invoice, FmuDriver fmu, DataGridView grid, bool bPreview, bool bReprint, bool bNormal)
        {
            if (bPreview)
            {
                SysParam.Sign = string.Join("\r\n", SysFun.Fetch_SignLines(sign, fmu.Printer1.PrintFormat).ToArray());
                SysParam.HasNotSign = true;
                PreviewSign preview = new PreviewSign();
                preview.Note = invoice.InvoiceNote;
                preview.PrintFont = fmu.InvoiceFont1;
                preview.ShowDialog();
                preview.Dispose();
                SysParam.HasNotSign = false;
                return;
            }
            if (bNormal && !bReprint)
            {
                string sName = SysFun.Fetch_BackupName(sign);
                string sSignLine = SysFun.Fetch_SignLines(sign, 0)[0];
                foreach (string sRoot in new string[] { SysParam.BackupPosition1, SysParam.BackupPosition2 })
                {
                    if ((sRoot == null) || (sRoot.Trim().Length == 0))
                    {
                        continue;
                    }
                    string sFolder = SysFun.Fetch_BackupFolder(sRoot, sign);
                    SysFun.CreateEncodingText(invoice.InvoiceNote, sFolder + @"\" + sName + "_a.txt", SysFun.getEncoding());
                    SysFun.CreateEncodingText(sSignLine, sFolder + @"\" + sName + "_b.txt", SysFun.getEncoding());
                }
                if (SysParam.gbCreateEText)
                {
                    EText layout = ((sMode != null) && (sMode.Length > 0)) ? SysFun.Fetch_EText(sMode) : SysParam.gNoramlDefaultEtext;
                    string sEText = SysFun.Fetch_ETextLine(layout, invoice.InvoiceNote, sign);
                    string sEFile = null;
                    foreach (string sRoot in new string[] { SysParam.BackupEPosition1, SysParam.BackupEPosition2 })
                    {
                        if ((sRoot == null) || (sRoot.Trim().Length == 0))
                        {
                            continue;
                        }
                        string sFile = SysFun.Fetch_BackupFolder(sRoot, sign) + @"\" + sName + "_e.txt";
                        SysFun.CreateEncodingText(sEText, sFile, SysFun.getEncoding());
                        if (sEFile == null)
                        {
                            sEFile = sFile;
                        }
                    }
                    if ((sEFile != null) && (SysParam.gsReceivers.Trim().Length > 0))
                    {
                        SendMail mail = new SendMail();
                        mail.Host = SysParam.gsSmtp;
                        mail.MailAccount = SysParam.gsAccount;
                        mail.MailPassword = SysParam.gsPassword;
                        mail.InitMessage(new MailAddress(SysParam.gsSentEmail), SysParam.gsReceivers, SysParam.gsSubject, SysParam.gsBody, new List<string> { sEFile });
                        mail.Send();
                    }
                }
            }
            List<string> text = new List<string>(invoice.InvoiceNote.Replace("\r\n", "\n").Split('\n'));
            if ((text.Count > 1) && (text[text.Count - 1].Length == 0))
            {
                text.RemoveAt(text.Count - 1);
            }
            // The copy note (or ORIGINAL) leads the printed text, unless the Greek pass already
            // put it on the first line.
            if ((invoice.CopyNote != null) && (invoice.CopyNote.Length > 0) && (text[0] != invoice.CopyNote))
            {
                text.Insert(0, invoice.CopyNote);
            }
            if ((invoice.CopyPrinter != null) && (invoice.CopyPrinter.Length > 0))
            {
                POS pos = new POS();
                pos.PrinterName = invoice.CopyPrinter;
                pos.PrinterType = invoice.CopyPrinter;
                pos.PrintFormat = fmu.Printer1.PrintFormat;
                Font font = fmu.InvoiceFont1;
                if (invoice.CopyPrinter == fmu.Printer1.PrinterName)
                {
                    pos = fmu.Printer1;
                }
                else if (invoice.CopyPrinter == fmu.Printer2.PrinterName)
                {
                    pos = fmu.Printer2;
                    font = fmu.InvoiceFont2;
                }
                SysFun.Print_Invoice(pos, font, text, sign, invoice, grid);
            }
            else
            {
                SysFun.Print_Invoice(fmu.Printer1, fmu.InvoiceFont1, text, sign, invoice, grid);
                if ((fmu.Printer2.PrinterName != null) && (fmu.Printer2.PrinterName.Trim().Length > 0) && (fmu.Printer2.PrinterName != "N/A"))
                {
                    SysFun.Print_Invoice(fmu.Printer2, fmu.InvoiceFont2, text, sign, invoice, grid);
                }
            }
            if (!bNormal && !bReprint && File.Exists(invoice.InvoicePath))
            {
                File.Delete(invoice.InvoicePath);
            }
        }

        /// <summary>
        /// Prints the text and the signature lines on one printer: into PrintToFileFolder (same
        /// file name as the invoice) when PrintToFile is set, through PosPrinter for a COM or
        /// NETWORK printer, or else on the printer of that name.
        /// </summary>
        private static void Print_Invoice(POS pos, Font font, List<string> text, Signature sign, Invoice invoice, DataGridView grid)
        {
            List<string> lines = new List<string>(text);
            lines.AddRange(SysFun.Fetch_SignLines(sign, pos.PrintFormat));
            string sPrinter = pos.PrintToFile ? pos.PrintToFileFolder : pos.PrinterName;
            try
            {
                SysFun.Save_Log(mylanguage.GetString("Begin print to") + " " + sPrinter, "Info", grid);
                if (pos.PrintToFile)
                {
                    string sFile = pos.PrintToFileFolder + @"\" + Path.GetFileName(invoice.InvoicePath);
                    SysFun.CreateEncodingText(string.Join("\r\n", lines.ToArray()) + "\r\n", sFile, invoice.DefaultEncoding ?? Encoding.Default);
                    SysFun.Save_Log(mylanguage.GetString("File was created:") + " " + sFile, "Info", grid);
                }
                else if ((pos.PrinterType.ToUpper() == "COM") || (pos.PrinterType.ToUpper() == "NETWORK"))
                {
                    PosPrinter.Print(pos, lines);
                }
                else
                {
                    SysFun.Print_ByName(pos.PrinterName, font, lines, invoice.CopyNote);
                }
                SysFun.Save_Log(mylanguage.GetString("Print finish"), "Info", grid);
            }
            catch (Exception exception)
            {
                SysFun.Save_Log(mylanguage.GetString("Print failure") + exception.Message, "Error", grid);
            }
        }

        /// <summary>
        /// Prints the lines page by page in the printer's margins. With gbPrintWaterMark the copy
        /// note is also written large on the first page, at ILeft, ITop in gCopyFont points.
        /// </summary>
        private static void Print_ByName(string sPrinter, Font font, List<string> lines, string sNote)
        {
            PrintDocument document = new PrintDocument();
            document.PrinterSettings.PrinterName = sPrinter;
            int index = 0;
            document.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                if ((index == 0) && SysParam.gbPrintWaterMark && (sNote != null) && (sNote.Length > 0))
                {
                    using (Font copyFont = new Font(font.FontFamily, SysParam.gCopyFont))
                    {
                        e.Graphics.DrawString(sNote, copyFont, Brushes.Gray, SysParam.ILeft, SysParam.ITop);
                    }
                }
                float lineHeight = font.GetHeight(e.Graphics);
                float y = e.MarginBounds.Top;
                while ((index < lines.Count) && ((y + lineHeight) <= e.MarginBounds.Bottom))
                {
                    e.Graphics.DrawString(lines[index], font, Brushes.Black, e.MarginBounds.Left, y);
                    y += lineHeight;
                    index++;
                }
                e.HasMorePages = index < lines.Count;
            };
            try
            {
                document.Print();
            }
            finally
            {
                document.Dispose();
            }
        }

        /// <summary>
        /// The signature as printed. PrintFormat 0 gives one line, the same as the _b file:
        /// "&lt;signature&gt; &lt;daily, 4&gt; &lt;progressive, 8&gt; &lt;yyMMddHHmm&gt; &lt;serial&gt;"; 1 puts the
        /// signature on its own line above the rest; 2 gives four lines (the signature in two
        /// halves, the counters, date and serial).
        /// </summary>
        private static List<string> Fetch_SignLines(Signature sign, int iFormat)
        {
            string sSign = sign.Sign ?? "";
            string sCounters = SysFun.Fetch_FormatString(sign.DailySignNumber ?? "", 4) + " " + SysFun.Fetch_FormatString(sign.ProgressiveNumber ?? "", 8);
            string sDate = SysFun.Fetch_SignDate(sign) + " " + sign.DeviceSerialNumber;
            List<string> lines = new List<string>();
            if (iFormat == 2)
            {
                lines.Add(sSign.Substring(0, sSign.Length / 2));
                lines.Add(sSign.Substring(sSign.Length / 2));
                lines.Add(sCounters);
                lines.Add(sDate);
            }
            else if (iFormat == 1)
            {
                lines.Add(sSign);
                lines.Add(sCounters + " " + sDate);
            }
            else
            {
                lines.Add(sSign + " " + sCounters + " " + sDate);
            }
            return lines;
        }

        /// <summary>
        /// The device's ddMMyy date and HHmm(ss) time as yyMMddHHmm. Example: "150324", "093000"
        /// give "2403150930".
        /// </summary>
        private static string Fetch_SignDate(Signature sign)
        {
            string sDate = sign.SignDate ?? "";
            string sTime = sign.SignTime ?? "";
            if (sDate.Length >= 6)
            {
                sDate = sDate.Substring(4, 2) + sDate.Substring(2, 2) + sDate.Substring(0, 2);
            }
            if (sTime.Length > 4)
            {
                sTime = sTime.Substring(0, 4);
            }
            return sDate + sTime;
        }

        /// <summary>
        /// The backup name of a signed document, without its _a/_b/_e ending:
        /// &lt;serial&gt;&lt;yyMMdd&gt;&lt;next Z, 4 digits&gt;&lt;daily number, 4 digits&gt;, as the refeed
        /// recovery looks for it (&lt;serial&gt;*&lt;Z&gt;????_a.txt) and Get_SlipSignature for the day's
        /// first slip (...0001_b.txt).
        /// </summary>
        private static string Fetch_BackupName(Signature sign)
        {
            return sign.DeviceSerialNumber + SysFun.Fetch_SignDate(sign).Substring(0, 6) + SysFun.Fetch_FormatLeft(sign.NextZNumber, '0', 4) + SysFun.Fetch_FormatLeft(sign.DailySignNumber, '0', 4);
        }

        /// <summary>
        /// &lt;root&gt;\&lt;serial&gt;\&lt;20yyMMdd&gt;, created when missing.
        /// </summary>
        private static string Fetch_BackupFolder(string sRoot, Signature sign)
        {
            string sFolder = sRoot.Trim();
            if (sFolder.Substring(sFolder.Length - 1, 1) != @"\")
            {
                sFolder = sFolder + @"\";
            }
            sFolder = sFolder + sign.DeviceSerialNumber + @"\20" + SysFun.Fetch_SignDate(sign).Substring(0, 6);
            if (!Directory.Exists(sFolder))
            {
                Directory.CreateDirectory(sFolder);
            }
            return sFolder;
        }

        /// <summary>
        /// One E-text line: the fields of EText in order, joined by ';'. Each comes from the
        /// invoice text after its token (at most the field's length); the device's fields (ESD
        /// serial, date and time as yyyyMMddHHmm, daily and progressive counters, signature) come
        /// from the signature.
        /// </summary>
        private static string Fetch_ETextLine(EText layout, string sText, Signature sign)
        {
            string[] tokens = { layout.Editortaxcode, layout.ReceiverTaxcode, layout.SerialnumberESD, layout.CardNumberReceiptCollection, layout.Datetime, layout.Dailysignaturecounter, layout.Progressivesignaturecounter, layout.TypeofDocument, layout.Numberofstamp, layout.Numberofdocument, layout.NETA, layout.NETB, layout.NETC, layout.NETD, layout.NETE, layout.TAXA, layout.TAXB, layout.TAXC, layout.TAXD, layout.SIGNATURE };
            string[] values = new string[tokens.Length];
            for (int i = 0; i < tokens.Length; i++)
            {
                values[i] = SysFun.Fetch_TokenValue(sText, tokens[i], SysFun.ETextLength[i]) ?? "";
            }
            values[2] = sign.DeviceSerialNumber;
            values[4] = "20" + SysFun.Fetch_SignDate(sign);
            values[5] = sign.DailySignNumber;
            values[6] = sign.ProgressiveNumber;
            values[19] = sign.Sign;
            return string.Join(";", values);
        }
    }
}
