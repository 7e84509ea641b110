/*
 * Runs a polling thread that talks to one device through ModbusRTU on a shared SerialPort. Start
 * opens the port and launches the loop. Each pass chooses an operation from the command flags and
 * dt32.op, runs it under lockThis and stores the outcome in error. It then raises CompleteSearch
 * during an address search, or Complete otherwise, and pauses one second. The form requests work
 * through dt32 or SearchAddr and reads the results from the same objects. Stop clears _process and
 * closes the port under the lock that CheckPort also takes.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace IC_Configurator
{
    public class clOpros
    {
        public clDT32 dt32;
        /// <summary>
        /// Run flag: Start sets it, Stop clears it, and MeasurementLoop and CheckPort read it.
        /// </summary>
        public bool _process;
        public bool ready;
        /// <summary>
        /// Outcome of the last pass, read after the lock to update ErrorCount or move the address
        /// search on.
        /// </summary>
        bool error;
        public event EventHandler Complete;
        public event EventHandler CompleteSearch;
        public event EventHandler ErrorConnect;
        /// <summary>
        /// While true, each pass probes SearchCurrentAddr with a level read instead of using
        /// dt32.Address; SearchAddrOk becomes true when an address answers.
        /// </summary>
        public bool SearchAddr;
        public bool SearchAddrOk;
        public byte SearchCurrentAddr;
        /// <summary>
        /// Counts consecutive failed passes outside search mode; any success and the start of the
        /// loop reset it to 0.
        /// </summary>
        public int ErrorCount;
        public bool PortOpen;
        public ModbusRTU modbusMaster;
        public SerialPort transport;
        clLog log;

        private object lockThis = new object();
        public clOpros(SerialPort port, clLog ilog)
        {
            SearchAddrOk = false;
            SearchAddr = false;
            SearchCurrentAddr = 1;
            log = ilog;
            transport = port;
            modbusMaster = new ModbusRTU(transport);
            dt32 = new clDT32();
        }

        /// <summary>
        /// Same as ModbusRTU.SetBaudRate, but it also opens a closed port, so a true result leaves
        /// the port open.
        /// </summary>
        public Boolean SetBaudRate(int br)
        {
            if (br == 0)
                return false;
            if (transport.BaudRate != br)
            {
                transport.Close();
                transport.BaudRate = br;
                transport.Open();
            }
            if (transport.IsOpen == false)
                transport.Open();
            return true;
        }

        /// <summary>
        /// Reopens the port unless Stop has run; Stop takes the same lock. If Open throws, e.g. the
        /// adapter is unplugged or the port busy, returns false and the pass fails with no answer.
        /// </summary>
        public Boolean CheckPort()
        {
            lock (transport)
            {
                try
                {
                    if (transport.IsOpen == false && _process)
                        transport.Open();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs on the thread created in Start while _process is true, so Complete and
        /// CompleteSearch are raised on that thread.
        /// </summary>
        private void MeasurementLoop()
        {
            ErrorCount = 0;
            while (_process)
            {
                // The result is ignored. If the port stays closed, the transfer below returns
                // false with "Serial port not open" and the pass counts as an error.
                CheckPort();
                lock (lockThis)
                {
                    ready = true;
                    if (ready)
                    {
                        int i = 0;
                        Boolean rez = false;
                        byte Address = dt32.Address;
                        byte StartRegister = 0;
                        //проверка команд из формы
                        if (dt32.SearchSensors)
                        {
                            dt32.SearchSensors = false;
                            dt32.op = OperationDT32.SearshSensors;
                        }
                        if (dt32.WriteSetting)
                        {
                            dt32.WriteSetting = false;
                            dt32.op = OperationDT32.WriteSetting;
                        }
                        if (SearchAddr)
                        {
                            Address = SearchCurrentAddr;
                            dt32.op = OperationDT32.ReadLevels;
                        }
                        switch (dt32.op)
                        {
                            case OperationDT32.ReadLevels:
                                {
                                    StartRegister = 0x10;
                                    byte CountRegistr;
                                    // VerFW stays 0 until a ReadSetting pass succeeds, so until
                                    // then the 20-register form is used.
                                    if (dt32.setting.VerFW > 1)
                                    {
                                        // Registers from 0x10 come in blocks of five: levels at
                                        // index 0, states at 5, input voltages at 10, input states
                                        // at 15 and, for firmware above 1, temperatures at 20.
                                        // Only the first four of each block are used. If the read
                                        // fails, OutRegister is still all zeros, and those zeros
                                        // are copied.
                                        CountRegistr = 20+5;
                                        short[] OutRegister = new short[CountRegistr];
                                        rez = modbusMaster.ReadHoldingRegisters(Address, StartRegister, CountRegistr, ref OutRegister);

                                        for (i = 0; i < 4; i++)
                                        {
                                            dt32.LevelSensor[i] = OutRegister[i + 0];
                                            dt32.StateSensor[i] = OutRegister[i + 5];
                                            dt32.InputVoltage[i] = OutRegister[i + 10];
                                            dt32.InputState[i] = OutRegister[i + 15];
                                            dt32.Temperature[i] = OutRegister[i + 20];
                                        }
                                    }
                                    else
                                    {
                                        CountRegistr = 20;
                                        short[] OutRegister = new short[CountRegistr];
                                        rez = modbusMaster.ReadHoldingRegisters(Address, StartRegister, CountRegistr, ref OutRegister);

                                        for (i = 0; i < 4; i++)
                                        {
                                            dt32.LevelSensor[i] = OutRegister[i + 0];
                                            dt32.StateSensor[i] = OutRegister[i + 5];
                                            dt32.InputVoltage[i] = OutRegister[i + 10];
                                            dt32.InputState[i] = OutRegister[i + 15];
                                        }
                                    }
                                }
                                break;
                            case OperationDT32.ReadSetting:
                                {
                                    StartRegister = 0x01;
                                    byte CountRegistr;
                                    CountRegistr = 15;
                                    short[] OutRegister = new short[CountRegistr];
                                    rez = modbusMaster.ReadHoldingRegisters(Address, StartRegister, CountRegistr, ref OutRegister);
                                    if (!rez)
                                        break;

                                    // Index 0 holds the hardware version in its high byte and the
                                    // firmware version in its low byte, so 0x0203 gives VerHard 2
                                    // and VerFW 3. Index k is register 0x01 + k, and indices 3, 8
                                    // and 9 are not used.
                                    dt32.setting.VerHard = OutRegister[0] >> 8;
                                    dt32.setting.VerFW = OutRegister[0] & 0x00FF;
                                    dt32.setting.mbAddr = OutRegister[1];
                                    dt32.setting.BaudRate = OutRegister[2];
                                    dt32.setting.CountSensor = OutRegister[4];
                                    dt32.setting.PeriodOprosa = OutRegister[5];
                                    dt32.setting.BaudRate2 = OutRegister[6];
                                    dt32.setting.PorogADC = OutRegister[7];
                                    for (i = 0; i < 4; i++)
                                    {
                                        dt32.setting.SensorNetAddr[i] = OutRegister[i + 10];
                                    }
                                    // Status and the switch to ReadLevels happen only after a
                                    // successful read; until then each pass reads the settings.
                                    dt32.Status = 1;
                                    dt32.op = OperationDT32.ReadLevels;
                                }
                                break;
                            case OperationDT32.SearshSensors:
                                {
                                    StartRegister = 0x04;
                                    // The pause, the switch to ReadSetting and SearchSensorsEnd
                                    // follow whether or not the write of 1 to register 0x04
                                    // succeeded.
                                    rez = modbusMaster.PresetSingleRegister(Address, StartRegister, 1);
                                    Thread.Sleep(2000);
                                    dt32.op = OperationDT32.ReadSetting;
                                    dt32.SearchSensorsEnd = true;
                                    break;
                                }
                            case OperationDT32.WriteSetting:
                                {
                                    StartRegister = 0x01;
                                    // 19 registers from 0x01 cover indices 0 to 18. Slots not
                                    // assigned below, namely 0, 3, 8, 9 and 14–18, are sent as
                                    // zero.
                                    byte CountRegistr = 15 + 4;
                                    short[] OutRegister = new short[CountRegistr];
                                    OutRegister[1] = (short)dt32.setting.mbAddr;
                                    OutRegister[2] = (short)dt32.setting.BaudRate;
                                    OutRegister[4] = (short)dt32.setting.CountSensor;
                                    OutRegister[5] = (short)dt32.setting.PeriodOprosa;
                                    OutRegister[6] = (short)dt32.setting.BaudRate2;
                                    OutRegister[7] = (short)dt32.setting.PorogADC;
                                    for (i = 0; i < 4; i++)
                                    {
                                        OutRegister[10 + i] = dt32.setting.SensorNetAddr[i];
                                    }
                                    rez = modbusMaster.PresetMultipleRegisters(Address, StartRegister, CountRegistr, OutRegister);
                                    // The loop goes straight to level reads, so setting keeps the
                                    // values that were sent and does not read them back.
                                    dt32.op = OperationDT32.ReadLevels;
                                    dt32.WriteSettingEnd = true;
                                    Thread.Sleep(1000);
                                }
                                break;
                        }
                        error = !rez;
                    }
                }
                // CompleteSearch is also raised only when Complete has a subscriber.
                if (Complete != null)
                {
                    PortOpen = transport.IsOpen;
                    if (SearchAddr)
                    {
                        // A failed probe moves on to the next address and, after 255, stops with
                        // SearchAddrOk still false. A reply ends the search with SearchCurrentAddr
                        // holding the address, so a device at 5 is found on the fifth pass.
                        if (error)
                        {
                            if (SearchCurrentAddr < 255)
                                SearchCurrentAddr++;
                            else
                                SearchAddr = false;
                        }
                        else
                        {
                            SearchAddr = false;
                            SearchAddrOk = true;
                        }
                        CompleteSearch(this, EventArgs.Empty);
                    }
                    else
                    {
                        if (error)
                            ErrorCount++;
                        else
                            ErrorCount = 0;
                        Complete(this, EventArgs.Empty);
                    }
                }
                // Pause between passes; with the 300 ms delay and the 300 ms wait, a failed read
                // takes about 1.6 s per pass.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// If Open throws, for example on a missing or busy port, _process is reset and no thread
        /// starts. The thread is a foreground thread, so it keeps running until Stop.
        /// </summary>
        public void Start()
        {
            try
            {
                _process = true;
                transport.Open();

                Thread th = new Thread(MeasurementLoop);
                th.Start();
            }
            catch (Exception)
            {
                _process = false;
            }
        }

        public void Stop()
        {
            // Holding the lock keeps CheckPort from reopening the port between clearing the flag
            // and closing it. A transfer already running fails on the closed port with an error
            // status, and the loop ends at its next check.
            lock (transport)
            {
                _process = false;
                transport.Close();
            }
        }
    }
}
