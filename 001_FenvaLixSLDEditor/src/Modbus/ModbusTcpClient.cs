using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace FenvaLix.SLDEditor.Modbus
{
    /// <summary>
    /// Modbus TCP client. Every exchange is an MBAP frame (transaction id, protocol 0, length of
    /// unit id and PDU, unit id 1) around one PDU. A reply whose function code has bit 0x80 set is
    /// a Modbus exception and throws.
    /// </summary>
    public sealed class ModbusTcpClient : IModbus, IDisposable
    {
        public const byte ReadHoldingFunction = 0x03;
        /// <summary>
        /// The meter's expanded multiblock exchange (a user-defined function code). Request PDU:
        /// code, block count (u16), each block's request data. Reply PDU: code, then each block's
        /// response (status word, and for a read its registers) in request order.
        /// </summary>
        public const byte ExpandedMultiblockFunction = 0x64;

        private readonly string _host;
        private readonly int _port;
        private readonly object _sync = new object();
        private TcpClient _tcp;
        private ushort _transaction;
        private int _timeout = 10000;

        private ModbusTcpClient(string host, int port)
        {
            _host = host;
            _port = port;
        }

        /// <summary>
        /// Response timeout in ms.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                if (_tcp != null) _tcp.ReceiveTimeout = _tcp.SendTimeout = value;
            }
        }

        /// <summary>
        /// A host given as "ip:port" is dialled on <paramref name="port"/>; its own port is dropped.
        /// </summary>
        public static ModbusTcpClient Create(string host, int port)
        {
            return new ModbusTcpClient(host.Split(':')[0], port);
        }

        public void Open(int msecConnectTimeout)
        {
            _tcp = new TcpClient();
            Timeout = _timeout;
            var ar = _tcp.BeginConnect(_host, _port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(msecConnectTimeout))
            {
                _tcp.Close();
                throw new TimeoutException($"No connection to {_host}:{_port}");
            }
            _tcp.EndConnect(ar);
        }

        public void ReadHoldingRegisters(uint address, uint length, ushort[] buffer)
        {
            var pdu = new byte[5];
            pdu[0] = ReadHoldingFunction;
            // Addresses are 1-based here and 0-based on the wire, as in the blocks.
            Put(pdu, 1, (int)address - 1);
            Put(pdu, 3, (int)length);
            // Reply: code, byte count, registers.
            var reply = Exchange(pdu);
            for (int i = 0; i < length; i++)
                buffer[i] = Get(reply, 2 + 2 * i);
        }

        public bool ReadWriteExpandedMultiblockRegisters(IModbusBlock[] blocks)
        {
            var pdu = new byte[] { ExpandedMultiblockFunction, (byte)(blocks.Length >> 8), (byte)blocks.Length }
                .Concat(blocks.SelectMany(b => b.GetRequestData())).ToArray();
            var reply = Exchange(pdu);

            // Every block takes its response, so one failed block does not stop the others.
            bool ok = true;
            int offset = 1;
            foreach (var block in blocks)
            {
                var length = (int)block.GetResponseByteLength();
                ok &= block.SetResponseData(reply, offset, length - 2);
                offset += length;
            }
            return ok;
        }

        private byte[] Exchange(byte[] pdu)
        {
            lock (_sync)
            {
                var stream = _tcp.GetStream();
                var id = ++_transaction;
                WriteFrame(stream, id, pdu);
                var reply = ReadFrame(stream, out var replyId);
                if (replyId != id || (reply[0] & 0x7F) != pdu[0])
                    throw new IOException("Modbus reply does not match the request");
                if ((reply[0] & 0x80) != 0)
                    throw new IOException($"Modbus exception {reply[1]} on function {pdu[0]}");
                return reply;
            }
        }

        internal static void WriteFrame(Stream stream, ushort id, byte[] pdu)
        {
            var frame = new byte[7 + pdu.Length];
            Put(frame, 0, id);
            Put(frame, 4, pdu.Length + 1);
            frame[6] = 1;
            pdu.CopyTo(frame, 7);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Reads one frame and returns its PDU; throws EndOfStreamException when the peer closes.
        /// </summary>
        internal static byte[] ReadFrame(Stream stream, out ushort id)
        {
            var head = ReadExactly(stream, 7);
            id = Get(head, 0);
            return ReadExactly(stream, Get(head, 4) - 1);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int done = 0, read; done < count; done += read)
                if ((read = stream.Read(buffer, done, count - done)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        internal static ushort Get(byte[] buffer, int offset) => (ushort)(buffer[offset] << 8 | buffer[offset + 1]);

        internal static void Put(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 8);
            buffer[offset + 1] = (byte)value;
        }

        public void Dispose()
        {
            _tcp?.Close();
        }
    }
}
