using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using IP_Utility.Parameter;

namespace IP_Utility.Onvif
{
    // ONVIF device service: SOAP 1.2 requests (WS-Security UsernameToken) and the replies that OnvifDeviceClient reads
    public class OnvifXmlLibrary
    {
        const string S = "http://www.w3.org/2003/05/soap-envelope";
        const string TDS = "http://www.onvif.org/ver10/device/wsdl";
        const string TT = "http://www.onvif.org/ver10/schema";

        // 封包: 帳密由 Default 取得, Created 用設備的 UTC 時間
        static string Soap(string body, DateTime? deviceTime)
        {
            string header = "";
            if (deviceTime.HasValue)
            {
                byte[] nonce = Guid.NewGuid().ToByteArray();
                string created = deviceTime.Value.ToString("yyyy-MM-ddTHH:mm:ssZ");
                byte[] pwd = Encoding.UTF8.GetBytes(created + Default.CPwd);
                byte[] digest;
                using (SHA1 sha = SHA1.Create()) digest = sha.ComputeHash(nonce.Concat(pwd).ToArray());
                header = "<s:Header><wsse:Security xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\"><wsse:UsernameToken>"
                    + $"<wsse:Username>{Esc(Default.CUser)}</wsse:Username>"
                    + $"<wsse:Password Type=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest\">{Convert.ToBase64String(digest)}</wsse:Password>"
                    + $"<wsse:Nonce EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\">{Convert.ToBase64String(nonce)}</wsse:Nonce>"
                    + $"<wsu:Created>{created}</wsu:Created></wsse:UsernameToken></wsse:Security></s:Header>";
            }
            return $"<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"{S}\" xmlns:tds=\"{TDS}\" xmlns:tt=\"{TT}\">{header}<s:Body>{body}</s:Body></s:Envelope>";
        }

        static string Esc(string s) => System.Security.SecurityElement.Escape(s ?? "");

        static string TimeXml(DateTime t) => $"<tt:Time><tt:Hour>{t.Hour}</tt:Hour><tt:Minute>{t.Minute}</tt:Minute><tt:Second>{t.Second}</tt:Second></tt:Time><tt:Date><tt:Year>{t.Year}</tt:Year><tt:Month>{t.Month}</tt:Month><tt:Day>{t.Day}</tt:Day></tt:Date>";

        public static string GetSystemDateAndTimeXML() => Soap("<tds:GetSystemDateAndTime/>", null);

        public static string GetScopesXML(DateTime deviceTime) => Soap("<tds:GetScopes/>", deviceTime);

        public static string SystemRebootXML(DateTime deviceTime) => Soap("<tds:SystemReboot/>", deviceTime);

        public static string SetSystemFactoryDefaultXML(string factoryDefaultType, DateTime deviceTime) =>
            Soap($"<tds:SetSystemFactoryDefault><tds:FactoryDefault>{factoryDefaultType}</tds:FactoryDefault></tds:SetSystemFactoryDefault>", deviceTime);

        public static string GetNetworkInterfacesXML(DateTime deviceTime) => Soap("<tds:GetNetworkInterfaces/>", deviceTime);

        public static string SetNetworkInterfacesXML(global::IP_Utility.Onvif.NetworkInterfaces interfaces, DateTime deviceTime) =>
            Soap($"<tds:SetNetworkInterfaces><tds:InterfaceToken>{Esc(interfaces.InterfaceToken)}</tds:InterfaceToken><tds:NetworkInterface><tt:Enabled>true</tt:Enabled><tt:IPv4><tt:Enabled>true</tt:Enabled>"
                + (interfaces.DHCP ? "" : $"<tt:Manual><tt:Address>{interfaces.Address}</tt:Address><tt:PrefixLength>{SubnetMaskToPrefixLength(interfaces.Submask)}</tt:PrefixLength></tt:Manual>")
                + $"<tt:DHCP>{(interfaces.DHCP ? "true" : "false")}</tt:DHCP></tt:IPv4></tds:NetworkInterface></tds:SetNetworkInterfaces>", deviceTime);

        public static string SetNetworkDefaultGatewayXML(global::IP_Utility.Onvif.NetworkInterfaces interfaces, DateTime deviceTime) =>
            Soap($"<tds:SetNetworkDefaultGateway><tds:IPv4Address>{interfaces.Defaultgateway}</tds:IPv4Address></tds:SetNetworkDefaultGateway>", deviceTime);

        public static string SetSystemDateAndTimeXML(global::IP_Utility.Onvif.SystemDateAndTime dateAndTime, DateTime deviceTime) =>
            Soap($"<tds:SetSystemDateAndTime><tds:DateTimeType>{dateAndTime.DateTimeType ?? "Manual"}</tds:DateTimeType><tds:DaylightSavings>{(dateAndTime.DaylightSavings ? "true" : "false")}</tds:DaylightSavings>"
                + $"<tds:TimeZone><tt:TZ>{Esc(dateAndTime.TimeZone)}</tt:TZ></tds:TimeZone><tds:UTCDateTime>{TimeXml(dateAndTime.UTCDateTime)}</tds:UTCDateTime></tds:SetSystemDateAndTime>", deviceTime);

