using System;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Services
{
    /// <summary>
    /// What a host sees of the editor: diagram XML handed in and out as bytes, connection state,
    /// and the requests the editor raises.
    /// </summary>
    public interface IManagedResource : IDisposable
    {
        StuffXml SldXml { get; set; }
        byte[] FileArray { get; set; }
        string IpAddress { get; set; }
        bool IsConnected { get; set; }

        event EventHandler<byte[]> SaveRequest;
        event EventHandler EditorClosed;
        event EventHandler XmlChanged;
        event EventHandler LoadRequest;
        event EventHandler<bool> IpAddressChanged;

        void LoadSldXmlToDevice();

        bool ReadFile();

        bool WriteFile();

        void SetIpAddress(bool isForce);
    }
}
