// Stands in for the A7300 power meter (a device) on Modbus TCP, for the SLD editor and its tests.
// It answers function 3 from page 0 of an in-memory register map (register 1 holds the model code,
// 7300 unless told otherwise) and the editor's expanded multiblock exchange over pages 0 to
// PageCount - 1 of that map; a block on any other page gets status 2 and is not carried out.
// Run: mono MeterStandIn.exe [address] [port] [model code]   (defaults: 127.0.0.1 502 7300)
using FenvaLix.SLDEditor.Modbus;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using static FenvaLix.SLDEditor.Modbus.ModbusTcpClient;

namespace MeterStandIn
{
    public sealed class Meter : IDisposable
    {
        public const int PageCount = 16;

        private readonly TcpListener _listener;
        private readonly Dictionary<int, ushort[]> _pages = new Dictionary<int, ushort[]>();

        /// <summary>
        /// Listens at once; port 0 takes a free port, which Port then tells.
        /// </summary>
        public Meter(IPAddress address, int port, ushort model)
        {
            Map(0)[0] = model;
            _listener = new TcpListener(address, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public static void Main(string[] args)
        {
            var address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            var port = args.Length > 1 ? int.Parse(args[1]) : 502;
            var model = args.Length > 2 ? ushort.Parse(args[2]) : (ushort)7300;
            using (var meter = new Meter(address, port, model))
            {
                Console.WriteLine($"Meter stand-in, model {model}, on {address}:{meter.Port}");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private ushort[] Map(int page)
        {
            if (page >= PageCount) return null;
            if (!_pages.TryGetValue(page, out var registers)) _pages[page] = registers = new ushort[65536];
            return registers;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch { } // the listener was stopped
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    while (true)
                    {
                        var pdu = ReadFrame(stream, out var id);
                        byte[] reply;
                        lock (_pages) reply = Answer(pdu);
                        WriteFrame(stream, id, reply);
                    }
                }
                catch { } // the editor closed the connection, or sent a frame that does not parse
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            var reply = new List<byte> { pdu[0] };
            if (pdu[0] == ReadHoldingFunction)
            {
                int address = Get(pdu, 1), count = Get(pdu, 3);
                reply.Add((byte)(2 * count));
                for (int i = 0; i < count; i++) Add(reply, Map(0)[address + i]);
                return reply.ToArray();
            }
            if (pdu[0] != ExpandedMultiblockFunction)
                return new byte[] { (byte)(pdu[0] | 0x80), 1 }; // exception 1: illegal function

            // Each block: option, page, 0-based address, length, and for a write its registers.
            int offset = 3;
            for (int n = Get(pdu, 1); n > 0; n--)
            {
                var write = (ModbusBlockOption)Get(pdu, offset) == ModbusBlockOption.Write;
                var map = Map(Get(pdu, offset + 2));
                int address = Get(pdu, offset + 4), length = Get(pdu, offset + 6);
                offset += 8;
                var ok = map != null && address + length <= map.Length;
                Add(reply, ok ? 0 : 2);
                for (int i = 0; i < length; i++)
                {
                    if (write && ok) map[address + i] = Get(pdu, offset + 2 * i);
                    if (!write) Add(reply, ok ? map[address + i] : 0);
                }
                if (write) offset += 2 * length;
            }
            return reply.ToArray();
        }

        private static void Add(List<byte> reply, int value)
        {
            reply.Add((byte)(value >> 8));
            reply.Add((byte)value);
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
