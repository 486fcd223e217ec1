using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Преобразования двоично-десятичного (BCD) формата
    /// </summary>
    static class BCDConverter
    {
        /// <summary>
        /// Two BCD digits to a number; for example 0x19 gives 19.
        /// </summary>
        public static byte BCDToByte(byte bcd)
        {
            return (byte)((bcd >> 4) * 10 + (bcd & 0x0F));
        }

        /// <summary>
        /// Four BCD digits to a number; for example 0x1234 gives 1234.
        /// </summary>
        public static ushort BCDToUInt16(ushort bcd)
        {
            return (ushort)(BCDToByte((byte)(bcd >> 8)) * 100 + BCDToByte((byte)(bcd & 0xFF)));
        }

        /// <summary>
        /// A number below 100 to two BCD digits; for example 19 gives 0x19.
        /// </summary>
        public static byte ByteToBCD8(byte value)
        {
            return (byte)(((value / 10) << 4) | (value % 10));
        }
    }
}
