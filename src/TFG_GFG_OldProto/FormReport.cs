/*
 * Shows a gas-metering report for a day or a month, and lets the user print it or save it as a PNG
 * image. Outside code fills the form by calling the M_Load* methods one by one, and each call
 * advances the progress percentage in the window title. P_ReportMaked decides whether printing and
 * saving are enabled, and setting it to false clears the report grid. Report_TGF_DrawPage is the
 * single renderer used by both printing and PNG export. It reads the label texts and the two grids
 * as they currently are, so whatever is on screen is what gets output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace TFG_GFG_OldProto
{
    internal class FormReport : Form
    {
        /// <summary>
        /// Base window title. AddProgress and P_ReportMaked append their status to this text.
        /// </summary>
        static String C_FormHeaderText = "Формирование, печать  и сохранение отчёта";

        private IContainer components;
        private Button buttonGFGAReportSaveToFile;
        private GroupBox groupBox15;
        private ComboBox comboBoxPrinter;
        private Button buttonPrint;
        private SplitContainer splitContainer1;
        private GroupBox groupBoxReportInfo;
        private SplitContainer splitContainer8;
        private Label label58;
        private Label label50;
        private Label label54;
        private Label label47;
        private Label labelRep_Vvost_n;
        private Label label42;
        private Label labelRep_Nach;
        private Label labelRep_Vn;
        private Label labelRep_NSTime;
        private Label labelRep_Device;
        private Label label44;
        private Label labelRep_SerialPP;
        private DataGridView dataGridViewReport;
        private GroupBox groupBox1;
        private Label label2;
        private Label labelDeviceDT;
        private DataGridView dataGridView_GMTLM;
        private DataGridViewTextBoxColumn ColumnReport_H;
        private DataGridViewTextBoxColumn ColumnReport_Vn;
        private DataGridViewTextBoxColumn ColumnReport_Vn_vost;
        private DataGridViewTextBoxColumn ColumnReport_Vn_sum;
        private DataGridViewTextBoxColumn ColumnReport_T;
        private DataGridViewTextBoxColumn ColumnReport_P;
        private DataGridViewTextBoxColumn ColumnReport_TimeNS;
        private DataGridViewTextBoxColumn ColumnReport_CodeNS;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private SaveFileDialog saveFileDialog2;
        private PrintDocument printDocument1;
        private Label label3;
        private Label labelRep_SerialVRG;
        /// <summary>
        /// Mode passed to the constructor. It is only applied to the column layout when the form
        /// loads.
        /// </summary>
        private ReportMode m_ReportMode;

        /// <summary>
        /// Running month totals. M_LoadSumDayData resets them on the first row of a month report,
        /// and M_LoadDayData reuses m_SumV for its hourly cumulative column.
        /// </summary>
        private float m_SumV, m_SumVvost;
        private int m_SumNS;

        /// <summary>
        /// Backing field for P_ReportMaked. It is compared before the setter changes any controls.
        /// </summary>
        private Boolean m_ReportMaked;

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The column order of dataGridViewReport (hour, Vn, Vn restored,
        /// cumulative Vn, T, P, NS time, NS code) must match the value arrays in M_LoadDayData and
        /// M_LoadSumDayData. The cell formats N2, N4 and X4 are reused when printing through
        /// FormattedValue.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            this.buttonGFGAReportSaveToFile = new System.Windows.Forms.Button();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.comboBoxPrinter = new System.Windows.Forms.ComboBox();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxReportInfo = new System.Windows.Forms.GroupBox();
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView_GMTLM = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label58 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.labelRep_Vvost_n = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.labelRep_Nach = new System.Windows.Forms.Label();
            this.labelRep_Vn = new System.Windows.Forms.Label();
            this.labelRep_NSTime = new System.Windows.Forms.Label();
            this.labelDeviceDT = new System.Windows.Forms.Label();
            this.labelRep_Device = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.labelRep_SerialVRG = new System.Windows.Forms.Label();
            this.labelRep_SerialPP = new System.Windows.Forms.Label();
            this.dataGridViewReport = new System.Windows.Forms.DataGridView();
            this.ColumnReport_H = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_Vn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_Vn_vost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_Vn_sum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_T = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_P = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_TimeNS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReport_CodeNS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.groupBox15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxReportInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).BeginInit();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GMTLM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonGFGAReportSaveToFile
            // 
            this.buttonGFGAReportSaveToFile.Location = new System.Drawing.Point(6, 97);
            this.buttonGFGAReportSaveToFile.Name = "buttonGFGAReportSaveToFile";
            this.buttonGFGAReportSaveToFile.Size = new System.Drawing.Size(160, 31);
            this.buttonGFGAReportSaveToFile.TabIndex = 4;
            this.buttonGFGAReportSaveToFile.Text = "Сохранить в файл";
            this.buttonGFGAReportSaveToFile.UseVisualStyleBackColor = true;
            this.buttonGFGAReportSaveToFile.Click += new System.EventHandler(this.buttonGFGAReportSaveToFile_Click);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.comboBoxPrinter);
            this.groupBox15.Controls.Add(this.buttonPrint);
            this.groupBox15.Location = new System.Drawing.Point(0, 0);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(172, 87);
            this.groupBox15.TabIndex = 3;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Печать отчёта";
            // 
            // comboBoxPrinter
            // 
            this.comboBoxPrinter.FormattingEnabled = true;
            this.comboBoxPrinter.Location = new System.Drawing.Point(6, 20);
            this.comboBoxPrinter.Name = "comboBoxPrinter";
            this.comboBoxPrinter.Size = new System.Drawing.Size(160, 21);
            this.comboBoxPrinter.TabIndex = 1;
            this.comboBoxPrinter.Text = "Выберите принтер";
            this.comboBoxPrinter.DropDown += new System.EventHandler(this.comboBoxPrinters_DropDown);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Enabled = false;
            this.buttonPrint.Location = new System.Drawing.Point(6, 50);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(160, 31);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Печать";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox15);
            this.splitContainer1.Panel1.Controls.Add(this.buttonGFGAReportSaveToFile);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxReportInfo);
            this.splitContainer1.Size = new System.Drawing.Size(672, 661);
            this.splitContainer1.SplitterDistance = 176;
            this.splitContainer1.TabIndex = 5;
            // 
            // groupBoxReportInfo
            // 
            this.groupBoxReportInfo.Controls.Add(this.splitContainer8);
            this.groupBoxReportInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxReportInfo.Location = new System.Drawing.Point(0, 0);
            this.groupBoxReportInfo.Name = "groupBoxReportInfo";
            this.groupBoxReportInfo.Size = new System.Drawing.Size(492, 661);
            this.groupBoxReportInfo.TabIndex = 2;
            this.groupBoxReportInfo.TabStop = false;
            this.groupBoxReportInfo.Text = "Отчёт";
            // 
            // splitContainer8
            // 
            this.splitContainer8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer8.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer8.Location = new System.Drawing.Point(3, 16);
            this.splitContainer8.Name = "splitContainer8";
            this.splitContainer8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer8.Panel1
            // 
            this.splitContainer8.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer8.Panel1.Controls.Add(this.label58);
            this.splitContainer8.Panel1.Controls.Add(this.label50);
            this.splitContainer8.Panel1.Controls.Add(this.label54);
            this.splitContainer8.Panel1.Controls.Add(this.label47);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_Vvost_n);
            this.splitContainer8.Panel1.Controls.Add(this.label2);
            this.splitContainer8.Panel1.Controls.Add(this.label42);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_Nach);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_Vn);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_NSTime);
            this.splitContainer8.Panel1.Controls.Add(this.labelDeviceDT);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_Device);
            this.splitContainer8.Panel1.Controls.Add(this.label3);
            this.splitContainer8.Panel1.Controls.Add(this.label44);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_SerialVRG);
            this.splitContainer8.Panel1.Controls.Add(this.labelRep_SerialPP);
            // 
            // splitContainer8.Panel2
            // 
            this.splitContainer8.Panel2.Controls.Add(this.dataGridViewReport);
            this.splitContainer8.Size = new System.Drawing.Size(486, 642);
            this.splitContainer8.SplitterDistance = 220;
            this.splitContainer8.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView_GMTLM);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox1.Location = new System.Drawing.Point(253, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 220);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Состав газа";
            // 
            // dataGridView_GMTLM
            // 
            this.dataGridView_GMTLM.AllowUserToAddRows = false;
            this.dataGridView_GMTLM.AllowUserToDeleteRows = false;
            this.dataGridView_GMTLM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_GMTLM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10});
            this.dataGridView_GMTLM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_GMTLM.Location = new System.Drawing.Point(3, 16);
            this.dataGridView_GMTLM.Name = "dataGridView_GMTLM";
            this.dataGridView_GMTLM.ReadOnly = true;
            this.dataGridView_GMTLM.RowHeadersVisible = false;
            this.dataGridView_GMTLM.Size = new System.Drawing.Size(227, 201);
            this.dataGridView_GMTLM.TabIndex = 2;
            this.dataGridView_GMTLM.Tag = "44";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn9.HeaderText = "Компонент";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn10.FillWeight = 110F;
            this.dataGridViewTextBoxColumn10.HeaderText = "Молярная доля";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(3, 185);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(156, 13);
            this.label58.TabIndex = 0;
            this.label58.Text = "Объём нормальный восстан.";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(3, 110);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(75, 13);
            this.label50.TabIndex = 0;
            this.label50.Text = "Начало суток";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(3, 160);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(109, 13);
            this.label54.TabIndex = 0;
            this.label54.Text = "Объём нормальный";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(3, 135);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(129, 13);
            this.label47.TabIndex = 0;
            this.label47.Text = "Продолжительность НС";
            // 
            // labelRep_Vvost_n
            // 
            this.labelRep_Vvost_n.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_Vvost_n.Location = new System.Drawing.Point(168, 181);
            this.labelRep_Vvost_n.Name = "labelRep_Vvost_n";
            this.labelRep_Vvost_n.Size = new System.Drawing.Size(77, 20);
            this.labelRep_Vvost_n.TabIndex = 0;
            this.labelRep_Vvost_n.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Время (прибор)";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(3, 10);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(45, 13);
            this.label42.TabIndex = 0;
            this.label42.Text = "Прибор";
            // 
            // labelRep_Nach
            // 
            this.labelRep_Nach.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_Nach.Location = new System.Drawing.Point(168, 106);
            this.labelRep_Nach.Name = "labelRep_Nach";
            this.labelRep_Nach.Size = new System.Drawing.Size(77, 20);
            this.labelRep_Nach.TabIndex = 0;
            this.labelRep_Nach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRep_Vn
            // 
            this.labelRep_Vn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_Vn.Location = new System.Drawing.Point(168, 156);
            this.labelRep_Vn.Name = "labelRep_Vn";
            this.labelRep_Vn.Size = new System.Drawing.Size(77, 20);
            this.labelRep_Vn.TabIndex = 0;
            this.labelRep_Vn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRep_NSTime
            // 
            this.labelRep_NSTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_NSTime.Location = new System.Drawing.Point(168, 131);
            this.labelRep_NSTime.Name = "labelRep_NSTime";
            this.labelRep_NSTime.Size = new System.Drawing.Size(77, 20);
            this.labelRep_NSTime.TabIndex = 0;
            this.labelRep_NSTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDeviceDT
            // 
            this.labelDeviceDT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDeviceDT.Location = new System.Drawing.Point(127, 31);
            this.labelDeviceDT.Name = "labelDeviceDT";
            this.labelDeviceDT.Size = new System.Drawing.Size(118, 20);
            this.labelDeviceDT.TabIndex = 0;
            this.labelDeviceDT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRep_Device
            // 
            this.labelRep_Device.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_Device.Location = new System.Drawing.Point(127, 6);
            this.labelRep_Device.Name = "labelRep_Device";
            this.labelRep_Device.Size = new System.Drawing.Size(118, 20);
            this.labelRep_Device.TabIndex = 0;
            this.labelRep_Device.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Заводской №(РШ)";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(3, 60);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(98, 13);
            this.label44.TabIndex = 0;
            this.label44.Text = "Заводской №(ПП)";
            // 
            // labelRep_SerialVRG
            // 
            this.labelRep_SerialVRG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_SerialVRG.Location = new System.Drawing.Point(168, 81);
            this.labelRep_SerialVRG.Name = "labelRep_SerialVRG";
            this.labelRep_SerialVRG.Size = new System.Drawing.Size(77, 20);
            this.labelRep_SerialVRG.TabIndex = 0;
            this.labelRep_SerialVRG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRep_SerialPP
            // 
            this.labelRep_SerialPP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRep_SerialPP.Location = new System.Drawing.Point(168, 56);
            this.labelRep_SerialPP.Name = "labelRep_SerialPP";
            this.labelRep_SerialPP.Size = new System.Drawing.Size(77, 20);
            this.labelRep_SerialPP.TabIndex = 0;
            this.labelRep_SerialPP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridViewReport
            // 
            this.dataGridViewReport.AllowUserToAddRows = false;
            this.dataGridViewReport.AllowUserToDeleteRows = false;
            this.dataGridViewReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnReport_H,
            this.ColumnReport_Vn,
            this.ColumnReport_Vn_vost,
            this.ColumnReport_Vn_sum,
            this.ColumnReport_T,
            this.ColumnReport_P,
            this.ColumnReport_TimeNS,
            this.ColumnReport_CodeNS});
            this.dataGridViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewReport.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewReport.Name = "dataGridViewReport";
            this.dataGridViewReport.ReadOnly = true;
            this.dataGridViewReport.RowHeadersVisible = false;
            this.dataGridViewReport.Size = new System.Drawing.Size(486, 418);
            this.dataGridViewReport.TabIndex = 1;
            // 
            // ColumnReport_H
            // 
            this.ColumnReport_H.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnReport_H.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnReport_H.HeaderText = "Час";
            this.ColumnReport_H.Name = "ColumnReport_H";
            this.ColumnReport_H.ReadOnly = true;
            this.ColumnReport_H.Width = 40;
            // 
            // ColumnReport_Vn
            // 
            this.ColumnReport_Vn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "N2";
            this.ColumnReport_Vn.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnReport_Vn.HeaderText = "Vн,\u00A0м³";
            this.ColumnReport_Vn.Name = "ColumnReport_Vn";
            this.ColumnReport_Vn.ReadOnly = true;
            this.ColumnReport_Vn.Width = 60;
            // 
            // ColumnReport_Vn_vost
            // 
            this.ColumnReport_Vn_vost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "N2";
            this.ColumnReport_Vn_vost.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnReport_Vn_vost.HeaderText = "Vнв,\u00A0м³";
            this.ColumnReport_Vn_vost.Name = "ColumnReport_Vn_vost";
            this.ColumnReport_Vn_vost.ReadOnly = true;
            this.ColumnReport_Vn_vost.Width = 60;
            // 
            // ColumnReport_Vn_sum
            // 
            this.ColumnReport_Vn_sum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "N2";
            this.ColumnReport_Vn_sum.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnReport_Vn_sum.HeaderText = "Vн,сум,\u00A0м³";
            this.ColumnReport_Vn_sum.Name = "ColumnReport_Vn_sum";
            this.ColumnReport_Vn_sum.ReadOnly = true;
            this.ColumnReport_Vn_sum.Width = 65;
            // 
            // ColumnReport_T
            // 
            this.ColumnReport_T.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "N2";
            this.ColumnReport_T.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnReport_T.HeaderText = "T,\u00A0°C";
            this.ColumnReport_T.Name = "ColumnReport_T";
            this.ColumnReport_T.ReadOnly = true;
            this.ColumnReport_T.Width = 45;
            // 
            // ColumnReport_P
            // 
            this.ColumnReport_P.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "N4";
            this.ColumnReport_P.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnReport_P.FillWeight = 80F;
            this.ColumnReport_P.HeaderText = "Р,\u00A0МПа";
            this.ColumnReport_P.Name = "ColumnReport_P";
            this.ColumnReport_P.ReadOnly = true;
            // 
            // ColumnReport_TimeNS
            // 
            this.ColumnReport_TimeNS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColumnReport_TimeNS.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnReport_TimeNS.FillWeight = 90F;
            this.ColumnReport_TimeNS.HeaderText = "Время НС";
            this.ColumnReport_TimeNS.Name = "ColumnReport_TimeNS";
            this.ColumnReport_TimeNS.ReadOnly = true;
            // 
            // ColumnReport_CodeNS
            // 
            this.ColumnReport_CodeNS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.Format = "X4";
            this.ColumnReport_CodeNS.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnReport_CodeNS.HeaderText = "Код\u00A0НС";
            this.ColumnReport_CodeNS.Name = "ColumnReport_CodeNS";
            this.ColumnReport_CodeNS.ReadOnly = true;
            this.ColumnReport_CodeNS.Width = 55;
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "png";
            this.saveFileDialog2.Filter = "Файл PNG|*.png";
            this.saveFileDialog2.SupportMultiDottedExtensions = true;
            // 
            // printDocument1
            // 
            this.printDocument1.DocumentName = "Отчёт";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // FormReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 661);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormReport";
            this.Load += new System.EventHandler(this.FormReport_Load);
            this.groupBox15.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxReportInfo.ResumeLayout(false);
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel1.PerformLayout();
            this.splitContainer8.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).EndInit();
            this.splitContainer8.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GMTLM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// One-based call counter for AddProgress. P_ReportMaked resets it to 1 whenever the flag
        /// actually changes.
        /// </summary>
        private Int32 step = 1;

        public FormReport()
        {
            InitializeComponent();
            // The field is set to true first so that the property assignment on the next line sees
            // a change. That change disables the print and save controls, empties the grid and
            // sets the plain title.
            this.m_ReportMaked = true;
            this.P_ReportMaked = false;
        }

        public FormReport(ReportMode mode)
            : this()
        {
            // Runs after the chained constructor, so the mode is stored once the controls already
            // exist.
            this.m_ReportMode = mode;
        }

        private void FormReport_Load(Object sender, EventArgs e)
        {
            this.Text = C_FormHeaderText;
            // Applies the column layout on Load. The constructor only stores the mode.
            this.P_ReportMode = this.m_ReportMode;
        }

        /// <summary>
        /// Converts the call counter into a percentage of the expected number of load calls: 4 for
        /// a day report, 33 for a month. For example, the 3rd day call gives 3*100/4 = 75%, and the
        /// 10th month call gives 30.3, shown as "30%". Any other mode shows 0%. Extra calls are
        /// capped at 100%.
        /// </summary>
        private void AddProgress()
        {
            Single progress = 0;
            switch (m_ReportMode)
            {
                case ReportMode.DayReport:
                    progress = step * 100f / 4f;
                    break;
                case ReportMode.MonthReport:
                    progress = step * 100f / 33f;
                    break;
            }
            if (progress > 100)
            {
                progress = 100;
            }
            this.Text = String.Format("{0} - {1:F0}%", C_FormHeaderText, progress);
            step++;
        }

        /// <summary>
        /// Write-only. A day report shows the NS code column and hides the restored-volume column,
        /// while a month report does the opposite and relabels the first column. Because DrawTable
        /// skips hidden columns, this choice also shapes the printed table.
        /// </summary>
        internal ReportMode P_ReportMode
        {
            set
            {
                switch (value)
                {
                    case ReportMode.DayReport:
                        ColumnReport_CodeNS.Visible = true;
                        ColumnReport_Vn_vost.Visible = false;
                        ColumnReport_H.HeaderText = "Час";
                        ColumnReport_H.Width = 40;
                        break;
                    case ReportMode.MonthReport:
                        ColumnReport_CodeNS.Visible = false;
                        ColumnReport_Vn_vost.Visible = true;
                        ColumnReport_H.HeaderText = "День";
                        ColumnReport_H.Width = 50;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the first two cells of each source row into the gas composition grid. It starts
        /// at source row 1, so 6 source rows fill 5 grid rows. It counts as one progress step.
        /// </summary>
        internal void M_LoadGazMixTable(DataGridViewRowCollection dataRows)
        {
            // Returns without touching any control once the form is being disposed or is already
            // disposed. The same guard appears in every loader.
            if (Disposing || IsDisposed)
            {
                return;
            }

            this.dataGridView_GMTLM.RowCount = dataRows.Count - 1;
            for (Int32 i = 1; i < dataRows.Count; i++)
            {
                this.dataGridView_GMTLM.Rows[i - 1].SetValues(new Object[] { dataRows[i].Cells[0].Value, dataRows[i].Cells[1].Value, });
            }
            this.AddProgress();
        }

        internal void M_LoadDeviceInfo(String device, String serialNumPP, String serialNumVRG)
        {
            if (Disposing || IsDisposed)
            {
                return;
            }
            // Starting a new report here clears the previous rows, disables print and save, and
            // resets the step counter, but only if the flag was true. So this call belongs at the
            // start of a load sequence.
            this.P_ReportMaked = false;

            labelRep_Device.Text = device;
            labelRep_SerialPP.Text = serialNumPP;
            labelRep_SerialVRG.Text = serialNumVRG;
            this.AddProgress();
        }

        /// <summary>
        /// In day mode it fills only the summary labels from the totals in sumDayData. In month
        /// mode each call appends one day row and updates the running totals. The first row, found
        /// by an empty grid, resets the sums and writes the month into the group title.
        /// </summary>
        internal void M_LoadSumDayData(SummaryDayData sumDayData, Boolean isDayReport)
        {
            if (Disposing || IsDisposed)
            {
                return;
            }

            // Checks for an empty grid, so the start-of-day hour is only filled if no rows are
            // present yet. In a day report, calling M_LoadDayData first would leave this label
            // unchanged.
            if (this.dataGridViewReport.RowCount == 0)
            {
                this.labelRep_Nach.Text = sumDayData.BegH.ToString();
            }
            if (isDayReport)
            {
                // NSTime is in minutes. For example, 135 is split by /60 and %60 into "02ч 15мин".
                this.labelRep_NSTime.Text = String.Format("{0:D2}ч {1:D2}мин", sumDayData.NSTime / 60, sumDayData.NSTime % 60);
                this.labelRep_Vn.Text = sumDayData.V.ToString();
                this.labelRep_Vvost_n.Text = sumDayData.Vvost.ToString();
            }
            else
            {
                // In month mode the device time comes from this summary record. In day mode it
                // comes from M_LoadDayData instead.
                this.labelDeviceDT.Text = sumDayData.DeviceDateTime.ToString("dd.MM.yyyy HH:mm:ss");
                if (this.dataGridViewReport.RowCount == 0)
                {
                    m_SumV = 0;
                    m_SumVvost = 0;
                    m_SumNS = 0;
                    this.groupBoxReportInfo.Text = String.Format("Отчёт за {0}", sumDayData.DateTimeRequesting.ToString("MMMM yyyy"));
                }

                // The totals accumulate across calls. Adding daily volumes of 10 and 12 gives a
                // cumulative column of 10, then 22.
                m_SumV += sumDayData.V;
                m_SumVvost += sumDayData.Vvost;
                m_SumNS += sumDayData.NSTime;

                // The values follow the visible month columns. The NS code cell stays empty
                // because that column is hidden. The last argument also assigns the day's NS time
                // to the label, and the total below then overwrites it.
                this.dataGridViewReport.Rows.Add(
                    sumDayData.DateTimeRequesting.Day.ToString("D2"),
                    sumDayData.V,
                    sumDayData.Vvost,
                    m_SumV,
                    sumDayData.T,
                    sumDayData.P,
                    labelRep_NSTime.Text = String.Format("{0:D2} ч {1:D2} мин", sumDayData.NSTime / 60, sumDayData.NSTime % 60)
                );

                // After each day the labels show the month-to-date totals, not that day's values.
                this.labelRep_NSTime.Text = String.Format("{0:D2} ч {1:D2} мин", m_SumNS / 60, m_SumNS % 60);
                this.labelRep_Vn.Text = m_SumV.ToString();
                this.labelRep_Vvost_n.Text = m_SumVvost.ToString();
            }
            this.AddProgress();
        }

        /// <summary>
        /// Fills one grid row per hourly record, with the hour index as a two-digit label. The
        /// restored-volume cell is null because that column is hidden in day mode. m_SumV is reset
        /// and then accumulated, so hourly V values of 1.5 and 2.0 produce cumulative values of 1.5
        /// and 3.5.
        /// </summary>
        internal void M_LoadDayData(DayData data)
        {
            if (Disposing || IsDisposed)
            {
                return;
            }

            // Setting RowCount resizes the grid to exactly the number of hourly records before the
            // values are written into it.
            this.dataGridViewReport.RowCount = data.HData.Length;

            this.groupBoxReportInfo.Text = String.Format("Отчёт за {0}", data.DateTimeRequesting.ToString("dd MMMM yyyy"));

            this.labelDeviceDT.Text = data.DeviceDateTime.ToString("dd.MM.yyyy HH:mm:ss");
            this.m_SumV = 0;
            for (Int32 i = 0; i < data.HData.Length; i++)
            {
                this.m_SumV += data.HData[i].V;
                this.dataGridViewReport.Rows[i].SetValues(new Object[] {
                    i.ToString("D2"),
                    data.HData[i].V,
                    null,
                    m_SumV,
                    data.HData[i].T,
                    data.HData[i].P, 
                    data.HData[i].NSTime.ToString() + " мин",
                    data.HData[i].NSCode
                });
            }
           
            this.AddProgress();
        }
        
        /// <summary>
        /// The setter acts only on a real change. It enables or disables the printer list, the
        /// Print button and the Save button together. False empties the report grid and restores
        /// the plain title, true marks the title as finished, and both reset the progress counter.
        /// </summary>
        internal Boolean P_ReportMaked
        {
            get
            {
                return m_ReportMaked;
            }
            set
            {
                if (m_ReportMaked != value)
                {
                    comboBoxPrinter.Enabled = value;
                    buttonPrint.Enabled = value;
                    buttonGFGAReportSaveToFile.Enabled = value;
                   
                    if (!value)
                    {
                        this.dataGridViewReport.RowCount = 0;
                        this.Text = C_FormHeaderText;
                    }
                    else
                    {
                        this.Text = C_FormHeaderText +" - Отчёт сформирован";
                    }
                    this.step = 1;
                }
                this.m_ReportMaked = value;
            }
        }

        /// <summary>
        /// Rebuilds the printer list from the installed printers each time it opens, so printers
        /// added since the last opening appear.
        /// </summary>
        private void comboBoxPrinters_DropDown(Object sender, EventArgs e)
        {
            ComboBox c = sender as ComboBox;
            c.Items.Clear();
            foreach (String printer in PrinterSettings.InstalledPrinters)
            {
                c.Items.Add(printer);
            }
        }

        /// <summary>
        /// If no printer is chosen, it fills the list when it is empty and picks the first entry.
        /// If there are no entries, it shows a notice.
        /// </summary>
        private void buttonPrint_Click(Object sender, EventArgs e)
        {
            if (this.comboBoxPrinter.SelectedIndex < 0)
            {
                if (comboBoxPrinter.Items.Count == 0)
                {
                    foreach (String printer in PrinterSettings.InstalledPrinters)
                    {
                        comboBoxPrinter.Items.Add(printer);
                    }
                }
                if (comboBoxPrinter.Items.Count > 0)
                {
                    this.comboBoxPrinter.SelectedIndex = 0;
                }
                else
                {
                    MessageBox.Show("Принтеры не обнаружены");
                }
            }

            // A new settings object is created for every print job, with one copy and the selected
            // printer name. The document name is the current window title.
            PrinterSettings s = new PrinterSettings();
            s.PrinterName = this.comboBoxPrinter.SelectedItem as String;
            s.Copies = 1;
            printDocument1.PrinterSettings = s;
            printDocument1.DocumentName = this.Text;
            try
            {
                // Print raises PrintPage, which draws the page. Any exception is reported in a
                // message box.
                printDocument1.Print();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Невозможно выполнить печать отчёта", MessageBoxButtons.OK, MessageBoxIcon.Error);
                buttonPrint.Enabled = true;
            }
        }

        /// <summary>
        /// Prints a single page with a margin of 10 units on the left and top. The drawing width is
        /// the printable width minus the margin on both sides. Both offsets are 10, so the swapped
        /// (y, x) argument order of the call gives the same result.
        /// </summary>
        private void printDocument1_PrintPage(Object sender, PrintPageEventArgs e)
        {
            Single x = 10;
            Single y = 10;
            Single width = e.PageSettings.PrintableArea.Width - 2 * x;
            Single height = e.PageSettings.PrintableArea.Height;
            Graphics g = e.Graphics;

            Report_TGF_DrawPage(y, x, width, g);
            e.HasMorePages = false;
        }

        /// <summary>
        /// Draws the visible rows and columns of a grid as a bordered table. It scales the
        /// on-screen column widths so they fill tableWidth exactly, puts the header text in the
        /// first row, and returns the height it used (header plus one rowHeight per visible row) so
        /// the caller can move down by that amount.
        /// </summary>
        private static float DrawTable(DataGridView table, Graphics gr, Font font, Pen pen, Brush br,
                              float x, float y, float rowHeight, float tableWidth)
        {
            Single headerHeight = rowHeight;
            Int32 rowCount = 0;
            foreach (System.Windows.Forms.DataGridViewRow tableRow in table.Rows)
            {
                if (tableRow.Visible)
                {
                    ++rowCount;
                }
            }
            Single tableHeight = headerHeight + rowHeight * rowCount;
            List<Single> columnWidths = new List<Single>();
            foreach (System.Windows.Forms.DataGridViewColumn col in table.Columns)
            {
                if (col.Visible)
                {
                    columnWidths.Add(col.Width);
                }
            }

            Int32 columnCount = columnWidths.Count;
            // The scale factor keeps the proportions. For example, widths 40, 60 and 60 (sum 160)
            // over a tableWidth of 800 give c = 5, so the columns become 200, 300 and 300.
            Single c = tableWidth / columnWidths.Sum();
            for (Int32 i = 0; i < columnCount; i++)
            {
                columnWidths[i] *= c;
            }

            gr.DrawRectangle(pen, x, y, tableWidth, tableHeight);
            // Draws only the interior vertical dividers, because the outer rectangle already
            // provides the left and right edges.
            Single colOffset = columnWidths[0] + x;

            Single rowOffsetY = y;
            for (Int32 columnIndex = 1; columnIndex < columnCount; columnIndex++)
            {
                gr.DrawLine(pen, colOffset, y, colOffset, y + tableHeight);
                colOffset += columnWidths[columnIndex];
            }
            rowOffsetY = y + rowHeight;

            // Draws rowCount lines: one under the header and one under each row except the last,
            // whose bottom edge is the rectangle's border.
            for (Int32 rowIndex = 1; rowIndex <= rowCount; rowIndex++)
            {
                gr.DrawLine(pen, x, rowOffsetY, x + tableWidth, rowOffsetY);
                rowOffsetY += rowHeight;
            }

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            colOffset = x;
            rowOffsetY = y;

            RectangleF r = new RectangleF();
            r.Y = y;
            r.Height = rowHeight;

            Int32 index = 0;
            foreach (System.Windows.Forms.DataGridViewColumn col in table.Columns)
            {
                if (!col.Visible) continue;
                r.X = colOffset;
                r.Width = columnWidths[index];
                gr.DrawString(col.HeaderText, font, br, r, sf);
                colOffset += columnWidths[index];
                index++;
            }

            rowOffsetY = y + rowHeight;
            index = 0;
            // index counts visible columns only, so it is reset for every row to stay aligned with
            // columnWidths.
            foreach (System.Windows.Forms.DataGridViewRow row in table.Rows)
            {
                if (!row.Visible) continue;
                colOffset = x;

                r.Y = rowOffsetY;
                r.Height = rowHeight;
                index = 0;
                foreach (System.Windows.Forms.DataGridViewColumn col in table.Columns)
                {
                    if (!col.Visible) continue;
                    r.X = colOffset;
                    r.Width = columnWidths[index];
                    // FormattedValue applies the column's cell style, so volumes print with N2 and
                    // NS codes with X4, just as they appear on screen.
                    gr.DrawString(row.Cells[col.Index].FormattedValue.ToString(), font, br, r, sf);
                    colOffset += columnWidths[index];
                    index++;
                }
                rowOffsetY += rowHeight;
            }

            sf.Dispose();
            return tableHeight;
        }

        /// <summary>
        /// Lays out the whole report from top to bottom: title line, device line, period and start
        /// hour, main table, gas composition table with totals beside it, and two signature lines.
        /// Sizes are multiplied by norm = width/800 so the same layout scales to any target. A
        /// 2100-wide bitmap gives norm 2.625 and a title font of 31.5.
        /// </summary>
        private void Report_TGF_DrawPage(Single offsetY, Single offsetX, Single width, Graphics gr)
        {
            Single norm = width / 800.0f;
            Color borderColor = Color.Black;
            Brush brush = new SolidBrush(borderColor);
            Pen pen = new Pen(borderColor, 2.0f * norm);
            StringFormat centeredStringFormat = new StringFormat();
            centeredStringFormat.Alignment = StringAlignment.Center;
            centeredStringFormat.LineAlignment = StringAlignment.Center;
            gr.SmoothingMode = SmoothingMode.None;
            gr.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;

            Single fontSize1 = (12.0f * norm);
            Font font = new Font("Times New Roman", fontSize1, FontStyle.Bold);
            Single textHeight1 = font.Height + 4.0f * norm;


            Single fontSizeTable = 10.0f * norm;
            Font fontTable = new Font("Times New Roman", fontSizeTable, FontStyle.Bold);
            Single textHeightTable = fontTable.Height + 2.0f * norm;

            Single curOffsetY = offsetY;
            // The cursor moves down one title line first, leaving blank space at the top of the
            // page.
            curOffsetY += textHeight1;
            RectangleF ri = new RectangleF(offsetX, curOffsetY, width, textHeight1);
            gr.DrawString("Абонент ______________________________", font, brush, ri, centeredStringFormat);

            curOffsetY += textHeight1;
            ri = new RectangleF(offsetX, curOffsetY, width, textHeight1);
            // The print timestamp is taken at drawing time, so it changes with every print or
            // save.
            gr.DrawString(String.Format("{0}: ПП Зав.№ {1}  РШ Зав.№ {2}.    Дата и время печати: {3}", labelRep_Device.Text, labelRep_SerialPP.Text, labelRep_SerialVRG.Text, DateTime.Now.ToString("HH:mm:ss dd.MM.yyyy")), font, brush, ri);

            curOffsetY += textHeight1;
            RectangleF rf = new RectangleF(offsetX, curOffsetY, width / 2.0f, textHeight1);
            gr.DrawString(groupBoxReportInfo.Text, font, brush, rf);
            // Places the start-of-day text in the right third of the line, on the same row as the
            // period caption.
            rf.X = offsetX + 2.0f * width / 3.0f;
            rf.Y = curOffsetY;
            rf.Width = width / 3.0f;
            rf.Height = textHeight1;
            gr.DrawString(String.Format("{0}: {1} час.", label50.Text, labelRep_Nach.Text), font, brush, rf);

            curOffsetY += textHeight1;
            // Moves the cursor down by the table height that DrawTable reports.
            curOffsetY += DrawTable(dataGridViewReport, gr, fontTable, pen, brush, offsetX, curOffsetY, textHeightTable, width);

            curOffsetY += textHeight1;
            rf.X = offsetX;
            rf.Y = curOffsetY;
            gr.DrawString("Состав газа", font, brush, rf);

            curOffsetY += textHeight1;
            // The gas table takes the left third. The three summary lines start at the table's top
            // y, which is the caption's y plus one line, and sit to the right of it.
            curOffsetY += DrawTable(dataGridView_GMTLM, gr, fontTable, pen, brush, offsetX, curOffsetY, textHeightTable, width / 3.0f);
            RectangleF rect;
            Single localOffsetY = rf.Y + textHeight1;
            Single localOffsetX = offsetX + width / 3.0f + width * 0.05f;
            rect = new RectangleF(localOffsetX, localOffsetY, width / 2.0f - offsetX - width * 0.05f, textHeight1);
            // Right-aligns the label text in a 10-character field.
            gr.DrawString(String.Format("Суммарный объём: {0,10:F2} м³", labelRep_Vn.Text), font, brush, rect);
            localOffsetY += textHeight1;
            rect = new RectangleF(localOffsetX, localOffsetY, width / 2.0f - offsetX, textHeight1);
            gr.DrawString(String.Format("Восстановленный объём: {0,10:F2} м³", labelRep_Vvost_n.Text), font, brush, rect);
            localOffsetY += textHeight1;
            rect = new RectangleF(localOffsetX, localOffsetY, width / 2.0f - offsetX, textHeight1);
            gr.DrawString(String.Format("Продолжительность НС: {0}", labelRep_NSTime.Text), font, brush, rect);

            // Moves down two table rows below the gas table before the signature block.
            curOffsetY += textHeightTable;
            curOffsetY += textHeightTable;
            String caption = "Представитель абонента:";
            gr.DrawString(caption, font, brush, offsetX, curOffsetY);

            // The signature lines run from the middle of the page to its right edge.
            Single midPointX = offsetX + width * 0.5f;
            curOffsetY += textHeight1;
            gr.DrawLine(pen, midPointX, curOffsetY, width + offsetX, curOffsetY);
            curOffsetY += textHeight1;
            caption = "Представитель снабжающей организации:";
            gr.DrawString(caption, font, brush, offsetX, curOffsetY);
            curOffsetY += textHeight1;
            gr.DrawLine(pen, midPointX, curOffsetY, width + offsetX, curOffsetY);

            // Releases the GDI objects created in this method. The Graphics object belongs to the
            // caller.
            brush.Dispose();
            pen.Dispose();
            font.Dispose();
            fontTable.Dispose();
            centeredStringFormat.Dispose();
        }

        /// <summary>
        /// Renders the report at zero offsets onto a 2100×2970 bitmap and saves it as PNG to the
        /// chosen path. Drawing or file errors are shown in a message box, and the using blocks
        /// dispose the bitmap and Graphics on both paths.
        /// </summary>
        private void buttonGFGAReportSaveToFile_Click(Object sender, EventArgs e)
        {
            if (this.saveFileDialog2.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (Bitmap map = new Bitmap(2100, 2970))
                    using (Graphics gr = Graphics.FromImage(map))
                    {
                        this.Report_TGF_DrawPage(0, 0, map.Width, gr);

                        System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                        map.Save(this.saveFileDialog2.FileName, imgFormat);
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Ошибка формирования изображения или файла", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
