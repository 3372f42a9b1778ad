// Stand-in for the IP cameras: the ACTi-style protocol of a simulated device.
// HTTP URL commands on /cgi-bin/<cgi>?USER=..&PWD=..&CMD[=value] answered from the device's state,
// and the UDP search (DevSearchResp2Pkt reply) / IP change (DevIpChgPattern).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Camera
{
    public static partial class Acti
    {
        public const string Head = "ACTi";
        const int MsgSearch = 1, MsgIpChg = 2;

        // "Label = value" blocks: (label, state key)
        static readonly string[][] SystemInfo =
        {
            new[] { "Firmware Version", "FIRMWARE_VERSION" }, new[] { "MAC Address", "MAC_ADDRESS" },
            new[] { "Production ID", "PRODUCTION_ID" }, new[] { "Platform", "PLATFORM" }, new[] { "Channels", "CHANNEL" },
            new[] { "Unit Type", "UNIT_TYPE" }, new[] { "SERIAL_PORT", "SERIAL_PORTS" }, new[] { "DI", "DI" }, new[] { "DO", "DO" },
            new[] { "MAX_VIDEO_STREAMS", "MAX_VIDEO_STREAMS" }, new[] { "ENCODER_CAP", "ENCODER_CAP" },
            new[] { "VIDEO_RESOLUTION_CURRENT", "VIDEO_RESOLUTION_CURRENT" }, new[] { "ENCODER_CURRENT", "ENCODER_CURRENT" },
            new[] { "VIDEO_FPS_CURRENT", "VIDEO_FPS_CURRENT" }
        };
        static readonly string[][] SystemLog =
        {
            new[] { "Bootloader Version", "BOOTLOADER" }, new[] { "ISP Firmware Version", "ISP_FIRMWARE" }, new[] { "DEVCAP Version", "DEVCAP" }
        };
        static readonly string[] Wan = { "WAN_TYPE", "WAN_IP", "WAN_NETMASK", "WAN_GATEWAY", "DNS_PRIMARY", "DNS_SECONDARY" };
        static readonly string[] Actions = { "SAVE_REBOOT", "FACTORY_DEFAULT" };
        // kept by FACTORY_DEFAULT
        static readonly string[] Keep = { "MAC_ADDRESS", "PRODUCTION_ID", "FIRMWARE_VERSION", "BOOTLOADER", "ISP_FIRMWARE" };

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "FIRMWARE_VERSION", "A1D-500-V6.11.31-AC" }, { "MAC_ADDRESS", string.Format("00:0F:7C:00:00:{0:X2}", n) },
                { "PRODUCTION_ID", string.Format("STANDIN-{0:0000}", n) }, { "PLATFORM", "A" }, { "CHANNEL", "1" }, { "UNIT_TYPE", "E32" },
                { "SERIAL_PORTS", "2" }, { "DI", "2" }, { "DO", "1" }, { "MAX_VIDEO_STREAMS", "2" }, { "ENCODER_CAP", "H264,MJPEG" },
                { "VIDEO_RESOLUTION_CURRENT", "N1920x1080;N640x480" }, { "ENCODER_CURRENT", "H264;MJPEG" }, { "VIDEO_FPS_CURRENT", "MODE1,30;MODE1,15" },
                { "BOOTLOADER", "BOOT-A1D-500-V1.02.03" }, { "ISP_FIRMWARE", "ISP-F-0221-V1.03.07" }, { "DEVCAP", "DEVCAP-0001" },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" },
                { "DNS_PRIMARY", "127.0.0.1" }, { "DNS_SECONDARY", "0.0.0.0" }, { "LLIP", "169.254.0." + n },
                { "V2_MULTICAST_IP", "228.5.6.1" }, { "VIDEO_CAMERA_NAME", "Lobby" }, { "V2_AUDIO_ENABLED", "1" },
                { "PORT_HTTP", port.ToString() }, { "PORT_CONTROL", "6001" }, { "PORT_VIDEO", "6002" }, { "V2_PORT_RTSP", "7070" },
                { "DATE_CONFIG", "1,010100002020,00:00:00,+00" }, { "DAYLIGHT_SAVING_CONFIG", "0,0,3,2,02:00,0,10,1,03:00" },
                { "MOTION_CONFIG1", "1,0,0,0,0,0,80,1,10" }, { "MOTION_CONFIG2", "2,0,0,0,0,0,80,1,10" }, { "MOTION_CONFIG3", "3,0,0,0,0,0,80,1,10" },
                { "OBJ_MD_REGION1", "1,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION2", "2,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION3", "3,0,0,0,0,0,3,0,0,0,0,0,0" },
                { "OBJ_MD_REGION4", "4,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION5", "5,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION6", "6,0,0,0,0,0,3,0,0,0,0,0,0" },
                { "OBJ_MD_REGION7", "7,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION8", "8,0,0,0,0,0,3,0,0,0,0,0,0" }, { "OBJ_MD_REGION9", "9,0,0,0,0,0,3,0,0,0,0,0,0" },
                { "OBJ_MD_EXCLUDE_REGIONS", "0,0,0,0,0" }
            };
        }

        public static string Http(Device d, Request req)
        {
            if (!req.Path.StartsWith("/cgi-bin/")) return "ERROR: " + req.Path;
            var cgi = req.Path.Substring(9);
            var tokens = req.Query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Split(new[] { '=' }, 2)).ToList();
            var user = tokens.Where(t => t[0] == "USER").Select(t => Uri.UnescapeDataString(t.Last())).FirstOrDefault();
            var pwd = tokens.Where(t => t[0] == "PWD").Select(t => Uri.UnescapeDataString(t.Last())).FirstOrDefault();
            if ((user != null || cgi != "80503736") && (user != d.User || pwd != d.Pwd))
                return "ERROR: bad account/password";
            var reply = new StringBuilder();
            foreach (var t in tokens.Where(t => t[0] != "USER" && t[0] != "PWD" && t[0] != "CHANNEL" && t[0] != "STREAM"))
                reply.Append(Url(d, t, tokens) ?? (t.Length == 1 && !Actions.Contains(t[0]) ? Get(d, t[0]) : Set(d, t[0], Uri.UnescapeDataString(t.Last()))));
            return reply.ToString();
        }

        static string Get(Device d, string key)
        {
            lock (d.State)
            {
                switch (key)
                {
                    case "SYSTEM_INFO": return Block(d, SystemInfo);
                    case "SYSTEM_LOG": return Block(d, SystemLog);
                    case "V2_WAN_STATUS":
                        return string.Concat(Wan.Concat(new[] { "LLIP" }).Select(k => string.Format("{0}='{1}'\n", k, d.State[k])))
                            + string.Format("MAC='{0}'\n", d.State["MAC_ADDRESS"].Replace(":", ""));
                }
                // KEY, else its group (PORT => PORT_*, MOTION_CONFIG => MOTION_CONFIG1..)
                var keys = d.State.ContainsKey(key) ? new[] { key } : d.State.Keys.Where(k => k.StartsWith(key + "_") || k.StartsWith(key) && char.IsDigit(k[key.Length])).ToArray();
                if (keys.Length == 0) return string.Format("ERROR: {0}\n", key);
                return string.Concat(keys.Select(k => string.Format("{0}='{1}'\n", key.Length == k.Length || k[key.Length] == '_' ? k : key, d.State[k])));
            }
        }

        static string Set(Device d, string key, string value)
        {
            lock (d.State)
            {
                switch (key)
                {
                    case "SAVE_REBOOT":
                        d.Reboot();
                        return "OK: SAVE_REBOOT\n";
                    case "FACTORY_DEFAULT":
                        foreach (var f in d.Factory.Where(f => !Keep.Contains(f.Key) && !Wan.Contains(f.Key))) d.Pending[f.Key] = f.Value;
                        d.Reboot();
                        return "OK: FACTORY_DEFAULT\n";
                    case "MACDEV":
                    case "MACDEV_ENR":
                        var v = value.Split(',');
                        if (v.Length != 2) return string.Format("ERROR: {0}='{1}'\n", key, value);
                        d.Pending["MAC_ADDRESS"] = v[0].ToUpper();
                        d.Pending["PRODUCTION_ID"] = v[1];
                        d.Reboot();
                        return string.Format("OK: {0}='{1}'\n", key, value);
                }
                if (Wan.Contains(key)) { d.Pending[key] = value; return string.Format("OK: {0}='{1}'\n", key, value); }
                // indexed settings: MOTION_CONFIG=1,... => MOTION_CONFIG1
                var k = d.State.ContainsKey(key) ? key : key + value.Split(',')[0];
                if (!d.State.ContainsKey(k)) return string.Format("ERROR: {0}='{1}'\n", key, value);
                d.State[k] = value;
                return string.Format("OK: {0}='{1}'\n", key, value);
            }
        }

        static string Block(Device d, string[][] lines)
        {
            return string.Concat(lines.Where(l => d.State.ContainsKey(l[1])).Select(l => string.Format("{0} = {1}\n", l[0], d.State[l[1]])));
        }

        // UDP: search => one DevSearchResp2Pkt per device that is up; IP change => the device with that MAC
        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            if (data.Length < 12 || Str(data, 0, 4) != Head) return;
            var type = BitConverter.ToInt32(data, 4);
            foreach (var d in cams.Devices.Where(x => x.Brand == "ACTi" && !x.Down))
            {
                if (type == MsgSearch)
                {
                    var p = Search(d);
                    udp.Send(p, p.Length, from);
                }
                else if (type == MsgIpChg && data.Length >= 224 && Str(data, 12, 32).ToUpper() == d["MAC_ADDRESS"]
                         && Str(data, 44, 32) == d.User && Str(data, 76, 64) == d.Pwd)
                {
                    lock (d.State)
                    {
                        d.Pending["WAN_TYPE"] = BitConverter.ToInt32(data, 140).ToString();
                        d.Pending["WAN_IP"] = Str(data, 144, 16);
                        d.Pending["WAN_NETMASK"] = Str(data, 160, 16);
                        d.Pending["WAN_GATEWAY"] = Str(data, 176, 16);
                    }
                    d.Reboot();
                }
            }
        }

        // DevSearchResp2Pkt, 268 bytes (UdpPack.struct.cs)
        static byte[] Search(Device d)
        {
            var p = new byte[268];
            Put(p, 0, 4, Head);
            BitConverter.GetBytes(MsgSearch).CopyTo(p, 4);
            BitConverter.GetBytes(268).CopyTo(p, 8);
            Put(p, 44, 16, d.Ip);
            Put(p, 76, 16, d["V2_MULTICAST_IP"]);
            Put(p, 92, 32, d["MAC_ADDRESS"]);
            p[124] = PlatformCode(d);
            p[126] = 1;
            Put(p, 128, 32, d["FIRMWARE_VERSION"]);
            p[160] = (byte)d.Port; p[161] = (byte)(d.Port >> 8);
            Put(p, 176, 16, d["UNIT_TYPE"]);
            Put(p, 192, 24, d["PRODUCTION_ID"]);
            Put(p, 240, 24, d["UNIT_TYPE"]);
            return p;
        }

        static void Put(byte[] p, int at, int len, string s)
        {
            var b = Encoding.ASCII.GetBytes(s ?? "");
            Array.Copy(b, 0, p, at, Math.Min(len, b.Length));
        }

        static string Str(byte[] p, int at, int len)
        {
            return Encoding.ASCII.GetString(p, at, len).Split('\0')[0];
        }
    }
}
