/*
 * Acts as a Modbus RTU master over a SerialPort supplied by the caller. It offers blocking calls
 * that read holding registers, coils and discrete inputs, and that write one register, several
 * registers or one coil. Each call fills the payload bytes first, adds the CRC through
 * BuildMessage and GetCRC, and clears both port buffers. It then writes the frame, sleeps for
 * delay and reads a reply of fixed expected length. A reply counts as success only after
 * CheckResponse recomputes its CRC, and every call leaves a readable result in modbusStatus, which
 * all calls on the instance share.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace IC_Configurator
{
    public class ModbusRTU
    {
        /// <summary>
        /// The port belongs to the caller; this class closes and reopens it only in SetBaudRate and
        /// never disposes it.
        /// </summary>
        private SerialPort serial_port;
        /// <summary>
        /// Result text of the most recent call, such as "No response" or "CRC error". Each transfer
        /// method overwrites it, so read it right after a call returns false.
        /// </summary>
        public string modbusStatus;
        /// <summary>
        /// Modbus function codes 0x01 (read coils) and 0x02 (read discrete inputs), sent by
        /// ReadCoilRegister and ReadInputRegister.
        /// </summary>
        public static byte READ_COIL_STATUS = 0x01;
        public static byte READ_INPUT_STATUS = 0x02;
        /// <summary>
        /// Milliseconds each transfer sleeps after writing the request, before it looks for the
        /// reply.
        /// </summary>
        private int delay = 300;

        public ModbusRTU(SerialPort serial_port)
        {
            this.serial_port = serial_port;
        }

        /// <summary>
        /// Returns false and leaves the port alone when br is 0. The port is closed, given the new
        /// rate and reopened only when the rate differs. An unchanged rate leaves the port as it
        /// is, even if it is closed.
        /// </summary>
        public Boolean SetBaudRate(int br)
        {
            if (br == 0)
                return false;
            if (serial_port.BaudRate != br)
            {
                serial_port.Close();
                serial_port.BaudRate = br;
                serial_port.Open();
            }
            return true;
        }

        /// <summary>
        /// Computes the Modbus RTU CRC-16 (reflected polynomial 0xA001, start value 0xFFFF) over
        /// every byte except the last two, which are the CRC slots, so one routine serves both
        /// outgoing frames and received replies. Each byte is XORed into the low end and then
        /// shifted out bit by bit. Starting from 0xFFFF, byte 0x01 gives 0xFFFE; bit 0 is 0, so the
        /// shift gives 0x7FFF; the next bit is 1, so 0x3FFF ^ 0xA001 = 0x9FFE.
        /// </summary>
        private void GetCRC(byte[] message, ref byte[] CRC)
        {
            //Function to calculate and return the CRC
            //of the given message
            ushort CRCFull = 0xFFFF;
            char CRCLSB;

            for (int i = 0; i < (message.Length) - 2; i++)
            {
                CRCFull = (ushort)(CRCFull ^ message[i]);

                for (int j = 0; j < 8; j++)
                {
                    CRCLSB = (char)(CRCFull & 0x0001);
                    CRCFull = (ushort)((CRCFull >> 1) & 0x7FFF);

                    if (CRCLSB == 1)
                        CRCFull = (ushort)(CRCFull ^ 0xA001);
                }
            }
            // The low byte goes into CRC[0] because RTU frames send the CRC low byte first.
            CRC[1] = (byte)((CRCFull >> 8) & 0xFF);
            CRC[0] = (byte)(CRCFull & 0xFF);
        }

        /// <summary>
        /// Fills only the address, the function code and the 16-bit register number (high byte
        /// first) in bytes 0–3. Bytes 4 and 5 must already hold the data before this call, because
        /// the CRC computed here covers them, and changing them later would break the frame.
        /// </summary>
        public void BuildMessage(byte address, byte type, ushort register, ref byte[] message)
        {
            //Array to hold the CRC
            byte[] CRC = new byte[2];

            //Build the modbus packet from the paramaters.
            message[0] = address;
            message[1] = type;
            message[2] = (byte)(register >> 8);
            message[3] = (byte)register;

            //Get the CRC and add it to the packet
            GetCRC(message, ref CRC);
            message[message.Length - 2] = CRC[0];
            message[message.Length - 1] = CRC[1];
        }

        /// <summary>
        /// Like the four-argument form, but writes a 16-bit start and count into bytes 2–5. Bytes
        /// from 6 onward, such as the byte count and values of a 0x10 frame, must be set before the
        /// call so the CRC includes them.
        /// </summary>
        private void BuildMessage(byte address, byte type, ushort start, ushort registers, ref byte[] message)
        {
            //Array to hold the CRC
            byte[] CRC = new byte[2];

            //Add the fixed paramaters to the byte array
            message[0] = address;
            message[1] = type;
            message[2] = (byte)(start >> 8);
            message[3] = (byte)start;
            message[4] = (byte)(registers >> 8);
            message[5] = (byte)registers;

            //Get the CRC and add it to the packet
            GetCRC(message, ref CRC);
            message[message.Length - 2] = CRC[0];
            message[message.Length - 1] = CRC[1];
        }

        /// <summary>
        /// Checks only the CRC: the reply's address and function code are not compared with the
        /// request. It recomputes the CRC over all but the last two bytes and compares it in the
        /// same low-then-high order.
        /// </summary>
        private Boolean CheckResponse(byte[] response)
        {
            //Perform a basic CRC check:
            byte[] CRC = new byte[2];
            GetCRC(response, ref CRC);
            if (CRC[0] == response[response.Length - 2] && CRC[1] == response[response.Length - 1])
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads exactly response.Length bytes, one at a time. Each ReadByte waits for a byte or
        /// for the port's ReadTimeout, and a timeout exception ends up in the caller's catch block.
        /// </summary>
        private void GetResponse(ref byte[] response)
        {
            for (int i = 0; i < response.Length; i++)
            {
                response[i] = (byte)serial_port.ReadByte();
            }
        }

        /// <summary>
        /// Writes one 16-bit value with function 0x06. The slave echoes the 8-byte request, so the
        /// reply buffer is the same size.
        /// </summary>
        public Boolean PresetSingleRegister(byte address, ushort register, ushort value)
        {
            if (serial_port.IsOpen)
            {

                //Device Address + Message (Function + Register + Value + 2 CRC)
                byte[] message = new byte[8];
                //Response buffer
                byte[] response = new byte[8];
                //Build outgoing modbus message
                message[4] = (byte)(value >> 8);
                // The value bytes go in before BuildMessage so the CRC covers them; for example,
                // 0x01F4 becomes 0x01, 0xF4.
                message[5] = (byte)(value);
                BuildMessage(address, 0x06, register, ref message);
                //Send modbus message to Serial Port
                try
                {
                    // Clearing both buffers first drops stale bytes from an earlier exchange,
                    // which would otherwise be read as the start of this reply.
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    Thread.Sleep(delay);
                    GetResponse(ref response);
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in write event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    modbusStatus = "Write successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";
                return false;

            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }
        }

        /// <summary>
        /// Writes registers consecutive values with function 0x10. The request is 7 header bytes, 2
        /// bytes per register and 2 CRC bytes, so 19 registers give 9 + 38 = 47 bytes. The normal
        /// reply echoes address, function, start and count in 8 bytes. values must hold at least
        /// registers entries, or the fill loop throws before the try block.
        /// </summary>
        public Boolean PresetMultipleRegisters(byte address, ushort start, ushort registers, Int16[] values)
        {
            if (serial_port.IsOpen)
            {
                //Device Address + Message (Function + Register + NumOfReg + ByteCount + 2 CRC)
                byte[] message = new byte[9 + 2 * registers];
                //Response buffer
                byte[] response = new byte[8];
                //Add bytecount to message:
                message[6] = (byte)(registers * 2);

                //Put write values into message prior to sending:
                for (int i = 0; i < registers; i++)
                {
                    // Each value is sent high byte first, so a negative Int16 such as -2 becomes
                    // 0xFF, 0xFE.
                    message[7 + 2 * i] = (byte)(values[i] >> 8);
                    message[8 + 2 * i] = (byte)(values[i]);
                }
                //Build outgoing modbus message
                BuildMessage(address, 0x10, start, registers, ref message);
                //Send modbus message to Serial Port
                try
                {
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    Thread.Sleep(delay);

                    int n = 0;
                    int n_time_out = 500;
                    int first_tick_count = 0;
                    int tick_count = 0;
                    first_tick_count = System.Environment.TickCount;
                    tick_count = System.Environment.TickCount - first_tick_count;

                    // The loop runs for the whole 500 ms even after the reply is read, so a write
                    // takes about 800 ms. Only an exact byte count is accepted, and any other
                    // count returns false with "No response".
                    while (tick_count < n_time_out)
                    {
                        // Elapsed time is refreshed before the byte check, so each continue still
                        // moves toward the timeout.
                        tick_count = System.Environment.TickCount - first_tick_count;
                        if (serial_port.BytesToRead== response.Length)
                        {
                            GetResponse(ref response);
                            n = 1; // был принят пакет
                        }
                        else continue;
                    }
                    if (n == 0)
                    {
                        modbusStatus = "No response";
                        return false;
                    }
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in write event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    modbusStatus = "Write successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";
                return false;
            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }

        }

        /// <summary>
        /// Reads registers holding registers from start with function 0x03. The reply is address,
        /// function, byte count, 2 bytes per register and 2 CRC bytes, so 15 registers need 5 + 30
        /// = 35 bytes. values needs at least registers elements, and it is filled only when the CRC
        /// matches.
        /// </summary>
        public Boolean ReadHoldingRegisters(byte address, ushort start, ushort registers, ref Int16[] values)
        {
            if (serial_port.IsOpen)
            {

                //Function 3 request is always 8 bytes:
                byte[] message = new byte[8];
                //Function 3 response buffer:
                byte[] response = new byte[5 + 2 * registers];

                //Build outgoing modbus message:
                BuildMessage(address, 0x03, start, registers, ref message);
                //Send modbus message to Serial Port:
                try
                {
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    // After the fixed delay, the loop polls for up to 300 ms more and, as in
                    // PresetMultipleRegisters, runs to the timeout even after the reply is taken,
                    // so a read lasts about 600 ms.
                    Thread.Sleep(delay);
                    int n = 0;
                    int n_time_out = 300;
                    int first_tick_count = 0;
                    int tick_count = 0;
                    first_tick_count = System.Environment.TickCount;
                    tick_count = System.Environment.TickCount - first_tick_count;

                    while (tick_count < n_time_out)
                    {
                        tick_count = System.Environment.TickCount - first_tick_count;
                        if (serial_port.BytesToRead == response.Length)
                        {
                            GetResponse(ref response);
                            n = 1; // был принят пакет
                        }
                        else continue ;
                     } 
                    if (n == 0)
                    {
                        modbusStatus = "No response";
                        return false;
                    }
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in read event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    //Return requested register values:
                    for (int i = 0; i < (response.Length - 5) / 2; i++)
                    {
                        // Rebuilds each register high byte first: 0x12, 0x34 give 0x1234, and
                        // 0xFF, 0xFE give -256 + 254 = -2, because the compound shift narrows back
                        // to Int16.
                        values[i] = response[2 * i + 3];
                        values[i] <<= 8;
                        values[i] += response[2 * i + 4];
                    }
                    modbusStatus = "Read successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";

                return false;
            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }
        }

        /// <summary>
        /// Sends function 0x02 (READ_INPUT_STATUS) to read CountInput discrete inputs, packed 8 per
        /// byte. The reply holds (CountInput + 7) / 8 data bytes plus 5 framing bytes, so 10 inputs
        /// give 2 data bytes and a 7-byte reply. values receives the packed bytes as they are and
        /// needs at least that many elements.
        /// </summary>
        public Boolean ReadInputRegister(byte address, ushort start, ushort CountInput, ref byte[] values)
        {
            if (serial_port.IsOpen)
            {

                //Request is always 8 bytes:
                byte[] message = new byte[8];
                //Response buffer:
                byte[] response = new byte[5 + (CountInput + 7) / 8];

                //Build outgoing modbus message:
                BuildMessage(address, READ_INPUT_STATUS, start, CountInput, ref message);
                //Send modbus message to Serial Port:
                try
                {
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    Thread.Sleep(delay);

                    int n = 0;
                    int n_time_out = 200;
                    int first_tick_count = 0;
                    int tick_count = 0;
                    first_tick_count = System.Environment.TickCount;
                    tick_count = System.Environment.TickCount - first_tick_count;

                    while (tick_count < n_time_out)
                    {
                        tick_count = System.Environment.TickCount - first_tick_count;
                        if (serial_port.BytesToRead == response.Length)
                        {
                            GetResponse(ref response);
                            n = 1; // был принят пакет
                        }
                        else continue;
                    }
                    if (n == 0)
                    {
                        modbusStatus = "No response";
                        return false;
                    }
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in read event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    //Return requested register values:
                    for (int i = 0; i < response.Length - 5; i++)
                    {
                        // Data starts after address, function and byte count, hence the offset of
                        // 3. In the Modbus layout, bit 0 of values[0] is the input at start.
                        values[i] = response[i + 3];
                    }
                    modbusStatus = "Read successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";

                return false;
            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }
        }

        /// <summary>
        /// Same exchange as ReadInputRegister, but with function 0x01 (READ_COIL_STATUS), and it
        /// returns the coil states packed 8 per byte.
        /// </summary>
        public Boolean ReadCoilRegister(byte address, ushort start, ushort CountInput, ref byte[] values)
        {
            if (serial_port.IsOpen)
            {

                //Request is always 8 bytes:
                byte[] message = new byte[8];
                //Response buffer:
                byte[] response = new byte[5 + (CountInput + 7) / 8];

                //Build outgoing modbus message:
                BuildMessage(address, READ_COIL_STATUS, start, CountInput, ref message);
                //Send modbus message to Serial Port:
                try
                {
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    Thread.Sleep(delay);

                    int n = 0;
                    int n_time_out = 200;
                    int first_tick_count = 0;
                    int tick_count = 0;
                    first_tick_count = System.Environment.TickCount;
                    tick_count = System.Environment.TickCount - first_tick_count;

                    while (tick_count < n_time_out)
                    {
                        tick_count = System.Environment.TickCount - first_tick_count;
                        if (serial_port.BytesToRead == response.Length)
                        {
                            GetResponse(ref response);
                            n = 1; // был принят пакет
                        }
                        else continue;
                    }
                    if (n == 0)
                    {
                        modbusStatus = "No response";
                        return false;
                    }
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in read event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    //Return requested register values:
                    for (int i = 0; i < response.Length - 5; i++)
                    {
                        values[i] = response[i + 3];
                    }
                    modbusStatus = "Read successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";

                return false;
            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }
        }

        /// <summary>
        /// Switches one coil with function 0x05; the slave echoes the 8-byte request.
        /// </summary>
        public Boolean PresetCoilStatus(byte address, ushort register, Boolean value)
        {
            if (serial_port.IsOpen)
            {
                //Device Address + Message (Function + Register + Value + 2 CRC)
                byte[] message = new byte[8];
                //Response buffer
                byte[] response = new byte[8];
                //Build outgoing modbus message
                if (value)
                {
                    // Modbus accepts only 0xFF00 as on and 0x0000 as off for the coil value.
                    message[4] = 0xFF;
                    message[5] = 0x00;
                }
                else
                {
                    message[4] = 0x00;
                    message[5] = 0x00;
                }
                BuildMessage(address, 0x05, register, ref message);
                //Send modbus message to Serial Port
                try
                {
                    serial_port.DiscardOutBuffer();
                    serial_port.DiscardInBuffer();
                    serial_port.Write(message, 0, message.Length);
                    Thread.Sleep(delay);
                    // As in PresetSingleRegister, the reply is read directly after the delay,
                    // limited only by the port's read timeout.
                    GetResponse(ref response);
                }
                catch (Exception err)
                {
                    modbusStatus = "Error in write event: " + err.Message;
                    return false;
                }

                //Evaluate message:
                if (CheckResponse(response))
                {
                    modbusStatus = "Write successful";
                    return true;
                }
                else
                    modbusStatus = "CRC error";

                return false;
            }
            else
            {
                modbusStatus = "Serial port not open";
                return false;
            }
        }
    }
}
