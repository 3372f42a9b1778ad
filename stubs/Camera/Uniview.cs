// Stand-in for the IP cameras: a Uniview camera (ACTi Z-series OEM) = ONVIF (Onvif.cs) + Uniview's LAPI:
// /LAPI/V1.0/... with HTTP digest authentication, JSON {"Response":{...,"StatusCode":0,"Data":...}}, from the device's state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;

namespace Camera
{
    public static class Uniview
    {
        const string Lapi = "/LAPI/V1.0";
        const string Interfaces = "/Network/Interfaces/1";
        // LAPI resource => state key holding its JSON Data
        static readonly Dictionary<string, string> Resources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "/Channels/0/Alarm/MotionDetection/AreaType", "MD_AREA_TYPE" }, { "/Channel/0/Plan/WeekPlanStatus/MotionDetect", "MD_PLAN_STATUS" },
            { "/Channel/0/Plan/WeekPlan/MotionDetect", "MD_WEEK_PLAN" }, { "/Channels/0/Alarm/MotionDetection/Areas/Rectangle", "MD_RECTANGLE" },
            { "/Channel/0/Media/Video/Mode", "VIDEO_MODE" }
        };
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        public static Dictionary<string, string> Defaults(string ip, int port)
        {
            var s = Onvif.Defaults(ip, port);
            s["MD_AREA_TYPE"] = "{\"Type\":0}";
            s["MD_PLAN_STATUS"] = "{\"Enable\":0}";
            s["MD_WEEK_PLAN"] = "{\"DayNum\":0,\"Day\":[]}";
            s["MD_RECTANGLE"] = Json.Serialize(new { Num = 3, RectangleAreas = Enumerable.Range(0, 3).Select(i => new { ID = i, Enabled = 0, Sensitivity = 50, Duration = 1, TargetSize = 4,
                Area = new { TopLeft = new { X = 0, Y = 0 }, BottomRight = new { X = 9999, Y = 9999 } } }) });
            s["VIDEO_MODE"] = "{\"Resolution\":{\"Width\":1920,\"Height\":1080}}";
            return s;
        }

        public static string Http(Device d, Request req)
        {
            if (req.Path.StartsWith("/onvif/")) return Onvif.Http(d, req);
            if (!req.Path.StartsWith(Lapi + "/", StringComparison.OrdinalIgnoreCase)) return Reply.Send(req, 404, "text/plain", "Not Found");
            if (!Reply.Digest(d, req)) return null;
            var res = req.Path.Substring(Lapi.Length);
            string key;
            object body = null;
            if (req.Method == "PUT")
                try { body = Json.DeserializeObject(Encoding.UTF8.GetString(req.Body)); } catch (ArgumentException) { }
            lock (d.State)
            {
                if (res.Equals(Interfaces, StringComparison.OrdinalIgnoreCase))
                {
                    if (req.Method == "GET") return Answer(req, 0, Interface(d));
                    var v4 = Get(body, "IPv4");
                    var a = Get(v4, "AddressList") as IList;
                    if (v4 == null || a == null) return Answer(req, 2, null);
                    var dhcp = Convert.ToInt32(Get(v4, "IPGetType")) == 1;
                    d.Pending["WAN_TYPE"] = dhcp ? "1" : "2";
                    if (!dhcp && a.Count > 0)
                    {
                        d.Pending["WAN_IP"] = (string)Get(a[0], "Address");
                        d.Pending["WAN_NETMASK"] = (string)Get(a[0], "Netmask");
                        d.Pending["WAN_GATEWAY"] = (string)Get(a[0], "Gateway");
                    }
                    d.Reboot();     // the network restarts with the new address
                    return Answer(req, 0, null);
                }
                if (!Resources.TryGetValue(res, out key)) return Reply.Send(req, 404, "application/json", "");
                if (req.Method == "GET") return Answer(req, 0, Json.DeserializeObject(d.State[key]));
                if (!(body is IDictionary)) return Answer(req, 2, null);
                d.State[key] = Json.Serialize(body);
                return Answer(req, 0, null);
            }
        }

        static object Get(object o, string name)
        {
            var m = o as IDictionary<string, object>;
            object v;
            return m != null && m.TryGetValue(name, out v) ? v : null;
        }

        static object Interface(Device d)
        {
            return new Dictionary<string, object>
            {
                { "ID", 1 }, { "Name", "eth0" }, { "MAC", d.State["MAC_ADDRESS"].ToLower() }, { "MTU", 1500 }, { "NegotiationMode", 0 },
                { "IPv4", new { IPGetType = d.State["WAN_TYPE"] == "1" ? 1 : 0, AddressNum = 1,
                    AddressList = new[] { new { Address = d.Ip, Netmask = d.State["WAN_NETMASK"], Gateway = d.State["WAN_GATEWAY"] } } } },
                { "IPv6", new { IPGetType = 0, AddressNum = 0, AddressList = new object[0] } }
            };
        }

        // code 0 = Succeed, 2 = invalid parameter
        static string Answer(Request req, int code, object data)
        {
            var s = code == 0 ? "Succeed" : "Invalid Param";
            return Reply.Send(req, 200, "application/json", Json.Serialize(new Dictionary<string, object> { { "Response", new Dictionary<string, object>
            {
                { "ResponseURL", req.Path }, { "CreatedID", -1 }, { "ResponseCode", code }, { "SubResponseCode", 0 }, { "ResponseString", s },
                { "StatusCode", code }, { "StatusString", s }, { "Data", data }
            } } }));
        }
    }
}
