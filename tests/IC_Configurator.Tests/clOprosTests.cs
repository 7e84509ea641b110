/*
 * Runs clOpros polling against the DT32 device and checks what ends up in dt32. The tests cover
 * reading settings and then readings, the sensor search, a settings write, the address search, a
 * baud rate change, and the error count when no answer comes or the port is lost. Start returns
 * while polling goes on, so each result is awaited with WaitUntil. Several tests reset dt32.Status
 * to 0 and wait for it to return to 1 to catch a fresh settings read.
 */
using System;
using System.IO;
using System.IO.Ports;
using Xunit;
using static IC_Configurator.Tests.DeviceStandIn;

namespace IC_Configurator.Tests
{
    public class clOprosTests
    {
        static clOpros Opros(DeviceStandIn device)
        {
            // Each poller gets its own port with a one-second read timeout and a log in a new
            // temporary file. Empty handlers go on both events before any test adds its own.
            var opros = new clOpros(new SerialPort(device.Port) { ReadTimeout = 1000 }, new clLog(Path.GetTempFileName()));
            opros.dt32.Address = 1;
            opros.Complete += (s, e) => { };
            opros.CompleteSearch += (s, e) => { };
            return opros;
        }

        [Fact]
        public void Start_ReadsSettingsThenReadings_TemperaturesOnlyAboveFirmware1()
        {
            using (var device = new DeviceStandIn())
            {
                var opros = Opros(device);
                int passes = 0;
                int[] levels = null;
                short[] temperatures = null;
                opros.Complete += (s, e) =>
                {
                    // On the second pass the readings are copied, firmware is set to 1 and both
                    // arrays are cleared. The third pass then refills LevelSensor but leaves
                    // Temperature at zero, so temperatures are read only when the firmware is
                    // above 1.
                    if (++passes == 2)
                    {
                        levels = (int[])opros.dt32.LevelSensor.Clone();
                        temperatures = (short[])opros.dt32.Temperature.Clone();
                        opros.dt32.setting.VerFW = 1;
                        Array.Clear(opros.dt32.Temperature, 0, 4);
                        Array.Clear(opros.dt32.LevelSensor, 0, 4);
                    }
                };
                opros.Start();
                WaitUntil(() => passes >= 3);
                opros.Stop();

                stSetting setting = opros.dt32.setting;
                // VerFW is not checked because the handler overwrote it.
                Assert.Equal(2, setting.VerHard);
                Assert.Equal(new[] { 1, 3, 2, 10, 3, 512 }, new[] { setting.mbAddr, setting.BaudRate, setting.CountSensor, setting.PeriodOprosa, setting.BaudRate2, setting.PorogADC });
                Assert.Equal(new short[] { 11, 12, 0, 0 }, setting.SensorNetAddr);
                Assert.Equal(new[] { 1250, 830, 0, 0 }, levels);
                Assert.Equal(new short[] { 21, -5, 0, 0 }, temperatures);
                Assert.Equal(new[] { 1, 1, 0, 0 }, opros.dt32.StateSensor);
                Assert.Equal(new[] { 2400, 2390, 0, 0 }, opros.dt32.InputVoltage);
                Assert.Equal(new[] { 1, 0, 0, 0 }, opros.dt32.InputState);
                Assert.Equal(new[] { 1250, 830, 0, 0 }, opros.dt32.LevelSensor);
                Assert.Equal(new short[4], opros.dt32.Temperature);
                // No exchange went unanswered during the three passes.
                Assert.Equal(0, opros.ErrorCount);
            }
        }

        [Fact]
        public void SearchSensors_FindsTheSensorsAndReadsSettingsAgain()
        {
            using (var device = new DeviceStandIn())
            {
                var opros = Opros(device);
                opros.Start();
                WaitUntil(() => opros.dt32.Status == 1);
                // Status is cleared so that the wait below ends only on a settings read that
                // follows the search.
                opros.dt32.Status = 0;
                opros.dt32.SearchSensors = true;
                WaitUntil(() => opros.dt32.SearchSensorsEnd && opros.dt32.Status == 1);
                opros.Stop();
                // When 1 is written to register 0x04, the device fills 0x05 with the sensor count
                // and 0x0B..0x0E with the sensors' net addresses, padding the unused slot with 0.
                Assert.Equal(3, opros.dt32.setting.CountSensor);
                Assert.Equal(new short[] { 21, 22, 23, 0 }, opros.dt32.setting.SensorNetAddr);
            }
        }

