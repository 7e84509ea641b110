namespace IC_Configurator
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxConnect = new System.Windows.Forms.GroupBox();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelPortBaudRate = new System.Windows.Forms.Label();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.labelAddr = new System.Windows.Forms.Label();
            this.numericUpDownAddr = new System.Windows.Forms.NumericUpDown();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonSearchAddr = new System.Windows.Forms.Button();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelmbAddr = new System.Windows.Forms.Label();
            this.numericUpDownmbAddr = new System.Windows.Forms.NumericUpDown();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.numericUpDownBaudRate = new System.Windows.Forms.NumericUpDown();
            this.labelCountSensor = new System.Windows.Forms.Label();
            this.numericUpDownCountSensor = new System.Windows.Forms.NumericUpDown();
            this.labelPeriodOprosa = new System.Windows.Forms.Label();
            this.numericUpDownPeriodOprosa = new System.Windows.Forms.NumericUpDown();
            this.labelBaudRate2 = new System.Windows.Forms.Label();
            this.numericUpDownBaudRate2 = new System.Windows.Forms.NumericUpDown();
            this.labelPorogADC = new System.Windows.Forms.Label();
            this.numericUpDownPorogADC = new System.Windows.Forms.NumericUpDown();
            this.labelNetAddr1 = new System.Windows.Forms.Label();
            this.numericUpDownNetAddr1 = new System.Windows.Forms.NumericUpDown();
            this.labelNetAddr2 = new System.Windows.Forms.Label();
            this.numericUpDownNetAddr2 = new System.Windows.Forms.NumericUpDown();
            this.labelNetAddr3 = new System.Windows.Forms.Label();
            this.numericUpDownNetAddr3 = new System.Windows.Forms.NumericUpDown();
            this.labelNetAddr4 = new System.Windows.Forms.Label();
            this.numericUpDownNetAddr4 = new System.Windows.Forms.NumericUpDown();
            this.buttonWriteSetting = new System.Windows.Forms.Button();
            this.buttonSearchSensors = new System.Windows.Forms.Button();
            this.listViewSensors = new System.Windows.Forms.ListView();
            this.columnHeaderSensor = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLevel = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderState = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVoltage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderInput = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemperature = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLink = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxConnect.SuspendLayout();
            this.groupBoxSetting.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxConnect
            // 
            this.groupBoxConnect.Controls.Add(this.labelPort);
            this.groupBoxConnect.Controls.Add(this.comboBoxPort);
            this.groupBoxConnect.Controls.Add(this.labelPortBaudRate);
            this.groupBoxConnect.Controls.Add(this.comboBoxBaudRate);
            this.groupBoxConnect.Controls.Add(this.labelAddr);
            this.groupBoxConnect.Controls.Add(this.numericUpDownAddr);
            this.groupBoxConnect.Controls.Add(this.buttonConnect);
            this.groupBoxConnect.Controls.Add(this.buttonSearchAddr);
            this.groupBoxConnect.Location = new System.Drawing.Point(12, 12);
            this.groupBoxConnect.Name = "groupBoxConnect";
            this.groupBoxConnect.Size = new System.Drawing.Size(636, 75);
            this.groupBoxConnect.TabStop = false;
            this.groupBoxConnect.Text = "Подключение";
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.labelVersion);
            this.groupBoxSetting.Controls.Add(this.labelmbAddr);
            this.groupBoxSetting.Controls.Add(this.numericUpDownmbAddr);
            this.groupBoxSetting.Controls.Add(this.labelBaudRate);
            this.groupBoxSetting.Controls.Add(this.numericUpDownBaudRate);
            this.groupBoxSetting.Controls.Add(this.labelCountSensor);
            this.groupBoxSetting.Controls.Add(this.numericUpDownCountSensor);
            this.groupBoxSetting.Controls.Add(this.labelPeriodOprosa);
            this.groupBoxSetting.Controls.Add(this.numericUpDownPeriodOprosa);
            this.groupBoxSetting.Controls.Add(this.labelBaudRate2);
            this.groupBoxSetting.Controls.Add(this.numericUpDownBaudRate2);
            this.groupBoxSetting.Controls.Add(this.labelPorogADC);
            this.groupBoxSetting.Controls.Add(this.numericUpDownPorogADC);
            this.groupBoxSetting.Controls.Add(this.labelNetAddr1);
            this.groupBoxSetting.Controls.Add(this.numericUpDownNetAddr1);
            this.groupBoxSetting.Controls.Add(this.labelNetAddr2);
            this.groupBoxSetting.Controls.Add(this.numericUpDownNetAddr2);
            this.groupBoxSetting.Controls.Add(this.labelNetAddr3);
            this.groupBoxSetting.Controls.Add(this.numericUpDownNetAddr3);
            this.groupBoxSetting.Controls.Add(this.labelNetAddr4);
            this.groupBoxSetting.Controls.Add(this.numericUpDownNetAddr4);
            this.groupBoxSetting.Controls.Add(this.buttonWriteSetting);
            this.groupBoxSetting.Controls.Add(this.buttonSearchSensors);
            this.groupBoxSetting.Location = new System.Drawing.Point(12, 95);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.Size = new System.Drawing.Size(636, 170);
            this.groupBoxSetting.TabStop = false;
            this.groupBoxSetting.Text = "Настройки DT32";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 22);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Порт";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.Location = new System.Drawing.Point(10, 40);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(150, 21);
            // 
            // labelPortBaudRate
            // 
            this.labelPortBaudRate.AutoSize = true;
            this.labelPortBaudRate.Location = new System.Drawing.Point(170, 22);
            this.labelPortBaudRate.Name = "labelPortBaudRate";
            this.labelPortBaudRate.Text = "Скорость";
            // 
            // comboBoxBaudRate
            // 
            this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaudRate.Location = new System.Drawing.Point(170, 40);
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            this.comboBoxBaudRate.Size = new System.Drawing.Size(90, 21);
            this.comboBoxBaudRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaudRate_SelectedIndexChanged);
            // 
            // labelAddr
            // 
            this.labelAddr.AutoSize = true;
            this.labelAddr.Location = new System.Drawing.Point(270, 22);
            this.labelAddr.Name = "labelAddr";
            this.labelAddr.Text = "Адрес";
            // 
            // numericUpDownAddr
            // 
            this.numericUpDownAddr.Location = new System.Drawing.Point(270, 40);
            this.numericUpDownAddr.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownAddr.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddr.Name = "numericUpDownAddr";
            this.numericUpDownAddr.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAddr.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddr.ValueChanged += new System.EventHandler(this.numericUpDownAddr_ValueChanged);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(370, 38);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(120, 23);
            this.buttonConnect.Text = "Подключить";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonSearchAddr
            // 
            this.buttonSearchAddr.Location = new System.Drawing.Point(500, 38);
            this.buttonSearchAddr.Name = "buttonSearchAddr";
            this.buttonSearchAddr.Size = new System.Drawing.Size(120, 23);
            this.buttonSearchAddr.Text = "Поиск адреса";
            this.buttonSearchAddr.UseVisualStyleBackColor = true;
            this.buttonSearchAddr.Click += new System.EventHandler(this.buttonSearchAddr_Click);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(10, 22);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Text = "Версия: -";
            // 
            // labelmbAddr
            // 
            this.labelmbAddr.AutoSize = true;
            this.labelmbAddr.Location = new System.Drawing.Point(10, 45);
            this.labelmbAddr.Name = "labelmbAddr";
            this.labelmbAddr.Text = "Адрес";
            // 
            // numericUpDownmbAddr
            // 
            this.numericUpDownmbAddr.Location = new System.Drawing.Point(10, 63);
            this.numericUpDownmbAddr.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownmbAddr.Name = "numericUpDownmbAddr";
            this.numericUpDownmbAddr.Size = new System.Drawing.Size(90, 20);
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.AutoSize = true;
            this.labelBaudRate.Location = new System.Drawing.Point(130, 45);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Text = "Скорость";
            // 
            // numericUpDownBaudRate
            // 
            this.numericUpDownBaudRate.Location = new System.Drawing.Point(130, 63);
            this.numericUpDownBaudRate.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownBaudRate.Name = "numericUpDownBaudRate";
            this.numericUpDownBaudRate.Size = new System.Drawing.Size(90, 20);
            // 
            // labelCountSensor
            // 
            this.labelCountSensor.AutoSize = true;
            this.labelCountSensor.Location = new System.Drawing.Point(250, 45);
            this.labelCountSensor.Name = "labelCountSensor";
            this.labelCountSensor.Text = "Датчиков";
            // 
            // numericUpDownCountSensor
            // 
            this.numericUpDownCountSensor.Location = new System.Drawing.Point(250, 63);
            this.numericUpDownCountSensor.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCountSensor.Name = "numericUpDownCountSensor";
            this.numericUpDownCountSensor.Size = new System.Drawing.Size(90, 20);
            // 
            // labelPeriodOprosa
            // 
            this.labelPeriodOprosa.AutoSize = true;
            this.labelPeriodOprosa.Location = new System.Drawing.Point(370, 45);
            this.labelPeriodOprosa.Name = "labelPeriodOprosa";
            this.labelPeriodOprosa.Text = "Период опроса";
            // 
            // numericUpDownPeriodOprosa
            // 
            this.numericUpDownPeriodOprosa.Location = new System.Drawing.Point(370, 63);
            this.numericUpDownPeriodOprosa.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPeriodOprosa.Name = "numericUpDownPeriodOprosa";
            this.numericUpDownPeriodOprosa.Size = new System.Drawing.Size(90, 20);
            // 
            // labelBaudRate2
            // 
            this.labelBaudRate2.AutoSize = true;
            this.labelBaudRate2.Location = new System.Drawing.Point(490, 45);
            this.labelBaudRate2.Name = "labelBaudRate2";
            this.labelBaudRate2.Text = "Скорость 2";
            // 
            // numericUpDownBaudRate2
            // 
            this.numericUpDownBaudRate2.Location = new System.Drawing.Point(490, 63);
            this.numericUpDownBaudRate2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownBaudRate2.Name = "numericUpDownBaudRate2";
            this.numericUpDownBaudRate2.Size = new System.Drawing.Size(90, 20);
            // 
            // labelPorogADC
            // 
            this.labelPorogADC.AutoSize = true;
            this.labelPorogADC.Location = new System.Drawing.Point(10, 90);
            this.labelPorogADC.Name = "labelPorogADC";
            this.labelPorogADC.Text = "Порог АЦП";
            // 
            // numericUpDownPorogADC
            // 
            this.numericUpDownPorogADC.Location = new System.Drawing.Point(10, 108);
            this.numericUpDownPorogADC.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPorogADC.Name = "numericUpDownPorogADC";
            this.numericUpDownPorogADC.Size = new System.Drawing.Size(90, 20);
            // 
            // labelNetAddr1
            // 
            this.labelNetAddr1.AutoSize = true;
            this.labelNetAddr1.Location = new System.Drawing.Point(130, 90);
            this.labelNetAddr1.Name = "labelNetAddr1";
            this.labelNetAddr1.Text = "Адрес датчика 1";
            // 
            // numericUpDownNetAddr1
            // 
            this.numericUpDownNetAddr1.Location = new System.Drawing.Point(130, 108);
            this.numericUpDownNetAddr1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownNetAddr1.Name = "numericUpDownNetAddr1";
            this.numericUpDownNetAddr1.Size = new System.Drawing.Size(90, 20);
            // 
            // labelNetAddr2
            // 
            this.labelNetAddr2.AutoSize = true;
            this.labelNetAddr2.Location = new System.Drawing.Point(250, 90);
            this.labelNetAddr2.Name = "labelNetAddr2";
            this.labelNetAddr2.Text = "Адрес датчика 2";
            // 
            // numericUpDownNetAddr2
            // 
            this.numericUpDownNetAddr2.Location = new System.Drawing.Point(250, 108);
            this.numericUpDownNetAddr2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownNetAddr2.Name = "numericUpDownNetAddr2";
            this.numericUpDownNetAddr2.Size = new System.Drawing.Size(90, 20);
            // 
            // labelNetAddr3
            // 
            this.labelNetAddr3.AutoSize = true;
            this.labelNetAddr3.Location = new System.Drawing.Point(370, 90);
            this.labelNetAddr3.Name = "labelNetAddr3";
            this.labelNetAddr3.Text = "Адрес датчика 3";
            // 
            // numericUpDownNetAddr3
            // 
            this.numericUpDownNetAddr3.Location = new System.Drawing.Point(370, 108);
            this.numericUpDownNetAddr3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownNetAddr3.Name = "numericUpDownNetAddr3";
            this.numericUpDownNetAddr3.Size = new System.Drawing.Size(90, 20);
            // 
            // labelNetAddr4
            // 
            this.labelNetAddr4.AutoSize = true;
            this.labelNetAddr4.Location = new System.Drawing.Point(490, 90);
            this.labelNetAddr4.Name = "labelNetAddr4";
            this.labelNetAddr4.Text = "Адрес датчика 4";
            // 
            // numericUpDownNetAddr4
            // 
            this.numericUpDownNetAddr4.Location = new System.Drawing.Point(490, 108);
            this.numericUpDownNetAddr4.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownNetAddr4.Name = "numericUpDownNetAddr4";
            this.numericUpDownNetAddr4.Size = new System.Drawing.Size(90, 20);
            // 
            // buttonWriteSetting
            // 
            this.buttonWriteSetting.Location = new System.Drawing.Point(10, 135);
            this.buttonWriteSetting.Name = "buttonWriteSetting";
            this.buttonWriteSetting.Size = new System.Drawing.Size(170, 23);
            this.buttonWriteSetting.Text = "Записать настройки";
            this.buttonWriteSetting.UseVisualStyleBackColor = true;
            this.buttonWriteSetting.Click += new System.EventHandler(this.buttonWriteSetting_Click);
            // 
            // buttonSearchSensors
            // 
            this.buttonSearchSensors.Location = new System.Drawing.Point(190, 135);
            this.buttonSearchSensors.Name = "buttonSearchSensors";
            this.buttonSearchSensors.Size = new System.Drawing.Size(170, 23);
            this.buttonSearchSensors.Text = "Поиск датчиков";
            this.buttonSearchSensors.UseVisualStyleBackColor = true;
            this.buttonSearchSensors.Click += new System.EventHandler(this.buttonSearchSensors_Click);
            // 
            // listViewSensors
            // 
            this.listViewSensors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSensor,
            this.columnHeaderLevel,
            this.columnHeaderState,
            this.columnHeaderVoltage,
            this.columnHeaderInput,
            this.columnHeaderTemperature});
            this.listViewSensors.FullRowSelect = true;
            this.listViewSensors.Location = new System.Drawing.Point(12, 275);
            this.listViewSensors.Name = "listViewSensors";
            this.listViewSensors.Size = new System.Drawing.Size(636, 110);
            this.listViewSensors.UseCompatibleStateImageBehavior = false;
            this.listViewSensors.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderSensor
            // 
            this.columnHeaderSensor.Text = "Датчик";
            this.columnHeaderSensor.Width = 60;
            // 
            // columnHeaderLevel
            // 
            this.columnHeaderLevel.Text = "Уровень";
            this.columnHeaderLevel.Width = 90;
            // 
            // columnHeaderState
            // 
            this.columnHeaderState.Text = "Состояние";
            this.columnHeaderState.Width = 90;
            // 
            // columnHeaderVoltage
            // 
            this.columnHeaderVoltage.Text = "Напряжение";
            this.columnHeaderVoltage.Width = 100;
            // 
            // columnHeaderInput
            // 
            this.columnHeaderInput.Text = "Вход";
            this.columnHeaderInput.Width = 80;
            // 
            // columnHeaderTemperature
            // 
            this.columnHeaderTemperature.Text = "Температура";
            this.columnHeaderTemperature.Width = 100;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLink,
            this.toolStripStatusMessage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 395);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(660, 22);
            // 
            // toolStripStatusLink
            // 
            this.toolStripStatusLink.Name = "toolStripStatusLink";
            this.toolStripStatusLink.Text = "Не подключено";
            // 
            // toolStripStatusMessage
            // 
            this.toolStripStatusMessage.Name = "toolStripStatusMessage";
            this.toolStripStatusMessage.Text = "";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 417);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listViewSensors);
            this.Controls.Add(this.groupBoxSetting);
            this.Controls.Add(this.groupBoxConnect);
            this.Name = "Form1";
            this.Text = "IC_Configurator - DT32";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.groupBoxConnect.ResumeLayout(false);
            this.groupBoxConnect.PerformLayout();
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxConnect;
        private System.Windows.Forms.GroupBox groupBoxSetting;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelPortBaudRate;
        private System.Windows.Forms.ComboBox comboBoxBaudRate;
        private System.Windows.Forms.Label labelAddr;
        private System.Windows.Forms.NumericUpDown numericUpDownAddr;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonSearchAddr;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelmbAddr;
        private System.Windows.Forms.NumericUpDown numericUpDownmbAddr;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.NumericUpDown numericUpDownBaudRate;
        private System.Windows.Forms.Label labelCountSensor;
        private System.Windows.Forms.NumericUpDown numericUpDownCountSensor;
        private System.Windows.Forms.Label labelPeriodOprosa;
        private System.Windows.Forms.NumericUpDown numericUpDownPeriodOprosa;
        private System.Windows.Forms.Label labelBaudRate2;
        private System.Windows.Forms.NumericUpDown numericUpDownBaudRate2;
        private System.Windows.Forms.Label labelPorogADC;
        private System.Windows.Forms.NumericUpDown numericUpDownPorogADC;
        private System.Windows.Forms.Label labelNetAddr1;
        private System.Windows.Forms.NumericUpDown numericUpDownNetAddr1;
        private System.Windows.Forms.Label labelNetAddr2;
        private System.Windows.Forms.NumericUpDown numericUpDownNetAddr2;
        private System.Windows.Forms.Label labelNetAddr3;
        private System.Windows.Forms.NumericUpDown numericUpDownNetAddr3;
        private System.Windows.Forms.Label labelNetAddr4;
        private System.Windows.Forms.NumericUpDown numericUpDownNetAddr4;
        private System.Windows.Forms.Button buttonWriteSetting;
        private System.Windows.Forms.Button buttonSearchSensors;
        private System.Windows.Forms.ListView listViewSensors;
        private System.Windows.Forms.ColumnHeader columnHeaderSensor;
        private System.Windows.Forms.ColumnHeader columnHeaderLevel;
        private System.Windows.Forms.ColumnHeader columnHeaderState;
        private System.Windows.Forms.ColumnHeader columnHeaderVoltage;
        private System.Windows.Forms.ColumnHeader columnHeaderInput;
        private System.Windows.Forms.ColumnHeader columnHeaderTemperature;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLink;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusMessage;
    }
}
