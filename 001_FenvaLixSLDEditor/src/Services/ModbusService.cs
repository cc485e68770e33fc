/*
 * Reads and writes the SLD document on a device through BizModbus, and tracks which device to use
 * from a settings file. Load and save run on thread-pool tasks and report back through
 * LoadResponse or SaveResponse, or through IpAddressChanged when no valid connected device exists.
 * A FileSystemWatcher on the SLD folder reacts when SLDEditor.xml is created or changed: it reads
 * the file's IP address, resets the connection and raises IpAddressChanged. InitIpAddress does the
 * same once on demand. Events come from worker threads, so UI handlers must switch to the
 * dispatcher themselves.
 */
using FenvaLix.SLDEditor.Biz;
using FenvaLix.SLDEditor.Modbus;
using FenvaLix.SLDEditor.Models;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Services
{
    public class ModbusService : ObservableObject, IModbusService
    {
        #region Properties
        /// <summary>
        /// Set once in the constructor from InitBasePath; the watcher and InitIpAddress both look
        /// only in this folder.
        /// </summary>
        private readonly string BasePath;
        private const string SLDNAME = "SLDEditor";
        private const DaldadexType Alias = DaldadexType.A7300;
        private StuffXml _sldXml;
        private string _ipAddress;
        #endregion

        #region Variable
        private bool _isConnected = false;
        private FileSystemWatcher _watcher = new FileSystemWatcher();
        private BizModbus _bizA7300 = new BizModbus();
        private Modbus.A7300.StuffSingleLineFileAccess _fileAccess = new Modbus.A7300.StuffSingleLineFileAccess();

        /// <summary>
        /// Serialises ConfirmIpAddressValid between watcher callbacks and InitIpAddress, which can
        /// run on different threads.
        /// </summary>
        private readonly object _syncObject = new object();
        #endregion

        #region Model
        public StuffXml SldXml
        {
            get { return _sldXml; }
            set { SetProperty(ref _sldXml, value); }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { SetProperty(ref _ipAddress, value); }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetProperty(ref _isConnected, value); }
        }
        #endregion

        #region Constructor
        public ModbusService()
        {
            // InitBasePath runs before the watcher is configured, so the folder exists when Path
            // is set.
            BasePath = InitBasePath(UserFileSystemAccess.GetMyDocuments());

            _watcher.Path = BasePath;
            _watcher.NotifyFilter = NotifyFilters.FileName
                                   | NotifyFilters.DirectoryName
                                   | NotifyFilters.Attributes
                                   | NotifyFilters.Size
                                   | NotifyFilters.LastWrite
                                   | NotifyFilters.LastAccess
                                   | NotifyFilters.CreationTime
                                   | NotifyFilters.Security;
            // Only Changed and Created are handled. One save can raise Changed several times, so
            // the file may be read more than once per edit.
            _watcher.Changed += _watcher_WatchValidXml;
            _watcher.Created += _watcher_WatchValidXml;
            _watcher.Filter = "*.xml";
            _watcher.IncludeSubdirectories = false;
            _watcher.EnableRaisingEvents = true;
        }
        #endregion

        #region IModbus
        public event EventHandler<bool> IpAddressChanged;
        public event EventHandler<bool> SaveResponse;
        public event EventHandler<bool> LoadResponse;

        public void LoadSldXml()
        {
            Task.Factory.StartNew(new Action(() =>
            {
                try
                {
                    // Without a valid connected device, no LoadResponse is raised;
                    // IpAddressChanged reports the current flag instead.
                    if (!_bizA7300.IsValid || _bizA7300.GetConnectionState() == false)
                    {
                        IpAddressChanged?.Invoke(this, IsConnected);
                        return;
                    }

                    Modbus.A7300.A7300Device device = _bizA7300.Device;
                    StuffXml loadedDataByXml = device.GetSingleLineData(_fileAccess, this.SldXml);
                    // The current SldXml is passed to the device call. A null result keeps the
                    // current SldXml and reports false.
                    if (loadedDataByXml != null) SldXml = loadedDataByXml;

                    LoadResponse?.Invoke(this, loadedDataByXml != null);
                }
                catch (Exception)
                {
                    LoadResponse?.Invoke(this, false);
                }
            }));
        }

        public void SaveSldXml()
        {
            Task.Factory.StartNew(new Action(() =>
            {
                try
                {
                    if (!_bizA7300.IsValid || _bizA7300.GetConnectionState() == false)
                    {
                        IpAddressChanged?.Invoke(this, IsConnected);
                        return;
                    }

                    Modbus.A7300.A7300Device device = _bizA7300.Device;
                    // Parser can return null, and this is sent to the device as it is.
                    var bytes = Parser(SldXml);
                    bool isSetted = device.SetSingleLineData(_fileAccess, bytes);

                    // Reports what the device call returned; an exception reports false instead.
                    SaveResponse?.Invoke(this, isSetted);
                }
                catch (Exception)
                {
                    SaveResponse?.Invoke(this, false);
                }
            }));
        }

        #endregion

        #region Method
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

        /// <summary>
        /// Outside the application folder the path gets an "SLD" subfolder, created if missing, so
        /// "D:\Docs" becomes "D:\Docs\SLD". A path equal to AppDomain.CurrentDomain.BaseDirectory
        /// is used as it is.
        /// </summary>
        public string InitBasePath(string path)
        {
            if (path != AppDomain.CurrentDomain.BaseDirectory)
            {
                path = Path.Combine(path, "SLD");
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }


            return path;
        }

        public void InitIpAddress()
        {
            // The name match is exact and case-sensitive, so only a top-level file whose name
            // without extension is SLDEditor counts; with no such file, nothing changes.
            string file = Directory.GetFiles(BasePath, "*.xml", SearchOption.TopDirectoryOnly)
                                   .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == SLDNAME);

            if (file != null) ConfirmIpAddressValid(file);

            return;
        }

        private void _watcher_WatchValidXml(object sender, FileSystemEventArgs e)
        {
            var fullPath = e.FullPath;

            if (Path.GetFileNameWithoutExtension(fullPath) != SLDNAME) return;

            ConfirmIpAddressValid(fullPath);

            return;
        }

        private void ConfirmIpAddressValid(string fileName)
        {
            string ip = string.Empty;

            // The read, the connection reset and the event all run under the lock, so handlers
            // execute while it is held.
            lock (_syncObject)
            {
                try
                {
                    XmlSerializer reader = new XmlSerializer(typeof(SLDEditorEntry));
                    using (FileStream infile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        SLDEditorEntry loadData = (SLDEditorEntry)reader.Deserialize(infile);
                        ip = loadData.IpAddress;
                    }
                }
                catch
                {
                    // If the file cannot be opened or deserialized, the IP address and connection
                    // stay untouched and no event is raised.
                    return;
                }

                _bizA7300.ResetIpAddress(ip, Alias);
                IpAddress = ip;
                // Evaluated after ResetIpAddress, so the flag reflects the new address.
                IsConnected = (_bizA7300.IsValid && _bizA7300.GetConnectionState());

                IpAddressChanged?.Invoke(this, IsConnected);
            }
        }

        public void UpdateConnectionState()
        {
            IsConnected = _bizA7300.GetConnectionState();
            IpAddressChanged?.Invoke(this, IsConnected);
        }

        public void Dispose()
        {
            IpAddress = string.Empty;
            IsConnected = false;
            SldXml = null;
            // Disposing the watcher stops further IP address updates from the settings file.
            _watcher.Dispose();
            _bizA7300.Dispose();
        }

        #endregion
    }
}
