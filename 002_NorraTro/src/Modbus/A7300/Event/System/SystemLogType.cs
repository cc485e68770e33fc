using System;

namespace NorraTro.Modbus.A7300.Event.System
{
    /// <summary>
    /// Kinds of entry in the meter's system log. The values are the codes stored in the backup.
    /// </summary>
    public enum SystemLogType
    {
        PowerOn = 1,
        PowerOff = 2,
        Login = 3,
        SetupChange = 4,
        TimeSet = 5,
        LogCleared = 6,
        EnergyReset = 7,
        LoginFailed = 8,
        FirmwareUpdate = 9,
        DemandReset = 10,
        Logout = 11,
    }

    public static class SystemLogTypeEx
    {
        // Filter list order: power, access, configuration, resets.
        static readonly SystemLogType[] ORDER =
        {
            SystemLogType.PowerOn, SystemLogType.PowerOff,
            SystemLogType.Login, SystemLogType.LoginFailed, SystemLogType.Logout,
            SystemLogType.SetupChange, SystemLogType.TimeSet, SystemLogType.FirmwareUpdate,
            SystemLogType.LogCleared, SystemLogType.EnergyReset, SystemLogType.DemandReset,
        };

        public static int GetOrder(this SystemLogType type) => Array.IndexOf(ORDER, type);

        public static string ToDisplayString(this SystemLogType type)
        {
            switch (type)
            {
                case SystemLogType.PowerOn: return "Power On";
                case SystemLogType.PowerOff: return "Power Off";
                case SystemLogType.Login: return "Login";
                case SystemLogType.LoginFailed: return "Login Failed";
                case SystemLogType.Logout: return "Logout";
                case SystemLogType.SetupChange: return "Setup Change";
                case SystemLogType.TimeSet: return "Time Set";
                case SystemLogType.FirmwareUpdate: return "Firmware Update";
                case SystemLogType.LogCleared: return "Log Cleared";
                case SystemLogType.EnergyReset: return "Energy Reset";
                case SystemLogType.DemandReset: return "Demand Reset";
                default: return type.ToString();
            }
        }
    }
}
