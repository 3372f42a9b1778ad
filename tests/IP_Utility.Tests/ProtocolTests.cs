using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using Xunit;

namespace IP_Utility.Tests
{
    // the device protocols against the stand-in camera: own-brand URL commands (CUrl), digest auth, ONVIF and Hikvision
    // replies as MDevice reads them
    [Collection("device list")]
    public class ProtocolTests : IDisposable
    {
        readonly int searchPort = ProgramDir.FreePort(true);
        readonly Cameras cams;

        public ProtocolTests()
        {
            cams = new Cameras("127.0.0.1", searchPort) { RebootSeconds = 1 };
            foreach (string k in new[] { "onvif", "sadp", "nexcom", "dynacolor" }) cams.Ports[k] = ProgramDir.FreePort(true);
            Default.CUser = "admin";
            Default.CPwd = "123456";
        }

        public void Dispose() => cams.Dispose();

        Device Start(string ip, params string[] settings)
        {
            Device d = cams.Add(ip, ProgramDir.FreePort(), settings);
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
            Assert.Equal("000F7C000046", s.MAC);
        }

        [Fact]
        public void ShortSearchReplyLeavesTheRestOfThePacketEmpty()
        {
            var p = (UdpPack.DevSearchResp2Pkt)UdpPack.BytesToStruct(Encoding.ASCII.GetBytes("ACTi"), new UdpPack.DevSearchResp2Pkt());
            byte[] b = UdpPack.StructToBytes(p);
            Assert.Equal("ACTi", Encoding.ASCII.GetString(b, 0, 4));
            Assert.Equal(new byte[b.Length - 4], b.Skip(4).ToArray());
        }

        [Fact]
        public void FirmwareFileSearchTellsWhyItsFolderCannotBeRead()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));   //no such folder
            TextWriter stdout = Console.Out;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            try
            {
                Assert.Equal(CText.IDS_ST_FINDFILE_FW, XData.GetLastFile(folder, "A1D", ".bin"));
                Assert.Equal(CText.IDS_ST_FINDFILE_FW, XData.GetLastFirmwareFile(folder, "A1D-500-V6", "AC", ".upg"));
            }
            finally { Console.SetOut(stdout); }
            Assert.Equal(2, console.ToString().Split('\n').Count(l => l.Contains(folder)));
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
    }
}
