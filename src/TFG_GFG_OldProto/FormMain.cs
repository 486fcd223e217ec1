/*
 * Drives a serial-line exchange with one metering device, either over a direct port or over a
 * modem call. The UI thread collects the settings and builds a list of read and write task
 * objects. It snapshots the logical number and device type, then hands the list to a
 * BackgroundWorker. The worker runs the tasks in order through the same port and reports each
 * finished task back as progress. The progress handler then fills grids and text boxes, logs the
 * outcome and, while a report window is open, feeds the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using GALDELIX;
using TFG_GFG_OldProto.Properties;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Главное окно: подключение к прибору по кабелю или через GSM-модем, считывание параметров,
    /// отчёты и запись настроек
    /// </summary>
    partial class FormMain : Form
    {
        /// <summary>
        /// Channel number passed into every command builder and answer checker.
        /// </summary>
        private const byte C_ChannelNum = 1;
        /// <summary>
        /// Wait for the first byte of a reply, then for a pause that ends it.
        /// </summary>
        private const int C_AnswerTimeoutMS = 1500;
        private const int C_SilenceMS = 100;

        /// <summary>
        /// Used by every exchange; in modem mode it is the modem's own port, so it is non-null only
        /// while a cable or modem connection is up.
        /// </summary>
        private SerialPort m_Port;
        private UniATModem m_Modem;
        /// <summary>
        /// Non-null only from the start of a report run until the worker completes, so plain reads
        /// never reach a report window.
        /// </summary>
        private FormReport m_Report;
        /// <summary>
        /// Tells the day-summary loader whether the report covers one day or a whole month.
        /// </summary>
        private ReportMode m_ReportMode;

        // Taken from the controls when an exchange starts; the worker reads only these.
        private byte m_LogicNum;
        /// <summary>
        /// Read on the worker thread, which must not touch controls, so these copies are set by
        /// RunTasks just before the worker starts.
        /// </summary>
        private DeviceType m_DeviceType;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            this.comboBoxPort.Text = Settings.Default.LastSerialPort;
            this.comboBoxSpeed.SelectedIndex = Settings.Default.LastPortSpeedIndex;
            this.textBoxPhone.Text = Settings.Default.LastPhoneNumber;
            this.numericUpDownLogicNum.Value = Settings.Default.LastLogicalNumber;
            // Index 0 makes RunTasks treat the device as TFG until the user picks the second
            // entry.
            this.comboBoxDeviceType.SelectedIndex = 0;
        }

        #region Connection
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Settings are saved before the attempt, so they persist even when the connection then
            // fails.
            Settings.Default.LastSerialPort = this.comboBoxPort.Text;
            Settings.Default.LastPortSpeedIndex = this.comboBoxSpeed.SelectedIndex;
            Settings.Default.LastPhoneNumber = this.textBoxPhone.Text;
            Settings.Default.LastLogicalNumber = this.numericUpDownLogicNum.Value;
            Settings.Default.Save();

            string phone = this.textBoxPhone.Text.Trim();
            int speed = int.Parse(this.comboBoxSpeed.Text);
            try
            {
                // An empty phone field means a direct cable link; any number selects dialing
                // through the modem on the same port and speed.
                if (phone.Length == 0)
                {
                    this.m_Port = new SerialPort(this.comboBoxPort.Text, speed, Parity.None, 8, StopBits.One);
                    this.m_Port.Open();
                    Log("Порт " + this.m_Port.PortName + " открыт");
                }
                else
                {
                    ATModemSettings ms = new ATModemSettings();
                    ms.InterfaceParams = this.comboBoxPort.Text + "," + speed;
                    this.m_Modem = new UniATModem(ms);
                    this.m_Modem.IncomingCall += new EventHandler<IncomingCallParams>(Modem_IncomingCall);
                    this.m_Modem.IncomingMessage += new EventHandler<IncomingMessageParams>(Modem_IncomingMessage);
                    if (!this.m_Modem.Open())
                    {
                        throw new Exception("Модем не отвечает на команду AT");
                    }
                    Log(this.m_Modem.Info.GetInfoXML(true));
                    Log("Набор номера " + phone + "...");
                    if (!this.m_Modem.V25_Dial(phone))
                    {
                        throw new Exception("Не удалось установить соединение с номером " + phone);
                    }
                    // After dialing, the exchange code talks through the modem's port exactly as
                    // it does through a directly opened one.
                    this.m_Port = this.m_Modem.Port;
                    Log("Соединение установлено");
                }
            }
            catch (Exception ex)
            {
                Log("Ошибка подключения: " + ex.Message);
                // On any failure the partly opened modem or port is released and the exchange
                // controls stay disabled.
                CloseConnection();
                return;
            }
            SetConnected(true);
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            // Closing the port while the worker is still sending and reading would break the
            // running exchange, so the click is ignored until it finishes.
            if (this.backgroundWorker1.IsBusy)
            {
                return;
            }
            if (this.m_Modem != null)
            {
                using (FormDisconnectModem f = new FormDisconnectModem(this.m_Modem))
                {
                    f.ShowDialog(this);
                }
                Log("Состояние модема: " + this.m_Modem.State);
            }
            CloseConnection();
            Log("Соединение закрыто");
            SetConnected(false);
        }

        /// <summary>
        /// Only the modem is closed when one exists, since m_Port then belongs to it. Both
        /// references are cleared in either case.
        /// </summary>
        private void CloseConnection()
        {
            if (this.m_Modem != null)
            {
                this.m_Modem.Close();
            }
            else if (this.m_Port != null && this.m_Port.IsOpen)
            {
                this.m_Port.Close();
            }
            this.m_Modem = null;
            this.m_Port = null;
        }

        private void SetConnected(bool connected)
        {
            this.buttonConnect.Enabled = !connected;
            this.buttonDisconnect.Enabled = connected;
            this.groupBoxExchange.Enabled = connected;
        }

        private void Modem_IncomingCall(object sender, IncomingCallParams e)
        {
            Log("Входящий вызов с номера " + e.PhoneNumber + " отклонён");
        }

        private void Modem_IncomingMessage(object sender, IncomingMessageParams e)
        {
            Log(string.Format("SMS №{0}: {1}", e.Index, e.Message));
        }
        #endregion

        #region Jobs
        private void buttonRead_Click(object sender, EventArgs e)
        {
            // All eight display controls are handed over, and the read tasks are built from them;
            // each task keeps a reference to the control its result goes into.
            List<Control> controls = new List<Control>(new Control[] {
                this.dataGridView1, this.dataGridView11, this.dataGridView25, this.textBox29,
                this.textBox31, this.textBox37, this.dataGridView40, this.dataGridView44 });
            RunTasks(new List<object>(RTaskData.GetRTasksFromControls(controls)));
        }

        private void buttonDayReport_Click(object sender, EventArgs e)
        {
            DateTime date = this.dateTimePickerReport.Value.Date;
            // A day report runs tasks 40, 44, 41 and 42 in that order, all on the same date.
            List<object> tasks = StartReport(ReportMode.DayReport);
            tasks.Add(new RTaskData(null, 41, date));
            tasks.Add(new RTaskData(null, 42, date));
            RunTasks(tasks);
        }

        private void buttonMonthReport_Click(object sender, EventArgs e)
        {
            DateTime date = this.dateTimePickerReport.Value.Date;
            List<object> tasks = StartReport(ReportMode.MonthReport);
            // One day-summary request per calendar day: a 30-day month gives 30 command-41 tasks
            // after the two from StartReport, 32 in all.
            for (int day = 1; day <= DateTime.DaysInMonth(date.Year, date.Month); day++)
            {
                tasks.Add(new RTaskData(null, 41, new DateTime(date.Year, date.Month, day)));
            }
            RunTasks(tasks);
        }

        /// <summary>
        /// Shows an empty report and returns its first tasks: the summary and the gas composition.
        /// </summary>
        private List<object> StartReport(ReportMode mode)
        {
            this.m_ReportMode = mode;
            this.m_Report = new FormReport(mode);
            this.m_Report.Show(this);
            // These tasks are tied to the main-window grids, so their results fill those grids
            // before LoadReport copies them.
            return new List<object>(new object[] { new RTaskData(this.dataGridView40, 40), new RTaskData(this.dataGridView44, 44) });
        }

        private void buttonWriteFlowLimits_Click(object sender, EventArgs e)
        {
            // Flow limits: six values from rows 0 to 5, sent with command 24.
            WriteGrid(this.dataGridView25, 24, 0, 6);
        }

        private void buttonWriteGasMix_Click(object sender, EventArgs e)
        {
            // Gas mix: eight values from rows 1 to 8, sent with command 43.
            WriteGrid(this.dataGridView44, 43, 1, 8);
        }

        /// <summary>
        /// Writes count values of the grid from row firstRow behind the password, then reads the
        /// grid again.
        /// </summary>
        private void WriteGrid(DataGridView grid, int command, int firstRow, int count)
        {
            float[] data = new float[count];
            for (int i = 0; i < count; i++)
            {
                // A row beyond the grid gives null, which converts to an empty string and fails
                // the parse, so a short grid aborts the write.
                object value = grid.RowCount > firstRow + i ? grid.Rows[firstRow + i].Cells[1].Value : null;
                // Parsing uses the current culture. The first bad value stops the whole write
                // before any password prompt or exchange.
                if (!float.TryParse(Convert.ToString(value), out data[i]))
                {
                    Log("Неверное значение для записи: " + Convert.ToString(value));
                    return;
                }
            }

            using (FormEnterPwd f = new FormEnterPwd())
            {
                f.M_PasswordOptions(6);
                if (f.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                WTaskData wTask = new WTaskData(grid, command, data);
                wTask.Password = Encoding.ASCII.GetBytes(f.P_Password);
                List<object> tasks = new List<object>();
                tasks.Add(wTask);
                // Reading the grid back after the write shows the values the device now holds
                // rather than the edited ones.
                tasks.AddRange(RTaskData.GetRTasksFromControl(grid).ToArray());
                RunTasks(tasks);
            }
        }

        private void RunTasks(List<object> tasks)
        {
            if (this.backgroundWorker1.IsBusy)
            {
                return;
            }
            // Snapshot for the worker: numeric value to byte; selected index 1 means GFG, anything
            // else TFG.
            this.m_LogicNum = (byte)this.numericUpDownLogicNum.Value;
            this.m_DeviceType = this.comboBoxDeviceType.SelectedIndex == 1 ? DeviceType.GFG : DeviceType.TFG;
            // The exchange group and Disconnect stay disabled until RunWorkerCompleted re-enables
            // them.
            this.groupBoxExchange.Enabled = false;
            this.buttonDisconnect.Enabled = false;
            this.backgroundWorker1.RunWorkerAsync(tasks);
        }
        #endregion

        #region Exchange (worker thread)
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            List<object> tasks = e.Argument as List<object>;
            // Tasks run strictly in list order, so a write placed first is sent before the reads
            // that follow it.
            for (int i = 0; i < tasks.Count; i++)
            {
                try
                {
                    if (tasks[i] is WTaskData)
                    {
                        ExchangeWrite((WTaskData)tasks[i]);
                    }
                    else
                    {
                        ExchangeRead((RTaskData)tasks[i]);
                    }
                    // Progress percent is cumulative: with three tasks the steps are 33, 66 and
                    // 100.
                    worker.ReportProgress((i + 1) * 100 / tasks.Count, tasks[i]);
                }
                catch (Exception ex)
                {
                    // On an exception the progress carries only the error text, so that task's
                    // control and report entry are not updated.
                    worker.ReportProgress((i + 1) * 100 / tasks.Count, "Ошибка обмена: " + ex.Message);
                }
            }
        }

        private void ExchangeRead(RTaskData task)
        {
            byte[] sndBuf = new byte[16], rcvBuf = new byte[512];
            int bytesToSend = 0, maxAnswerBytes = 0;
            bool hasAnswer;
            // A false result skips the exchange and leaves the task's status unchanged.
            if (!RTaskData.MakeReadCommand(task.CommandID, task.InData, C_ChannelNum, this.m_LogicNum, sndBuf, ref bytesToSend, ref maxAnswerBytes, out hasAnswer))
            {
                return;
            }
            int recvBytes = Send(sndBuf, bytesToSend, hasAnswer, rcvBuf);
            // With no bytes received, AnswerStatus keeps its earlier value, which ShowTask then
            // reads as the outcome.
            if (recvBytes > 0)
            {
                task.AnswerStatus = RTaskData.CheckReadAnswer(this.m_DeviceType, C_ChannelNum, this.m_LogicNum, rcvBuf, recvBytes, task);
            }
        }

        private void ExchangeWrite(WTaskData task)
        {
            byte[] sndBuf = new byte[64], rcvBuf = new byte[512];
            int bytesToSend = 0, maxAnswerBytes = 0;
            bool hasAnswer;
            // The write frame buffer is 64 bytes against 16 for reads, room for the password and
            // the float values.
            WTaskData.MakeWriteCommand(task, C_ChannelNum, this.m_LogicNum, sndBuf, ref bytesToSend, ref maxAnswerBytes, out hasAnswer);
            int recvBytes = Send(sndBuf, bytesToSend, hasAnswer, rcvBuf);
            if (recvBytes > 0)
            {
                task.AnswerStatus = WTaskData.CheckWriteAnswer(this.m_DeviceType, C_ChannelNum, this.m_LogicNum, rcvBuf, recvBytes, task);
            }
        }

        /// <summary>
        /// Sends the frame (nothing when it is empty) and, when an answer is expected, reads it
        /// until a short silence; returns the number of bytes read.
        /// </summary>
        private int Send(byte[] sndBuf, int bytesToSend, bool hasAnswer, byte[] rcvBuf)
        {
            int recvBytes = 0;
            // An empty frame means nothing is sent and nothing is awaited; 0 is returned.
            if (bytesToSend == 0)
            {
                return recvBytes;
            }
            // Dropping leftover input stops a late reply to an earlier command from being read as
            // this answer.
            this.m_Port.DiscardInBuffer();
            this.m_Port.Write(sndBuf, 0, bytesToSend);
            if (hasAnswer)
            {
                this.m_Port.ReadTimeout = C_AnswerTimeoutMS;
                try
                {
                    // Reading ends when the 512-byte buffer is full or when a timeout is thrown.
                    // That is 1500 ms if nothing arrives at all, or 100 ms of silence after any
                    // byte.
                    while (recvBytes < rcvBuf.Length)
                    {
                        recvBytes += this.m_Port.Read(rcvBuf, recvBytes, rcvBuf.Length - recvBytes);
                        // The short timeout stays set after return, so every call sets the long
                        // one again before its first read.
                        this.m_Port.ReadTimeout = C_SilenceMS;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            return recvBytes;
        }
        #endregion

        #region Results (UI thread)
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is either an error string from DoWork or the finished task object itself.
            if (e.UserState is string)
            {
                Log((string)e.UserState);
            }
            else if (e.UserState is WTaskData)
            {
                WTaskData wTask = (WTaskData)e.UserState;
                Log(string.Format("Команда {0}: данные отправлены", wTask.WrCommandID));
            }
            else
            {
                // Anything that is not a string or a write task is taken to be a read task.
                ShowTask((RTaskData)e.UserState);
            }
        }

        private void ShowTask(RTaskData task)
        {
            // On a good answer the control is filled, and only after that is the report loaded, so
            // the report sees the fresh grid contents.
            if (task.AnswerStatus == AnswerPacketStatus.PacketOK)
            {
                Log(string.Format("Команда {0}: ответ получен", task.CommandID));
                FillControl(task);
            }
            else
            {
                Log(string.Format("Команда {0}: нет ответа или ответ неверен ({1})", task.CommandID, task.AnswerStatus));
                // For commands 44, 29 and 11 a helper is called on the failed task; if Values is
                // non-null afterwards, the control is filled from it.
                switch (task.CommandID)
                {
                    case 44: RTaskData.SetNoAnswer_Cmd_44(task); break;
                    case 29: RTaskData.SetNoAnswer_Cmd_29(task); break;
                    case 11: RTaskData.SetNoAnswer_Cmd_11(task); break;
                }
                if (task.Values != null)
                {
                    FillControl(task);
                }
            }

            // Called for both good and bad answers; LoadReport checks the status itself per
            // command.
            if (this.m_Report != null)
            {
                LoadReport(task);
            }
        }

        private void FillControl(RTaskData task)
        {
            DataGridView grid = task.ControlRef as DataGridView;
            if (grid != null)
            {
                // Rows are rebuilt from scratch: column 0 takes the name (empty when the task has
                // no names), column 1 the value.
                grid.Rows.Clear();
                for (int i = 0; i < task.Values.Length; i++)
                {
                    grid.Rows.Add(task.Names != null ? task.Names[i] : null, task.Values[i]);
                }
            }
            else if (task.ControlRef is TextBox)
            {
                // A text box shows only the first value.
                task.ControlRef.Text = Convert.ToString(task.Values[0]);
            }
        }

        private void LoadReport(RTaskData task)
        {
            bool ok = task.AnswerStatus == AnswerPacketStatus.PacketOK;
            switch (task.CommandID)
            {
                case 40:
                    if (ok)
                    {
                        // The device type comes from the combo box text, together with the first
                        // two values of the answer.
                        this.m_Report.M_LoadDeviceInfo(this.comboBoxDeviceType.Text, task.Values[1].ToString(), task.Values[0].ToString());
                    }
                    break;
                case 44:
                    // The gas mix is read from the main grid whatever the status, so the report
                    // shows what that grid currently holds.
                    this.m_Report.M_LoadGazMixTable(this.dataGridView44.Rows);
                    break;
                case 41:
                    if (ok)
                    {
                        // The flag is true only for a day report, so month runs load each summary
                        // as one day of the month.
                        this.m_Report.M_LoadSumDayData((SummaryDayData)task.OutData, this.m_ReportMode == ReportMode.DayReport);
                    }
                    break;
                case 42:
                    DayData dayData = task.OutData as DayData;
                    // With a good answer but no hourly data, only a log line is written and the
                    // report is left without hourly rows.
                    if (ok && dayData.HData != null)
                    {
                        this.m_Report.M_LoadDayData(dayData);
                    }
                    else if (ok)
                    {
                        Log("Нет почасовых данных за " + dayData.DateTimeRequesting.ToString("dd.MM.yyyy"));
                    }
                    break;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The user may already have closed the report window; the flag is set only on one that
            // still exists.
            if (this.m_Report != null && !this.m_Report.IsDisposed)
            {
                this.m_Report.P_ReportMaked = true;
            }
            this.m_Report = null;
            // The exchange controls come back only if the connection still holds a port.
            SetConnected(this.m_Port != null);
        }

        private void Log(string text)
        {
            // Calls from another thread are posted to the UI thread and return at once; the line
            // is appended there later.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(Log), text);
                return;
            }
            this.richTextBoxLog.AppendText(DateTime.Now.ToString("HH:mm:ss ") + text + "\r\n");
            this.richTextBoxLog.ScrollToCaret();
        }
        #endregion
    }
}
