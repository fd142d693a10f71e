/*
 * Drives a device that answers short lettered commands, either through a cached serial connection
 * handed to ComFmuPrinter or over UDP port 24222 with the frame format built here. ReceiveFlag
 * picks the transport. Over UDP, SDNP_REQUEST runs a query and a sync handshake and then one named
 * case made of several commands. Each command is built by SendCommand, framed by
 * Fetc_SendHeaderInfo, exchanged by SDNP_SEND_REQUEST and parsed by Get_CommandReturn. Every frame
 * carries the shared static counter SysFun.FSNNumber, which Fetch_FSN advances after each accepted
 * exchange and which the reply has to echo. Failures travel as exceptions whose messages are short
 * codes such as "PD", "REST", "RR" or device error codes, and process-wide state such as the port
 * cache, the FirstRefeed flag, backup folders and open forms lives in SysParam.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.IO.Ports;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using System.Threading;


namespace LorvaTia
{
    /// <summary>
    /// Declares no fields of its own. The sequence counter, port cache and flags it reads and
    /// writes are static members of SysFun and SysParam, so every instance works on the same shared
    /// state.
    /// </summary>
    public class FmuPrinter
    {
        /// <summary>
        /// Public entry point. It returns an empty string when the request finished without an
        /// exception, and otherwise a text for the caller to show. The request's result, or null,
        /// comes back through Object. The case name and Object are passed unchanged to the chosen
        /// transport's SDNP_REQUEST, and bCheck is only forwarded.
        /// </summary>
        public string ReceiveFlag(string printerAddress, string sCase, ref object Object, bool bCheck)
        {
            // Com is set only when this call creates a new serial connection. The catch block uses
            // it to close that connection if the call fails before the connection has been stored
            // in the cache.
            Mycom Com = null;
            string Message = "";
            int i = 0;
            // Turns true once the serial connection is in SysParam.SerialList. From then on the
            // cache owns it, and the catch block leaves Com open.
            bool blnHasBinded = false;
            try
            {
                // Any address containing "COM" takes the serial path. Because the port number is
                // read from index 3, such an address has to start with those three letters.
                if (printerAddress.Contains("COM"))
                {
                    // A port not yet in the cache is first probed with a plain SerialPort at
                    // 115200 baud, 8 data bits, no parity and one stop bit. Opening and closing it
                    // shows whether the port can be opened at all. Any failure of the probe is
                    // replaced by the "PD" exception, which the catch block turns into the
                    // localized connection-failure text.
                    if (SysParam.SerialList.Count == 0 || !SysParam.SerialList.ContainsKey(printerAddress))
                    {
                        SerialPort TempSerial = new SerialPort(printerAddress, 115200, Parity.None, 8, StopBits.One);
                        i++;
                        try
                        {
                            TempSerial.Open();
                            TempSerial.Close();
                            TempSerial.Dispose();
                            TempSerial = null;
                        }
                        catch
                        {
                            throw new Exception("PD");
                        }
                        // Waits 50 ms between the probe releasing the port and Mycom opening it
                        // with the same speed and byte size.
                        Thread.Sleep(50);
                        Com = new LorvaTia.Mycom();
                        // The digits after "COM" become the port number: "COM12" opens port 12.
                        Com.PortNum = int.Parse(printerAddress.Substring(3));
                        Com.BaudRate = 115200;
                        Com.ByteSize = 8;
                        Com.Open();
                        // Caching the opened Mycom lets later calls for the same address reuse it.
                        // Add cannot meet a duplicate key here, because this branch runs only when
                        // the key is absent.
                        SysParam.SerialList.Add(printerAddress, Com);
                    }
                    else if (SysParam.SerialList.ContainsKey(printerAddress) && !SysParam.SerialList[printerAddress].Opened)
                    {
                        SysParam.SerialList[printerAddress].Open();
                    }
                    blnHasBinded = true;
                    // Serial requests are handled by ComFmuPrinter.SDNP_REQUEST with the cached
                    // connection. Only the UDP branch below uses this class's own SDNP_REQUEST.
                    ComFmuPrinter.SDNP_REQUEST(SysParam.SerialList[printerAddress], sCase, ref Object, bCheck);
                }
                else
                {
                    // The UdpClient is created per call and closed at its end. Each call begins
                    // with a fresh query and sync in SDNP_REQUEST.
                    using (UdpClient udpClient = new UdpClient(printerAddress, 24222))
                    {
                        // Connect takes the address through IPAddress.Parse, so only a literal IP
                        // address works here. A host name raises a FormatException, and its
                        // message becomes the returned text.
                        udpClient.Connect(IPAddress.Parse(printerAddress), 24222);
                        SDNP_REQUEST(udpClient, sCase, ref Object, bCheck);
                    }
                }
            }
            catch (Exception Ex)
            {
                // In command mode, a "PD" during a STATUS request also shows the localized
                // connection-failure text in the task form, on top of the message returned below.
                if (Ex.Message == "PD" && (sCase == "STATUS")  && SysParam.bExecuteCommand)
                {
                    SysFun.ShowTaskForm( mylanguage.GetString("Printerconnectfailure" )  );
                }
                // A "PD" failure for any case other than "S" (compared without regard to case)
                // returns the localized text. It also drops the address from the serial cache
                // after closing it, so the next call probes and opens the port again; for UDP
                // addresses the key is absent and only the text is set. Every other message,
                // including a "PD" under "S", is returned as it is and the cache is kept.
                if (Ex.Message == "PD" && sCase.ToUpper() != "S")
                {
                    Message = mylanguage.GetString("Printerconnectfailure");
                    if (SysParam.SerialList.ContainsKey(printerAddress))
                    {
                        if (SysParam.SerialList[printerAddress].Opened)
                        {
                            // Errors while closing are ignored so that removal from the cache
                            // still happens.
                            try
                            {
                                SysParam.SerialList[printerAddress].Close();
                            }
                            catch
                            {
                            }
                        }
                        SysParam.SerialList.Remove(printerAddress);
                    }
                }
                else
                    Message = Ex.Message;

                // Closes a connection that this call opened itself but that never reached the
                // cache. A connection that is already cached stays open after a failure unless the
                // "PD" branch above removed it.
                if (Com != null)
                {
                    if (Com.Opened)
                    {
                        if (!blnHasBinded)
                        {
                            try
                            {
                                Com.Close();
                            }
                            catch
                            { 
                            }
                        }
                    }
                }
            }
            // An empty string tells the caller that the request went through; the data is in
            // Object.
            return Message;
        }

        /// <summary>
        /// Runs one named case over an already connected UdpClient and leaves its result in
        /// oObject, or null when any step is refused. A case is a fixed series of commands, and
        /// each accepted exchange is followed by Fetch_FSN so the next frame carries a new sequence
        /// number. The caller's oObject is read as input only at the start, because the cases
        /// overwrite it with each command's parsed reply.
        /// </summary>
        private void SDNP_REQUEST(UdpClient udpClient, string sCase, ref object oObject, bool bCheck)
        {
            // Keeps the caller's input text before oObject is overwritten. The "S" and "R" cases
            // split it into the text blocks they sign.
            string sObject = oObject == null ? "" : oObject.ToString();
            HeaderInfo? TempHeaderInfo = null;
            string TempC = null;
            string TempDate = null;
            if (sCase == "SETH")
            {
                // The header for "SETH" is taken out now, because the first command below replaces
                // oObject with the serial number. The cast throws if the argument is not a
                // HeaderInfo.
                TempHeaderInfo = (HeaderInfo)oObject;
            }
            // These cases need a non-null argument, since ToString is called on it. The
            // comparisons are case-sensitive, while the switch below matches on the trimmed
            // upper-case name, so TempC is filled only for exactly the spellings listed here.
            if (sCase == "$" || sCase == "ZR" || sCase == "GETF" || sCase == "GETZ" || sCase == "ReadZ" || sCase == "ReadF" || sCase=="Q" )
            {
                TempC = oObject.ToString();
            }
            // "DateTime" with no value reads the clock; with a value it sets it.
            if (sCase == "DateTime")
            {
                TempDate = oObject == null ? null : oObject.ToString();
            }
            // The query frame is repeated until a reply passes Check_ReceivedDataValid, and a 500
            // ms silence throws "PD" instead. These loops sit before the try block below, so their
            // exceptions, including "REST" for a sequence mismatch, go straight to the caller.
            while (true)
                if (SDNP_QUERY(ref udpClient))
                {
                    this.Fetch_FSN();
                    break;
                }
            // After the query, a sync frame is sent the same way. Both handshake steps run before
            // every request made through this method, including the nested requests started by
            // Check_Vaild.
            while (true)
                if (SDNP_SYNC(ref udpClient))
                {
                    this.Fetch_FSN();
                    break;                    
                }
            // Receives the raw payload of each reply, and some cases clear it before a command.
            // The parsed value the cases work with comes back through oObject instead.
            byte[] ReplyDataPacket = null;
            try
            {
                // STATUS sends only the '?' command, skips the serial-number read below, and
                // returns the raw reply text or null.
                if (sCase == "STATUS")
                {
                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('?', null), ref ReplyDataPacket, ref oObject,  '?'))
                    {
                        return;
                    }
                    else
                    {
                         oObject = null;
                        return;
                    }
                }

                // Every other case begins with the 'a' serial-number command. Unless
                // SysParam.GbFirstExecute is set, its parser also runs Check_Vaild, which can
                // start the refeed sequence, and it always sets SysParam.gbSignHasTotalGst. For
                // "M" the serial number string is the whole result.
                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                {
                    this.Fetch_FSN();
                    if (sCase == "M") { return; }

                }
                else
                {
                    oObject = null;
                    return;
                }

                string sNote = "";
                // Each pass of the loop runs the switch once. Only "SETH" continues the loop,
                // after renaming itself to "GETH"; every other case ends at the break after the
                // switch. A name that matches no case leaves the serial number from 'a' in
                // oObject.
                while (true)
                {
                    switch (sCase.Trim().ToUpper())
                    {
                        #region $
                        case "$":
                            {
                                // Each character of the argument becomes its own element, and
                                // Get_SignEntryCommand turns each into one byte, so the argument
                                // "12" gives the payload '$', '/', '1', '2'. The result is the
                                // Signature parsed from the reply.
                                char[] cChar = TempC.ToCharArray();
                                List<object> oList = new List<object>();
                                for (int i = 0; i < cChar.Length; i++)
                                    oList.Add(cChar[i]);
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('$', oList.ToArray()), ref ReplyDataPacket, ref oObject, '$'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region ZR
                        case "ZR":
                            {

                                // Uses the same per-character split as "$", sent as 'R' with the
                                // given closure number. Check_Vaild uses this case to read the
                                // signature of one Z closure.
                                char[] cChar = TempC.ToCharArray();
                                List<object> oList = new List<object>();
                                for (int i = 0; i < cChar.Length; i++)
                                    oList.Add(cChar[i]);
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', oList.ToArray()), ref ReplyDataPacket, ref oObject, 'R'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region F
                        case "F":
                            {
                                // Runs the device test. The parsed result is true; a device error
                                // arrives as an exception instead.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('F', null), ref ReplyDataPacket, ref oObject, 'F'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region Q
                        case "Q":
                            {

                                // The argument's characters are passed as separate elements. The
                                // parsed result is the log line built by Get_LogReports.
                                char[] cChar = TempC.ToCharArray();
                                List<object> oList = new List<object>();
                                for (int i = 0; i < cChar.Length; i++)
                                    oList.Add(cChar[i]);
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Q', oList.ToArray()), ref ReplyDataPacket, ref oObject, 'Q'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region DRIVERBSTATUS
                        case "DRIVERBSTATUS":
                            {
                                // The result is the raw reply text of the 'S' command, with no
                                // error-code check.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('S', null), ref ReplyDataPacket, ref oObject, 'S'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region GETR
                        case "GETR":
                            {
                                // Reads closure data with the fixed argument '0' and returns the
                                // parsed Signature.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', new object[] { '0' }), ref ReplyDataPacket, ref oObject, 'R'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                            }
                            break;
                        #endregion
                        #region GETF
                        case "GETF":
                            {
                                // Here the whole argument string is one element. The result is
                                // true when the reply carries no error code.
                                oObject = null;
                                ReplyDataPacket = null;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('f', new object[] { TempC }), ref ReplyDataPacket, ref oObject, 'f'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
          
                        #region GETZ
                        case "GETZ":
                            {
                                oObject = null;
                                ReplyDataPacket = null;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('z', new object[] { TempC }), ref ReplyDataPacket, ref oObject, 'z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region READZ 
                        case "READZ":
                            {
                                oObject = null;
                                ReplyDataPacket = null;

                                // Replies to 'n' span several datagrams. SDNP_SEND_REQUEST
                                // collects them, and the result is their joined text.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('n', new object[] { TempC }), ref ReplyDataPacket, ref oObject, 'n'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region READF
                        case "READF":
                            {
                                oObject = null;
                                ReplyDataPacket = null;
                                // Same multi-datagram read as "READZ", built with 'm' instead of
                                // 'n'.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('m', new object[] { TempC }), ref ReplyDataPacket, ref oObject, 'm'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region VERSION
                        case "VERSION":
                            {
                                oObject = null;
                                ReplyDataPacket = null;
                                // TempC is null for this case, which has no effect because the 'v'
                                // builder takes no argument. The result is the version fields
                                // joined with backslashes.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('v', new object[] { TempC }), ref ReplyDataPacket, ref oObject, 'v'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region DateTime
                        case "DATETIME":
                            {
                                oObject = null;
                                ReplyDataPacket = null;
                                // Lower-case 't' reads the clock and returns its date and time
                                // fields joined. Upper-case 'T' sends "T/" followed by the given
                                // text and returns true.
                                char cDateTime = TempDate == null ? 't' : 'T';
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand(cDateTime, new object[] { TempDate }), ref ReplyDataPacket, ref oObject, cDateTime))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region S
                        case "S":
                            {
                                oObject = null;
                                ReplyDataPacket = null;
                                // The "S" case signs a document in this order: serial number,
                                // summary status, clock, serial number again, abort of any open
                                // block, open a block, one '@' per text block, summary status
                                // again, close the block. A refused step before the text blocks
                                // returns null. Once blocks are being signed, a refused step first
                                // sends '^'.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                // The summary values are written into sNote, one per line.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                    SummaryStatusInfo oTempSummaryStatusInfo = (SummaryStatusInfo)oObject;
                                    sNote = "LastZClosureNumber:" + oTempSummaryStatusInfo.LastZClosureNumber + "\n\r" +
                                            "DialyNumberOfSignatures:" + oTempSummaryStatusInfo.DialyNumberOfSignatures + "\n\r" +
                                            "CurrentSignatureBlockCount:" + oTempSummaryStatusInfo.CurrentSignatureBlockCount + "\n\r" +
                                            "RemainingDialySignatures:" + oTempSummaryStatusInfo.RemainingDialySignatures + "\n\r" +
                                            "TotalProgressiveNumberOfSignatures" + oTempSummaryStatusInfo.TotalProgressiveNumberOfSignatures + "\n\r";
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject, 't'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                // "0" must be the literal string. Get_BeginLorvaTiaCommand
                                // compares by reference, and any other string object gives a null
                                // packet.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('{', new object[] { "0" }), ref ReplyDataPacket, ref oObject, '{'))
                                {
                                    this.Fetch_FSN();
                                }
                                else { oObject = null; return; }
                                #region Signentry
                                // SysFun.Fetch_Text splits the caller's text into the blocks that
                                // are sent with one '@' command each.
                                string[] SingTextBlockArray = SysFun.Fetch_Text(sObject);
                                for (int i = 0; i < SingTextBlockArray.Length; i++)
                                {
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('@', new object[] { SingTextBlockArray[i] }), ref ReplyDataPacket, ref oObject, '@'))
                                    {
                                        this.Fetch_FSN();
                                    }
                                    else
                                    {
                                        // On a refused block the counter still advances, and '^'
                                        // is sent to abort the open block. The outcome of '^' is
                                        // ignored and the case returns null.
                                        this.Fetch_FSN();
                                        if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                        { }
                                        oObject = null;
                                        return;
                                    }
                                }
                                SummaryStatusInfo oTempZZZ;
                                // The summary read inside the open block supplies
                                // LastZClosureNumber, which is copied into the Signature parsed
                                // from the '}' reply.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    oTempZZZ = (SummaryStatusInfo)oObject;
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    this.Fetch_FSN();
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                    { }
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('}', null), ref ReplyDataPacket, ref oObject, '}'))
                                {
                                    this.Fetch_FSN();
                                    // The Signature is taken out of oObject, changed and stored
                                    // back, so the returned object carries the Z number read just
                                    // before closing.
                                    Signature oTempSignature = (Signature)oObject;
                                    oTempSignature.LastZClosureNumber = oTempZZZ.LastZClosureNumber;
                                    oObject = oTempSignature;
                                }
                                else
                                {
                                    this.Fetch_FSN();
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                    { }
                                    oObject = null;
                                    return;
                                }
                                #endregion
                            }
                            break;
                        #endregion
                        #region R
                        case "R":
                            {
                                // The "R" case signs an already stored text again. Unlike "S", it
                                // skips the status and clock reads, aborts any open block first,
                                // and opens the new block with "1" instead of "0". Check_Vaild
                                // calls it for each backup file it finds during a refeed.
                                oObject = null;
                                ReplyDataPacket = null;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('{', new object[] { "1" }), ref ReplyDataPacket, ref oObject, '{'))
                                {
                                    this.Fetch_FSN();
                                }
                                else { oObject = null; return; }
                                #region Signentry
                                string[] SingTextBlockArray = SysFun.Fetch_Text(sObject);
                                for (int i = 0; i < SingTextBlockArray.Length; i++)
                                {
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('@', new object[] { SingTextBlockArray[i] }), ref ReplyDataPacket, ref oObject, '@'))
                                    {
                                        this.Fetch_FSN();
                                    }
                                    else
                                    {
                                        this.Fetch_FSN();
                                        if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                        { }
                                        oObject = null;
                                        return;
                                    }
                                }
                                SummaryStatusInfo oTempZZZ;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    oTempZZZ = (SummaryStatusInfo)oObject;
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    this.Fetch_FSN();
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                    { }
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('}', null), ref ReplyDataPacket, ref oObject, '}'))
                                {
                                    this.Fetch_FSN();
                                    Signature oTempSignature = (Signature)oObject;
                                    oTempSignature.LastZClosureNumber = oTempZZZ.LastZClosureNumber;
                                    oObject = oTempSignature;
                                }
                                else
                                {
                                    this.Fetch_FSN();
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('^', null), ref ReplyDataPacket, ref oObject, '^'))
                                    { }
                                    oObject = null;
                                    return;
                                }
                                #endregion
                            }
                            break;
                        #endregion
                        #region ZZ
                        case "ZZ":
                            {
                                // Reads the serial number again and then the summary status. The
                                // result is the SummaryStatusInfo from the 'Z' reply, which
                                // Check_Vaild uses to find the last closure number.
                                ReplyDataPacket = null;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                break;
                            }
                        #endregion
                        #region Z
                        case "Z":
                            {
                                // The "Z" case starts with serial number, summary status and
                                // clock. A second status read then decides from the daily
                                // signature count how the report continues.
                                ReplyDataPacket = null;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject, 't'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                bool blnFormFeed = false;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                    SummaryStatusInfo ZZZCase = (SummaryStatusInfo)oObject;
                                    // A daily signature count of 0 sets blnFormFeed. When
                                    // FirstRefeed is also set, command mode goes ahead at once,
                                    // while interactive mode asks for confirmation first, and
                                    // Cancel ends the case with null. int.Parse throws a
                                    // FormatException if the count is not numeric, and the catch
                                    // block below handles that like any other error.
                                    if (SysParam.FirstRefeed && int.Parse(ZZZCase.DialyNumberOfSignatures) == 0)
                                    {
                                        if (SysParam.bExecuteCommand)
                                            blnFormFeed = true;
                                        else
                                        {
                                            if (MessageBox.Show(mylanguage.GetString("ZReportInfo"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                            {
                                                oObject = null;
                                                return;
                                            }
                                            blnFormFeed = true;
                                        }
                                    }
                                    else if (int.Parse(ZZZCase.DialyNumberOfSignatures) == 0)
                                        blnFormFeed = true;
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                // With a count of 0, a further sync round runs before continuing.
                                if (blnFormFeed)
                                {
                                    while (true)
                                        if (SDNP_SYNC(ref udpClient))
                                        {
                                            this.Fetch_FSN();
                                            break;
                                        }
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                // Only when the day already has signatures is a '$' entry with '0'
                                // sent before the report. Convert.ToByte turns that char into its
                                // character code.
                                if (!blnFormFeed)
                                {
                                    if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('$', new object[] { '0' }), ref ReplyDataPacket, ref oObject, '$'))
                                    {
                                        this.Fetch_FSN();
                                    }
                                    else
                                    {
                                        oObject = null;
                                        return;
                                    }
                                }
                                // The payload is 'x', '/', '2', '/', '0', while the "X" case sends
                                // '1' in the same place. The 5-second pause comes before reading
                                // the closure data with 'R' and '0', and that Signature is the
                                // result.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('x', new object[] { '2', '/', '0' }), ref ReplyDataPacket, ref oObject, 'x'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                Thread.Sleep(5000);
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('R', new object[] { '0' }), ref ReplyDataPacket, ref oObject, 'R'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                break;
                            }
                        #endregion
                        #region X
                        case "X":
                            {
                                // Reads serial number and summary status, then sends the 'x'
                                // command with '1', '/', '0'. The result is true, and the case
                                // pauses 5 seconds before returning.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('a', null), ref ReplyDataPacket, ref oObject, 'a'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('x', new object[] { '1', '/', '0' }), ref ReplyDataPacket, ref oObject, 'x'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                Thread.Sleep(5000);
                                break;
                            }
                        #endregion
                        #region GETH
                        case "GETH":
                            {
                                // Reading the header also fetches status, clock and version, whose
                                // replies pass through oObject. The header is therefore kept in
                                // oHeaderInfo and put back as the result at the end.
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('Z', null), ref ReplyDataPacket, ref oObject, 'Z'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                HeaderInfo oHeaderInfo;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('h', null), ref ReplyDataPacket, ref oObject, 'h'))
                                {
                                    oHeaderInfo = (HeaderInfo)oObject;
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }

                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('t', null), ref ReplyDataPacket, ref oObject, 't'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('v', null), ref ReplyDataPacket, ref oObject, 'v'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                oObject = oHeaderInfo;
                            }
                            break;
                        #endregion
                        #region SETH
                        case "SETH":
                            {
                                // Writes the header saved at the start, then restarts the loop as
                                // "GETH". The result is the header read back from the device, not
                                // the one sent.
                                oObject = TempHeaderInfo;
                                if (SDNP_SEND_REQUEST(ref udpClient, SendCommand('H', new object[] { oObject }), ref ReplyDataPacket, ref oObject, 'H'))
                                {
                                    this.Fetch_FSN();
                                }
                                else
                                {
                                    oObject = null;
                                    return;
                                }
                                sCase = "GETH";
                                continue;
                            }
                        #endregion
                    }
                    break;
                }
            }
            catch (Exception Ex)
            {
                // A refeed ("RR") is followed by a Z report after a 3-second pause. FirstRefeed is
                // set again so the next refeed is handled as well. The request itself was not
                // done, so it returns no result.
                if (Ex.Message.Trim() == "RR")
                {
                    Thread.Sleep(3000);
                    // The Z report is addressed to the same endpoint, given as its "address:port"
                    // text.
                    SysFun.PrintZReport(udpClient.Client.RemoteEndPoint.ToString());
                    SysParam.FirstRefeed = true;
                    oObject = null;
                }
                else if (Ex.Message.Trim() == "VerfiyFailure")
                {
                    // A verification failure brings up the main form and a message box, then
                    // leaves as "Unhandled".
                    SysFun.ShowMainForm();                  
                    MessageBox.Show(mylanguage.GetString ("VerifyFailure!"), "LorvaTia");
                    oObject = null;
                    throw new Exception("Unhandled");
                }               
                else if (Ex.Message.Trim() == "14" || Ex.Message.Trim() == "24" || Ex.Message.Trim() == "18")
                {
                    // Device codes "14", "24" and "18" print a Z report and leave as "DateLimit".
                    // FirstRefeed is held false while SysFun.PrintZReport runs and is set to true
                    // afterwards. Check_Vaild enters its refeed branch only while the flag is
                    // true.
                    SysParam.FirstRefeed = false;
                    SysFun.PrintZReport(udpClient.Client.RemoteEndPoint.ToString());
                    SysParam.FirstRefeed = true;
                    throw new Exception("DateLimit");
                }
                else
                {
                    // In the "S" case, a listed sign-process code is logged and rethrown with the
                    // prefix "Sign:", for example "Sign:1A". Except for "PD", the first such error
                    // also sets SysParam.gDriverB and shows the task form; once gDriverB has a
                    // value, later errors are only logged. This switch compares the message
                    // untrimmed, and codes not listed fall through to the general handling.
                    if (sCase.Trim() == "S")
                    {
                        switch (Ex.Message)
                        {
                            case "OB":
                            case "1A":
                            case "1B":
                            case "1C":
                            case "1D":
                            case "20":
                            case "23":
                            case "PD":
                                {
                                    #region Sign process Error
                                    SysFun.Save_LorvaTiaLog(SysFun.GetErrorInfo(Ex.Message.Trim()));
                                    if (Ex.Message != "PD")
                                    {
                                        if (!SysParam.gDriverB.HasValue)
                                        {
                                            SysParam.gDriverB = new DriverBInfo() { DriverBFlag = 1 };
                                            SysFun.ShowTaskForm(SysFun.GetErrorInfo(Ex.Message.Trim()));
                                        }
                                    }
                                    throw new Exception("Sign:" + Ex.Message);
                                    #endregion
                                }
                        }
                    }
                    
                    {
                        // All other errors are logged and the main form is shown. A "PD" during
                        // STATUS, "M" or "VERSION" stays silent. In command mode the first error
                        // sets gDriverB and shows the task form. Interactively, a message box is
                        // used when SysParam.SignatureESD has exactly one entry, and otherwise one
                        // shared InfoForm kept in SysParam.gInfoForm. The method then leaves with
                        // "PD" or "Unhandled".
                        SysFun.Save_LorvaTiaLog(SysFun.GetErrorInfo(Ex.Message.Trim()));
                        SysFun.ShowMainForm();
                        if ((Ex.Message == "PD" && (sCase == "STATUS" || sCase == "M" ||  sCase=="VERSION") ))
                        {
                        }
                        else
                        {
                            if (SysParam.bExecuteCommand)
                            {
                                if (!SysParam.gDriverB.HasValue)
                                {
                                    SysParam.gDriverB = new DriverBInfo() { DriverBFlag = 1 };
                                    SysFun.ShowTaskForm(SysFun.GetErrorInfo(Ex.Message.Trim()));
                                }
                            }
                            else
                            {
                                string sMessage = SysFun.GetErrorInfo(Ex.Message);                                
                                // With more than one ESD entry, the host part of the remote
                                // endpoint (the text before the first ':') looks up a name, which
                                // is added to the message in parentheses.
                                if (SysParam.SignatureESD.Count > 1)
                                {
                                    string[] strTemp = udpClient.Client.RemoteEndPoint.ToString().Split(new char[] { ':' });
                                    if (SysParam.SignatureESD.ContainsKey(strTemp[0]))
                                        sMessage += "(" + SysParam.SignatureESD[strTemp[0]] + ")";
                                }
                                if (SysParam.SignatureESD.Count == 1)
                                    MessageBox.Show(sMessage, "LorvaTia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                else
                                {                                    
                                    if (SysParam.gInfoForm == null)
                                    {
                                        SysFun.ShowMainForm();
                                        InfoForm oInfoForm = new InfoForm();
                                        oInfoForm.OK = true;
                                        oInfoForm.Info = sMessage;
                                        oInfoForm.StartPosition = FormStartPosition.Manual;
                                        // Left and Top come from the two forms' sizes only: a
                                        // gFmuForm 800 wide and an info form 300 wide give Left =
                                        // 250.
                                        oInfoForm.Left = (SysParam.gFmuForm.Width - oInfoForm.Width) / 2;
                                        oInfoForm.Top = (SysParam.gFmuForm.Height - oInfoForm.Height) / 2;
                                        oInfoForm.Owner = SysParam.gFmuForm;
                                        oInfoForm.Show();
                                        SysParam.gInfoForm = oInfoForm;
                                    }
                                }
                            }
                        }
                        oObject = null;
                        throw new Exception(Ex.Message == "PD" ? "PD" : "Unhandled");
                    }
                }
            }
        }

        #region Send request
        /// <summary>
        /// Inquiry for Fiscal Memory Unit Condition
        /// </summary>
        /// <param name="udpClient">connect socket</param>
        /// <returns></returns>
        private bool SDNP_QUERY(ref UdpClient udpClient)
        {
            // Sends a query frame: a 12-byte header with control code 0, the current sequence
            // number and no payload. It waits up to 500 ms for one datagram and throws "PD" on
            // silence. It returns whether the reply passes Check_ReceivedDataValid, and that check
            // can also throw "REST".
            byte[] SendByteArray = Fetc_SendHeaderInfo(0, SysFun.FSNNumber, null);
            udpClient.Send(SendByteArray, SendByteArray.Length);
            IPEndPoint iep = new IPEndPoint(IPAddress.Any, 0);
            byte[] ReceiveDataByte = null;
            IAsyncResult iar = udpClient.BeginReceive(null, null);
            bool completed = iar.AsyncWaitHandle.WaitOne(500, true);
            if (!completed)
            {
                throw new Exception("PD");
            }
            byte[] RecvBuffer = udpClient.EndReceive(iar, ref iep);
            if (Check_ReceivedDataValid(SendByteArray, RecvBuffer, ref ReceiveDataByte))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Synchronismi for Fiscal Memory Unit transmission
        /// </summary>
        /// <param name="udpClient">connect socket</param>
        /// <returns></returns>
        private bool SDNP_SYNC(ref UdpClient udpClient)
        {
            // Sends a sync frame, the same as the query but with control code 1. SDNP_SEND_REQUEST
            // also calls it after resetting the counter to 100, to recover from a sequence
            // mismatch.
            byte[] SendByteArray = Fetc_SendHeaderInfo(1, SysFun.FSNNumber, null);
            udpClient.Send(SendByteArray, SendByteArray.Length);
            // 接收数据
            IPEndPoint iep = new IPEndPoint(IPAddress.Any, 0);
            byte[] ReceiveDataByte = null;
            IAsyncResult iar = udpClient.BeginReceive(null, null);
            bool completed = iar.AsyncWaitHandle.WaitOne(500, true);
            if (!completed)
            {
                throw new Exception("PD");
            }
            byte[] RecvBuffer = udpClient.EndReceive(iar, ref iep);
            if (Check_ReceivedDataValid(SendByteArray, RecvBuffer, ref ReceiveDataByte))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// General Fiscal Memory Unit transmission
        /// </summary>
        /// <param name="udpClient">connect socket</param>
        /// <param name="RequestDataPacket">request data</param>
        /// <param name="ReplyDataPacket">reply data</param>
        /// <param name="sObject"></param>
        /// <returns></returns>
        private bool SDNP_SEND_REQUEST(ref UdpClient udpClient, byte[] RequestDataPacket, ref byte[] ReplyDataPacket, ref object sObject, char cCase)
        {
            // Sends one command and parses the reply into sObject. It returns true on success, and
            // false when the reply keeps failing validation or the device refuses with a code
            // handled below. The loop allows seven passes. A retry resends the same frame with the
            // same sequence number, because the counter moves only after an accepted reply or a
            // resync.
            for (int i = 1; true; i++)
            {
                // 添加DPCcheck and fsn
                byte[] SendByteArray = Fetc_SendHeaderInfo(2, SysFun.FSNNumber, RequestDataPacket);
                // The datagram is the 12-byte header followed by the payload, so the one-byte 'h'
                // command makes a 13-byte datagram. The header already holds the payload's length
                // and checksum.
                byte[] bTemp = new byte[SendByteArray.Length + RequestDataPacket.Length];
                for (int j = 0; j < SendByteArray.Length; j++)
                {
                    bTemp[j] = SendByteArray[j];
                }
                for (int j = 0; j < RequestDataPacket.Length; j++)
                {
                    bTemp[SendByteArray.Length + j] = RequestDataPacket[j];
                }
                // 发送数据
                udpClient.Send(bTemp, bTemp.Length);
                // 接收数据
                IPEndPoint iep = new IPEndPoint(IPAddress.Any, 0);
                byte[] ReceiveDataByte = null;
                IAsyncResult iar = udpClient.BeginReceive(null, null);
                // A command reply may take up to 5 seconds, ten times the handshake wait. Silence
                // throws "PD", which is not retried.
                bool completed = iar.AsyncWaitHandle.WaitOne(5000, true);
                if (!completed)
                {
                    throw new Exception("PD");
                }
                byte[] RecvBuffer = udpClient.EndReceive(iar, ref iep);
                try
                {
                    // Validation puts the payload after the 12-byte header into ReceiveDataByte. A
                    // reply of exactly 12 bytes leaves it null, so the method reaches the break
                    // below and returns true with sObject unchanged.
                    if (Check_ReceivedDataValid(bTemp, RecvBuffer, ref ReceiveDataByte))
                    {
                        ReplyDataPacket = ReceiveDataByte;
                        if (ReplyDataPacket != null && ReplyDataPacket.Length > 0)
                        {
                            try
                            {
                                // Get_CommandReturn throws with the device's error code when the
                                // reply reports one. The catch below decides which codes count as
                                // success, as failure, or as an error passed upward.
                                sObject = Get_CommandReturn(ref udpClient, ReplyDataPacket, cCase);
                                #region
                                // Data reads by 'm' and 'n' continue with a stream of further
                                // datagrams, each awaited for up to 1 second. The first 16
                                // characters of a packet's text are its header: characters 12 to
                                // 15 are read as a decimal number, nonzero meaning more data
                                // follows, and characters 4 to 11 are echoed in an
                                // acknowledgement. Characters from 16 on are data, and the joined
                                // data of all packets becomes the result.
                                if (cCase == 'm' || cCase == 'n')
                                {
                                    List<string> lstString = new List<string>();
                                    bool IsFirst = true;
                                    string beDiscard = null;
                                    while (true)
                                    {
                                        if (!IsFirst)
                                        {
                                            // After the first round, the acknowledgement built
                                            // from the previous packet is sent before waiting for
                                            // the next one.
                                            udpClient.Send(bTemp, bTemp.Length);
                                        }
                                        bool blnHasMore = false;
                                        while (true)
                                        {
                                            iar = udpClient.BeginReceive(null, null);
                                            completed = iar.AsyncWaitHandle.WaitOne(1000, true);
                                            if (!completed)
                                            {
                                                throw new Exception("PD");
                                            }
                                            RecvBuffer = udpClient.EndReceive(iar, ref iep);
                                            string strTempDataPacket = "";
                                            for (int j = 0; j < RecvBuffer.Length; j++)
                                            {
                                                strTempDataPacket += SysFun.Get_XL(RecvBuffer[j]);
                                            }
                                            // Packets shorter than 16 characters are skipped, and
                                            // the wait starts again.
                                            if (strTempDataPacket.Length >= 16)
                                            {
                                                // A packet whose data equals the data of the packet
                                                // just before it is not added again.
                                                if (beDiscard != strTempDataPacket.Substring(16, strTempDataPacket.Length - 16))
                                                {
                                                    lstString.Add(strTempDataPacket.Substring(16, strTempDataPacket.Length - 16));
                                                    beDiscard = strTempDataPacket.Substring(16, strTempDataPacket.Length - 16);

                                                }
                                                string tempdatapacket = strTempDataPacket.Substring(0, 16);
                                                // Convert.ToInt32 reads the four characters as
                                                // decimal; non-digit text throws a FormatException,
                                                // which the catch below rethrows.
                                                int Hasmessage = Convert.ToInt32(tempdatapacket.Substring(12, 4));
                                                if (Hasmessage != 0)
                                                {
                                                    // The acknowledgement is "B", then a three-digit
                                                    // checksum of the eight echoed characters, then
                                                    // those characters. For "00000001" the bytes add up
                                                    // to 7 × 48 + 49 = 385, which is 0x181. The low byte
                                                    // 0x81 is 129, so the acknowledgement is
                                                    // "B12900000001".
                                                    string tempP = "B" + Fetch_ReadFiscalDataCheckSum(System.Text.Encoding.Default.GetBytes(tempdatapacket.Substring(4, 8)))
                                                        + tempdatapacket.Substring(4, 8);
                                                    bTemp = System.Text.Encoding.Default.GetBytes(tempP);
                                                    IsFirst = false;
                                                    blnHasMore = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    // The last packet is acknowledged at once, and both
                                                    // loops end.
                                                    string tempP = "B" + Fetch_ReadFiscalDataCheckSum(System.Text.Encoding.Default.GetBytes(tempdatapacket.Substring(4, 8)))
                                                        + tempdatapacket.Substring(4, 8);
                                                    bTemp = System.Text.Encoding.Default.GetBytes(tempP);
                                                    udpClient.Send(bTemp, bTemp.Length);
                                                    break;
                                                }
                                            }
                                        }
                                        if (!blnHasMore)
                                            break;
                                    }
                                    string strTp = "";
                                    for (int j = 0; j < lstString.Count; j++)
                                    {
                                        strTp += lstString[j];
                                    }
                                    sObject = strTp;
                                }
                                #endregion
                            }
                            catch (Exception Ex)
                            {
                                // Device code "11" counts as success, and sObject keeps whatever
                                // value it had when the exception was raised. "RR" from a refeed
                                // is passed on unchanged. When SysParam.GbAllTheZ is set, codes
                                // "15" and "1F" return false instead of throwing. Every other
                                // message is rethrown, passes through the outer catch below and
                                // reaches SDNP_REQUEST.
                                string strRRMessage = "11";
                                if (String.Compare(Ex.Message.Trim(), strRRMessage) == 0)
                                    return true;
                                else if (String.Compare(Ex.Message.Trim(), "RR") == 0)
                                    throw new Exception("RR");
                                else if (SysParam.GbAllTheZ && String.Compare(Ex.Message.Trim(), "15") == 0)
                                    return false;
                                else if (SysParam.GbAllTheZ && String.Compare(Ex.Message.Trim(), "1F") == 0)
                                    return false;
                                else
                                    throw new Exception(Ex.Message);
                            }
                            return true;
                        }
                    }
                    else
                    {
                        // A reply that fails validation is sent again, and the seventh failure
                        // returns false.
                        if (i < 7)
                            continue;
                        else
                        {
                            return false;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // A sequence mismatch resets the shared counter to 100 and repeats the sync
                    // frame until it is accepted. Fetch_FSN then moves the counter to 101, and the
                    // command is sent again with that number.
                    if (Ex.Message == "REST")
                    {
                        SysFun.FSNNumber = 100;
                        while (true)
                            if (SDNP_SYNC(ref udpClient))
                            {
                                this.Fetch_FSN();
                                break;
                            }
                        // Once seven passes are used up, the method returns false.
                        if (i < 7)
                            continue;
                        return false;
                    }
                    else
                    {
                        // Any other exception, including those rethrown by the inner catch, leaves
                        // with the same message.
                        throw new Exception(Ex.Message);
                    }
                }
                // Reached only after a valid reply that carried no payload.
                break;
            }
            return true;
        }
        /// <summary>
        /// Computes the checksum for the acknowledgements of multi-packet reads: the byte sum is
        /// cut to its low byte and written as three decimal digits. A sum of 385 has low byte 129
        /// and gives "129"; a sum of 5 gives "005".
        /// </summary>
        private string Fetch_ReadFiscalDataCheckSum(byte[] dataArray)
        {
            //按字节累加
            int iSum = 0;
            if (dataArray != null)
            {
                for (int i = 0; i < dataArray.Length; i++)
                {
                    iSum += dataArray[i];
                }
            }
            //转化为16进制字符串
            string sHex = "0000" + Conversion.Hex(iSum);
            sHex = sHex.Substring(sHex.Length - 4, 4);
            //低位和高位转换
            string sBit1 = sHex.Substring(0, 2);
            string sBit2 = sHex.Substring(2, 2);
            int itemp = Convert.ToInt32(sBit2, 16);
            string strSum = "000" + itemp;
            strSum = strSum.Substring(strSum.Length - 3, 3);

            return strSum;
        }

        #endregion

        #region Get send command

        /// <summary>
        /// 构建发送命令
        /// </summary>
        /// <returns></returns>
        private byte[] SendCommand(char cCase, object[] aObject)
        {
            // Maps a command letter to its payload. Letters without a builder, including 'U' and
            // the group listed near the end, give an empty payload, which SDNP_SEND_REQUEST still
            // sends as a header-only frame. Builders that read aObject[0] need a non-null array
            // with at least one element.
            byte[] RequestDataPacket = new byte[0];

            switch (cCase)
            {
                case '?':
                    // Read Device Status
                    RequestDataPacket = this.Get_ReadDeviceStatusCommand();
                    break;
                #region 'a':Read Devices Serial Number
                case 'a':
                // 's' builds the same one-byte payload as 'a', but Get_CommandReturn parses an 's'
                // reply as a status string rather than a serial number.
                case 's':
                    // Read Device Serial Number
                    RequestDataPacket = this.Get_DevivceSerialNumberCommand();
                    break;
                #endregion
                case 'v':
                    //Get_FMUVersionCommand
                    RequestDataPacket = this.Get_FMUVersionCommand();
                    break;
                #region 'h': Header Information
                case 'h':
                    RequestDataPacket = this.Get_HeaderInfoCommand();
                    break;
                case 'H':
                    RequestDataPacket = this.Send_HeaderInfo(aObject[0]);
                    break;
                #endregion
                #region 't':Reads or sets the Real-Time Clock
                case 't':
                    RequestDataPacket = this.Get_ReadDateTimeCommand();
                    break;
                case 'T':
                    RequestDataPacket = this.Get_SetDataTimeCommand(aObject[0]);
                    break;
                #endregion
                #region 'U':Selectable unit
                case 'U':
                    break;
                #endregion
                #region 'f':'z':'n':'m':
                case 'f':
                    RequestDataPacket = this.Get_FiscalDToDReportCommand(aObject[0]);
                    break;
                case 'z':
                    RequestDataPacket = this.Get_FiscalZToZReportCommand(aObject[0]);
                    break;
                case 'n':
                    RequestDataPacket = this.Get_ReadFiscalZToZReportCommand(aObject[0]);
                    break;
                case 'm':
                    RequestDataPacket = this.Get_ReadFiscalDToDReportCommand(aObject[0]);
                    break;
                #endregion
                case 'Q':
                    RequestDataPacket = this.Get_LogReportCommand(aObject);
                    break;

                    #region
                case 'S':
                    RequestDataPacket = Get_DriverBStatusCommand();
                    break;
                    #endregion
                #region '$':Sign entry in an open signature block
                case '$':
                    RequestDataPacket = this.Get_SignEntryCommand(aObject);
                    break;
                #endregion
                #region 'Z':Reads signature block summary status information
                case 'Z':
                    RequestDataPacket = Get_SummaryStatusInfoCommand();
                    break;
                #endregion
                #region 'R':Reads summary closure information
                case 'R':
                    RequestDataPacket = Get_ReadClosureDataCommand(aObject);
                    break;
                #endregion
                #region 'x':X/Z Report
                case 'x':
                    RequestDataPacket = Get_XZReportCommand(aObject);
                    break;
                #endregion
                #region 'F':Fiscal Printer Test
                case 'F':
                    RequestDataPacket = Get_TestCommand();
                    break;
                #endregion

                #region 'c':Verify the fiscal memory unit
                case 'c':
                    RequestDataPacket = Get_VerfiyDevice(aObject);
                    break;
                #endregion
                #region '{':Open new signature block
                case '{':
                    RequestDataPacket = Get_BeginLorvaTiaCommand(aObject);
                    break;
                #endregion
                #region '@':Sign text block in an open signature block
                case '@':
                    RequestDataPacket = this.Get_SignTextBlockCommand(aObject);
                    break;
                #endregion
                #region '}':Close open signature block
                case '}':
                    RequestDataPacket = this.Get_EndOfSignBlockCommand();
                    break;
                #endregion
                #region '^':Abort open signature block
                case '^':
                    RequestDataPacket = Get_AbortSignBlockCommand();
                    break;
                #endregion

                #region ""
                case 'b':
                case 'g':
                case 'o':
                case 'p':
                case 'q':
                case 'r':
                case 'u':
                case 'w':
                case 'y':
                case '|':
                #endregion
                default:
                    break;
            }

            return RequestDataPacket;
        }

        /// <summary>
        /// Builds "H/" followed by six font and text pairs, all separated by '/'. An empty font
        /// becomes "0", and any other font goes through int.Parse, so "02" is sent as "2" and a
        /// non-numeric font throws. Each '/' inside a text becomes (char)128 so it cannot split a
        /// field, and Get_HeaderInfo turns it back. Every character is then converted to a byte by
        /// SysFun.Fetch_XL.
        /// </summary>
        private byte[] Send_HeaderInfo(object aObject)
        {
            HeaderInfo oHeaderInfo = (HeaderInfo)aObject;
            List<byte> tempPacket = new List<byte>();
            tempPacket.Add((byte)'H');
            tempPacket.Add((byte)'/');
            string tChar = "";
            if (oHeaderInfo.HeaderFont1 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont1); tChar += iTemp;
            }
            tChar += "/";
            // For font "1" and text "A/B", the first pair becomes "1/A", then (char)128, then
            // "B/".
            tChar += oHeaderInfo.HeaderInfo1.Replace('/', (char)128);
            tChar += "/";
            if (oHeaderInfo.HeaderFont2 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont2); tChar += iTemp;
            }
            tChar += "/";
            tChar += oHeaderInfo.HeaderInfo2.Replace('/', (char)128);
            tChar += "/";
            if (oHeaderInfo.HeaderFont3 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont3); tChar += iTemp;
            }
            tChar += "/";
            tChar += oHeaderInfo.HeaderInfo3.Replace('/', (char)128);
            tChar += "/";
            if (oHeaderInfo.HeaderFont4 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont4); tChar += iTemp;
            }
            tChar += "/";
            tChar += oHeaderInfo.HeaderInfo4.Replace('/', (char)128);
            tChar += "/";
            if (oHeaderInfo.HeaderFont5 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont5); tChar += iTemp;
            }
            tChar += "/";
            tChar += oHeaderInfo.HeaderInfo5.Replace('/', (char)128);
            tChar += "/";
            if (oHeaderInfo.HeaderFont6 == "") tChar += "0"; else
            {
                int iTemp = int.Parse(oHeaderInfo.HeaderFont6); tChar += iTemp;
            }
            tChar += "/";
            // The sixth text gets no trailing '/', so '/' separates the fields without ending the
            // last one.
            tChar += oHeaderInfo.HeaderInfo6.Replace('/', (char)128);
            char[] cChar = tChar.ToCharArray();
            for (int i = 0; i < cChar.Length; i++)
            {
                tempPacket.Add(SysFun.Fetch_XL(cChar[i]));
            }
            return tempPacket.ToArray();
        }
        #region 'h': Read Header Information
        /// <summary>
        /// One-byte payload; reading the header takes no argument.
        /// </summary>
        private byte[] Get_HeaderInfoCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('h') };
            return RequestDataPacket;
        }
        #endregion

        #region 'F' :Fiscal Printer Test
        /// <summary>
        /// 打印机测试
        /// </summary>
        /// <returns></returns>
        private byte[] Get_TestCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('F') };
            return RequestDataPacket;
        }
        #endregion
        #region 'v': Fiscal Memory Unit Version
        private byte[] Get_FMUVersionCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('v') };
            return RequestDataPacket;
        }
        #endregion
        #region 'T':Sets Real-Time Clock
        /// <summary>
        /// The payload is "T/" followed by the given text. The (byte) cast keeps only the low 8
        /// bits of each character, so the text has to stay within single-byte characters.
        /// </summary>
        private byte[] Get_SetDataTimeCommand(object oObject)
        {
            string Temp = oObject.ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'T');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'f' Read Fiscal Data by Date
        /// <summary>
        /// Builds "f/" plus the argument text with the same per-character cast as the clock setter.
        /// The 'z', 'n' and 'm' builders below differ only in their first letter.
        /// </summary>
        private byte[] Get_FiscalDToDReportCommand(object oObject)
        {
            string Temp = oObject.ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'f');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'z' Read Fiscal Data by Z-Number
        private byte[] Get_FiscalZToZReportCommand(object oObject)
        {
            string Temp = oObject.ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'z');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'n' Read Fiscal Data by Z-Number（开始和结束）
       
        /// <summary>
        /// 'n' and 'm' are the requests whose replies SDNP_SEND_REQUEST collects over several
        /// datagrams.
        /// </summary>
        private byte[] Get_ReadFiscalZToZReportCommand(object oObject)
        {
            string Temp = oObject.ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'n');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'm' Read Fiscal Data by Date （开始和结束）
        private byte[] Get_ReadFiscalDToDReportCommand(object oObject)
        {
            string Temp = oObject.ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'m');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'Q' Read reports printing log file
        /// <summary>
        /// Builds "Q/" followed by the text of aObject[0], one cast byte per character.
        /// </summary>
        private byte[] Get_LogReportCommand(object[] oObject)
        {
            string Temp = oObject[0].ToString();
            List<byte> TempByte = new List<byte>();
            TempByte.Add((byte)'Q');
            TempByte.Add((byte)'/');
            char[] cTemp = Temp.ToCharArray();
            foreach (char c in cTemp)
                TempByte.Add((byte)c);
            return TempByte.ToArray();
        }
        #endregion
        #region 'S' Read DriverB Flage
        /// <summary>
        /// One-byte payload. Its reply is returned raw by Get_DriverBStatus.
        /// </summary>
        private static byte[] Get_DriverBStatusCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('S') };
            return RequestDataPacket;
        }
        #endregion
       
        #region 't':Reads Real-Time Clock
        /// <summary>
        /// One-byte clock read. Get_RealTimeClock joins fields 3 and 4 of its reply.
        /// </summary>
        private byte[] Get_ReadDateTimeCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('t') };
            return RequestDataPacket;
        }
        #endregion
        #region 'a':Read Devices Serial Number
        /// <summary>
        /// One-byte serial-number read, sent first in every case of SDNP_REQUEST except STATUS.
        /// </summary>
        private byte[] Get_DevivceSerialNumberCommand()
        {
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('a') };
            return RequestDataPacket;
        }
        #endregion
        #region '?'Read Device Status
        /// <summary>
        /// Read Device Status
        /// </summary>
        /// <returns></returns>
        private byte[] Get_ReadDeviceStatusCommand()
        {
            // One-byte status read, sent only by the STATUS case.
            byte[] RequestDataPacket = new byte[1] { Convert.ToByte('?') };
            return RequestDataPacket;
        }
        #endregion

        #region '{' Open new signature block
        /// <summary>
        /// Open new signature block
        /// </summary>
        /// <param name="aObject"></param>
        /// <returns></returns>
        private byte[] Get_BeginLorvaTiaCommand(object[] aObject)
        {
            // The "S" case passes "0" and the "R" case passes "1". The two payloads differ only in
            // their last byte, and any other argument leaves the result null.
            byte[] TempByte = null;
            if (aObject[0] == (object)"0")
            {
                TempByte = new byte[] { 0x7b, 0x2f, 0x30 };
            }
            else if (aObject[0]  == (object)"1")
            {
                TempByte = new byte[] { 0x7b, 0x2f, 0x31 };
            }
            return TempByte;
        }
        #endregion
        #region '@' Sign text block in an open signature block
        /// <summary>
        /// 文本行签名
        /// </summary>
        /// <param name="aObject"></param>
        /// <returns></returns>
        private byte[] Get_SignTextBlockCommand(object[] aObject)
        {
            // Builds "@/" followed by the text encoded with Encoding.Default. Bytes rejected by
            // SysFun.IsValid are dropped, so the block sent can be shorter than the encoded text.
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'@');
            newByte.Add((byte)'/');
            string Temp = aObject[0].ToString();
            byte[] tempByte = System.Text.Encoding.Default.GetBytes(Temp);
            for (int j = 0; j < tempByte.Length; j++)
            {
                if (!SysFun.IsValid(tempByte[j]))
                    continue;

                newByte.Add(tempByte[j]);
            }

            return newByte.ToArray();
        }
        #endregion
        #region '}' Close open signature block
        /// <summary>
        /// 结束合成
        /// </summary>
        /// <returns></returns>
        private byte[] Get_EndOfSignBlockCommand()
        {
            // Builds the close-block payload: a bare '}' unless SysParam.gbSignHasTotalGst is set,
            // which the serial-number reply decides. If it is set, "/total/gst" follows, with '.'
            // replaced by ',' and "0,00" for a missing value. A total of 12.5 without GST, written
            // by ToString as "12.5", gives "}/12,5/0,00".
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'}');
            if (SysParam.gbSignHasTotalGst)
            {
                string STotal = "";
                string SGST = "";
                if (SysParam.gRecRule.HasTotal)
                {
                    STotal = SysParam.gRecRule.myTotal.ToString().Replace(".", ",");
                }
                else
                {
                    STotal = "0,00";
                }
                if (SysParam.gRecRule.HasGST)
                {
                    SGST = SysParam.gRecRule.myGst.ToString().Replace(".", ",");
                }
                else
                {
                    SGST = "0,00";
                }
                {
                    newByte.Add((byte)'/');
                    char[] cChar = STotal.ToCharArray();
                    foreach (char c in cChar)
                    {
                        newByte.Add((byte)c);
                    }
                    newByte.Add((byte)'/');
                    cChar = SGST.ToCharArray();
                    foreach (char c in cChar)
                    {
                        newByte.Add((byte)c);
                    }
                }
            }
            byte[] tembyte = newByte.ToArray();
            return tembyte;
        }
        #endregion
        #region '^':Abort open signature block
        /// <summary>
        /// Abort open signature block
        /// </summary>
        /// <returns></returns>
        private static byte[] Get_AbortSignBlockCommand()
        {
            // One-byte abort payload, sent before a block is opened and after a refused step
            // inside an open block.
            byte[] newByte = new byte[] { 0x5E };
            return newByte;
        }
        #endregion
        #region '$':Sign entry in an open signature block
        /// <summary>
        /// Sign entry in an open signature block
        /// </summary>
        /// <param name="aObject"></param>
        /// <returns></returns>
        private byte[] Get_SignEntryCommand(object[] aObject)
        {
            // Builds "$/" plus one byte per element through Convert.ToByte. Every caller here
            // passes chars, which become their character codes; a char above 255 throws an
            // OverflowException.
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'$');
            newByte.Add((byte)'/');
            for (int i = 0; i < aObject.Length; i++)
            {
                newByte.Add(Convert.ToByte(aObject[i]));
            }
            byte[] tembyte = newByte.ToArray();
            return tembyte;
        }
        #endregion
        #region 'Z':Reads signature block summary status information
        /// <summary>
        /// sign zz status information
        /// </summary>
        /// <returns></returns>
        private static byte[] Get_SummaryStatusInfoCommand()
        {
            // One-byte summary-status read. Get_SummaryStatusInfo splits its reply into five
            // fields.
            byte[] newByte = new byte[] { 0x5A };
            return newByte;
        }
        #endregion

        #region 'x':X/Z Report
        /// <summary>
        /// x/z 报告
        /// </summary>
        /// <returns></returns>
        private static byte[] Get_XZReportCommand(object[] aObject)
        {
            // Builds "x/" plus one byte per element, the same way as the '$' builder. The "X" and
            // "Z" cases pass '1', '/', '0' and '2', '/', '0'.
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'x');
            newByte.Add((byte)'/');
            for (int i = 0; i < aObject.Length; i++)
            {
                newByte.Add(Convert.ToByte(aObject[i]));
            }
            byte[] tembyte = newByte.ToArray();
            return tembyte;
        }
        #endregion
        #region  'R' Reads summary closure information
        /// <summary>
        /// 读取
        /// </summary>
        /// <returns></returns>
        private static byte[] Get_ReadClosureDataCommand(object[] aObject)
        {
            // Builds "R/" plus one byte per element. "GETR" and "Z" pass '0', while "ZR" passes
            // the digits of a closure number.
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'R');
            newByte.Add((byte)'/');
            for (int i = 0; i < aObject.Length; i++)
            {
                newByte.Add(Convert.ToByte(aObject[i]));
            }
            byte[] tembyte = newByte.ToArray();
            return tembyte;
        }
        #endregion
        #region 'c':Verify the fiscal memory unit
        /// <summary>
        /// verify
        /// </summary>
        /// <returns></returns>
        private static byte[] Get_VerfiyDevice(object[] aObject)
        {
            // Builds "c/" plus the text of aObject[0], one cast byte per character.
            List<byte> newByte = new List<byte>();
            newByte.Add((byte)'c');
            newByte.Add((byte)'/');
            string temp = aObject[0].ToString();
            char[] cChar = temp.ToCharArray();
            for (int i = 0; i < cChar.Length; i++)
            {
                newByte.Add((byte)cChar[i]);
            }
            byte[] tembyte = newByte.ToArray();
            return tembyte;
        }
        #endregion
        #endregion
        #region Get command value

        /// <summary>
        /// Public dispatcher from command letter to reply parser. Replies are text fields split on
        /// '/'. Field 0 goes through SysFun.GetErrorCode, and a non-empty result is thrown as the
        /// exception message; field 1 holds the flags read by Check_Vaild; the parsed values start
        /// at field 3. Letters without a parser return null. The parsers index fields directly, so
        /// a reply with too few fields throws IndexOutOfRangeException.
        /// </summary>
        public object Get_CommandReturn(ref UdpClient udpClient, byte[] ReplyDataPacket, char cCase)
        {
            object sObject = null;
            switch (cCase)
            {
                case '?':
                case 's':
                    // A '?' or 's' reply is returned as raw text, with no error check.
                    sObject = Get_FMUStatus(ReplyDataPacket);
                    break;
                case 'a':
                    // The serial-number parser and the signature parsers take the client because
                    // Check_Vaild may send further requests on it during a refeed.
                    sObject = Get_DeviceSerialNumber(ref udpClient, ReplyDataPacket);
                    break;
                #region 'h': Header Information
                case 'h':
                    sObject = Get_HeaderInfo(ReplyDataPacket);
                    break;
                case 'H':
                    sObject = Get_HeadInfoStatus(ReplyDataPacket);
                    break;
                #endregion
                #region 't':Reads or sets the Real-Time Clock
                case 't':
                    sObject = Get_RealTimeClock(ReplyDataPacket);
                    break;
                case 'T':
                    sObject = Get_SetRealTimeClock(ReplyDataPacket);
                    break;
                #endregion
                case 'v':
                    sObject = Get_FMUVersion(ReplyDataPacket);
                    break;
                #region '{':Open new signature block
                case '{':
                    sObject = Get_BeginSignBlockViald(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                #region '@':Sign text block in an open signature block
                case '@':
                    sObject = Get_SignTextBlockVaild(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                #region '}':Close open signature block
                case '}':
                    sObject = Get_EndSignBlock(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                #region '^':Abort open signature block
                case '^':
                    sObject = Get_AbortSignBlock(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                case '$':
                    sObject = Get_LastSign(ref udpClient, ReplyDataPacket); break;
                case 'Z':
                    sObject = Get_SummaryStatusInfo(ReplyDataPacket);
                    break;
                case 'R':
                    sObject = Get_ReadClosureData(ref udpClient, ReplyDataPacket);
                    break;
                #region 'x':X/Z Report
                case 'x':
                    sObject = Get_XZReport(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                #region   'f':'n'
                // For report and header-write replies, only the error code is checked, and a clean
                // reply yields true. For 'm' and 'n', SDNP_SEND_REQUEST then replaces that value
                // with the collected text.
                case 'f':
                    sObject = Get_HeadInfoStatus(ReplyDataPacket);
                    break;
                case 'z':
                    sObject = Get_HeadInfoStatus(ReplyDataPacket);
                    break;
                case 'm':
                    sObject = Get_HeadInfoStatus(ReplyDataPacket);
                    break;
                case 'n':
                    sObject = Get_HeadInfoStatus(ReplyDataPacket);
                    break;
                #endregion
                #region 'F':Fiscal Printer Test
                case 'F':
                    sObject = Get_Test(ReplyDataPacket);
                    break;
                #endregion
                #region 'Q':Read reports printing log file
                case 'Q':
                    sObject = Get_LogReports(ReplyDataPacket);
                    break;
                #endregion
                case 'S':
                    sObject = Get_DriverBStatus(ReplyDataPacket);
                    break;
                #region 'c':Verify the fiscal memory unit
                case 'c':
                    sObject = Get_VerfiyDeviceValue(ref udpClient, ReplyDataPacket);
                    break;
                #endregion
                #region
                case 'b':
                case 'g':
                case 'o':
                case 'p':
                case 'q':
                case 'r':
                case 'u':
                case 'w':
                case 'y':
                case '|':
                #endregion
                default:
                    return null;
            }
            return sObject;
        }


        #region 'c': Verify the fiscal memory unit
        /// <summary>
        /// Throws the device error code if there is one; otherwise returns field 3.
        /// </summary>
        private static string Get_VerfiyDeviceValue(ref UdpClient udpClient, byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return aString[3];
        }
        #endregion
        #region Get_HeadInfo Status
        /// <summary>
        /// Returns true for any reply without an error code; the value fields are not read.
        /// </summary>
        private bool Get_HeadInfoStatus(byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return true;
        }
        #endregion
        #region 'Q':Read reports printing log file
        private static string Get_LogReports(byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            string Reboot = "";
            // Short replies (fewer than 10 fields) return fields 3 and 4 joined by a space. Longer
            // ones become a fixed-width line: date reordered from ddMMyy to yyMMdd, HHmm, Z count
            // padded to 4, daily count to 8, status, then four counts padded to 3 (fields 9, 10,
            // 11 and 13).
            if (aString.Length < 10)
            {
                Reboot = aString[3] + " " + aString[4];
            }
            else
            {
                string Date = aString[3].Substring(4, 2) + aString[3].Substring(2, 2) + aString[3].Substring(0, 2);
                string Time = aString[4].Substring(0, 4);
                // The padding keeps the last digits: a Z count of "7" becomes "0007", and "12345"
                // becomes "2345".
                string Zcount = "0000" + aString[5];
                Zcount = Zcount.Substring(Zcount.Length - 4, 4);
                string Dcount = "00000000" + aString[6];
                Dcount = Dcount.Substring(Dcount.Length - 8, 8);
                string RStatus = aString[8];
                string Upcount = "000" + aString[9];
                Upcount = Upcount.Substring(Upcount.Length - 3, 3);
                string BCount = "000" + aString[10];
                BCount = BCount.Substring(BCount.Length - 3, 3);
                string Geacount = "000" + aString[11];
                Geacount = Geacount.Substring(Geacount.Length - 3, 3);
                string Slcount = "000" + aString[13];
                Slcount = Slcount.Substring(Slcount.Length - 3, 3);
                Reboot = Date + Time + " " + Zcount
                    + " " + Dcount + "  " + RStatus
                    + " " + Upcount + " " + BCount + " "
                    + Geacount + "  " + Slcount;
            }
            return Reboot;
        }
        #endregion
        #region 'S':Read DriverB Flage
        private static string Get_DriverBStatus(byte[] receiveData)
        {

            // Returns the reply as decoded by Encoding.Default, with no error check.
            string returnData = Encoding.Default.GetString(receiveData);
            return returnData;
        }
        #endregion
        #region 'F' :Fiscal Printer Test
        /// <summary>
        /// 打印机测试
        /// </summary>
        /// <returns></returns>
        private bool Get_Test(byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return true;
        }
        #endregion
        #region 'T':Sets Real-Time Clock
        /// <summary>
        /// The clock-set reply yields either success or the device error code.
        /// </summary>
        private bool Get_SetRealTimeClock(byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return true;
        }
        #endregion
        private string Get_FMUStatus(byte[] receiveData)
        {
            string returnData = Encoding.Default.GetString(receiveData);
            return returnData;
        }
        /// <summary>
        /// Read Firmware Version
        /// </summary>
        /// <param name="receiveData">date</param>
        /// <returns></returns>
        private string Get_FMUVersion(byte[] receiveData)
        {
            // Decodes byte by byte through SysFun.Get_XL, unlike the parsers that use
            // Encoding.Default. After the error check, each field from index 3 on is prefixed with
            // a backslash and appended, so fields "1.0" and "B" give "\1.0\B".
            string returnData = "";
            for (int i = 0; i < receiveData.Length; i++)
            {
                returnData += SysFun.Get_XL(receiveData[i]);
            }
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            string strSoftVersion = "";
            for (int i = 3; i < aString.Length; i++)
            {
                strSoftVersion = strSoftVersion + "\\" + aString[i];
            }
            return strSoftVersion;
        }
        /// <summary>
        /// Read Device Serial Number
        /// </summary>
        /// <param name="receiveData">接收数据</param>
        /// <returns></returns>
        private string Get_DeviceSerialNumber(ref UdpClient udpClient, byte[] receiveData)
        {
            // Check_Vaild runs unless SysParam.GbFirstExecute is set. It can throw a device error
            // code, or "RR" after a refeed, and the catch passes on only the message.
            try
            {
                string strverify = null;

                if (!SysParam.GbFirstExecute)
                    Check_Vaild(ref udpClient, receiveData, ref strverify);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
            string returnData = "";
            for (int i = 0; i < receiveData.Length; i++)
            {
                returnData += SysFun.Get_XL(receiveData[i]);
            }
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            // An empty or "0" field 4 clears SysParam.gbSignHasTotalGst, and anything else sets
            // it; that flag decides whether later '}' payloads carry total and GST. Field 3 is the
            // result, and Check_Vaild uses it as the device number in backup paths.
            if (aString[4] == "" || aString[4] == "0")
                SysParam.gbSignHasTotalGst = false;
            else
                SysParam.gbSignHasTotalGst = true;
            return aString[3];
        }
        #region 'h': Read Header Information
        /// <summary>
        /// Reads six font and text pairs from fields 3 to 14 and two counts from fields 15 and 16.
        /// A reply therefore needs at least 17 fields, and both counts must be integers. Each
        /// (char)128 in a text is turned back into '/', reversing Send_HeaderInfo.
        /// </summary>
        private HeaderInfo Get_HeaderInfo(byte[] receiveData)
        {
            // 读取返回数据
            string returnData = "";
            for (int i = 0; i < receiveData.Length; i++)
            {
                returnData += SysFun.Get_XL(receiveData[i]);
            }
            #region
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return new HeaderInfo
            {
                HeaderFont1 = aString[3],
                HeaderInfo1 = aString[4].Replace((char)128, '/'),
                HeaderFont2 = aString[5],
                HeaderInfo2 = aString[6].Replace((char)128, '/'),
                HeaderFont3 = aString[7],
                HeaderInfo3 = aString[8].Replace((char)128, '/'),
                HeaderFont4 = aString[9],
                HeaderInfo4 = aString[10].Replace((char)128, '/'),
                HeaderFont5 = aString[11],
                HeaderInfo5 = aString[12].Replace((char)128, '/'),
                HeaderFont6 = aString[13],
                HeaderInfo6 = aString[14].Replace((char)128, '/'),
                HeaderWritenCount = int.Parse(aString[15]),
                HeaderRemainingCount = int.Parse(aString[16])
            };
        }
        #endregion
        /// <summary>
        /// sign zz status information
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private SummaryStatusInfo Get_SummaryStatusInfo(byte[] receiveData)
        {
            // 读取返回数据
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            // Maps fields 3 to 7 in order to LastZClosureNumber,
            // TotalProgressiveNumberOfSignatures, DialyNumberOfSignatures,
            // CurrentSignatureBlockCount and RemainingDialySignatures. All are kept as strings,
            // and callers parse the ones they compare.
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            return new SummaryStatusInfo { LastZClosureNumber = aString[3], 
                TotalProgressiveNumberOfSignatures = aString[4], 
                DialyNumberOfSignatures = aString[5], 
                CurrentSignatureBlockCount = aString[6], 
                RemainingDialySignatures = aString[7] };
        }
        /// <summary>
        /// Reads Real-Time Clock
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private string Get_RealTimeClock(byte[] receiveData)
        {
            // 读取返回数据
            string returnData = Encoding.Default.GetString(receiveData);
            #region
            // The result is fields 3 and 4 joined without a separator. During a refeed,
            // Check_Vaild reads the first six characters as a date.
            string[] aString = returnData.Split(new char[] { '/' });
            string strErrorMessage = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new Exception(strErrorMessage);
            }
            #endregion
            string strTemp = aString[3] + aString[4];
            return strTemp;
        }
        #region '{' Open new signature block
        /// <summary>
        /// Open new signature block
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private bool Get_BeginSignBlockViald(ref UdpClient udpClient, byte[] receiveData)
        {
            // Replies to opening a block, signing a text block and X/Z reports only pass through
            // Check_Vaild, so the result is true or an exception.
            try
            {
                string strverify = null;
                bool blnRet = Check_Vaild(ref udpClient, receiveData, ref strverify);
                return blnRet;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        #endregion
        #region '@' Sign text block in an open signature block
        /// <summary>
        /// 取得签名的文本行
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private bool Get_SignTextBlockVaild(ref UdpClient udpClient, byte[] receiveData)
        {
            try
            {
                string strverify = null;
                return Check_Vaild(ref udpClient, receiveData, ref strverify);

            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// 取得结束信息
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private Signature Get_EndSignBlock(ref UdpClient udpClient, byte[] receiveData)
        {
            // Fields 3 to 9 of a valid reply fill the Signature in this order: progressive number,
            // daily number, date, time, signature, serial number and next Z number. An empty
            // string is passed as the eighth argument. Get_AbortSignBlock, Get_LastSign and
            // Get_ReadClosureData read the same layout.
            try
            {
                string strVerify = null;
                if (Check_Vaild(ref udpClient, receiveData, ref strVerify))
                {
                    string[] aString = strVerify.Split(new char[] { '/' });
                    string sProgressive = aString[3];
                    string sDaily = aString[4];
                    string sSignDate = aString[5];
                    string sSignTime = aString[6];
                    string sSign = aString[7];
                    string sSerialNumber = aString[8];
                    string sNextZNumber = aString[9];
                    return new Signature(sProgressive, sDaily, sSignDate, sSignTime, sSign, sSerialNumber, sNextZNumber,"");
                }
                return new Signature();
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        /// <summary>
        /// 终止合成
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private Signature Get_AbortSignBlock(ref UdpClient udpClient, byte[] receiveData)
        {
            try
            {
                string strVerify = null;
                if (Check_Vaild(ref udpClient, receiveData, ref strVerify))
                {
                    string[] aString = strVerify.Split(new char[] { '/' });
                    string sProgressive = aString[3];
                    string sDaily = aString[4];
                    string sSignDate = aString[5];
                    string sSignTime = aString[6];
                    string sSign = aString[7];
                    string sSerialNumber = aString[8];
                    string sNextZNumber = aString[9];
                    return new Signature(sProgressive, sDaily, sSignDate, sSignTime, sSign, sSerialNumber, sNextZNumber,"");
                }
                return new Signature();
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        /// <summary>
        /// Parses the reply to a '$' entry with the same field layout as the close-block reply.
        /// </summary>
        private Signature Get_LastSign(ref UdpClient udpClient, byte[] receiveData)
        {
            try
            {
                string strVerify = null;
                if (Check_Vaild(ref udpClient, receiveData, ref strVerify))
                {
                    string[] aString = strVerify.Split(new char[] { '/' });
                    string sProgressive = aString[3];
                    string sDaily = aString[4];
                    string sSignDate = aString[5];
                    string sSignTime = aString[6];
                    string sSign = aString[7];
                    string sSerialNumber = aString[8];
                    string sNextZNumber = aString[9];
                    return new Signature(sProgressive, sDaily, sSignDate, sSignTime, sSign, sSerialNumber, sNextZNumber,"");
                }
                return new Signature();
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        #region 'x':X/Z Report
        /// <summary>
        /// 取得Z报告
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private bool Get_XZReport(ref UdpClient udpClient, byte[] receiveData)
        {
            try
            {
                string strVerify = null;
                return Check_Vaild(ref udpClient, receiveData, ref strVerify);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        #endregion
        #region 'R' Reads summary closure information
        /// <summary>
        /// 读签名信息
        /// </summary>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        private Signature Get_ReadClosureData(ref UdpClient udpClient, byte[] receiveData)
        {
            try
            {
                string strVerify = null;
                if (Check_Vaild(ref udpClient, receiveData, ref strVerify))
                {
                    string[] aString = strVerify.Split(new char[] { '/' });
                    string sProgressive = aString[3];
                    string sDaily = aString[4];
                    string sSignDate = aString[5];
                    string sSignTime = aString[6];
                    string sSign = aString[7];
                    string sSerialNumber = aString[8];
                    string sNextZNumber = aString[9];
                    return new Signature(sProgressive, sDaily, sSignDate, sSignTime, sSign, sSerialNumber, sNextZNumber, "");
                }
                return new Signature();
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        #endregion
        /// <summary>
        /// vaild
        /// </summary>
        /// <param name="receiveData"></param>
        /// <param name="sNote"></param>
        /// <returns></returns>
        private bool Check_Vaild(ref UdpClient udpClient, byte[] receiveData, ref string sNote)
        {
            // Checks one reply for a device error and, on the first refeed, rebuilds signatures
            // for stored receipts. Field 1 is read as hexadecimal, and its bit with value 8 marks
            // the refeed: "0C" (12) has it and "04" does not. When that bit is set and
            // SysParam.FirstRefeed is true, the nested requests below run and the method ends by
            // throwing "RR". Otherwise only the code in field 0 is checked.
            string returnData = "";
            for (int i = 0; i < receiveData.Length; i++)
            {
                returnData += SysFun.Get_XL(receiveData[i]);
            }
            sNote = returnData;
            string[] aString = sNote.Split(new char[] { '/' });
            // 对返回的数据进行特征分析
            if ((Convert.ToInt32(aString[1], 16) & 8) == 8)
            {
                if (SysParam.FirstRefeed)
                {
                    // The flag is cleared before the nested requests because each of them starts
                    // with the 'a' command, whose parser calls this method again. With the flag
                    // false, those calls skip this branch instead of starting another refeed.
                    SysParam.FirstRefeed = false;
                    object oTemp = null;
                    // "M" yields the device number used below in folder and file names. A null
                    // result throws "Refeed failure", as does every nested step that returns null.
                    SDNP_REQUEST(udpClient, "M", ref oTemp, true);
                    string sCurrentFmuNo;
                    if (oTemp != null)
                    {
                        sCurrentFmuNo = oTemp.ToString();
                    }
                    else
                    {
                        throw new Exception("Refeed failure");
                    }
                    oTemp = null;
                    SDNP_REQUEST(udpClient, "ZZ", ref oTemp, true);
                    SummaryStatusInfo oSummaryStatusInfo;
                    if (oTemp != null)
                    {
                        oSummaryStatusInfo = (SummaryStatusInfo)oTemp;
                    }
                    else
                    {                        
                        throw new Exception("Refeed failure");                       
                    }
                    // int.Parse throws a FormatException for a non-numeric closure number, which
                    // ends the refeed without "RR". A value of 0 takes the date from the device
                    // clock, and any other value takes it from that closure's signature, read
                    // through "ZR".
                    int iCurrenrtZNumber = int.Parse(oSummaryStatusInfo.LastZClosureNumber);
                    Signature oSignature;
                    if (iCurrenrtZNumber == 0)
                    {
                        oTemp = null;
                        SDNP_REQUEST(udpClient, "DateTime", ref oTemp, true);
                        if (oTemp != null)
                        {
                            oSignature = new Signature();
                            oSignature.SignDate = oTemp.ToString();
                        }
                        else
                        {
                            throw new Exception("Refeed failure");                           
                        }
                    }
                    else
                    {
                        oTemp = null;
                        oTemp = iCurrenrtZNumber.ToString();
                        SDNP_REQUEST(udpClient, "ZR", ref oTemp, true);
                        //解析获取报表信息
                        if (oTemp != null)
                        {
                            oSignature = (Signature)oTemp;
                        }
                        else
                        {
                            throw new Exception("Refeed failure");                            
                        }
                    }
                    // The files looked for belong to the next closure: a last number of 41 gives
                    // 42 and the text "0042". A five-digit number such as 12345 keeps its last
                    // four digits, "2345".
                    iCurrenrtZNumber += 1;

                    string strLst1 = "0000" + iCurrenrtZNumber;
                    strLst1 = strLst1.Substring(strLst1.Trim().Length - 4, 4);

                    // SignDate is read as day, month and two-digit year in characters 0 to 5. That
                    // gives "20yy-MM-dd" for parsing and "20yyMMdd" as a folder name.
                    string strTempDate = "20" + oSignature.SignDate.Substring(4, 2) + "-" + oSignature.SignDate.Substring(2, 2) + "-" + oSignature.SignDate.Substring(0, 2);
                    string strTempDate1 = "20" + oSignature.SignDate.Substring(4, 2) + oSignature.SignDate.Substring(2, 2) + oSignature.SignDate.Substring(0, 2);
                    

                    // DateTime.Parse reads the dashed text, and AddDays crosses month and year
                    // ends, so the folders for the day before and the day after are searched as
                    // well.
                    DateTime dt = DateTime.Parse(strTempDate);
                    dt = dt.AddDays(1);
                    string strTempDate3 = dt.ToString("yyyyMMdd");

                    dt = DateTime.Parse(strTempDate);
                    dt = dt.AddDays(-1);
                    string strTempDate2 = dt.ToString("yyyyMMdd");

                    // All three folders lie under BackupPosition1, in a subfolder named after the
                    // device number, as in root\number\20yyMMdd. The root must not be empty,
                    // because its last character is read.
                    string strPosition1 = SysParam.BackupPosition1;
                    string strPosition2 = SysParam.BackupPosition1;
                    string strPosition3 = SysParam.BackupPosition1;
                    if (strPosition1.Substring(strPosition1.Length - 1, 1) == "\\")
                    {
                        strPosition1 = strPosition1 + sCurrentFmuNo + "\\" + strTempDate1;
                        strPosition2 = strPosition2 + sCurrentFmuNo + "\\" + strTempDate3;
                        strPosition3 = strPosition3 + sCurrentFmuNo + "\\" + strTempDate2;
                    }
                    else
                    {
                        strPosition1 = strPosition1 + "\\" + sCurrentFmuNo + "\\" + strTempDate1;
                        strPosition2 = strPosition2 + "\\" + sCurrentFmuNo + "\\" + strTempDate3;
                        strPosition3 = strPosition3 + "\\" + sCurrentFmuNo + "\\" + strTempDate2;
                    }

                    List<string> lstCorrect = new List<string>();
                    List<string> lstFile = new List<string>();
                    if (Directory.Exists(strPosition1))
                    {
                        // Matching file names contain the device number, any text, the four-digit
                        // closure number, four more characters and "_a.txt". Files from all three
                        // date folders go into one list.
                        foreach (string file in Directory.GetFiles(strPosition1, sCurrentFmuNo + "*" + strLst1 + "????" + "_a.txt"))
                        {                          
                            lstFile.Add(file);
                        }
                    }
                    if (Directory.Exists(strPosition2))
                    {
                        foreach (string file in Directory.GetFiles(strPosition2, sCurrentFmuNo + "*" + strLst1 + "????" + "_a.txt"))
                        {                          
                            lstFile.Add(file);
                        }
                    }
                    if (Directory.Exists(strPosition3))
                    {
                        foreach (string file in Directory.GetFiles(strPosition3, sCurrentFmuNo + "*" + strLst1 + "????" + "_a.txt"))
                        {
                            lstFile.Add(file);
                        }
                    }

                    foreach (string file in lstFile)
                    {
                        // Each matching file's full text is signed again through the "R" case. A
                        // null result skips the file, so it gets no _b entry and is not copied.
                        object oTemp1 = System.IO.File.ReadAllText(file, SysFun.getEncoding());
                        SDNP_REQUEST(udpClient, "R", ref oTemp1, true);
                        if (oTemp1 != null)
                        {
                            // The _b file name is the _a name with that suffix replaced.
                            string strTempFile = file.Replace("_a.txt", "_b.txt");
                            if (File.Exists(strTempFile))
                            {
                                Signature oTempSignature = (Signature)oTemp1;
                                // An existing _b file gets the new line appended after a blank
                                // line. The line holds the signature, the daily and progressive
                                // numbers formatted by SysFun.Fetch_FormatString with widths 4 and
                                // 8, the date as yyMMdd followed by the first four time
                                // characters, and the serial number.
                                StreamWriter streamWriter = new StreamWriter(strTempFile, true);
                                streamWriter.WriteLine("\r\n" + oTempSignature.Sign + " " +
                                    SysFun.Fetch_FormatString(oTempSignature.DailySignNumber, 4) + " " +
                                    SysFun.Fetch_FormatString(oTempSignature.ProgressiveNumber, 8) + " " +
                                    oTempSignature.SignDate.Substring(4, 2) +
                                    oTempSignature.SignDate.Substring(2, 2) +
                                    oTempSignature.SignDate.Substring(0, 2) + oTempSignature.SignTime.Substring(0, 4)  +" " + 
                                    oTempSignature.DeviceSerialNumber);
                                streamWriter.Close();
                                streamWriter.Dispose();
                            }
                            else
                            {
                                Signature oTempSignature = (Signature)oTemp1;
                                // A missing _b file is created with a fixed first line, followed
                                // by the same signature line.
                                StreamWriter streamWriter = File.CreateText(strTempFile);
                                streamWriter.WriteLine("*ΤΟ _b ΑΡΧΕΙΟ ΔΕΝ ΥΠΑΡΧΕΙ*");
                                streamWriter.WriteLine(oTempSignature.Sign + " " +
                                    SysFun.Fetch_FormatString(oTempSignature.DailySignNumber, 4) + " " +
                                     SysFun.Fetch_FormatString(oTempSignature.ProgressiveNumber, 8) + " " +
                                    oTempSignature.SignDate.Substring(4, 2) +
                                    oTempSignature.SignDate.Substring(2, 2) +
                                    oTempSignature.SignDate.Substring(0, 2) + oTempSignature.SignTime.Substring(0, 4) +" " +
                                     oTempSignature.DeviceSerialNumber);
                                streamWriter.Close();
                                streamWriter.Dispose();
                            }
                            lstCorrect.Add(strTempFile);
                        }
                    }
                    // When BackupPosition2 is set and exists, each updated _b file is copied there
                    // under its last three path parts (number\date\file), overwriting any existing
                    // copy.
                    if (SysParam.BackupPosition2.Length > 0)
                    {
                        string strTempPostion = SysParam.BackupPosition2;
                        if (Directory.Exists(strTempPostion))
                        {
                            if (lstCorrect.Count > 0)
                            {
                                foreach (string file in lstCorrect)
                                {
                                    string strFile = file;
                                    string[] aStrings = strFile.Split(new char[] { '\\' });
                                    if (strTempPostion.Trim().Substring(strTempPostion.Length - 1, 1) == "\\")
                                        File.Copy(strFile, strTempPostion.Trim() + aStrings[aStrings.Length - 3] + "\\" + aStrings[aStrings.Length - 2] + "\\" + aStrings[aStrings.Length - 1], true);
                                    else
                                        File.Copy(strFile, strTempPostion.Trim() + "\\" + aStrings[aStrings.Length - 3] + "\\" + aStrings[aStrings.Length - 2] + "\\" + aStrings[aStrings.Length - 1], true);
                                }
                            }
                        }
                    }

                    // The device number is recorded once in SysParam.gRefeedFmu.
                    if(!SysParam.gRefeedFmu.ContainsKey(sCurrentFmuNo) )
                        SysParam.gRefeedFmu.Add(sCurrentFmuNo, "Refeed");

                    // "RR" is thrown even after a complete refeed. SDNP_SEND_REQUEST passes it on
                    // to the catch block of SDNP_REQUEST.
                    throw new Exception("RR");
                }
            }
            // Reached when no refeed runs; a non-empty code from field 0 becomes the exception
            // message.
            string strError = SysFun.GetErrorCode(aString[0]);
            if (!string.IsNullOrEmpty(strError))
            {
                throw new Exception(strError);
            }
            return true;
        }
        /// <summary>
        /// 取得帧序号
        /// </summary>
        /// <returns></returns>
        private int Fetch_FSN()
        {
            // Advances the shared counter and returns the new value, which callers here ignore.
            // Fetch_FrameSequenceNumber keeps only the low 16 bits, so 65536 goes out as 0.
            int iFSNNumber = SysFun.FSNNumber + 1;
            SysFun.FSNNumber = iFSNNumber;
            return iFSNNumber;
        }
        /// <summary>
        /// 检验并返回客户机发出的数据信息
        /// </summary>
        /// <param name="aReceive">Data set</param>
        /// <param name="sReceptionString">Operating data valid</param>
        /// <returns></returns>
        private bool Check_ReceivedDataValid(byte[] aSend, byte[] aReceive, ref byte[] receiveDataByte)
        {
            // Accepts a reply of 12 to 512 bytes whose payload checksum matches header bytes 8 and
            // 9, whose first two bytes are the pair Fetch_FrameID gives for false, and whose byte
            // 4 is neither 0x10 nor 0x13. Any of these failing returns false, so the caller may
            // retry. A sequence number in bytes 2 and 3 that differs from the sent frame throws
            // "REST" instead.
            if (aReceive.Length < 12)  //判断接收数据长度是否小于12
                return false;
            if (aReceive.Length > 512)  //判断接收数据长度是否大于512
                return false;
            byte[] HeadByte = new byte[12];
            byte[] ByteArr = null;
            // The payload is everything after the header. With exactly 12 bytes, ByteArr stays
            // null, receiveDataByte is left as the caller passed it, and the checksum compared is
            // that of an empty payload.
            if (aReceive.Length > 12)
                ByteArr = new byte[aReceive.Length - 12];
            for (int i = 0; i < 12; i++)   //拾取头部分数
            {
                HeadByte[i] = aReceive[i];
            }
            if (aReceive.Length > 12)  //拾取具体的数据部分数
            {
                for (int i = 12; i < aReceive.Length; i++)
                {
                    ByteArr[i - 12] = aReceive[i];
                }
                receiveDataByte = ByteArr;
            }
            byte[] xcs = Fetch_DataCheckSum(ByteArr);
            if (xcs[0] != HeadByte[8] || xcs[1] != HeadByte[9])   //数据部分校验和不正确
            {
                return false;
            }
            if (HeadByte[0] != 0x2D || HeadByte[1] != 0x7A)   //帧标识,方向位为：硬件驱动程序方->PC客户机
            {
                return false;
            }
            if (aSend[2] != aReceive[2] || aSend[3] != aReceive[3])  // 帧ID序号与发送数据不一致
            {
                throw new Exception("REST");
            }
            //数据返回的标志出错
            if (HeadByte[4] == 0x10 || HeadByte[4] == 0x13)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 取得帧标识符
        /// </summary>
        /// <param name="bHostToDevice">TRUE:PC客户机->硬件驱动程序方  FALSE:硬件驱动程序方-->PC客户机</param>
        /// <returns></returns>
        private byte[] Fetch_FrameID(bool bHostToDevice)
        {
            // Returns the pair placed at the start of outgoing frames when the argument is true,
            // and the pair expected at the start of replies when it is false.
            byte[] FrameID = null;
            if (bHostToDevice)
            {
                FrameID = new byte[2] { 0x8F, 0xE1 };
            }
            else
            {
                FrameID = new byte[2] { 0x2D, 0x7A };
            }
            return FrameID;
        }
        /// <summary>
        /// 取得帧序号
        /// </summary>
        /// <param name="iNumber">帧序号</param>
        /// <returns></returns>
        private byte[] Fetch_FrameSequenceNumber(int iNumber)
        {
            // Writes the low 16 bits of the number, low byte first: 101 is 0x0065 and gives {
            // 0x65, 0x00 }.
            string sHexFSN = "0000" + Conversion.Hex(iNumber);
            sHexFSN = sHexFSN.Substring(sHexFSN.Length - 4, 4);
            string sBytel = sHexFSN.Substring(0, 2);
            string sByteh = sHexFSN.Substring(2, 2);
            byte[] FrameSequenceNumber = new byte[2] { (byte)Convert.ToInt32(sByteh, 16), (byte)Convert.ToInt32(sBytel, 16) };
            return FrameSequenceNumber;
        }
        /// <summary>
        /// 取得主机命令控制
        /// </summary>
        /// <param name="iStatus">0-Uery Synchro Command  1-Reset Command  2-Data Transmission Command</param>
        /// <returns></returns>
        private byte[] Fetch_HostToDeviceCommand(int iStatus)
        {
            // Gives the control codes for query (0), sync (1) and data transfer (2), as the
            // callers use them. Any other status returns null, which Fetc_SendHeaderInfo cannot
            // index.
            byte[] HostToDeviceCommand = null;
            switch (iStatus)
            {
                case 0:
                    HostToDeviceCommand = new byte[2] { 0x0, 0x0 };
                    break;
                case 1:
                    HostToDeviceCommand = new byte[2] { 0x11, 0x0 };
                    break;
                case 2:
                    HostToDeviceCommand = new byte[2] { 0x21, 0x0 };
                    break;
            }
            return HostToDeviceCommand;
        }
        /// <summary>
        /// 取得传输的字节数
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        private byte[] Fetch_DataLen(byte[] dataArray)
        {
            // Writes the payload length in two bytes, low byte first. Null counts as 0, and a
            // 3-byte payload gives { 0x03, 0x00 }.
            int temp = dataArray == null ? 0 : dataArray.Length;
            string sHexBytes = "0000" + Conversion.Hex(temp);
            sHexBytes = sHexBytes.Substring(sHexBytes.Length - 4, 4);
            string sBytel = sHexBytes.Substring(0, 2);
            string sByteh = sHexBytes.Substring(2, 2);
            byte[] DataLen = new byte[2] { (byte)Convert.ToInt32(sByteh, 16), (byte)Convert.ToInt32(sBytel, 16) };
            return DataLen;
        }
        /// <summary>
        /// 取得校验和
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        private byte[] Fetch_DataCheckSum(byte[] dataArray)
        {
            //按字节累加
            int isum = 0;
            // Adds all bytes plus 0xAA55, keeps the low 16 bits and writes them low byte first.
            // For the payload 'h' (104) the sum is 0xAABD, giving { 0xBD, 0xAA }. An empty or null
            // payload gives { 0x55, 0xAA }.
            if (dataArray != null)
            {
                for (int i = 0; i < dataArray.Length; i++)
                {
                    isum += dataArray[i];
                }
            }
            isum += Convert.ToInt32("0xAA55", 16);
            //转化为16进制字符串
            string shex = "0000" + Conversion.Hex(isum);
            shex = shex.Substring(shex.Length - 4, 4);
            //低位和高位转换
            string sbit1 = shex.Substring(0, 2);
            string sbit2 = shex.Substring(2, 2);
            byte[] DataCheckSum = new byte[2] { (byte)Convert.ToInt32(sbit2, 16), (byte)Convert.ToInt32(sbit1, 16) };
            return DataCheckSum;
        }
        /// <summary>
        /// Builds the 12-byte frame header. Bytes 0 to 9 hold the identifier, sequence number,
        /// control code, payload length and payload checksum, and bytes 10 and 11 hold a checksum
        /// of those ten bytes. The payload itself is not included: SDNP_SEND_REQUEST appends it,
        /// and the query and sync frames have none.
        /// </summary>
        private byte[] Fetc_SendHeaderInfo(int iStatus, int iNumber, byte[] dataArray)
        {
            byte[] HeaderInfo = new byte[12];
            //取得帧标识符
            byte[] Temp = Fetch_FrameID(true);
            HeaderInfo[0] = Temp[0];
            HeaderInfo[1] = Temp[1];
            //取得帧序号
            Temp = Fetch_FrameSequenceNumber(iNumber);
            HeaderInfo[2] = Temp[0];
            HeaderInfo[3] = Temp[1];
            //取得主机命令控制
            Temp = Fetch_HostToDeviceCommand(iStatus);
            HeaderInfo[4] = Temp[0];
            HeaderInfo[5] = Temp[1];
            //取得传输的字节数
            Temp = Fetch_DataLen(dataArray);
            HeaderInfo[6] = Temp[0];
            HeaderInfo[7] = Temp[1];
            //取得校验和
            Temp = Fetch_DataCheckSum(dataArray);
            HeaderInfo[8] = Temp[0];
            HeaderInfo[9] = Temp[1];
            byte[] Data = new byte[10];
            for (int i = 0; i < 10; i++)
            {
                Data[i] = HeaderInfo[i];
            }
            //取得校验和
            Temp = Fetch_DataCheckSum(Data);
            HeaderInfo[10] = Temp[0];
            HeaderInfo[11] = Temp[1];
            return HeaderInfo;
        }
        #endregion
    }
}
