/*
 * Convenience wrappers over IModbus. The holding-register reads allocate the result buffer for the
 * caller. Single paged reads and writes are wrapped in one ModbusBlockRead or ModbusBlockWrite and
 * sent through ReadWriteExpandedMultiblockRegisters. Timeout access takes effect only when the
 * instance is a ModbusTcpClient.
 */
using System;

namespace FenvaLix.SLDEditor.Modbus
{
    public static class IModbusEx
    {
        public static void ReadHoldingRegisters(this IModbus it, uint address, uint length, out ushort[] buffer)
        {
            buffer = new ushort[length];
            it.ReadHoldingRegisters(address, length, buffer);
        }

        public static ushort[] ReadHoldingRegisters(this IModbus it, uint address, uint length)
        {
            var buffer = new ushort[length];
            it.ReadHoldingRegisters(address, length, buffer);
            return buffer;
        }

        /// <summary>
        /// Returns the block's own Buffer, which ModbusBlockRead.SetResponseData fills when it is
        /// given the response. The block constructor throws ArgumentException for more than 1500
        /// registers.
        /// </summary>
        public static ushort[] ReadExpanded(this IModbus it, uint page, uint address, uint length)
        {
            var block = new ModbusBlockRead(page, address, length);
            it.ReadWriteExpandedMultiblockRegisters(new[] { block });
            return block.Buffer;
        }

        /// <summary>
        /// The single value is wrapped in a one-element array, so the write covers exactly one
        /// register.
        /// </summary>
        public static void WriteExpanded(this IModbus it, uint page, uint address, ushort value)
        {
            var block = new ModbusBlockWrite(page, address, new[] { value });
            it.ReadWriteExpandedMultiblockRegisters(new[] { block });
        }

        public static void WriteExpanded(this IModbus it, uint page, uint address, ushort[] values)
        {
            var block = new ModbusBlockWrite(page, address, values);
            it.ReadWriteExpandedMultiblockRegisters(new[] { block });
        }

        /// <summary>
        /// For any IModbus that is not a ModbusTcpClient, the call does nothing.
        /// </summary>
        public static void UpdateTimeout(this IModbus it, int msecTimeout)
        {
            if (it is ModbusTcpClient tcpClient)
                tcpClient.Timeout = msecTimeout;
        }

        public static int GetTimeout(this IModbus it)
        {
            if (it is ModbusTcpClient tcpClient)
                return tcpClient.Timeout;

            // Implementations other than ModbusTcpClient report a fixed 10000 ms, whatever
            // UpdateTimeout was given.
            return 10000;
        }
    }
}