        public static int SubnetMaskToPrefixLength(string subnetMask) =>
            IPAddress.Parse(subnetMask).GetAddressBytes().Sum(b => Convert.ToString(b, 2).Count(c => c == '1'));

        public static IPAddress PrefixLengthToSubmask(int prefixLength)
        {
            uint mask = prefixLength <= 0 ? 0 : uint.MaxValue << (32 - Math.Min(prefixLength, 32));
            return new IPAddress(BitConverter.GetBytes(mask).Reverse().ToArray());
        }

        [XmlRoot(Namespace = S)]
        public class Envelope
        {
            [XmlElement(Namespace = S)] public Body Body { get; set; }
        }

        [XmlType(Namespace = S)]
        public class Body
        {
            [XmlElement(Namespace = TDS)] public GetSystemDateAndTimeResponse GetSystemDateAndTimeResponse { get; set; }
            [XmlElement(Namespace = TDS)] public GetScopesResponse GetScopesResponse { get; set; }
            [XmlElement(Namespace = TDS)] public GetNetworkInterfacesResponse GetNetworkInterfacesResponse { get; set; }
            [XmlElement(Namespace = TDS)] public SetNetworkInterfacesResponse SetNetworkInterfacesResponse { get; set; }
        }

        [XmlType(Namespace = TDS)]
        public class GetSystemDateAndTimeResponse
        {
            [XmlElement(Namespace = TDS)] public SystemDateAndTime SystemDateAndTime { get; set; }
        }

        [XmlType(Namespace = TDS)]
        public class GetScopesResponse
        {
            [XmlElement("Scopes", Namespace = TDS)] public List<Scopes> Scopes { get; set; }
        }

        [XmlType(Namespace = TDS)]
        public class GetNetworkInterfacesResponse
        {
            [XmlElement(Namespace = TDS)] public NetworkInterfaces NetworkInterfaces { get; set; }
        }

        [XmlType(Namespace = TDS)]
        public class SetNetworkInterfacesResponse
        {
            [XmlElement(Namespace = TDS)] public bool RebootNeeded { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class Scopes
        {
            [XmlElement(Namespace = TT)] public string ScopeItem { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class SystemDateAndTime
        {
            [XmlElement(Namespace = TT)] public string DateTimeType { get; set; }
            [XmlElement(Namespace = TT)] public bool DaylightSavings { get; set; }
            [XmlElement(Namespace = TT)] public TimeZone TimeZone { get; set; }
            [XmlElement(Namespace = TT)] public UTCDateTime UTCDateTime { get; set; }
            [XmlElement(Namespace = TT)] public LocalDateTime LocalDateTime { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class TimeZone
        {
            [XmlElement(Namespace = TT)] public string TZ { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class UTCDateTime
        {
            [XmlElement(Namespace = TT)] public Time Time { get; set; }
            [XmlElement(Namespace = TT)] public Date Date { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class LocalDateTime
        {
            [XmlElement(Namespace = TT)] public Time Time { get; set; }
            [XmlElement(Namespace = TT)] public Date Date { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class Time
        {
            [XmlElement(Namespace = TT)] public int Hour { get; set; }
            [XmlElement(Namespace = TT)] public int Minute { get; set; }
            [XmlElement(Namespace = TT)] public int Second { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class Date
        {
            [XmlElement(Namespace = TT)] public int Year { get; set; }
            [XmlElement(Namespace = TT)] public int Month { get; set; }
            [XmlElement(Namespace = TT)] public int Day { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class NetworkInterfaces
        {
            [XmlAttribute("token")] public string Token { get; set; }
            [XmlElement(Namespace = TT)] public IPv4 IPv4 { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class IPv4
        {
            [XmlElement(Namespace = TT)] public Config Config { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class Config
        {
            [XmlElement(Namespace = TT)] public Manual Manual { get; set; }
            [XmlElement(Namespace = TT)] public FromDHCP FromDHCP { get; set; }
            [XmlElement(Namespace = TT)] public bool DHCP { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class Manual
        {
            [XmlElement(Namespace = TT)] public string Address { get; set; }
            [XmlElement(Namespace = TT)] public int PrefixLength { get; set; }
        }

        [XmlType(Namespace = TT)]
        public class FromDHCP
        {
            [XmlElement(Namespace = TT)] public string Address { get; set; }
            [XmlElement(Namespace = TT)] public int PrefixLength { get; set; }
        }
    }

    // WS-Discovery / GetScopes 的 onvif://www.onvif.org/<key>/<value>
    public static class ScopeHelper
    {
        static string Get(List<Uri> scopes, string key)
        {
            foreach (Uri u in scopes)
            {
                string[] seg = u.AbsolutePath.Trim('/').Split('/');
                if (seg.Length >= 2 && seg[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                    return Uri.UnescapeDataString(string.Join("/", seg.Skip(1)));
            }
            return "";
        }

        public static string GetManufacturer(List<Uri> scopes) => Get(scopes, "manufacturer");
        public static string GetMacaddr(List<Uri> scopes) => Get(scopes, "MAC");
        public static string GetSerial(List<Uri> scopes) => Get(scopes, "serial");
        public static string GetName(List<Uri> scopes) => Get(scopes, "name");
        public static string GetType(List<Uri> scopes) => Get(scopes, "type");
        public static string GetVersion(List<Uri> scopes) => Get(scopes, "version");
    }
}
