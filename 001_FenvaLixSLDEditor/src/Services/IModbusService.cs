using System;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Services
{
    /// <summary>
    /// Loads and saves the diagram on the meter whose address is in the settings file; the
    /// results come back as events, raised from a background thread.
    /// </summary>
    public interface IModbusService : IDisposable
    {
        StuffXml SldXml { get; set; }

        event EventHandler<bool> IpAddressChanged;
        event EventHandler<bool> SaveResponse;
        event EventHandler<bool> LoadResponse;

        void LoadSldXml();

        void SaveSldXml();

        void InitIpAddress();

        void UpdateConnectionState();
    }
}
