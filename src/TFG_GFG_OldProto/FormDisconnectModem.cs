/*
 * Runs a modal dialog that hangs up a modem call on a BackgroundWorker, and defines RTaskData,
 * which turns control Tags into device read requests, builds their byte frames and parses the
 * answers. In the dialog, Load hands the modem to the worker. DoWork switches the modem to command
 * mode and then disconnects, sending log text and percentages through ReportProgress; the
 * completion handler shows an error box for failure codes and closes the form, and FormClosing
 * refuses to close while the worker is busy. For RTaskData, MakeReadCommand fills a send buffer
 * with a checksum, and CheckReadAnswer verifies the reply and dispatches to a per-command parser
 * that fills Names, Values or OutData.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIX;

namespace TFG_GFG_OldProto
{
	/// <summary>
	/// Summary description for FormDisconnectModem.
	/// </summary>
	class FormDisconnectModem : System.Windows.Forms.Form
	{
		#region Private members definition
			#region Designer interface data
				/// <summary>
				/// Dispose releases this container only when it is non-null; InitializeComponent as
				/// shown never assigns it, so that null check is what keeps disposal from throwing.
				/// </summary>
				private System.ComponentModel.IContainer components;
			#endregion

			#region Predefined data and/or initiation values
				/// <summary>
				/// Reports progress, and its three events are wired in InitializeComponent; DoWork
				/// runs off the UI thread, so it touches no control directly.
				/// </summary>
				private System.ComponentModel.BackgroundWorker backgroundWorker1;
				/// <summary>
				/// Receives the non-negative percentages from ReportProgress; the progress handler
				/// skips negative failure codes because they fall outside the bar's 0..100 range.
				/// </summary>
				private System.Windows.Forms.ProgressBar progressBar1;
				/// <summary>
				/// Log of the disconnect steps; each progress message is appended as is, so line
				/// breaks come only from the message texts.
				/// </summary>
				private RichTextBox richTextBox1;
			#endregion

				/// <summary>
				/// Set only by the one-argument constructor and passed to the worker on Load. With
				/// the parameterless constructor it stays null, DoWork throws on its first modem
				/// call, and the exception reaches the completion handler as e.Error.
				/// </summary>
				private UniATModem m_ModemRef;
    #endregion
		#region Constructors/Destructors
			
			#region Dispose|Dispose(bool)
				/// <summary>
				/// Clean up any resources being used.
				/// </summary>
				protected override void Dispose( bool disposing )
				{
					// True when called through Dispose() rather than a finalizer; only then may
					// managed members such as the container be touched.
					if( disposing )
					{
						if(components != null)
						{
							components.Dispose();
						}
					}
					// Always called, so the base form releases its window handle and child
					// controls on both paths.
					base.Dispose( disposing );
				}
			#endregion

			#region Windows Form Designer generated code
				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
					this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
					this.progressBar1 = new System.Windows.Forms.ProgressBar();
					this.richTextBox1 = new System.Windows.Forms.RichTextBox();
					this.SuspendLayout();
					// 
					// backgroundWorker1
					// 
					this.backgroundWorker1.WorkerReportsProgress = true;
					this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
					this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
					this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
					// 
					// progressBar1
					// 
					this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
					this.progressBar1.Location = new System.Drawing.Point(0, 119);
					this.progressBar1.Name = "progressBar1";
					this.progressBar1.Size = new System.Drawing.Size(328, 23);
					this.progressBar1.TabIndex = 0;
					// 
					// richTextBox1
					// 
					this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Top;
					this.richTextBox1.Location = new System.Drawing.Point(0, 0);
					this.richTextBox1.Name = "richTextBox1";
					this.richTextBox1.Size = new System.Drawing.Size(328, 113);
					this.richTextBox1.TabIndex = 1;
					this.richTextBox1.Text = "";
					// 
					// FormDisconnectModem
					// 
					this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
					this.ClientSize = new System.Drawing.Size(328, 142);
					this.ControlBox = false;
					this.Controls.Add(this.richTextBox1);
					this.Controls.Add(this.progressBar1);
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
					this.Name = "FormDisconnectModem";
					this.ShowInTaskbar = false;
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					this.Text = "Закрытие модемного соединения";
					this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDisconnectModem_FormClosing);
					this.Load += new System.EventHandler(this.FormDisconnectModem_Load);
					this.ResumeLayout(false);

				}
			#endregion

			/// <summary>
			/// Конструктор формы
			/// </summary>
			public FormDisconnectModem ()
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}//constructor

			/// <summary>
			/// Конструктор формы
			/// </summary>
			public FormDisconnectModem (UniATModem _ModemRef)
				: this ()
			{
				// Stored for Load, which hands it to the worker as its argument; the constructor
				// itself starts nothing.
				m_ModemRef = _ModemRef;
			}//constructor
		#endregion


			#region Event Handlers
				/// <summary>
				/// Worker body. Result codes: 1 = disconnected, -1 = command mode not reached, -2 =
				/// disconnect failed. The ProgressChanged handler mirrors these as percentage and
				/// text, and RunWorkerCompleted maps them to message boxes.
				/// </summary>
				private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
				{
					// The sender is the worker itself, needed to call ReportProgress from this
					// thread.
					BackgroundWorker worker = sender as BackgroundWorker;

					// The argument is the modem reference passed by RunWorkerAsync in Load; it is
					// null if the form was built without a modem.
					UniATModem ua = e.Argument as UniATModem;

					int result = 0;
					// Result gets 0 before any modem call; every path that finishes normally
					// overwrites it at the end, and a thrown exception makes Result unreadable in
					// the completion handler anyway.
					e.Result = result;
					// This text has no line break, so the next message begins by finishing this
					// log line.
					worker.ReportProgress(1, "Переход в режим команд...");

					// Success is not taken from a return value here; it is judged by the modem's
					// State afterwards.
					ua.V25_CheckAndSetCmdMode ();
					// Ready is the only state treated as command mode; any other state leads to
					// the -1 branch.
					if (ua.State == StateEnum.Ready)
					{
						// Completes the first log line and starts the second, at 50% on the bar.
						worker.ReportProgress(50, "ВЫПОЛНЕН\r\nЗакрытие CSD-соединения...");
						// The boolean returned by the disconnect call alone decides between codes
						// 1 and -2.
						if (ua.V25_DisconnectCall ())
						{
							// Code 1 has no case in the completion switch, so success just closes
							// the dialog after the pause.
							worker.ReportProgress(100, "ВЫПОЛНЕНО\r\n");
							result = 1;
						}
						else
						{
							// The negative percentage doubles as the failure code; the bar keeps
							// 50 while "СБОЙ" is appended to the log.
							worker.ReportProgress(-2, "СБОЙ");
							result = -2;
						}
					}
					else
					{
						// Failure before disconnecting: the bar stays at 1 and only the log shows
						// the failure.
						worker.ReportProgress(-1, "СБОЙ");
						result = -1;
					}
					// Final code for RunWorkerCompleted; 0 from the earlier assignment is never
					// left in place on a normal return.
					e.Result = result;
					// Delays completion by 1.5 s so the last log line stays visible before the
					// completion handler closes the form.
					System.Threading.Thread.Sleep (1500);
				}//event OnDoWork

				/// <summary>
				/// Raised on the UI thread, so the controls can be updated directly.
				/// </summary>
				private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
				{
					int percent = e.ProgressPercentage;
					// Null when the user state is not a string; the null-or-empty test below then
					// skips the log update.
					string message = e.UserState as string;

					// Negative progress values mark a failure. Only the bar skips them, because
					// ProgressBar.Value throws outside its 0..100 range; the bar keeps its last value
					// and "СБОЙ" still reaches the text box.
					if (percent >= 0)
					{
						progressBar1.Value = percent;
					}
					if (!string.IsNullOrEmpty (message))
					{
						// Appended without an added separator; the worker's texts carry their own
						// line breaks.
						richTextBox1.AppendText (message);
						// Keeps the newest text visible when the log grows past the box height.
						richTextBox1.ScrollToCaret ();
					}
				}//event OnProgressChanged

				/// <summary>
				/// Raised on the UI thread after DoWork ends, whether it returned or threw.
				/// </summary>
				private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
				{
					// After a worker exception Result throws, so the error is shown instead.
					if (e.Error != null)
					{
						// An exception from DoWork, such as a null modem reference, is shown here
						// and the form still closes below.
						MessageBox.Show (e.Error.Message,
							"Ошибка при завершении сеанса связи",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
					else if (e.Result is int)
					{
						// Only an int result reaches the switch; DoWork always stores an int when
						// it returns normally.
						int res = (int) e.Result;

						// Only -1 and -2 show a box; 0 and 1 fall through straight to Close.
						switch (res)
						{
							// The modem never reached command mode.
							case -1:
								// Advises cutting the modem's power for 5 s if the call may still
								// be active.
								MessageBox.Show ("Не удалось переключить модем в режим AT-команд. Если сеанс связи активен, для завершения сеанса связи отключите (на 5 сек) питание модема",
									"Ошибка при переходе в режим команд",
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								break;
							// Command mode was reached but the hang-up command failed.
							case -2:
								MessageBox.Show ("Не удалось завершить сеанс связи. Если сеанс связи активен, для завершения сеанса связи отключите (на 5 сек) питание модема",
									"Ошибка при завершении сеанса связи",
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								break;
						}
					}

					// By the time this handler runs, IsBusy is already false, so FormClosing lets
					// this close through.
					this.Close ();
				}//event OnProgressCompleted

                /// <summary>
                /// Load fires once per form, so the worker is started once; RunWorkerAsync throws
                /// if the worker is already busy.
                /// </summary>
                private void FormDisconnectModem_Load(object sender, EventArgs e)
                {
                    // The stored modem becomes e.Argument in DoWork.
                    backgroundWorker1.RunWorkerAsync(m_ModemRef);
                }//Event Load

                /// <summary>
                /// Any close attempt while the worker is running is refused with a message and
                /// cancelled. The only close that passes is the one from the completion handler,
                /// made after the worker has stopped.
                /// </summary>
                private void FormDisconnectModem_FormClosing(object sender, FormClosingEventArgs e)
                {
                    // Ensure the process has finished before the form closes.
                    if (backgroundWorker1.IsBusy)
                    {
                        // Tells the user the dialog will close by itself when the background
                        // operation ends.
                        MessageBox.Show ("Выполняется фоновая операция. Диалог будет закрыт автоматически", 
                            "В закрытии диалога отказано", 
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);

                        // Cancelling keeps the form and worker alive; the close is not retried,
                        // and the completion handler calls Close itself.
                        e.Cancel = true;
                    }
                }//FormClosing
			#endregion
	}//class

    /// <summary>
    /// One read request bound to a control: a command number plus the parsed result. Parsers fill
    /// Names and Values index by index for display, or put a detail object in OutData for commands
    /// 41 and 42.
    /// </summary>
    internal class RTaskData
    {
        #region private static members (common variables)
            /// <summary>
            /// Placeholder value put in every slot by the SetNoAnswer methods, so a control shows a
            /// text instead of an empty cell.
            /// </summary>
            private static readonly string S_NotRead = "Не считано";

            #region Имена параметров для команд (для последующей записи данных в контролы)
                /// <summary>
                /// Names for command 1 when the device type is TFG; index i labels Values[i] from
                /// the command 1 parser, nine entries in all.
                /// </summary>
                static string [] S_Command_1_NamesTFG = new string[] {
                    "Расход газа, м³/ч",
                    "Температура газа, °С",
                    "Давление газа, МПа",
                    "Напр. на анем., В",
                    "Напр. на термом., В",
                    "Ток датч. давления",
                    "Число Рейнольдса",
                    "Номер диапазона",
                    "Дата/время"};

                 /// <summary>
                 /// Command 1 names for any device type other than TFG; same nine-slot layout, with
                 /// different meanings for some of the float slots.
                 /// </summary>
                 static string[] S_Command_1_NamesGFG = new string[] {
                    "Расход газа, м³/ч",
                    "Температура газа, °С",
                    "Раб. давл. газа, МПа",
                    "Частота, Гц",
                    "Напр. на термом., В",
                    "Раб. расход, м³/ч",
                    "Изб. давл. газа, МПа",
                    "Номер диапазона",
                    "Дата/время"};


                /// <summary>
                /// Five labels for the five floats of command 11, in answer order.
                /// </summary>
                static string[] S_Command_11_Names = new string[] {
                    "Миним. ток ДД, мА",		//0
                    "Макс. ток ДД, мА",			//1
                    "Макс. давление, МПа",		//2
                    "Давл. отсечки, МПа",		//3
                    "Давл. рабочее, МПа"};		//4

                /// <summary>
                /// Six labels for the six floats of command 25, in answer order.
                /// </summary>
                static string[] S_Command_25_Names = new string[] {
                    "Qmin, м³/ч",				//0
                    "Qmax, м³/ч",				//1
                    "Qотс, м³/ч",				//2
                    "Qдог(НС ПП), м³/ч",		//3
                    "Qдог(q<Qmin), м³/ч",		//4
                    "Qдог(p<Pотс), м³/ч"};		//5

                /// <summary>
                /// Nine labels for command 40. A short answer fills only the first three Values,
                /// but Names still holds all nine, so consumers must use the length of Values.
                /// </summary>
                static string[] S_Command_40_Names = new string[] {
                    "Зав.№ РШ",					//0
                    "Зав.№ ПП",					//1
                    "Дата/время",				//2
                    "Расход газа, м³/ч",		//3
                    "Темп. газа, °С",           //4
                    "Давл. газа, МПа",			//5
                    "Объём сумм., м³",			//6
                    "Время работы",				//7
                    "Время простоя"};			//8

                /// <summary>
                /// Labels for command 41. It is a shared static array, so the parser clones it
                /// before renaming slot 2 for the no-data case.
                /// </summary>
                static string[] S_Command_41_Names = new string[] {
                    "Дата запроса",             //0
                    "Дата/время",				//1
                    "Начало суток",				//2
                    "Объём за сутки, м³",		//3
                    "Ср. температура, °С",		//4
                    "Ср. давление, МПа",		//5
                    "Объём восст., м³",         //6
                    "Время НС"};				//7

                /// <summary>
                /// Labels for command 44: the date/time in slot 0, then eight component percentages
                /// in answer order.
                /// </summary>
                static string[] S_Command_44_Names = new string[] {
                    "Дата/время",               //0
                    "Метан (%)",				//1
                    "Этан (%)",					//2
                    "Пропан (%)",				//3
                    "Бутан (%)",				//4
                    "Пентан (%)",				//5
                    "Азот (%)",					//6
                    "СО2 (%)",					//7
                    "Кислород (%)"};			//8
            #endregion
        #endregion

        #region public static class methods

            #region create from controls
                    /// <summary>
                    /// Builds one task per positive integer in the control's ';'-separated Tag,
                    /// only for DataGridView and TextBox. For example, Tag "1;x;0;40" gives tasks 1
                    /// and 40. It returns null, not an empty list, when nothing qualifies.
                    /// </summary>
                    public static List<RTaskData> GetRTasksFromControl (Control control)
                    {
                        List<RTaskData> res = null;

                        // A control without a Tag yields null immediately; any other control type
                        // also ends with null below.
                        if (control.Tag != null)
                        {
                            if (control is DataGridView || control is TextBox)
                            {
                                string tag = control.Tag.ToString ();

                                // Each piece is one command number; an empty Tag gives a single
                                // empty piece, which fails the parse.
                                string [] parts = tag.Split (';');
                                if (parts != null && parts.Length > 0)
                                {
                                    // Capacity is the piece count; pieces that fail the parse
                                    // simply leave it unused.
                                    res = new List<RTaskData> (parts.Length);
                                    for (int i=0; i<parts.Length; i++)
                                    {
                                        int cmd;
                                        // TryParse allows surrounding whitespace, so "1; 11"
                                        // works; non-numbers, zero and negatives are dropped
                                        // silently.
                                        if (int.TryParse (parts[i], out cmd) && cmd > 0)
                                        {
                                            res.Add (new RTaskData (control, cmd));
                                        }
                                    }//for each tag in the list 
                                }
                            }
                        }

                        // An empty list collapses to null, so callers test for null only.
                        if (res != null && res.Count > 0)
                            return res;
                        else
                            return null;
                    }//create task for a control by its Tag info

                    /// <summary>
                    /// Same Tag parsing over many controls, merged into one list in control order
                    /// and then Tag order; the result is null when no control yields a task.
                    /// </summary>
                    public static List<RTaskData> GetRTasksFromControls (IList<Control> controls)
                    {
                        List<RTaskData> res = null;

                        foreach (Control c in controls)
                        {
                            if (c.Tag != null)
                            {
                                if (c is DataGridView || c is TextBox)
                                {
                                    string tag = c.Tag.ToString ();

                                    string [] parts = tag.Split (';');
                                    if (parts != null && parts.Length > 0)
                                    {
                                        // The list is created on the first eligible control; its
                                        // capacity is only that control's piece count and grows as
                                        // needed.
                                        if (res == null)
                                        {
                                            res = new List<RTaskData> (parts.Length);
                                        }

                                        for (int i=0; i<parts.Length; i++)
                                        {
                                            int cmd;
                                            if (int.TryParse (parts[i], out cmd) && cmd > 0)
                                            {
                                                res.Add (new RTaskData (c, cmd));
                                            }
                                        }//for each tag in the list 
                                    }
                                }
                            }
                        }//foreach control

                        // As in the single-control version, an empty result becomes null.
                        if (res != null && res.Count > 0)
                            return res;
                        else
                            return null;
                    }//create task for a control by its Tag info
			#endregion

            /// <summary>
            /// Two frame layouts. Below 40: [channel, cmd, checksum]. From 40 on: [cmd, logical
            /// number, channel, optional three BCD date bytes, checksum]. It returns false for
            /// command numbers it does not know, and then the caller should not send. sndBuf must
            /// hold at least 7 bytes.
            /// </summary>
            public static bool MakeReadCommand (int cmdID, 
                                                object cmdData,
                                                byte channelNum, 
                                                byte logicNum, 
                                                byte [] sndBuf,
                                                ref int bytesToSend,
                                                ref int maxAnswerBytes,
                                                out bool hasAnswer)
            {
                // Every path leaves hasAnswer true.
                hasAnswer = true;//for most commands
                bool cmdCanBePacked = false;
                // An unknown long command keeps 0, which blocks the checksum step below.
                bytesToSend = 0;
                
                #region Compose command into send bytes
                    // 40 is the boundary between the two layouts, and CheckReadAnswer uses the
                    // same boundary to find the echoed fields.
                    if (cmdID < 40)
                    {
                        // Header bytes are written even for commands later refused as unpackable,
                        // so the buffer may change when false is returned.
                        sndBuf[0] = channelNum;
                        sndBuf[1] = (byte) cmdID;
                        bytesToSend = 3; // 2 data bytes and 1 checksum byte
                        // Only the listed short commands are accepted; any other number below 40
                        // returns false.
                        switch (cmdID)
                        {
                            case 1:  //рабочие параметры трубы
                            case 11: //коэффициенты по току ДД,
                            case 25: //границы расхода
                            case 29: //серийный номер РШ
                            case 31: //биты диаг. кэф.
                            case 37: //биты диаг. режима работы
                                cmdCanBePacked = true;
                                break;
                            default:
                                cmdCanBePacked = false;
                                break;
                        }//switch 
                    }
                    else
                    {
                        // The command ID is cast to byte, so IDs above 255 wrap.
                        sndBuf[0] = (byte) cmdID;
                        sndBuf[1] = logicNum;
                        sndBuf[2] = channelNum;

                        // Command numbers from 40 on other than 40, 41, 42 and 44 match no case
                        // and return false.
                        switch (cmdID)
                        {
                            case 40: // сводка
                            case 44: // состав газа
                                // Frame: cmd, logical number, channel, checksum.
                                bytesToSend = 4;
                                cmdCanBePacked = true;
                                break;
                            case 41:	// посуточные итоги за предыдущие сутки и за последние 30 суток
                            case 42:	// почасовые записи за последние сутки
                                    // The date is required for 41/42. Without a DateTime,
                                    // bytesToSend stays 0, the length test below writes no
                                    // checksum and the command is not packed.
                                    if (cmdData != null && cmdData is DateTime)
                                    {
                                        // Only the date part is sent; the time of day is ignored.
                                        DateTime dt = (DateTime) cmdData;

                                        // The year is sent relative to 2000; the byte cast wraps
                                        // for years outside 2000..2255.
                                        sndBuf[3] = BCDConverter.ByteToBCD8 ((byte) (dt.Year - 2000));
                                        sndBuf[4] = BCDConverter.ByteToBCD8 ((byte) dt.Month);
                                        sndBuf[5] = BCDConverter.ByteToBCD8 ((byte) dt.Day);
                                        // Frame: cmd, logical number, channel, year, month, day,
                                        // checksum.
                                        bytesToSend = 7;
                                        cmdCanBePacked = true;
                                    }
                                    break;
                        }//switch
                    }//else 
                #endregion 

                #region Calculate checksum
                    // Checksum makes the byte sum of the whole frame a multiple of 256. Example:
                    // channel 1, command 1 gives sum 2 and checksum 254, and 1+1+254 = 256.
                    if (cmdCanBePacked && bytesToSend > 2)
                    {
                        int sum = 0;
                        for (int i=0; i<(bytesToSend-1); i++)
                        {
                            sum += sndBuf[i];
                        }
                        // The outer % 256 turns a sum already divisible by 256 into checksum 0
                        // instead of 256.
                        sndBuf[bytesToSend-1] = (byte) ((256 - (sum % 256)) % 256);
                    }
                #endregion 

                // True only for the packable commands above, with a complete frame and checksum in
                // the buffer.
                return cmdCanBePacked;
            }//make read command

            /// <summary>
            /// Validates the checksum over recvBytes, checks that the answer echoes the command and
            /// channel in the positions its layout uses, then calls the matching parser. It returns
            /// NotDefined when a check fails or no parser exists, and BadPacket when a parser
            /// throws. recvBytes must be at least 1, because this part has no try block.
            /// </summary>
            public static AnswerPacketStatus CheckReadAnswer (
                                                DeviceType devType,
                                                byte channelNum,
                                                byte logicNum,
                                                byte [] rcvBuf,
                                                int recvBytes,
                                                RTaskData rTask)
            {
                int cmd = rTask.CommandID;

                // All floats in every answer are read with this one byte order.
                ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_4321;

                // Stays NotDefined unless a parser runs.
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                #region Check CS from device
                    int sum = 0;
                    // Same sum rule as MakeReadCommand: the last received byte must complete the
                    // sum to a multiple of 256.
                    for (int i=0; i<(recvBytes-1); i++)
                    {
                        sum += rcvBuf[i];
                    }

                    bool csOK = rcvBuf [recvBytes-1] == ((256 - (sum % 256)) % 256);
                #endregion

                if (csOK)
                {
                    #region Check request/answer channels matching
                        // Short layout: byte 0 is the channel and byte 1 the command. Long layout:
                        // byte 0 is the command and byte 2 the channel. Byte 1 of a long answer is
                        // not compared with logicNum.
                        if ( 
                            ((cmd < 40 && cmd == rcvBuf[1] && channelNum == rcvBuf[0]) || 
                            (cmd >= 40 && cmd == rcvBuf[0] && channelNum == rcvBuf[2])))
                    #endregion
                    {
                        // One conversion block is passed by ref to the parser, which reloads it
                        // for each 4-byte field.
                        Convert8BytesBlock convBlock = new Convert8BytesBlock ();

                        // paramsCount and offset are updated by the parsers through ref; nothing
                        // here reads them afterwards.
                        int paramsCount = 0;
                        // The payload starts right after the header: index 2 for short answers,
                        // index 3 for long ones.
                        int offset = cmd < 40 ? 2 : 3;

                        // Command numbers without a case leave the status at NotDefined.
                        switch (cmd)
                        {
                            case 1: //рабочие параметры ТРУБЫ
                                packetStatus = ParseAnswerFromCommand_1 (devType, rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 11://коэффициенты по току ДД,
                                packetStatus = ParseAnswerFromCommand_11 (rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 25://границы расхода
                                packetStatus = ParseAnswerFromCommand_25 (rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 29://серийный номер РШ
                                packetStatus = ParseAnswerFromCommand_29 (rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 31://биты диаг. кэф.
                            case 37://биты диаг. режима работы
                                packetStatus = ParseAnswerFromCommand_31_37 (rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 40://сводка
                                packetStatus = ParseAnswerFromCommand_40 (rcvBuf, recvBytes, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 41://посуточные итоги
                                packetStatus = ParseAnswerFromCommand_41 (rcvBuf, recvBytes, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 42://почасовые записи
                                packetStatus = ParseAnswerFromCommand_42 (rcvBuf, recvBytes, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                            case 44://состав газа
                                packetStatus = ParseAnswerFromCommand_44 (rcvBuf, rTask, bytesOrder, ref convBlock, ref paramsCount, ref offset);
                                break;
                        }//switch
                    }//if - check logic number and channel num
                }//if - check CS ok
                
                return packetStatus;
            }//check read answer


            /// <summary>
            /// Payload: seven 4-byte floats, one range-number byte, then six BCD bytes of date/time
            /// (35 bytes, 38 with header and checksum). A short buffer or an impossible date
            /// throws, which gives BadPacket, but the partly filled Values stay on the task.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_1 (
                                                    DeviceType devType,
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    // TFG selects the TFG name table; any other device type uses the GFG table.
                    string [] paramsList = devType == DeviceType.TFG ? S_Command_1_NamesTFG : S_Command_1_NamesGFG;

                    paramsCount = paramsList.Length;
                    // Names points at the shared static array, not a copy; writing into it would
                    // change the labels for every task.
                    rTask.Names = paramsList;
                    rTask.Values = new object [paramsCount];

                    // Each load reads the 4 bytes at offset into conv, and Float0 gives them as a
                    // float.
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[0] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[1] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[2] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[3] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[4] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[5] = conv.Float0;
                    offset += 4;
                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[6] = conv.Float0;
                    offset += 4;

                    // The range number is stored as a raw byte, not BCD-decoded.
                    rTask.Values[7] = rcvBuf[offset];
                    offset += 1;
                    
                    // Year, month, day, hour, minute and second each come from one BCD byte; the
                    // year is counted from 2000.
                    byte year = BCDConverter.BCDToByte (rcvBuf[offset]);
                    byte mon =  BCDConverter.BCDToByte (rcvBuf[offset+1]);
                    byte day =  BCDConverter.BCDToByte (rcvBuf[offset+2]);
                    byte h =    BCDConverter.BCDToByte (rcvBuf[offset+3]);
                    byte min =  BCDConverter.BCDToByte (rcvBuf[offset+4]);
                    byte sec =  BCDConverter.BCDToByte (rcvBuf[offset+5]);

                    // Decoded values outside calendar ranges make the DateTime constructor throw,
                    // which ends in BadPacket.
                    rTask.Values[8] = new DateTime (2000 + year, mon, day, h, min, sec);

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_1 answer data

            /// <summary>
            /// Five consecutive floats (20 payload bytes) labelled by the command 11 table.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_11 (
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    paramsCount = S_Command_11_Names.Length;
                    rTask.Names = S_Command_11_Names;
                    rTask.Values = new object [paramsCount];

                    for (int i=0; i<paramsCount; i++)
                    {
                        conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                        rTask.Values[i] = conv.Float0;
                        offset += 4;
                    }

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_11 answer data

            /// <summary>
            /// Six consecutive floats (24 payload bytes) labelled by the command 25 table.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_25 (
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    paramsCount = S_Command_25_Names.Length;
                    rTask.Names = S_Command_25_Names;
                    rTask.Values = new object [paramsCount];

                    for (int i=0; i<paramsCount; i++)
                    {
                        conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                        rTask.Values[i] = conv.Float0;
                        offset += 4;
                    }

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_25 answer data

            /// <summary>
            /// A single float with no names; consumers read only Values[0]. offset is not advanced
            /// since nothing follows.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_29 (
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    paramsCount = 1;
                    rTask.Names = null;
                    rTask.Values = new object [paramsCount];

                    conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                    rTask.Values[0] = conv.Float0;

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_29 answer data

            /// <summary>
            /// Shared by commands 31 and 37: two bytes, high byte first, combined into a ushort and
            /// BCD-decoded into one value with no names.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_31_37 (
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    paramsCount = 1;
                    rTask.Names = null;
                    rTask.Values = new object [paramsCount];

                    ushort val = (ushort) ((rcvBuf[offset] << 8) | rcvBuf[offset+1]);
                    rTask.Values[0] = BCDConverter.BCDToUInt16 (val);

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_31_37 answer data

            /// <summary>
            /// Payload: two 2-byte BCD numbers, six BCD date/time bytes, four floats, then two
            /// durations read from fixed buffer indexes. A 15-byte answer is treated as carrying
            /// only the first three values.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_40 (
                                                    byte [] rcvBuf,
                                                    int recvBytes,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    //for packet in state "NoSummary"
                    paramsCount = recvBytes == 15 ? 3 : S_Command_40_Names.Length;
                    // Names keeps all nine labels even when Values has three.
                    rTask.Names = S_Command_40_Names;
                    rTask.Values = new object [paramsCount];

                    //задается в BCD формате
                    ushort num = (ushort) ((rcvBuf[offset] << 8) | rcvBuf[offset+1]);
                    rTask.Values[0] = BCDConverter.BCDToUInt16 (num);
                    offset += 2;
                    num = (ushort) ((rcvBuf[offset] << 8) | rcvBuf[offset+1]);
                    rTask.Values[1] = BCDConverter.BCDToUInt16 (num);
                    offset += 2;

                    byte year = BCDConverter.BCDToByte (rcvBuf[offset]);
                    byte mon =  BCDConverter.BCDToByte (rcvBuf[offset+1]);
                    byte day =  BCDConverter.BCDToByte (rcvBuf[offset+2]);
                    byte h =    BCDConverter.BCDToByte (rcvBuf[offset+3]);
                    byte min =  BCDConverter.BCDToByte (rcvBuf[offset+4]);
                    byte sec =  BCDConverter.BCDToByte (rcvBuf[offset+5]);

                    // Decoded like the command 1 date; invalid values throw and give BadPacket.
                    rTask.Values[2] = new DateTime (2000 + year, mon, day, h, min, sec);
                    offset += 6;

                    // Only a full answer has the floats and durations.
                    if (paramsCount > 3)
                    {
                        //порядок описан в соответствии с положением в памяти устройства

                        for (int i=0; i<4; i++)
                        {
                            // With the payload at 3, the floats sit at indexes 13, 17, 21 and 25,
                            // so the last one ends before index 29.
                            conv.LoadDataFromBytesBuf_4 (rcvBuf, offset, bytesOrder);
                            rTask.Values[3+i] = conv.Float0;
                            offset += 4;
                        }
                        
                        // Hours come from indexes 31–32, high byte first, and minutes from index
                        // 30 as a raw byte; index 29 is skipped. Example: 0x01, 0x02 with minute
                        // byte 5 gives 258 h 5 min. These indexes are absolute and do not follow
                        // offset.
                        rTask.Values[7] = new TimeSpan ((rcvBuf[31] << 8) | rcvBuf[32], rcvBuf[30], 0);
                        // Same pattern for the second duration: hours from indexes 35–36, minutes
                        // from index 34; index 33 is skipped.
                        rTask.Values[8] = new TimeSpan ((rcvBuf[35] << 8) | rcvBuf[36], rcvBuf[34], 0);
                    }

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_40 answer data

            /// <summary>
            /// Payload: three BCD bytes echoing the requested date, six BCD bytes of device
            /// date/time, and in a full answer a BCD start hour, four floats and a two-byte BCD
            /// duration. A SummaryDayData copy is built along the way and attached as OutData. A
            /// 14-byte answer means no data for that day.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_41 (
                                                    byte [] rcvBuf,
                                                    int recvBytes,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    // Detail container filled alongside Values and attached to OutData in both
                    // branches.
                    SummaryDayData sdd = new SummaryDayData ();
                    //for packet in state "NoSummary"
                    paramsCount = recvBytes == 14 ? 3 : S_Command_41_Names.Length;
                    // Shared static names; the no-data branch clones them before changing any
                    // entry.
                    rTask.Names = S_Command_41_Names;
                    rTask.Values = new object [paramsCount];

                    byte year =     BCDConverter.BCDToByte (rcvBuf[offset]);
                    // Day and month are printed as hex bytes, which shows a BCD byte's two digits
                    // unchanged (0x15 prints "15"); only the year is decoded here.
                    rTask.Values[0] = string.Format ("{0:X2}.{1:X2}.{2}", rcvBuf[offset+2], rcvBuf[offset+1], 2000 + year);
                    // Built from decoded bytes; an invalid request date throws and gives
                    // BadPacket.
                    sdd.DateTimeRequesting = new DateTime (2000 + year, 
                        BCDConverter.BCDToByte (rcvBuf[offset+1]), BCDConverter.BCDToByte (rcvBuf[offset+2]));
                    offset += 3;

                    year =      BCDConverter.BCDToByte (rcvBuf[offset]);
                    byte mon =  BCDConverter.BCDToByte (rcvBuf[offset+1]);
                    byte day =  BCDConverter.BCDToByte (rcvBuf[offset+2]);
                    byte h =    BCDConverter.BCDToByte (rcvBuf[offset+3]);
                    byte min =  BCDConverter.BCDToByte (rcvBuf[offset+4]);
                    byte sec =  BCDConverter.BCDToByte (rcvBuf[offset+5]);

                    // Stored in both the container and Values[1].
                    sdd.DeviceDateTime = new DateTime (2000 + year, mon, day, h, min, sec);
                    rTask.Values[1] = sdd.DeviceDateTime;
                    offset += 6;

                    if (paramsCount > 3)
                    {
                        //порядок описан в соответствии с положением в памяти устройства
                        sdd.HasNoData = false;

                        // Post-increment reads the start-hour byte and moves offset one byte on to
                        // the first float.
                        sdd.BegH =   BCDConverter.BCDToByte (rcvBuf[offset++]);
                        rTask.Values[2] = sdd.BegH;

						// Each of the four floats is copied to both the container and Values, in
						// the order they appear in the answer.
						conv.LoadDataFromBytesBuf_4(rcvBuf, offset, bytesOrder);
						sdd.V = conv.Float0;
						rTask.Values[3] = conv.Float0;
                        offset += 4;

						conv.LoadDataFromBytesBuf_4(rcvBuf, offset, bytesOrder);
						sdd.T = conv.Float0;
						rTask.Values[4] = conv.Float0;
                        offset += 4;

						conv.LoadDataFromBytesBuf_4(rcvBuf, offset, bytesOrder);
						sdd.P = conv.Float0;
						rTask.Values[5] = conv.Float0;
                        offset += 4;

						conv.LoadDataFromBytesBuf_4(rcvBuf, offset, bytesOrder);
						sdd.Vvost = conv.Float0;
						rTask.Values[6] = conv.Float0;
                        offset += 4;
                        
                        //duration of untight
                        h = BCDConverter.BCDToByte (rcvBuf [offset]);
                        // Duration minutes, BCD-decoded like the hours.
                        min = BCDConverter.BCDToByte (rcvBuf [offset+1]);

                        // Total in minutes: 2 h 30 min gives 150.
                        sdd.NSTime = (h * 60 + min);
                        // Display text for the same value, for example "02 ч 30 мин".
                        rTask.Values[7] = string.Format ("{0:D2} ч {1:D2} мин", h, min);
                    }
                    else
                    {
                        // The clone keeps the static table unchanged for other tasks when slot 2
                        // is renamed.
                        rTask.Names = (string[]) rTask.Names.Clone ();
                        // Slot 2 now labels a state instead of the start hour.
                        rTask.Names[2] = "Состояние";
                        rTask.Values[2] = "Нет данных";
                        // Lets OutData consumers tell a no-data day from a filled one.
                        sdd.HasNoData = true;
                    }

                    // Set on both branches, but only when no exception occurred before this point.
                    rTask.OutData = sdd; //embed object-container with detailed data

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_41 answer data

            /// <summary>
            /// The whole answer, from the payload offset up to recvBytes, is given to DayData.
            /// Names and Values are cleared, so consumers use only OutData. An exception in the
            /// DayData constructor gives BadPacket.
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_42 (
                                                    byte [] rcvBuf,
                                                    int recvBytes,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    rTask.Names = null;
                    rTask.Values = null;

                    rTask.OutData = new DayData (rcvBuf, offset, recvBytes);

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_42 answer data

            /// <summary>
            /// Payload: six BCD date/time bytes, then eight floats labelled by the command 44 table
            /// (38 payload bytes).
            /// </summary>
            private static AnswerPacketStatus ParseAnswerFromCommand_44 (
                                                    byte [] rcvBuf,
                                                    RTaskData rTask,
                                                    ModBusBytesOrder bytesOrder,
                                                    ref Convert8BytesBlock conv,
                                                    ref int paramsCount,
                                                    ref int offset)
            {
                AnswerPacketStatus packetStatus = AnswerPacketStatus.NotDefined;

                try
                {
                    paramsCount = S_Command_44_Names.Length;
                    rTask.Names = S_Command_44_Names;
                    rTask.Values = new object [paramsCount];

                    byte year = BCDConverter.BCDToByte (rcvBuf[offset]);
                    byte mon =  BCDConverter.BCDToByte (rcvBuf[offset+1]);
                    byte day =  BCDConverter.BCDToByte (rcvBuf[offset+2]);
                    byte h =    BCDConverter.BCDToByte (rcvBuf[offset+3]);
                    byte min =  BCDConverter.BCDToByte (rcvBuf[offset+4]);
                    byte sec =  BCDConverter.BCDToByte (rcvBuf[offset+5]);

                    rTask.Values[0] = new DateTime (2000 + year, mon, day, h, min, sec);
                    offset += 6;

                    for (int i=1; i<paramsCount; i++)
                    {
						conv.LoadDataFromBytesBuf_4(rcvBuf, offset, bytesOrder);
						// A NaN component is stored as null, so consumers can tell a missing value
						// from a real reading.
						if (float.IsNaN(conv.Float0))
						{
								rTask.Values[i] = null;
						}
						else
						{
								rTask.Values[i] = conv.Float0;
						}
                        offset += 4;
                    }

                    packetStatus = AnswerPacketStatus.PacketOK;
                }
                catch
                {
                    packetStatus = AnswerPacketStatus.BadPacket;
                }

                return packetStatus;
            }//parse command_44 answer data
        #endregion 


        #region public static methods for errors
            /// <summary>
            /// Fills the command 44 task with the placeholder in every slot, matching the parser's
            /// Names/Values shape.
            /// </summary>
            internal static void SetNoAnswer_Cmd_44 (RTaskData rTask)
            {
				rTask.Names = S_Command_44_Names;
				rTask.Values = new object[S_Command_44_Names.Length];
				for (int i = 0; i < S_Command_44_Names.Length; i++)
					rTask.Values[i] = S_NotRead;
            }//cmd 44

			/// <summary>
			/// Same shape as the command 29 parser: no names and one value.
			/// </summary>
			internal static void SetNoAnswer_Cmd_29(RTaskData rTask)
			{
				rTask.Names = null;
				rTask.Values = new object[1] { S_NotRead};
			}//cmd 29

			/// <summary>
			/// Five placeholder values under the command 11 names, in the parser's layout.
			/// </summary>
			internal static void SetNoAnswer_Cmd_11(RTaskData rTask)
			{
				rTask.Names = S_Command_11_Names;
				rTask.Values = new object[S_Command_11_Names.Length];
				for (int i = 0; i < S_Command_11_Names.Length; i++)
					rTask.Values[i] = S_NotRead;
			}//cmd 11
		#endregion 

        /// <summary>
        /// Set only by the three-argument constructor; tasks built from control Tags leave it null.
        /// </summary>
        public readonly object InData;
        /// <summary>
        /// Holds SummaryDayData for command 41 and DayData for command 42; the other parsers leave
        /// it untouched.
        /// </summary>
        public object OutData;

        /// <summary>
        /// The control whose Tag produced the task.
        /// </summary>
        public readonly Control ControlRef;
        /// <summary>
        /// Decides the frame layout (below 40 or not) and which parser handles the answer.
        /// </summary>
        public readonly int CommandID;

        /// <summary>
        /// Meant for a status like the one CheckReadAnswer returns; the methods here return the
        /// status instead of storing it.
        /// </summary>
        public AnswerPacketStatus AnswerStatus;

        /// <summary>
        /// May be a shared static table, a clone (command 41 with no data) or null (commands 29,
        /// 31/37, 42), and may be longer than Values.
        /// </summary>
        public string [] Names;
        /// <summary>
        /// Boxed values in the same order as Names; null entries mark NaN components in command 44.
        /// </summary>
        public object [] Values;

        /// <summary>
        /// Two-argument form used by the Tag parsing methods; InData stays null.
        /// </summary>
        public RTaskData (Control _control, int _command)
        {
            ControlRef = _control;
            CommandID = _command;
        }//constructor

        /// <summary>
        /// Also stores InData, which is readonly and can only be set here.
        /// </summary>
        public RTaskData (Control _control, int _command, object _InData)
        {
            ControlRef = _control;
            CommandID = _command;
            InData = _InData;
        }//constructor
    }//class RTasksData
}
