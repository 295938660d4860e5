// Stand-in of an NTP server (RFC 2030, UDP) on this machine for 012 bradelix's clock check: it
// answers with this machine's clock, moved by an offset in seconds to show a clock out of range.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EHealthApi
{
    public class NtpStandIn : IDisposable
    {
        private readonly UdpClient _udp;

        public double OffsetSeconds { get; set; }

        public int Port => ((IPEndPoint)_udp.Client.LocalEndPoint).Port;

        public NtpStandIn(int port, double offsetSeconds = 0)
        {
            OffsetSeconds = offsetSeconds;
            _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            while (true)
            {
                IPEndPoint remote = null;
                byte[] request;
                try { request = _udp.Receive(ref remote); } catch (Exception) { return; }
                if (request.Length < 48) continue;
                var reply = new byte[48];
                reply[0] = 0x1C; // LI 0, version 3, mode 4 (server)
                reply[1] = 1;    // stratum 1
                ulong ms = (ulong)(DateTime.UtcNow.AddSeconds(OffsetSeconds) - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                ulong seconds = ms / 1000, fraction = (ms % 1000) * 0x100000000L / 1000;
                for (int i = 0; i < 4; i++)
                {
                    reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
                    reply[44 + i] = (byte)(fraction >> (24 - 8 * i));
                }
                Array.Copy(reply, 40, reply, 32, 8); // receive time = transmit time
                try { _udp.Send(reply, reply.Length, remote); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            _udp.Close();
        }
    }
}
