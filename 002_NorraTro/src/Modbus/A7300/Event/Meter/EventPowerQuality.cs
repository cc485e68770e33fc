namespace NorraTro.Modbus.A7300.Event.Meter
{
    /// <summary>
    /// Power-quality event types. The values are the codes stored in the backup.
    /// </summary>
    public enum EventPowerQuality
    {
        Dip = 1,
        Swell = 2,
        Interruption = 3,
        Transient = 4,
        RapidVoltageChange = 5,
        OverCurrent = 6,
        FrequencyDeviation = 7,
    }

    /// <summary>
    /// Tolerance curves a PQ-curve plot can draw.
    /// </summary>
    public enum InnerCurveType
    {
        None,
        ITIC,
        SEMI_F47,
    }

    /// <summary>
    /// The measured signal that triggered an event; shown with ToString().
    /// </summary>
    public enum EventSignal
    {
        VA, VB, VC, VAB, VBC, VCA, IA, IB, IC, Frequency,
    }

    /// <summary>
    /// What the meter did on the event; shown with ToString().
    /// </summary>
    public enum EventFunction
    {
        Log, Alarm, Waveform, Trend, WaveformTrend,
    }

    public static class EventPowerQualityEx
    {
        public static string ToDisplayString(this EventPowerQuality pq)
        {
            switch (pq)
            {
                case EventPowerQuality.RapidVoltageChange: return "Rapid Voltage Change";
                case EventPowerQuality.OverCurrent: return "Over Current";
                case EventPowerQuality.FrequencyDeviation: return "Frequency Deviation";
                default: return pq.ToString();
            }
        }

        /// <summary>
        /// The tolerance curve an event is judged against: SEMI F47 covers dips, ITIC both
        /// directions (swells and interruptions); other types have none.
        /// </summary>
        public static InnerCurveType Convert(this EventPowerQuality pq)
        {
            switch (pq)
            {
                case EventPowerQuality.Dip: return InnerCurveType.SEMI_F47;
                case EventPowerQuality.Swell:
                case EventPowerQuality.Interruption: return InnerCurveType.ITIC;
                default: return InnerCurveType.None;
            }
        }
    }
}
