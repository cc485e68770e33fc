using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace NorraTro.Modbus.A7300.Event.Meter
{
    public static class StuffEvent64PQCurveEx
    {
        // PQEvent.Kind: which record class a row makes.
        const int KIND_PLAIN = 0;
        const int KIND_START = 1;
        const int KIND_END = 2;
        const int KIND_DIP3PHASE = 3;

        /// <summary>
        /// Newest first; MakeStuff reads the columns in this order.
        /// </summary>
        public static string GetQuery() => "SELECT EventNumber, EventUtc, Kind, PowerQuality, Signal, Function, FetchedIndex, "
            + "VPrimary, VSecondary, CycleIndex, Magnitude, DurationMs, PhaseUtcA, PhaseUtcB, PhaseUtcC FROM PQEvent ORDER BY EventNumber DESC";

        /// <summary>
        /// Throws for a row it cannot read (unknown kind or code, a NULL or out-of-range value the
        /// kind needs); the view skips such a row.
        /// </summary>
        public static StuffEvent64PQCurve MakeStuff(IDataRecord r)
        {
            StuffEvent64PQCurve ev;
            var kind = r.GetInt32(2);
            switch (kind)
            {
                case KIND_PLAIN:
                    ev = new StuffEvent64PQCurve();
                    break;
                case KIND_START:
                    ev = new StuffEvent64PQCurveStart();
                    break;
                case KIND_END:
                    ev = new StuffEvent64PQCurveEnd { Magnitude = (float)r.GetDouble(10), DurationMs = (float)r.GetDouble(11) };
                    break;
                case KIND_DIP3PHASE:
                    ev = new StuffEvent64Dip3Phase { PhaseUtcA = GetUtc(r, 12), PhaseUtcB = GetUtc(r, 13), PhaseUtcC = GetUtc(r, 14) };
                    break;
                default:
                    throw new InvalidDataException($"PQ event #{r.GetInt64(0)} has unknown kind {kind}");
            }

            ev.EventNumber = r.GetInt64(0);
            ev.EventUtc = GetUtc(r, 1);
            ev.PowerQuality = GetEnum<EventPowerQuality>(r, 3);
            ev.Signal = GetEnum<EventSignal>(r, 4);
            ev.Function = GetEnum<EventFunction>(r, 5);
            ev.FetchedIndex = r.GetInt64(6);

            var recorded = ev as StuffEvent64PQCurveRecorded;
            if (recorded != null)
            {
                recorded.VPrimary = GetUShort(r, 7);
                recorded.VSecondary = GetUShort(r, 8);
                recorded.CycleIndex = r.GetInt32(9);
            }
            return ev;
        }

        /// <summary>
        /// The event's RMS trend (PQTrend rows, in Seq order); null when it has none or the file
        /// cannot be read.
        /// </summary>
        public static StuffEventTrend GetTrend(this StuffEvent64PQCurve ev, string fullPath)
        {
            try
            {
                // VA, VB, VC, IA, IB, IC
                var values = Enumerable.Range(0, 6).Select(f => new List<float>()).ToArray();
                using (var conn = Open(fullPath))
                using (var cmd = new SQLiteCommand("SELECT VoltageRmsA, VoltageRmsB, VoltageRmsC, CurrentRmsA, CurrentRmsB, CurrentRmsC "
                    + "FROM PQTrend WHERE FetchedIndex = @FetchedIndex ORDER BY Seq", conn))
                {
                    cmd.Parameters.AddWithValue("@FetchedIndex", ev.FetchedIndex);
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            for (int i = 0; i < 6; i++)
                                values[i].Add(r.IsDBNull(i) ? float.NaN : (float)r.GetDouble(i));
                        }
                    }
                }

                if (values[0].Count == 0)
                    return null;

                return new StuffEventTrend
                {
                    EventAlias = ev.GetAlias(),
                    EventUtc = ev.EventUtc,
                    FetchedIndex = (uint)ev.FetchedIndex,
                    VoltageRms = GetPhases(values, 0),
                    CurrentRms = GetPhases(values, 3),
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The event's waveform (PQWaveform rows, in cycle order); null when the file or a row
        /// cannot be read.
        /// </summary>
        public static StuffEventWaveform GetWaveform(this StuffEvent64PQCurve ev, string fullPath)
        {
            try
            {
                var waveform = new StuffEventWaveform
                {
                    EventAlias = ev.GetAlias(),
                    EventUtc = ev.EventUtc,
                    FetchedIndex = (uint)ev.FetchedIndex,
                };

                using (var conn = Open(fullPath))
                using (var cmd = new SQLiteCommand("SELECT Quantity, PhaseA, PhaseB, PhaseC, ScaleFactorA, ScaleFactorB, ScaleFactorC "
                    + "FROM PQWaveform WHERE FetchedIndex = @FetchedIndex ORDER BY Cycle", conn))
                {
                    cmd.Parameters.AddWithValue("@FetchedIndex", ev.FetchedIndex);
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            var cycle = new StuffWaveformCycle
                            {
                                PhaseA = GetSamples(r, 1),
                                PhaseB = GetSamples(r, 2),
                                PhaseC = GetSamples(r, 3),
                                ScaleFactorA = (float)r.GetDouble(4),
                                ScaleFactorB = (float)r.GetDouble(5),
                                ScaleFactorC = (float)r.GetDouble(6),
                            };

                            switch (r.GetString(0))
                            {
                                case "V":
                                    (waveform.VList = waveform.VList ?? new List<StuffWaveformCycle>()).Add(cycle);
                                    break;
                                case "I":
                                    (waveform.IList = waveform.IList ?? new List<StuffWaveformCycle>()).Add(cycle);
                                    break;
                                default:
                                    throw new InvalidDataException("Unknown waveform quantity " + r.GetString(0));
                            }
                        }
                    }
                }
                return waveform;
            }
            catch
            {
                return null;
            }
        }

        // FailIfMissing keeps a missing file from being created empty.
        static SQLiteConnection Open(string fullPath)
        {
            var conn = new SQLiteConnection("Data Source=" + fullPath + ";Version=3;FailIfMissing=True;");
            conn.Open();
            return conn;
        }

        // Three phases from values[first..first+2]; null when all are missing.
        static float[][] GetPhases(List<float>[] values, int first)
        {
            var phases = values.Skip(first).Take(3).Select(f => f.ToArray()).ToArray();
            return phases.All(p => p.All(float.IsNaN)) ? null : phases;
        }

        // A cycle BLOB holds SAMPLES_PER_CYCLE little-endian int16.
        static short[] GetSamples(IDataRecord r, int i)
        {
            var bytes = (byte[])r.GetValue(i);
            if (bytes.Length != StuffEventWaveform.SAMPLES_PER_CYCLE * 2)
                throw new InvalidDataException($"Waveform cycle of {bytes.Length} bytes");

            var samples = new short[StuffEventWaveform.SAMPLES_PER_CYCLE];
            for (int k = 0; k < samples.Length; k++)
                samples[k] = (short)(bytes[2 * k] | bytes[2 * k + 1] << 8);
            return samples;
        }

        static DateTime GetUtc(IDataRecord r, int i) => DateTimeOffset.FromUnixTimeMilliseconds(r.GetInt64(i)).UtcDateTime;

        static ushort GetUShort(IDataRecord r, int i) => checked((ushort)r.GetInt64(i));

        static T GetEnum<T>(IDataRecord r, int i) where T : struct
        {
            var v = r.GetInt32(i);
            if (!Enum.IsDefined(typeof(T), v))
                throw new InvalidDataException($"Unknown {typeof(T).Name} {v}");
            return (T)Enum.ToObject(typeof(T), v);
        }
    }
}
