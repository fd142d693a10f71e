/*
 * Sends a list of text lines to a receipt printer over a serial port or a TCP connection, chosen
 * by the POS PrinterType. Print opens the connection and passes it as a plain object to
 * PrintContext. PrintContext writes the initial byte sequence, then each line with a CR LF ending,
 * then the cut sequence when CutPaper is set. The helpers write to a SerialPort directly and to
 * any other object through a reflected Write(byte[], int, int) call, which NetworkStream provides
 * for the network path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.IO;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;


namespace LorvaTia
{
    public class PosPrinter
    {
        public static void Print(POS myPrinter, List<string> aList)
        {
            object sp = null; 
            // The comparison ignores case, so "com" or "Com" also selects the serial path. Every
            // other value is treated as network, with PrinterPort as an IP address and
            // PrinterBaute as the TCP port.
            if (myPrinter.PrinterType.ToUpper() == "COM")
            {
                try
                {
                    // PrinterBaute is parsed as the baud rate here. Any failure in parsing,
                    // creating or opening the port is rethrown as one localized message that names
                    // the port.
                    sp = new SerialPort(myPrinter.PrinterPort, int.Parse(myPrinter.PrinterBaute), Parity.None, 8, StopBits.One);
                    ((SerialPort)sp).Open();
                    ((SerialPort)sp).ReadTimeout = 500;
                }
                catch
                {
                    throw new Exception("(" + myPrinter.PrinterPort + ")," + mylanguage.GetString("SerialPortcan'topen."));
                }
                // The finally block closes and disposes the port even when a write throws.
                try
                {
                    PrintContext(sp, aList, myPrinter);
                }
                finally
                {
                    ((SerialPort)sp).Close();
                    ((SerialPort)sp).Dispose();
                }
              
            }
            else
            {
              
                IPAddress addr = IPAddress.Parse(myPrinter.PrinterPort);
                IPEndPoint ie = new IPEndPoint(addr, int.Parse(myPrinter.PrinterBaute));
                using (Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    IAsyncResult connectResult = sock.BeginConnect(ie, null, null);
                    // Waits at most 1000 ms for the connection. On timeout, a localized exception
                    // leaves the using block, which disposes the socket.
                    bool connected = connectResult.AsyncWaitHandle.WaitOne(1000, true);
                    if (!connected)
                    {
                       throw new Exception( mylanguage.GetString("Networkconnectfailure"));
                       
                    }

                    try
                    {
                        sp = new NetworkStream(sock);
                    }
                    catch
                    {
                        throw new Exception(mylanguage.GetString("Networkinitfailure"));
                    }

                    PrintContext(sp, aList,myPrinter);
                    ((NetworkStream)sp).Flush();
                    ((NetworkStream)sp).Close();
                }
            }
           
            if (sp !=null)
            { 
       
               sp = null;
            }
          
        }

        private static void PrintContext(object sp,List<string> aList, POS myPrinter)
        {
            // Characters 13 and 10 give a CR LF line ending.
            string endline = ((char)13).ToString() + ((char)10).ToString();

            SetInitFont(sp);

            foreach (string LineStr in aList)
            {

                Write(sp, LineStr + endline);
            }

            if (myPrinter.CutPaper)
            {
                CutPaper(sp);
            }
        }

        private static void CutPaper(Object sp)
        {
          


            byte[] _prnCut = { 0x1b, 0x4A, 0x82,
                                (byte)27, (byte)255, (byte)13,(byte)10,
                               0x1D, 0x56, 0x31 };

            // The type name is compared as a string, so only an exact SerialPort takes the direct
            // call.
            if (sp.GetType().ToString() == "System.IO.Ports.SerialPort")
            {
                  ((SerialPort)sp).Write(_prnCut, 0, _prnCut.Length); 
            }
            else
            {
                MethodInfo method = sp.GetType().GetMethod("Write", new Type[] { typeof(byte[]), typeof(int), typeof(int) });
                method.Invoke(sp, new object[] { _prnCut, 0, _prnCut.Length });
            }
        }

        private static void Write(Object sp, string ctrl)
        {
 
            // Text is converted with the system default code page, so the bytes sent depend on the
            // machine's regional settings.
            Encoding e = System.Text.Encoding.Default;

 
            if (sp.GetType().ToString() == "System.IO.Ports.SerialPort")
                 ((SerialPort)sp).Write(e.GetBytes(ctrl), 0, e.GetBytes(ctrl).Length); 
            else
            {
                MethodInfo method = sp.GetType().GetMethod("Write", new Type[] { typeof(byte[]), typeof(int), typeof(int) });
                method.Invoke(sp, new object[] { e.GetBytes(ctrl), 0, e.GetBytes(ctrl).Length });
            }

        }

        //设置字体
        private static void SetInitFont(Object sp)
        {
            byte[] _prnInit = { 0x1b, 0x21, 0x00 };
            Encoding aa = System.Text.Encoding.Default;

             if (sp.GetType().ToString() == "System.IO.Ports.SerialPort" )
                ((SerialPort)sp).Write(_prnInit, 0, _prnInit.Length);  
             else
            {
                MethodInfo method = sp.GetType().GetMethod("Write", new Type[] { typeof(byte[]), typeof(int), typeof(int) });
                method.Invoke(sp, new object[] { _prnInit, 0, _prnInit.Length });
            }
        }

    }
}
