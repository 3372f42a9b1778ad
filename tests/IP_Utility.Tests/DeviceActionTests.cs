using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using Xunit;

namespace IP_Utility.Tests
{
    // The device-action windows, opened by their FormMain buttons, run on chosen rows of the device list against the
    // stand-in camera (in-process on this test's 127.R.S.x; the settings file's probes point there). A reboot job waits as the
    // program does: Wait.Ping's 60 tries (127.x always answers), the boot wait, then the re-search.
    public class DeviceActionTests : IDisposable
    {
        // the files beside the program kept, the search probes at this test's 127.R.S.1
        readonly ProgramDir dir = new ProgramDir();
        string NET => dir.Net;
        readonly string tmp = Path.Combine(Path.GetTempPath(), "ipu-" + Guid.NewGuid().ToString("N"));
        readonly int port = ProgramDir.FreePort();
        readonly Cameras cams;

        public DeviceActionTests()
        {
            Directory.CreateDirectory(tmp);
            cams = new Cameras(NET + "1", ProgramDir.SearchPort) { RebootSeconds = 1 };
            var ports = new[] { "onvif", "sadp", "nexcom", "dynacolor" };     //the settings' probe ports after the own brand's
            for (int i = 0; i < ports.Length; i++) cams.Ports[ports[i]] = ProgramDir.SearchPort + 1 + i;
        }

        public void Dispose()
        {
            cams.Dispose();
            dir.Dispose();
            Directory.Delete(tmp, true);
        }

        // FormMain on its own UI thread; devices added through the add row (manual add), the chosen ones ticked
        void Main(Device[] devices, Device[] chosen, Action body)
        {
            cams.Start();
            ProgramDir.OnSta(() =>
            {
                using (var f = new FormMain())
                {
                    f.Show();
                    CTextBox.User.Text = "admin";
                    CTextBox.Pwd.Text = devices[0].Pwd;
                    CTextBox.TimeOut.Text = "5";
                    foreach (var d in devices)
                    {
                        var ip = d.Ip.Split('.');
                        CTextBox.Ip1.Text = ip[0]; CTextBox.Ip2.Text = ip[1]; CTextBox.Ip3.Text = ip[2]; CTextBox.Ip4.Text = ip[3];
                        CTextBox.Port.Text = d.Port.ToString();
                        ProgramDir.WaitBoxClosed(() => Click(CPictureBox.Add));
                        Until(() => Row(d) != null && (string)Row(d).Cells[VCol.Mac].Value == d["MAC_ADDRESS"] && Equals(Row(d).Cells[VCol.Code].Value, 31), 20);
                    }
                    foreach (var d in chosen) Data.QCheckSelect(d.Ip, true);
                    body();
                }
            }, 300000);
        }

        static DataGridViewRow Row(Device d)
        {
            return CDataGridView.View.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[VCol.Mac].Value == d["MAC_ADDRESS"]);
        }

        static void Click(Control c) => ProgramDir.Click(c);

        static void Until(Func<bool> done, int seconds)
        {
            Assert.True(ProgramDir.Until(done, seconds * 1000), "timed out");
        }

        // the window its button opens, a control of it by name
        static Form Open(Button button, Func<Form> registry)
        {
            button.PerformClick();
            var f = registry();
            Assert.True(f != null && f.Visible);
            return f;
        }

