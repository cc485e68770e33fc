/*
 * Builds a COMTRADE 1999 record in memory with two analog channels and one status channel. It
 * writes the configuration and data streams while the thread culture uses a decimal comma. The
 * configuration must match the expected lines exactly, with point decimals. Every sample must
 * survive the round trip in both ASCII and binary data form.
 */
using NorraTro.Primitives.Comtrade;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace NorraTro.Tests
{
    public class ComtradeTests
    {
        // Writes a record shaped like the viewer's export (plus one status channel) under a
        // culture with a decimal comma, then reads both files back.
        [Theory]
        [InlineData(ComtradeFileType.ASCII)]
        [InlineData(ComtradeFileType.BINARY)]
        public void DataFileMatchesConfiguration(ComtradeFileType type)
        {
            var trigger = new DateTime(2024, 1, 31, 12, 0, 0, 250, DateTimeKind.Utc);
            var ct = new Comtrade1999();
            var c = ct.Configuration;
            c.StationName = "Sub1";
            c.DeviceID = "127.0.0.1";
            c.AnalogChannelInfoList.Add(new AnalogChannelInfo(1, "VA", "V", 0.0123f, 0, 190.5f, 190.5f, DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new AnalogChannelInfo(2, "IA", "A", 0.0004f, 0, 190.5f, 190.5f, DataScalingIndentifier.PRIMARY));
            c.StatusChannelInfoList.Add(new StatusChannelInfo(1, "TRIP", false));
            c.ChannelTotal = 3;
            c.AnalogChannelCount = 2;
            c.StatusChannelCount = 1;
            c.LineFrequency = 60;
            c.SampleRateCount = 1;
            // At 7680 Hz and a 60 Hz line frequency that is 128 samples per cycle, so 4608 samples
            // span 36 cycles, or 0.6 s.
            c.SamplingRateList.Add(new SamplingRate(7680, 4608));
            c.DataRecordTriggerTime = trigger;
            c.DataRecordStartTime = trigger.AddMilliseconds(-292);
            c.SaveFileType = type;
            c.TimeMultiplier = 1;
            for (int i = 0; i < 4608; i++)
            {
                // TimeStamp is in microseconds at TimeMultiplier 1 and is truncated by the uint
                // cast: i = 1 gives 130.2, stored as 130, and i = 4607 gives 599869.
                var s = new SampleDataUnit { Index = (uint)i + 1, TimeStamp = (uint)(i * 1e6 / 7680) };
                // The ramp runs from -32767 at i = 0 to 31731 at i = 4607, so it stays inside the
                // int16 range; TRIP is set on every third sample.
                s.AnalogValues.Add((short)(i * 14 - 32767));
                s.AnalogValues.Add((short)-i);
                s.StatusValues.Add(i % 3 == 0);
                ct.Data.SampleDataList.Add(s);
            }

            var cfg = new MemoryStream();
            var dat = new MemoryStream();
            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is switched only around the two writes and restored in finally, so a
            // failing write cannot leave de-DE on the thread for later tests; any value formatted
            // with the current culture would read 0,0123 and break the expected lines.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ct.WriteConfiguration(cfg);
                ct.WriteData(dat);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // Lines end in CRLF, and splitting without removing empty entries leaves a final empty
            // string, which is why the expected array ends with "".
            var lines = Encoding.UTF8.GetString(cfg.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The writer must supply the -32767 and 32767 range and the empty phase and circuit
            // fields that the channel constructors never received; the start line sits 292 ms
            // before the trigger line.
            Assert.Equal(new[] { "Sub1,127.0.0.1,1999", "3,2A,1D", "1,VA,,,V,0.0123,0,0,-32767,32767,190.5,190.5,P",
                "2,IA,,,A,0.0004,0,0,-32767,32767,190.5,190.5,P", "1,TRIP,,,0", "60", "1", "7680,4608",
                "31/01/2024,11:59:59.958000", "31/01/2024,12:00:00.250000", type.ToString(), "1", "" }, lines);

            var rows = new long[4608][];
            if (type == ComtradeFileType.ASCII)
            {
                rows = Encoding.ASCII.GetString(dat.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => f.Split(',').Select(long.Parse).ToArray()).ToArray();
            }
            else
            {
                // uint32 + uint32 + 2 x int16 + one uint16 status word.
                Assert.Equal(4608 * 14, dat.Length);
                // BinaryReader reads little-endian values, one 14-byte record after another with
                // no separator between them.
                var r = new BinaryReader(new MemoryStream(dat.ToArray()));
                for (int i = 0; i < rows.Length; i++)
                    rows[i] = new long[] { r.ReadUInt32(), r.ReadUInt32(), r.ReadInt16(), r.ReadInt16(), r.ReadUInt16() };
            }
            Assert.Equal(4608, rows.Length);
            // Each row is compared with the values it was built from, with the status as 1 or 0,
            // so both formats must yield identical numbers.
            Assert.All(Enumerable.Range(0, 4608), i => Assert.Equal(new long[] { i + 1, (long)(i * 1e6 / 7680), i * 14 - 32767, -i, i % 3 == 0 ? 1 : 0 }, rows[i]));
        }
    }
}
