/*
 * Runs the real main window against a device process. Connect points the port box at the process's
 * link path and clicks connect. Click presses a button and pumps messages until the exchange group
 * is enabled again. The tests then read grid cells, the report form or the log. Each Device is
 * disposed only after Ui.Run has disposed every open form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TFG_GFG_OldProto.Tests
{
    /// <summary>
    /// The jobs of the main window, as Program starts it, against the flow meter stand-in.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// The tests read results right after this returns, so the connect click has done its work
        /// by the time PerformClick returns. The device answers logical number 255;
        /// WrongLogicalNumberGivesNoAnswer uses 7 instead.
        /// </summary>
        internal static FormMain Connect(Device device, string phone = "", int logic = 255)
        {
            FormMain form = new FormMain();
            form.Show();
            Ui.Find<ComboBox>(form, "comboBoxPort").Text = device.Link;
            // The speed is picked by its position in the list, not by its value.
            Ui.Find<ComboBox>(form, "comboBoxSpeed").SelectedIndex = 3;
            Ui.Find<TextBox>(form, "textBoxPhone").Text = phone;
            Ui.Find<NumericUpDown>(form, "numericUpDownLogicNum").Value = logic;
            Ui.Find<Button>(form, "buttonConnect").PerformClick();
            return form;
        }

        internal static void Click(FormMain form, string button)
        {
            Ui.Find<Button>(form, button).PerformClick();
            // An enabled exchange group is taken as the end of the exchange; WaitFor fails after
            // its 30 s default.
            Ui.WaitFor(() => Ui.Find<GroupBox>(form, "groupBoxExchange").Enabled);
        }

        internal static object Cell(FormMain form, string grid, int row)
        {
            // Column 1 holds the value; a missing grid name throws.
            return Ui.Find<DataGridView>(form, grid).Rows[row].Cells[1].Value;
        }

        internal static string LogText(FormMain form)
        {
            return Ui.Find<RichTextBox>(form, "richTextBoxLog").Text;
        }

        [Fact]
        public void ReadShowsTheDeviceValues()
        {
            using (Device device = new Device())
                Ui.Run(() =>
                {
                    FormMain form = Connect(device);
                    Click(form, "buttonRead");
                    Assert.Equal(12.5f, Cell(form, "dataGridView1", 0));
                    Assert.Equal(160f, Cell(form, "dataGridView25", 1));
                    Assert.Equal(92.5f, Cell(form, "dataGridView44", 1));
                    // The float from the read is shown as plain digits with no fraction.
                    Assert.Equal("1234567", Ui.Find<TextBox>(form, "textBox29").Text);
                    Assert.Equal((ushort)5678, Cell(form, "dataGridView40", 1));
                });
        }

        [Fact]
        public void DayReportHoldsTheDayArchive()
        {
            using (Device device = new Device())
                Ui.Run(() =>
                {
                    FormMain form = Connect(device);
                    Ui.Find<DateTimePicker>(form, "dateTimePickerReport").Value = DateTime.Today.AddDays(-1);
                    Click(form, "buttonDayReport");
                    FormReport report = Ui.OpenForm<FormReport>();
                    Assert.True(report.P_ReportMaked);
                    DataGridView rows = Ui.Find<DataGridView>(report, "dataGridViewReport");
                    Assert.Equal(24, rows.RowCount);
                    // The hourly volumes in column 1 must add up to the total label to two decimal
                    // places. float.Parse reads that label with the current culture.
                    float sum = rows.Rows.Cast<DataGridViewRow>().Sum(r => (float)r.Cells[1].Value);
                    Assert.Equal(sum, float.Parse(Ui.Find<Label>(report, "labelRep_Vn").Text), 2);
                    Assert.Equal("5678", Ui.Find<Label>(report, "labelRep_SerialPP").Text);
                });
        }

        [Fact]
        public void MonthReportHasARowPerDay()
        {
            using (Device device = new Device())
                Ui.Run(() =>
                {
                    FormMain form = Connect(device);
                    DateTime month = DateTime.Today.AddMonths(-1);
                    Ui.Find<DateTimePicker>(form, "dateTimePickerReport").Value = month;
                    Click(form, "buttonMonthReport");
                    FormReport report = Ui.OpenForm<FormReport>();
                    Assert.True(report.P_ReportMaked);
                    // There is one row per day of the chosen month, so 28 to 31 rows.
                    Assert.Equal(DateTime.DaysInMonth(month.Year, month.Month), Ui.Find<DataGridView>(report, "dataGridViewReport").RowCount);
                });
        }

        [Fact]
        public void WriteFlowLimitsNeedsThePassword()
        {
            using (Device device = new Device("--password 123456"))
                Ui.Run(() =>
                {
                    FormMain form = Connect(device);
                    Click(form, "buttonRead");
                    DataGridView limits = Ui.Find<DataGridView>(form, "dataGridView25");

                    // The value is typed as text. After the write the cell is read back from the
                    // device, so it holds a float again.
                    limits.Rows[0].Cells[1].Value = "3.5";
                    Ui.AnswerPassword("654321");
                    Click(form, "buttonWriteFlowLimits");
                    // A wrong password leaves the device's old value, 2, which replaces the edit.
                    Assert.Equal(2f, Cell(form, "dataGridView25", 0));

                    limits.Rows[0].Cells[1].Value = "3.5";
                    Ui.AnswerPassword("123456");
                    Click(form, "buttonWriteFlowLimits");
                    Assert.Equal(3.5f, Cell(form, "dataGridView25", 0));
                });
        }

        [Fact]
        public void WriteGasCompositionChangesTheDevice()
        {
            using (Device device = new Device())
                Ui.Run(() =>
                {
                    FormMain form = Connect(device);
                    Click(form, "buttonRead");
                    Ui.Find<DataGridView>(form, "dataGridView44").Rows[8].Cells[1].Value = "0.25";
                    // The device started without a password option accepts 000000.
                    Ui.AnswerPassword("000000");
                    Click(form, "buttonWriteGasMix");
                    Assert.Equal(0.25f, Cell(form, "dataGridView44", 8));
                    // Only the edited row changes; row 1 keeps 92.5.
                    Assert.Equal(92.5f, Cell(form, "dataGridView44", 1));
                });
        }

        [Fact]
        public void WrongLogicalNumberGivesNoAnswer()
        {
            using (Device device = new Device())
                Ui.Run(() =>
                {
                    FormMain form = Connect(device, logic: 7);
                    Click(form, "buttonRead");
                    // Command 44 carries the logical number, gets no reply and shows the not-read
                    // text. Command 1 is framed without that number (see
                    // ProtocolTests.ReadRequestFrames), so it still reads 12.5.
                    Assert.Equal("Не считано", Cell(form, "dataGridView44", 1));
                    Assert.Contains("Команда 44: нет ответа", LogText(form));
                    Assert.Equal(12.5f, Cell(form, "dataGridView1", 0));
                });
        }
    }
}
