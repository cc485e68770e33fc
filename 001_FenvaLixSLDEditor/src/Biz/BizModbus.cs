/*
 * Keeps one Modbus TCP connection to a device at an IPv4 address and reports whether that device
 * still answers with the expected type value. ResetIpAddress stores the address and the expected
 * alias, then reconnects through InitConnection, which sets IsValid from the address format and
 * from whether opening succeeded. GetConnectionState calls ReadHoldingRegisters(1, 1) and compares
 * the first value with the alias, reconnecting and retrying when the read throws. Device wraps
 * whatever client is current.
 */
using FenvaLix.SLDEditor.Modbus;
using FenvaLix.SLDEditor.Modbus.A7300;
using System;
using System.Text.RegularExpressions;

namespace FenvaLix.SLDEditor.Biz
{
    public class BizModbus : IDisposable
    {
        /// <summary>
        /// Each read builds a new A7300Device over the current _client, so it follows any
        /// reconnect.
        /// </summary>
        public A7300Device Device => new A7300Device(_client);

        private DaldadexType _alias { set; get; }

        public bool IsValid { set; get; }

        public void ResetIpAddress(string addr, DaldadexType alias) 
        {
            // An unchanged address returns before the alias is stored, so a new alias with the
            // same address keeps the old alias.
            if (_address == addr)
                return;

            _address = addr;
            _alias = alias;
            InitConnection();
        }

        private void InitConnection() 
        {
            try
            {
                _client?.Dispose();
                bool isValidIpAddress = IsValidAddress(_address);
                if (isValidIpAddress)
                {
                    // The address must match the dotted IPv4 regex, with an optional :port part,
                    // yet the client is always created for port 502.
                    _client = ModbusTcpClient.Create(_address, 502);
                    _client?.Open(2000);
                }
                IsValid = isValidIpAddress;
            }
            catch
            {
                IsValid = false;
            }
        }

        private bool IsValidAddress(string address)
        {
            return RegexIPEndPoint.IsMatch(address);
        }

        public bool GetConnectionState()
        {
            // After three failed reconnect rounds the state is false and the count starts again,
            // so the next check reconnects once more.
            if (_reTry > 2)
            {
                _reTry = 0;
                return false;
            }
            try
            {
                var ret = _client?.ReadHoldingRegisters(1, 1);
                if (ret == null)
                {
                    return false;
                }
                _reTry = 0;
                return ret[0] == _alias.ToUshort();
            }
            catch
            {
                // A failed read reconnects and calls itself again. _reTry allows at most three
                // retries before the early return above gives false and resets the count. An
                // invalid reconnect stops at once.
                InitConnection();
                if (IsValid)
                {
                    _reTry++;
                    return GetConnectionState();
                }
                
                return false;
            }
        }

        public void Dispose()
        {
            _client?.Dispose();
        }

        readonly Regex RegexIPEndPoint = new Regex(@"^((?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?))(?:(?:\:)(6553[0-5]|655[0-2][0-9]|65[0-4][0-9][0-9]|6[0-4][0-9][0-9][0-9]|[0-5]?[0-9]?[0-9]?[0-9]?[0-9]))?$", RegexOptions.Compiled);
        private string _address = string.Empty;
        private ModbusTcpClient _client = null;
        private int _reTry = 0;
    }
}
