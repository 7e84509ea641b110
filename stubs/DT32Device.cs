// Stand-in for the DT32 level-sensor controller, not its firmware: a Modbus RTU slave on one end
// of a serial line, so that IC_Configurator can be tried and tested without the device.
// Usage: mono DT32Device.exe PORT ADDRESS REGISTER_FILE [SENSOR_NET_ADDRESS...]
// It answers only ADDRESS, functions 1, 2, 3, 5, 6 and 16, from a register image loaded from
// REGISTER_FILE (lines "register value", hex with 0x or decimal; # starts a comment). Writes to the
// version register 0x01 and to the readings from 0x10 on are ignored; a write of 1 to 0x04 "finds"
// the sensors given: their count into 0x05, their net addresses into 0x0B..0x0E. Coils are a bit
// table that function 5 sets and functions 1 and 2 both read.
using System;
using System.IO;
using System.IO.Ports;

class DT32Device
{
    static ushort[] reg = new ushort[0x10000];
    static bool[] coil = new bool[0x10000];
    static string[] sensors;

    static int Number(string s)
    {
        return s.StartsWith("0x") ? Convert.ToInt32(s.Substring(2), 16) : int.Parse(s);
    }

    static void Main(string[] args)
    {
        byte address = (byte)Number(args[1]);
        foreach (string line in File.ReadAllLines(args[2]))
        {
            string[] f = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 2)
                reg[Number(f[0])] = (ushort)Number(f[1]);
        }
        reg[2] = address;
        sensors = new string[args.Length - 3];
        Array.Copy(args, 3, sensors, 0, sensors.Length);

        SerialPort port = new SerialPort(args[0]);
        port.Open();
        Console.WriteLine("ready");
        byte[] frame = new byte[9 + 255];
        while (true)
        {
            Read(port, frame, 0, 7);
            int length = frame[1] == 16 ? 9 + frame[6] : 8;
            Read(port, frame, 7, length - 7);
            if (Crc(frame, length - 2) != (frame[length - 2] | frame[length - 1] << 8))
            {
                port.DiscardInBuffer();
                continue;
            }
            if (frame[0] != address)
                continue;
            byte[] reply = Answer(frame);
            if (reply == null)
                continue;
            int crc = Crc(reply, reply.Length - 2);
            reply[reply.Length - 2] = (byte)crc;
            reply[reply.Length - 1] = (byte)(crc >> 8);
            port.Write(reply, 0, reply.Length);
        }
    }

    static void Read(SerialPort port, byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int n = port.Read(buffer, offset, count);
            offset += n;
            count -= n;
        }
    }

    static int Crc(byte[] data, int length)
    {
        int crc = 0xFFFF;
        for (int i = 0; i < length; i++)
        {
            crc ^= data[i];
            for (int bit = 0; bit < 8; bit++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
        }
        return crc;
    }

    static byte[] Answer(byte[] frame)
    {
        int start = frame[2] << 8 | frame[3];
        int value = frame[4] << 8 | frame[5];
        byte[] reply;
        switch (frame[1])
        {
            case 1:
            case 2:
                reply = new byte[5 + (value + 7) / 8];
                reply[2] = (byte)((value + 7) / 8);
                for (int i = 0; i < value; i++)
                    if (coil[start + i])
                        reply[3 + i / 8] |= (byte)(1 << (i % 8));
                break;
            case 3:
                reply = new byte[5 + 2 * value];
                reply[2] = (byte)(2 * value);
                for (int i = 0; i < value; i++)
                {
                    reply[3 + 2 * i] = (byte)(reg[start + i] >> 8);
                    reply[4 + 2 * i] = (byte)reg[start + i];
                }
                break;
            case 5:
                coil[start] = value == 0xFF00;
                reply = new byte[8];
                break;
            case 6:
                Write(start, value);
                reply = new byte[8];
                break;
            case 16:
                for (int i = 0; i < value; i++)
                    Write(start + i, frame[7 + 2 * i] << 8 | frame[8 + 2 * i]);
                reply = new byte[8];
                break;
            default:
                return null;
        }
        // Functions 5, 6 and 16 echo address, function, register and value or count.
        Array.Copy(frame, reply, frame[1] >= 5 ? 6 : 2);
        return reply;
    }

    static void Write(int register, int value)
    {
        if (register == 0x01 || register >= 0x10)
            return;
        reg[register] = (ushort)value;
        if (register == 0x04 && value == 1)
        {
            reg[0x05] = (ushort)sensors.Length;
            for (int i = 0; i < 4; i++)
                reg[0x0B + i] = (ushort)(i < sensors.Length ? Number(sensors[i]) : 0);
        }
    }
}
