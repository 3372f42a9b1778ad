// Stand-in for the IP cameras: an ENR recorder (network video recorder of the own brand).
// HTTP: /cgi-bin/<cgi>?USER=..&PWD=..[&CHANNEL=n]&SYSTEM_INFO_ENR | LOAD_NETWORK_ENR => XML from its state (it has no
// camera commands: SYSTEM_INFO & co. are 404); UDP: the own brand's search ("ACTi", type 1) => <ENR>...</ENR>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;

namespace Camera
{
    public static class Enr
    {
        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "HOST_NAME", "ENR" }, { "MODEL", "ENR-1000" }, { "SERIAL", string.Format("ENR1000-{0:0000}", n) }, { "FIRMWARE_VERSION", "ENR-010-V1.00.00" },
                { "PLATFORM", "ENR" }, { "MAC_ADDRESS", string.Format("00:0F:7C:02:00:{0:X2}", n) },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" }
            };
        }

        public static string Http(Device d, Request req)
        {
            if (!req.Path.StartsWith("/cgi-bin/")) return Reply.Send(req, 404, "text/plain", "Not Found");
            var tokens = req.Query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Split(new[] { '=' }, 2)).ToList();
            Func<string, string> arg = k => tokens.Where(t => t[0] == k).Select(t => Uri.UnescapeDataString(t.Last())).FirstOrDefault();
            if (req.Method == "POST" || tokens.Any(t => t[0] == "FIRMWARE" || t[0] == "MACDEV_ENR")) return Acti.Http(d, req);   // upload and MAC as the own brand
            if (arg("USER") != d.User || arg("PWD") != d.Pwd) return "ERROR: bad account/password\n";
            var cmd = tokens.Select(t => t[0]).LastOrDefault(t => t != "USER" && t != "PWD" && t != "CHANNEL");
            lock (d.State)
                switch (cmd)
                {
                    case "SYSTEM_INFO_ENR":
                        return string.Format("<?xml version=\"1.0\"?><SystemInfo><HostName>{0}</HostName><SerialNumber>{1}</SerialNumber><FWVersion>{2}</FWVersion><ModelDesc>{3}</ModelDesc></SystemInfo>",
                            Esc(d.State["HOST_NAME"]), Esc(d.State["SERIAL"]), Esc(d.State["FIRMWARE_VERSION"]), Esc(d.State["MODEL"]));
                    case "LOAD_NETWORK_ENR":
                        return string.Format("<?xml version=\"1.0\"?><Network><Host>{0}</Host><Lan><IP>{1}</IP><Mask>{2}</Mask><MAC>{3}</MAC><Gateway>{4}</Gateway><DHCP>{5}</DHCP></Lan></Network>",
                            Esc(d.State["HOST_NAME"]), d.Ip, d.State["WAN_NETMASK"], d.State["MAC_ADDRESS"], d.State["WAN_GATEWAY"], d.State["WAN_TYPE"] == "1" ? 1 : 0);
                }
            return Reply.Send(req, 404, "text/plain", "Not Found");
        }

        static string Esc(string s) { return SecurityElement.Escape(s ?? ""); }

        // the search answer of ENR recorders and Android devices (XData.UdpDataReceiveEnr)
        public static byte[] Search(Device d)
        {
            return Encoding.UTF8.GetBytes(string.Format("<ENR><IP>{0}</IP><HttpPort>{1}</HttpPort><Serial>{2}</Serial><MAC>{3}</MAC><Firmware>{4}</Firmware><Model>{5}</Model><Platform>{6}</Platform></ENR>",
                d.Ip, d.Port, Esc(d["SERIAL"]), d["MAC_ADDRESS"], Esc(d["FIRMWARE_VERSION"]), Esc(d["MODEL"]), Esc(d["PLATFORM"])));
        }

        // own brand's search on the search port: "ACTi" + int32 LE 1 (search) + int32 LE length
        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != Acti.Head || BitConverter.ToInt32(data, 4) != 1) return;
            foreach (var d in cams.Devices.Where(x => (x.Brand == "ENR" || x.Brand == "Android") && !x.Down))
            {
                var p = Search(d);
                udp.Send(p, p.Length, from);
            }
        }
    }
}
