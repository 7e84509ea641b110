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
            byte[] message = new byte[8];
            message[5] = 0x01;
            master.BuildMessage(0x01, 0x03, 0x0000, ref message);
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, message);
        }
    }
}
