/*
 * Gives one 8-byte storage area many overlapping views: bytes, signed bytes, 16- and 32-bit words,
 * floats, a 64-bit word and a double, all at explicit offsets. The load methods fill the bytes (or
 * words) from a byte buffer or from 16-bit Modbus registers in one of the ModBusBytesOrder orders.
 * The caller then reads the typed view it needs, such as Float0. CopyDataToTwoModbusRegs writes
 * the first four bytes back into registers, and the Copy methods dump the raw bytes. Which byte is
 * least significant in a wider view depends on host endianness.
 */
using System;
using System.Runtime.InteropServices;


namespace TFG_GFG_OldProto
{
    [Serializable, StructLayout(LayoutKind.Explicit)]
    struct Convert8BytesBlock
    {
        [FieldOffset(0)]
        public Byte Byte0;
        [FieldOffset(1)]
        public Byte Byte1;
        [FieldOffset(2)]
        public Byte Byte2;
        [FieldOffset(3)]
        public Byte Byte3;
        [FieldOffset(4)]
        public Byte Byte4;
        [FieldOffset(5)]
        public Byte Byte5;
        [FieldOffset(6)]
        public Byte Byte6;
        [FieldOffset(7)]
        public Byte Byte7;

        [FieldOffset(0)]
        public sbyte SignedByte0;
        [FieldOffset(1)]
        public sbyte SignedByte1;
        [FieldOffset(2)]
        public sbyte SignedByte2;
        [FieldOffset(3)]
        public sbyte SignedByte3;
        [FieldOffset(4)]
        public sbyte SignedByte4;
        [FieldOffset(5)]
        public sbyte SignedByte5;
        [FieldOffset(6)]
        public sbyte SignedByte6;
        [FieldOffset(7)]
        public sbyte SignedByte7;

        /// <summary>
        /// Word0 shares storage with Byte0 and Byte1, so writing one changes the other; on a
        /// little-endian host Byte0 is its low byte.
        /// </summary>
        [FieldOffset(0)]
        public UInt16 Word0;
        [FieldOffset(2)]
        public UInt16 Word1;
        [FieldOffset(4)]
        public UInt16 Word2;
        [FieldOffset(6)]
        public UInt16 Word3;

        [FieldOffset(0)]
        public Int16 SignedWord0;
        [FieldOffset(2)]
        public Int16 SignedWord1;
        [FieldOffset(4)]
        public Int16 SignedWord2;
        [FieldOffset(6)]
        public Int16 SignedWord3;

        [FieldOffset(0)]
        public UInt32 DWord0;
        [FieldOffset(4)]
        public UInt32 DWord1;

        [FieldOffset(0)]
        public Int32 SignedDWord0;
        [FieldOffset(4)]
        public Int32 SignedDWord1;

        [FieldOffset(0)]
        public float Float0;
        [FieldOffset(4)]
        public float Float1;

        /// <summary>
        /// QWord0, SignedQWord0 and Double0 each span all eight bytes; the four-byte loaders leave
        /// Byte4..Byte7 as they were.
        /// </summary>
        [FieldOffset(0)]
        public UInt64 QWord0;
        [FieldOffset(0)]
        public Int64 SignedQWord0;
        [FieldOffset(0)]
        public double Double0;

        // МЕТОДЫ

        public void LoadDataFromBytesBuf_4(byte[] bytesBuf, int offset, ModBusBytesOrder bo)
        {
            // Copies bytesBuf[offset..offset+3] into Byte0..Byte3 permuted by bo. BE_4321 reverses
            // them, so a big-endian float in the buffer reads correctly from Float0 on a
            // little-endian host. An order not listed leaves the struct unchanged.
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    this.Byte0 = bytesBuf[offset + 0];
                    this.Byte1 = bytesBuf[offset + 1];
                    this.Byte2 = bytesBuf[offset + 2];
                    this.Byte3 = bytesBuf[offset + 3];
                    break;
                case ModBusBytesOrder.LE_2143:
                    this.Byte0 = bytesBuf[offset + 1];
                    this.Byte1 = bytesBuf[offset + 0];
                    this.Byte2 = bytesBuf[offset + 3];
                    this.Byte3 = bytesBuf[offset + 2];
                    break;
                case ModBusBytesOrder.BE_3412:
                    this.Byte0 = bytesBuf[offset + 2];
                    this.Byte1 = bytesBuf[offset + 3];
                    this.Byte2 = bytesBuf[offset + 0];
                    this.Byte3 = bytesBuf[offset + 1];
                    break;
                case ModBusBytesOrder.BE_4321:
                    this.Byte0 = bytesBuf[offset + 3];
                    this.Byte1 = bytesBuf[offset + 2];
                    this.Byte2 = bytesBuf[offset + 1];
                    this.Byte3 = bytesBuf[offset + 0];
                    break;
            }
        }

