/*
 * Runs the main window over a device process in modem mode. That process answers AT commands,
 * connects only to the number given by --phone, and can raise an incoming call or an SMS. The
 * tests check the log and buttons, and Device.Saw confirms which commands reached the modem. The
 * disconnect tests drive the modal disconnect dialog from a forms timer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TFG_GFG_OldProto.Tests
{
    /// <summary>
    /// The main window over the GSM modem, against the stand-in in its modem mode.
    /// </summary>
    public class ModemTests
    {
        [Fact]
        public void DialAndRead()
        {
            using (Device device = new Device("--modem --phone 5551234"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5551234");
                    MainFormTests.Click(form, "buttonRead");
                    Assert.Equal(92.5f, MainFormTests.Cell(form, "dataGridView44", 1));
                    string log = MainFormTests.LogText(form);
                    Assert.Contains("<ModemInfo ModemID='0'", log);
                    Assert.Contains("Manufacturer='StandIn'", log);
                    Assert.Contains("IMEI='356938035643809'", log);
                    // Level and BER here are decoded from the packed value in the same way as in
                    // FormTests.ModemInfoXml.
                    Assert.Contains("Operator='LOCALNET' GsmStatus='Registered' Level='-73' BER='0..0,2%'", log);
                });
        }

        [Fact]
        public void DisconnectEndsTheCall()
        {
            using (Device device = new Device("--modem"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5551234");
                    Assert.True(Ui.Find<Button>(form, "buttonDisconnect").Enabled);
                    Ui.Find<Button>(form, "buttonDisconnect").PerformClick();
                    // The click returns only after the disconnect dialog has closed.
                    Assert.Null(Ui.OpenForm<FormDisconnectModem>());
                    Assert.Contains("Состояние модема: Ready", MainFormTests.LogText(form));
                    // +++ is sent before ATH, so waiting for the hang-up also covers the escape
                    // sequence checked next.
                    Ui.WaitFor(() => device.Saw("AT ATH"));
                    Assert.True(device.Saw("+++"));
                    Assert.True(Ui.Find<Button>(form, "buttonConnect").Enabled);
                });
        }

        [Fact]
        public void DisconnectShowsTheFailure()
        {
            using (Device device = new Device("--modem"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5551234");
                    // The process is frozen: the port stays open, but nothing replies, so the
                    // switch to command mode fails.
                    device.Pause();
                    Assert.Equal("Переход в режим команд...СБОЙ", DisconnectAndCloseBox(form)[1]);
                    Assert.Contains("Состояние модема: Unknown", MainFormTests.LogText(form));
                });
        }

        [Fact]
        public void DisconnectShowsAPortError()
        {
            using (Device device = new Device("--modem"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5551234");
                    // The process is gone, so the port itself fails.
                    device.Stop();
                    Assert.Equal("Ошибка при завершении сеанса связи", DisconnectAndCloseBox(form)[0]);
                });
        }

        /// <summary>
        /// Presses «Отключить» and closes the message box that follows. Returns its caption and
        /// the disconnect dialog's log at that moment; both null when no box came in 20 s (the
        /// dialog is closed then).
        /// </summary>
        static string[] DisconnectAndCloseBox(FormMain form)
        {
            string[] shown = new string[2];
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // A forms timer ticks on this thread inside the modal loop of the click, so it can act
            // before PerformClick returns. That is why it must start before the click.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Any form other than the main window and the disconnect dialog is taken to be the
                // message box.
                Form box = Application.OpenForms.OfType<Form>().FirstOrDefault(f => !(f is FormMain) && !(f is FormDisconnectModem));
                // The dialog's log is read before the box closes. If 20 s pass with no box, the
                // dialog is closed and both slots stay null.
                if (box != null)
                {
                    shown[0] = box.Text;
                    shown[1] = Ui.Find<RichTextBox>(Ui.OpenForm<FormDisconnectModem>(), "richTextBox1").Text;
                    box.Close();
                }
                else if (DateTime.Now > deadline)
                    Ui.OpenForm<FormDisconnectModem>()?.Close();
                else return;
                // This is reached after either branch, so the timer acts only once.
                timer.Stop();
            };
            timer.Start();
            Ui.Find<Button>(form, "buttonDisconnect").PerformClick();
            return shown;
        }

        [Fact]
        public void WrongNumberFailsTheDial()
        {
            using (Device device = new Device("--modem --phone 5551234"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5550000");
                    // After the failed dial the window is back in its disconnected state.
                    Assert.Contains("Не удалось установить соединение с номером 5550000", MainFormTests.LogText(form));
                    Assert.True(Ui.Find<Button>(form, "buttonConnect").Enabled);
                    Assert.False(Ui.Find<GroupBox>(form, "groupBoxExchange").Enabled);
                });
        }

        [Fact]
        public void IncomingCallAndMessageAreLogged()
        {
            using (Device device = new Device("--modem --ring 89001112233 --sms Hello"))
                Ui.Run(() =>
                {
                    FormMain form = MainFormTests.Connect(device, "5551234");
                    string log = MainFormTests.LogText(form);
                    Assert.Contains("Входящий вызов с номера 89001112233 отклонён", log);
                    Assert.Contains("SMS №1: Hello", log);
                    // The call is refused with ATH, and the message is read with AT+CMGR=1; index
                    // 1 matches SMS №1 in the log.
                    Assert.True(device.Saw("AT ATH"));
                    Assert.True(device.Saw("AT AT+CMGR=1"));
                });
        }
    }
}
