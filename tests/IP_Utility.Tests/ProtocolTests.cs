using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using IP_Utility.Function;
using IP_Utility.Hikvision;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using Xunit;

namespace IP_Utility.Tests
{
    // the device protocols: own-brand URL commands (CUrl), digest auth, ONVIF and Hikvision replies, the SADP stand-in
    [Collection("device list")]
    public class ProtocolTests
    {
        // minimal device on 127.0.0.1: answers each request with (status, body, extra header)
        sealed class FakeHttp : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            public readonly int Port = FreePort();
            public readonly List<string> Requests = new List<string>();

            public FakeHttp(Func<HttpListenerRequest, string, Tuple<int, string, string>> answer)
            {
                _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
                _listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext c = _listener.GetContext();
                            string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                            lock (Requests) Requests.Add($"{c.Request.HttpMethod} {c.Request.RawUrl}");
                            Tuple<int, string, string> a = answer(c.Request, body);
                            c.Response.StatusCode = a.Item1;
                            if (a.Item3 != null) c.Response.AddHeader("WWW-Authenticate", a.Item3);
                            byte[] b = Encoding.UTF8.GetBytes(a.Item2);
                            c.Response.ContentLength64 = b.Length;
                            c.Response.OutputStream.Write(b, 0, b.Length);
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => _listener.Close();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static Tuple<int, string, string> Reply(int status, string body, string auth = null) => Tuple.Create(status, body, auth);

        static readonly IPAddress Local = IPAddress.Loopback;

        // the device list with one row for 127.0.0.1, as the main window shows it
        static DataGridViewRow OneRow()
        {
            DataGridView view = new DataGridView { AllowUserToAddRows = false };
            foreach (string c in new[] { "DEVICE_SELECT", "DEVICE_WAN_IP", "DEVICE_MAC_ADDRESS", "DEVICE_PORT", "DEVICE_STATUS_REPORT", "CMD_RETURN" })
                view.Columns.Add(c, c);
            view.Rows.Add(true, "127.0.0.1", "00:0F:7C:11:22:33", "80", "", 3);
            CDataGridView.View = view;
            return view.Rows[0];
        }

        [Fact]
        public void OwnBrandCommandRepliesAreReadWhole()
        {
            Default.CUser = "admin";
            Default.CPwd = "123456";
            string wan = "WAN_TYPE='2'\nWAN_IP='127.0.0.2'\nWAN_NETMASK='255.0.0.0'\nWAN_GATEWAY='127.0.0.1'\nDNS_PRIMARY='8.8.8.8'\nDNS_SECONDARY=''\nMAC='000F7C112233'\nLLIP='169.254.10.20'\n";
            using (FakeHttp device = new FakeHttp((r, b) => Reply(200, wan)))
            {
                XData.V2_WAN_STATUS s = XData.WAN_STATUS(Local, device.Port);

                Assert.Equal("GET /cgi-bin/system?USER=admin&PWD=123456&V2_WAN_STATUS", device.Requests.Single());
                Assert.Equal(2, s.WAN_TYPE);
                Assert.Equal(IPAddress.Parse("127.0.0.2"), s.WAN_IP);
                Assert.Equal(IPAddress.Parse("169.254.10.20"), s.LLIP);
                Assert.Equal(IPAddress.Any, s.DNS_SECONDARY);
            }
        }

        [Fact]
        public void CheckErrorMarksTheRowForNoAnswerErrorAndBadAccount()
        {
            DataGridViewRow row = OneRow();
            string answer = "";
            using (FakeHttp device = new FakeHttp((r, b) => Reply(200, answer)))
            {
                answer = "OK: VIDEO_ENCODER='H264'\n";
                Assert.False(CUrl.CheckError(Local, CUrl.VIDEO_ENCODER(Local, device.Port, "H264", 2)));
                Assert.Contains("&STREAM=2&VIDEO_ENCODER=H264", device.Requests.Last());
                Assert.Equal(3, row.Cells["CMD_RETURN"].Value);

                answer = "ERROR: VIDEO_ENCODER='H265'\n";
                Assert.True(CUrl.CheckError(Local, CUrl.VIDEO_ENCODER(Local, device.Port, "H265", 1)));
                Assert.Equal("ERROR: VIDEO_ENCODER='H265'", CUrl.ErrorMessage);
                Assert.Equal(44, row.Cells["CMD_RETURN"].Value);

                answer = "ERROR: bad account/password\n";
                Assert.True(CUrl.CheckError(Local, CUrl.CHECK_NEW_FIRMWARE(Local, device.Port)));
                Assert.Equal("ERROR: bad account/password", CUrl.ErrorMessage);
                Assert.Equal(6, row.Cells["CMD_RETURN"].Value);
            }
            // nobody listens: StreamReader.Null, TCP fail
            StreamReader none = CUrl.SAVE_REBOOT(Local, FreePort());
            Assert.Same(StreamReader.Null, none);
            Assert.True(CUrl.CheckError(Local, none));
            Assert.Equal(5, row.Cells["CMD_RETURN"].Value);
        }

        static string Md5(string s) => string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));

