/*
 * Checks the packet layer with request and reply bytes built by hand. Frame builds a reply whose
 * bytes sum to zero modulo 256. Read passes it through RTaskData.CheckReadAnswer for address 1 and
 * logical number 255 and returns the task, whose Values, Names and OutData the tests compare.
 * Request frames are compared byte for byte. Replies below command 40 start with address and
 * command; from 40 up they start with command, logical number and address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TFG_GFG_OldProto.Tests
{
    /// <summary>
    /// The device protocol rules of RTaskData, WTaskData and DayData.
    /// </summary>
    public class ProtocolTests
    {
        /// <summary>
        /// BCD year within the century, month, day, hour, minute and second, matching the DateTime
        /// the tests expect.
        /// </summary>
        static readonly byte[] DT = { 0x26, 0x12, 0x13, 0x10, 0x20, 0x30 };
        /// <summary>
        /// The requested date as BCD year, month and day; with day 0x01, DateTimeRequesting falls
        /// on the first of the month.
        /// </summary>
        static readonly byte[] Date = { 0x26, 0x12, 0x01 };

        /// <summary>
        /// Bytes, byte arrays and big-endian floats, then the checksum.
        /// </summary>
        internal static byte[] Frame(params object[] parts)
        {
            List<byte> b = new List<byte>();
            foreach (object p in parts)
            {
                // BitConverter uses host order, so on a little-endian machine the reversal gives
                // big-endian bytes; other values go through Convert.ToByte, which throws outside
                // 0..255.
                if (p is float)
                    b.AddRange(BitConverter.GetBytes((float)p).Reverse());
                else if (p is byte[])
                    b.AddRange((byte[])p);
                else
                    b.Add(Convert.ToByte(p));
            }
            // For example, a body of 1, 1 sums to 2, and −2 & 0xFF gives 0xFE.
            b.Add((byte)(-b.Sum(x => x) & 0xFF));
            return b.ToArray();
        }

        /// <summary>
        /// A full hourly archive reply: hour 0 at -15.25 °C and 1.253 MPa with fault 2 for 15
        /// minutes, hour 1 at -0.50 °C, the rest zero.
        /// </summary>
        internal static byte[] Frame42()
        {
            // The frame holds command, logical number, address, Date, DT and start hour 0x10 (BegH
            // 10). Then come 24 hours of 10 bytes each, a float volume plus six bytes, and the
            // checksum: 3 + 3 + 6 + 1 + 240 + 1 = 254 bytes.
            return Frame(42, 255, 1, Date, DT, 0x10,
                10f, 0x95, 0x25, 0x01, 0x25, 0x32, 0x15,
                2f, 0x80, 0x50, 0x00, 0x30, 0x00, 0x00,
                new byte[22 * 10]);
        }

        static RTaskData Read(int cmd, byte[] frame, AnswerPacketStatus expected = AnswerPacketStatus.PacketOK, DeviceType dev = DeviceType.TFG)
        {
            RTaskData task = new RTaskData(null, cmd);
            Assert.Equal(expected, RTaskData.CheckReadAnswer(dev, 1, 255, frame, frame.Length, task));
            return task;
        }

        [Fact]
        public void RegisterOrdersMatchTheByteOrders()
        {
            ushort[] regs = { 0x1122, 0x3344 }, back = new ushort[2];
            // For every order, four bytes and two registers holding the same bytes high byte first
            // must give the same DWord. Writing that value back must restore the registers.
            foreach (ModBusBytesOrder bo in Enum.GetValues(typeof(ModBusBytesOrder)))
            {
                Convert8BytesBlock a = new Convert8BytesBlock(), b = new Convert8BytesBlock();
                a.LoadDataFromBytesBuf_4(new byte[] { 0x11, 0x22, 0x33, 0x44 }, 0, bo);
                b.LoadDataFromTwoModbusRegs(regs, 0, bo);
                Assert.Equal(a.DWord0, b.DWord0);
                b.CopyDataToTwoModbusRegs(back, 0, bo);
                Assert.Equal(regs, back);
            }
            Convert8BytesBlock d = new Convert8BytesBlock();
            // In IEEE 754, 1.5 begins with bytes 3F F8, so BE_3412 must swap the two bytes of
            // register 0xF83F.
            d.LoadDataFromFourModbusRegs(new ushort[] { 0xF83F, 0, 0, 0 }, 0, ModBusBytesOrder.BE_3412);
            Assert.Equal(1.5, d.Double0);
        }

        [Fact]
        public void RepliesBelowFortyAreParsed()
        {
            // The frame is address, command, seven floats, a status byte, DT and the checksum: 2 +
            // 28 + 1 + 6 + 1 = 38 bytes.
            byte[] f1 = Frame(1, 1, 12.5f, 15.25f, 0.35f, 2f, 1.75f, 12f, 35000f, 2, DT);
            Assert.Equal(38, f1.Length);
            RTaskData t = Read(1, f1);
            Assert.Equal(new object[] { 12.5f, 15.25f, 0.35f, 2f, 1.75f, 12f, 35000f, (byte)2, new DateTime(2026, 12, 13, 10, 20, 30) }, t.Values);
            Assert.Equal("Напр. на анем., В", t.Names[3]);
            Assert.Equal("Частота, Гц", Read(1, f1, dev: DeviceType.GFG).Names[3]);

            Assert.Equal(new object[] { 4f, 20f, 1.5f, 0.25f, 0.5f }, Read(11, Frame(1, 11, 4f, 20f, 1.5f, 0.25f, 0.5f)).Values);
            t = Read(25, Frame(1, 25, 2f, 160f, 1f, 10f, 2f, 5f));
            Assert.Equal(new object[] { 2f, 160f, 1f, 10f, 2f, 5f }, t.Values);
            Assert.Equal("Qmin, м³/ч", t.Names[0]);
            t = Read(29, Frame(1, 29, 1234567f));
            Assert.Equal(new object[] { 1234567f }, t.Values);
            Assert.Null(t.Names);
            // Two BCD bytes form one ushort: 0x01 0x23 reads as 123.
            Assert.Equal(new object[] { (ushort)123 }, Read(31, Frame(1, 31, 0x01, 0x23)).Values);
            Assert.Equal(new object[] { (ushort)9910 }, Read(37, Frame(1, 37, 0x99, 0x10)).Values);
        }

        [Fact]
        public void SummaryReplyFullAndShort()
        {
            // After the BCD serials and four floats, each duration is two big-endian 16-bit words,
            // minutes then hours. So 0, 45, 0x01, 0x02 gives 45 minutes and 0x0102 = 258 hours.
            byte[] full = Frame(40, 255, 1, 0x12, 0x34, 0x56, 0x78, DT, 12.5f, 15.25f, 0.35f, 18602.5f, 0, 45, 0x01, 0x02, 0, 15, 0x00, 0x10);
            Assert.Equal(38, full.Length);
            RTaskData t = Read(40, full);
            Assert.Equal(new object[] { (ushort)1234, (ushort)5678, new DateTime(2026, 12, 13, 10, 20, 30), 12.5f, 15.25f, 0.35f, 18602.5f,
                new TimeSpan(258, 45, 0), new TimeSpan(16, 15, 0) }, t.Values);

            // A reply that stops with a zero byte after DT yields only the two serials and the
            // time.
            t = Read(40, Frame(40, 255, 1, 0x12, 0x34, 0x56, 0x78, DT, 0));
            Assert.Equal(3, t.Values.Length);
            Assert.Equal((ushort)5678, t.Values[1]);
        }

        [Fact]
        public void DaySummaryFullAndWithoutArchive()
        {
            // A zero byte right after DT means the day has no archive.
            RTaskData empty = Read(41, Frame(41, 255, 1, Date, DT, 0));
            SummaryDayData sdd = (SummaryDayData)empty.OutData;
            Assert.True(sdd.HasNoData);
            Assert.Equal(new DateTime(2026, 12, 1), sdd.DateTimeRequesting);
            Assert.Equal("Состояние", empty.Names[2]);
            Assert.Equal("Нет данных", empty.Values[2]);

            // After the start hour come the floats V, T, P and Vvost, then NSTime as BCD hours and
            // minutes: 0x02 0x30 gives 2 × 60 + 30 = 150. The total is 3 + 3 + 6 + 1 + 16 + 2 + 1
            // = 32 bytes.
            byte[] full = Frame(41, 255, 1, Date, DT, 0x10, 300.5f, -5.5f, 0.4f, 15f, 0x02, 0x30);
            Assert.Equal(32, full.Length);
            RTaskData t = Read(41, full);
            sdd = (SummaryDayData)t.OutData;
            Assert.False(sdd.HasNoData);
            Assert.Equal(new object[] { 10, 300.5f, -5.5f, 0.4f, 15f, 150 }, new object[] { sdd.BegH, sdd.V, sdd.T, sdd.P, sdd.Vvost, sdd.NSTime });
            Assert.Equal("01.12.2026", t.Values[0]);
            Assert.Equal("02 ч 30 мин", t.Values[7]);
            Assert.Equal("Начало суток", t.Names[2]);
        }

        [Fact]
        public void HourlyArchiveFullAndShort()
        {
            byte[] full = Frame42();
            Assert.Equal(254, full.Length);
            DayData day = (DayData)Read(42, full).OutData;
            Assert.Equal(24, day.HData.Length);
            Assert.Equal(10, day.BegH);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 20, 30), day.DeviceDateTime);
            HourData h = day.HData[0];
            Assert.Equal(new object[] { 10f, -15.25f, 1.253f, 2, 15 }, new object[] { h.V, h.T, (float)Math.Round(h.P, 3), h.NSCode, h.NSTime });
            Assert.Equal(-0.5f, day.HData[1].T);
            Assert.Equal(0.3f, day.HData[1].P, 5);

            // A reply that ends after DT leaves HData null but still sets the requested date.
            DayData empty = (DayData)Read(42, Frame(42, 255, 1, Date, DT)).OutData;
            Assert.Null(empty.HData);
            Assert.Equal(new DateTime(2026, 12, 1), empty.DateTimeRequesting);
        }

        [Fact]
        public void GasCompositionKeepsNaNAsNull()
        {
            // A NaN float comes back as null in Values; the frame is 3 + 6 + 32 + 1 = 42 bytes.
            byte[] f = Frame(44, 255, 1, DT, 92.5f, float.NaN, 1f, 0.5f, 0.125f, 1.75f, 0.625f, 0.125f);
            Assert.Equal(42, f.Length);
            RTaskData t = Read(44, f);
            Assert.Equal(new object[] { new DateTime(2026, 12, 13, 10, 20, 30), 92.5f, null, 1f, 0.5f, 0.125f, 1.75f, 0.625f, 0.125f }, t.Values);
        }

        [Fact]
        public void BadChecksumOrHeaderIsNotAccepted()
        {
            // NotDefined marks a frame that does not match the request by checksum, address or
            // command, and Values stay null. BadPacket marks a matching header whose body has the
            // wrong length.
            byte[] f = Frame(1, 29, 1234567f);
            f[f.Length - 1]++;
            Assert.Null(Read(29, f, AnswerPacketStatus.NotDefined).Values);
            Read(29, Frame(2, 29, 1234567f), AnswerPacketStatus.NotDefined);
            Read(44, Frame(40, 255, 1, 0x12, 0x34, 0x56, 0x78, DT, 0), AnswerPacketStatus.NotDefined);
            Read(1, Frame(1, 1, 12.5f), AnswerPacketStatus.BadPacket);
        }

        static byte[] MakeRead(int cmd, object data, out bool packed)
        {
            byte[] buf = new byte[16];
            int n = 0, max = 0;
            bool hasAnswer;
            packed = RTaskData.MakeReadCommand(cmd, data, 1, 5, buf, ref n, ref max, out hasAnswer);
            Assert.True(hasAnswer);
            return buf.Take(n).ToArray();
        }

        [Fact]
        public void ReadRequestFrames()
        {
            bool packed;
            // Commands below 40 send only address and command, followed by the checksum.
            Assert.Equal(new byte[] { 1, 1, 0xFE }, MakeRead(1, null, out packed));
            Assert.True(packed);
            // From 40 up, logical number 5 and address 1 follow the command: 44 + 5 + 1 = 50, so
            // the checksum is 206.
            Assert.Equal(new byte[] { 44, 5, 1, 206 }, MakeRead(44, null, out packed));
            // A DateTime argument appends the day as three BCD bytes: year within the century,
            // month and day.
            Assert.Equal(new byte[] { 41, 5, 1, 0x19, 0x07, 0x05, 0xAC }, MakeRead(41, new DateTime(2019, 7, 5), out packed));
            // With null data, command 42 writes no bytes.
            Assert.Empty(MakeRead(42, null, out packed));
            MakeRead(5, null, out packed);
            // Command 5 makes MakeReadCommand return false.
            Assert.False(packed);
        }

        [Fact]
        public void WriteFramesAndAnswers()
        {
            byte[] buf = new byte[64];
            int n = 0, max = 0;
            bool hasAnswer;
            WTaskData w = new WTaskData(null, 24, new float[] { 1f, 2f, 3f, 4f, 5f, 6f });
            w.Password = Encoding.ASCII.GetBytes("123456");
            // Command 24 puts the address first, then the command, the six ASCII password bytes
            // and the floats, and expects no answer.
            Assert.True(WTaskData.MakeWriteCommand(w, 1, 5, buf, ref n, ref max, out hasAnswer));
            Assert.False(hasAnswer);
            Assert.Equal(Frame(1, 24, w.Password, 1f, 2f, 3f, 4f, 5f, 6f), buf.Take(n).ToArray());

            w = new WTaskData(null, 43, new float[] { 92.5f, 3f, 1f, 0.5f, 0.125f, 1.75f, 0.625f, 0.5f });
            w.Password = Encoding.ASCII.GetBytes("000000");
            WTaskData.MakeWriteCommand(w, 1, 5, buf, ref n, ref max, out hasAnswer);
            Assert.Equal(Frame(43, 5, 1, w.Password, 92.5f, 3f, 1f, 0.5f, 0.125f, 1.75f, 0.625f, 0.5f), buf.Take(n).ToArray());

            Func<int, byte[], AnswerPacketStatus> check = (cmd, f) =>
                WTaskData.CheckWriteAnswer(DeviceType.TFG, 1, 5, f, f.Length, new WTaskData(null, cmd, null));
            Assert.Equal(AnswerPacketStatus.PacketOK, check(0x19, Frame(1, 0x19)));
            Assert.Equal(AnswerPacketStatus.NotDefined, check(0x19, Frame(2, 0x19)));
            // A 0x2C answer carries six bytes, then a level byte: 0 gives low-level and 1
            // high-level. Five bytes instead of six gives BadPacket.
            Assert.Equal(AnswerPacketStatus.LowLevelPasswordOK, check(0x2C, Frame(0x2C, 5, 1, new byte[6], 0)));
            Assert.Equal(AnswerPacketStatus.HighLevelPasswordOK, check(0x2C, Frame(0x2C, 5, 1, new byte[6], 1)));
            Assert.Equal(AnswerPacketStatus.BadPacket, check(0x2C, Frame(0x2C, 5, 1, new byte[5], 1)));
        }

        [Fact]
        public void TagsGiveTasks()
        {
            // Controls are made on the UI thread: Mono posts every BackgroundWorker event to the
            // thread that made the first control.
            Ui.Run(() =>
            {
                TextBox text = new TextBox { Tag = "1;x;0;-3;25" };
                // The tag is split on ';' and only positive numbers become tasks, so x, 0 and −3
                // are dropped.
                Assert.Equal(new[] { 1, 25 }, RTaskData.GetRTasksFromControl(text).Select(t => t.CommandID));
                // Labels give no tasks even when tagged, and an empty result is null rather than
                // an empty list.
                Assert.Null(RTaskData.GetRTasksFromControl(new Label { Tag = "1" }));
                Assert.Null(RTaskData.GetRTasksFromControl(new DataGridView { Tag = "abc" }));
                Assert.Null(RTaskData.GetRTasksFromControl(new TextBox()));

                DataGridView grid = new DataGridView { Tag = "40;44" };
                List<RTaskData> tasks = RTaskData.GetRTasksFromControls(new Control[] { new TextBox { Tag = "29" }, new Label { Tag = "1" }, grid });
                // Tasks keep the order of the controls, and each one refers back to its control.
                Assert.Equal(new[] { 29, 40, 44 }, tasks.Select(t => t.CommandID));
                Assert.Same(grid, tasks[2].ControlRef);
                Assert.Null(RTaskData.GetRTasksFromControls(new Control[] { new Label() }));
            });
        }
    }
}
