using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Parameter;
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
    }
}
