/*
 * Holds the connection settings, with defaults of port COM1, relay address 1, BaudRate value 3 and
 * not connected.
 */
using System;

namespace IC_Configurator
{
    public class clSetting
    {
        public string ComPortName;
        public int mbAddrRele;
        public Boolean Connect;
        public int BaudRate;

        public clSetting()
        {
            Connect = false;
            mbAddrRele = 0x01;
            ComPortName = "COM1";
            BaudRate = 3;
        }
    }
}
