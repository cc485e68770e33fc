/*
 * Describes one paged register read inside a multiblock request. GetRequestData encodes an 8-byte
 * big-endian header of option, page, zero-based address and register count. SetResponseData
 * decodes a 2-byte status followed by big-endian register values into Buffer. The byte-length
 * methods let callers such as SplitBlockAuto size packets before sending.
 */
using System;
using System.Linq;

namespace FenvaLix.SLDEditor.Modbus
{
    public sealed class ModbusBlockRead : IModbusBlock
    {
        private static readonly ushort MAX_LENGTH = 1500;

        public ModbusBlockOption Option { get => ModbusBlockOption.Read; }

        public uint Page { get; private set; }
        public uint Address { get; private set; }
        public uint Length { get; private set; }

        public ushort[] Buffer
        {
            get;
            set;
        }

        public ModbusBlockRead(uint page, uint addr, uint len)
        {
            if (len > MAX_LENGTH) throw new ArgumentException();
            // The arithmetic is in uint, so addr 0 with len 0 wraps to a huge value and throws.
            // addr 65000 with len 1000 gives 65999 and also throws.
            if (len + addr - 1 > 65536) throw new ArgumentException();

            Page = page;
            Address = addr;
            Length = len;
            Buffer = new ushort[len];
        }

        public byte[] GetRequestData()
        {
            // Address is held one-based and sent zero-based, so Address 1 goes on the wire as 0.
            // Page and address keep only their low 16 bits.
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

            return packet;
        }

        public bool SetResponseData(byte[] buffer, int offset, int length)
        {
            var status = (ushort)(buffer[offset] << 8 | buffer[offset + 1]);
            // A nonzero status returns false and leaves Buffer unchanged.
            if (status != 0) return false;

            // length counts the data bytes after the status. Bytes missing from the response read
            // as 0 through ElementAtOrDefault, so a short reply zero-fills the tail registers.
            var sub = buffer.Skip(offset + 2).Take(length).ToArray();
            for (int i = 0; i < Buffer.Length; i++)
                Buffer[i] = (ushort)(sub.ElementAtOrDefault(2 * i) << 8 | sub.ElementAtOrDefault(2 * i + 1));
            return true;
        }

        public uint GetRequestByteLength() => 8;
        /// <summary>
        /// The response is 2 status bytes plus 2 per register, so 10 registers give 22.
        /// </summary>
        public uint GetResponseByteLength() => 2 + 2 * Length;

        public void AlterPage(ushort page) => Page = page;
        /// <summary>
        /// A negative offset moves the address down; the result is cast back to uint.
        /// </summary>
        public void AlterOffset(int offset) => Address = (uint)(Address + offset);

        public override string ToString()
        {
            var buf = string.Empty;
            if (Buffer != null && Buffer.Length > 0)
                buf = string.Join(", ", Buffer);

            return string.Format("ModbusBlockRead, Page = {0}, Addr = {1}, Length = {2}, Buffer = {3}", Page, Address, Length, buf);
        }
    }
}
