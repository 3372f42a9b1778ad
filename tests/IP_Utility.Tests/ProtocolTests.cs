using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Hikvision;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using Xunit;

namespace IP_Utility.Tests
{
    // the device protocols against the stand-in camera: own-brand URL commands (CUrl), digest auth, ONVIF and Hikvision
    // replies as MDevice reads them, each brand's search answer, the SADP stand-in library
    [Collection("device list")]
    public class ProtocolTests : IDisposable
    {
        readonly int searchPort = FreePort(true);
        readonly Cameras cams;

        public ProtocolTests()
        {
            cams = new Cameras("127.0.0.1", searchPort) { RebootSeconds = 1 };
            foreach (string k in new[] { "onvif", "sadp", "nexcom", "dynacolor" }) cams.Ports[k] = FreePort(true);
            Default.CUser = "admin";
            Default.CPwd = "123456";
        }

        public void Dispose() => cams.Dispose();

        static int FreePort(bool udp = false)
        {
            if (udp) using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        Device Start(string ip, params string[] settings)
        {
            Device d = cams.Add(ip, FreePort(), settings);
            cams.Start();
            return d;
        }

        // the device list with one row for ip, as the main window shows it
        static DataGridViewRow OneRow(string ip)
        {
            DataGridView view = new DataGridView { AllowUserToAddRows = false };
            foreach (string c in new[] { "DEVICE_SELECT", "DEVICE_WAN_IP", "DEVICE_MAC_ADDRESS", "DEVICE_PORT", "DEVICE_STATUS_REPORT", "CMD_RETURN" })
                view.Columns.Add(c, c);
            view.Rows.Add(true, ip, "00:0F:7C:11:22:33", "80", "", 3);
            CDataGridView.View = view;
            return view.Rows[0];
        }

        [Fact]
        public void OwnBrandCommandRepliesAreReadWhole()
        {
            Device d = Start("127.0.0.70", "DNS_SECONDARY=");
            XData.V2_WAN_STATUS s = XData.WAN_STATUS(IPAddress.Parse(d.Ip), d.Port);

            Assert.Equal(2, s.WAN_TYPE);
            Assert.Equal(IPAddress.Parse("127.0.0.70"), s.WAN_IP);
            Assert.Equal(IPAddress.Parse("169.254.0.70"), s.LLIP);
            Assert.Equal(IPAddress.Any, s.DNS_SECONDARY);
        }

        [Fact]
        public void CheckErrorMarksTheRowForNoAnswerErrorAndBadAccount()
        {
            Device d = Start("127.0.0.71");
            IPAddress ip = IPAddress.Parse(d.Ip);
            DataGridViewRow row = OneRow(d.Ip);

            Assert.False(CUrl.CheckError(ip, CUrl.VIDEO_ENCODER(ip, d.Port, "H264", 2)));
            Assert.Equal("H264;H264", d["ENCODER_CURRENT"]);
            Assert.Equal(3, row.Cells["CMD_RETURN"].Value);

            Assert.True(CUrl.CheckError(ip, CUrl.VIDEO_ENCODER(ip, d.Port, "H265", 1)));
            Assert.Equal("ERROR: VIDEO_ENCODER='H265'", CUrl.ErrorMessage);
            Assert.Equal(44, row.Cells["CMD_RETURN"].Value);

            Default.CPwd = "wrong";
            Assert.True(CUrl.CheckError(ip, CUrl.CONFIG_GET(ip, d.Port)));
            Assert.Equal("ERROR: bad account/password", CUrl.ErrorMessage);
            Assert.Equal(6, row.Cells["CMD_RETURN"].Value);

            // nobody listens: StreamReader.Null, TCP fail
            StreamReader none = CUrl.SAVE_REBOOT(ip, FreePort());
            Assert.Same(StreamReader.Null, none);
            Assert.True(CUrl.CheckError(ip, none));
            Assert.Equal(5, row.Cells["CMD_RETURN"].Value);
        }

        [Fact]
        public void HikvisionDeviceIsReadThroughDigestAuthentication()
        {
            Device d = Start("127.0.0.72", "BRAND=Hikvision");
            OneRow("127.0.0.1");
            RowViewFormat o = new RowViewFormat { Ip = d.Ip, Port = d.Port };
            MDevice.GetHikvisionDevice(o);

            Assert.Equal("Hikvision", o.Platform);
            Assert.Equal("C4:2F:90:00:00:48", o.Mac);
            Assert.Equal("V5.5.0build 170725", o.Fw);
            Assert.Equal("255.0.0.0", o.SubNetMask);
            Assert.Equal("127.0.0.1", o.Gateway);
            Assert.Equal(8000, o.ServerPort);

            WebException e = Assert.Throws<WebException>(() => new DigestAuthFixer($"http://{d.Ip}:{d.Port}", "admin", "other").GrabResponse("/ISAPI/System/reboot", "PUT", "", "application/xml"));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)e.Response).StatusCode);
            Assert.False(d.Down);
        }

        [Fact]
        public void OnvifDeviceIsReadAndAWrongPasswordIsNotAuthorized()
        {
            Device d = Start("127.0.0.73", "BRAND=Uniview", "TZ=CST-8");
            OneRow("127.0.0.1");
            RowViewFormat o = new RowViewFormat { Ip = d.Ip, Port = d.Port };
            MDevice.GetOnvifDevice(o);

            Assert.Equal("UniView_IPC", o.Platform);
            Assert.Equal("00:0F:7C:01:00:49", o.Mac);
            Assert.Equal("Z81-0073", o.Sn);

            string url = OnvifDeviceClient.Targeturl(d.Ip, d.Port.ToString());
            SystemDateAndTime time = OnvifDeviceClient.GetSystemDateAndTime(url);
            Assert.Equal(TimeSpan.FromHours(8), time.LocalDateTime - time.UTCDateTime);
            Assert.InRange((time.UTCDateTime - DateTime.UtcNow).TotalMinutes, -1, 1);

            Default.CPwd = "wrong";
            SystemDateAndTime reboot = OnvifDeviceClient.SystemReboot(url, time.UTCDateTime);
            Assert.True(reboot.IsException);
            Assert.Equal("NotAuthorized", reboot.Msg);
        }

        static List<byte[]> Probe(int port, byte[] request)
        {
            List<byte[]> replies = new List<byte[]>();
            using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                u.Send(request, request.Length, new IPEndPoint(IPAddress.Loopback, port));
                while (u.Client.Poll(500000, SelectMode.SelectRead))
                {
                    IPEndPoint from = null;
                    replies.Add(u.Receive(ref from));
                }
            }
            return replies;
        }

        // each brand's search answer, read by its parser in XData
        [Fact]
        public void SearchRepliesOfEachBrandGiveTheDevices()
        {
            foreach (string[] s in new[] { new[] { "74", "ACTi" }, new[] { "75", "ENR" }, new[] { "76", "Android" }, new[] { "77", "Uniview" },
                new[] { "78", "Hikvision" }, new[] { "79", "Nexcom" }, new[] { "80", "DynaColor" } })
                cams.Add("127.0.0." + s[0], FreePort(), "BRAND=" + s[1]);
            cams.Start();

            List<RowViewFormat> rows = new List<RowViewFormat>();
            byte[] search = Encoding.ASCII.GetBytes("ACTi").Concat(BitConverter.GetBytes(1)).Concat(BitConverter.GetBytes(12)).ToArray();
            List<byte[]> own = Probe(searchPort, search);
            rows.AddRange(own.Where(b => b.Length == 268).Select(b => (RowViewFormat)XData.UdpDataRevice(b)));
            rows.AddRange(own.Where(b => b.Length != 268).Select(b => (RowViewFormat)XData.UdpDataReviceEnr(b)));
            rows.AddRange(Probe(cams.Ports["onvif"], Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\"><s:Body><d:Probe><d:Types>dn:NetworkVideoTransmitter</d:Types></d:Probe></s:Body></s:Envelope>"))
                .Select(b => (RowViewFormat)XData.UdpOnvifDataRevice(b)));
            rows.AddRange(Probe(cams.Ports["sadp"], Encoding.UTF8.GetBytes("<Probe><Uuid>1</Uuid><Types>inquiry</Types></Probe>")).Select(b => (RowViewFormat)XData.UdpHikvisionDataRevice(b)));
            rows.AddRange(Probe(cams.Ports["nexcom"], new byte[] { 0x14, 0x19, 0xD6, 0x8A, 0x00, 0xDF, 0x11, 0xBF, 0xA1, 0x0F }).Select(b => (RowViewFormat)XData.UdpNexcomDataRevice(b)));
            rows.AddRange(Probe(cams.Ports["dynacolor"], Encoding.ASCII.GetBytes("u4aRnryQk5CN0w==")).Select(b => (RowViewFormat)XData.UdpDynaColorDataRevice(b)));

            Assert.Equal(new[] { "127.0.0.74 00:0F:7C:00:00:4A 02", "127.0.0.75 00:0F:7C:02:00:4B 30", "127.0.0.76 00:0F:7C:03:00:4C Android",
                "127.0.0.77 00:0F:7C:01:00:4D UniView_IPC", "127.0.0.78 C4:2F:90:00:00:4E Hikvision", "127.0.0.79 00:10:F3:00:00:4F Nexcom", "127.0.0.80 00:07:5F:00:00:50 DynaColor" },
                rows.Select(r => $"{r?.Ip} {r?.Mac} {r?.Platform}"));
            Assert.Equal(cams.Devices.Where(d => d.Brand != "Nexcom").Select(d => d.Port), rows.Where(r => r.Platform != "Nexcom").Select(r => r.Port));
        }

        // the SADP stand-in library against a Hikvision device of the stand-in
        [Fact]
        public void SadpSearchAndActivationGoThroughTheReplacementLibrary()
        {
            Device d = Start("127.0.0.81", "BRAND=Hikvision", "ACTIVATED=false");
            Environment.SetEnvironmentVariable("IPU_TARGET", "127.0.0.1");
            Environment.SetEnvironmentVariable("IPU_SADP_PORT", cams.Ports["sadp"].ToString());

            RowViewFormat found = null;
            ManualResetEvent got = new ManualResetEvent(false);
            SadpHelper.CallBack cb = (ref SadpHelper.SADP_DEVICE_INFO_V40 info, IntPtr user) => { found = (RowViewFormat)XData.SDKHikvisionDataRevice(info); got.Set(); };
            Assert.True(SadpHelper.SADP_Start_V40(cb));
            Assert.True(got.WaitOne(5000));
            SadpHelper.SADP_Stop();
            GC.KeepAlive(cb);

            Assert.Equal("C4:2F:90:00:00:51", found.Mac);
            Assert.Equal("127.0.0.81", found.Ip);
            Assert.Equal(d.Port, found.Port);
            Assert.Equal(8000, found.ServerPort);
            Assert.Equal(45, found.Code);

            Assert.Equal(0, SadpHelper.SADP_ActivateDevice(found.Sn, "1234"));
            Assert.Equal(SadpHelper.SADP_RISK_PASSWORD, SadpHelper.SADP_GetLastError());
            Assert.Equal(1, SadpHelper.SADP_ActivateDevice(found.Sn, "Abcd1234"));
            Assert.Equal(0, SadpHelper.SADP_ActivateDevice(found.Sn, "Abcd1234"));
            Assert.Equal(SadpHelper.SADP_HAS_ACTIVATED, SadpHelper.SADP_GetLastError());
        }
    }
}
