using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.ValvivexTerminal;
using Xunit;

namespace Tools.Tests
{
    // The terminal channel over TCP (length-prefixed messages to the tunnel, requests of the
    // terminal on the listener) and the RDP terminal protocol's framing.
    public class TerminalTests
    {
        private static byte[] Frame(byte[] data)
        {
            var frame = new byte[4 + data.Length];
            frame[0] = (byte)(data.Length >> 24); frame[1] = (byte)(data.Length >> 16);
            frame[2] = (byte)(data.Length >> 8); frame[3] = (byte)data.Length;
            Array.Copy(data, 0, frame, 4, data.Length);
            return frame;
        }

        private static byte[] ReadFrame(NetworkStream stream)
        {
            var header = new byte[4];
            for (int o = 0; o < 4;) o += stream.Read(header, o, 4 - o);
            int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            var data = new byte[length];
            for (int o = 0; o < length;) o += stream.Read(data, o, length - o);
            return data;
        }

        [Fact]
        public void ChannelTalksToTheTunnelAndHearsTheTerminal()
        {
            var tunnel = new TcpListener(IPAddress.Loopback, 0);
            tunnel.Start();
            int port = ((IPEndPoint)tunnel.LocalEndpoint).Port;
            var echo = Task.Run(() =>
            {
                using (var peer = tunnel.AcceptTcpClient())
                {
                    var stream = peer.GetStream();
                    var request = ReadFrame(stream);
                    Array.Reverse(request);
                    var reply = Frame(request);
                    stream.Write(reply, 0, reply.Length);
                }
            });
            try
            {
                using (var channel = new TcpChannel())
                {
                    var heard = new TaskCompletionSource<byte[]>();
                    channel.DeviceRequest += (s, e) => heard.TrySetResult(e.Data);
                    channel.Open("tcp://127.0.0.1:" + port);
                    channel.SendRequest(new byte[] { 1, 2, 3 });
                    Assert.Equal(new byte[] { 3, 2, 1 }, channel.ReceiveResponse());
                    Assert.True(echo.Wait(5000));

                    // The terminal's own request arrives on the channel's listener (port 11144).
                    using (var terminal = new TcpClient())
                    {
                        terminal.Connect(IPAddress.Loopback, 11144);
                        var frame = Frame(new byte[] { 9, 8 });
                        terminal.GetStream().Write(frame, 0, frame.Length);
                        Assert.True(heard.Task.Wait(5000));
                        Assert.Equal(new byte[] { 9, 8 }, heard.Task.Result);
                    }
                    Assert.Throws<InvalidOperationException>(() => channel.Open("tcp://127.0.0.1:" + port));
                }
            }
            finally
            {
                tunnel.Stop();
            }
        }

        [Fact]
        public void EndpointRulesAndRefusedConnection()
        {
            Assert.Null(TcpChannel.ValidateEndpoint("127.0.0.1:11143"));
            Assert.NotNull(TcpChannel.ValidateEndpoint("127.0.0.1:99999"));
            Assert.NotNull(TcpChannel.ValidateEndpoint("127.0.0.1:port"));

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var channel = new TcpChannel())
                Assert.Equal("Spojení bylo odmítnuto.", Assert.Throws<UserException>(() => channel.Open("127.0.0.1:" + closed)).Message);
        }

        [Fact]
        public void RdpProtocolFramesNormalData()
        {
            RdpTerminalProtocol.WriteNormalData(new byte[] { 7, 7, 7 }, out byte[] buffer);
            int offset = 0;
            var header = RdpTerminalProtocol.ReadHeader(buffer, ref offset);
            Assert.Equal(3, header.Length);
            Assert.Equal(MessageType.NormalData, header.Type);
            Assert.Equal(8, offset);

            var stream = new MemoryStream();
            RdpTerminalProtocol.WriteNormalData(stream, new byte[] { 1 });
            stream.Position = 0;
            Assert.Equal(1, RdpTerminalProtocol.ReadHeader(stream).Length);
        }

        [Fact]
        public void ChannelOpensAgainAfterARefusedConnection()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var channel = new TcpChannel())
            {
                var first = Record.Exception(() => channel.Open("tcp://127.0.0.1:" + port));
                var second = Record.Exception(() => channel.Open("tcp://127.0.0.1:" + port));
                Assert.NotNull(first);
                Assert.Equal(first.GetType(), second?.GetType());
            }
        }
    }
}
