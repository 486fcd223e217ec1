/*
 * Drives the report form, the password form and the modem state text directly, with no device
 * attached. The form tests run through Ui.Run on the shared UI thread. They call the report's
 * loading methods in the order the main window would, and after each step they check labels, grid
 * cells and the progress shown in the title. The modem test uses no form at all.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIX;
using Xunit;

namespace TFG_GFG_OldProto.Tests
{
    /// <summary>
    /// The report and password forms, and the modem state text.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Searches the whole form; a name that is missing makes Ui.Find throw instead of returning
        /// null.
        /// </summary>
        static string Text(Form f, string label)
        {
            return Ui.Find<Control>(f, label).Text;
        }

        [Fact]
        public void DayReportIsFilledStepByStep()
        {
            Ui.Run(() =>
            {
                FormReport r = new FormReport(ReportMode.DayReport);
                r.Show();
                r.M_LoadDeviceInfo("ТФГ", "5678", "1234");
                Assert.Equal(new[] { "ТФГ", "5678", "1234" }, new[] { Text(r, "labelRep_Device"), Text(r, "labelRep_SerialPP"), Text(r, "labelRep_SerialVRG") });
                // Device info on its own already moves the day report's title to 25%.
                Assert.EndsWith(" - 25%", r.Text);

                // AllowUserToAddRows is off, so the source grid has just the three rows added here
                // and no trailing new row.
                DataGridView gas = new DataGridView { ColumnCount = 2, AllowUserToAddRows = false };
                gas.Rows.Add("Дата/время", null);
                gas.Rows.Add("Метан (%)", 92.5f);
                gas.Rows.Add("Этан (%)", 3.25f);
                r.M_LoadGazMixTable(gas.Rows);
                DataGridView gasTable = Ui.Find<DataGridView>(r, "dataGridView_GMTLM");
                // The copy has two rows because the source's first row, date/time, is left out and
                // the table starts at Метан.
                Assert.Equal(2, gasTable.RowCount);
                Assert.Equal("Метан (%)", gasTable.Rows[0].Cells[0].Value);

                r.M_LoadSumDayData(new SummaryDayData { BegH = 10, NSTime = 135, V = 300.5f, Vvost = 15f }, true);
                // NSTime is in minutes, so 135 is shown as 02ч 15мин (2 × 60 + 15).
                Assert.Equal(new[] { "10", "02ч 15мин", "300.5", "15" },
                    new[] { Text(r, "labelRep_Nach"), Text(r, "labelRep_NSTime"), Text(r, "labelRep_Vn"), Text(r, "labelRep_Vvost_n") });

                // 254 is the length of the Frame42 reply.
                r.M_LoadDayData(new DayData(ProtocolTests.Frame42(), 3, 254));
                DataGridView rows = Ui.Find<DataGridView>(r, "dataGridViewReport");
                // Column 1 holds the hour's volume and column 3 a running total. Hour 0 gives 10
                // and hour 1 adds 2, making 12, and the zero hours after it keep 12 through row
                // 23.
                Assert.Equal(24, rows.RowCount);
                Assert.Equal(new object[] { "01", 2f, null, 12f, -0.5f }, new[] { 0, 1, 2, 3, 4 }.Select(i => rows.Rows[1].Cells[i].Value));
                Assert.Equal(12f, rows.Rows[23].Cells[3].Value);
                Assert.EndsWith(" - 100%", r.Text);
                // Even at 100% printing stays off until the report is marked as made.
                Assert.False(Ui.Find<Button>(r, "buttonPrint").Enabled);

                r.P_ReportMaked = true;
                Assert.EndsWith(" - Отчёт сформирован", r.Text);
                Assert.True(Ui.Find<Button>(r, "buttonGFGAReportSaveToFile").Enabled);
            });
        }

        [Fact]
        public void MonthReportKeepsRunningTotals()
        {
            Ui.Run(() =>
            {
                // In month mode each M_LoadSumDayData call appends a day row and adds into the
                // totals instead of replacing them.
                FormReport r = new FormReport(ReportMode.MonthReport);
                r.Show();
                r.M_LoadDeviceInfo("ГФГ", "1", "2");
                r.M_LoadSumDayData(new SummaryDayData { DateTimeRequesting = new DateTime(2026, 11, 1), BegH = 10, V = 100f, Vvost = 5f, NSTime = 30 }, false);
                r.M_LoadSumDayData(new SummaryDayData { DateTimeRequesting = new DateTime(2026, 11, 2), BegH = 11, V = 50f, NSTime = 45 }, false);
                DataGridView rows = Ui.Find<DataGridView>(r, "dataGridViewReport");
                Assert.Equal(2, rows.RowCount);
                // Row 1 is the second day: volume 50, an unset Vvost read as 0, and a running
                // volume of 100 + 50 = 150.
                Assert.Equal(new object[] { "02", 50f, 0f, 150f }, new[] { 0, 1, 2, 3 }.Select(i => rows.Rows[1].Cells[i].Value));
                Assert.Equal("00 ч 45 мин", rows.Rows[1].Cells[6].Value);
                // The totals keep the first day's start hour, 10. NSTime adds up to 30 + 45 = 75
                // minutes, shown as 01 ч 15 мин, and volume adds up to 150.
                Assert.Equal(new[] { "10", "01 ч 15 мин", "150", "5" },
                    new[] { Text(r, "labelRep_Nach"), Text(r, "labelRep_NSTime"), Text(r, "labelRep_Vn"), Text(r, "labelRep_Vvost_n") });
                // The caption names the month of the first loaded day, formatted with the current
                // culture.
                Assert.Equal("Отчёт за " + new DateTime(2026, 11, 1).ToString("MMMM yyyy"), Text(r, "groupBoxReportInfo"));
                Assert.EndsWith(" - 9%", r.Text);
            });
        }

        [Fact]
        public void PasswordNeedsEveryDigit()
        {
            Ui.Run(() =>
            {
                FormEnterPwd f = new FormEnterPwd();
                // With six digits required, OK stays off for five digits and turns on at six.
                f.M_PasswordOptions(6);
                f.Show();
                MaskedTextBox box = Ui.Find<MaskedTextBox>(f, "maskedTextBox1");
                Button ok = Ui.Find<Button>(f, "button1");
                box.Text = "12345";
                Assert.False(ok.Enabled);
                box.Text = "123456";
                Assert.True(ok.Enabled);
                Assert.Equal("123456", f.P_Password);
            });
        }

        [Fact]
        public void ModemInfoXml()
        {
            ATModemState s = new ATModemState { Manufacturer = "M", IMEI = 5, Operator = "OP", GsmStatus = UniATModem.GsmRegStatus.Roaming };
            // In Unknown state the XML holds only ID, timestamp and status, even though other
            // fields are set.
            Assert.Equal("\t<ModemInfo ModemID='0' TimeStampMS='0' Status='Unknown'/>", s.GetInfoXML(true));

            s.Status = StateEnum.Ready;
            // BER sits in the high 16 bits and level in the low 16. Level 20 gives −113 + 2 × 20 =
            // −73 dBm, as on the usual AT+CSQ scale, and BER class 2 reads 0,4..0,8%.
            s.LevelAndBERPackedValue = (2u << 16) | 20;
            Assert.Equal("\t<ModemInfo ModemID='0' TimeStampMS='0' Status='Ready' Manufacturer='M' FWVersion='' TAModel='' IMEI='5'" +
                " Operator='OP' GsmStatus='Roaming' Level='-73' BER='0,4..0,8%'/>", s.GetInfoXML(false));
            // Level 99 and BER 7 both come out as empty attributes.
            s.LevelAndBERPackedValue = (7u << 16) | 99;
            Assert.EndsWith(" Level='' BER=''/>", s.GetInfoXML(false));

            s.Status = StateEnum.CommCSD;
            Assert.EndsWith(" IMEI='5'/>", s.GetInfoXML(false));
            // Going back to Unknown clears the stored manufacturer.
            s.Status = StateEnum.Unknown;
            Assert.Null(s.Manufacturer);
        }
    }
}
