using System;
using System.Collections.Generic;
using System.Linq;

namespace NorraTro.Modbus.A7300.Event.Meter
{
    /// <summary>
    /// One row of the PQEvent table: a power-quality event without extra data.
    /// </summary>
    public class StuffEvent64PQCurve
    {
        public long EventNumber { get; set; }
        public DateTime EventUtc { get; set; }
        public EventPowerQuality PowerQuality { get; set; }
        public EventSignal Signal { get; set; }
        public EventFunction Function { get; set; }
        /// <summary>
        /// Key of the event's waveform and trend records.
        /// </summary>
        public long FetchedIndex { get; set; }

        public virtual IEnumerable<string> GetDesc()
        {
            yield return $"{this.PowerQuality.ToDisplayString()} on {this.Signal}";
        }

        public virtual IEnumerable<string> GetSupple()
        {
            yield return $"Record {this.FetchedIndex}";
        }

        /// <summary>
        /// Names the event in popup titles.
        /// </summary>
        public string GetAlias() => $"#{this.EventNumber} {this.PowerQuality.ToDisplayString()} {this.Signal}";
    }

    /// <summary>
    /// A start or end of a PQ event: both carry the setup of the waveform record.
    /// </summary>
    public abstract class StuffEvent64PQCurveRecorded : StuffEvent64PQCurve
    {
        /// <summary>VT primary voltage, 0.1 V units.</summary>
        public ushort VPrimary { get; set; }
        /// <summary>VT secondary voltage, 0.1 V units.</summary>
        public ushort VSecondary { get; set; }
        /// <summary>Cycle of the record at which the event triggered.</summary>
        public int CycleIndex { get; set; }

        public override IEnumerable<string> GetSupple()
        {
            return base.GetSupple().Concat(new[]
            {
                $"VT {this.VPrimary * 0.1:0.0} V / {this.VSecondary * 0.1:0.0} V",
                $"Trigger cycle {this.CycleIndex}",
            });
        }
    }

    /// <summary>
    /// Start of a PQ event; the meter recorded its waveform.
    /// </summary>
    public class StuffEvent64PQCurveStart : StuffEvent64PQCurveRecorded
    {
        public override IEnumerable<string> GetDesc()
        {
            yield return $"{this.PowerQuality.ToDisplayString()} started on {this.Signal}";
        }
    }

    /// <summary>
    /// End of a PQ event: its magnitude and duration make a point of the PQ curve.
    /// </summary>
    public class StuffEvent64PQCurveEnd : StuffEvent64PQCurveRecorded
    {
        /// <summary>Extreme residual voltage during the event, % of nominal.</summary>
        public float Magnitude { get; set; }
        public float DurationMs { get; set; }

        public override IEnumerable<string> GetDesc()
        {
            yield return $"{this.PowerQuality.ToDisplayString()} ended on {this.Signal}";
            yield return $"Magnitude {this.Magnitude:0.0} %, duration {this.DurationMs:0.#} ms";
        }
    }

    /// <summary>
    /// A dip seen on all three phases, with the time each phase entered it.
    /// </summary>
    public class StuffEvent64Dip3Phase : StuffEvent64PQCurve
    {
        public DateTime PhaseUtcA { get; set; }
        public DateTime PhaseUtcB { get; set; }
        public DateTime PhaseUtcC { get; set; }

        public IEnumerable<string> GetDesc(Func<DateTime, string> format)
        {
            yield return $"{this.PowerQuality.ToDisplayString()} on three phases";
            yield return this.GetPhaseDesc("A", this.PhaseUtcA, format);
            yield return this.GetPhaseDesc("B", this.PhaseUtcB, format);
            yield return this.GetPhaseDesc("C", this.PhaseUtcC, format);
        }

        // The offset from the event time tells the phases apart when the format drops milliseconds.
        string GetPhaseDesc(string phase, DateTime utc, Func<DateTime, string> format)
            => $"{phase} {format(utc)} (+{(utc - this.EventUtc).TotalMilliseconds:0} ms)";
    }
}
