/*
 * Checks one frame from the ModbusRTU master byte for byte, then runs the master over a serial
 * line to the DT32 device. The line tests cover signed register reads, register and coil writes
 * read back, the status on a never-opened port, and the silence from a foreign address.
 */
using System.IO.Ports;
using Xunit;

namespace IC_Configurator.Tests
{
    public class ModbusRTUTests
    {
        [Fact]
        public void BuildMessage_PutsCrcLowByteFirst()
        {
            var master = new ModbusRTU(new SerialPort());
            // The caller sets count bytes 4 and 5 beforehand. The expected frame shows they are
            // kept, while address, function and start register are filled in around them.
            byte[] message = new byte[8];
            message[5] = 0x01;
            master.BuildMessage(0x01, 0x03, 0x0000, ref message);
            // The CRC-16 of the first six bytes is 0x0A84, which is sent low byte first as 0x84,
            // 0x0A.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, message);
        }

        [Fact]
        public void ReadHoldingRegisters_GivesSignedValues()
        {
            using (var device = new DeviceStandIn())
            using (var port = device.OpenPort())
            {
                var master = new ModbusRTU(port);
                short[] values = new short[2];
                Assert.True(master.ReadHoldingRegisters(1, 0x24, 2, ref values));
                // The second word is 0xFFFB, which reads as −5 when taken as a short. clOprosTests
                // reads the same two values as temperatures.
                Assert.Equal(new short[] { 21, -5 }, values);
                Assert.Equal("Read successful", master.modbusStatus);
            }
        }

        [Fact]
        public void WrittenRegisters_AreReadBack()
        {
            using (var device = new DeviceStandIn())
            using (var port = device.OpenPort())
            {
                var master = new ModbusRTU(port);
                // Registers 0x06 to 0x08 are below 0x10 and are not 0x01, so the device stores
                // these writes and the read returns them.
                Assert.True(master.PresetSingleRegister(1, 0x06, 25));
                Assert.True(master.PresetMultipleRegisters(1, 0x07, 2, new short[] { 5, 300 }));
                short[] values = new short[3];
                Assert.True(master.ReadHoldingRegisters(1, 0x06, 3, ref values));
                Assert.Equal(new short[] { 25, 5, 300 }, values);
            }
        }

        [Fact]
        public void EightCoils_AreReadBackByFunctions1And2()
        {
            using (var device = new DeviceStandIn())
            using (var port = device.OpenPort())
            {
                var master = new ModbusRTU(port);
                for (ushort i = 0; i < 8; i++)
                    Assert.True(master.PresetCoilStatus(1, i, (0xA5 >> i & 1) == 1));
                byte[] coils = new byte[1];
                Assert.True(master.ReadCoilRegister(1, 0, 8, ref coils));
                Assert.Equal(0xA5, coils[0]);
                byte[] inputs = new byte[1];
                // The device answers functions 1 and 2 from one coil table, packing coil i into
                // bit i, so both reads give 0xA5.
                Assert.True(master.ReadInputRegister(1, 0, 8, ref inputs));
                Assert.Equal(0xA5, inputs[0]);
            }
        }

        [Fact]
        public void ClosedPort_FailsEveryCall()
        {
            var master = new ModbusRTU(new SerialPort());
            short[] registers = new short[1];
            byte[] bits = new byte[1];
            Assert.False(master.ReadHoldingRegisters(1, 0, 1, ref registers));
            Assert.False(master.PresetSingleRegister(1, 0, 1));
            Assert.False(master.PresetMultipleRegisters(1, 0, 1, registers));
            Assert.False(master.ReadCoilRegister(1, 0, 8, ref bits));
            Assert.False(master.ReadInputRegister(1, 0, 8, ref bits));
            Assert.False(master.PresetCoilStatus(1, 0, true));
            // Only the status from the last call is checked; every earlier call has already
            // returned false.
            Assert.Equal("Serial port not open", master.modbusStatus);
        }

        [Fact]
        public void ForeignAddress_GivesNoAnswerAndNoSuccessText()
        {
            using (var device = new DeviceStandIn())
            using (var port = device.OpenPort())
            {
                var master = new ModbusRTU(port);
                short[] registers = new short[1];
                byte[] bits = new byte[1];
                // Each pair first succeeds at address 1, so the failure at address 9 comes from
                // the address alone. The device drops frames for other addresses and sends
                // nothing, and the one-second read timeout set by OpenPort runs out.
                Assert.True(master.ReadHoldingRegisters(1, 0x01, 1, ref registers));
                Assert.False(master.ReadHoldingRegisters(9, 0x01, 1, ref registers));
                Assert.Equal("No response", master.modbusStatus);
                Assert.True(master.PresetMultipleRegisters(1, 0x06, 1, registers));
                Assert.False(master.PresetMultipleRegisters(9, 0x06, 1, registers));
                Assert.Equal("No response", master.modbusStatus);
                Assert.True(master.ReadCoilRegister(1, 0, 8, ref bits));
                Assert.False(master.ReadCoilRegister(9, 0, 8, ref bits));
                Assert.Equal("No response", master.modbusStatus);
                Assert.True(master.ReadInputRegister(1, 0, 8, ref bits));
                Assert.False(master.ReadInputRegister(9, 0, 8, ref bits));
                Assert.Equal("No response", master.modbusStatus);
            }
        }
    }
}