        static T C<T>(Form f, string name)
        {
            return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        // the job closes its window when every chosen device is done
        static void Confirm(Form f, PictureBox confirm, int seconds)
        {
            Click(confirm);
            Until(() => f.IsDisposed, seconds);
        }

        static string Status(Device d)
        {
            return (string)Row(d).Cells[VCol.Status].Value;
        }

        [Fact]
        public void ChangeIpGivesTheChosenDevicesConsecutiveStaticAddresses()
        {
            var a = cams.Add(NET + 2, port);
            var b = cams.Add(NET + 3, port);
            var other = cams.Add(NET + 4, port);
            Main(new[] { a, b, other }, new[] { a, b }, () =>
            {
                var f = Open(CButon.OpenChangeIp, () => CForm.ChangeIp);
                C<RadioButton>(f, "radioButton_Static").Checked = true;
                C<TextBox>(f, "textBox_ip").Text = NET + "20";
                C<TextBox>(f, "textBox_mask").Text = "255.255.255.0";
                C<TextBox>(f, "textBox_gateway").Text = NET + "1";
                Confirm(f, CPictureBox.ChangeIpConfirm, 300);
                Assert.Equal(new[] { NET + "20", NET + "21" }, new[] { a.Ip, b.Ip }.OrderBy(x => x));
                Assert.Equal(NET + "4", other.Ip);
            });
        }

        [Fact]
        public void FirmwareUpgradeUploadsTheNewestFileOfTheFolder()
        {
            var a = cams.Add(NET + 5, port);
            var other = cams.Add(NET + 6, port);
            File.WriteAllText(Path.Combine(tmp, "A1D-500-V6.11.35-AC.upg"), "old");
            File.SetLastWriteTime(Path.Combine(tmp, "A1D-500-V6.11.35-AC.upg"), DateTime.Now.AddDays(-1));
            File.WriteAllText(Path.Combine(tmp, "A1D-500-V6.11.40-AC.upg"), "new");
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenUpdate, () => CForm.Update);
                C<RadioButton>(f, "radioButton_AutoSelect").Checked = true;
                C<TextBox>(f, "textBox1").Text = tmp;
                Confirm(f, CPictureBox.UpdateConfirm, 300);
                Assert.Equal("A1D-500-V6.11.40-AC", a["FIRMWARE_VERSION"]);
                Assert.Equal("A1D-500-V6.11.31-AC", other["FIRMWARE_VERSION"]);
            });
        }

        [Fact]
        public void ConfigBackupWritesEachChosenDevicesSettingsFile()
        {
            var a = cams.Add(NET + 7, port, "VIDEO_CAMERA_NAME=Gate");
            var other = cams.Add(NET + 8, port);
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenConfigGet, () => CForm.ConfigGet);
                C<TextBox>(f, "textBox1").Text = tmp;
                Confirm(f, CPictureBox.ConfigGetConfirm, 30);
                Assert.Equal(CText.IDS_ST_OK, Status(a));
            });
            var file = Assert.Single(Directory.GetFiles(tmp));
            Assert.Equal("Conf_" + a["MAC_ADDRESS"].Replace(":", "") + "_01_" + DateTime.Now.ToString("yyyyMMdd") + ".ini", Path.GetFileName(file));
            Assert.Contains("VIDEO_CAMERA_NAME='Gate'", File.ReadAllText(file));
        }

        [Fact]
        public void ConfigRestoreUploadsTheLatestFileOfEachChosenDevice()
        {
            var a = cams.Add(NET + 9, port, "VIDEO_CAMERA_NAME=Hall", "AUDIO_OUT_VOLUME=7");
            var other = cams.Add(NET + 10, port);
            Main(new[] { a, other }, new[] { a, other }, () =>
            {
                var f = Open(CButon.OpenConfigGet, () => CForm.ConfigGet);    // the backup the program writes
                C<TextBox>(f, "textBox1").Text = tmp;
                Confirm(f, CPictureBox.ConfigGetConfirm, 30);
                a["VIDEO_CAMERA_NAME"] = other["VIDEO_CAMERA_NAME"] = "Changed";
                a["AUDIO_OUT_VOLUME"] = "2";
                Data.QCheckSelect(other.Ip, false);
                f = Open(CButon.OpenConfigSet, () => CForm.ConfigSet);
                C<RadioButton>(f, "radioButton_Latest").Checked = true;
                C<TextBox>(f, "textBox1").Text = tmp;
                Confirm(f, CPictureBox.ConfigSetConfirm, 300);
                Assert.Equal(CText.IDS_ST_OK, Status(a));
            });
            Assert.Equal("Hall", a["VIDEO_CAMERA_NAME"]);
            Assert.Equal("7", a["AUDIO_OUT_VOLUME"]);
            Assert.Equal("Changed", other["VIDEO_CAMERA_NAME"]);
        }

        [Fact]
        public void FactoryResetSoftKeepsTheNetworkAndResetsTheSettings()
        {
            var a = cams.Add(NET + 11, port, "VIDEO_CAMERA_NAME=Gate", "WAN_GATEWAY=" + NET + "1");
            var other = cams.Add(NET + 12, port, "VIDEO_CAMERA_NAME=Gate");
            a.Factory["VIDEO_CAMERA_NAME"] = "Lobby";
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenConfigReset, () => CForm.ConfigReset);
                C<RadioButton>(f, "radioButton2").Checked = true;    // soft
                Confirm(f, CPictureBox.ConfigResetConfirm, 300);
                Assert.Equal(CText.IDS_ST_OK_RESET, Status(a));
            });
            Assert.Equal("Lobby", a["VIDEO_CAMERA_NAME"]);
            Assert.Equal(NET + "1", a["WAN_GATEWAY"]);
            Assert.Equal("Gate", other["VIDEO_CAMERA_NAME"]);
        }

        [Fact]
        public void SaveRebootRebootsTheChosenDeviceAndFindsItAgain()
        {
            var a = cams.Add(NET + 13, port);
            var other = cams.Add(NET + 14, port);
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenSaveReboot, () => CForm.SaveReboot);
                a.Pending["VIDEO_CAMERA_NAME"] = "AfterBoot";    // what only a reboot applies
                other.Pending["VIDEO_CAMERA_NAME"] = "AfterBoot";
                Confirm(f, CPictureBox.SaveRebootConfirm, 300);
                Assert.Equal(CText.IDS_ST_OK_REBOOT, Status(a));
            });
            Assert.Equal("AfterBoot", a["VIDEO_CAMERA_NAME"]);
            Assert.Equal("Lobby", other["VIDEO_CAMERA_NAME"]);
        }

        [Fact]
        public void TroubleShootingWritesServerReportAndBlackBoxOfEachChosenDevice()
        {
            var a = cams.Add(NET + 15, port, "PLATFORM=AB");    // a platform with black box
            var other = cams.Add(NET + 16, port, "PLATFORM=AB");
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenTroubleShooting, () => CForm.DeBug);
                C<TextBox>(f, "tbb_FolderPath").Text = tmp;
                Confirm(f, CPictureBox.DeBugConfirm, 60);
            });
            var files = Directory.GetFiles(tmp, "*_" + a["PRODUCTION_ID"] + "_*.txt");
            Assert.Contains("Firmware Version = " + a["FIRMWARE_VERSION"], File.ReadAllText(files.Single(x => Path.GetFileName(x).StartsWith("SR_"))));
            Assert.Single(files, x => Path.GetFileName(x).StartsWith("BM_"));
            Assert.Equal(2, Directory.GetFiles(tmp).Length);
        }

        [Fact]
        public void ActivationSetsThePasswordOfTheChosenDevice()
        {
            var a = cams.Add(NET + 17, port, "AUTHEN_CONFIG=0");
            var other = cams.Add(NET + 18, port, "AUTHEN_CONFIG=0");
            a.Pwd = other.Pwd = "12&34#5";    // the user's password, with & and #
            Main(new[] { a, other }, new[] { a }, () =>
            {
                var f = Open(CButon.OpenACtive, () => CForm.ActiveDevice);
                C<TextBox>(f, "textBox_pwd").Text = "Ab&cd1234";
                Confirm(f, CPictureBox.ActiveDeviceConfirm, 30);
                Assert.Equal("Activate Success!", Status(a));
            });
            Assert.Equal("1", a["AUTHEN_CONFIG"]);
            Assert.Equal("Ab&cd1234", a.Pwd);
            Assert.Equal("0", other["AUTHEN_CONFIG"]);
        }

        // devices that answer as some real ones do: slowly, dropping the line on a download, busy, a form field before the file's
        static int newFirmwareChecks;

        static DeviceActionTests()
        {
            Device.Protocols["Slow"] = (d, r) => { Thread.Sleep(1500); return Acti.Http(d, r); };
            Device.Protocols["Drops"] = (d, r) =>
            {
                if (r.Query.EndsWith("CHECK_NEW_FIRMWARE")) Interlocked.Increment(ref newFirmwareChecks);
                if (r.Query.EndsWith("FIRMWARE_NETWORK")) throw new IOException("line dropped");
                return Acti.Http(d, r);
            };
            Device.Protocols["Busy"] = (d, r) => Reply.Send(r, 503, "text/plain", "Service Unavailable");
            Device.Protocols["FieldFirst"] = (d, r) => "<html><body><form method=\"POST\" action=\"/cgi-bin/update?FIRMWARE_SAVE\" enctype=\"multipart/form-data\">" +
                "<input type=\"hidden\" name=\"STEP\" value=\"\"><input type=\"FILE\" name=\"fw1234\" value=\"\"><input type=\"submit\" value=\"Upload\"></form></body></html>";
        }

        // the device list without the main window: one chosen row per device (ip, port, platform, firmware)
        static void List(params string[][] rows)
        {
            var view = new DataGridView { AllowUserToAddRows = false };
            foreach (var c in new[] { "DEVICE_SELECT", "DEVICE_WAN_IP", "DEVICE_PORT", "DEVICE_MAC_ADDRESS", "DEVICE_PLATFORM", "DEVICE_FIRMWARE_VERSION",
                "DEVICE_PRODUCTION_ID", "DEVICE_SERVER_PORT", "DEVICE_GATEWAY", "DEVICE_SUBNETMASK", "DEVICE_STATUS_REPORT", "CMD_RETURN" })
                view.Columns.Add(c, c);
            foreach (var r in rows)
                view.Rows.Add(true, r[0], int.Parse(r[1]), "00:0F:7C:22:00:" + r[0].Split('.')[3].PadLeft(2, '0'), r[2], r[3], "SN-" + r[0].Split('.')[3], "8000", "", "", "", 0);
            CDataGridView.View = view;
            Default.CUser = "admin";
            Default.CPwd = "123456";
        }

        static int Code(string ip) => (int)Data.QGet(ip, "CMD_RETURN", true);

        [Fact]
        public void UploadKeyIsTheFileFieldsNameWhenAnotherFieldComesFirst()
        {
            var d = cams.Add(NET + 30, port);
            d.Brand = "FieldFirst";
            cams.Start();
            var key = typeof(Update).GetMethod("GetKeyword", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { IPAddress.Parse(d.Ip), d.Port, "FIRMWARE" });
            Assert.Equal("fw1234", key);
        }

        [Fact]
        public void TwoPassUpgradeStopsAtAFailedFirstPass()
        {
            var d = cams.Add(NET + 31, port, "FIRMWARE_VERSION=A1D-500-V6.08.10-AC");
            d.Pwd = "other";    // the first pass is refused
            cams.Start();
            List(new[] { d.Ip, d.Port.ToString(), "A", "A1D-500-V6.08.10-AC" });
            var file = Path.Combine(tmp, "A1D-500-V6.08.10-AC.upg");
            File.WriteAllText(file, "fw");
            var two = Task.Run(() => Update.NeedUpg2Times(new Upgrade { Ip = IPAddress.Parse(d.Ip), Port = d.Port, File = file, Cmd = "FIRMWARE" }));
            Assert.True(two.Wait(20000), "waited for a reboot that was not coming");
            Assert.True(two.Result);
            Assert.Equal((int)CReturn.DEVICE_UPG_FAIL, Code(d.Ip));
        }

        [Fact]
        public void UpgradeOfADeviceWithoutFullFirmwareVersionIsNotSupportedOrOfAnotherModel()
        {
            var ip = NET + 32;
            List(new[] { ip, "80", "A", "" });
            try
            {
                G.CanIspUpgItem = "ISP Image";    // a chosen device takes ISP images: the newest firmware of each is checked first
                CForm.Update = new Form();
                Upgrade.Go(new Upgrade { File = string.Empty, Folder = tmp, Auto = true });
                Until(() => Code(ip) == (int)CReturn.NOT_SUPPORT, 10);
                G.CanIspUpgItem = string.Empty;
                var file = Path.Combine(tmp, "A1D-500-V6.11.40-AC.upg");
                File.WriteAllText(file, "fw");
                CForm.Update = new Form();
                Upgrade.Go(new Upgrade { File = file });
                Until(() => Code(ip) == (int)CReturn.FILE_MODEL_DIFF, 10);
            }
            finally { G.CanIspUpgItem = string.Empty; }
        }

        [Fact]
        public void IspImageIsOfferedWhenASlowDeviceTakesThem()
        {
            var d = cams.Add(NET + 33, port, "ISP_GENERATION='C2'");
            d.Brand = "Slow";    // answers after 1.5 s
            cams.Start();
            List(new[] { d.Ip, d.Port.ToString(), "A", d["FIRMWARE_VERSION"] });
            G.CanIspUpgItem = string.Empty;
            try
            {
                Upgrade.CanUpgType();
                Assert.Equal("ISP Image", G.CanIspUpgItem);
            }
            finally { G.CanIspUpgItem = string.Empty; }
        }

        [Fact]
        public void DownloadCenterAsksOnceAndReportsADroppedDownload()
        {
            var d = cams.Add(NET + 34, port, "NEW_FIRMWARE=A1D-500-V6.11.40-AC");
            d.Brand = "Drops";
            cams.Start();
            List(new[] { d.Ip, d.Port.ToString(), "05", d["FIRMWARE_VERSION"] });
            CForm.Update = new Form();
            newFirmwareChecks = 0;
            Upgrade.GoDownloadCenter();
            Until(() => Code(d.Ip) == (int)CReturn.DOWNLOAD_CENTER_DOWNLOAD_FAIL, 15);
            Assert.Equal(1, newFirmwareChecks);
        }

        [Fact]
        public void FirmwareConfirmWithoutPathStaysOnTheChoice()
        {
            List();
            ProgramDir.OnSta(() =>
            {
                using (var f = new FirmwareUpdate())
                {
                    f.Show();
                    var confirm = typeof(FirmwareUpdate).GetMethod("Confirm_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (var choice in new[] { "radioButton_ManualSelect", "radioButton_AutoSelect" })
                    {
                        C<RadioButton>(f, choice).Checked = true;
                        C<TextBox>(f, "textBox1").Text = "";
                        confirm.Invoke(f, new object[] { null, EventArgs.Empty });
                        Assert.True(C<TableLayoutPanel>(f, "tableLayoutPanel1").Visible);    // not the waiting view
                    }
                }
            });
        }

        [Fact]
        public void SaveRebootReportsDevicesThatFailAndCloses()
        {
            var acti = cams.Add(NET + 35, port);    // not the ISAPI answer a Hikvision device gives
            cams.Start();
            List(new[] { acti.Ip, acti.Port.ToString(), "Hikvision", "" }, new[] { NET + 36, port.ToString(), "UniView_IPC", "" });   // nothing at .36
            ProgramDir.OnSta(() =>
            {
                var f = new SaveReboot();
                CForm.SaveReboot = f;
                f.Show();
                Click(CPictureBox.SaveRebootConfirm);
                Assert.Equal(CText.IDS_PP_WAITING, C<Label>(f, "label1").Text);
                Until(() => f.IsDisposed, 30);
            });
            Assert.Equal(34, Code(acti.Ip));
            Assert.Equal(34, Code(NET + 36));
        }

        [Fact]
        public void TroubleShootingReportsAnUnreachableDeviceAndAFolderItCannotWrite()
        {
            var a = cams.Add(NET + 37, port, "PLATFORM=AB");
            cams.Start();
            foreach (var folder in new[] { tmp, Path.Combine(tmp, "gone") })
            {
                List(new[] { a.Ip, a.Port.ToString(), "AB", "" }, new[] { NET + 38, port.ToString(), "AB", "" });   // nothing at .38
                ProgramDir.OnSta(() =>
                {
                    var f = new TroubleShooting();
                    CForm.DeBug = f;
                    f.Show();
                    C<TextBox>(f, "tbb_FolderPath").Text = folder;
                    Click(CPictureBox.DeBugConfirm);
                    Until(() => f.IsDisposed, 30);
                });
                Assert.Equal(5, Code(NET + 38));
            }
            Assert.Equal(21, Code(a.Ip));    // could not write in the folder that is gone
            Assert.Equal(2, Directory.GetFiles(tmp).Length);    // the reachable device's SR_ and BM_ only
        }

        [Fact]
        public void ChangeIpReportsABusyUniviewDevice()
        {
            var d = cams.Add(NET + 39, port);
            d.Brand = "Busy";
            cams.Start();
            List(new[] { d.Ip, d.Port.ToString(), "UniView_IPC", "" });
            CForm.ChangeIp = new Form();
            Default.ConnectType = 0;
            IP_Utility.Function.ChangeIp.Run1();
            Until(() => Code(d.Ip) == 5, 15);
        }
    }
}
