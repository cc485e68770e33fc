using System.Data.SQLite;
using System.IO;

namespace NorraTro.Tests
{
    /// <summary>Writes backup files the way the meter's backup does: a folder named
    /// name-IP-date holding one SQLite file with the tables the views read.</summary>
    static class Backup
    {
        const string SCHEMA = @"
CREATE TABLE SystemLog(EventNumber INTEGER PRIMARY KEY, EventUtc INTEGER NOT NULL, EventType INTEGER NOT NULL, EventData TEXT NOT NULL);
CREATE TABLE PQEvent(EventNumber INTEGER PRIMARY KEY, EventUtc INTEGER NOT NULL, Kind INTEGER NOT NULL,
  PowerQuality INTEGER NOT NULL, Signal INTEGER NOT NULL, Function INTEGER NOT NULL, FetchedIndex INTEGER NOT NULL,
  VPrimary INTEGER, VSecondary INTEGER, CycleIndex INTEGER, Magnitude REAL, DurationMs REAL,
  PhaseUtcA INTEGER, PhaseUtcB INTEGER, PhaseUtcC INTEGER);
CREATE TABLE PQWaveform(FetchedIndex INTEGER NOT NULL, Quantity TEXT NOT NULL, Cycle INTEGER NOT NULL,
  PhaseA BLOB NOT NULL, PhaseB BLOB NOT NULL, PhaseC BLOB NOT NULL,
  ScaleFactorA REAL NOT NULL, ScaleFactorB REAL NOT NULL, ScaleFactorC REAL NOT NULL, PRIMARY KEY(FetchedIndex, Quantity, Cycle));
CREATE TABLE PQTrend(FetchedIndex INTEGER NOT NULL, Seq INTEGER NOT NULL, VoltageRmsA REAL, VoltageRmsB REAL, VoltageRmsC REAL,
  CurrentRmsA REAL, CurrentRmsB REAL, CurrentRmsC REAL, PRIMARY KEY(FetchedIndex, Seq));";

        /// <summary>Makes a fresh &lt;temp&gt;/&lt;folderName&gt;/backup.db with the schema; returns its path.</summary>
        public static string Create(string folderName)
        {
            var dir = Path.Combine(Path.GetTempPath(), folderName);
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, "backup.db");
            File.Delete(path);
            Exec(path, SCHEMA);
            return path;
        }

        /// <summary>Runs sql on the file; args are bound as @p0, @p1...</summary>
        public static void Exec(string dbPath, string sql, params object[] args)
        {
            using (var conn = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;"))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
