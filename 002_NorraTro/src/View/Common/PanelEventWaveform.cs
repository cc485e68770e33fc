using NorraTro.Modbus.A7300.Event.Meter;
using System.Collections.Generic;
using System.Linq;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Popup plot of an event's voltage and current samples per phase (sample times scale
    /// factor), cycle after cycle.
    /// </summary>
    public class PanelEventWaveform : PanelPhaseChart<StuffEventWaveform>
    {
        // 60 Hz, SAMPLES_PER_CYCLE samples a cycle.
        public PanelEventWaveform()
            : base("Voltage [V]", "Current [A]", 1000f / (60 * StuffEventWaveform.SAMPLES_PER_CYCLE))
        {
        }

        protected override string Header(StuffEventWaveform data) => MakeHeader(data.EventAlias, data.EventUtc);

        protected override float[][] Voltage(StuffEventWaveform data) => Scale(data.VList);

        protected override float[][] Current(StuffEventWaveform data) => Scale(data.IList);

        static float[][] Scale(List<StuffWaveformCycle> cycles)
        {
            if (cycles == null)
                return NoData;

            return new[]
            {
                cycles.SelectMany(c => c.PhaseA.Select(s => s * c.ScaleFactorA)).ToArray(),
                cycles.SelectMany(c => c.PhaseB.Select(s => s * c.ScaleFactorB)).ToArray(),
                cycles.SelectMany(c => c.PhaseC.Select(s => s * c.ScaleFactorC)).ToArray(),
            };
        }
    }
}
