namespace FenvaLix.SLDEditor.Modbus
{
    /// <summary>
    /// Meter models the editor talks to; DaldadexTypeEx gives each its model code.
    /// </summary>
    public enum DaldadexType
    {
        A7300,
    }
}
