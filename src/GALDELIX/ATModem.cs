/*
 * Drives a GSM modem over a serial port with AT commands. Open checks and configures the modem and
 * fills an ATModemState with its identity, registration, signal and operator; dialling or
 * answering a call sets the status to CommCSD, and during that time the raw Port carries the data.
 * V25_CheckAndSetCmdMode and V25_DisconnectCall bring the modem back to command mode. Every
 * command goes through SendCommand, which pulls lines from the shared m_RxText buffer through
 * ReadLine until it sees a final result code or its deadline passes. Caller-ID and new-SMS lines
 * are handed to OnUnsolicited only after the answer is complete, and that method then sends its
 * own commands through SendCommand again.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;


namespace GALDELIX
{
    /// <summary>
    /// GSM-модем, управляемый AT-командами (V.25ter) через последовательный порт
    /// </summary>
    class UniATModem
    {
        /// <summary>
        /// Состояние регистрации в сети GSM (поле stat ответа +CREG)
        /// </summary>
        public enum GsmRegStatus
        {
            /// <summary>
            /// The -1 keeps the other members at 0 to 5 in declaration order, which matches the
            /// stat field of +CREG; the cast in Open depends on that order.
            /// </summary>
            Undefined = -1,
            NotRegistered,
            Registered,
            Searching,
            Denied,
            Unknown,
            Roaming
        }

        /// <summary>
        /// Raised from OnUnsolicited on the thread that is running SendCommand; the handler sets
        /// ToTakeCall to choose between ATA and ATH.
        /// </summary>
        public event EventHandler<IncomingCallParams> IncomingCall;
        public event EventHandler<IncomingMessageParams> IncomingMessage;

        private readonly ATModemSettings m_Settings;
        /// <summary>
        /// Status is changed by Open, dialling, the escape, disconnect, incoming calls and the
        /// State getter.
        /// </summary>
        private readonly ATModemState m_State = new ATModemState();
        private readonly SerialPort m_Port;
        /// <summary>
        /// Принятые, но ещё не разобранные на строки символы
        /// </summary>
        private string m_RxText = string.Empty;

        private const int C_CommandTimeoutMS = 3000;
        private const int C_DialTimeoutMS = 60000;
        /// <summary>
        /// Used as the silence before and after "+++" and as the length of the DTR pulse.
        /// </summary>
        private const int C_GuardTimeMS = 1100;

        public UniATModem(ATModemSettings settings)
        {
            this.m_Settings = settings;
            this.m_State.Priority = settings.Priority;

            // InterfaceParams: "PORT,SPEED", for example "/dev/ttyUSB0,9600".
            string[] parts = settings.InterfaceParams.Split(',');
            // InterfaceParams must hold at least two comma-separated parts. A missing speed throws
            // IndexOutOfRangeException, and a speed that is not a number throws FormatException;
            // the line is fixed at 8N1.
            this.m_Port = new SerialPort(parts[0].Trim(), int.Parse(parts[1].Trim()), Parity.None, 8, StopBits.One);
            // The short read timeout makes ReadLine's Read return often, so the deadline check in
            // its loop runs.
            this.m_Port.ReadTimeout = 100;
            if (settings.UseHardwareHandshake)
            {
                this.m_Port.Handshake = Handshake.RequestToSend;
            }
        }

        /// <summary>
        /// Порт модема; во время CSD-соединения по нему идёт обмен с прибором
        /// </summary>
        public SerialPort Port
        {
            get { return this.m_Port; }
        }

        public StateEnum State
        {
            get
            {
                // Without carrier the data call has ended.
                if (this.m_Settings.UseDcdForCarrierDetect && this.m_State.Status == StateEnum.CommCSD && !this.m_Port.CDHolding)
                {
                    this.m_State.Status = StateEnum.Ready;
                }
                return this.m_State.Status;
            }
        }

        /// <summary>
        /// Копия сведений о модеме
        /// </summary>
        public ATModemState Info
        {
            // Returns a new object built from m_State, so callers do not get the internal
            // instance.
            get { return new ATModemState(this.m_State); }
        }

        /// <summary>
        /// Открывает порт, проверяет модем, настраивает его и считывает сведения о нём
        /// </summary>
        public bool Open()
        {
            this.m_Port.Open();
            this.m_Port.DtrEnable = true;
            this.m_Port.RtsEnable = true;

            // Only this first AT decides the result. Failures of the later commands are ignored,
            // and the matching fields keep their earlier values.
            if (!IsOK(SendCommand("AT", C_CommandTimeoutMS)))
            {
                return false;
            }
            // Echo is switched off, and until then SendCommand skips the echoed line because it
            // equals the command text.
            SendCommand("ATE0", C_CommandTimeoutMS);
            if (GetAnswerValue(SendCommand("AT+CPIN?", C_CommandTimeoutMS), "+CPIN:") == "SIM PIN")
            {
                SendCommand("AT+CPIN=" + this.m_Settings.PINCode, C_CommandTimeoutMS);
            }
            // CLIP=1 makes the modem send +CLIP caller-ID lines. CMGF=1 puts SMS in text mode,
            // which is the line layout that OnUnsolicited expects from AT+CMGR.
            SendCommand("AT+CLIP=1", C_CommandTimeoutMS);
            SendCommand("AT+CMGF=1", C_CommandTimeoutMS);

            // With a null prefix the first line that is not a result code is taken as the value.
            this.m_State.Manufacturer = GetAnswerValue(SendCommand("AT+CGMI", C_CommandTimeoutMS), null);
            this.m_State.FWVersion = GetAnswerValue(SendCommand("AT+CGMR", C_CommandTimeoutMS), null);
            this.m_State.TAModel = GetAnswerValue(SendCommand("AT+CGMM", C_CommandTimeoutMS), null);
            ulong imei;
            // If the answer is not a number, IMEI is left unchanged.
            if (ulong.TryParse(GetAnswerValue(SendCommand("AT+CGSN", C_CommandTimeoutMS), null), out imei))
            {
                this.m_State.IMEI = imei;
            }

            // +CREG: <n>,<stat>
            string[] creg = GetAnswerValue(SendCommand("AT+CREG?", C_CommandTimeoutMS), "+CREG:").Split(',');
            int stat;
            if (creg.Length > 1 && int.TryParse(creg[1], out stat))
            {
                this.m_State.GsmStatus = (GsmRegStatus)stat;
            }

            // +CSQ: <rssi>,<ber>
            string[] csq = GetAnswerValue(SendCommand("AT+CSQ", C_CommandTimeoutMS), "+CSQ:").Split(',');
            uint level, ber;
            if (csq.Length > 1 && uint.TryParse(csq[0], out level) && uint.TryParse(csq[1], out ber))
            {
                // Packs ber into the high 16 bits and rssi into the low 16; for "+CSQ: 17,99" the
                // result is (99 << 16) | 17 = 6488081.
                this.m_State.LevelAndBERPackedValue = (ber << 16) | (level & 0xFFFF);
            }

            // +COPS: <mode>,<format>,"<oper>"
            string[] cops = GetAnswerValue(SendCommand("AT+COPS?", C_CommandTimeoutMS), "+COPS:").Split('"');
            // Splitting 0,0,"NAME" on quotes gives ["0,0,", "NAME", ""]; without a quoted operator
            // the value is null.
            this.m_State.Operator = cops.Length > 1 ? cops[1] : null;

            // Milliseconds since DateTime's year 1, in local time.
            this.m_State.TimeStampMS = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            this.m_State.Status = StateEnum.Ready;
            return true;
        }

        /// <summary>
        /// Устанавливает CSD-соединение с указанным номером
        /// </summary>
        public bool V25_Dial(string phoneNumber)
        {
            // Waits up to 60 s. Any CONNECT line counts, for example "CONNECT 9600". A timeout
            // yields an empty result, so the method returns false and the status is left
            // unchanged.
            if (GetResult(SendCommand("ATD" + phoneNumber, C_DialTimeoutMS)).StartsWith("CONNECT"))
            {
                this.m_State.Status = StateEnum.CommCSD;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Переводит модем из режима передачи данных в режим команд
        /// </summary>
        public void V25_CheckAndSetCmdMode()
        {
            // Either a DTR pulse or the "+++" escape wrapped in guard-time silence.
            if (this.m_Settings._DtrMode == (byte)ATModemSettings.DtrModes.SwitchToATMode)
            {
                DropDtr();
            }
            else
            {
                Thread.Sleep(C_GuardTimeMS);
                this.m_Port.Write("+++");
                Thread.Sleep(C_GuardTimeMS);
            }
            // The rest of the data and the answer to the escape are not needed.
            this.m_Port.DiscardInBuffer();
            this.m_RxText = string.Empty;

            this.m_State.Status = IsOK(SendCommand("AT", C_CommandTimeoutMS)) ? StateEnum.Ready : StateEnum.Unknown;
        }

        /// <summary>
        /// Завершает соединение
        /// </summary>
        public bool V25_DisconnectCall()
        {
            List<string> answer;
            // In HandUp mode the DTR pulse ends the call, and AT only checks that the modem
            // answers; otherwise ATH is used, and it is taken only in command mode.
            if (this.m_Settings._DtrMode == (byte)ATModemSettings.DtrModes.HandUp)
            {
                DropDtr();
                answer = SendCommand("AT", C_CommandTimeoutMS);
            }
            else
            {
                answer = SendCommand("ATH", C_CommandTimeoutMS);
            }
            if (IsOK(answer))
            {
                this.m_State.Status = StateEnum.Ready;
                return true;
            }
            return false;
        }

        public void Close()
        {
            // Calling it again after the port is closed does nothing.
            if (this.m_Port.IsOpen)
            {
                this.m_Port.Close();
            }
        }

        #region AT-command exchange
        private void DropDtr()
        {
            this.m_Port.DtrEnable = false;
            Thread.Sleep(C_GuardTimeMS);
            this.m_Port.DtrEnable = true;
        }

        /// <summary>
        /// Sends a command and returns the lines of its answer, the final result code last. The
        /// unsolicited +CLIP and +CMTI met on the way are handled once the answer is complete.
        /// </summary>
        private List<string> SendCommand(string command, int timeoutMS)
        {
            // AT commands end with a carriage return.
            this.m_Port.Write(command + "\r");

            List<string> answer = new List<string>();
            List<string> unsolicited = new List<string>();
            // One deadline covers the whole answer, not each line.
            DateTime deadline = DateTime.Now.AddMilliseconds(timeoutMS);
            string line;
            while ((line = ReadLine(deadline)) != null)
            {
                if (line == command || line == "RING")
                {
                    continue;
                }
                // These lines are held back so the commands they trigger do not mix into the
                // current answer.
                if (line.StartsWith("+CLIP:") || line.StartsWith("+CMTI:"))
                {
                    unsolicited.Add(line);
                    continue;
                }
                answer.Add(line);
                // On timeout the list may be empty or have no result code, and callers then see
                // GetResult return a line other than OK.
                if (IsFinalResult(line))
                {
                    break;
                }
            }

            foreach (string u in unsolicited)
            {
                // This can re-enter SendCommand, which sends ATA, ATH or AT+CMGR.
                OnUnsolicited(u);
            }
            return answer;
        }

        private void OnUnsolicited(string line)
        {
            if (line.StartsWith("+CLIP:"))
            {
                // +CLIP: "<number>",<type>,...
                string[] parts = line.Split('"');
                // The caller number sits between the first pair of quotes; it is empty if there
                // are none.
                IncomingCallParams callParams = new IncomingCallParams(parts.Length > 1 ? parts[1] : string.Empty);
                if (IncomingCall != null)
                {
                    IncomingCall(this, callParams);
                }
                // The flag is read after all handlers have run; with no subscriber it keeps the
                // value that IncomingCallParams gives it.
                if (callParams.ToTakeCall)
                {
                    if (GetResult(SendCommand("ATA", C_DialTimeoutMS)).StartsWith("CONNECT"))
                    {
                        this.m_State.Status = StateEnum.CommCSD;
                    }
                }
                else
                {
                    SendCommand("ATH", C_CommandTimeoutMS);
                }
            }
            else
            {
                // +CMTI: "<mem>",<index>
                int index;
                // The index is read after the last comma, so "+CMTI: "SM",3" gives 3.
                if (int.TryParse(line.Substring(line.LastIndexOf(',') + 1).Trim(), out index))
                {
                    List<string> answer = SendCommand("AT+CMGR=" + index, C_CommandTimeoutMS);
                    if (IsOK(answer) && answer.Count > 1 && answer[0].StartsWith("+CMGR:"))
                    {
                        // A text-mode answer is a header, then the body lines, then OK, so
                        // GetRange(1, Count - 2) keeps only the body. Four lines give items 1 and
                        // 2, and two lines give an empty text. Blank body lines are already lost
                        // in ReadLine.
                        string text = string.Join("\r\n", answer.GetRange(1, answer.Count - 2).ToArray());
                        if (IncomingMessage != null)
                        {
                            IncomingMessage(this, new IncomingMessageParams(text, index));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next non-empty line, or null when the deadline passes first.
        /// </summary>
        private string ReadLine(DateTime deadline)
        {
            byte[] buf = new byte[256];
            while (true)
            {
                // Lines end at '\n', and Trim removes the '\r' before it.
                int nl = this.m_RxText.IndexOf('\n');
                if (nl >= 0)
                {
                    string line = this.m_RxText.Substring(0, nl).Trim();
                    this.m_RxText = this.m_RxText.Substring(nl + 1);
                    if (line.Length > 0)
                    {
                        return line;
                    }
                    // Empty lines are skipped and do not end the wait.
                    continue;
                }
                // The deadline is checked only when no full line is buffered, so lines already
                // received are still returned after it passes.
                if (DateTime.Now > deadline)
                {
                    return null;
                }
                try
                {
                    // With no data, Read throws TimeoutException after 100 ms; the catch lets the
                    // loop check the deadline again.
                    int n = this.m_Port.Read(buf, 0, buf.Length);
                    // The bytes are decoded as ASCII, so any byte above 127 turns into '?'.
                    this.m_RxText += Encoding.ASCII.GetString(buf, 0, n);
                }
                catch (TimeoutException)
                {
                }
            }
        }

        private static bool IsFinalResult(string line)
        {
            // CONNECT and the +CME/+CMS errors are matched by prefix because they carry a speed or
            // an error code after them.
            return line == "OK" || line == "ERROR" || line == "NO CARRIER" || line == "BUSY" ||
                line == "NO ANSWER" || line == "NO DIALTONE" || line.StartsWith("CONNECT") ||
                line.StartsWith("+CME ERROR") || line.StartsWith("+CMS ERROR");
        }

        private static string GetResult(List<string> answer)
        {
            // The last line of the answer is taken as the result, or an empty string for an empty
            // answer.
            return answer.Count > 0 ? answer[answer.Count - 1] : string.Empty;
        }

        private static bool IsOK(List<string> answer)
        {
            return GetResult(answer) == "OK";
        }

        /// <summary>
        /// The first line of the answer that starts with prefix, without it; with no prefix, the
        /// first line that is not the result code. Empty when there is none.
        /// </summary>
        private static string GetAnswerValue(List<string> answer, string prefix)
        {
            // With a null prefix the first line that is not a result code wins; otherwise the
            // first line that starts with the prefix wins, whatever comes before it.
            foreach (string line in answer)
            {
                if (prefix == null && !IsFinalResult(line))
                {
                    return line;
                }
                if (prefix != null && line.StartsWith(prefix))
                {
                    return line.Substring(prefix.Length).Trim();
                }
            }
            return string.Empty;
        }
        #endregion
    }
}