        public void LoadDataFromTwoModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            // Each register gives its high byte first. With regs {0x1234, 0x5678}, LE_1234 gives
            // Byte0..Byte3 = 12 34 56 78, BE_3412 gives 56 78 12 34 and BE_4321 gives 78 56 34 12.
            // LE_2143 stores the registers as Word0 and Word1, which on a little-endian host gives
            // 34 12 78 56.
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    this.Byte0 = (byte)(regsBuf[offset]>>8);
                    this.Byte1 = (byte)(regsBuf[offset]&0xFF);
                    offset++;
                    this.Byte2 = (byte)(regsBuf[offset]>>8);
                    this.Byte3 = (byte)(regsBuf[offset]&0xFF);
                    break;
                case ModBusBytesOrder.LE_2143:
                    this.Word0 = regsBuf[offset + 0];
                    // The pre-increment reads regsBuf[offset + 1]; offset is a by-value parameter,
                    // so the caller's index does not move.
                    this.Word1 = regsBuf[++offset];
                    break;
                case ModBusBytesOrder.BE_3412:
                    this.Byte2 = (byte)(regsBuf[offset] >> 8);
                    this.Byte3 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte0 = (byte)(regsBuf[offset] >> 8);
                    this.Byte1 = (byte)(regsBuf[offset] & 0xFF);
                    break;
                case ModBusBytesOrder.BE_4321:
                    this.Byte3 = (byte)(regsBuf[offset] >> 8);
                    this.Byte2 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte1 = (byte)(regsBuf[offset] >> 8);
                    this.Byte0 = (byte)(regsBuf[offset] & 0xFF);
                    break;
            }
        }
        public void LoadDataFromFourModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            // Same scheme as the two-register load, extended to four registers so the eight bytes
            // fit QWord0 or Double0. BE_3412 reverses the register order but keeps the bytes
            // within each register, and BE_4321 reverses all eight bytes. Registers
            // offset..offset+3 must exist.
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    this.Byte0 = (byte)(regsBuf[offset] >> 8);
                    this.Byte1 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte2 = (byte)(regsBuf[offset] >> 8);
                    this.Byte3 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte4 = (byte)(regsBuf[offset] >> 8);
                    this.Byte5 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte6 = (byte)(regsBuf[offset] >> 8);
                    this.Byte7 = (byte)(regsBuf[offset] & 0xFF);
                    break;
                case ModBusBytesOrder.LE_2143:
                    this.Word0 = regsBuf[offset];
                    this.Word1 = regsBuf[++offset];
                    this.Word2 = regsBuf[++offset];
                    this.Word3 = regsBuf[++offset];
                    break;
                case ModBusBytesOrder.BE_3412:
                    this.Byte6 = (byte)(regsBuf[offset] >> 8);
                    this.Byte7 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte4 = (byte)(regsBuf[offset] >> 8);
                    this.Byte5 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte2 = (byte)(regsBuf[offset] >> 8);
                    this.Byte3 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte0 = (byte)(regsBuf[offset] >> 8);
                    this.Byte1 = (byte)(regsBuf[offset] & 0xFF);
                    break;
                case ModBusBytesOrder.BE_4321:
                    this.Byte7 = (byte)(regsBuf[offset] >> 8);
                    this.Byte6 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte5 = (byte)(regsBuf[offset] >> 8);
                    this.Byte4 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte3 = (byte)(regsBuf[offset] >> 8);
                    this.Byte2 = (byte)(regsBuf[offset] & 0xFF);
                    offset++;
                    this.Byte1 = (byte)(regsBuf[offset] >> 8);
                    this.Byte0 = (byte)(regsBuf[offset] & 0xFF);
                    break;
            }
        }

        public void CopyDataToTwoModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            // Inverse of LoadDataFromTwoModbusRegs for the same bo: with Byte0..Byte3 = 12 34 56
            // 78, BE_4321 writes 0x7856 then 0x3412, and loading those back with BE_4321 restores
            // the bytes.
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    regsBuf[offset] = (UInt16)((this.Byte0 << 8 | this.Byte1) & 0xFFFF);
                    regsBuf[++offset] = (UInt16)((this.Byte2 << 8 | this.Byte3) & 0xFFFF);
                    break;
                case ModBusBytesOrder.LE_2143:
                    regsBuf[offset] = this.Word0;
                    regsBuf[++offset] = this.Word1;
                    break;
                case ModBusBytesOrder.BE_3412:
                    regsBuf[offset] = (UInt16)((this.Byte2 << 8 | this.Byte3) & 0xFFFF);
                    regsBuf[++offset] = (UInt16)((this.Byte0 << 8 | this.Byte1) & 0xFFFF);
                    break;
                case ModBusBytesOrder.BE_4321:
                    regsBuf[offset] = (UInt16)((this.Byte3 << 8 | this.Byte2) & 0xFFFF);
                    regsBuf[++offset] = (UInt16)((this.Byte1 << 8 | this.Byte0) & 0xFFFF);
                    break;
            }
        }

        /// <summary>
        /// Writes the raw bytes in storage order with no reordering; buf needs room up to offset +
        /// 3.
        /// </summary>
        public void Copy4BytesTo(Byte[] buf, int offset)
        {
            buf[offset] = this.Byte0;
            buf[offset + 1] = this.Byte1;
            buf[offset + 2] = this.Byte2;
            buf[offset + 3] = this.Byte3;
        }

        /// <summary>
        /// Copies all eight bytes, whichever view filled them; buf needs room up to offset + 7.
        /// </summary>
        public void Copy8BytesTo(Byte[] buf, int offset)
        {
            buf[offset] = this.Byte0;
            buf[offset + 1] = this.Byte1;
            buf[offset + 2] = this.Byte2;
            buf[offset + 3] = this.Byte3;
            buf[offset + 4] = this.Byte4;
            buf[offset + 5] = this.Byte5;
            buf[offset + 6] = this.Byte6;
            buf[offset + 7] = this.Byte7;
        }
    }
}
