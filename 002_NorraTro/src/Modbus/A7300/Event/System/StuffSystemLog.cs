using System;
using System.Data;
using System.IO;

namespace NorraTro.Modbus.A7300.Event.System
{
    /// <summary>
    /// One row of the SystemLog table.
    /// </summary>
    public class StuffSystemLog
    {
        public long EventNumber { get; set; }
        public DateTime EventUtc { get; set; }
        public SystemLogType EventType { get; set; }
        public string EventData { get; set; }
    }

    public static class StuffSystemLogEx
    {
        /// <summary>
        /// Newest first; MakeStuff reads the columns in this order.
        /// </summary>
        public static string GetQuery() => "SELECT EventNumber, EventUtc, EventType, EventData FROM SystemLog ORDER BY EventNumber DESC";

        /// <summary>
        /// Throws for a row it cannot read (NULL, wrong type or an unknown event type); the view
        /// skips such a row.
        /// </summary>
        public static StuffSystemLog MakeStuff(this IDataRecord r, string fullPath)
        {
            var number = r.GetInt64(0);
            var type = r.GetInt32(2);
            if (!Enum.IsDefined(typeof(SystemLogType), type))
                throw new InvalidDataException($"{fullPath}: system log #{number} has unknown type {type}");

            return new StuffSystemLog
            {
                EventNumber = number,
                // Stored as UTC Unix epoch milliseconds.
                EventUtc = DateTimeOffset.FromUnixTimeMilliseconds(r.GetInt64(1)).UtcDateTime,
                EventType = (SystemLogType)type,
                EventData = r.GetString(3),
            };
        }
    }
}
