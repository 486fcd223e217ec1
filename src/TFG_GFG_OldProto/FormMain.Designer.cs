namespace TFG_GFG_OldProto
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxConnection = new System.Windows.Forms.GroupBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.comboBoxSpeed = new System.Windows.Forms.ComboBox();
            this.labelPhone = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.labelLogicNum = new System.Windows.Forms.Label();
            this.numericUpDownLogicNum = new System.Windows.Forms.NumericUpDown();
            this.labelDeviceType = new System.Windows.Forms.Label();
            this.comboBoxDeviceType = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.groupBoxExchange = new System.Windows.Forms.GroupBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonWriteFlowLimits = new System.Windows.Forms.Button();
            this.buttonWriteGasMix = new System.Windows.Forms.Button();
            this.dateTimePickerReport = new System.Windows.Forms.DateTimePicker();
            this.buttonDayReport = new System.Windows.Forms.Button();
            this.buttonMonthReport = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageParams = new System.Windows.Forms.TabPage();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.tabPageGas = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView1_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView1_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView40 = new System.Windows.Forms.DataGridView();
            this.dataGridView40_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView40_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView11 = new System.Windows.Forms.DataGridView();
            this.dataGridView11_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView11_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView25 = new System.Windows.Forms.DataGridView();
            this.dataGridView25_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView25_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView44 = new System.Windows.Forms.DataGridView();
            this.dataGridView44_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView44_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label29 = new System.Windows.Forms.Label();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.textBox31 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.textBox37 = new System.Windows.Forms.TextBox();
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.groupBoxConnection.SuspendLayout();
            this.groupBoxExchange.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageParams.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabPageGas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLogicNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView44)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.labelPort);
            this.groupBoxConnection.Controls.Add(this.comboBoxPort);
            this.groupBoxConnection.Controls.Add(this.labelSpeed);
            this.groupBoxConnection.Controls.Add(this.comboBoxSpeed);
            this.groupBoxConnection.Controls.Add(this.labelPhone);
            this.groupBoxConnection.Controls.Add(this.textBoxPhone);
            this.groupBoxConnection.Controls.Add(this.labelLogicNum);
            this.groupBoxConnection.Controls.Add(this.numericUpDownLogicNum);
            this.groupBoxConnection.Controls.Add(this.labelDeviceType);
            this.groupBoxConnection.Controls.Add(this.comboBoxDeviceType);
            this.groupBoxConnection.Controls.Add(this.buttonConnect);
            this.groupBoxConnection.Controls.Add(this.buttonDisconnect);
            this.groupBoxConnection.Location = new System.Drawing.Point(12, 12);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(260, 195);
            this.groupBoxConnection.TabIndex = 0;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Подключение";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 25);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(90, 13);
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Порт:";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.Location = new System.Drawing.Point(110, 22);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(140, 20);
            this.comboBoxPort.TabIndex = 1;
            // 
            // labelSpeed
            // 
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.Location = new System.Drawing.Point(10, 52);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(90, 13);
            this.labelSpeed.TabIndex = 2;
            this.labelSpeed.Text = "Скорость:";
            // 
            // comboBoxSpeed
            // 
            this.comboBoxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeed.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxSpeed.Location = new System.Drawing.Point(110, 49);
            this.comboBoxSpeed.Name = "comboBoxSpeed";
            this.comboBoxSpeed.Size = new System.Drawing.Size(140, 20);
            this.comboBoxSpeed.TabIndex = 3;
            // 
            // labelPhone
            // 
            this.labelPhone.AutoSize = true;
            this.labelPhone.Location = new System.Drawing.Point(10, 79);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(90, 13);
            this.labelPhone.TabIndex = 4;
            this.labelPhone.Text = "Телефон:";
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(110, 76);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(140, 20);
            this.textBoxPhone.TabIndex = 5;
            // 
            // labelLogicNum
            // 
            this.labelLogicNum.AutoSize = true;
            this.labelLogicNum.Location = new System.Drawing.Point(10, 106);
            this.labelLogicNum.Name = "labelLogicNum";
            this.labelLogicNum.Size = new System.Drawing.Size(90, 13);
            this.labelLogicNum.TabIndex = 6;
            this.labelLogicNum.Text = "Логический номер:";
            // 
            // numericUpDownLogicNum
            // 
            this.numericUpDownLogicNum.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownLogicNum.Location = new System.Drawing.Point(110, 103);
            this.numericUpDownLogicNum.Name = "numericUpDownLogicNum";
            this.numericUpDownLogicNum.Size = new System.Drawing.Size(140, 20);
            this.numericUpDownLogicNum.TabIndex = 7;
            // 
            // labelDeviceType
            // 
            this.labelDeviceType.AutoSize = true;
            this.labelDeviceType.Location = new System.Drawing.Point(10, 133);
            this.labelDeviceType.Name = "labelDeviceType";
            this.labelDeviceType.Size = new System.Drawing.Size(90, 13);
            this.labelDeviceType.TabIndex = 8;
            this.labelDeviceType.Text = "Тип прибора:";
            // 
            // comboBoxDeviceType
            // 
            this.comboBoxDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceType.Items.AddRange(new object[] {
            "ТФГ",
            "ГФГ"});
            this.comboBoxDeviceType.Location = new System.Drawing.Point(110, 130);
            this.comboBoxDeviceType.Name = "comboBoxDeviceType";
            this.comboBoxDeviceType.Size = new System.Drawing.Size(140, 20);
            this.comboBoxDeviceType.TabIndex = 9;
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(10, 160);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(115, 25);
            this.buttonConnect.TabIndex = 10;
            this.buttonConnect.Text = "Подключить";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Enabled = false;
            this.buttonDisconnect.Location = new System.Drawing.Point(135, 160);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(115, 25);
            this.buttonDisconnect.TabIndex = 11;
            this.buttonDisconnect.Text = "Отключить";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(10, 20);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(240, 25);
            this.buttonRead.TabIndex = 0;
            this.buttonRead.Text = "Считать параметры";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonWriteFlowLimits
            // 
            this.buttonWriteFlowLimits.Location = new System.Drawing.Point(10, 51);
            this.buttonWriteFlowLimits.Name = "buttonWriteFlowLimits";
            this.buttonWriteFlowLimits.Size = new System.Drawing.Size(240, 25);
            this.buttonWriteFlowLimits.TabIndex = 1;
            this.buttonWriteFlowLimits.Text = "Записать границы расхода";
            this.buttonWriteFlowLimits.UseVisualStyleBackColor = true;
            this.buttonWriteFlowLimits.Click += new System.EventHandler(this.buttonWriteFlowLimits_Click);
            // 
            // buttonWriteGasMix
            // 
            this.buttonWriteGasMix.Location = new System.Drawing.Point(10, 82);
            this.buttonWriteGasMix.Name = "buttonWriteGasMix";
            this.buttonWriteGasMix.Size = new System.Drawing.Size(240, 25);
            this.buttonWriteGasMix.TabIndex = 2;
            this.buttonWriteGasMix.Text = "Записать состав газа";
            this.buttonWriteGasMix.UseVisualStyleBackColor = true;
            this.buttonWriteGasMix.Click += new System.EventHandler(this.buttonWriteGasMix_Click);
            // 
            // dateTimePickerReport
            // 
            this.dateTimePickerReport.Location = new System.Drawing.Point(10, 118);
            this.dateTimePickerReport.Name = "dateTimePickerReport";
            this.dateTimePickerReport.Size = new System.Drawing.Size(240, 20);
            this.dateTimePickerReport.TabIndex = 3;
            // 
            // buttonDayReport
            // 
            this.buttonDayReport.Location = new System.Drawing.Point(10, 146);
            this.buttonDayReport.Name = "buttonDayReport";
            this.buttonDayReport.Size = new System.Drawing.Size(115, 25);
            this.buttonDayReport.TabIndex = 4;
            this.buttonDayReport.Text = "Суточный отчёт";
            this.buttonDayReport.UseVisualStyleBackColor = true;
            this.buttonDayReport.Click += new System.EventHandler(this.buttonDayReport_Click);
            // 
            // buttonMonthReport
            // 
            this.buttonMonthReport.Location = new System.Drawing.Point(135, 146);
            this.buttonMonthReport.Name = "buttonMonthReport";
            this.buttonMonthReport.Size = new System.Drawing.Size(115, 25);
            this.buttonMonthReport.TabIndex = 5;
            this.buttonMonthReport.Text = "Месячный отчёт";
            this.buttonMonthReport.UseVisualStyleBackColor = true;
            this.buttonMonthReport.Click += new System.EventHandler(this.buttonMonthReport_Click);
            // 
            // groupBoxExchange
            // 
            this.groupBoxExchange.Controls.Add(this.buttonRead);
            this.groupBoxExchange.Controls.Add(this.buttonWriteFlowLimits);
            this.groupBoxExchange.Controls.Add(this.buttonWriteGasMix);
            this.groupBoxExchange.Controls.Add(this.dateTimePickerReport);
            this.groupBoxExchange.Controls.Add(this.buttonDayReport);
            this.groupBoxExchange.Controls.Add(this.buttonMonthReport);
            this.groupBoxExchange.Enabled = false;
            this.groupBoxExchange.Location = new System.Drawing.Point(12, 215);
            this.groupBoxExchange.Name = "groupBoxExchange";
            this.groupBoxExchange.Size = new System.Drawing.Size(260, 182);
            this.groupBoxExchange.TabIndex = 1;
            this.groupBoxExchange.TabStop = false;
            this.groupBoxExchange.Text = "Обмен с прибором";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageParams);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPageGas);
            this.tabControl1.Location = new System.Drawing.Point(280, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(628, 405);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageParams
            // 
            this.tabPageParams.Controls.Add(this.dataGridView1);
            this.tabPageParams.Controls.Add(this.dataGridView40);
            this.tabPageParams.Location = new System.Drawing.Point(4, 22);
            this.tabPageParams.Name = "tabPageParams";
            this.tabPageParams.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageParams.Size = new System.Drawing.Size(620, 379);
            this.tabPageParams.TabIndex = 0;
            this.tabPageParams.Text = "Текущие параметры";
            this.tabPageParams.UseVisualStyleBackColor = true;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.dataGridView11);
            this.tabPageSettings.Controls.Add(this.dataGridView25);
            this.tabPageSettings.Controls.Add(this.label29);
            this.tabPageSettings.Controls.Add(this.textBox29);
            this.tabPageSettings.Controls.Add(this.label31);
            this.tabPageSettings.Controls.Add(this.textBox31);
            this.tabPageSettings.Controls.Add(this.label37);
            this.tabPageSettings.Controls.Add(this.textBox37);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettings.Size = new System.Drawing.Size(620, 379);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Настройки";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // tabPageGas
            // 
            this.tabPageGas.Controls.Add(this.dataGridView44);
            this.tabPageGas.Location = new System.Drawing.Point(4, 22);
            this.tabPageGas.Name = "tabPageGas";
            this.tabPageGas.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGas.Size = new System.Drawing.Size(620, 379);
            this.tabPageGas.TabIndex = 2;
            this.tabPageGas.Text = "Состав газа";
            this.tabPageGas.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView1_Name,
            this.dataGridView1_Value});
            this.dataGridView1.Location = new System.Drawing.Point(6, 6);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(300, 370);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Tag = "1";
            // 
            // dataGridView1_Name
            // 
            this.dataGridView1_Name.HeaderText = "Параметр";
            this.dataGridView1_Name.Name = "dataGridView1_Name";
            this.dataGridView1_Name.ReadOnly = true;
            this.dataGridView1_Name.Width = 170;
            // 
            // dataGridView1_Value
            // 
            this.dataGridView1_Value.HeaderText = "Значение";
            this.dataGridView1_Value.Name = "dataGridView1_Value";
            this.dataGridView1_Value.Width = 110;
            // 
            // dataGridView40
            // 
            this.dataGridView40.AllowUserToAddRows = false;
            this.dataGridView40.AllowUserToDeleteRows = false;
            this.dataGridView40.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView40.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView40_Name,
            this.dataGridView40_Value});
            this.dataGridView40.Location = new System.Drawing.Point(312, 6);
            this.dataGridView40.Name = "dataGridView40";
            this.dataGridView40.Size = new System.Drawing.Size(300, 370);
            this.dataGridView40.TabIndex = 1;
            this.dataGridView40.ReadOnly = true;
            this.dataGridView40.RowHeadersVisible = false;
            this.dataGridView40.Tag = "40";
            // 
            // dataGridView40_Name
            // 
            this.dataGridView40_Name.HeaderText = "Параметр";
            this.dataGridView40_Name.Name = "dataGridView40_Name";
            this.dataGridView40_Name.ReadOnly = true;
            this.dataGridView40_Name.Width = 170;
            // 
            // dataGridView40_Value
            // 
            this.dataGridView40_Value.HeaderText = "Значение";
            this.dataGridView40_Value.Name = "dataGridView40_Value";
            this.dataGridView40_Value.Width = 110;
            // 
            // dataGridView11
            // 
            this.dataGridView11.AllowUserToAddRows = false;
            this.dataGridView11.AllowUserToDeleteRows = false;
            this.dataGridView11.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView11.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView11_Name,
            this.dataGridView11_Value});
            this.dataGridView11.Location = new System.Drawing.Point(6, 6);
            this.dataGridView11.Name = "dataGridView11";
            this.dataGridView11.Size = new System.Drawing.Size(300, 150);
            this.dataGridView11.TabIndex = 0;
            this.dataGridView11.ReadOnly = true;
            this.dataGridView11.RowHeadersVisible = false;
            this.dataGridView11.Tag = "11";
            // 
            // dataGridView11_Name
            // 
            this.dataGridView11_Name.HeaderText = "Параметр";
            this.dataGridView11_Name.Name = "dataGridView11_Name";
            this.dataGridView11_Name.ReadOnly = true;
            this.dataGridView11_Name.Width = 170;
            // 
            // dataGridView11_Value
            // 
            this.dataGridView11_Value.HeaderText = "Значение";
            this.dataGridView11_Value.Name = "dataGridView11_Value";
            this.dataGridView11_Value.Width = 110;
            // 
            // dataGridView25
            // 
            this.dataGridView25.AllowUserToAddRows = false;
            this.dataGridView25.AllowUserToDeleteRows = false;
            this.dataGridView25.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView25.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView25_Name,
            this.dataGridView25_Value});
            this.dataGridView25.Location = new System.Drawing.Point(6, 162);
            this.dataGridView25.Name = "dataGridView25";
            this.dataGridView25.Size = new System.Drawing.Size(300, 175);
            this.dataGridView25.TabIndex = 1;
            this.dataGridView25.RowHeadersVisible = false;
            this.dataGridView25.Tag = "25";
            // 
            // dataGridView25_Name
            // 
            this.dataGridView25_Name.HeaderText = "Параметр";
            this.dataGridView25_Name.Name = "dataGridView25_Name";
            this.dataGridView25_Name.ReadOnly = true;
            this.dataGridView25_Name.Width = 170;
            // 
            // dataGridView25_Value
            // 
            this.dataGridView25_Value.HeaderText = "Значение";
            this.dataGridView25_Value.Name = "dataGridView25_Value";
            this.dataGridView25_Value.Width = 110;
            // 
            // dataGridView44
            // 
            this.dataGridView44.AllowUserToAddRows = false;
            this.dataGridView44.AllowUserToDeleteRows = false;
            this.dataGridView44.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView44.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView44_Name,
            this.dataGridView44_Value});
            this.dataGridView44.Location = new System.Drawing.Point(6, 6);
            this.dataGridView44.Name = "dataGridView44";
            this.dataGridView44.Size = new System.Drawing.Size(300, 245);
            this.dataGridView44.TabIndex = 0;
            this.dataGridView44.RowHeadersVisible = false;
            this.dataGridView44.Tag = "44";
            // 
            // dataGridView44_Name
            // 
            this.dataGridView44_Name.HeaderText = "Параметр";
            this.dataGridView44_Name.Name = "dataGridView44_Name";
            this.dataGridView44_Name.ReadOnly = true;
            this.dataGridView44_Name.Width = 170;
            // 
            // dataGridView44_Value
            // 
            this.dataGridView44_Value.HeaderText = "Значение";
            this.dataGridView44_Value.Name = "dataGridView44_Value";
            this.dataGridView44_Value.Width = 110;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(312, 20);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(150, 13);
            this.label29.TabIndex = 2;
            this.label29.Text = "Серийный номер РШ:";
            // 
            // textBox29
            // 
            this.textBox29.Location = new System.Drawing.Point(312, 36);
            this.textBox29.Name = "textBox29";
            this.textBox29.Size = new System.Drawing.Size(150, 20);
            this.textBox29.TabIndex = 3;
            this.textBox29.ReadOnly = true;
            this.textBox29.Tag = "29";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(312, 70);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(150, 13);
            this.label31.TabIndex = 4;
            this.label31.Text = "Биты диагностики коэф.:";
            // 
            // textBox31
            // 
            this.textBox31.Location = new System.Drawing.Point(312, 86);
            this.textBox31.Name = "textBox31";
            this.textBox31.Size = new System.Drawing.Size(150, 20);
            this.textBox31.TabIndex = 5;
            this.textBox31.ReadOnly = true;
            this.textBox31.Tag = "31";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(312, 120);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(150, 13);
            this.label37.TabIndex = 6;
            this.label37.Text = "Биты диагностики режима:";
            // 
            // textBox37
            // 
            this.textBox37.Location = new System.Drawing.Point(312, 136);
            this.textBox37.Name = "textBox37";
            this.textBox37.Size = new System.Drawing.Size(150, 20);
            this.textBox37.TabIndex = 7;
            this.textBox37.ReadOnly = true;
            this.textBox37.Tag = "37";
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxLog.Location = new System.Drawing.Point(12, 425);
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.Size = new System.Drawing.Size(896, 203);
            this.richTextBoxLog.TabIndex = 3;
            this.richTextBoxLog.ReadOnly = true;
            this.richTextBoxLog.Text = "";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 640);
            this.Controls.Add(this.richTextBoxLog);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBoxExchange);
            this.Controls.Add(this.groupBoxConnection);
            this.Name = "FormMain";
            this.Text = "ТФГ/ГФГ: считывание и настройка прибора";
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLogicNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView44)).EndInit();
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.groupBoxExchange.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageParams.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.tabPageGas.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxConnection;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.ComboBox comboBoxSpeed;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.Label labelLogicNum;
        private System.Windows.Forms.NumericUpDown numericUpDownLogicNum;
        private System.Windows.Forms.Label labelDeviceType;
        private System.Windows.Forms.ComboBox comboBoxDeviceType;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.GroupBox groupBoxExchange;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Button buttonWriteFlowLimits;
        private System.Windows.Forms.Button buttonWriteGasMix;
        private System.Windows.Forms.DateTimePicker dateTimePickerReport;
        private System.Windows.Forms.Button buttonDayReport;
        private System.Windows.Forms.Button buttonMonthReport;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageParams;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.TabPage tabPageGas;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView1_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView1_Value;
        private System.Windows.Forms.DataGridView dataGridView40;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView40_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView40_Value;
        private System.Windows.Forms.DataGridView dataGridView11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView11_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView11_Value;
        private System.Windows.Forms.DataGridView dataGridView25;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView25_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView25_Value;
        private System.Windows.Forms.DataGridView dataGridView44;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView44_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridView44_Value;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBox37;
        private System.Windows.Forms.RichTextBox richTextBoxLog;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