        // ISAPI with digest authentication: 401 first, then checks the digest response
        static FakeHttp Hikvision(string password) => new FakeHttp((r, b) =>
        {
            const string nonce = "4e6f6e6365";
            string auth = r.Headers["Authorization"];
            if (auth == null) return Reply(401, "", $"Digest realm=\"standin\", nonce=\"{nonce}\", qop=\"auth\"");
            Func<string, string> p = n => Regex.Match(auth, n + "=\"?([^\",]*)").Groups[1].Value;
            string ha1 = Md5($"admin:standin:{password}"), ha2 = Md5($"{r.HttpMethod}:{p("uri")}");
            if (p("response") != Md5($"{ha1}:{nonce}:{p("nc")}:{p("cnonce")}:auth:{ha2}"))
                return Reply(401, "", $"Digest realm=\"standin\", nonce=\"{nonce}\", qop=\"auth\"");
            return Reply(200, "<NetworkInterfaceList version=\"2.0\" xmlns=\"http://www.std-cgi.com/ver20/XMLSchema\"><NetworkInterface version=\"2.0\"><id>1</id><IPAddress version=\"2.0\"><ipVersion>v4</ipVersion><addressingType>static</addressingType><ipAddress>127.0.0.3</ipAddress><subnetMask>255.0.0.0</subnetMask><DefaultGateway><ipAddress>127.0.0.1</ipAddress></DefaultGateway></IPAddress></NetworkInterface></NetworkInterfaceList>");
        });

