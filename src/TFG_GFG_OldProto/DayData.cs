/*
 * Decodes a day record from a device receive buffer: a BCD request date, a BCD device date-time
 * and, for a 254-byte read, a start hour plus 24 hourly records. GetHDataFromBuf decodes each
 * 10-byte record into an HourData with V, T, P, NSCode and NSTime. SummaryDayData is a plain
 * holder of per-day values.
 */
using System;

namespace TFG_GFG_OldProto
{
    class DayData
    {
        public DateTime DateTimeRequesting;
        public DateTime DeviceDateTime;
        public int BegH;

        public HourData[] HData;

        /// <summary>
        /// From offset: 3 bytes of request date, 6 of device date-time, then 1 byte of start hour
        /// and 24 × 10 record bytes, 250 in all. Years are offset by 2000, and DateTime throws on
        /// an out-of-range field.
        /// </summary>
        public DayData(byte[] rcvBuf, int offset, int readedBytes)
        {
            byte _year = BCDConverter.BCDToByte(rcvBuf[offset + 0]);
            byte _month = BCDConverter.BCDToByte(rcvBuf[offset + 1]);
            byte _day = BCDConverter.BCDToByte(rcvBuf[offset + 2]);
            DateTimeRequesting = new DateTime(2000 + _year, _month, _day);

            offset += 3;
            _year = BCDConverter.BCDToByte(rcvBuf[offset + 0]);
            _month = BCDConverter.BCDToByte(rcvBuf[offset + 1]);
            _day = BCDConverter.BCDToByte(rcvBuf[offset + 2]);
            byte _hour, _min, _sec;
            _hour = BCDConverter.BCDToByte(rcvBuf[offset + 3]);
            _min = BCDConverter.BCDToByte(rcvBuf[offset + 4]);
            _sec = BCDConverter.BCDToByte(rcvBuf[offset + 5]);
            DeviceDateTime = new DateTime(2000 + _year, _month, _day, _hour, _min, _sec);
            offset += 6;

            // For any other length HData stays null and BegH stays 0.
            if (readedBytes == 254)
            {
                HData = new HourData[24];
                BegH = BCDConverter.BCDToByte(rcvBuf[offset++]);
                for (int i = 0; i < 24; i++)
                {
                    HData[i] = GetHDataFromBuf(rcvBuf, offset);
                    offset += 10;
                }
            }
        }

        /// <summary>
        /// Record layout: bytes 0-3 hold V as a float with its bytes reversed, 4-5 hold T, 6-8 hold
        /// P, the low nibble of byte 8 holds NSCode and byte 9 holds NSTime.
        /// </summary>
        static HourData GetHDataFromBuf(byte[] buf, int offset)
        {
            HourData res = new HourData();
            // V
            Convert8BytesBlock fConv = new Convert8BytesBlock();
            fConv.LoadDataFromBytesBuf_4(buf, offset, ModBusBytesOrder.BE_4321);
            res.V = fConv.Float0;
            offset += 4;

            // T
            float _units = buf[offset] & 0x0F;
            // T byte: low nibble units, bits 4-6 tens, bit 7 sign, and the next byte BCD
            // hundredths; 0x92 then 0x50 gives -(2 + 10 + 0.50) = -12.5.
            float _tens = (buf[offset] >> 4) & 0x07;
            float _sgn = (buf[offset] & 0x80) != 0 ? -1F : 1F;
            float _hundredths = BCDConverter.BCDToByte(buf[offset + 1]) / 100F;
            res.T = _sgn * (_units + _tens * 10 + _hundredths);
            offset += 2;
            // P
            float _pressureUnits = BCDConverter.BCDToByte(buf[offset]);
            _hundredths = BCDConverter.BCDToByte(buf[offset + 1]) / 100F;
            float _thousandths = BCDConverter.BCDToByte((byte)((buf[offset + 2] >> 4) & 0x0F)) / 1000F;
            res.P = _pressureUnits + _hundredths + _thousandths;
            
            res.NSCode = buf[offset + 2] & 0x0F;
            res.NSTime = BCDConverter.BCDToByte(buf[offset + 3]);

            return res;
        }
    }

    class SummaryDayData
    {
        public DateTime DateTimeRequesting;
        public DateTime DeviceDateTime;
        public int BegH;
        public int NSTime;
        public float V, Vvost;
        public float T;
        public float P;

        public bool HasNoData;
    }
}
