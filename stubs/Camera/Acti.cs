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
            new[] { "VIDEO_FPS_CURRENT", "VIDEO_FPS_CURRENT" }, new[] { "AUDIO_IN_LEVEL_OPTION", "AUDIO_IN_LEVEL_OPTION" },
            new[] { "ISP_GENERATION", "ISP_GENERATION" }   // only a device given one (ISP_GENERATION=C...)
        };
        static readonly string[][] SystemLog =
        {
            new[] { "Bootloader Version", "BOOTLOADER" }, new[] { "ISP Firmware Version", "ISP_FIRMWARE" }, new[] { "DEVCAP Version", "DEVCAP" }
        };
        static readonly string[] Wan = { "WAN_TYPE", "WAN_IP", "WAN_NETMASK", "WAN_GATEWAY", "DNS_PRIMARY", "DNS_SECONDARY" };
        static readonly string[] Uploads = { "FIRMWARE", "ISP_IMAGE", "BOOTLOADER", "BOOTLOADER_FIRMWARE", "CONFIG_SET", "OEM", "PROFILE", "DEVCAP" };
        static readonly string[] Moves = { "POSITION", "MOVE", "PTZ_TOUR_STATE" };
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
                { "OBJ_MD_EXCLUDE_REGIONS", "0,0,0,0,0" },
                { "SERIAL_PORT", "1" }, { "SERIAL_LOOPBACK", "1" },
                { "DIO_OUTPUT", "0x0" }, { "DIO_PORT_CONFIG", "" }, { "DIO_LOOP", "1" }, { "DI_PRESSED", "0" },
                { "POSITION", "" }, { "PTZ_PRESET_SET", "" }, { "PTZ_TOUR_SET", "" }, { "PTZ_TOUR_STATE", "DISABLE" }, { "MOVE", "STOP" },
                { "FOCUS", "ZOOM_AF" }, { "ZOOM", "" }, { "PTZ_AUTO_SPEED", "1" }, { "PT_DRIFT", "0,0" }, { "PT_ERROR", "0,0" },
                { "NEW_FIRMWARE", "" },
                { "AUDIO_IN_LEVEL_OPTION", "MICBOOST" }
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
            if (req.Method == "POST") return Save(d, cgi, req);
            if ((user != null || cgi != "80503736") && (user != d.User || pwd != d.Pwd))
                return "ERROR: bad account/password";
            var cmds = tokens.Where(t => t[0] != "USER" && t[0] != "PWD" && t[0] != "CHANNEL" && t[0] != "STREAM").ToList();
            if (cmds.Count == 1 && (cgi == "update" || cgi == "80503736") && Uploads.Contains(cmds[0][0]))
                return Form(d, cgi, cmds[0][0]);
            if (cmds.Count == 1 && cmds[0][0] == "GET_CTRL_MSG")
            {
                // long-lived reply: the serial port's lines are pushed on it
                var head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nConnection: close\r\n\r\nOK: GET_CTRL_MSG='" + Uri.UnescapeDataString(cmds[0].Last()) + "'\n");
                req.Stream.Write(head, 0, head.Length);
                lock (d.Open) d.Open.Add(req.Stream);
                return null;
            }
            var reply = new StringBuilder();
            foreach (var t in cmds)
                reply.Append(Url(d, t, tokens) ?? (t.Length == 1 ? Get(d, t[0]) : Set(d, t[0], Uri.UnescapeDataString(t.Last()))));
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
                    case "SAVE_REBOOT":
                        d.Reboot();
                        return "OK: SAVE_REBOOT\n";
                    case "FACTORY_DEFAULT":
                        foreach (var f in d.Factory.Where(f => !Keep.Contains(f.Key) && !Wan.Contains(f.Key))) d.Pending[f.Key] = f.Value;
                        d.Reboot();
                        return "OK: FACTORY_DEFAULT\n";
                    case "CHECK_NEW_FIRMWARE":   // the download centre's part: State NEW_FIRMWARE
                        return string.Format("NEW_FIRMWARE_COUNT='{0}'\n", d.State["NEW_FIRMWARE"] == "" ? 0 : 1);
                    case "FIRMWARE_NETWORK":
                        if (d.State["NEW_FIRMWARE"] == "") return "ERROR: FIRMWARE_NETWORK\n";
                        d.Pending["FIRMWARE_VERSION"] = d.State["NEW_FIRMWARE"];
                        d.Pending["NEW_FIRMWARE"] = "";
                        d.Reboot();
                        return "OK: FIRMWARE_NETWORK\n";
                    case "DIO_STATUS":
                        return string.Format("DIO_STATUS='{0}'\n", Dio(d));
                    case "PT_ERROR_IN_STEPS":   // steps lost since the last read
                        var e = d.State["PT_ERROR"];
                        d.State["PT_ERROR"] = "0,0";
                        return string.Format("PT_ERROR_IN_STEPS='{0}'\n", e);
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
                    case "MACDEV":
                    case "MACDEV_ENR":
                        var v = value.Split(',');
                        if (v.Length != 2) return string.Format("ERROR: {0}='{1}'\n", key, value);
                        d.Pending["MAC_ADDRESS"] = v[0].ToUpper();
                        d.Pending[key == "MACDEV_ENR" ? "SERIAL" : "PRODUCTION_ID"] = v[1];
                        d.Reboot();
                        return string.Format("OK: {0}='{1}'\n", key, value);
                    case "SERIAL_HEX":   // loop-back plug: what is sent comes back on the GET_CTRL_MSG replies
                        var text = Encoding.ASCII.GetString(Enumerable.Range(0, value.Length / 2).Select(i => Convert.ToByte(value.Substring(i * 2, 2), 16)).ToArray());
                        if (d.State["SERIAL_LOOPBACK"] == "1")
                            lock (d.Open)
                                foreach (var st in d.Open.ToList())
                                    try { var b = Encoding.ASCII.GetBytes(string.Format("SERIAL{0}='{1}'\n", d.State["SERIAL_PORT"], text)); st.Write(b, 0, b.Length); }
                                    catch (Exception) { d.Open.Remove(st); }
                        return string.Format("OK: {0}='{1}'\n", key, value);
                    case "DIO_PORT_CONFIG":   // DO,n: port n is an output
                        var io = value.Split(',');
                        if (io.Length != 2 || io[0] != "DO") return string.Format("ERROR: {0}='{1}'\n", key, value);
                        d.State[key] = string.Join(",", d.State[key].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Union(new[] { io[1] }));
                        return string.Format("OK: {0}='{1}'\n", key, value);
                }
                if (Wan.Contains(key)) { d.Pending[key] = value; return string.Format("OK: {0}='{1}'\n", key, value); }
                if (Moves.Contains(key) && value != "STOP" && value != "DISABLE")
                {
                    var drift = d.State["PT_DRIFT"].Split(',').Select(int.Parse).ToArray();
                    var err = d.State["PT_ERROR"].Split(',').Select(int.Parse).ToArray();
                    d.State["PT_ERROR"] = string.Format("{0},{1}", err[0] + drift[0], err[1] + drift[1]);
                }
                // indexed settings: MOTION_CONFIG=1,... => MOTION_CONFIG1
                var k = d.State.ContainsKey(key) ? key : key + value.Split(',')[0];
                if (!d.State.ContainsKey(k)) return string.Format("ERROR: {0}='{1}'\n", key, value);
                d.State[k] = value;
                return string.Format("OK: {0}='{1}'\n", key, value);
            }
        }

        // fixed DI/DO: '0xOI' (DO high nibble, DI low), DI k pulled low by DO ((k-1) mod DO)+1 when looped, DI 1 by the switch;
        // DIO_PORTS (4, 8, 16 ports): '0xDDDD,0xOOOO', output port p wired to port p+2
        static string Dio(Device d)
        {
            var o = Convert.ToInt32(d.State["DIO_OUTPUT"], 16);
            var loop = d.State["DIO_LOOP"] == "1";
            int di = 0;
            if (!d.State.ContainsKey("DIO_PORTS"))
            {
                int nDi = int.Parse(d.State["DI"]), nDo = int.Parse(d.State["DO"]);
                o &= (1 << nDo) - 1;
                for (int k = 1; k <= nDi; k++)
                    if (!(loop && (o >> ((k - 1) % nDo) & 1) == 1) ^ (k == 1 && d.State["DI_PRESSED"] == "1")) di |= 1 << (k - 1);
                return string.Format("0x{0:X2}", o << 4 | di);
            }
            var outs = d.State["DIO_PORT_CONFIG"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            o &= outs.Aggregate(0, (m, p) => m | 1 << (p - 1));
            for (int p = 1; p <= int.Parse(d.State["DIO_PORTS"]); p++)
                if (!outs.Contains(p) && !(loop && outs.Contains(p - 2) && (o >> (p - 3) & 1) == 1)) di |= 1 << (p - 1);
            return string.Format("0x{0:X4},0x{1:X4}", di, o);
        }

        // upload page: the file field's name is the key the POST must use
        static string Form(Device d, string cgi, string kind)
        {
            d.UploadKey = d.UploadKey ?? "fw" + new Random().Next(1000, 9999);
            return string.Format("<html><body><form method=\"POST\" action=\"/cgi-bin/{0}?{1}_SAVE\" enctype=\"multipart/form-data\">" +
                "<input type=\"FILE\" name=\"{2}\" value=\"\"><input type=\"submit\" value=\"Upload\"></form></body></html>",
                cgi, kind == "CONFIG_SET" ? "CONFIG" : kind, d.UploadKey);
        }

        // POST /cgi-bin/<cgi>?<KIND>_SAVE, multipart: the file (and its MD5); reboots with the file's version
        // (the version stays when the MD5 file does not match)
        static string Save(Device d, string cgi, Request req)
        {
            var latin = Encoding.GetEncoding(28591);
            var type = req.Headers.ContainsKey("Content-Type") ? req.Headers["Content-Type"] : "";
            var i = type.IndexOf("boundary=");
            if (i < 0 || d.UploadKey == null) return "ERROR: upload";
            var parts = latin.GetString(req.Body).Split(new[] { "--" + type.Substring(i + 9) }, StringSplitOptions.None)
                .Select(x => x.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None)).Where(x => x.Length == 2)
                .ToDictionary(x => Attr(x[0], "name"), x => new[] { Attr(x[0], "filename"), x[1].Substring(0, Math.Max(0, x[1].Length - 2)) });
            if (!parts.ContainsKey(d.UploadKey)) return "ERROR: upload";
            var file = parts[d.UploadKey];
            var md5 = string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(latin.GetBytes(file[1])).Select(b => b.ToString("x2")));
            var good = !parts.ContainsKey("MD5") || parts["MD5"][1].Trim().ToLower().StartsWith(md5);
            var version = file[0].Split('/', '\\').Last().Replace(".upg", "").Replace(".bin", "").Replace(".img", "");
            var key = new Dictionary<string, string> { { "FIRMWARE", "FIRMWARE_VERSION" }, { "BOOTLOADER_FIRMWARE", "FIRMWARE_VERSION" },
                { "ISP_IMAGE", "ISP_FIRMWARE" }, { "BOOTLOADER", "BOOTLOADER" }, { "DEVCAP", "DEVCAP" } };
            var kind = req.Query.Replace("_SAVE", "");
            lock (d.State)
            {
                if (good && key.ContainsKey(kind)) d.Pending[key[kind]] = version.Replace("ISP-U", "ISP-F");
                if (good && kind == "CONFIG")   // the settings file of CONFIG_GET: KEY='value' lines
                    foreach (var kv in file[1].Split('\n').Select(l => l.Trim().Split(new[] { '=' }, 2)).Where(kv => kv.Length == 2 && d.State.ContainsKey(kv[0])))
                        d.Pending[kv[0]] = kv[1].Trim('\'');
            }
            d.Reboot();
            return "OK";
        }

        static string Attr(string head, string name)
        {
            var i = head.IndexOf(" " + name + "=\"");
            return i < 0 ? "" : head.Substring(i + name.Length + 3).Split('"')[0];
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
