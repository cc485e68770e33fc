namespace FenvaLix.SLDEditor.Modbus
{
    /// <summary>
    /// First word of a block header in the expanded multiblock exchange; the codes follow the
    /// standard functions the blocks do (3 read holding registers, 16 write multiple registers).
    /// </summary>
    public enum ModbusBlockOption : ushort
    {
        Read = 0x03,
        Write = 0x10,
    }
}
