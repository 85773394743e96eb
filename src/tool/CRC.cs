/*
 * Computes the CRC either over a whole buffer or over a frame without its last four bytes; both
 * entry points share one bitwise loop.
 */
namespace VLAN_SET.tool
{
    /// <summary>
    /// CRC-16/MODBUS: 多项式 0xA001(反射),初值 0xFFFF; 结果[0]为低字节,[1]为高字节
    /// </summary>
    public static class CRC
    {
        public static byte[] CRC16(byte[] data)
        {
            return CRC16(data, data.Length);
        }

        /// <summary>
        /// 帧末4字节(CRC和帧尾)不参与计算
        /// </summary>
        public static byte[] CRC16_Method_4(byte[] frame)
        {
            // A frame shorter than 4 bytes gives a negative length, so the loop never runs and the
            // result is the initial value split into its two bytes.
            return CRC16(frame, frame.Length - 4);
        }

        private static byte[] CRC16(byte[] data, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    // Each round shifts right by one bit; when the bit shifted out was 1, the
                    // reflected polynomial is XORed in.
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
