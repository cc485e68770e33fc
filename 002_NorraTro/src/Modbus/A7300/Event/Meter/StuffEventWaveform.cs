using System;
using System.Collections.Generic;

namespace NorraTro.Modbus.A7300.Event.Meter
{
    /// <summary>
    /// One cycle of one quantity on three phases; value = sample * ScaleFactor.
    /// </summary>
    public class StuffWaveformCycle
    {
        public short[] PhaseA { get; set; }
        public short[] PhaseB { get; set; }
        public short[] PhaseC { get; set; }
        public float ScaleFactorA { get; set; }
        public float ScaleFactorB { get; set; }
        public float ScaleFactorC { get; set; }
    }

    /// <summary>
    /// Waveform recorded for an event: 60 Hz at 128 samples per cycle (7680 samples/s); a full
    /// record has 36 cycles per quantity.
    /// </summary>
    public class StuffEventWaveform
    {
        public const int SAMPLES_PER_CYCLE = 128;

        public string EventAlias { get; set; }
        public DateTime EventUtc { get; set; }
        public uint FetchedIndex { get; set; }
        /// <summary>Voltage cycles in time order; null when none were recorded.</summary>
        public List<StuffWaveformCycle> VList { get; set; }
        /// <summary>Current cycles in time order; null when none were recorded.</summary>
        public List<StuffWaveformCycle> IList { get; set; }
    }
}
