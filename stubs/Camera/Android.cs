// Stand-in for the IP cameras: an Android device (the own brand's Android panel).
// HTTP /Android_<call>?USER=..&PWD=.. with JSON bodies (CUrl.Android_*), from and into its state;
// it is found by the own brand's search like an ENR recorder (Enr.Udp: <ENR>... <Platform>android ..</Platform></ENR>).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;

namespace Camera
{
    public static class Android
    {
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var n = int.Parse(ip.Split('.')[3]);
            return new Dictionary<string, string>
            {
                { "MODEL", "A-Panel" }, { "SERIAL", string.Format("AND-{0:0000}", n) }, { "FIRMWARE_VERSION", "AND-V1.0.0" }, { "PLATFORM", "android 9" },
                { "MAC_ADDRESS", string.Format("00:0F:7C:03:00:{0:X2}", n) },
                { "WAN_TYPE", "2" }, { "WAN_IP", ip }, { "WAN_NETMASK", "255.0.0.0" }, { "WAN_GATEWAY", "127.0.0.1" },
                { "WIFI_SSID", "" }, { "WIFI_IP", "" }, { "WIFI_GATEWAY", "" }, { "WIFI_NETMASK", "" },
                { "TIME", "2020-01-01 00:00:00" }, { "TIME_ZONE", "Asia/Taipei" }
            };
        }

        public static string Http(Device d, Request req)
        {
            var q = req.Query.Split('&').Select(t => t.Split(new[] { '=' }, 2)).Where(t => t.Length == 2).ToDictionary(t => t[0], t => Uri.UnescapeDataString(t[1]));
            string u, p;
            if (!q.TryGetValue("USER", out u) || !q.TryGetValue("PWD", out p) || u != d.User || p != d.Pwd) return Reply.Send(req, 401, "text/plain", "Unauthorized");
            Dictionary<string, object> body = null;
            try { body = Json.DeserializeObject(Encoding.UTF8.GetString(req.Body)) as Dictionary<string, object>; } catch (ArgumentException) { }
            Func<string, string> arg = k => body != null && body.ContainsKey(k) && body[k] != null ? Convert.ToString(body[k], CultureInfo.InvariantCulture) : "";
            lock (d.State)
                switch (req.Path)
                {
                    case "/Android_GetNetworkInfo":
                        var list = new List<object> { new { connectionType = "Ethernet", ipAddress = d.Ip, gateway = d.State["WAN_GATEWAY"], netMask = d.State["WAN_NETMASK"], errMsg = "" } };
                        if (d.State["WIFI_SSID"] != "")
                            list.Add(new { connectionType = "WIFI", ipAddress = d.State["WIFI_IP"], gateway = d.State["WIFI_GATEWAY"], netMask = d.State["WIFI_NETMASK"], errMsg = "" });
                        return Reply.Send(req, 200, "application/json", Json.Serialize(list));
                    case "/Android_SetNetworkInfo":
                        var dhcp = arg("mode") == "dhcp";
                        int prefix;
                        if (!dhcp && (arg("mode") != "static" || arg("ip") == "" || !int.TryParse(arg("prefixLength"), out prefix))) return "Fail: bad parameters";
                        if (arg("type") == "wifi")
                        {
                            d.State["WIFI_SSID"] = arg("wifiSSID");
                            d.State["WIFI_IP"] = dhcp ? "" : arg("ip");
                            d.State["WIFI_GATEWAY"] = dhcp ? "" : arg("gateway");
                            d.State["WIFI_NETMASK"] = dhcp ? "" : Reply.Mask(int.Parse(arg("prefixLength")));
                            return "Success";
                        }
                        d.Pending["WAN_TYPE"] = dhcp ? "1" : "2";
                        if (!dhcp)
                        {
                            d.Pending["WAN_IP"] = arg("ip");
                            d.Pending["WAN_GATEWAY"] = arg("gateway");
                            d.Pending["WAN_NETMASK"] = Reply.Mask(int.Parse(arg("prefixLength")));
                        }
                        d.Reboot();     // the network restarts with the new address
                        return "Success";
                    case "/Android_SetTime":
                        DateTime t;
                        if (!DateTime.TryParseExact(string.Format("{0}-{1}-{2} {3}:{4}:{5}", arg("year"), arg("month"), arg("date"), arg("hour"), arg("min"), arg("sec")),
                            "yyyy-M-d H:m:s", CultureInfo.InvariantCulture, DateTimeStyles.None, out t)) return "Fail: bad time";
                        d.State["TIME"] = t.ToString("yyyy-MM-dd HH:mm:ss");
                        if (arg("currentTimeZone") != "") d.State["TIME_ZONE"] = arg("currentTimeZone");
                        return "Success";
                    case "/Android_RebootDevice":
                        d.Reboot();
                        return "Success";
                }
            return Reply.Send(req, 404, "text/plain", "Not Found");
        }
    }
}