        [Fact]
        public void WriteSetting_DeviceHoldsTheNewValuesAndItsVersion()
        {
            using (var device = new DeviceStandIn())
            {
                var opros = Opros(device);
                opros.Start();
                WaitUntil(() => opros.dt32.Status == 1);
                opros.dt32.Status = 0;
                opros.dt32.setting = new stSetting { mbAddr = 1, BaudRate = 5, CountSensor = 4, PeriodOprosa = 20, BaudRate2 = 6, PorogADC = 700, SensorNetAddr = new short[] { 31, 32, 33, 34 } };
                opros.dt32.WriteSetting = true;
                WaitUntil(() => opros.dt32.WriteSettingEnd);
                // Setting op to ReadSetting makes the wait below see values read back from the
                // device.
                opros.dt32.op = OperationDT32.ReadSetting;
                WaitUntil(() => opros.dt32.Status == 1);
                opros.Stop();

                stSetting setting = opros.dt32.setting;
                // The versions come back as 2 and 3 although the new stSetting did not set them,
                // because the device ignores writes to its version register 0x01.
                Assert.Equal(new[] { 2, 3 }, new[] { setting.VerHard, setting.VerFW });
                Assert.Equal(new[] { 1, 5, 4, 20, 6, 700 }, new[] { setting.mbAddr, setting.BaudRate, setting.CountSensor, setting.PeriodOprosa, setting.BaudRate2, setting.PorogADC });
                Assert.Equal(new short[] { 31, 32, 33, 34 }, setting.SensorNetAddr);
            }
        }

        [Fact]
        public void SearchAddr_FindsTheDeviceOrStopsAt255()
        {
            using (var device = new DeviceStandIn(2))
            {
                var opros = Opros(device);
                // The device answers only address 2, so a search starting at 1 gets no answer
                // there and ends with success at 2.
                opros.SearchCurrentAddr = 1;
                opros.SearchAddr = true;
                opros.Start();
                WaitUntil(() => !opros.SearchAddr);
                Assert.True(opros.SearchAddrOk);
                Assert.Equal(2, opros.SearchCurrentAddr);

                opros.SearchAddrOk = false;
                // No device answers at 255, so the search ends there without success.
                opros.SearchCurrentAddr = 255;
                opros.SearchAddr = true;
                WaitUntil(() => !opros.SearchAddr);
                opros.Stop();
                Assert.False(opros.SearchAddrOk);
            }
        }

        [Fact]
        public void SetBaudRate_RefusesZeroAndReopensAtTheNewRate()
        {
            using (var device = new DeviceStandIn())
            using (var port = device.OpenPort())
            {
                var opros = new clOpros(port, new clLog(Path.GetTempFileName()));
                // The rate 19200 is applied to the same port object that was passed in. The read
                // that follows shows the port is open again and answering.
                Assert.False(opros.SetBaudRate(0));
                Assert.True(opros.SetBaudRate(19200));
                Assert.Equal(19200, port.BaudRate);
                short[] values = new short[1];
                Assert.True(opros.modbusMaster.ReadHoldingRegisters(1, 0x01, 1, ref values));
            }
        }

        [Fact]
        public void ErrorCount_RisesWithoutAnswerAndClearsWithOne_SettingsReadOnlyFromAnAnswer()
        {
            using (var device = new DeviceStandIn())
            {
                var opros = Opros(device);
                opros.dt32.Address = 9;
                // The device does not hold this value, so any change to it would show that
                // settings were read.
                opros.dt32.setting.PorogADC = 700;
                opros.Start();
                WaitUntil(() => opros.ErrorCount >= 2);
                Assert.Equal(0, opros.dt32.Status);
                Assert.Equal(700, opros.dt32.setting.PorogADC);
                opros.dt32.Address = 1;
                WaitUntil(() => opros.ErrorCount == 0 && opros.dt32.Status == 1);
                opros.Stop();
                // Once address 1 answers, the count drops back to 0 and PorogADC takes the
                // device's value, 512.
                Assert.Equal(512, opros.dt32.setting.PorogADC);
            }
        }

        [Fact]
        public void PortLost_PollGoesOnCountingFailures()
        {
            // No using block, because the device is disposed partway through the test.
            var device = new DeviceStandIn();
            var opros = Opros(device);
            opros.Start();
            WaitUntil(() => opros.dt32.Status == 1);
            device.Dispose();
            WaitUntil(() => opros.ErrorCount >= 1);
            // Even with the port closed as well, the poll keeps running and counting failures.
            opros.transport.Close();
            WaitUntil(() => opros.ErrorCount >= 3);
            opros.Stop();
        }
    }
}
