using FenvaLix.SLDEditor.Biz;
using FenvaLix.SLDEditor.Modbus;
using FenvaLix.SLDEditor.Modbus.A7300;
using MeterStandIn;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace FenvaLix.SLDEditor.Tests
{
    /// <summary>
    /// Connect, refresh, load and save against the meter stand-in, through BizModbus as ModbusService uses it
    /// (ModbusService finds its settings folder only on Windows, and StuffXml needs WPF to
    /// serialize, so the file is checked as bytes).
    /// </summary>
    public class ModbusTests
    {
        // BizModbus always dials port 502, so each stand-in takes its own loopback address.
        private static Meter Start(string address, ushort model = 7300) => new Meter(IPAddress.Parse(address), 502, model);

        private static BizModbus Connect(string address)
        {
            var biz = new BizModbus();
            biz.ResetIpAddress(address, DaldadexType.A7300);
            return biz;
        }

        /// <summary>
        /// How ModbusService decides IsConnected.
        /// </summary>
        private static bool IsConnected(string address)
        {
            using (var biz = Connect(address))
                return biz.IsValid && biz.GetConnectionState();
        }

        [Fact]
        public void ConnectsOnlyToAnA7300ThatAnswers()
        {
            using (Start("127.0.0.1"))
            {
                Assert.True(IsConnected("127.0.0.1"));
                // SLDEditor.xml may give "ip:port"; the port there is not used.
                Assert.True(IsConnected("127.0.0.1:5020"));
            }
            using (Start("127.0.0.2", 7400))
                Assert.False(IsConnected("127.0.0.2"));
            Assert.False(IsConnected("127.0.0.3"));
        }

        [Fact]
        public void ConnectionStateRecoversAfterThreeFailedRounds()
        {
            // A meter that takes each connection and drops it: every read fails after a reconnect.
            var dropping = new TcpListener(IPAddress.Parse("127.0.0.6"), 502);
            dropping.Start();
            new Thread(() => { try { while (true) dropping.AcceptTcpClient().Close(); } catch { } }) { IsBackground = true }.Start();
            using (var biz = Connect("127.0.0.6"))
            {
                Assert.False(biz.GetConnectionState());
                dropping.Stop();
                using (Start("127.0.0.6"))
                    Assert.True(biz.GetConnectionState());
            }
        }

        [Fact]
        public void SavedFileReadsBack()
        {
            // 34 blocks of up to 1500 registers, moved in 3 exchanges.
            var file = Enumerable.Range(0, 100001).Select(i => (byte)('A' + i % 26)).ToArray();
            using (Start("127.0.0.4"))
            using (var biz = Connect("127.0.0.4"))
            {
                // Trailing NULs are not part of the file.
                Assert.True(biz.Device.SetSingleLineData(new StuffSingleLineFileAccess(), file.Concat(new byte[99]).ToArray()));
                Assert.Equal(file, biz.Device.ReadFile(new StuffSingleLineFileAccess()));
            }
        }

        [Fact]
        public void BlockWithNonZeroStatusFails()
        {
            var access = new StuffSingleLineFileAccess { Page = Meter.PageCount };
            using (Start("127.0.0.5"))
            using (var biz = Connect("127.0.0.5"))
            {
                Assert.False(biz.Device.SetSingleLineData(access, new byte[] { 1, 2, 3 }));
                Assert.Null(biz.Device.ReadFile(access));
            }
        }
    }
}
