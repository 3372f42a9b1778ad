// Stand-in for the IP cameras: a set of simulated devices, each on its own 127.0.0.N,
// sharing one UDP search responder (the LAN broadcast the real devices would hear).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Camera
{
    public class Cameras : IDisposable
    {
        public readonly List<Device> Devices = new List<Device>();
        public double RebootSeconds = 3;
        readonly IPEndPoint search;
        UdpClient udp;

        public Cameras(string searchIp, int searchPort)
        {
            if (!searchIp.StartsWith("127.")) throw new ArgumentException("stand-in listens on 127.0.0.x only: " + searchIp);
            search = new IPEndPoint(IPAddress.Parse(searchIp), searchPort);
        }

        // settings: "KEY=value" over the brand's defaults (e.g. PLATFORM=V, MAC_ADDRESS=...)
        public Device Add(string ip, int port, params string[] settings)
        {
            var state = Acti.Defaults(ip, port);
            foreach (var kv in settings.Select(s => s.Split(new[] { '=' }, 2))) state[kv[0]] = kv[1];
            var d = new Device(ip, port, RebootSeconds, state);
            Devices.Add(d);
            return d;
        }

        public Device this[string ip] { get { return Devices.First(d => d.Ip == ip || d.Lease == ip); } }

        public void Start()
        {
            udp = new UdpClient(search);
            foreach (var d in Devices) d.Start();
            Device.Run(() =>
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try { data = udp.Receive(ref from); } catch (ObjectDisposedException) { return; } catch (SocketException) { if (udp.Client == null) return; continue; }
                    Acti.Udp(this, udp, data, from);
                }
            });
        }

        public void Dispose()
        {
            if (udp != null) udp.Close();
            foreach (var d in Devices) d.Stop();
        }
    }
}
