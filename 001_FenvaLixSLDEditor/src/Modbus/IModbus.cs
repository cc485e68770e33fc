namespace FenvaLix.SLDEditor.Modbus
{
    public interface IModbus
    {
        /// <summary>
        /// Fills buffer with length holding registers from the 1-based address on.
        /// </summary>
        void ReadHoldingRegisters(uint address, uint length, ushort[] buffer);

        /// <summary>
        /// Sends all blocks in one request; true when every block's status is 0.
        /// </summary>
        bool ReadWriteExpandedMultiblockRegisters(IModbusBlock[] blocks);
    }
}
