using System;

namespace LorvaTia
{
    /// <summary>
    /// Mycom is the class representing a communications port access component.
    /// It allows you to access communications ports like COM1 and
    /// COM2 directly through Write and Blocking Read function.  It also supports
    /// setting the port configuration and a read timeout.
    /// </summary>
    public class Mycom
    {
        /* API-defined constants*/
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const int OPEN_EXISTING = 3;
        private const int INVALID_HANDLE_VALUE = -1;

        public int PortNum; // Communications Port Number
        public int BaudRate;
        public byte ByteSize;
        public byte Parity;
        public byte StopBits;
        public int ReadTimeout; //milliseconds

        public Mycom() { }

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        int CreateFile(string lpFileName,
                       uint dwDesiredAccess,
                       int dwShareMode,
                       int lpSecurityAttributes,
                       int dwCreationDisposition,
                       int dwFlagsAndAttributes,
                       int hTemplateFile);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool GetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool GetCommState(int hFile, ref DCB lpDCB);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool SetCommState(int hFile, ref DCB lpDCB);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool SetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool ReadFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref OVERLAPPED lpOverlapped);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref OVERLAPPED lpOverlapped);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern
        bool CloseHandle(int hObject);

        /// <summary>
        /// -1 marks a closed port; Read and Write throw while it holds this value.
        /// </summary>
        private int hComm = INVALID_HANDLE_VALUE;

        public bool Opened = false;

        /// <summary>
        /// Opens a COM port.
        /// </summary>
        public void Open()
        {
            // An instance that is already open keeps its handle.
            if (hComm != INVALID_HANDLE_VALUE)
            {
                return;
            }
            DCB dcb = new DCB();
            COMMTIMEOUTS CommTimeOuts = new COMMTIMEOUTS();

            // The share mode of 0 asks Windows for exclusive access, so an Open of a port that
            // another instance or process holds gets INVALID_HANDLE_VALUE and throws.
            hComm = CreateFile("COM" + PortNum.ToString(),
                        GENERIC_READ | GENERIC_WRITE,
                        0,    // comm devices must be opened w/exclusive-access 
                        0,    // no security attributes 
                        OPEN_EXISTING, // comm devices must use OPEN_EXISTING 
                        0,    // not overlapped I/O 
                        0     // hTemplate must be NULL for comm devices 
                        );

            if (hComm == INVALID_HANDLE_VALUE) //#define INVALID_HANDLE_VALUE -1
            {
                // Handle Error.
                throw new ApplicationException("Comm Port Can Not Be Opened");
            }

            //Configure Read Timeout
            GetCommTimeouts(hComm, ref CommTimeOuts);
            // ReadIntervalTimeout is left as the driver reported it; with both multipliers at 0, a
            // Read waits at most ReadTimeout milliseconds in total, whatever NumBytes is.
            CommTimeOuts.ReadTotalTimeoutConstant = ReadTimeout;
            CommTimeOuts.ReadTotalTimeoutMultiplier = 0;
            // Write multiplier and constant of 0 turn off write timeouts, so Write blocks until
            // the driver has taken every byte.
            CommTimeOuts.WriteTotalTimeoutMultiplier = 0;
            CommTimeOuts.WriteTotalTimeoutConstant = 0;
            // A port whose driver rejects the timeouts or the settings is closed again and throws.
            if (!SetCommTimeouts(hComm, ref CommTimeOuts))
            {
                Close();
                throw new ApplicationException("Comm Port Can Not Be Configured");
            }

            // DCBlength must hold the struct size before GetCommState, or the call may reject the
            // struct.
            dcb.DCBlength = System.Runtime.InteropServices.Marshal.SizeOf(dcb);
            // Reading the current state first keeps the flow control and special characters the
            // driver already has; only the four fields below are replaced.
            GetCommState(hComm, ref dcb);
            dcb.BaudRate = BaudRate;
            dcb.Parity = Parity;
            dcb.ByteSize = ByteSize;
            dcb.StopBits = StopBits;
            if (!SetCommState(hComm, ref dcb))
            {
                Close();
                throw new ApplicationException("Comm Port Can Not Be Configured");
            }
            Opened = true;
        }

        /// <summary>
        /// Closes the COM port.
        /// </summary>
        public void Close()
        {
            // Calling Close twice, or before Open, does nothing.
            if (hComm != INVALID_HANDLE_VALUE)
            {
                CloseHandle(hComm);
                hComm = INVALID_HANDLE_VALUE;
                Opened = false;
            }
        }

        /// <summary>
        /// Reads up to NumBytes bytes from the COM port, using the set ReadTimeout value.
        /// </summary>
        public byte[] Read(int NumBytes)
        {
            byte[] InBuff = new byte[NumBytes];
            byte[] RetBuff;

            if (hComm != INVALID_HANDLE_VALUE)
            {
                int nBytesRead = 0;
                OVERLAPPED Overlapped = new OVERLAPPED();

                // The read ends early on timeout, so nBytesRead can be anything from 0 to
                // NumBytes; a result of 0 bytes means nothing arrived in time. A failed read
                // (a removed device, an I/O error) throws.
                if (!ReadFile(hComm, InBuff, NumBytes, ref nBytesRead, ref Overlapped))
                {
                    throw new ApplicationException("Comm Port Read Error");
                }

                // The result is trimmed to the bytes actually read; for example NumBytes 64 with
                // 10 bytes received gives a 10-byte array.
                RetBuff = new byte[nBytesRead];
                Array.Copy(InBuff, RetBuff, nBytesRead);
            }
            else
            {
                throw new ApplicationException("Comm Port Not Open");
            }
            return (RetBuff);
        }

        /// <summary>
        /// Writes bytes to the comm port.
        /// </summary>
        /// <param name="WriteBytes">
        /// Byte array to write
        /// </param>
        /// <returns>
        /// Number of bytes written
        /// </returns>
        public int Write(byte[] WriteBytes)
        {
            int nBytesWritten = 0;

            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED Overlapped = new OVERLAPPED();
                // A null WriteBytes throws NullReferenceException on Length before any bytes are
                // sent.
                WriteFile(hComm, WriteBytes, WriteBytes.Length, ref nBytesWritten, ref Overlapped);
            }
            else
            {
                throw new ApplicationException("Comm Port Not Open");
            }
            return (nBytesWritten);
        }

        /// <summary>
        /// Field order must match the Win32 COMMTIMEOUTS exactly, since it is passed by reference
        /// to kernel32.
        /// </summary>
        private struct COMMTIMEOUTS
        {
            public int ReadIntervalTimeout; /* Maximum time between read chars. */
            public int ReadTotalTimeoutMultiplier; /* Multiplier of characters.	*/
            public int ReadTotalTimeoutConstant; /* Constant in milliseconds.	*/
            public int WriteTotalTimeoutMultiplier; /* Multiplier of characters.	*/
            public int WriteTotalTimeoutConstant; /* Constant in milliseconds.	*/
        } // COMMTIMEOUTS;

        /// <summary>
        /// Field order and sizes must match the Win32 DCB, which packs its f-flags into one 32-bit
        /// bitfield; the chars are marshalled as single ANSI bytes.
        /// </summary>
        private struct DCB
        {
            public int DCBlength; /* sizeof(DCB)				*/
            public int BaudRate; /* Baudrate at which running	*/
            public int Flags; /* fBinary, fParity, fOutxCtsFlow, fOutxDsrFlow, fDtrControl (2 bits),
                                 fDsrSensitivity, fTXContinueOnXoff, fOutX, fInX, fErrorChar, fNull,
                                 fRtsControl (2 bits), fAbortOnError, fDummy2 (17 bits) */
            public ushort wReserved; /* Not currently used		*/
            public ushort XonLim; /* Transmit X-ON threshold	*/
            public ushort XoffLim; /* Transmit X-OFF threshold	*/
            public byte ByteSize; /* Number of bits/byte, 4-8	*/
            public byte Parity; /* 0-4=None,Odd,Even,Mark,Space	*/
            public byte StopBits; /* 0,1,2 = 1, 1.5, 2		*/
            public char XonChar; /* Tx and Rx X-ON character	*/
            public char XoffChar; /* Tx and Rx X-OFF character	*/
            public char ErrorChar; /* Error replacement char	*/
            public char EofChar; /* End of Input character	*/
            public char EvtChar; /* Received Event character	*/
            public ushort wReserved1; /* Fill for now.		*/
        } // DCB;         

        /// <summary>
        /// Passed zeroed only because the port is opened without overlapped I/O; the fields are
        /// never read.
        /// </summary>
        private struct OVERLAPPED
        {
            public int Internal;
            public int InternalHigh;
            public int Offset;
            public int OffsetHigh;
            public int hEvent;
        }
    }
}