        [Fact]
        public void HikvisionReplyIsReadThroughDigestAuthentication()
        {
            Default.CUser = "admin";
            Default.CPwd = "12345";
            using (FakeHttp device = Hikvision("12345"))
            {
                RowViewFormat o = new RowViewFormat { Ip = "127.0.0.1", Port = device.Port };
                MDevice.GetHikvisionNetworkInterface(o);

                Assert.Equal("255.0.0.0", o.SubNetMask);
                Assert.Equal("127.0.0.1", o.Gateway);
                Assert.Equal(2, device.Requests.Count);
            }
            using (FakeHttp device = Hikvision("other"))
            {
                WebException e = Assert.Throws<WebException>(() => new DigestAuthFixer($"http://127.0.0.1:{device.Port}", "admin", "12345").GrabResponse("/ISAPI/System/reboot", "PUT", "", "application/xml"));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)e.Response).StatusCode);
            }
        }

        const string Soap = "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\"><s:Body>{0}</s:Body></s:Envelope>";

        [Fact]
        public void OnvifRepliesAreParsed()
        {
            using (FakeHttp device = new FakeHttp((r, b) =>
                b.Contains("GetSystemDateAndTime") ? Reply(200, string.Format(Soap, "<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>Manual</tt:DateTimeType><tt:DaylightSavings>false</tt:DaylightSavings><tt:TimeZone><tt:TZ>CST-8</tt:TZ></tt:TimeZone><tt:UTCDateTime><tt:Time><tt:Hour>4</tt:Hour><tt:Minute>5</tt:Minute><tt:Second>6</tt:Second></tt:Time><tt:Date><tt:Year>2024</tt:Year><tt:Month>3</tt:Month><tt:Day>15</tt:Day></tt:Date></tt:UTCDateTime><tt:LocalDateTime><tt:Time><tt:Hour>12</tt:Hour><tt:Minute>5</tt:Minute><tt:Second>6</tt:Second></tt:Time><tt:Date><tt:Year>2024</tt:Year><tt:Month>3</tt:Month><tt:Day>15</tt:Day></tt:Date></tt:LocalDateTime></tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>"))
                : b.Contains("GetScopes") && b.Contains("<wsu:Created>2024-03-15T04:05:06Z</wsu:Created>") ? Reply(200, string.Format(Soap, "<tds:GetScopesResponse><tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>onvif://www.onvif.org/manufacturer/ACTi</tt:ScopeItem></tds:Scopes><tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>onvif://www.onvif.org/MAC/000f7c445566</tt:ScopeItem></tds:Scopes></tds:GetScopesResponse>"))
                : Reply(400, string.Format(Soap, "<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>ter:NotAuthorized</s:Value></s:Subcode></s:Code></s:Fault>"))))
            {
                string url = OnvifDeviceClient.Targeturl("127.0.0.1", device.Port.ToString());
                SystemDateAndTime time = OnvifDeviceClient.GetSystemDateAndTime(url);
                Assert.False(time.IsException);
                Assert.Equal("CST-8", time.TimeZone);
                Assert.Equal(new DateTime(2024, 3, 15, 4, 5, 6), time.UTCDateTime);
                Assert.Equal(new DateTime(2024, 3, 15, 12, 5, 6), time.LocalDateTime);

                ScopeInfo scopes = OnvifDeviceClient.GetScopes(url, time.UTCDateTime);
                List<Uri> uris = scopes.Scopes.Select(s => new Uri(s)).ToList();
                Assert.Equal("ACTi", ScopeHelper.GetManufacturer(uris));
                Assert.Equal("000f7c445566", ScopeHelper.GetMacaddr(uris));
                Assert.Equal("", ScopeHelper.GetSerial(uris));

                SystemDateAndTime reboot = OnvifDeviceClient.SystemReboot(url, time.UTCDateTime);
                Assert.True(reboot.IsException);
                Assert.Equal("NotAuthorized", reboot.Msg);
            }
        }

        [Fact]
        public void WsDiscoveryReplyGivesTheDevice()
        {
            string probe = "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\"><s:Body><d:ProbeMatches><d:ProbeMatch><wsa:EndpointReference><wsa:Address>urn:uuid:0001</wsa:Address></wsa:EndpointReference><d:Scopes>onvif://www.onvif.org/type/IPC onvif://www.onvif.org/name/Z81 onvif://www.onvif.org/manufacturer/ACTi onvif://www.onvif.org/MAC/000f7c445566 onvif://www.onvif.org/serial/Z81-0001 onvif://www.onvif.org/version/V1.0.0</d:Scopes><d:XAddrs>http://127.0.0.4:8083/onvif/device_service</d:XAddrs></d:ProbeMatch></d:ProbeMatches></s:Body></s:Envelope>";
            RowViewFormat o = (RowViewFormat)XData.UdpOnvifDataRevice(Encoding.UTF8.GetBytes(probe));

            Assert.Equal("00:0F:7C:44:55:66", o.Mac);
            Assert.Equal("Z81-0001", o.Sn);
            Assert.Equal("127.0.0.4", o.Ip);
            Assert.Equal(8083, o.Port);
        }

        // the SADP stand-in library against a device answering the SADP XML on 127.0.0.1
        [Fact]
        public void SadpSearchAndActivationGoThroughTheReplacementLibrary()
        {
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Environment.SetEnvironmentVariable("IPU_TARGET", "127.0.0.1");
                Environment.SetEnvironmentVariable("IPU_SADP_PORT", ((IPEndPoint)device.Client.LocalEndPoint).Port.ToString());
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = null;
                            string probe = Encoding.UTF8.GetString(device.Receive(ref from));
                            string uuid = Regex.Match(probe, "<Uuid>(.*)</Uuid>").Groups[1].Value;
                            string reply = probe.Contains("<Types>inquiry</Types>")
                                ? "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ProbeMatch><Uuid>" + uuid + "</Uuid><Types>inquiry</Types><DeviceType>1</DeviceType><DeviceDescription>Q51</DeviceDescription><DeviceSN>Q5120190101AAWR000000001</DeviceSN><CommandPort>8000</CommandPort><HttpPort>8082</HttpPort><MAC>c4-2f-90-11-22-33</MAC><IPv4Address>127.0.0.3</IPv4Address><IPv4SubnetMask>255.0.0.0</IPv4SubnetMask><IPv4Gateway>127.0.0.1</IPv4Gateway><DHCP>false</DHCP><SoftwareVersion>V5.5.0build 170725</SoftwareVersion><Activated>false</Activated></ProbeMatch>"
                                : "<ProbeMatch><Uuid>" + uuid + "</Uuid><Result>" + (probe.Contains("<Password>Abcd1234</Password>") ? "success" : "risk password") + "</Result></ProbeMatch>";
                            byte[] b = Encoding.UTF8.GetBytes(reply);
                            device.Send(b, b.Length, from);
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();

                RowViewFormat found = null;
                ManualResetEvent got = new ManualResetEvent(false);
                SadpHelper.CallBack cb = (ref SadpHelper.SADP_DEVICE_INFO_V40 info, IntPtr user) => { found = (RowViewFormat)XData.SDKHikvisionDataRevice(info); got.Set(); };
                Assert.True(SadpHelper.SADP_Start_V40(cb));
                Assert.True(got.WaitOne(5000));
                SadpHelper.SADP_Stop();
                GC.KeepAlive(cb);

                Assert.Equal("C4:2F:90:11:22:33", found.Mac);
                Assert.Equal("127.0.0.3", found.Ip);
                Assert.Equal(8082, found.Port);
                Assert.Equal(8000, found.ServerPort);
                Assert.Equal(45, found.Code);

                Assert.Equal(1, SadpHelper.SADP_ActivateDevice("Q5120190101AAWR000000001", "Abcd1234"));
                Assert.Equal(0, SadpHelper.SADP_ActivateDevice("Q5120190101AAWR000000001", "1234"));
                Assert.Equal(SadpHelper.SADP_RISK_PASSWORD, SadpHelper.SADP_GetLastError());
            }
        }
    }
}
