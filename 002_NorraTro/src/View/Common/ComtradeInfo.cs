using NorraTro.Primitives.Comtrade;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Station data asked for before a COMTRADE export. Voltages in V.
    /// </summary>
    public class ComtradeInfo
    {
        public ComtradeInfo()
        {
        }

        public ComtradeInfo(ComtradeInfo src)
        {
            this.StationName = src.StationName;
            this.DeviceID = src.DeviceID;
            this.VoltagePrimary = src.VoltagePrimary;
            this.VoltageSecondary = src.VoltageSecondary;
            this.CycleIndex = src.CycleIndex;
            this.FileType = src.FileType;
        }

        public string StationName { get; set; }
        public string DeviceID { get; set; }
        public float VoltagePrimary { get; set; }
        public float VoltageSecondary { get; set; }
        public float CycleIndex { get; set; }
        public ComtradeFileType FileType { get; set; }
    }
}
