/*
 * Describes one paged register write inside a multiblock request. The request is an 8-byte
 * big-endian header (option, page, zero-based address, count) followed by the register values, two
 * bytes each, high byte first. The response carries only a 2-byte status. Three constructors set
 * up a zero-filled buffer of a given length, adopt a caller array, or adopt a caller array checked
 * against an expected length.
 */
using System;
using System.Linq;

namespace FenvaLix.SLDEditor.Modbus
{
    public sealed class ModbusBlockWrite : IModbusBlock
    {
        private static readonly ushort MAX_LENGTH = 1500;

        public ModbusBlockOption Option { get => ModbusBlockOption.Write; }

        public uint Page { get; private set; }
        public uint Address { get; private set; }
        public uint Length { get; private set; }

        public ushort[] Buffer
        {
            get;
            set;
        }

        public ModbusBlockWrite(uint page, uint addr, uint length)
        {
            if (length > MAX_LENGTH) throw new ArgumentException();
            // Like ModbusBlockRead, this check is done in uint, so addr 0 with length 0 wraps and
            // throws.
            if (length + addr - 1 > 65536) throw new ArgumentException();

            Page = page;
            Address = addr;
            Length = length;
            Buffer = new ushort[length];
        }

        public ModbusBlockWrite(uint page, uint addr, ushort[] buffer)
        {
            if (buffer == null || buffer.Length == 0) throw new ArgumentException();
            if (buffer.Length > MAX_LENGTH) throw new ArgumentException();
            // int plus uint is evaluated as long here, so addr 0 with one value gives 0 and
            // passes.
            if (buffer.Length + addr - 1 > 65536) throw new ArgumentException();

            Page = page;
            Address = addr;
            Length = (uint)buffer.Length;
            // The caller's array is kept by reference, so later changes to it appear in the next
            // GetRequestData.
            Buffer = buffer;
        }

        public ModbusBlockWrite(uint page, uint addr, uint length, ushort[] buffer)
        {
            if (buffer == null || buffer.Length == 0) throw new ArgumentException();
            if (buffer.Length > MAX_LENGTH) throw new ArgumentException();
            // This bound is stricter than the other constructors: addr 65535 with one value gives
            // 65536 and throws here, while the two-argument form accepts it.
            if (buffer.Length + addr > 65535) throw new ArgumentException();
            // The declared length must match the array, for example length 3 with a 3-element
            // buffer.
            if (buffer.Length != length) throw new ArgumentException();

            Page = page;
            Address = addr;
            Length = (uint)buffer.Length;
            Buffer = buffer;
        }

        public byte[] GetRequestData()
        {
            // Address is one-based in memory and zero-based on the wire.
            var addr = Address - 1;
            var packet = new byte[8];

            packet[0] = (byte)(((ushort)Option >> 8) & 0xFF);
            packet[1] = (byte)(((ushort)Option >> 0) & 0xFF);

            packet[2] = (byte)((Page >> 8) & 0xFF);
            packet[3] = (byte)((Page >> 0) & 0xFF);

            packet[4] = (byte)((addr >> 8) & 0xFF);
            packet[5] = (byte)((addr >> 0) & 0xFF);

            packet[6] = (byte)((Length >> 8) & 0xFF);
            packet[7] = (byte)((Length >> 0) & 0xFF);

            // Each register becomes two bytes, high byte first, so 0x1234 is sent as 0x12, 0x34.
            var sub = Buffer.SelectMany(v => new[] { (byte)((v >> 8) & 0xFF), (byte)((v >> 0) & 0xFF) }).ToArray();
            return packet.Concat(sub).ToArray();
        }

        public bool SetResponseData(byte[] buffer, int offset, int length)
        {
            var status = (ushort)(buffer[offset] << 8 | buffer[offset + 1]);
            // Only the status word is checked; any bytes after it are ignored.
            return status == 0;
        }

        /// <summary>
        /// 8 header bytes plus 2 per register, so writing 5 registers needs 18 bytes.
        /// </summary>
        public uint GetRequestByteLength() => 8 + 2 * Length;
        public uint GetResponseByteLength() => 2;

        public void AlterPage(ushort page) => Page = page;
        public void AlterOffset(int offset) => Address = (uint)(Address + offset);

        public override string ToString()
        {
            var buf = string.Empty;
            if (Buffer != null && Buffer.Length > 0)
                buf = string.Join(", ", Buffer);

            return string.Format("ModbusBlockWrite, Page = {0}, Addr = {1}, Length = {2}, Buffer = {3}", Page, Address, Length, buf);
        }
    }
}
