/*
 * Describes one write request to a device, then builds its packet and checks the reply.
 * MakeWriteCommand turns the command number, password and input data into an outgoing packet in
 * sndBuf. CheckWriteAnswer validates the reply by checksum, by header and by command-specific
 * rules. Both use one checksum: the last byte makes the sum of all bytes zero modulo 256.
 */
using System;
using System.Windows.Forms;

namespace TFG_GFG_OldProto
{
    class WTaskData
    {
        public readonly object InData;

        public object OutData;

        public readonly Control ControlRef;

        public readonly int WrCommandID;

        public Byte[] Password;
        public AnswerPacketStatus AnswerStatus = AnswerPacketStatus.NotDefined;

        /// <summary>
        /// Above 40 the header is command, logicNum, channelNum and six password bytes (9 bytes);
        /// otherwise it is channelNum, command and six password bytes (8 bytes). Password needs at
        /// least six bytes. Only commands 43 and 24 with float[] data set bytesToSend; for others
        /// it stays 0, no checksum is written and true is still returned.
        /// </summary>
        public static bool MakeWriteCommand(WTaskData wtask, Byte channelNum, Byte logicNum, byte[] sndBuf, ref int bytesToSend, ref int maxAnswerBytes, out bool hasAnswer)
        {
            int wrCommandID = wtask.WrCommandID;
            Byte[] Password = wtask.Password;
            Object InData = wtask.InData;
            bool res = true;
            bytesToSend = 0;
            hasAnswer = false;
            //writeCommand
            Convert8BytesBlock c8B = new Convert8BytesBlock();
            if (wrCommandID > 40)
            {
                sndBuf[0] = (byte)wrCommandID;
                sndBuf[1] = logicNum;
                sndBuf[2] = channelNum;
                sndBuf[3] = Password[0];
                sndBuf[4] = Password[1];
                sndBuf[5] = Password[2];
                sndBuf[6] = Password[3];
                sndBuf[7] = Password[4];
                sndBuf[8] = Password[5];

            }
            else
            {
                sndBuf[0] = channelNum;
                sndBuf[1] = (byte)wrCommandID;
                sndBuf[2] = Password[0];
                sndBuf[3] = Password[1];
                sndBuf[4] = Password[2];
                sndBuf[5] = Password[3];
                sndBuf[6] = Password[4];
                sndBuf[7] = Password[5];
            }
            // Each float goes out with its bytes reversed, Byte3 first. bytesToSend = pos + 1
            // reserves one byte for the checksum: two floats give pos 17 and 18 bytes to send.
            if (wrCommandID == 43 && InData is float[])
            {
                int pos = 9;
                float[] fd = (float[])InData;
                for (int i = 0; i < fd.Length; i++)
                {
                    c8B.Float0 = fd[i];
                    sndBuf[pos + 0] = c8B.Byte3;
                    sndBuf[pos + 1] = c8B.Byte2;
                    sndBuf[pos + 2] = c8B.Byte1;
                    sndBuf[pos + 3] = c8B.Byte0;
                    pos += 4;
                }
                bytesToSend = pos + 1;
            }
            // Same float encoding, but after the 8-byte header, so the data start at index 8.
            if (wrCommandID == 24 && InData is float[])
            {
                int pos = 8;
                float[] fd = (float[])InData;
                for (int i = 0; i < fd.Length; i++)
                {
                    c8B.Float0 = fd[i];
                    sndBuf[pos + 0] = c8B.Byte3;
                    sndBuf[pos + 1] = c8B.Byte2;
                    sndBuf[pos + 2] = c8B.Byte1;
                    sndBuf[pos + 3] = c8B.Byte0;
                    pos += 4;
                }
                bytesToSend = pos + 1;
                hasAnswer = false;
            }

            
            if (res && bytesToSend > 2)
            {
                int crc = 0;
                // Two's-complement sum over every byte but the last: a sum of 0x1F3 leaves 0xF3
                // and stores 0x0D, and a sum divisible by 256 stores 0.
                for (int i = 0; i < bytesToSend - 1; i++) crc += sndBuf[i];
                sndBuf[bytesToSend - 1] = (byte)((0x100 - (crc % 0x100)) & 0xFF);
            }

            return res;
        }

        /// <summary>
        /// Функция проверки байтов записи ответа
        /// </summary>
        /// <param name="channelNum">Номер канала</param>
        /// <param name="logicNum">Логический номер прибора</param>
        /// <param name="rcvBuf">Массив байтов</param>
        /// <param name="recvBytes">Количество байтов</param>
        public static AnswerPacketStatus CheckWriteAnswer(DeviceType devType,
            Byte channelNum, Byte logicNum, byte[] rcvBuf, int recvBytes, WTaskData wTask)
        {
            int wCmd = wTask.WrCommandID;
            // recvBytes must be at least 1, because the last received byte is read as the
            // checksum. A checksum or header mismatch, or a command other than 0x19 and 0x2C,
            // returns NotDefined.
            AnswerPacketStatus res = AnswerPacketStatus.NotDefined;
            {
                bool crcError = false;
                // проверка контрольной суммы
                int crc = 0;
                for (int i = 0; i < recvBytes - 1; i++) { crc += rcvBuf[i]; }
                crcError = (rcvBuf[recvBytes - 1] != (byte)((0x100 - (crc % 0x100)) & 0xFF));
                if (!crcError)
                {
                    bool headerBelow40OK, headerFrom40OK;
                    // Replies to commands below 40 must start with the channel, then the command;
                    // from 40 up the command sits at byte 0 and the channel at byte 2.
                    headerBelow40OK = (wCmd < 40 && wCmd == rcvBuf[1] && channelNum == rcvBuf[0]);
                    headerFrom40OK = (wCmd >= 40 && wCmd == rcvBuf[0] && channelNum == rcvBuf[2]);

                    if (headerBelow40OK || headerFrom40OK)
                    switch (wCmd)
                    {
                        case 0x19:
                        res = AnswerPacketStatus.PacketOK;
                        break;

                        case 0x2C:
                        // Command 0x2C expects an 11-byte answer: byte 9 equal to zero gives
                        // LowLevelPasswordOK, any other value HighLevelPasswordOK, and any other
                        // length BadPacket.
                        if (recvBytes == 11)
                        {
                            res = (rcvBuf[9] == 0x00) ? AnswerPacketStatus.LowLevelPasswordOK : AnswerPacketStatus.HighLevelPasswordOK;
                        }
                        else
                        {
                            res = AnswerPacketStatus.BadPacket;
                        }
                        break;
                    }
                }

            }
            return res;
        }

        /// <summary>
        /// Password is not set here and must be assigned before MakeWriteCommand, which reads its
        /// first six bytes.
        /// </summary>
        public WTaskData(Control _control, int _WrCommandID, object _InData)
        {
            InData = _InData;
            ControlRef = _control;
            WrCommandID = _WrCommandID;
        }
    }
}
