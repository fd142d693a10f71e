/*
 * Drives a fiscal signing device over a Mycom link. SDNP_REQUEST turns a case name into a chain of
 * single-letter commands and hands the result back through a ref object. SDNP_SEND_REQUEST writes
 * each frame, gathers the reply up to an 0x03 byte and hands it to a parser chosen by
 * Get_CommandReturn. Outgoing frames come from the Get_*Command builders, wrapped by
 * GetCommCommmand as 0x02, payload, two-digit checksum, 0x03. Device errors travel as exceptions
 * whose message is a short code, and SDNP_REQUEST's catch turns them into logs, dialogs, SysParam
 * flags or a new code.
 */
using LorvaTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
namespace LorvaTia
{
    /// <summary>
    /// Every member is static and the class holds no fields; the state its methods read and change
    /// lives in SysParam (FirstRefeed, gbSignHasTotalGst, gDriverB, GbAllTheZ and others), so
    /// requests on different ports share it.
    /// </summary>
    public static class ComFmuPrinter
    {
        /// <summary>
        /// 命令发送入口函数
        /// </summary>
        public static void SDNP_REQUEST(Mycom udpClient, string sCase, ref object oObject, bool bCheck)
        {
            // Runs one named request and returns its result through oObject. On entry oObject
            // carries the input; on exit it holds the parsed reply, or null on failure. sValue
            // keeps the input's text form, because oObject is overwritten by the first command
            // sent.
            string sValue = oObject==null?"":oObject.ToString();
            // info, sCom and sDateTime copy the input out of oObject now, because the
            // serial-number request below replaces oObject before the switch runs.
            HeaderInfo? info = null;
            string sCom = null;
            string sDateTime = null;
            if (sCase == "SETH")
            {
                info = (HeaderInfo)oObject;
            }
            // These name tests are exact and case-sensitive, unlike the upper-cased switch below,
            // so sCom is filled only when the caller spells the case as written here.
            if (sCase == "$" || sCase == "ZR" || sCase == "GETF" || sCase == "GETZ" || sCase == "ReadZ" || sCase == "ReadF" || sCase == "Q")
            {
                sCom = oObject.ToString();
            }
            if (sCase == "DateTime")
            {
                sDateTime = oObject.ToString();
            }
            // Each send gets ReplyDataPacket by reference, so it holds the raw bytes of whichever
            // reply came last.
            byte[] ReplyDataPacket = null;
            try
            {
                //查看打印机状态
                if (sCase == "STATUS")
                {
                    // STATUS sends only '?' and returns the reply text from Get_FMUStatus; it is
                    // the one case that skips the serial-number request every other case makes
                    // first.
                    if (ComFmuPrinter.SDNP_SEND_REQUEST(ref udpClient, SendCommand('?', null), ref ReplyDataPacket, ref oObject, '?'))
                    {
                        return;
                    }
                    else
                    {
                        oObject = null;
                        return;
                    }
                }
                //获取打印机状态
                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                {
                    // The 'a' request above runs for every other case; its parser puts field 3 of
                    // the reply into oObject and refreshes SysParam.gbSignHasTotalGst. For "M"
                    // that field is the whole result, so the method stops here.
                    if (sCase == "M")
                    {
                        return;
                    }
                }
                else
                {
                    oObject = null;
                    return;
                }
                string sWarringInfo = "";
                // bRepeat lets one call run a second case. Only SETH sets it, and it switches the
                // name to GETH so the header just written is read back.
                bool bRepeat;
                do
                {
                    bRepeat = false;
                    // The match is on the trimmed upper-case name, so "readz" and "ReadZ" both
                    // reach READZ. A name with no case falls through and leaves oObject holding
                    // the field from the 'a' reply.
                    switch (sCase.Trim().ToUpper())
                    {
                        case "$":
                            // Each character of sCom becomes its own element, and
                            // Get_SignEntryCommand turns each one into a byte with Convert.ToByte.
                            // For "12" that gives 0x31 and 0x32. A string element would be parsed
                            // as a number instead.
                            char[] datas = sCom.ToCharArray();
                            List<object> cValue = new List<object>();
                            for (int i = 0; i < datas.Length; i++) cValue.Add(datas[i]);
                            object[] aValue = cValue.ToArray();
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('$', aValue), ref ReplyDataPacket, ref oObject, '$') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "ZR":
                            // The closure number in sCom goes out character by character with 'R'.
                            // Get_ReadClosureData parses the reply into a Signature, and
                            // Check_Vaild's refeed pass reads SignDate from it.
                            datas = sCom.ToCharArray();
                            cValue = new List<object>();
                            for (int i = 0; i < datas.Length; i++) cValue.Add(datas[i]);
                            aValue = cValue.ToArray();
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', aValue), ref ReplyDataPacket, ref oObject, 'R') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "F":
                            // 'F' carries no arguments; the reply only has to pass
                            // Get_HeadInfoStatus, so the result is true.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('F', null), ref ReplyDataPacket, ref oObject, 'F') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "Q":
                            // The characters of sCom go out with 'Q'; the result is the one
                            // formatted line that Get_LogReports builds.
                            datas = sCom.ToCharArray();
                            cValue = new List<object>();
                            for (int i = 0; i < datas.Length; i++) cValue.Add(datas[i]);
                            aValue = cValue.ToArray();
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Q', aValue), ref ReplyDataPacket, ref oObject, 'Q') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "DRIVERBSTATUS":
                            // The result is the reply text after Check_Vaild has removed its
                            // framing and checksum.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('S', null), ref ReplyDataPacket, ref oObject, 'S') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "GETR":
                            // The character '0' is sent, which Convert.ToByte turns into byte
                            // 0x30, not 0.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', new object[] { '0' }), ref ReplyDataPacket, ref oObject, 'R') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "GETF":
                            // oObject is cleared first because a reply carrying code "11" counts
                            // as success without assigning a result. Without this, the field from
                            // the 'a' reply would be returned. sCom goes as one element, written
                            // out character by character.
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('f', new object[] { sCom }), ref ReplyDataPacket, ref oObject, 'f') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "GETZ":
                            // This matches GETF but uses the 'z' builder, so a report range in
                            // sCom goes out as "z/<text>/".
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('z', new object[] { sCom }), ref ReplyDataPacket, ref oObject, 'z') == false)
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "READZ":
                            // 'n' and 'm' take the multi-frame path in SDNP_SEND_REQUEST. That
                            // path acknowledges every data frame and returns the joined frame
                            // contents as one string.
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('n', new object[] { sCom }), ref ReplyDataPacket, ref oObject, 'n') == false)
                            {
                                oObject = null; 
                                return;
                            }
                            break;
                        case "READF":
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('m', new object[] { sCom }), ref ReplyDataPacket, ref oObject, 'm') == false)
                            {
                                oObject = null; 
                                return;
                            }
                            break;
                       case "VERSION":
                            // sCom is not filled for this name, and Get_ReadVersionCommand ignores
                            // its argument. The result is the backslash-joined field list from
                            // Get_FMUVersion.
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('v', new object[] { sCom }), ref ReplyDataPacket, ref oObject, 'v') == false)
                            {
                                oObject = null; 
                                return;
                            }
                            break;
                       case "DATETIME":
                            // sDateTime must hold at least two '/'-separated parts, because
                            // Get_SetDataTimeCommand sends the first two. The result is the bool
                            // from Get_SetRealTimeClock.
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('T', new object[] { sDateTime }), ref ReplyDataPacket, ref oObject, 'T') == false)
                            {
                                oObject = null; 
                                return;
                            }
                            break;
                        case "S":
                            // Signs a text block in order: serial number, summary, clock, serial
                            // number again, '^' to abort any open block, then '{' to open one. The
                            // text items follow one by one, then another summary, and '}' closes
                            // the block and gives the Signature.
                            oObject = null;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a') == false)
                            {
                                oObject = null; 
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                                SummaryStatusInfo ssi = (SummaryStatusInfo)oObject;
                                sWarringInfo = 
                                    "LastZClosureNumber:" + ssi.LastZClosureNumber
                                    + "\n\rDialyNumberOfSignatures:" + ssi.DialyNumberOfSignatures
                                    + "\n\rCurrentSignatureBlockCount:" + ssi.CurrentSignatureBlockCount
                                    + "\n\rRemainingDialySignatures:" + ssi.RemainingDialySignatures
                                    + "\n\rTotalProgressiveNumberOfSignatures" + ssi.TotalProgressiveNumberOfSignatures
                                    + "\n\r";
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // 't' has no parser in Get_CommandReturn, so this step fails only when
                            // no bytes come back at all.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject ,'t'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // Reading the serial number again just before the block refreshes
                            // gbSignHasTotalGst. That flag decides whether the closing '}' frame
                            // carries total and GST amounts.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // '^' is sent ahead of '{' so no block from an earlier run is still
                            // open when the new one starts.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // "0" opens the block here and the "R" case uses "1".
                            // Get_BeginLorvaTiaCommand compares by reference, so the argument must
                            // be one of these string literals.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('{', new object[] { "0" }), ref ReplyDataPacket, ref oObject, '{'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // The items come from the input text captured in sValue on entry, and
                            // each goes in its own '@' frame. From here on, every failure sends
                            // '^', whatever that abort returns, and only then returns null.
                            string[] sSignBlockVaildItem = SysFun.Fetch_Text(sValue);
                            for (int i = 0; i < sSignBlockVaildItem.Length; i++)
                            { 
                                 if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('@', new object[] { sSignBlockVaildItem[i] }), ref ReplyDataPacket, ref oObject, '@'))
                                 {
                                 }
                                 else
                                 {
                                     if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                     {
                                     }
                                     oObject = null;
                                     return;
                                 }
                            }
                            SummaryStatusInfo summaryInfo;
                            // This summary, read after the text, supplies LastZClosureNumber,
                            // which is copied into the Signature that '}' returns.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                                summaryInfo = (SummaryStatusInfo)oObject;
                            }
                            else
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                }
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('}', null), ref ReplyDataPacket, ref oObject, '}'))
                            {
                                Signature fmuSignInfo = (Signature)oObject;
                                fmuSignInfo.LastZClosureNumber = summaryInfo.LastZClosureNumber;
                                oObject = fmuSignInfo;
                            }
                            else
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                }
                                oObject = null;
                                return;
                            }
                            break;
                        case "R":
                            oObject = null;
                            ReplyDataPacket = null;
                            // Re-signs the text of a backup file, the request Check_Vaild's refeed
                            // pass makes. It aborts first, opens a block with "1", sends the '@'
                            // items, reads a summary and closes with '}'. There is no clock step,
                            // and the only serial-number request is the one before the switch.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^') == false)
                            {
                                oObject = null; 
                                return;
                            }                   
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('{', new object[] { "1" }), ref ReplyDataPacket, ref oObject, '{'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            sSignBlockVaildItem = SysFun.Fetch_Text(sValue);
                            for (int i = 0; i < sSignBlockVaildItem.Length; i++)
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('@', new object[] { sSignBlockVaildItem[i] }), ref ReplyDataPacket, ref oObject, '@'))
                                {
                                }
                                else
                                {
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                    {
                                    }
                                    oObject = null;
                                    return;
                                }
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                                summaryInfo = (SummaryStatusInfo)oObject;
                            }
                            else
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                }
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('}', null), ref ReplyDataPacket, ref oObject, '}'))
                            {
                                Signature fmuSignInfo = (Signature)oObject;
                                fmuSignInfo.LastZClosureNumber = summaryInfo.LastZClosureNumber;
                                oObject = fmuSignInfo;
                            }
                            else
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                }
                                oObject = null;
                                return;
                            }
                            break;
                        case "ZZ":
                            // After the serial number, oObject ends as the SummaryStatusInfo from
                            // 'Z'. Check_Vaild's refeed pass takes LastZClosureNumber from it.
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {}
                            else 
                            {
                                oObject = null; 
                                return;
                            }
                            break;
                        case "Z":
                            // Runs a Z closure. It reads the serial number, a summary and the
                            // clock, then reads a summary again; its daily signature count sets
                            // bExecuteZ.
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                            }
                            else
                            {
                                oObject = null; 
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject, 't'))
                            {
                            }
                            else 
                            { 
                                oObject=null; 
                                return; 
                            }
                            // A daily count of 0 sets bExecuteZ. When FirstRefeed is set and
                            // bExecuteCommand is not, the user must press OK first; Cancel is the
                            // default and ends with null. Any other count leaves bExecuteZ false.
                            // int.Parse throws on a count that is not a number.
                            bool bExecuteZ = false;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                                summaryInfo = (SummaryStatusInfo)oObject;
                                if (SysParam.FirstRefeed && (int.Parse(summaryInfo.DialyNumberOfSignatures)==0))
                                {
                                    if (SysParam.bExecuteCommand)
                                        bExecuteZ = true;
                                    else
                                    {
                                        System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(mylanguage.GetString("ZReportInfo"),"",
                                            System.Windows.Forms.MessageBoxButtons.OKCancel,
                                            System.Windows.Forms.MessageBoxIcon.Information,
                                            System.Windows.Forms.MessageBoxDefaultButton.Button2                                    
                                            );
                                        if ( dialogResult!= System.Windows.Forms.DialogResult.OK)
                                        {
                                            oObject = null;
                                            return;
                                        }
                                        bExecuteZ = true;
                                    }
                                }
                                else
                                    if((int.Parse(summaryInfo.DialyNumberOfSignatures)==0))
                                        bExecuteZ = true;
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }

                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            // bExecuteZ is false when the day already has signatures, and only
                            // then is '$' with the character '0' sent before the report.
                            if (!bExecuteZ)
                            {
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('$', new object[] { '0' }), ref ReplyDataPacket, ref oObject, '$'))
                                { }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            // 'x' gets the characters "2/0" here, and the X case sends "1/0"
                            // through the same builder. The thread then blocks five seconds before
                            // 'R' with '0' reads the closure data, and that Signature is the
                            // result.
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('x', new object[] { '2', '/', '0' }), ref ReplyDataPacket, ref oObject, 'x'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            System.Threading.Thread.Sleep(5000);
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', new object[] { '0' }), ref ReplyDataPacket, ref oObject, 'R'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            break;
                        case "X":
                            // Same serial and summary steps as Z, then 'x' with "1/0". The result
                            // is the bool from Get_XZReport, and the call blocks five seconds
                            // after it.
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('x', new object[] { '1', '/', '0' }), ref ReplyDataPacket, ref oObject, 'x'))
                            { }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            System.Threading.Thread.Sleep(5000);
                            break;
                        case "GETH":
                            // Each later send overwrites oObject, so the header from 'h' is held
                            // in pstrHeaderInfo and put back once the clock and version reads
                            // succeed.
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            HeaderInfo pstrHeaderInfo;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('h', null), ref ReplyDataPacket, ref oObject, 'h'))
                            {
                                pstrHeaderInfo = (HeaderInfo)oObject;
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject, 't'))
                            {
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('v', null), ref ReplyDataPacket, ref oObject, 'v'))
                            { }
                            else 
                            { 
                                oObject=null; 
                                return; }
                            oObject = pstrHeaderInfo;
                            break;
                        case "SETH":
                            // oObject is set back to the header captured on entry, because the 'a'
                            // request replaced it. On success the loop runs again as GETH, so the
                            // caller gets the header as the device now reports it.
                            oObject = info;
                            ReplyDataPacket = null;
                            if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('H', new object[] { oObject }), ref ReplyDataPacket, ref oObject, 'H'))
                            {
                                sCase = "GETH";
                                bRepeat = true;
                            }
                            else
                            {
                                oObject = null;
                                return;
                            }
                            break;
                    }
                } while (bRepeat);
            }
            catch (Exception ex)
            {
                // Errors arrive as exceptions whose message is a code, and the branches are tested
                // in order. Only "RR", "HeadEndInfoInvaild" and "InvaildValueNotSame" end without
                // a new exception, and all of them leave oObject null.
                if (ex.Message.Trim() == "RR")
                {
                    // "RR" ends a re-sign pass. After the pause a Z report is printed and
                    // FirstRefeed is set again so a later flag can start another pass. Nothing is
                    // rethrown; the request itself was not done, so it returns no result.
                    System.Threading.Thread.Sleep(3000);
                    SysFun.PrintZReport("COM" + udpClient.PortNum);
                    SysParam.FirstRefeed = true;
                    oObject = null;
                }
                else
                {
                    // A verification failure brings up the main form and a message box, then
                    // throws "Unhandled" to the caller.
                    if (ex.Message.Trim() == "VerfiyFailure")
                    {
                        SysFun.ShowMainForm();
                        System.Windows.Forms.MessageBox.Show(mylanguage.GetString("VerifyFailure!"), "LorvaTia");
                        oObject = null;
                        throw new Exception("Unhandled");
                    }
                    // Codes "14", "24" and "18" print a Z report and then throw "DateLimit".
                    // FirstRefeed stays false during the print, so a reply checked by Check_Vaild
                    // meanwhile can't start a refeed pass. It is set again afterwards.
                    if (ex.Message.Trim() == "14" || ex.Message.Trim() == "24" || ex.Message.Trim() == "18")
                    {
                        SysParam.FirstRefeed = false;
                        SysFun.PrintZReport("COM" + udpClient.PortNum);
                        SysParam.FirstRefeed = true;
                        throw new Exception("DateLimit");
                    }
                    // A frame without its 0x02/0x03 ends, or with a wrong checksum, yields null
                    // with no dialog and no exception.
                    if (ex.Message.Trim() == "HeadEndInfoInvaild" || ex.Message.Trim() == "InvaildValueNotSame")
                    {
                        oObject = null;
                    }
                    else
                    {
                        // For "S", the listed codes are logged and thrown as "Sign:" plus the
                        // code. The switch compares the untrimmed message. For codes other than
                        // "PD", the task form opens and DriverBFlag is set to 1, but only while
                        // gDriverB has no value. After that, later codes don't open it again.
                        if (sCase.Trim() == "S")
                        {
                            switch (ex.Message)
                            {
                                case "OB":
                                case "1A":
                                case "1B":
                                case "1C":
                                case "1D":
                                case "20":
                                case "23":
                                case "PD":
                                    SysFun.Save_LorvaTiaLog(SysFun.GetErrorInfo(ex.Message.Trim()));
                                    if (ex.Message != "PD")
                                    {
                                        if (!SysParam.gDriverB.HasValue)
                                        {
                                            SysParam.gDriverB = new DriverBInfo() { DriverBFlag = 1 };
                                            SysFun.ShowTaskForm(SysFun.GetErrorInfo(ex.Message.Trim()));
                                        }
                                    }
                                    throw new Exception("Sign:" + ex.Message);
                            }
                        }
                        // Every other error is logged and the main form shown. A dialog follows
                        // unless the code is "PD" for STATUS, M or VERSION, or the error is an
                        // index-out-of-range one. That error is recognised by the
                        // "IndexOutOfRangeException" message the parsers throw, by its type, or by
                        // the framework's Chinese or English message text.
                        SysFun.Save_LorvaTiaLog(SysFun.GetErrorInfo(ex.Message.Trim()));
                        SysFun.ShowMainForm();
                        if (!(ex.Message == "PD" && (sCase == "STATUS" || sCase == "M" || sCase == "VERSION")))
                        {
                            if (ex.Message != "IndexOutOfRangeException" && ex.GetType() != typeof(IndexOutOfRangeException))
                            {
                                if (ex.Message.Trim() != "索引超出了数组界限。" && ex.Message.Trim() != "Index was outside the bounds of the array.")
                                {
                                    // With bExecuteCommand set, the error opens the task form at
                                    // most once, as in the sign branch above. Otherwise the
                                    // GetErrorInfo text is shown, with the port's SignatureESD
                                    // name added when more than one ESD is registered.
                                    if (SysParam.bExecuteCommand)
                                    {
                                        if (!SysParam.gDriverB.HasValue)
                                        {
                                            SysParam.gDriverB = new DriverBInfo() { DriverBFlag = 1 };
                                            SysFun.ShowTaskForm(SysFun.GetErrorInfo(ex.Message.Trim()));
                                        }
                                    }
                                    else
                                    {
                                        string sErrorInfo = SysFun.GetErrorInfo(ex.Message);
                                        if (SysParam.SignatureESD.Count > 1)
                                        {
                                            if (SysParam.SignatureESD.ContainsKey("COM" + udpClient.PortNum))
                                                sErrorInfo = sErrorInfo + "(" + SysParam.SignatureESD["COM" + udpClient.PortNum] + ")";
                                        }
                                        // With exactly one ESD the message box is modal. Any other
                                        // count opens a non-modal InfoForm owned by gFmuForm and
                                        // keeps it in gInfoForm. While gInfoForm is set, no second
                                        // one opens.
                                        if (SysParam.SignatureESD.Count == 1)
                                        {
                                            System.Windows.Forms.MessageBox.Show(sErrorInfo, "LorvaTia",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        }
                                        else
                                        {
                                            if (SysParam.gInfoForm == null)
                                            {
                                                SysFun.ShowMainForm();
                                                InfoForm infoForm = new InfoForm();
                                                infoForm.OK = true;
                                                infoForm.Info = sErrorInfo;
                                                infoForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                                // The position comes from the two sizes alone: an
                                                // 800-wide gFmuForm and a 300-wide InfoForm give
                                                // Left (800 - 300) / 2 = 250.
                                                infoForm.Left = (SysParam.gFmuForm.Width - infoForm.Width) / 2;
                                                infoForm.Top = (SysParam.gFmuForm.Height - infoForm.Height) / 2;
                                                infoForm.Owner = SysParam.gFmuForm;
                                                infoForm.Show();
                                                SysParam.gInfoForm = infoForm;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Callers see only "PD" for an empty reply or "Unhandled" for anything
                        // else, and oObject is null either way.
                        oObject = null;
                        throw new Exception(ex.Message == "PD" ? "PD" : "Unhandled");
                    }
                }
            }
        }
        /// <summary>
        /// 发送命令
        /// </summary>
        private static bool SDNP_SEND_REQUEST(ref Mycom udpClient, byte[] RequestDataPacket, ref byte[] ReplyDataPacket, ref object sObject, char cCase)
        {
            // Sends one framed command and reads its reply. It returns true when the parser's
            // result is stored in sObject or the device code is "11", returns false in the
            // GbAllTheZ cases noted below, and otherwise throws with the code as the message.
            // ReplyDataPacket ends up holding every byte received for this command.
            udpClient.Write(RequestDataPacket);
            List<byte> listResults = new List<byte>();
            bool bFlag = false;
            int iTemp = 0;
            // Reads chunks of up to 2048 bytes, sleeping 10 ms between reads, until a chunk ends
            // in 0x03. bFlag is never set in this loop, so it ends on that 0x03 or after 500
            // passes, which is at least five seconds of sleeps when nothing arrives.
            do
            {
                iTemp++;
                ReplyDataPacket = udpClient.Read(2048); 
                if (ReplyDataPacket.Length > 0)
                {
                    for (int i = 0; i < ReplyDataPacket.Length; i++)
                    {
                        listResults.Add(ReplyDataPacket[i]);
                    }
                    // Only the last byte of a chunk is tested, so an 0x03 inside a chunk does not
                    // stop the reading.
                    if (ReplyDataPacket[ReplyDataPacket.Length - 1] == 0x03)
                    { break; }
                    else
                        Thread.Sleep(10);
                }
                else
                {
                    Thread.Sleep(10);
                }
                if (iTemp >= 500)
                {
                    break;
                }
            } while (!bFlag);
            ReplyDataPacket = listResults.ToArray();
            // A reply with no bytes at all becomes "PD", the code SDNP_REQUEST's catch handles for
            // a silent device.
            if (ReplyDataPacket.Length == 0)
            {
                throw new Exception("PD");
            }
            // Byte 0 is left out, so Check_Vaild's 0x02 test falls on the second byte received.
            // Each remaining byte becomes text through SysFun.Get_XL.
            string sReply ="";
            for(int i=1;i<ReplyDataPacket.Length;i++)
            {
                sReply = sReply + SysFun.Get_XL(ReplyDataPacket[i]);
            }
            try
            {
                // For 'm' and 'n', the first reply goes through Get_HeadInfoStatus, which throws
                // on a bad frame or an error code. Data frames follow, and the joined contents
                // later replace that first result in sObject.
                if (cCase == 'm' || cCase == 'n')
                {
                    sObject = ComFmuPrinter.Get_CommandReturn(ref udpClient, sReply, cCase);
                    List<string> listResult = new List<string>();
                    bool bFirst = true;
                    string sOldResult = null;
                    bool bFinished = false;
                    while (!bFinished)
                    {
                        // bFirst keeps the original request from being sent twice. After the first
                        // pass, RequestDataPacket holds the last "B" acknowledgement, and that is
                        // written before each new read.
                        if (!bFirst)
                        {
                            udpClient.Write(RequestDataPacket);
                        }
                        while (true)
                        {
                            bFlag = false; iTemp = 0; ReplyDataPacket = null;
                            listResults = new List<byte>();
                            // Reads chunks as above but with at most 50 passes. It also stops at
                            // the first empty read once some bytes have arrived, so a frame
                            // without a closing 0x03 still ends.
                            do
                            {
                                iTemp++;
                                ReplyDataPacket = udpClient.Read(2048);
                                if (ReplyDataPacket.Length > 0)
                                {
                                    for (int i = 0; i < ReplyDataPacket.Length; i++)
                                    {
                                        listResults.Add(ReplyDataPacket[i]);
                                    }
                                    if (ReplyDataPacket[ReplyDataPacket.Length - 1] == 0x03)
                                    { break; }
                                    else
                                        Thread.Sleep(10);
                                }
                                else
                                {
                                    if (listResults.Count>0 && ReplyDataPacket.Length==0)
                                        break;
                                    Thread.Sleep(10);
                                }
                                if (iTemp >= 50)
                                {
                                    break;
                                }
                            } while (!bFlag);
                            ReplyDataPacket = listResults.ToArray();
                            // An empty reply means the device stopped answering, before the first
                            // acknowledgement too.
                            if (ReplyDataPacket.Length == 0)
                            {
                                throw new Exception("PD");
                            }
                            sReply = "";
                            // Unlike the first reply, every byte here goes into the text,
                            // including byte 0.
                            for (int i = 0; i < ReplyDataPacket.Length; i++)
                            {
                                sReply = sReply + SysFun.Get_XL(ReplyDataPacket[i]);
                            }
                            //解析头部
                            if (sReply.Length >= 16)
                            {
                                //比较内容
                                if (sOldResult == sReply.Substring(16, sReply.Length - 16))
                                {
                                }
                                else
                                {
                                    listResult.Add(sReply.Substring(16, sReply.Length - 16));
                                    sOldResult = sReply.Substring(16, sReply.Length - 16);
                                }
                                // Characters 4 to 11 are echoed back with a checksum, and
                                // characters 12 to 15 are read as a number. Say they are
                                // "12345678" and "0002": the reply is "B164" plus "12345678" and
                                // reading goes on. With "0000" the same kind of reply is sent once
                                // and reading stops.
                                string Xl_head = sReply.Substring(0, 16);
                                int iYorN = Convert.ToInt32(Xl_head.Substring(12, 4));
                                string sContent = Xl_head.Substring(4, 8);
                                if (iYorN != 0)
                                {
                                    string sReturnValue = "B" + Fetch_ReadFiscalDataCheckSum(System.Text.Encoding.Default.GetBytes(sContent)) + sContent;
                                    // The acknowledgement goes out as plain bytes without the
                                    // 0x02/0x03 framing and the two-digit checksum that
                                    // GetCommCommmand adds.
                                    RequestDataPacket = System.Text.Encoding.Default.GetBytes(sReturnValue);
                                    bFirst = false;
                                    break;
                                }
                                else
                                {
                                    string sReturnValue = "B" + Fetch_ReadFiscalDataCheckSum(System.Text.Encoding.Default.GetBytes(sContent)) + sContent;
                                    RequestDataPacket = System.Text.Encoding.Default.GetBytes(sReturnValue);
                                    // This last acknowledgement is written here, since the outer
                                    // loop ends and won't write it.
                                    udpClient.Write(RequestDataPacket);
                                    bFinished = true;
                                    break;
                                }
                            }
                        }
                    }
                    string sResult = "";
                    for (int i = 0; i < listResult.Count; i++)
                    {
                        sResult += listResult[i];
                    }
                    sObject = sResult;
                }
                else
                {
                    sObject = ComFmuPrinter.Get_CommandReturn(ref udpClient, sReply, cCase);
                }
            }
            catch (Exception ex)
            {
                // Parsers report device codes by throwing. "11" counts as success and leaves
                // sObject as it was before the call. "RR" passes up to SDNP_REQUEST, and any other
                // message is rethrown as a plain Exception with the same text.
                string sSuccessCode = "11";
                if (string.Compare(ex.Message.Trim(), sSuccessCode) == 0)
                    return true;
                if (string.Compare(ex.Message.Trim(), "RR") == 0)
                    throw new Exception("RR");
                // While GbAllTheZ is set, codes 15 and 1F become a false return instead of an
                // exception.
                if (SysParam.GbAllTheZ && string.Compare(ex.Message.Trim(), "15") == 0)
                    return false;
                if (SysParam.GbAllTheZ && string.Compare(ex.Message.Trim(), "1F") == 0)
                    return false;
                throw new Exception(ex.Message);
            }

            return true;
        }
        /// <summary>
        /// Adds up the bytes, keeps the low byte of the sum and writes it as three decimal digits.
        /// "12345678" sums to 420, which is 0x1A4. Its last four hex digits "01A4" give "A4", which
        /// is 164, so the result is "164". A null array gives "000".
        /// </summary>
        private static string Fetch_ReadFiscalDataCheckSum(byte[] dataArray)
        {
            int sum = 0;
            if (dataArray != null)
            {
                for (int iIndex = 0; iIndex < dataArray.Length; iIndex++)
                {
                    sum += dataArray[iIndex];
                }
            }
            string returnValue = "0000" + Microsoft.VisualBasic.Conversion.Hex(sum);
            returnValue = returnValue.Substring((returnValue.Length - 4), 4);
            string checkSumStr = returnValue.Substring(2, 2);
            int checkSumInt = Convert.ToInt32(checkSumStr, 16);
            string returnCheck = "000" + checkSumInt;
            returnCheck = returnCheck.Substring((returnCheck.Length - 3), 3);
            return returnCheck;
        }
        /// <summary>
        /// Builds the frame for sCase and writes it straight to a SerialPort. Unlike
        /// SDNP_SEND_REQUEST, it reads no reply.
        /// </summary>
        public static void SendCommand(SerialPort sPort, char sCase, object[] aObject)
        {
            byte[] SendString = SendCommand(sCase, aObject);
            sPort.Write(SendString,0,SendString.Length);
        }
        /// <summary>
        /// Maps a command letter to its frame builder, and a letter with no case gives an empty
        /// array. 'f', 'z', 'n', 'm' and 'H' read only aObject[0]. The builders for '?', 'F', 'S',
        /// 'Z', '^', 'a', 'h', '}', 't' and 'v' ignore aObject, and 'X' and 'x' are separate
        /// builders.
        /// </summary>
        public static byte[] SendCommand(char cCase, object[] aObject)
        {
            byte[] SendString = new byte[0];
            switch (cCase)
            {
                case '$':
                    SendString = Get_SignEntryCommand(aObject);
                    break;
                case '&':
                    SendString = Get_SignBase64EncodedBlockCommand(aObject);
                    break;
                case '*':
                    SendString = Get_SignBlockCommand(aObject);
                    break;
                case '7':
                    SendString = Get_DisplayInfoCommand(aObject);
                    break;
                case '?':
                    SendString = Get_ReadDeviceStatusCommand();
                    break;
                case '@':
                    SendString= Get_SignTextBlockCommand(aObject);
                    break;
                case 'F':
                    SendString = Get_TestCommand();
                    break;
                case 'H':
                    SendString=Send_HeaderInfo(aObject[0]);
                    break;
                case 'Q':
                    SendString = Get_LogReportCommand(aObject);
                    break;
                case 'R':
                    SendString = Get_ReadClosureDataCommand(aObject);
                    break;
                case 'S':
                    SendString = Get_DriverBStatusCommand();
                    break;
                case 'T':
                    SendString = Get_SetDataTimeCommand(aObject);
                    break;
                case 'X':
                    SendString = Get_XReganeReportCommand(aObject);
                    break;
                case 'Z':
                    SendString = Get_SummaryStatusInfoCommand();
                    break;
                case '^':
                    SendString = Get_AbortSignBlockCommand();
                    break;
                case 'a':
                    SendString = Get_DevivceSerialNumberCommand();
                    break;
                case 'c':
                    SendString = Get_VerfiyDevice(aObject);
                    break;
                case 'h':
                    SendString = Get_HeaderInfoCommand();
                    break;
                case '{':
                    SendString = Get_BeginLorvaTiaCommand(aObject);
                    break;
                case '}':
                    SendString = Get_EndOfSignBlockCommand();
                    break;
                case 'x':
                    SendString = Get_XZReportCommand(aObject);
                    break;
                case 'f':
                    SendString = Get_FiscalDToDReportCommand(aObject[0]);
                    break;
                case 'z':
                    SendString = Get_FiscalZToZReportCommand(aObject[0]);
                    break;
                case 'n':
                    //Send ReadFiscalZToZReport
                    SendString = Get_ReadFiscalZToZReportCommand(aObject[0]);
                    break;
                case 'm':
                    //Send ReadFiscalDToDReport
                    SendString = Get_ReadFiscalDToDReportCommand(aObject[0]);
                    break;
                case 't':
                    SendString = Get_ReadDateTimeCommand();
                    break;
                case 'v':
                    SendString = Get_ReadVersionCommand();
                    break;
            }
            return SendString;
        }
        private static byte[] Send_HeaderInfo(object aObject)
        {
            // Writes six header lines as "H/font/text/…/font/text/". An empty font becomes "0";
            // any other font is parsed as an int and written back, so "02" goes out as "2" and
            // non-digits throw FormatException. A '/' inside the text becomes U+0080 so it can't
            // split fields, and Get_HeaderInfo turns it back.
            HeaderInfo header = (HeaderInfo)aObject;
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x48);
            cTemp.Add((byte)0x2F);
            string strHeader = "";
            int strSize;
            if (header.HeaderFont1 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont1); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo1.Replace('/', '\u0080') + "/";
            if (header.HeaderFont2 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont2); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo2.Replace('/', '\u0080') + "/";
            if (header.HeaderFont3 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont3); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo3.Replace('/', '\u0080') + "/";
            if (header.HeaderFont4 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont4); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo4.Replace('/', '\u0080') + "/";
            if (header.HeaderFont5 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont5); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo5.Replace('/', '\u0080') + "/";
            if (header.HeaderFont6 == "") strHeader += "0"; else { strSize = int.Parse(header.HeaderFont6); strHeader += strSize.ToString(); }
            strHeader += "/";
            strHeader += header.HeaderInfo6.Replace('/', '\u0080');
            char[] aString = strHeader.ToCharArray();
            for (int i = 0; i < aString.Length; i++)
            {

                cTemp.Add(SysFun.Fetch_XL(aString[i]));
            }
            // The last text gets its closing '/' here, added as a byte rather than written into
            // strHeader.
            cTemp.Add((byte)0x2f);
            return GetCommCommmand(cTemp.ToArray());
        }
        private static byte[] Get_HeaderInfoCommand()
        {
            // Sends only "h/", and Get_HeaderInfo parses the reply.
            byte[] cTemp = new byte[]{0x68,0x2f};
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_SetDataTimeCommand(object[] aObject)
        {
            // Sends "T/" plus the first two '/'-separated parts of the input, each followed by
            // '/'. "A/B/C" gives "T/A/B/". Extra parts are dropped, fewer than two throws
            // IndexOutOfRangeException, and each char is cast to a byte that keeps its low 8 bits.
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x54);
            cTemp.Add((byte)0x2f);
            string cString = aObject[0].ToString();
            string[] items = cString.Split('/');
            string aString = items[0];
            char[] aChar = aString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2f);
            aString = items[1];
            aChar = aString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2f);
            byte[] dTemp = cTemp.ToArray();
            return GetCommCommmand(dTemp);
        }
        private static byte[] Get_ReadDateTimeCommand()
        {
            // Sends only "t/". Get_CommandReturn has no parser for its reply.
            byte[] cTemp = new byte[] { 0x74, 0x2f };
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_DevivceSerialNumberCommand()
        {

            // Sends only "a/". Its reply sets gbSignHasTotalGst as a side effect of parsing.
            byte[] cTemp = new byte[] { 0x61, 0x2f };
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_VerfiyDevice(object[] aObject)
        {
            // Sends "c/" plus the text of aObject[0] and a closing '/'; each char is cast to a
            // byte.
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x63);
            cTemp.Add((byte)0x2F);
            string cString = aObject[0].ToString();
            char[] aChar = cString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2F);
            return GetCommCommmand(cTemp.ToArray());
        }
        private static byte[] Get_DisplayInfoCommand(object[] aObject)
        {
            // Sends "7/" plus the text of aObject[0] and aObject[1], each followed by '/', so both
            // elements must be present.
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x37);
            cTemp.Add((byte)0x2F);
            string cString = aObject[0].ToString();
            char[] aChar = cString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2F);
            cString = aObject[1].ToString();
            aChar = cString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2F);
            byte[] dTemp = cTemp.ToArray();
            return GetCommCommmand(dTemp);
        }
        private static byte[] Get_ReadVersionCommand()
        {
            byte[] cTemp = new byte[] { 0x76, 0x2f };
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_ReadDeviceStatusCommand()
        {
            byte[] cTemp = new byte[] { 0x3f, 0x2f };
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_BeginLorvaTiaCommand(object[] aObject)
        {
            byte[] dTemp = null;
            // The == here compares object references, so only the interned literal "0" or "1"
            // matches, not an equal string built at run time. Any other value leaves dTemp null
            // and no frame can be built.
            if (aObject[0] == (object)"0")
            {
                dTemp = new byte[] { 0x7B, 0x2F, 0x30, 0x2F };
            }
            else if (aObject[0] == (object)"1")
            {
                dTemp = new byte[] { 0x7B, 0x2F, 0x31, 0x2F };
            }
            return GetCommCommmand(dTemp);
        }
        private static byte[] Get_SignBlockCommand(object[] aObject)
        {
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x2A);
            cTemp.Add((byte)0x2F);
            string cString = aObject[0].ToString();
            char[] aChar = cString.ToCharArray();

            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2F);
            byte[] DTemp = cTemp.ToArray();
            return GetCommCommmand(DTemp);
        }
        private static byte[] Get_SignTextBlockCommand(object[] aObject)
        {
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x40);
            cTemp.Add((byte)0x2F);
            string cString = aObject[0].ToString();

            // The text goes in the bytes of the default code page, and bytes rejected by
            // SysFun.IsValid are dropped, the '/' separators included if rejected.
            byte[] aByte = System.Text.Encoding.Default.GetBytes(cString);
            for (int i = 0; i < aByte.Length; i++)
            {
                cTemp.Add(aByte[i]);
            }
            cTemp.Add((byte)0x2F);

            byte[] DTemp = cTemp.ToArray();

            // The filter runs over the whole body, prefix included, before GetCommCommmand adds
            // the checksum, so the checksum covers only the bytes kept.
            List<byte> eTemp = new List<byte>();
            for (int i = 0; i < DTemp.Length; i++)
            {
                if (!SysFun.IsValid(DTemp[i]))
                    continue;
                eTemp.Add(DTemp[i]);
            }
            return GetCommCommmand(eTemp.ToArray());
        }
        private static byte[] Get_SignBase64EncodedBlockCommand(object[] aObject)
        {
            // Sends "&/" plus the text of aObject[0] and '/', with the same char-to-byte cast as
            // the '*' builder.
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x26);
            cTemp.Add((byte)0x2F);
            string cString = aObject[0].ToString();
            char[] aChar = cString.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add((byte)0x2F);
            byte[] DTemp = cTemp.ToArray();
            return GetCommCommmand(DTemp);
        }
        private static byte[] Get_EndOfSignBlockCommand()
        {
            // Closes the block with "}/". When the last 'a' reply set gbSignHasTotalGst, it sends
            // "}/total/gst/" instead. Each amount has '.' turned into ',', and "0,00" stands in
            // when gRecRule has no amount. A total whose text is "12.50" with no GST gives
            // "}/12,50/0,00/".
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x7D);
            if (SysParam.gbSignHasTotalGst)
            {
                string stotal = "", sgst = "";
                if (SysParam.gRecRule.HasTotal)
                {
                    stotal = SysParam.gRecRule.myTotal.ToString().Replace(".", ",");
                }
                else
                {
                    stotal = "0,00";
                }
                if (SysParam.gRecRule.HasGST)
                {
                    sgst = SysParam.gRecRule.myGst.ToString().Replace(".", ",");
                }
                else
                {
                    sgst = "0,00";
                }
                cTemp.Add((byte)0x2F);
                string aString = stotal;
                char[] aChar = aString.ToCharArray();
                for (int i = 0; i < aChar.Length; i++)
                {
                    cTemp.Add((byte)aChar[i]);
                }              
                cTemp.Add((byte)0x2F);
                aString = sgst;
                aChar = aString.ToCharArray();
                for (int i = 0; i < aChar.Length; i++)
                {
                    cTemp.Add((byte)aChar[i]);
                }
            }
            cTemp.Add((byte)0x2F);
            byte[] bTemp =  cTemp.ToArray();
            return GetCommCommmand(bTemp);       
        }
        private static byte[] Get_AbortSignBlockCommand()
        {
            // Sends only "^/". SDNP_REQUEST uses it to abort a sign block after any failed step.
            byte[] cTemp = new byte[] {0x5E,0x2F};
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_SignEntryCommand(object[] aObject)
        {         
            // Each element goes through Convert.ToByte. The char '0' gives 0x30, a string "0"
            // would give 0, and a value above 255 throws OverflowException.
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x24);
            cTemp.Add((byte)0x2F);
            for (int i = 0; i < aObject.Length; i++)
            {
                cTemp.Add(System.Convert.ToByte(aObject[i]));
            }
            cTemp.Add((byte)0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_SummaryStatusInfoCommand()
        {
            // Sends only "Z/". Get_SummaryStatusInfo reads fields 3 to 7 of the reply.
            byte[] cTemp = new byte[] { 0x5A, 0x2F };
            return GetCommCommmand(cTemp);
        }
        private static byte[] Get_XZReportCommand(object[] aObject)
        {
            // Elements are converted the same way as for '$', so the chars '2', '/', '0' make the
            // frame body "x/2/0/".
            List<byte> cTemp = new List<byte>();
            cTemp.Add((byte)0x78);
            cTemp.Add((byte)0x2F);
            for (int i = 0; i < aObject.Length; i++)
            {
                cTemp.Add(System.Convert.ToByte(aObject[i]));
            }
            cTemp.Add((byte)0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_XReganeReportCommand(Object[] aObject)
        {
            // Uses the ToString text of the first two elements, unlike 'x', which converts each
            // element to a single byte.
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x58);
            cTemp.Add(0x2F);
            string sDevice = aObject[0].ToString();
            char[] cChar = sDevice.ToCharArray();
            for (int i = 0; i < cChar.Length; i++)
            {
                cTemp.Add((byte)cChar[i]);
            }
            cTemp.Add(0x2F);
            sDevice = aObject[1].ToString();
            cChar = sDevice.ToCharArray();
            for (int i = 0; i < cChar.Length; i++)
            {
                cTemp.Add((byte)cChar[i]);
            }
            cTemp.Add(0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_FiscalDToDReportCommand(object aObject)
        {
            // Sends "f/" plus the text of the argument and '/', one byte per char.
            string sDate = aObject.ToString();
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x66);
            cTemp.Add(0x2F);
            char[] aChar = sDate.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add(0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_FiscalZToZReportCommand(object aObject)
        {
            // Sends "z/" plus the text of the argument and '/', one byte per char.
            string sReport = aObject.ToString();
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x7A);
            cTemp.Add(0x2F);
            char[] aChar = sReport.ToCharArray();
            for (int i = 0; i < aChar.Length; i++)
            {
                cTemp.Add((byte)aChar[i]);
            }
            cTemp.Add(0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_ReadClosureDataCommand(object[] aObject)
        {
            // Converts each element with Convert.ToByte, so callers pass characters: the ZR case
            // passes the digits of a closure number and GETR passes '0'.
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x52);
            cTemp.Add(0x2F);
            for (int i = 0; i < aObject.Length; i++)
            {
                cTemp.Add(System.Convert.ToByte(aObject[i]));
            }
            cTemp.Add(0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_ReadFiscalDToDReportCommand(object oObject)
        {
            // Sends "m/" plus the text and '/'. SDNP_SEND_REQUEST then reads the multi-frame
            // reply.
            string sDate = oObject.ToString();
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x6D);
            cTemp.Add(0x2F);
            char[] aChar = sDate.ToCharArray();
            foreach (char aString in aChar)
            {
                cTemp.Add((byte)aString);
            }
            cTemp.Add(0x2F);
            return GetCommCommmand(cTemp.ToArray());
        }
        private static byte[] Get_ReadFiscalZToZReportCommand(object oObject)
        {
            // Same layout as 'm' but starts with "n/".
            string sDate = oObject.ToString();
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x6E);
            cTemp.Add(0x2F);
            char[] aChar = sDate.ToCharArray();
            foreach (char aString in aChar)
            {
                cTemp.Add((byte)aString);
            }
            cTemp.Add(0x2F);
            return GetCommCommmand(cTemp.ToArray());
        }
        private static byte[] Get_LogReportCommand(object[] oObject)
        {
            string sDate = oObject[0].ToString();
            List<byte> cTemp = new List<byte>();
            cTemp.Add(0x51);
            cTemp.Add(0x2F);
            // Converts each element to one byte, as the '$' builder does, between "Q/" and a
            // closing '/'.
            for (int i = 0; i < oObject.Length; i++)
            {
                cTemp.Add(System.Convert.ToByte(oObject[i]));
            }
            cTemp.Add(0x2F);
            byte[] bTemp = cTemp.ToArray();
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_DriverBStatusCommand()
        {
            // Sends only "S/". The reply text, stripped by Check_Vaild, is the result.
            byte[] bTemp=new byte[]{0x53,0x2F};
            return GetCommCommmand(bTemp);
        }
        private static byte[] Get_TestCommand()
        {
            // Sends only "F/". The reply only has to pass Get_HeadInfoStatus.
            byte[] TempCommand = new byte[] { 0x46, 0x2F };
            return GetCommCommmand(TempCommand);
        }
        public static object Get_CommandReturn(ref Mycom myCom,string sNote,char cCase)
        {
            // Picks the reply parser for the command letter. Each parser runs Check_Vaild, except
            // 'a' while GbFirstExecute is set. Letters with no case, such as 't' or 'X', return
            // null with no check, so their requests succeed as long as any bytes arrive. 'f', 'z',
            // 'm', 'n' and 'F' only confirm the frame and give true.
            object cRetObject = null;
            switch (cCase)
            {
                case 'H':
                    cRetObject = Get_HeadInfoStatus(sNote, myCom);
                    break;
                case '$':
                    cRetObject = Get_LastSign(sNote, myCom);
                    break;
                case '*':
                    cRetObject = Get_SignBlockVaild(sNote, myCom);
                    break;
                case 'T':
                    cRetObject = Get_SetRealTimeClock(sNote, myCom);
                    break;
                case '?':
                    cRetObject = Get_FMUStatus(sNote, myCom);
                    break;
                case 'a':
                    cRetObject = Get_DeviceSerialNumber(sNote, myCom);
                    break;
                case 'h':
                    cRetObject = Get_HeaderInfo(sNote, myCom);
                    break;
                case 'S':
                    cRetObject = Get_DriverBStatus(sNote, myCom);
                    break;
                case '^':
                    cRetObject = Get_AbortSignBlock(sNote, myCom);
                    break;
                case '@':
                    cRetObject = Get_SignTextBlockVaild(sNote, myCom);
                    break;
                case 'Z':
                    cRetObject = Get_SummaryStatusInfo(sNote, myCom);
                    break;
                case '&':
                    cRetObject = Get_SignBase64BlockVaild(sNote, myCom);
                    break;
                case '{':
                    cRetObject = Get_BeginSignBlockViald(sNote, myCom);
                    break;
                case 'c':
                    cRetObject = Get_VerfiyDeviceValue(sNote, myCom);
                    break;
                case '}':
                    cRetObject = Get_EndSignBlock(sNote, myCom);
                    break;
                case 'v':
                    cRetObject = Get_FMUVersion(sNote, myCom);
                    break;
                case 'x':
                    cRetObject=Get_XZReport(sNote, myCom);
                    break;
                case 'R':
                    cRetObject = Get_ReadClosureData(sNote, myCom);
                    break;
                case 'f':                    
                case 'z':
                case 'm':
                case 'n':
                    cRetObject = Get_HeadInfoStatus(sNote, myCom);
                    break;
                case 'F':
                    cRetObject = Get_HeadInfoStatus(sNote, myCom);
                    break;
                case 'Q':
                    cRetObject = Get_LogReports(sNote, myCom);
                    break;
            }
            return cRetObject;
        }
        private static string Get_LogReports(string sNote, Mycom mycom)
        {
            // Turns a log entry into one text line. With fewer than 10 fields, it is fields 3 and
            // 4 joined by a space. Otherwise fields 3 to 13, leaving out 7 and 12, are rearranged
            // and padded from the left to fixed widths. Field 5 "7" becomes "0007", and a value
            // that is too long loses its leading characters.
            try
            {
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    //获取错误码
                    string sCode = SysFun.GetErrorCode(items[0]);
                    if (!String.IsNullOrEmpty(sCode))
                    {
                        throw new Exception(sCode);
                    }
                    string sInfo="";
                    if (items.Length < 10)
                    {
                        sInfo = items[3] + " " + items[4];
                    }
                    else
                    {
                        // Field 3 is taken as three 2-character pairs written in reverse pair
                        // order, so "abcdef" becomes "efabcd"… more precisely "efcdab". Only the
                        // first four characters of field 4 are kept.
                        string tSignDate = items[3].Substring(4,2)+items[3].Substring(2,2)+items[3].Substring(0,2);
                        string tSignTime = items[4].Substring(0,4);
                        string tSRC = "0000" + items[5];
                        tSRC = tSRC.Substring(tSRC.Length - 4, 4);
                        string tSRN = "00000000" + items[6];
                        tSRN = tSRN.Substring(tSRN.Length - 8, 8);
                        string tCode=items[8];
                        string tSRND ="000" + items[9];
                        tSRND = tSRND.Substring(tSRND.Length - 3, 3);
                        string tSRCD = "000" + items[10];
                        tSRCD = tSRCD.Substring(tSRCD.Length - 3, 3);
                        string tNAD = "000" + items[11];
                        tNAD = tNAD.Substring(tNAD.Length - 3, 3);
                        string tCRN = "000" + items[13];
                        sInfo = tSignDate + tSignTime + " " + tSRC + " " + tSRN + "  " + tCode + " " + tSRND + " " + tSRCD + " " + tNAD + "  " + tCRN;
                    }
                    return sInfo;
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static string Get_DriverBStatus(string sNote, Mycom mycom)
        {
            try
            {
                // The result is the reply text with its 0x02/0x03 and checksum already removed by
                // Check_Vaild.
                if (Check_Vaild(ref sNote, mycom))
                {
                    return sNote;
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static SummaryStatusInfo Get_SummaryStatusInfo(string sNote, Mycom mycom)
        {
            try
            {
                // Fields 3 to 7 fill the summary in this order: closure number, total progressive
                // count, daily count, block count, remaining count. The "Z" case parses the daily
                // count with int.Parse.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    //获取错误码
                    string sCode = SysFun.GetErrorCode(items[0]);
                    if (!String.IsNullOrEmpty(sCode))
                    {
                        throw new Exception(sCode);
                    }
                    SummaryStatusInfo info = new SummaryStatusInfo();
                    info.LastZClosureNumber = items[3];
                    info.TotalProgressiveNumberOfSignatures = items[4];
                    info.DialyNumberOfSignatures = items[5];
                    info.CurrentSignatureBlockCount = items[6];
                    info.RemainingDialySignatures = items[7];
                    return info;
                }
                return default(SummaryStatusInfo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static string Get_DeviceSerialNumber(string sNote, Mycom mycom)
        {
            try
            {
                // While GbFirstExecute is set, no frame check runs, so sNote keeps its leading
                // 0x02 and trailing checksum. The field indexes below stay the same, because the
                // 0x02 sits inside field 0.
                if (!SysParam.GbFirstExecute)
                {
                    Check_Vaild(ref sNote, mycom);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            try
            {
                // Field 4 sets SysParam.gbSignHasTotalGst: empty or "0" clears it and anything
                // else sets it. The '}' builder reads that flag. Field 3 is returned.
                string[] items = sNote.Split(char.Parse("/"));
                if (items[4] == "" || items[4] == "0")
                    SysParam.gbSignHasTotalGst = false;
                else
                    SysParam.gbSignHasTotalGst = true;
                return items[3];
            }
            catch (IndexOutOfRangeException)
            {
                // A reply with fewer than five fields becomes "IndexOutOfRangeException", a
                // message SDNP_REQUEST logs without showing a dialog.
                throw new Exception("IndexOutOfRangeException");
            }
        }
        private static string Get_VerfiyDeviceValue(string sNote, Mycom mycom)
        {
            try
            {
                // Returns field 3 of the checked reply.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    return items[3];
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_XZReport(string sNote, Mycom mycom)
        {
            try
            {
                // The result is only the check: true once Check_Vaild passes, otherwise its
                // exception message passes up as a new Exception.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_BeginSignBlockViald(string sNote, Mycom mycom)
        {
            try
            {
                // Same check-only parse as Get_XZReport, applied to the '{' reply.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_SignBlockVaild(string sNote, Mycom mycom)
        {
            try
            {
                // Same check-only parse, applied to the '*' reply.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_SignTextBlockVaild(string sNote, Mycom mycom)
        {
            try
            {
                // Same check-only parse, applied to each '@' reply in the S and R sequences.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_SignBase64BlockVaild(string sNote, Mycom mycom)
        {
            try
            {
                // Same check-only parse, applied to the '&' reply.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static Signature Get_EndSignBlock(string sNote, Mycom mycom)
        {
            try
            {
                // Fields 3 to 9 go to the Signature constructor, with the Daily variable (field 7)
                // ahead of Progressive (field 6). The last argument is always empty.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    string signdate = items[3];
                    string signTime = items[4];
                    string Sign = items[5];
                    string Progressive = items[6];
                    string Daily = items[7];
                    string Reason = items[8];
                    string ExternSystemCounterNumber = items[9];
                    return new Signature(signdate, signTime, Sign, Daily, Progressive, Reason, ExternSystemCounterNumber, "");
                }
                return default(Signature);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Too few fields become the message "IndexOutOfRangeException", which SDNP_REQUEST
                // keeps out of dialogs.
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static Signature Get_AbortSignBlock(string sNote, Mycom mycom)
        {
            try
            {
                // The '^' reply uses the same field layout as '}' and gives a Signature built the
                // same way.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    string signdate = items[3];
                    string signTime = items[4];
                    string Sign = items[5];
                    string Progressive = items[6];
                    string Daily = items[7];
                    string Reason = items[8];
                    string ExternSystemCounterNumber = items[9];
                    return new Signature(signdate, signTime, Sign, Daily, Progressive, Reason, ExternSystemCounterNumber, "");
                }
                return default(Signature);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static string Get_FMUStatus(string sNote, Mycom mycom)
        {
            try
            {
                // Returns the stripped reply text for the '?' status request.
                if (Check_Vaild(ref sNote, mycom))
                {
                    return sNote;
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static string Get_FMUVersion(string sNote, Mycom mycom)
        {
            try
            {
                // Joins the fields from index 3 on, each with a leading backslash. The stripped
                // text "c/s/r/A/B/" splits into c, s, r, A, B and an empty last field, giving
                // "\A\B\".
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    string sNewString = "";
                    for (int i = 3; i < items.Length; i++)
                    {
                        sNewString = sNewString + @"\" + items[i];
                    }
                    return sNewString;
                }
                return "";
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_SetRealTimeClock(string sNote, Mycom mycom)
        {
            try
            {
                // Same check-only parse, applied to the 'T' reply.
                return Check_Vaild(ref sNote, mycom);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Get_HeadInfoStatus(string sNote, Mycom mycom)
        {
            try
            {
                // Gives true once the frame passes Check_Vaild and field 0 maps to no error code.
                // It serves 'H', 'F' and the four fiscal report letters.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    //获取错误码
                    string sCode = SysFun.GetErrorCode(items[0]);
                    if (!String.IsNullOrEmpty(sCode))
                    {
                        throw new Exception(sCode);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static HeaderInfo Get_HeaderInfo(string sNote, Mycom mycom)
        {
            try
            {
                // Reads font and text from fields 3 to 14 in turn, turning U+0080 back into '/',
                // which mirrors Send_HeaderInfo. Fields 15 and 16 are read with int.Parse as the
                // written and remaining counts.
                if (Check_Vaild(ref sNote, mycom))
                {
                    string[] items = sNote.Split(char.Parse("/"));
                    //获取错误码
                    string sCode = SysFun.GetErrorCode(items[0]);
                    if (!String.IsNullOrEmpty(sCode))
                    {
                        throw new Exception(sCode);
                    }
                    HeaderInfo info = new HeaderInfo();
                    info.HeaderFont1 = items[3];
                    info.HeaderInfo1 = items[4].Replace('\u0080', '/');
                    info.HeaderFont2 = items[5];
                    info.HeaderInfo2 = items[6].Replace('\u0080', '/');
                    info.HeaderFont3 = items[7];
                    info.HeaderInfo3 = items[8].Replace('\u0080', '/');
                    info.HeaderFont4 = items[9];
                    info.HeaderInfo4 = items[10].Replace('\u0080', '/');
                    info.HeaderFont5 = items[11];
                    info.HeaderInfo5 = items[12].Replace('\u0080', '/');
                    info.HeaderFont6 = items[13];
                    info.HeaderInfo6 = items[14].Replace('\u0080', '/');
                    info.HeaderWritenCount = int.Parse(items[15]);
                    info.HeaderRemainingCount = int.Parse(items[16]);
                    return info;
                }
                return default(HeaderInfo);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static Signature Get_ReadClosureData(string sNote, Mycom mycom)
        {
            string[] items;
            string signdate;
            string signTime;
            string Sign;
            string Progressive;
            string Daily;
            string Reason;
            string ExternSystemCounterNumber;
            try
            {
                // Same field layout as Get_EndSignBlock. The ZR, GETR, Z and refeed steps read
                // SignDate and the other fields from this Signature.
                if (Check_Vaild(ref sNote, mycom))
                {
                    items = sNote.Split(char.Parse("/"));
                    signdate = items[3];
                    signTime = items[4];
                    Sign = items[5];
                    Progressive = items[6];
                    Daily = items[7];
                    Reason = items[8];
                    ExternSystemCounterNumber = items[9];
                    return new Signature(signdate, signTime, Sign, Daily, Progressive, Reason, ExternSystemCounterNumber, "");
                }
                return default(Signature);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static Signature Get_LastSign(string sNote, Mycom mycom)
        {
            string[] items;
            string signdate;
            string signTime;
            string Sign;
            string Progressive;
            string Daily;
            string Reason;
            string ExternSystemCounterNumber;
            try
            {
                // The '$' reply uses the same Signature layout as the closure-data reply.
                if (Check_Vaild(ref sNote, mycom))
                {
                    items = sNote.Split(char.Parse("/"));
                    signdate = items[3];
                    signTime = items[4];
                    Sign = items[5];
                    Progressive = items[6];
                    Daily = items[7];
                    Reason = items[8];
                    ExternSystemCounterNumber = items[9];
                    return new Signature(signdate, signTime, Sign, Daily, Progressive, Reason, ExternSystemCounterNumber, "");
                }
                return default(Signature);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("IndexOutOfRangeException");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private static bool Check_Vaild(ref string sNote, Mycom myCom)
        {
            // Checks a reply and strips it in place. It throws "HeadEndInfoInvaild" unless the
            // text starts with 0x02 and ends with 0x03, then removes both. It throws the device's
            // error code from field 0, then checks the checksum field and removes it. It returns
            // true or throws, never false, and an empty text throws IndexOutOfRangeException at
            // FormatNote[0].
            char[] FormatNote = sNote.ToCharArray();
            if (((byte)FormatNote[0]) != System.Convert.ToInt32("0X02", 16) || ((byte)FormatNote[FormatNote.Length - 1]) != System.Convert.ToInt32("0X03", 16))
            {
                throw new Exception("HeadEndInfoInvaild");
            }
            else
            {
                sNote = sNote.Substring(1, sNote.Length - 2);
            }
            string[] items = sNote.Split(char.Parse("/"));
            // Field 1 is read as hex and bit 0x08 tested, and the pass runs only while FirstRefeed
            // is set. FirstRefeed is cleared first because the nested requests below have their
            // replies checked here too, and this keeps them from starting the pass again.
            if ((System.Convert.ToInt32(items[1], 16) & 0x08)==0x08 && SysParam.FirstRefeed)
            {
                SysParam.FirstRefeed = false;                
                object oEsd = null;
                string sEsd;
                // "M" returns field 3 of the 'a' reply. That value names the backup subfolder and
                // starts each file name searched below.
                ComFmuPrinter.SDNP_REQUEST(myCom, "M", ref oEsd, true);
                if (oEsd != null)
                    sEsd = oEsd.ToString();
                else
                    throw new Exception("Refeed failure");
                object oZReport = null;
                ComFmuPrinter.SDNP_REQUEST(myCom, "ZZ", ref oZReport, true);
                if (oZReport != null)
                {
                }
                else
                { 
                    throw new Exception("Refeed failure"); 
                }
                // The summary from "ZZ" gives the last closure number, and int.Parse throws if it
                // is not numeric.
                int iMaxZ = int.Parse(((SummaryStatusInfo)oZReport).LastZClosureNumber);
                int iValue = iMaxZ;
                string strvalue = null;
                Signature zDates;
                // With no closure yet (0), the date comes from the "DateTime" request. Otherwise
                // "ZR" reads closure iValue and its SignDate is used.
                if (iValue == 0)
                {
                    object oDateTime = null;
                    ComFmuPrinter.SDNP_REQUEST(myCom, "DateTime", ref oDateTime, true);
                    if (oDateTime != null)
                    {
                        zDates = default(Signature);
                        zDates.SignDate = oDateTime.ToString();
                    }
                    else
                    {
                        throw new Exception("Refeed failure");
                    }
                }
                else
                {
                    object oValue = iValue.ToString();
                    ComFmuPrinter.SDNP_REQUEST(myCom, "ZR", ref oValue, true);
                    if (oValue != null)
                    {
                        zDates = (Signature)oValue;
                    }
                    else
                    {
                        throw new Exception("Refeed failure");
                    }
                }
                // The next closure number is padded to four digits from the right. 37 becomes 38,
                // then "000038", then "0038"; 10000 would give "0000".
                iValue = iValue + 1;
                strvalue = "0000" + iValue;
                strvalue = strvalue.Substring(strvalue.Trim().Length - 4, 4);
                // SignDate is split into pairs "abcdef" and rebuilt as "20ef-cd-ab" for
                // DateTime.Parse and as "20efcdab" for the folder name. The days before and after
                // also become yyyyMMdd folder names.
                string datestr = "20" + zDates.SignDate.Substring(4, 2) + "-" +
                            zDates.SignDate.Substring(2, 2) + "-" +
                            zDates.SignDate.Substring(0, 2);
                string tempstr = "20" + zDates.SignDate.Substring(4, 2) +
                            zDates.SignDate.Substring(2, 2) +
                            zDates.SignDate.Substring(0, 2);
                string newdate1 = (DateTime.Parse(datestr)).AddDays(+1).ToString("yyyyMMdd");
                string newdate0 = (DateTime.Parse(datestr)).AddDays(-1).ToString("yyyyMMdd");
                string sBk = SysParam.BackupPosition1;
                string sBk1 = SysParam.BackupPosition1;
                string sBk0 = SysParam.BackupPosition1;
                // The backup path works with or without a trailing backslash, giving
                // <BackupPosition1>\<esd>\<date> for the closure's day and both neighbouring days.
                if (sBk.Substring(sBk.Length - 1, 1) != @"\")
                {
                    sBk = sBk + @"\" + sEsd + @"\" + tempstr;
                    sBk1 = sBk1 + @"\" + sEsd + @"\" + newdate1;
                    sBk0 = sBk0 + @"\" + sEsd + @"\" + newdate0;
                }
                else
                {
                    sBk = sBk + sEsd + @"\" + tempstr;
                    sBk1 = sBk1 + sEsd + @"\" + newdate1;
                    sBk0 = sBk0 + sEsd + @"\" + newdate0;
                }
                List<string> lFileList = new List<string>();
                List<string> lAllFile = new List<string>();
                // From each of the three folders that exists, it gathers files whose names are the
                // ESD value, any text, the 4-digit next closure number, four more characters and
                // "_a.txt".
                if (System.IO.Directory.Exists(sBk))
                {
                    foreach (string item in System.IO.Directory.GetFiles(sBk, sEsd + @"*" + strvalue + "????_a.txt"))
                    {
                        lAllFile.Add(item);
                    }
                }
                if (System.IO.Directory.Exists(sBk1))
                {
                    foreach (string item in System.IO.Directory.GetFiles(sBk1, sEsd + @"*" + strvalue + "????_a.txt"))
                    {
                        lAllFile.Add(item);
                    }
                }
                if (System.IO.Directory.Exists(sBk0))
                {
                    foreach (string item in System.IO.Directory.GetFiles(sBk0, sEsd + @"*" + strvalue + "????_a.txt"))
                    {
                        lAllFile.Add(item);
                    }
                }
                // Each file's text, read with SysFun.getEncoding, is re-signed through the "R"
                // request, and a null result skips the file. The Signature goes as one line into
                // the matching _b.txt: appended if that file exists, otherwise written to a new
                // file after a marker line.
                foreach (string item in lAllFile)
                {
                    string strFileName = item;
                    oEsd = null;
                    oEsd = System.IO.File.ReadAllText(strFileName, SysFun.getEncoding());
                    ComFmuPrinter.SDNP_REQUEST(myCom, "R", ref oEsd, true);
                    if (oEsd != null)
                    {
                        string strBFileName = strFileName.Replace("_a.txt", "_b.txt");
                        if (System.IO.File.Exists(strBFileName))
                        {
                            Signature vSign = (Signature)oEsd;
                            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(strBFileName, true);
                            // The line holds, separated by spaces: Sign, then the daily and
                            // progressive numbers passed through SysFun.Fetch_FormatString with 4
                            // and 8. Next come the date pairs reversed as in the parsers with the
                            // first four time characters, then DeviceSerialNumber.
                            streamWriter.WriteLine("\r\n" + vSign.Sign + " "
                                + SysFun.Fetch_FormatString(vSign.DailySignNumber, 4)
                                + " " + SysFun.Fetch_FormatString(vSign.ProgressiveNumber, 8)
                                + " " + vSign.SignDate.Substring(4, 2)
                                + vSign.SignDate.Substring(2, 2)
                                + vSign.SignDate.Substring(0, 2)
                                + vSign.SignTime.Substring(0, 4)
                                + " " + vSign.DeviceSerialNumber);
                            streamWriter.Close();
                            streamWriter.Dispose();
                        }
                        else
                        {
                            Signature vSign = (Signature)oEsd;
                            System.IO.StreamWriter streamWriter = System.IO.File.CreateText(strBFileName);
                            streamWriter.WriteLine("*ΤΟ _b ΑΡΧΕΙΟ ΔΕΝ ΥΠΑΡΧΕΙ*");
                            streamWriter.WriteLine(vSign.Sign + " "
                                + SysFun.Fetch_FormatString(vSign.DailySignNumber, 4)
                                + " " + SysFun.Fetch_FormatString(vSign.ProgressiveNumber, 8)
                                + " " + vSign.SignDate.Substring(4, 2)
                                + vSign.SignDate.Substring(2, 2)
                                + vSign.SignDate.Substring(0, 2)
                                + vSign.SignTime.Substring(0, 4)
                                + " " + vSign.DeviceSerialNumber);
                            streamWriter.Close();
                            streamWriter.Dispose();
                        }
                        lFileList.Add(strBFileName);
                    }
                }
                if (SysParam.BackupPosition2.Length > 0)
                {
                    string sBackup = SysParam.BackupPosition2;
                    if (System.IO.Directory.Exists(sBackup))
                    {
                        if (lFileList.Count > 0)
                        {
                            foreach (string itemNew in lFileList)
                            {
                                string strFileName = itemNew;
                                string[] repeat = strFileName.Split('\\');
                                if (sBackup.Trim().Substring(sBackup.Length - 1, 1) == "\\")
                                {
                                    System.IO.File.Copy(strFileName, sBackup.Trim() + repeat[repeat.Length - 3] + "\\" + repeat[repeat.Length - 2] + "\\" + repeat[repeat.Length - 1], true);
                                }
                                else
                                {
                                    System.IO.File.Copy(strFileName, sBackup.Trim() + "\\" + repeat[repeat.Length - 3] + "\\" + repeat[repeat.Length - 2] + "\\" + repeat[repeat.Length - 1],true);
                                }
                            }
                        }
                    }
                }
                // The ESD is recorded once in gRefeedFmu. "RR" then ends the outer request, and
                // SDNP_REQUEST's catch prints a Z report and sets FirstRefeed again.
                if (!SysParam.gRefeedFmu.ContainsKey(sEsd))
                    SysParam.gRefeedFmu.Add(sEsd, "Refeed");
                throw new Exception("RR");
            }
            // The error code is tested before the checksum, so a reply carrying an error is thrown
            // whether or not its checksum matches.
            string sCode = SysFun.GetErrorCode(items[0]);
            if (!String.IsNullOrEmpty(sCode))
            {
                throw new Exception(sCode);
            }
            // The checksum covers all but the last two characters and must equal the last '/'
            // field read as a number. If SysFun.Fetch_XL gives ASCII bytes, "A/0/B/" sums to 320,
            // which is 64 modulo 256, still 64 modulo 100. So "A/0/B/64" passes and is cut back to
            // "A/0/B/".
            int iValue1 = Calculate_ReturnCheckSum(SysFun.Fetch_XL(Fetch_CheckString(sNote)));
            int iValue2 = int.Parse(items[items.Length - 1]);
            if (iValue1 != iValue2)
            {
                throw new Exception("InvaildValueNotSame");
            }
            sNote = sNote.Substring(0, sNote.Length - items[items.Length - 1].Length);
            return true;
        }
        private static string Fetch_CheckString(string sNote)
        {
            // Drops the last two characters, the width of the checksum; a text shorter than two
            // characters throws ArgumentOutOfRangeException.
            string strtemp = sNote.Substring(0, sNote.Length - 2);            
            return strtemp;
        }
        private static byte[] Calculate_CheckSum(byte[] data_packet)
        {
            // Adds the bytes into a byte, which wraps modulo 256 in the default unchecked context,
            // then writes that modulo 100 as two ASCII digits. "a/" is 97 + 47 = 144, which gives
            // "44"; a sum of 300 wraps to 44 and also gives "44"; 7 gives "07".
            byte i = 0;
            for (int r = 0; r < data_packet.Length; r++)
            {
                i += data_packet[r];
            }
            string sCheck = System.Convert.ToString(i % 100);
            if (sCheck.Trim().Length == 1)
                sCheck = "0" + sCheck; 
           char[] chars = sCheck.ToCharArray();
           byte[] bytes = new byte[chars.Length];
            for(int j=0;j<chars.Length;j++)
            {
               byte temp=(byte)chars[j];
               bytes[j]=temp;
            }
            return bytes;
        }
        private static int Calculate_ReturnCheckSum(byte[] data_packet)
        {
            // Uses the same modulo-256-then-100 sum as Calculate_CheckSum but returns it as a
            // number, so it can be compared with the parsed checksum field.
            byte i = 0;
            for (int r = 0; r < data_packet.Length; r++)
            {
                int temp = data_packet[r];
                i = (byte)(i + temp);
            }
            return System.Convert.ToInt32(i % 100);
        }
        private static byte[] GetCommand(byte[] a1, byte[] a2)
        {
            // The result is two bytes longer than the inputs: 0x02, then a1, then a2, then 0x03.
            byte[] strCommandString = new byte[a1.Length + a2.Length + 2];
            strCommandString[0] = 0x2;
            for (int j = 1; j <= a1.Length; j++)
            {
                strCommandString[j] = a1[j - 1];
            }
            int ii = 0;
            for (int k = a1.Length + 1; k < a1.Length + a2.Length + 1; k++)
            {
                strCommandString[k] = a2[ii++];
            }
            strCommandString[a1.Length + a2.Length + 1] = 0x3;
            return strCommandString;
        }
        private static byte[] GetCommCommmand(byte[] ComCommand)
        {
            // Frames a payload with its checksum. The payload "a/" has checksum "44", so the frame
            // is 02 61 2F 34 34 03.
            byte[] check_sum = Calculate_CheckSum(ComCommand);
            byte[] RetString = GetCommand(ComCommand, check_sum);
            return RetString;
        }
    }
}
