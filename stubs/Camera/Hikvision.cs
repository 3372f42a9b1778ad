// Stand-in for the IP cameras: a Hikvision camera.
// ISAPI over HTTP with digest authentication (XML in http://www.std-cgi.com/ver20/XMLSchema, or the namespace of the firmware
// in the device's XMLNS, e.g. http://www.isapi.org/ver20/XMLSchema), and SADP's XML on UDP:
// <Probe><Uuid>u</Uuid><Types>inquiry|update|activate</Types>...</Probe> (as stubs/Sadp/sadp.c and the search send it)
// => <ProbeMatch> with the device's values, or <ProbeMatch><Uuid>u</Uuid><Result>..</Result></ProbeMatch>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Camera
{
    public static class Hikvision
    {
        const string Ns = "http://www.std-cgi.com/ver20/XMLSchema";
        static readonly string[] Keep = { "MAC_ADDRESS", "SERIAL", "MODEL", "DEVICE_NAME", "FIRMWARE_VERSION", "FIRMWARE_DATE", "ACTIVATED" };
        static readonly string[] Net = { "WAN_TYPE", "WAN_IP", "WAN_NETMASK", "WAN_GATEWAY", "COMMAND_PORT" };

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "DEVICE_NAME", "IPC" }, { "MODEL", "Q51" }, { "SERIAL", string.Format("Q5120190101AAWR{0:000000000}", n) },
                { "MAC_ADDRESS", string.Format("C4:2F:90:00:00:{0:X2}", n) }, { "FIRMWARE_VERSION", "V5.5.0" }, { "FIRMWARE_DATE", "build 170725" },
                { "ACTIVATED", "true" }, { "COMMAND_PORT", "8000" },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" },
                { "TIME_MODE", "NTP" }, { "LOCAL_TIME", "" }, { "TIME_ZONE", "CST-8:00:00" }
            };
        }

        public static string Http(Device d, Request req)
        {
            if (!req.Path.StartsWith("/ISAPI/")) return Reply.Send(req, 404, "text/plain", "Not Found");
            if (d["ACTIVATED"] != "true") return Reply.Send(req, 401, "application/xml", Status(d, req, 4, "Invalid Operation", "notActivated"));
            if (!Reply.Digest(d, req)) return null;
            lock (d.State)
                switch (req.Method + " " + req.Path.TrimEnd('/'))
                {
                    case "GET /ISAPI/System/deviceInfo":
                        return Xml(req, string.Format("<DeviceInfo version=\"2.0\" xmlns=\"{0}\"><deviceName>{1}</deviceName><model>{2}</model><serialNumber>{3}</serialNumber>"
                            + "<macAddress>{4}</macAddress><firmwareVersion>{5}</firmwareVersion><firmwareReleasedDate>{6}</firmwareReleasedDate><deviceType>IPCamera</deviceType></DeviceInfo>",
                            d["XMLNS"] ?? Ns, d.State["DEVICE_NAME"], d.State["MODEL"], d.State["SERIAL"], d.State["MAC_ADDRESS"].ToLower(), d.State["FIRMWARE_VERSION"], d.State["FIRMWARE_DATE"]));
                    case "GET /ISAPI/System/Network/interfaces":
                        return Xml(req, string.Format("<NetworkInterfaceList version=\"2.0\" xmlns=\"{0}\"><NetworkInterface version=\"2.0\"><id>1</id><IPAddress version=\"2.0\"><ipVersion>v4</ipVersion>"
                            + "<addressingType>{1}</addressingType><ipAddress>{2}</ipAddress><subnetMask>{3}</subnetMask><DefaultGateway><ipAddress>{4}</ipAddress></DefaultGateway></IPAddress>"
                            + "<Link version=\"2.0\"><MACAddress>{5}</MACAddress></Link></NetworkInterface></NetworkInterfaceList>",
                            d["XMLNS"] ?? Ns, d.State["WAN_TYPE"] == "1" ? "dynamic" : "static", d.Ip, d.State["WAN_NETMASK"], d.State["WAN_GATEWAY"], d.State["MAC_ADDRESS"].ToLower()));
                    case "GET /ISAPI/Security/adminAccesses":
                        return Xml(req, string.Format("<AdminAccessProtocolList version=\"2.0\" xmlns=\"{0}\"><AdminAccessProtocol version=\"2.0\"><id>1</id><enabled>true</enabled><protocol>HTTP</protocol><portNo>{1}</portNo></AdminAccessProtocol>"
                            + "<AdminAccessProtocol version=\"2.0\"><id>3</id><enabled>true</enabled><protocol>DEV_MANAGE</protocol><portNo>{2}</portNo></AdminAccessProtocol></AdminAccessProtocolList>",
                            d["XMLNS"] ?? Ns, d.Port, d.State["COMMAND_PORT"]));
                    case "PUT /ISAPI/System/time":
                        var body = Encoding.UTF8.GetString(req.Body);
                        var mode = Tag(body, "timeMode");
                        DateTime t;
                        if (mode != "manual" && mode != "NTP" || mode == "manual" && !DateTime.TryParse(Tag(body, "localTime"), out t))
                            return Reply.Send(req, 400, "application/xml", Status(d, req, 6, "Invalid Content", "badParameters"));
                        d.State["TIME_MODE"] = mode;
                        d.State["LOCAL_TIME"] = Tag(body, "localTime");
                        if (Tag(body, "timeZone") != "") d.State["TIME_ZONE"] = Tag(body, "timeZone");
                        return Xml(req, Status(d, req, 1, "OK", "ok"));
                    case "PUT /ISAPI/System/reboot":
                        d.Reboot();
                        return Xml(req, Status(d, req, 1, "OK", "ok"));
                    case "PUT /ISAPI/System/factoryReset":
                        var basic = Regex.IsMatch(req.Query, "(^|&)mode=basic(&|$)");
                        if (!basic && !Regex.IsMatch(req.Query, "(^|&)mode=full(&|$)")) return Reply.Send(req, 400, "application/xml", Status(d, req, 6, "Invalid Content", "badParameters"));
                        foreach (var f in d.Factory.Where(f => !Keep.Contains(f.Key) && !Net.Contains(f.Key))) d.Pending[f.Key] = f.Value;
                        d.Reboot();
                        return Xml(req, Status(d, req, 7, "Reboot Required", "rebootRequired"));
                }
            return Reply.Send(req, 404, "application/xml", Status(d, req, 4, "Invalid Operation", "notSupport"));
        }

        static string Xml(Request req, string body) { return Reply.Send(req, 200, "application/xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + body); }

        static string Status(Device d, Request req, int code, string text, string sub)
        {
            return string.Format("<ResponseStatus version=\"2.0\" xmlns=\"{0}\"><requestURL>{1}</requestURL><statusCode>{2}</statusCode><statusString>{3}</statusString><subStatusCode>{4}</subStatusCode></ResponseStatus>",
                d["XMLNS"] ?? Ns, req.Path, code, text, sub);
        }

        static string Tag(string xml, string name)
        {
            var m = Regex.Match(xml, "<(?:\\w+:)?" + name + ">([^<]*)</(?:\\w+:)?" + name + ">");
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        // SADP: inquiry => every Hikvision device that is up; update / activate => the device with that MAC / serial
        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            var xml = Encoding.UTF8.GetString(data);
            if (!xml.Contains("<Probe>")) return;
            var uuid = Tag(xml, "Uuid");
            foreach (var d in cams.Devices.Where(x => x.Brand == "Hikvision" && !x.Down))
            {
                string answer;
                lock (d.State)
                    switch (Tag(xml, "Types"))
                    {
                        case "inquiry":
                            answer = string.Format("<ProbeMatch><Uuid>{0}</Uuid><Types>inquiry</Types><DeviceType>{1}</DeviceType><DeviceDescription>{2}</DeviceDescription><DeviceSN>{3}</DeviceSN>"
                                + "<CommandPort>{4}</CommandPort><HttpPort>{5}</HttpPort><MAC>{6}</MAC><IPv4Address>{7}</IPv4Address><IPv4SubnetMask>{8}</IPv4SubnetMask><IPv4Gateway>{9}</IPv4Gateway>"
                                + "<DHCP>{10}</DHCP><AnalogChannelNum>0</AnalogChannelNum><DigitalChannelNum>1</DigitalChannelNum><SoftwareVersion>{11}</SoftwareVersion><Activated>{12}</Activated></ProbeMatch>",
                                uuid, 1, d.State["MODEL"], d.State["SERIAL"], d.State["COMMAND_PORT"], d.Port, Mac(d), d.Ip, d.State["WAN_NETMASK"], d.State["WAN_GATEWAY"],
                                d.State["WAN_TYPE"] == "1" ? "true" : "false", d.State["FIRMWARE_VERSION"] + d.State["FIRMWARE_DATE"], d.State["ACTIVATED"]);
                            break;
                        case "update":
                            if (!Tag(xml, "MAC").Equals(Mac(d), StringComparison.OrdinalIgnoreCase)) continue;
                            answer = Result(uuid, d.State["ACTIVATED"] != "true" ? "not activated" : Tag(xml, "Password") != d.Pwd ? "password error" : "success");
                            if (!answer.Contains("success")) break;
                            d.Pending["WAN_TYPE"] = Tag(xml, "DHCP") == "true" ? "1" : "2";
                            d.Pending["WAN_IP"] = Tag(xml, "IPv4Address");
                            d.Pending["WAN_NETMASK"] = Tag(xml, "IPv4SubnetMask");
                            d.Pending["WAN_GATEWAY"] = Tag(xml, "IPv4Gateway");
                            if (Tag(xml, "CommandPort") != "0") d.Pending["COMMAND_PORT"] = Tag(xml, "CommandPort");
                            d.Reboot();     // the network restarts with the new address
                            break;
                        case "activate":
                            if (Tag(xml, "DeviceSN") != d.State["SERIAL"]) continue;
                            var pwd = Tag(xml, "Password");
                            answer = Result(uuid, d.State["ACTIVATED"] == "true" ? "has activated" : Strong(pwd) ? "success" : "risk password");
                            if (answer.Contains("success")) { d.Pwd = pwd; d.State["ACTIVATED"] = "true"; }
                            break;
                        default:
                            return;
                    }
                var b = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + answer);
                udp.Send(b, b.Length, from);
            }
        }

        static string Mac(Device d) { return d.State["MAC_ADDRESS"].ToLower().Replace(':', '-'); }

        static string Result(string uuid, string result) { return string.Format("<ProbeMatch><Uuid>{0}</Uuid><Result>{1}</Result></ProbeMatch>", uuid, result); }

        // 8 to 16 characters of at least two kinds (digits, lower case, upper case, others)
        static bool Strong(string p)
        {
            var kinds = new Func<char, bool>[] { char.IsDigit, char.IsLower, char.IsUpper, c => !char.IsLetterOrDigit(c) };
            return p.Length >= 8 && p.Length <= 16 && kinds.Count(k => p.Any(k)) >= 2;
        }
    }
}
