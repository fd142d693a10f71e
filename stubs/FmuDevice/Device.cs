// Stand-in for the fiscal signature device (ESD) that LorvaTia's FmuPrinter talks to over UDP.
// No such device exists here. This program listens on 127.0.0.1:<port> (24222 by default, the
// port FmuPrinter uses; a test may give another loopback address), answers the query, sync and data frames as FmuPrinter builds them, and
// keeps its own state in memory: the clock, the six header lines, the signature counters, every
// signature and closure it made, and the log of the reports it printed. Nothing is printed.
// Start: mono FmuDevice.exe [port]   (runs until killed)
//
// Frames (as FmuPrinter.Fetc_SendHeaderInfo and Check_ReceivedDataValid): 12-byte header, then
// the payload. Header: frame id (8F E1 from the host, 2D 7A from the device), sequence number,
// control (00 query, 11 sync, 21 data; the device echoes it), payload length, payload checksum
// (sum + 0xAA55), header checksum over bytes 0-9; numbers low byte first. The device echoes the
// sequence number; a sync sets the number it expects next, a data frame with another number is
// answered with the expected one (FmuPrinter then resets and syncs), and a resent frame gets the
// same reply again without being run twice.
//
// Replies are text fields separated by '/': 0 the error code ("00" for none, else the two-digit
// code of the mylanguage list: 01 wrong number of fields, 05 field check failed, 06 bad request,
// 0C date or time invalid, 0D no records, 0F no more header records, 10 block open, 11 block not
// open, 14 Z closure time limit, 15 Z closure not found, 18 daily limit, 1E no data, 1F signature
// does not exist), 1 the device status in hex (01 while a block is open; the refeed bit 08 only
// when a test sets Refeed, until the next Z closure), 2 the printer status in hex (always 00: no printer), then the data fields of each
// request:
//   ?      serial, date, time, last Z, progressive, daily, remaining daily, block open (0/1),
//          texts in the block, headers written, headers remaining, version, log entries,
//          1 when a closure was made that was never read back with 'R' (else 0)
//   a      serial, 0 (the close of a block carries no total and GST)
//   v      "FmuDevice", version
//   t      date ddMMyy, time HHmmss          T/ddMMyy/HHmmss (or HHmm) sets the clock
//   h      six font/text pairs, headers written, headers remaining
//   H/f1/t1/.../f6/t6 sets the headers (the text bytes are kept as sent)
//   {/0 or {/1 opens a block, @/text adds text to it, } closes it, ^ aborts it
//   }, ^, $ progressive, daily, date, time, signature, serial, Z number it belongs to
//          (the signature is the SHA-1 in hex of the block's text bytes; ^ and $/0 give the last
//          signature, $/N the one with progressive number N)
//   Z      last Z, progressive, daily, texts in the block, remaining daily
//   x/1/0  X report, x/2/0 Z report (closes the day: a new closure)
//   R/N    closure N (R/0 the last): progressive, daily, date, time, signature, serial, Z number
//          (the signature is the SHA-1 of "Z/date/time/daily/progressive/" and the day's signatures)
//   z/a/b  prints closures a to b, f/ddMMyy/ddMMyy those of the dates; nothing to return
//   n/a/b, m/ddMMyy/ddMMyy read those closures: after the reply, the text comes in packets of
//          16 header characters (request letter, 3-digit checksum, 8-digit packet number, 4-digit
//          count of packets still to come) and data, each acknowledged with "B" + checksum +
//          packet number; one line per closure: Z, date, time, daily, progressive, signature
//   Q/0    first and last log entry, Q/N entry N: date, time, Z, progressive, daily, report
//          letter (X, Z, z, f), then five counters the stand-in does not keep (0)
//   S      daily, next Z, date, time, serial, status, block open, progressive, texts in the block
//   F      printer test;  c/text  field 3 is the SHA-1 of serial and text
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace FmuDevice
{
    /// <summary>
    /// A plain stand-in for the fiscal signature device: serves FmuPrinter's UDP requests on
    /// 127.0.0.1:port from a background thread, with its answers computed from its own state.
    /// </summary>
    public class Device : IDisposable
    {
        private const int DailyLimit = 9999;
        private const int HeaderLimit = 50;
        private const int PacketSize = 400;

        private readonly UdpClient udp;
        private readonly string serial;
        private Thread thread;
        private volatile bool stopped;

        /// <summary>
        /// Set by a test: the device asks for a refeed (status bit 08) until its next Z closure.
        /// </summary>
        public bool Refeed;

        private int expectedFsn = -1;
        private int lastFsn = -1;
        private byte[] lastRequest;
        private byte[] lastReply;

        private TimeSpan clockOffset = TimeSpan.Zero;
        private readonly byte[][] header = new byte[12][];
        private int headerWritten;

        private int lastZ;
        private int progressive;
        private int daily;
        private DateTime dayOpened;
        private List<byte> block;
        private int blockCount;
        private readonly List<Record> signatures = new List<Record>();
        private readonly List<Record> closures = new List<Record>();
        private readonly HashSet<int> unread = new HashSet<int>();
        private readonly List<string[]> log = new List<string[]>();
        private readonly List<byte[]> packets = new List<byte[]>();

        /// <summary>
        /// One signature or one closure: its counters, time, signature and Z number.
        /// </summary>
        private class Record
        {
            public int Progressive;
            public int Daily;
            public DateTime Time;
            public string Sign;
            public int Z;
        }

        /// <summary>
        /// Binds 127.0.0.1:port, or another loopback address. The serial number is made from the
        /// port, e.g. FMU00024222.
        /// </summary>
        public Device(int port, string address = "127.0.0.1")
        {
            // Exclusive, so that a second stand-in on the same port fails instead of sharing it.
            this.udp = new UdpClient(AddressFamily.InterNetwork);
            this.udp.Client.ExclusiveAddressUse = true;
            this.udp.Client.Bind(new IPEndPoint(IPAddress.Parse(address), port));
            this.udp.Client.ReceiveTimeout = 200;
            this.serial = "FMU" + port.ToString("00000000");
            // Until headers are set, each font is "0" and each text empty.
            for (int i = 0; i < this.header.Length; i++)
            {
                this.header[i] = i % 2 == 0 ? new byte[] { (byte)'0' } : new byte[0];
            }
        }

        /// <summary>
        /// Runs the stand-in until it is killed. Optional argument: the port (default 24222).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 24222;
            Device device = new Device(port);
            device.Start();
            Console.WriteLine("FmuDevice listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves requests on a background thread.
        /// </summary>
        public void Start()
        {
            this.thread = new Thread(this.Serve);
            this.thread.IsBackground = true;
            this.thread.Start();
        }

        /// <summary>
        /// Stops serving and frees the port.
        /// </summary>
        public void Dispose()
        {
            this.stopped = true;
            if (this.thread != null)
            {
                this.thread.Join();
            }
            this.udp.Close();
        }

        private void Serve()
        {
            while (!this.stopped)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = this.udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue;
                }
                if (data.Length >= 12 && data[0] == 0x8F && data[1] == 0xE1)
                {
                    this.Frame(data, remote);
                }
                else if (data.Length >= 12 && data[0] == (byte)'B')
                {
                    // Acknowledgement of a data packet: the next one follows.
                    int number;
                    if (int.TryParse(Encoding.ASCII.GetString(data, 4, 8), out number) && number < this.packets.Count)
                    {
                        this.Send(this.packets[number], remote);
                    }
                }
            }
        }

        private void Frame(byte[] data, IPEndPoint remote)
        {
            int length = data[6] | (data[7] << 8);
            if (data.Length != 12 + length)
            {
                return;
            }
            byte[] payload = new byte[length];
            Array.Copy(data, 12, payload, 0, length);
            byte[] head = new byte[10];
            Array.Copy(data, head, 10);
            int sum = Device.CheckSum(payload);
            int headSum = Device.CheckSum(head);
            if (data[8] != (sum & 0xFF) || data[9] != (sum >> 8) || data[10] != (headSum & 0xFF) || data[11] != (headSum >> 8))
            {
                return;
            }
            int fsn = data[2] | (data[3] << 8);
            byte control = data[4];
            if (control == 0x00)
            {
                this.Send(Device.Build(fsn, control, new byte[0]), remote);
            }
            else if (control == 0x11)
            {
                this.expectedFsn = (fsn + 1) & 0xFFFF;
                this.lastFsn = -1;
                this.Send(Device.Build(fsn, control, new byte[0]), remote);
            }
            else if (control == 0x21)
            {
                if (fsn == this.lastFsn && Device.Same(payload, this.lastRequest))
                {
                    this.Send(this.lastReply, remote);
                }
                else if (this.expectedFsn >= 0 && fsn != this.expectedFsn)
                {
                    this.Send(Device.Build(this.expectedFsn, control, new byte[0]), remote);
                }
                else
                {
                    this.packets.Clear();
                    byte[] reply = Device.Build(fsn, control, this.Execute(payload));
                    this.lastFsn = fsn;
                    this.lastRequest = payload;
                    this.lastReply = reply;
                    this.expectedFsn = (fsn + 1) & 0xFFFF;
                    this.Send(reply, remote);
                    if (this.packets.Count > 0)
                    {
                        this.Send(this.packets[0], remote);
                    }
                }
            }
        }

        private void Send(byte[] data, IPEndPoint remote)
        {
            this.udp.Send(data, data.Length, remote);
        }

        /// <summary>
        /// Runs one request and returns the reply payload.
        /// </summary>
        private byte[] Execute(byte[] payload)
        {
            if (payload.Length == 0)
            {
                return this.Error("06");
            }
            char command = (char)payload[0];
            byte[] argBytes = new byte[payload.Length > 2 ? payload.Length - 2 : 0];
            Array.Copy(payload, payload.Length - argBytes.Length, argBytes, 0, argBytes.Length);
            string args = Encoding.ASCII.GetString(argBytes);
            string[] fields = args.Split('/');
            DateTime now = this.Now();
            switch (command)
            {
                case '?':
                    return this.Ok(this.serial, Device.Date(now), Device.Time(now), this.lastZ, this.progressive,
                        this.daily, DailyLimit - this.daily, this.block != null ? 1 : 0, this.blockCount,
                        this.headerWritten, HeaderLimit - this.headerWritten, Device.Version(), this.log.Count,
                        this.unread.Count > 0 ? 1 : 0);
                case 'a':
                    return this.Ok(this.serial, 0);
                case 'v':
                    return this.Ok("FmuDevice", Device.Version());
                case 't':
                    return this.Ok(Device.Date(now), Device.Time(now));
                case 'T':
                    {
                        if (this.block != null)
                        {
                            return this.Error("10");
                        }
                        DateTime set;
                        if (!DateTime.TryParseExact(args.Replace("/", ""), new string[] { "ddMMyyHHmmss", "ddMMyyHHmm" },
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out set))
                        {
                            return this.Error("0C");
                        }
                        this.clockOffset = set - DateTime.Now;
                        return this.Ok();
                    }
                case 'h':
                    {
                        List<object> values = new List<object>(this.header);
                        values.Add(this.headerWritten);
                        values.Add(HeaderLimit - this.headerWritten);
                        return this.Ok(values.ToArray());
                    }
                case 'H':
                    {
                        List<byte[]> parts = Device.Split(argBytes);
                        if (parts.Count != 12)
                        {
                            return this.Error("01");
                        }
                        if (this.block != null)
                        {
                            return this.Error("10");
                        }
                        if (this.headerWritten >= HeaderLimit)
                        {
                            return this.Error("0F");
                        }
                        parts.CopyTo(this.header);
                        this.headerWritten++;
                        return this.Ok();
                    }
                case '{':
                    if (this.block != null)
                    {
                        return this.Error("10");
                    }
                    if (this.daily >= DailyLimit)
                    {
                        return this.Error("18");
                    }
                    if (this.daily > 0 && now - this.dayOpened >= TimeSpan.FromHours(24))
                    {
                        return this.Error("14");
                    }
                    this.block = new List<byte>();
                    this.blockCount = 0;
                    return this.Ok();
                case '@':
                    if (this.block == null)
                    {
                        return this.Error("11");
                    }
                    this.block.AddRange(argBytes);
                    this.blockCount++;
                    return this.Ok();
                case '}':
                    {
                        if (this.block == null)
                        {
                            return this.Error("11");
                        }
                        if (this.block.Count == 0)
                        {
                            return this.Error("1E");
                        }
                        if (this.daily == 0)
                        {
                            this.dayOpened = now;
                        }
                        this.progressive++;
                        this.daily++;
                        Record signature = new Record { Progressive = this.progressive, Daily = this.daily, Time = now, Sign = Device.Sha1(this.block.ToArray()), Z = this.lastZ + 1 };
                        this.signatures.Add(signature);
                        this.block = null;
                        this.blockCount = 0;
                        return this.Signature(signature);
                    }
                case '^':
                    if (this.block == null)
                    {
                        return this.Error("11");
                    }
                    this.block = null;
                    this.blockCount = 0;
                    return this.Signature(this.signatures.Count > 0 ? this.signatures[this.signatures.Count - 1]
                        : new Record { Time = now, Sign = "", Z = this.lastZ + 1 });
                case '$':
                    {
                        Record signature = this.Find(this.signatures, fields[0], r => r.Progressive);
                        return signature == null ? this.Error("1F") : this.Signature(signature);
                    }
                case 'Z':
                    return this.Ok(this.lastZ, this.progressive, this.daily, this.blockCount, DailyLimit - this.daily);
                case 'R':
                    {
                        Record closure = this.Find(this.closures, fields[0], r => r.Z);
                        if (closure == null)
                        {
                            return this.Error("15");
                        }
                        this.unread.Remove(closure.Z);
                        return this.Signature(closure);
                    }
                case 'x':
                    if (this.block != null)
                    {
                        return this.Error("10");
                    }
                    if (fields[0] == "1")
                    {
                        this.Log('X', now);
                        return this.Ok();
                    }
                    if (fields[0] == "2")
                    {
                        this.Close(now);
                        this.Log('Z', now);
                        return this.Ok();
                    }
                    return this.Error("05");
                case 'z':
                case 'f':
                case 'n':
                case 'm':
                    {
                        List<Record> range = this.Range(command == 'z' || command == 'n', fields);
                        if (range == null)
                        {
                            return this.Error("05");
                        }
                        if (range.Count == 0)
                        {
                            return this.Error("0D");
                        }
                        if (command == 'z' || command == 'f')
                        {
                            this.Log(command, now);
                        }
                        else
                        {
                            this.Packets(command, range);
                        }
                        return this.Ok();
                    }
                case 'Q':
                    {
                        int index;
                        if (!int.TryParse(fields[0], out index) || index < 0)
                        {
                            return this.Error("05");
                        }
                        if (index == 0)
                        {
                            return this.Ok(1, this.log.Count);
                        }
                        if (index > this.log.Count)
                        {
                            return this.Error("0D");
                        }
                        return this.Ok(this.log[index - 1]);
                    }
                case 'S':
                    return this.Ok(this.daily, this.lastZ + 1, Device.Date(now), Device.Time(now), this.serial,
                        this.Status(), this.block != null ? 1 : 0, this.progressive, this.blockCount);
                case 'F':
                    if (this.block != null)
                    {
                        return this.Error("10");
                    }
                    return this.Ok();
                case 'c':
                    return this.Ok(Device.Sha1(Encoding.ASCII.GetBytes(this.serial + args)));
                default:
                    return this.Error("06");
            }
        }

        /// <summary>
        /// Closes the day: a new closure whose signature covers the day's signatures.
        /// </summary>
        private void Close(DateTime now)
        {
            this.Refeed = false;
            this.lastZ++;
            StringBuilder text = new StringBuilder();
            text.Append(this.lastZ + "/" + Device.Date(now) + "/" + Device.Time(now) + "/" + this.daily + "/" + this.progressive + "/");
            foreach (Record signature in this.signatures)
            {
                if (signature.Z == this.lastZ)
                {
                    text.Append(signature.Sign);
                }
            }
            this.closures.Add(new Record { Progressive = this.progressive, Daily = this.daily, Time = now, Sign = Device.Sha1(Encoding.ASCII.GetBytes(text.ToString())), Z = this.lastZ });
            this.unread.Add(this.lastZ);
            this.daily = 0;
        }

        /// <summary>
        /// The closures of a Z-number range ("a/b") or a date range ("ddMMyy/ddMMyy"); null when
        /// the range cannot be read.
        /// </summary>
        private List<Record> Range(bool byNumber, string[] fields)
        {
            if (fields.Length < 2)
            {
                return null;
            }
            List<Record> range = new List<Record>();
            if (byNumber)
            {
                int from, to;
                if (!int.TryParse(fields[0], out from) || !int.TryParse(fields[1], out to))
                {
                    return null;
                }
                range = this.closures.FindAll(r => r.Z >= from && r.Z <= to);
            }
            else
            {
                DateTime from, to;
                if (!DateTime.TryParseExact(fields[0], "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
                    || !DateTime.TryParseExact(fields[1], "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out to))
                {
                    return null;
                }
                range = this.closures.FindAll(r => r.Time.Date >= from && r.Time.Date <= to);
            }
            return range;
        }

        /// <summary>
        /// Splits the text of the closures into the data packets of an 'n' or 'm' read.
        /// </summary>
        private void Packets(char command, List<Record> range)
        {
            StringBuilder text = new StringBuilder();
            foreach (Record closure in range)
            {
                text.Append(closure.Z.ToString("0000") + " " + Device.Date(closure.Time) + " " + Device.Time(closure.Time).Substring(0, 4) + " "
                    + closure.Daily.ToString("0000") + " " + closure.Progressive.ToString("00000000") + " " + closure.Sign + "\r\n");
            }
            string all = text.ToString();
            int count = (all.Length + PacketSize - 1) / PacketSize;
            for (int i = 0; i < count; i++)
            {
                string number = (i + 1).ToString("00000000");
                string data = all.Substring(i * PacketSize, Math.Min(PacketSize, all.Length - i * PacketSize));
                this.packets.Add(Encoding.ASCII.GetBytes(command + Device.ReadCheckSum(number) + number + (count - i - 1).ToString("0000") + data));
            }
        }

        private void Log(char report, DateTime now)
        {
            this.log.Add(new string[] { Device.Date(now), Device.Time(now), this.lastZ.ToString(), this.progressive.ToString(),
                this.daily.ToString(), report.ToString(), "0", "0", "0", "0", "0" });
        }

        /// <summary>
        /// "0" gives the last record, any other number the record with that number.
        /// </summary>
        private Record Find(List<Record> records, string text, Func<Record, int> number)
        {
            int wanted;
            if (!int.TryParse(text, out wanted) || records.Count == 0)
            {
                return null;
            }
            if (wanted == 0)
            {
                return records[records.Count - 1];
            }
            return records.Find(r => number(r) == wanted);
        }

        private byte[] Signature(Record record)
        {
            return this.Ok(record.Progressive, record.Daily, Device.Date(record.Time), Device.Time(record.Time), record.Sign, this.serial, record.Z);
        }

        private string Status()
        {
            return ((this.block != null ? 1 : 0) | (this.Refeed ? 8 : 0)).ToString("X2");
        }

        private byte[] Error(string code)
        {
            return Encoding.ASCII.GetBytes(code + "/" + this.Status() + "/00");
        }

        /// <summary>
        /// "00", the status fields, then each value after a '/'; byte arrays go as they are.
        /// </summary>
        private byte[] Ok(params object[] values)
        {
            List<byte> reply = new List<byte>(Encoding.ASCII.GetBytes("00/" + this.Status() + "/00"));
            foreach (object value in values)
            {
                reply.Add((byte)'/');
                byte[] bytes = value as byte[];
                reply.AddRange(bytes ?? Encoding.ASCII.GetBytes(value.ToString()));
            }
            return reply.ToArray();
        }

        private DateTime Now()
        {
            return DateTime.Now + this.clockOffset;
        }

        private static string Date(DateTime time)
        {
            return time.ToString("ddMMyy", CultureInfo.InvariantCulture);
        }

        private static string Time(DateTime time)
        {
            return time.ToString("HHmmss", CultureInfo.InvariantCulture);
        }

        private static string Version()
        {
            return typeof(Device).Assembly.GetName().Version.ToString();
        }

        private static string Sha1(byte[] data)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", "");
            }
        }

        private static List<byte[]> Split(byte[] data)
        {
            List<byte[]> parts = new List<byte[]>();
            int start = 0;
            for (int i = 0; i <= data.Length; i++)
            {
                if (i == data.Length || data[i] == (byte)'/')
                {
                    byte[] part = new byte[i - start];
                    Array.Copy(data, start, part, 0, part.Length);
                    parts.Add(part);
                    start = i + 1;
                }
            }
            return parts;
        }

        private static bool Same(byte[] a, byte[] b)
        {
            if (b == null || a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// FmuPrinter.Fetch_DataCheckSum: the byte sum plus 0xAA55, kept to 16 bits.
        /// </summary>
        private static int CheckSum(byte[] data)
        {
            int sum = 0xAA55;
            foreach (byte b in data)
            {
                sum += b;
            }
            return sum & 0xFFFF;
        }

        /// <summary>
        /// FmuPrinter.Fetch_ReadFiscalDataCheckSum: the low byte of the byte sum, three digits.
        /// </summary>
        private static string ReadCheckSum(string text)
        {
            int sum = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                sum += b;
            }
            return (sum & 0xFF).ToString("000");
        }

        /// <summary>
        /// A device frame: 2D 7A, the sequence number, the control, the length, the payload
        /// checksum and the header checksum, then the payload.
        /// </summary>
        private static byte[] Build(int fsn, byte control, byte[] payload)
        {
            byte[] frame = new byte[12 + payload.Length];
            frame[0] = 0x2D;
            frame[1] = 0x7A;
            frame[2] = (byte)(fsn & 0xFF);
            frame[3] = (byte)((fsn >> 8) & 0xFF);
            frame[4] = control;
            frame[6] = (byte)(payload.Length & 0xFF);
            frame[7] = (byte)(payload.Length >> 8);
            int sum = Device.CheckSum(payload);
            frame[8] = (byte)(sum & 0xFF);
            frame[9] = (byte)(sum >> 8);
            byte[] head = new byte[10];
            Array.Copy(frame, head, 10);
            int headSum = Device.CheckSum(head);
            frame[10] = (byte)(headSum & 0xFF);
            frame[11] = (byte)(headSum >> 8);
            Array.Copy(payload, 0, frame, 12, payload.Length);
            return frame;
        }
    }
}
