using FenvaLix.SLDEditor.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

[assembly: InternalsVisibleTo("FenvaLix.SLDEditor.Tests")]

namespace FenvaLix.SLDEditor.Modbus.A7300
{
    /// <summary>
    /// The A7300 meter behind a client: reads and writes the single-line diagram file it keeps.
    /// </summary>
    public class A7300Device
    {
        private readonly IModbus _client;

        public A7300Device(IModbus client)
        {
            _client = client;
        }

        /// <summary>
        /// Reads the file and deserializes it; null on any failure. The meter's copy always
        /// replaces current, so current is not consulted.
        /// </summary>
        public StuffXml GetSingleLineData(StuffSingleLineFileAccess access, StuffXml current)
        {
            try
            {
                var bytes = ReadFile(access);
                if (bytes == null)
                    return null;
                using (var stream = new MemoryStream(bytes))
                    return (StuffXml)new XmlSerializer(typeof(StuffXml)).Deserialize(stream);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the file's size, then the file in groups of blocks; null when a block fails.
        /// </summary>
        internal byte[] ReadFile(StuffSingleLineFileAccess access)
        {
            var header = new ModbusBlockRead(access.Page, access.SizeAddress, 2);
            if (!_client.ReadWriteExpandedMultiblockRegisters(new IModbusBlock[] { header }))
                return null;
            var size = header.Buffer[0] << 16 | header.Buffer[1];

            var count = (uint)(size + 1) / 2;
            var blocks = new List<ModbusBlockRead>();
            for (uint i = 0; i < count; i += access.BlockLength)
                blocks.Add(new ModbusBlockRead(access.Page, access.DataAddress + i, Math.Min(access.BlockLength, count - i)));
            foreach (var group in blocks.ToArray<IModbusBlock>().SplitBlockAuto())
                if (!_client.ReadWriteExpandedMultiblockRegisters(group))
                    return null;

            return blocks.SelectMany(b => b.Buffer).SelectMany(v => new[] { (byte)(v >> 8), (byte)v }).Take(size).ToArray();
        }

        /// <summary>
        /// Writes the file and then its size; true only when the meter acknowledges every block.
        /// Trailing NULs are not part of the file.
        /// </summary>
        public bool SetSingleLineData(StuffSingleLineFileAccess access, byte[] xml)
        {
            var size = xml.Length;
            while (size > 0 && xml[size - 1] == 0) size--;

            var registers = new ushort[(size + 1) / 2];
            for (int i = 0; i < size; i++)
                registers[i / 2] |= (ushort)(xml[i] << (i % 2 == 0 ? 8 : 0));

            var blocks = new List<IModbusBlock>();
            for (int i = 0; i < registers.Length; i += (int)access.BlockLength)
                blocks.Add(new ModbusBlockWrite(access.Page, access.DataAddress + (uint)i, registers.Skip(i).Take((int)access.BlockLength).ToArray()));
            blocks.Add(new ModbusBlockWrite(access.Page, access.SizeAddress, new[] { (ushort)(size >> 16), (ushort)size }));

            return blocks.ToArray().SplitBlockAuto().All(group => _client.ReadWriteExpandedMultiblockRegisters(group));
        }
    }
}
