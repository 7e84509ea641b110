/*
 * Runs the DT32 configurator window on top of a background poller. The constructor loads port,
 * baud-rate index and Modbus address from the INI file and passes the address to the poller. The
 * form talks to the poller only by setting fields and flags on opros and opros.dt32. The poller
 * reports back through the Complete and CompleteSearch events, which are handled on the UI thread.
 * Connecting starts the poller with a settings read and saves the INI only after the port has
 * opened.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace IC_Configurator
{
    /// <summary>
    /// Main window: the connection settings (INI file next to the exe), the device settings and
    /// the readings. The poll thread does the Modbus work; the form sets its flags.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the connection settings and the Connect flag that ShowConnect and the event
        /// handlers test.
        /// </summary>
        clSetting setting = new clSetting();
        clINI ini;
        clLog log;
        SerialPort port = new SerialPort();
        clOpros opros;
        /// <summary>
        /// Lets loops reach the four sensor-address controls by index 0..3.
        /// </summary>
        NumericUpDown[] netAddr;

        public Form1()
        {
            InitializeComponent();
            netAddr = new NumericUpDown[] { numericUpDownNetAddr1, numericUpDownNetAddr2, numericUpDownNetAddr3, numericUpDownNetAddr4 };
            ini = new clINI(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IC_Configurator.ini"));
            log = new clLog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IC_Configurator.log"));
            // Без таймаута ReadByte в PresetSingleRegister ждёт ответа вечно.
            port.ReadTimeout = 500;
            opros = new clOpros(port, log);
            opros.Complete += opros_Complete;
            opros.CompleteSearch += opros_CompleteSearch;

            // Ключ, которого нет в INI, оставляет значение clSetting.
            string value = ini.GetPrivateString("Port", "Name");
            // An empty or missing key, or text that is not a number, keeps the clSetting default.
            if (value != "")
                setting.ComPortName = value;
            int n;
            if (int.TryParse(ini.GetPrivateString("Port", "BaudRate"), out n))
                setting.BaudRate = n;
            if (int.TryParse(ini.GetPrivateString("Modbus", "Address"), out n))
                setting.mbAddrRele = n;
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            comboBoxPort.Text = setting.ComPortName;
            // This raises SelectedIndexChanged, but Connect is still false here, so no baud-rate
            // change reaches the poller.
            comboBoxBaudRate.SelectedIndex = setting.BaudRate;
            // Setting Value raises ValueChanged, which also copies the address into dt32. The next
            // line makes that copy explicit.
            numericUpDownAddr.Value = setting.mbAddrRele;
            opros.dt32.Address = (byte)setting.mbAddrRele;
            ShowConnect();
        }

        void ShowConnect()
        {
            buttonConnect.Text = setting.Connect ? "Отключить" : "Подключить";
            // The address search and the device settings are usable only while connected.
            buttonSearchAddr.Enabled = groupBoxSetting.Enabled = setting.Connect;
            toolStripStatusLink.Text = setting.Connect ? port.PortName : "Не подключено";
        }

        void Message(string text)
        {
            toolStripStatusMessage.Text = text;
            // Every status message is also appended to the log file.
            log.write_log_file(text);
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (setting.Connect)
            {
                opros.Stop();
                setting.Connect = false;
                ShowConnect();
                Message("Отключено от " + port.PortName);
                return;
            }
            // The combo index is saved, and the rate itself is parsed from the combo text.
            setting.ComPortName = comboBoxPort.Text;
            setting.BaudRate = comboBoxBaudRate.SelectedIndex;
            try
            {
                port.PortName = setting.ComPortName;
                port.BaudRate = int.Parse(comboBoxBaudRate.Text);
                // The first poll after opening reads the device settings so the form can fill its
                // fields.
                opros.dt32.op = OperationDT32.ReadSetting;
                opros.Start();
            }
            catch (ArgumentException)
            {
            }
            // clOpros.Start сбрасывает _process, если порт не открылся.
            if (!opros._process)
            {
                Message("Не удалось открыть порт \"" + setting.ComPortName + "\"");
                MessageBox.Show(this, toolStripStatusMessage.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            setting.Connect = true;
            // The INI is written only after a successful open, so a failed port name is never
            // saved.
            ini.WritePrivateString("Port", "Name", setting.ComPortName);
            ini.WritePrivateString("Port", "BaudRate", setting.BaudRate.ToString());
            ini.WritePrivateString("Modbus", "Address", setting.mbAddrRele.ToString());
            ShowConnect();
            Message("Подключено к " + port.PortName);
        }

        private void comboBoxBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disconnected changes apply at the next connect, through the combo text.
            if (setting.Connect)
                opros.SetBaudRate(int.Parse(comboBoxBaudRate.Text));
        }

        private void numericUpDownAddr_ValueChanged(object sender, EventArgs e)
        {
            setting.mbAddrRele = (int)numericUpDownAddr.Value;
            // The byte cast cannot lose bits because numericUpDownAddr is limited to 1..255.
            opros.dt32.Address = (byte)setting.mbAddrRele;
        }

        private void buttonSearchAddr_Click(object sender, EventArgs e)
        {
            // The start address and the result are reset before SearchAddr is set, so the poller
            // never sees a stale found flag.
            opros.SearchCurrentAddr = 1;
            opros.SearchAddrOk = false;
            opros.SearchAddr = true;
            Message("Поиск адреса");
        }

        private void buttonWriteSetting_Click(object sender, EventArgs e)
        {
            opros.dt32.setting.mbAddr = (int)numericUpDownmbAddr.Value;
            opros.dt32.setting.BaudRate = (int)numericUpDownBaudRate.Value;
            opros.dt32.setting.CountSensor = (int)numericUpDownCountSensor.Value;
            opros.dt32.setting.PeriodOprosa = (int)numericUpDownPeriodOprosa.Value;
            opros.dt32.setting.BaudRate2 = (int)numericUpDownBaudRate2.Value;
            opros.dt32.setting.PorogADC = (int)numericUpDownPorogADC.Value;
            for (int i = 0; i < 4; i++)
                opros.dt32.setting.SensorNetAddr[i] = (short)(int)netAddr[i].Value;
            // The flag is set last, after all setting values are in place.
            opros.dt32.WriteSetting = true;
        }

        private void buttonSearchSensors_Click(object sender, EventArgs e)
        {
            opros.dt32.SearchSensors = true;
            Message("Поиск датчиков");
        }

        // События приходят из потока опроса.
        void opros_Complete(object sender, EventArgs e)
        {
            // BeginInvoke moves the update to the UI thread without blocking the poller. Before
            // the handle exists the update is dropped.
            if (IsHandleCreated)
                BeginInvoke(new Action(ShowDT32));
        }

        void opros_CompleteSearch(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(ShowSearch));
        }

        void ShowDT32()
        {
            clDT32 dt32 = opros.dt32;
            // Status 1 marks a fresh settings read. Resetting it to 0 stops later polls from
            // overwriting values the user is editing.
            if (dt32.Status == 1)
            {
                labelVersion.Text = "Версия: аппаратная " + dt32.setting.VerHard + ", прошивка " + dt32.setting.VerFW;
                // Регистры 16-битные: отрицательное значение показывается как беззнаковое.
                numericUpDownmbAddr.Value = (ushort)dt32.setting.mbAddr;
                numericUpDownBaudRate.Value = (ushort)dt32.setting.BaudRate;
                numericUpDownCountSensor.Value = (ushort)dt32.setting.CountSensor;
                numericUpDownPeriodOprosa.Value = (ushort)dt32.setting.PeriodOprosa;
                numericUpDownBaudRate2.Value = (ushort)dt32.setting.BaudRate2;
                numericUpDownPorogADC.Value = (ushort)dt32.setting.PorogADC;
                for (int i = 0; i < 4; i++)
                    netAddr[i].Value = (ushort)dt32.setting.SensorNetAddr[i];
                dt32.Status = 0;
            }
            if (dt32.WriteSettingEnd)
            {
                dt32.WriteSettingEnd = false;
                // Success is judged only by ErrorCount being zero when the write ends.
                Message(opros.ErrorCount == 0 ? "Настройки записаны" : "Настройки не записаны");
            }
            if (dt32.SearchSensorsEnd)
            {
                dt32.SearchSensorsEnd = false;
                toolStripStatusMessage.Text = "Поиск датчиков завершён";
            }
            // The table is rebuilt with four rows on every poll. Temperature is shown only for
            // firmware versions above 1.
            listViewSensors.Items.Clear();
            for (int i = 0; i < 4; i++)
                listViewSensors.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(),
                    dt32.LevelSensor[i].ToString(), dt32.StateSensor[i].ToString(), dt32.InputVoltage[i].ToString(),
                    dt32.InputState[i].ToString(), dt32.setting.VerFW > 1 ? dt32.Temperature[i].ToString() : "-" }));
            if (setting.Connect)
                toolStripStatusLink.Text = port.PortName + (opros.ErrorCount > 0 ? ": нет ответа (" + opros.ErrorCount + ")" : ": связь есть");
        }

        void ShowSearch()
        {
            // There are three outcomes: found, finished without a find (SearchAddr cleared), or
            // still searching, where the address being tried is shown.
            if (opros.SearchAddrOk)
            {
                // ValueChanged переносит адрес в dt32.Address.
                numericUpDownAddr.Value = opros.SearchCurrentAddr;
                // Settings are re-read at the found address, which ValueChanged has just copied
                // into dt32.
                opros.dt32.op = OperationDT32.ReadSetting;
                Message("Найден адрес " + opros.SearchCurrentAddr);
            }
            else if (!opros.SearchAddr)
                Message("Адрес не найден");
            else
                toolStripStatusMessage.Text = "Поиск адреса: " + opros.SearchCurrentAddr;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the poller when the window closes.
            opros.Stop();
        }
    }
}
