// Stand-in for the IP cameras: ONVIF, as the Uniview (ACTi Z-series) cameras speak it.
// Device service: SOAP 1.2 on POST /onvif/device_service (WS-Security UsernameToken digest, GetSystemDateAndTime open),
// and WS-Discovery: a Probe on UDP is answered by ProbeMatches, the scopes from each device's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Camera
{
    public static class Onvif
    {
        const string S = "http://www.w3.org/2003/05/soap-envelope", TDS = "http://www.onvif.org/ver10/device/wsdl", TT = "http://www.onvif.org/ver10/schema";
        const string WSA = "http://schemas.xmlsoap.org/ws/2004/08/addressing", WSD = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
        // kept by SetSystemFactoryDefault (Soft also keeps the network)
        static readonly string[] Keep = { "MAC_ADDRESS", "SERIAL", "MODEL", "MANUFACTURER", "FIRMWARE_VERSION", "TYPE" };
        static readonly string[] Net = { "WAN_TYPE", "WAN_IP", "WAN_NETMASK", "WAN_GATEWAY" };

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "MANUFACTURER", "ACTi" }, { "MODEL", "Z81" }, { "TYPE", "IPC" }, { "SERIAL", string.Format("Z81-{0:0000}", n) },
                { "MAC_ADDRESS", string.Format("00:0F:7C:01:00:{0:X2}", n) }, { "FIRMWARE_VERSION", "V1.0.0" },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" },
                { "DATE_TIME_TYPE", "Manual" }, { "DAYLIGHT_SAVINGS", "false" }, { "TZ", "CST-8" }, { "TIME_OFFSET", "0" }
            };
        }

        public static string Http(Device d, Request req)
        {
            if (req.Method != "POST" || req.Path != "/onvif/device_service") return Reply.Send(req, 404, "text/plain", "Not Found");
            var doc = new XmlDocument();
            try { doc.LoadXml(Encoding.UTF8.GetString(req.Body)); } catch (XmlException) { return Fault(req, "ter:WellFormed"); }
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", S); ns.AddNamespace("tds", TDS); ns.AddNamespace("tt", TT);
            var call = doc.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
            if (call == null || call.NamespaceURI != TDS) return Fault(req, "ter:ActionNotSupported");
            if (call.LocalName != "GetSystemDateAndTime" && !Authorized(d, doc)) return Fault(req, "ter:NotAuthorized");
            Func<string, string> arg = x => (call.SelectSingleNode(x, ns) ?? doc.CreateElement("x")).InnerText;
            string body;
            lock (d.State)
                switch (call.LocalName)
                {
                    case "GetSystemDateAndTime":
                        var utc = DateTime.UtcNow.AddSeconds(double.Parse(d.State["TIME_OFFSET"], CultureInfo.InvariantCulture));
                        body = string.Format("<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>{0}</tt:DateTimeType><tt:DaylightSavings>{1}</tt:DaylightSavings>"
                            + "<tt:TimeZone><tt:TZ>{2}</tt:TZ></tt:TimeZone><tt:UTCDateTime>{3}</tt:UTCDateTime><tt:LocalDateTime>{4}</tt:LocalDateTime></tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>",
                            d.State["DATE_TIME_TYPE"], d.State["DAYLIGHT_SAVINGS"], Esc(d.State["TZ"]), Time(utc), Time(utc.Add(Local(d.State["TZ"]))));
                        break;
                    case "SetSystemDateAndTime":
                        d.State["DATE_TIME_TYPE"] = arg("tds:DateTimeType");
                        d.State["DAYLIGHT_SAVINGS"] = arg("tds:DaylightSavings");
                        d.State["TZ"] = arg("tds:TimeZone/tt:TZ");
                        if (d.State["DATE_TIME_TYPE"] == "Manual")
                        {
                            var t = new DateTime(int.Parse(arg("tds:UTCDateTime/tt:Date/tt:Year")), int.Parse(arg("tds:UTCDateTime/tt:Date/tt:Month")), int.Parse(arg("tds:UTCDateTime/tt:Date/tt:Day")),
                                int.Parse(arg("tds:UTCDateTime/tt:Time/tt:Hour")), int.Parse(arg("tds:UTCDateTime/tt:Time/tt:Minute")), int.Parse(arg("tds:UTCDateTime/tt:Time/tt:Second")), DateTimeKind.Utc);
                            d.State["TIME_OFFSET"] = (t - DateTime.UtcNow).TotalSeconds.ToString(CultureInfo.InvariantCulture);
                        }
                        body = "<tds:SetSystemDateAndTimeResponse/>";
                        break;
                    case "GetScopes":
                        body = "<tds:GetScopesResponse>" + string.Concat(Scopes(d).Select(s => "<tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>" + Esc(s) + "</tt:ScopeItem></tds:Scopes>")) + "</tds:GetScopesResponse>";
                        break;
                    case "SystemReboot":
                        d.Reboot();
                        body = "<tds:SystemRebootResponse><tds:Message>Rebooting</tds:Message></tds:SystemRebootResponse>";
                        break;
                    case "SetSystemFactoryDefault":
                        var soft = arg("tds:FactoryDefault") == "Soft";
                        foreach (var f in d.Factory.Where(f => !Keep.Contains(f.Key) && !(soft && Net.Contains(f.Key)))) d.Pending[f.Key] = f.Value;
                        d.Reboot();
                        body = "<tds:SetSystemFactoryDefaultResponse/>";
                        break;
                    default:
                        return Fault(req, "ter:ActionNotSupported");
                }
            return Reply.Send(req, 200, "application/soap+xml; charset=utf-8", Envelope(body));
        }

        static string Envelope(string body)
        {
            return string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"{0}\" xmlns:tds=\"{1}\" xmlns:tt=\"{2}\" xmlns:ter=\"http://www.onvif.org/ver10/error\"><s:Body>{3}</s:Body></s:Envelope>", S, TDS, TT, body);
        }

        static string Fault(Request req, string code)
        {
            return Reply.Send(req, 400, "application/soap+xml; charset=utf-8", Envelope(string.Format(
                "<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>{0}</s:Value></s:Subcode></s:Code><s:Reason><s:Text xml:lang=\"en\">{0}</s:Text></s:Reason></s:Fault>", code)));
        }

        // UsernameToken: Password = Base64(SHA1(Nonce + Created + password)), Created not stale
        static bool Authorized(Device d, XmlDocument doc)
        {
            Func<string, string> t = n => doc.GetElementsByTagName(n, "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd").Cast<XmlNode>().Select(x => x.InnerText).FirstOrDefault();
            var created = doc.GetElementsByTagName("Created", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd").Cast<XmlNode>().Select(x => x.InnerText).FirstOrDefault();
            DateTime at;
            if (t("Username") != d.User || t("Nonce") == null || created == null) return false;
            // Created by the device's own clock (as set by SetSystemDateAndTime), within 5 minutes
            if (!DateTime.TryParse(created, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out at)
                || Math.Abs((at - DateTime.UtcNow.AddSeconds(double.Parse(d["TIME_OFFSET"], CultureInfo.InvariantCulture))).TotalMinutes) > 5) return false;
            using (var sha = SHA1.Create())
                return Convert.ToBase64String(sha.ComputeHash(Convert.FromBase64String(t("Nonce")).Concat(Encoding.UTF8.GetBytes(created + d.Pwd)).ToArray())) == t("Password");
        }

        static string Time(DateTime t)
        {
            return string.Format("<tt:Time><tt:Hour>{0}</tt:Hour><tt:Minute>{1}</tt:Minute><tt:Second>{2}</tt:Second></tt:Time><tt:Date><tt:Year>{3}</tt:Year><tt:Month>{4}</tt:Month><tt:Day>{5}</tt:Day></tt:Date>",
                t.Hour, t.Minute, t.Second, t.Year, t.Month, t.Day);
        }

        // POSIX TZ "CST-8" / "EST+5:30": local = UTC - offset
        static TimeSpan Local(string tz)
        {
            var m = Regex.Match(tz ?? "", "^[A-Za-z]+([+-]?)(\\d+)(?::(\\d+))?");
            if (!m.Success) return TimeSpan.Zero;
            var off = new TimeSpan(int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0, 0);
            return m.Groups[1].Value == "-" ? off : -off;
        }

        static string Esc(string s) { return System.Security.SecurityElement.Escape(s ?? ""); }

        public static IEnumerable<string> Scopes(Device d)
        {
            return new[] { "type/" + d["TYPE"], "name/" + d["MODEL"], "manufacturer/" + d["MANUFACTURER"], "MAC/" + d["MAC_ADDRESS"].Replace(":", "").ToLower(),
                "serial/" + d["SERIAL"], "version/" + d["FIRMWARE_VERSION"], "hardware/" + d["MODEL"] }
                .Select(s => "onvif://www.onvif.org/" + string.Join("/", s.Split('/').Select(Uri.EscapeDataString)));
        }

        // WS-Discovery: a Probe (for NetworkVideoTransmitter or any type) => one ProbeMatches per ONVIF device that is up
        public static void Udp(Cameras cams, UdpClient udp, byte[] data, IPEndPoint from)
        {
            var doc = new XmlDocument();
            try { doc.LoadXml(Encoding.UTF8.GetString(data)); } catch (XmlException) { return; }
            var probe = doc.GetElementsByTagName("Probe", WSD).Cast<XmlElement>().FirstOrDefault();
            if (probe == null) return;
            var types = probe.GetElementsByTagName("Types", WSD).Cast<XmlNode>().Select(x => x.InnerText).FirstOrDefault() ?? "";
            if (types.Trim() != "" && !types.Contains("NetworkVideoTransmitter") && !types.Contains("Device")) return;
            var id = doc.GetElementsByTagName("MessageID", WSA).Cast<XmlNode>().Select(x => x.InnerText).FirstOrDefault() ?? "";
            foreach (var d in cams.Devices.Where(x => (x.Brand == "Onvif" || x.Brand == "Uniview") && !x.Down))
            {
                var p = Encoding.UTF8.GetBytes(string.Format(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"{0}\" xmlns:a=\"{1}\" xmlns:d=\"{2}\" xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\">"
                    + "<s:Header><a:MessageID>urn:uuid:{3}</a:MessageID><a:RelatesTo>{4}</a:RelatesTo><a:To>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</a:To>"
                    + "<a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</a:Action></s:Header><s:Body><d:ProbeMatches><d:ProbeMatch>"
                    + "<a:EndpointReference><a:Address>urn:uuid:{5}</a:Address></a:EndpointReference><d:Types>dn:NetworkVideoTransmitter</d:Types><d:Scopes>{6}</d:Scopes>"
                    + "<d:XAddrs>http://{7}:{8}/onvif/device_service</d:XAddrs><d:MetadataVersion>1</d:MetadataVersion></d:ProbeMatch></d:ProbeMatches></s:Body></s:Envelope>",
                    S, WSA, WSD, Guid.NewGuid(), Esc(id), "00000000-0000-0000-0000-" + d["MAC_ADDRESS"].Replace(":", "").ToLower(),
                    Esc(string.Join(" ", Scopes(d))), d.Ip, d.Port));
                udp.Send(p, p.Length, from);
            }
        }
    }
}
