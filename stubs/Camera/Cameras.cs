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
        // the other brands' UDP search ports on the search address ("onvif", "sadp", "nexcom", "dynacolor"; Program.cs has the defaults)
        public readonly Dictionary<string, int> Ports = new Dictionary<string, int>();
        static readonly Dictionary<string, Action<Cameras, UdpClient, byte[], IPEndPoint>> Answers = new Dictionary<string, Action<Cameras, UdpClient, byte[], IPEndPoint>>
            { { "search", Enr.Udp }, { "onvif", Onvif.Udp }, { "sadp", Hikvision.Udp }, { "nexcom", Nexcom.Udp }, { "dynacolor", DynaColor.Udp } };
        // brand => its default state
        public static readonly Dictionary<string, Func<string, int, Dictionary<string, string>>> Brands = new Dictionary<string, Func<string, int, Dictionary<string, string>>>
            { { "ACTi", Acti.UrlDefaults }, { "Onvif", Onvif.Defaults }, { "Uniview", Uniview.Defaults }, { "Hikvision", Hikvision.Defaults },
              { "ENR", Enr.Defaults }, { "Android", Android.Defaults }, { "Nexcom", Nexcom.Defaults }, { "DynaColor", DynaColor.Defaults } };
        readonly List<UdpClient> listeners = new List<UdpClient>();

        public Cameras(string searchIp, int searchPort)
        {
            if (!searchIp.StartsWith("127.")) throw new ArgumentException("stand-in listens on 127.0.0.x only: " + searchIp);
            search = new IPEndPoint(IPAddress.Parse(searchIp), searchPort);
        }

        // settings: "KEY=value" over the brand's defaults (e.g. PLATFORM=V, MAC_ADDRESS=...); BRAND=Hikvision... (default ACTi)
        public Device Add(string ip, int port, params string[] settings)
        {
            var brand = settings.Where(s => s.StartsWith("BRAND=")).Select(s => s.Substring(6)).LastOrDefault() ?? "ACTi";
            var state = Brands[brand](ip, port);
            foreach (var kv in settings.Select(s => s.Split(new[] { '=' }, 2)).Where(kv => kv[0] != "BRAND")) state[kv[0]] = kv[1];
            var d = new Device(ip, port, RebootSeconds, state) { Brand = brand };
            Devices.Add(d);
            return d;
        }

        public Device this[string ip] { get { return Devices.First(d => d.Ip == ip || d.Lease == ip); } }

        public void Start()
        {
            udp = new UdpClient(search);
            foreach (var d in Devices) d.Start();
            Listen(udp, (c, u, b, f) => { Acti.Udp(c, u, b, f); Answers["search"](c, u, b, f); });
            foreach (var p in Ports) Listen(new UdpClient(new IPEndPoint(search.Address, p.Value)), Answers[p.Key]);
        }

        void Listen(UdpClient u, Action<Cameras, UdpClient, byte[], IPEndPoint> answer)
        {
            listeners.Add(u);
            Device.Run(() =>
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try { data = u.Receive(ref from); } catch (ObjectDisposedException) { return; } catch (SocketException) { if (u.Client == null) return; continue; }
                    try { answer(this, u, data, from); } catch (Exception e) { Console.WriteLine(e.Message); }
                }
            });
        }

        public void Dispose()
        {
            foreach (var u in listeners) u.Close();
            foreach (var d in Devices) d.Stop();
        }
    }
}
