/*
 * Holds one device's state, shared between the form and the polling loop in clOpros: command
 * flags, the current operation, settings read from or written to the device, and four-channel
 * measurement arrays.
 */
namespace IC_Configurator
{
    public enum OperationDT32 { ReadLevels, ReadSetting, SearshSensors, WriteSetting }

    public struct stSetting
    {
        public int VerHard;
        public int VerFW;
        public int mbAddr;
        public int BaudRate;
        public int CountSensor;
        public int PeriodOprosa;
        public int BaudRate2;
        public int PorogADC;
        public short[] SensorNetAddr;
    }

    public class clDT32
    {
        public bool SearchSensors = false;
        public bool SearchSensorsEnd;
        public bool WriteSetting = false;
        public bool WriteSettingEnd = false;
        public byte Address;
        public OperationDT32 op = OperationDT32.ReadSetting;
        public stSetting setting;
        public int Status = 0;
        public int[] LevelSensor = new int[4];
        public int[] StateSensor = new int[4];
        public int[] InputVoltage = new int[4];
        public int[] InputState = new int[4];
        public short[] Temperature = new short[4];

        public clDT32()
        {
            // The struct's array field starts as null, so it is created here for the four
            // addresses clOpros reads and writes.
            setting.SensorNetAddr = new short[4];
        }
    }
}
