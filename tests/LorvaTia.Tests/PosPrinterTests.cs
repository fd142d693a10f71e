/*
 * Captures the bytes PosPrinter sends to a network printer. It points a POS at a loopback
 * TcpListener and reads until the printer side closes. One test compares the exact bytes with and
 * without CutPaper. The other aims at a port that was just released and expects Print to throw.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace LorvaTia.Tests
{
    public class PosPrinterTests
    {
        /// <summary>
        /// Prints through PosPrinter to a network printer that listens on 127.0.0.1 and returns
        /// the bytes that arrived.
        /// </summary>
        private static byte[] PrintToListener(bool cutPaper, List<string> lines)
        {
            // Port 0 lets the OS choose a free port; it is read back from LocalEndpoint and passed
            // to PosPrinter as PrinterBaute, with the host in PrinterPort.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // Accept runs on a worker started before Print. CopyTo returns only once
                // PosPrinter closes its side, so the result holds the whole job.
                Task<byte[]> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (MemoryStream all = new MemoryStream())
                    {
                        client.GetStream().CopyTo(all);
                        return all.ToArray();
                    }
                });
                POS pos = new POS
                {
                    PrinterType = "NETWORK",
                    PrinterName = "NETWORK",
                    PrinterPort = "127.0.0.1",
                    PrinterBaute = ((IPEndPoint)listener.LocalEndpoint).Port.ToString(),
                    CutPaper = cutPaper
                };
                PosPrinter.Print(pos, lines);
                Assert.True(received.Wait(5000));
                return received.Result;
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void LinesReachTheNetworkPrinterAfterTheInitBytesWithTheCutOnlyWhenAsked()
        {
            byte[] init = { 0x1b, 0x21, 0x00 };
            // Each line is sent as its text plus CRLF in Encoding.Default, right after the three
            // init bytes.
            byte[] text = System.Text.Encoding.Default.GetBytes("INVOICE 1\r\nTOTAL 10.00\r\n");
            byte[] cut = { 0x1b, 0x4A, 0x82, 27, 255, 13, 10, 0x1D, 0x56, 0x31 };
            List<byte> plain = new List<byte>(init);
            plain.AddRange(text);

            Assert.Equal(plain.ToArray(), PrintToListener(false, new List<string> { "INVOICE 1", "TOTAL 10.00" }));

            // With CutPaper set, the same bytes arrive with the cut sequence appended at the very
            // end.
            plain.AddRange(cut);
            Assert.Equal(plain.ToArray(), PrintToListener(true, new List<string> { "INVOICE 1", "TOTAL 10.00" }));
        }

        [Fact]
        public void AnUnreachablePrinterIsReportedAsAConnectFailure()
        {
            // Starting and stopping a listener leaves a port nobody listens on, so PosPrinter's
            // connect fails.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string port = ((IPEndPoint)closed.LocalEndpoint).Port.ToString();
            closed.Stop();
            POS pos = new POS { PrinterType = "NETWORK", PrinterPort = "127.0.0.1", PrinterBaute = port };
            Assert.ThrowsAny<System.Exception>(() => PosPrinter.Print(pos, new List<string> { "x" }));
        }
    }
}
