using System;

namespace NorraTro.Modbus.A7300.Event.Meter
{
    /// <summary>
    /// RMS trend around an event.
    /// </summary>
    public class StuffEventTrend
    {
        /// <summary>
        /// Points are half-cycle RMS values at 60 Hz.
        /// </summary>
        public const float INTERVAL_MS = 1000f / 120f;

        public string EventAlias { get; set; }
        public DateTime EventUtc { get; set; }
        public uint FetchedIndex { get; set; }
        /// <summary>
        /// [phase A, B, C][point]; NaN where a value is missing, null when there is none.
        /// </summary>
        public float[][] VoltageRms { get; set; }
        public float[][] CurrentRms { get; set; }
    }
}
