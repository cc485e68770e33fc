namespace FenvaLix.SLDEditor.Modbus.A7300
{
    /// <summary>
    /// Where the meter keeps the single-line diagram file, all on one page of its register map:
    /// the file's byte count as two registers (high word first) at SizeAddress, and its bytes, two
    /// per register (high byte first), from DataAddress on, moved in blocks of BlockLength
    /// registers. Addresses are 1-based like the blocks'.
    /// </summary>
    public class StuffSingleLineFileAccess
    {
        public uint Page { get; set; } = 2;
        public uint SizeAddress { get; set; } = 1;
        public uint DataAddress { get; set; } = 3;
        public uint BlockLength { get; set; } = 1500;
    }
}
