/*
 * Holds the current SLD document, its raw bytes, the device address and a connection flag, and
 * turns load, save and close actions into events for whoever hosts the editor. ReadFile
 * deserializes FileArray into SldXml and raises XmlChanged only when components came back.
 * WriteFile serializes SldXml and hands the bytes out through SaveRequest. Dispose clears the
 * state before raising EditorClosed, so handlers already see it empty.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using FenvaLix.SLDEditor.Models;
using Microsoft.Toolkit.Mvvm.ComponentModel;

namespace FenvaLix.SLDEditor.Services
{
    public class ManagedResource : ObservableObject, IManagedResource, IDisposable
    {
        private StuffXml _sldXml;
        private byte[] _fileArray;
        private string _ipAddress;

        public StuffXml SldXml
        {
            get { return _sldXml; }
            set { SetProperty(ref _sldXml, value); }
        }

        public byte[] FileArray
        {
            get { return _fileArray; }
            set { SetProperty(ref _fileArray, value); }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { SetProperty(ref _ipAddress, value); }
        }

        private bool _isConnected = false;
        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetProperty(ref _isConnected, value); }
        }

        #region IManaged
        public event EventHandler<byte[]> SaveRequest;
        public event EventHandler EditorClosed;
        public event EventHandler XmlChanged;
        public event EventHandler LoadRequest;
        public event EventHandler<bool> IpAddressChanged;

        public void LoadSldXmlToDevice() => LoadRequest?.Invoke(this, null);

        public bool ReadFile()
        {
            // Writes the field directly, so no SldXml change is announced. A failed read leaves
            // the empty StuffXml that Formatter starts with, which counts here as no components
            // and gives false.
            _sldXml = Formatter(FileArray);
            if (_sldXml != null && _sldXml.Components.Count != 0)
            {
                XmlChanged?.Invoke(this, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any exception, including one from a null buffer or malformed XML, is swallowed, and the
        /// freshly created StuffXml is returned instead.
        /// </summary>
        public StuffXml Formatter(byte[] buffer)
        {
            StuffXml data = new StuffXml();

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StuffXml));
                using (MemoryStream memoryStream = new MemoryStream(buffer))
                {
                    data = (StuffXml)serializer.Deserialize(memoryStream);
                }
            }
            catch { }

            return data;
        }

        /// <summary>
        /// Returns null when serialization throws.
        /// </summary>
        public byte[] Parser(StuffXml data)
        {
            byte[] buffer = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StuffXml));

                using (MemoryStream temporary = new MemoryStream())
                {
                    serializer.Serialize(temporary, data);
                    buffer = temporary.ToArray();
                }
            }
            catch { }

            return buffer;
        }

        public bool WriteFile()
        {
            if (SldXml == null) return false;
            var bytes = Parser(SldXml);
            // Null or empty output returns false and raises no event; otherwise the host receives
            // the serialized bytes to store.
            if (bytes != null && bytes.Length != 0)
            {
                SaveRequest?.Invoke(this, bytes);
                return true;
            }

            return false;
        }

        public void SetIpAddress(bool isForce)
        {
            IpAddressChanged?.Invoke(this, isForce);
        }

        public void Dispose()
        {
            IpAddress = string.Empty;
            IsConnected = false;
            SldXml = null;
            FileArray = null;

            EditorClosed?.Invoke(this, null);
        }
        #endregion
    }
}
