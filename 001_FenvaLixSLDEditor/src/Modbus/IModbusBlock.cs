namespace FenvaLix.SLDEditor.Modbus
{
    /// <summary>
    /// One read or write in an expanded multiblock exchange.
    /// </summary>
    public interface IModbusBlock
    {
        byte[] GetRequestData();
        /// <summary>
        /// Takes the block's status word at offset and then length data bytes; false when the
        /// status is not 0.
        /// </summary>
        bool SetResponseData(byte[] buffer, int offset, int length);
        uint GetRequestByteLength();
        uint GetResponseByteLength();
    }
}
