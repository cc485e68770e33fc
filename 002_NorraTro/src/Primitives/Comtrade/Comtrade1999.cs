using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace NorraTro.Primitives.Comtrade
{
    /// <summary>
    /// One sample of every channel: analog values as integers, status values as bits.
    /// </summary>
    public class SampleDataUnit
    {
        public UInt32 Index { get; set; }
        /// <summary>Time since the first sample, in µs times Configuration.TimeMultiplier.</summary>
        public UInt32 TimeStamp { get; set; }
        public List<short> AnalogValues { get; } = new List<short>();
        public List<bool> StatusValues { get; } = new List<bool>();
    }

    public class ComtradeData
    {
        public List<SampleDataUnit> SampleDataList { get; } = new List<SampleDataUnit>();
    }

    /// <summary>
    /// Writes an IEEE C37.111-1999 record: the .cfg text file and the .dat file in ASCII or
    /// BINARY form.
    /// </summary>
    public class Comtrade1999
    {
        public const string FILE_FILTER_CONFIGURATION = "COMTRADE configuration (*.cfg)|*.cfg";
        public const string EXTENSION_CONFIGURATION = ".cfg";
        public const string EXTENSION_DATA = ".dat";

        static readonly CultureInfo _inv = CultureInfo.InvariantCulture;

        public Configuration Configuration { get; } = new Configuration();
        public ComtradeData Data { get; } = new ComtradeData();

        public void WriteConfiguration(Stream stream)
        {
            var c = this.Configuration;
            using (var w = new StreamWriter(stream, new UTF8Encoding(false), 4096, true) { NewLine = "\r\n" })
            {
                w.WriteLine(Text(c.StationName) + "," + Text(c.DeviceID) + "," + c.RevisionYear.ToString().TrimStart('_'));
                w.WriteLine($"{c.ChannelTotal},{c.AnalogChannelCount}A,{c.StatusChannelCount}D");
                foreach (var a in c.AnalogChannelInfoList)
                    w.WriteLine(string.Join(",", a.Index, Text(a.ID), "", "", Text(a.Unit), Num(a.A), Num(a.B), "0,-32767,32767",
                        Num(a.Primary), Num(a.Secondary), a.PS == DataScalingIndentifier.PRIMARY ? "P" : "S"));
                foreach (var d in c.StatusChannelInfoList)
                    w.WriteLine(string.Join(",", d.Index, Text(d.ID), "", "", d.NormalState ? 1 : 0));
                w.WriteLine(Num(c.LineFrequency));
                w.WriteLine(c.SampleRateCount);
                foreach (var r in c.SamplingRateList)
                    w.WriteLine(Num(r.Rate) + "," + r.LastSample);
                w.WriteLine(c.DataRecordStartTime.ToString("dd/MM/yyyy,HH:mm:ss.ffffff", _inv));
                w.WriteLine(c.DataRecordTriggerTime.ToString("dd/MM/yyyy,HH:mm:ss.ffffff", _inv));
                w.WriteLine(c.SaveFileType);
                w.WriteLine(Num(c.TimeMultiplier));
            }
        }

        public void WriteData(Stream stream)
        {
            if (this.Configuration.SaveFileType == ComtradeFileType.ASCII)
            {
                using (var w = new StreamWriter(stream, Encoding.ASCII, 4096, true) { NewLine = "\r\n" })
                {
                    foreach (var s in this.Data.SampleDataList)
                        w.WriteLine(string.Join(",", new long[] { s.Index, s.TimeStamp }.Concat(s.AnalogValues.Select(f => (long)f))
                            .Concat(s.StatusValues.Select(f => f ? 1L : 0L)).Select(f => Num(f))));
                }
                return;
            }

            using (var w = new BinaryWriter(stream, Encoding.ASCII, true))
            {
                // Little-endian: uint32 number, uint32 time stamp, int16 per analog channel, then
                // the status bits packed 16 to a uint16 word, channel 1 in bit 0.
                var words = ((int)this.Configuration.StatusChannelCount + 15) / 16;
                foreach (var s in this.Data.SampleDataList)
                {
                    w.Write(s.Index);
                    w.Write(s.TimeStamp);
                    foreach (var v in s.AnalogValues)
                        w.Write(v);
                    for (int i = 0; i < words; i++)
                        w.Write((ushort)s.StatusValues.Skip(i * 16).Take(16).Select((f, k) => f ? 1 << k : 0).Sum());
                }
            }
        }

        static string Num(IFormattable v) => v.ToString(null, _inv);

        // Fields are comma separated, so a comma inside a text field would shift every later field.
        static string Text(string s) => (s ?? "").Replace(',', ' ');
    }
}
