namespace NorraTro.Modbus
{
    /// <summary>
    /// Meter models the viewer reads backups of.
    /// </summary>
    public enum DaldadexType
    {
        A7300,
    }
}
