using System;
using System.Collections.Generic;

namespace NorraTro.Primitives.Comtrade
{
    public enum RevisionYear
    {
        _1999,
    }

    /// <summary>
    /// Whether primary or secondary values result from the channel's a*x+b (the PS field).
    /// </summary>
    public enum DataScalingIndentifier
    {
        PRIMARY,
        SECONDARY,
    }

    public enum ComtradeFileType
    {
        ASCII,
        BINARY,
    }

    /// <summary>
    /// One analog channel line of the .cfg. Values in the .dat are integers; the real value is
    /// A * x + B.
    /// </summary>
    public class AnalogChannelInfo
    {
        public AnalogChannelInfo(int index, string id, string unit, float a, float b, float primary, float secondary, DataScalingIndentifier ps)
        {
            this.Index = index;
            this.ID = id;
            this.Unit = unit;
            this.A = a;
            this.B = b;
            this.Primary = primary;
            this.Secondary = secondary;
            this.PS = ps;
        }

        public int Index { get; }
        public string ID { get; }
        public string Unit { get; }
        public float A { get; }
        public float B { get; }
        public float Primary { get; }
        public float Secondary { get; }
        public DataScalingIndentifier PS { get; }
    }

    /// <summary>
    /// One status (digital) channel line of the .cfg.
    /// </summary>
    public class StatusChannelInfo
    {
        public StatusChannelInfo(int index, string id, bool normalState)
        {
            this.Index = index;
            this.ID = id;
            this.NormalState = normalState;
        }

        public int Index { get; }
        public string ID { get; }
        public bool NormalState { get; }
    }

    /// <summary>
    /// A sampling rate in Hz, used up to and including sample number LastSample.
    /// </summary>
    public class SamplingRate
    {
        public SamplingRate(double rate, UInt32 lastSample)
        {
            this.Rate = rate;
            this.LastSample = lastSample;
        }

        public double Rate { get; }
        public UInt32 LastSample { get; }
    }

    /// <summary>
    /// The content of the .cfg file. The counts are written as set, so they are set after the
    /// channel lists are filled.
    /// </summary>
    public class Configuration
    {
        public string StationName { get; set; }
        public string DeviceID { get; set; }
        public RevisionYear RevisionYear { get; set; }
        public UInt32 ChannelTotal { get; set; }
        public UInt32 AnalogChannelCount { get; set; }
        public UInt32 StatusChannelCount { get; set; }
        public List<AnalogChannelInfo> AnalogChannelInfoList { get; } = new List<AnalogChannelInfo>();
        public List<StatusChannelInfo> StatusChannelInfoList { get; } = new List<StatusChannelInfo>();
        public float LineFrequency { get; set; }
        public UInt32 SampleRateCount { get; set; }
        public List<SamplingRate> SamplingRateList { get; } = new List<SamplingRate>();
        public DateTime DataRecordStartTime { get; set; }
        public DateTime DataRecordTriggerTime { get; set; }
        public ComtradeFileType SaveFileType { get; set; }
        public float TimeMultiplier { get; set; }
    }
}
