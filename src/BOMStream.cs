/*
 * Detects a text file's encoding from its byte order mark. The file-name overloads open the file
 * for reading and pass the stream to the FileStream overload. The one-argument overloads fall back
 * to Encoding.Default. At most the first four bytes are read, and when the stream holds at least
 * two bytes it is put back at the position it had on entry, so a caller can pass a stream it is
 * already reading.
 */
using System;
using System.IO;
using System.Text;
namespace LorvaTia
{
    public class BOMStream
    {
        public BOMStream()
        { }
        /// <summary>
        /// 返回文本的编码
        /// </summary>
        /// <param name="fileName">文件名称（文件需要返回编码的文本地址）</param>
        /// <returns></returns>
        public static Encoding GetEncoding(string fileName)
        {
            return GetEncoding(fileName, Encoding.Default);
        }
        /// <summary>
        ///  返回文本的编码
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <returns></returns>
        public static Encoding GetEncoding(FileStream stream)
        {
            return GetEncoding(stream, Encoding.Default);
        }
        /// <summary>
        ///  返回文本的编码
        /// </summary>
        /// <param name="fileName">文件名称（文件需要返回编码的文本地址）</param>
        /// <param name="defaultEncoding">默认编码格式</param>
        /// <returns></returns>
        public static Encoding GetEncoding(string fileName, Encoding defaultEncoding)
        {
            // FileShare.ReadWrite lets the file be opened while another process still has it open
            // for writing.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Encoding targetEncoding = GetEncoding(fs, defaultEncoding);
            fs.Close();
            return targetEncoding;
        }
        /// <summary>
        ///  返回文本的编码
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <param name="defaultEncoding">默认编码格式</param>
        /// <returns></returns>
        public static Encoding GetEncoding(FileStream stream, Encoding defaultEncoding)
        {
            Encoding targetEncoding = defaultEncoding;
            // A null stream or one shorter than two bytes returns defaultEncoding and leaves the
            // position untouched.
            if (stream != null && stream.Length >= 2)
            {
                //保存文件流的前4个字节
                byte byte1 = 0;
                byte byte2 = 0;
                byte byte3 = 0;
                byte byte4 = 0;
                //保存当前Seek位置
                long origPos = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
                int nByte = stream.ReadByte();
                byte1 = Convert.ToByte(nByte);
                byte2 = Convert.ToByte(stream.ReadByte());
                // Bytes that are not present stay 0. A two-byte file FF FE therefore gets byte3 =
                // 0, passes the byte3 != 0xFF test and yields Unicode.
                if (stream.Length >= 3)
                {
                    byte3 = Convert.ToByte(stream.ReadByte());
                }
                if (stream.Length >= 4)
                {
                    byte4 = Convert.ToByte(stream.ReadByte());
                }
                //根据文件流的前4个字节判断Encoding
                //Unicode {0xFF, 0xFE};
                //BE-Unicode {0xFE, 0xFF};
                //UTF8 {0xEF, 0xBB, 0xBF};
                if (byte1 == 0xFE && byte2 == 0xFF)//UnicodeBe
                {
                    targetEncoding = Encoding.BigEndianUnicode;
                }
                // A stream starting FF FE FF fails this test and keeps whatever was chosen before.
                if (byte1 == 0xFF && byte2 == 0xFE && byte3 != 0xFF)//Unicode
                {
                    targetEncoding = Encoding.Unicode;
                }
                // These checks are separate ifs, but each needs a different byte1, so at most one
                // of them matches.
                if (byte1 == 0xEF && byte2 == 0xBB && byte3 == 0xBF)//UTF8
                {
                    targetEncoding = Encoding.UTF8;
                }
                stream.Seek(origPos, SeekOrigin.Begin);
            }
            return targetEncoding;
        }
    }
}
