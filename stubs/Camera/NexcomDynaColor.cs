// Stand-in for the IP cameras: Nexcom and DynaColor devices, found by their UDP search only (list only in the program).
// Nexcom: the 10-byte probe 14 19 D6 8A 00 DF 11 BF A1 0F => a binary record (XData.UdpNexcomDataReceive);
// DynaColor: base64 of "DynaColor," XOR 0xFF => base64 of ("DynaColor," + CSV) XOR 0xFF (XData.UdpDynaColorDataReceive).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Camera
{
    public static class Nexcom
    {
        static readonly byte[] Probe = { 0x14, 0x19, 0xD6, 0x8A, 0x00, 0xDF, 0x11, 0xBF, 0xA1, 0x0F };

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "MODEL", "NDiS B538" }, { "SERIAL", string.Format("NX{0:00000000}", n) }, { "FIRMWARE_VERSION", "1.0.5" },
                { "MAC_ADDRESS", string.Format("00:10:F3:00:00:{0:X2}", n) }, { "DNS_PRIMARY", "127.0.0.1" }, { "WWW", "80" },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" }
            };
        }

        // no HTTP answers here
        public static string Http(Device d, Request req) { return Reply.Send(req, 404, "text/plain", "Not Found"); }

        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            if (!data.SequenceEqual(Probe)) return;
            foreach (var d in cams.Devices.Where(x => x.Brand == "Nexcom" && !x.Down))
            {
                var p = new byte[262];
                Probe.CopyTo(p, 0);
                p[4] = 1;   // reply
                lock (d.State)
                {
                    var mac = d.State["MAC_ADDRESS"].Split(':').Select(x => Convert.ToByte(x, 16)).ToArray();
                    mac.CopyTo(p, 10); mac.CopyTo(p, 16); mac.CopyTo(p, 222);
                    Put(p, 28, 58, d.State["MODEL"]);
                    Put(p, 87, 58, d.State["SERIAL"]);
                    Put(p, 163, 58, d.State["FIRMWARE_VERSION"]);
                    IPAddress.Parse(d.Ip).GetAddressBytes().CopyTo(p, 231);
                    IPAddress.Parse(d.State["WAN_NETMASK"]).GetAddressBytes().CopyTo(p, 236);
                    IPAddress.Parse(d.State["WAN_GATEWAY"]).GetAddressBytes().CopyTo(p, 241);
                    IPAddress.Parse(d.State["DNS_PRIMARY"]).GetAddressBytes().CopyTo(p, 251);
                    Put(p, 256, 6, d.State["WWW"]);
                }
                udp.Send(p, p.Length, from);
            }
        }

        static void Put(byte[] p, int at, int len, string s)
        {
            var b = Encoding.ASCII.GetBytes(s ?? "");
            Array.Copy(b, 0, p, at, Math.Min(len, b.Length));
        }
    }

    public static class DynaColor
    {
        const string Head = "DynaColor,";

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "NAME", "DC-" + n }, { "MODEL", "DC-B3303X" }, { "SERIAL", string.Format("DC{0:00000000}", n) }, { "FIRMWARE_VERSION", "2.1.0" },
                { "MAC_ADDRESS", string.Format("00:07:5F:00:00:{0:X2}", n) },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" }
            };
        }

        public static string Http(Device d, Request req) { return Reply.Send(req, 404, "text/plain", "Not Found"); }

        static byte[] Xor(byte[] b) { return b.Select(x => (byte)(x ^ 0xFF)).ToArray(); }

        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            try { if (Encoding.ASCII.GetString(Xor(Convert.FromBase64String(Encoding.ASCII.GetString(data).Trim('\0', ' ')))) != Head) return; }
            catch (FormatException) { return; }
            foreach (var d in cams.Devices.Where(x => x.Brand == "DynaColor" && !x.Down))
            {
                string csv;
                lock (d.State)  // firmware, name, model, serial, ip, http port, mask, gateway, addressing, MAC
                    csv = string.Join(",", d.State["FIRMWARE_VERSION"], d.State["NAME"], d.State["MODEL"], d.State["SERIAL"], d.Ip, d.Port,
                        d.State["WAN_NETMASK"], d.State["WAN_GATEWAY"], d.State["WAN_TYPE"] == "1" ? "DHCP" : "STATIC", d.State["MAC_ADDRESS"]);
                var p = Encoding.ASCII.GetBytes(Convert.ToBase64String(Xor(Encoding.ASCII.GetBytes(Head + csv))));
                udp.Send(p, p.Length, from);
            }
        }
    }
}
