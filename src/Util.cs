/*
 * Small helpers shared by the forms: hex formatting of byte buffers, timestamps, a sleep-based
 * delay, key filters for numeric text boxes and a single-bit setter. None of them keep state
 * between calls.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace VLAN_SET
{
    public static class Util
    {
        /// <summary>
        /// 字节转十六进制字符串,大写,无分隔
        /// </summary>
        public static string ByteToHexStr(byte[] bytes, int len)
        {
            StringBuilder sb = new StringBuilder();
            // Only the first len bytes are formatted: len 0 gives an empty string, and a len past
            // the array's end throws. For example, {0x0A, 0xFF} with len 2 gives "0AFF".
            for (int i = 0; i < len; i++)
            {
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 字节转十六进制字符串,字节间以空格分隔
        /// </summary>
        public static string ByteToHexStrTrim(byte[] bytes, int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                // The separator goes before every byte except the first, so there is no trailing
                // space: {0x0A, 0xFF} gives "0A FF".
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static string getTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// 延时 n 轮,每轮约1ms
        /// </summary>
        public static void delayUs(int n)
        {
            Thread.Sleep(n);
        }

        /// <summary>
        /// 只允许输入数字和控制键
        /// </summary>
        public static void Uint32_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled swallows the key. Control characters such as Backspace are let
            // through so editing still works, but text pasted into the box does not pass through
            // this handler.
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        /// <summary>
        /// 只允许输入数字、空格和控制键
        /// </summary>
        public static void Uint32_textBox_space_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == ' ');
        }

        /// <summary>
        /// 当前时间戳(毫秒)
        /// </summary>
        public static long GetCurrentTimestamp()
        {
            // Milliseconds since the Unix epoch in UTC; the cast drops the fractional part.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>
        /// 设置第 index 位(从1开始)
        /// </summary>
        public static byte set_bit(byte data, int index, bool flag)
        {
            // The index is one-based: index 1 gives mask 0x01 and index 8 gives 0x80. For example,
            // set_bit(0x00, 3, true) gives 0x04 and set_bit(0xFF, 1, false) gives 0xFE. An index
            // above 8 leaves the byte unchanged after the cast.
            int mask = 1 << (index - 1);
            return (byte)(flag ? (data | mask) : (data & ~mask));
        }
    }
}
