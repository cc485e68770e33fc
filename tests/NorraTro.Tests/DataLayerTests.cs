/*
 * Checks the record factories that turn SQLite backup rows into system-log and power-quality event
 * objects. Rows come back newest first, and a row a factory cannot read is skipped. The event kind
 * chooses the record class, and waveform and trend rows are joined to an event through its
 * FetchedIndex. Unreadable or missing waveform data yields null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using NorraTro.Modbus.A7300.Event.Meter;
using NorraTro.Modbus.A7300.Event.System;
using Xunit;

namespace NorraTro.Tests
{
    public class DataLayerTests
    {
        const long T0 = 1706702400000L; // 2024-01-31 12:00:00 UTC

        // The views' loop: one query, one record per row, a row that throws is skipped.
        static List<T> Read<T>(string db, string query, Func<IDataRecord, T> make)
        {
            var list = new List<T>();
            using (var conn = new SQLiteConnection("Data Source=" + db + ";Version=3;"))
            using (var cmd = new SQLiteCommand(query, conn))
            {
                conn.Open();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        try { list.Add(make(r)); } catch { }
            }
            return list;
        }

        /// <summary>
        /// Packs each sample low byte first, as a little-endian int16: -32000 (0x8300) becomes 0x00
        /// then 0x83.
        /// </summary>
        static byte[] Blob(IEnumerable<short> samples) => samples.SelectMany(f => new[] { (byte)f, (byte)(f >> 8) }).ToArray();

        [Fact]
        public void SystemLog_NewestFirst_SkipsUnreadableRow()
        {
            var db = Backup.Create("DataSys-127.0.0.1-20240131_12_00_00");
            // Row 2 carries type 99, which the factory cannot turn into an event type, so that row
            // must be skipped.
            Backup.Exec(db, "INSERT INTO SystemLog VALUES (1, @p0, 1, 'Boot'), (2, @p1, 99, 'bad'), (3, @p2, 4, 'VT 190/190')", T0, T0 + 1000, T0 + 2000);

            var rows = Read(db, StuffSystemLogEx.GetQuery(), r => r.MakeStuff(db));

            Assert.Equal(new long[] { 3, 1 }, rows.Select(f => f.EventNumber));
            Assert.Equal("Setup Change", rows[0].EventType.ToDisplayString());
            Assert.Equal("VT 190/190", rows[0].EventData);
            // EventUtc is T0 read as milliseconds since the Unix epoch, with Kind set to Utc.
            Assert.Equal(new DateTime(2024, 1, 31, 12, 0, 0, DateTimeKind.Utc), rows[1].EventUtc);
            Assert.Equal(DateTimeKind.Utc, rows[1].EventUtc.Kind);
        }

        [Fact]
        public void PQEvent_KindMakesRecordClass_SkipsUnreadableRow()
        {
            var db = Backup.Create("DataPQ-127.0.0.1-20240131_12_00_00");
            // Kinds 0 to 3 select the plain, start, end and three-phase records. Row 5 is a start
            // event whose VPrimary is NULL, so it cannot be read and is dropped.
            Backup.Exec(db, "INSERT INTO PQEvent (EventNumber, EventUtc, Kind, PowerQuality, Signal, Function, FetchedIndex, "
                + "VPrimary, VSecondary, CycleIndex, Magnitude, DurationMs, PhaseUtcA, PhaseUtcB, PhaseUtcC) VALUES "
                + "(1, @p0, 0, 4, 0, 0, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),"
                + "(2, @p0, 1, 1, 1, 4, 2, 1900, 1100, 5, NULL, NULL, NULL, NULL, NULL),"
                + "(3, @p0, 2, 1, 1, 4, 3, 1900, 1100, 5, 55.5, 120, NULL, NULL, NULL),"
                + "(4, @p0, 3, 1, 0, 1, 4, NULL, NULL, NULL, NULL, NULL, @p0, @p1, @p2),"
                + "(5, @p0, 1, 1, 1, 4, 5, NULL, 1100, 5, NULL, NULL, NULL, NULL, NULL)", T0, T0 + 10, T0 + 25);

            var rows = Read(db, StuffEvent64PQCurveEx.GetQuery(), StuffEvent64PQCurveEx.MakeStuff);

            Assert.Equal(new long[] { 4, 3, 2, 1 }, rows.Select(f => f.EventNumber));
            var dip3 = Assert.IsType<StuffEvent64Dip3Phase>(rows[0]);
            // Each offset is that phase's time minus phase A's time: 0, 10 and 25 ms for T0, T0 +
            // 10 and T0 + 25.
            Assert.Equal(new[] { "Dip on three phases", "A 12:00:00 (+0 ms)", "B 12:00:00 (+10 ms)", "C 12:00:00 (+25 ms)" }, dip3.GetDesc(f => f.ToString("HH:mm:ss")));
            var end = Assert.IsType<StuffEvent64PQCurveEnd>(rows[1]);
            Assert.Equal(55.5f, end.Magnitude);
            // PowerQuality 1 is a dip and Signal 1 names VB.
            Assert.Equal("Dip ended on VB", end.GetDesc().First());
            var start = Assert.IsType<StuffEvent64PQCurveStart>(rows[2]);
            // Function 4 maps to WaveformTrend; the voltages come back as ushort and the cycle
            // index as int.
            Assert.Equal(new object[] { (ushort)1900, (ushort)1100, 5, EventFunction.WaveformTrend }, new object[] { start.VPrimary, start.VSecondary, start.CycleIndex, start.Function });
            Assert.Equal(3, start.GetSupple().Count());
            Assert.Equal(typeof(StuffEvent64PQCurve), rows[3].GetType());
            Assert.Equal("Transient on VA", rows[3].GetDesc().Single());
        }

        [Fact]
        public void Convert_MapsTypeToCurve()
        {
            // Only Dip and Interruption map to a tolerance curve; Transient maps to None.
            Assert.Equal(InnerCurveType.SEMI_F47, EventPowerQuality.Dip.Convert());
            Assert.Equal(InnerCurveType.ITIC, EventPowerQuality.Interruption.Convert());
            Assert.Equal(InnerCurveType.None, EventPowerQuality.Transient.Convert());
        }

        [Fact]
        public void WaveformAndTrend_ReadByFetchedIndex()
        {
            var db = Backup.Create("DataWave-127.0.0.1-20240131_12_00_00");
            var samples = Enumerable.Range(0, 128).Select(f => (short)(f * 500 - 32000)).ToArray();
            // Columns are FetchedIndex, quantity, cycle, three phase blobs and three scale
            // factors; the same blob fills all three phases.
            const string wave = "INSERT INTO PQWaveform VALUES (7, @p0, @p1, @p2, @p2, @p2, 0.01, 0.02, 0.03)";
            Backup.Exec(db, wave, "V", 1, Blob(samples));
            // Cycle 0 is inserted after cycle 1 and with reversed samples, so the reader must
            // order by cycle and not by insertion: VList[0] is the reversed cycle.
            Backup.Exec(db, wave, "V", 0, Blob(samples.Reverse()));
            Backup.Exec(db, wave, "I", 0, Blob(samples));
            // Seq 1 holds 1, 2, 3 and Seq 0 holds 4, 5, 6; ordered by Seq, phase B reads 5 then 2.
            Backup.Exec(db, "INSERT INTO PQTrend (FetchedIndex, Seq, VoltageRmsA, VoltageRmsB, VoltageRmsC) VALUES (7, 1, 1, 2, 3), (7, 0, 4, 5, 6)");
            var ev = new StuffEvent64PQCurveStart { FetchedIndex = 7 };

            var wf = ev.GetWaveform(db);
            Assert.Equal(2, wf.VList.Count);
            Assert.Equal(samples, wf.VList[1].PhaseA);
            Assert.Equal(samples.Reverse(), wf.VList[0].PhaseC);
            Assert.Equal(0.02f, wf.IList.Single().ScaleFactorB);
            var trend = ev.GetTrend(db);
            Assert.Equal(new[] { 5f, 2f }, trend.VoltageRms[1]);
            // No current columns were given, so they are NULL and CurrentRms stays null.
            Assert.Null(trend.CurrentRms);

            // FetchedIndex 8 has no rows: the trend is null, while the waveform object still
            // exists with a null VList.
            var other = new StuffEvent64PQCurve { FetchedIndex = 8 };
            Assert.Null(other.GetTrend(db));
            Assert.Null(other.GetWaveform(db).VList);
        }

        [Fact]
        public void Waveform_UnreadableOrMissing_IsNull()
        {
            var db = Backup.Create("DataBad-127.0.0.1-20240131_12_00_00");
            // 255 bytes cannot be split into whole int16 samples, so reading fails and GetWaveform
            // returns null instead of throwing.
            Backup.Exec(db, "INSERT INTO PQWaveform VALUES (1, 'V', 0, @p0, @p0, @p0, 1, 1, 1)", new byte[255]);
            var ev = new StuffEvent64PQCurve { FetchedIndex = 1 };
            Assert.Null(ev.GetWaveform(db));

            // A missing database must give null and leave no file behind, since opening one with
            // SQLite's defaults would create an empty file.
            var missing = Path.Combine(Path.GetDirectoryName(db), "none.db");
            Assert.Null(ev.GetWaveform(missing));
            Assert.False(File.Exists(missing));
        }
    }
}
