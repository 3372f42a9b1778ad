using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using Xunit;

namespace IP_Utility.Tests
{
    // The main window's device list, driven through FormMain against the stand-in camera on this test's 127.R.S.x:
    // the search at start and on Refresh, adding and removing by IP, the range scan, and the rules of the list.
    public class DeviceListTests : ProgramDir
    {
        static DataGridViewRow[] Rows => CDataGridView.View.Rows.Cast<DataGridViewRow>().ToArray();

        static DataGridViewRow Row(string ip) => Rows.FirstOrDefault(r => (string)r.Cells[VCol.Ip].Value == ip);

        static string[] Ips => Rows.Select(r => (string)r.Cells[VCol.Ip].Value).OrderBy(ip => ip).ToArray();

        Cameras StandIn(params int[] devices)
        {
            var cams = new Cameras(Net + "1", SearchPort) { RebootSeconds = 0.5 };
            foreach (var n in devices) cams.Add(Net + n, 8080);
            cams.Start();
            return cams;
        }

        static FormMain Start(string pwd)
        {
            var f = new FormMain();
            CTextBox.Pwd.Text = pwd;
            f.Show();   //Load: the search
            return f;
        }

        static void AddRemoveIp(string ip, int port)
        {
            var o = ip.Split('.');
            CTextBox.Ip1.Text = o[0]; CTextBox.Ip2.Text = o[1]; CTextBox.Ip3.Text = o[2]; CTextBox.Ip4.Text = o[3];
            CTextBox.Port.Text = port.ToString();
        }

        [Fact]
        public void StartAndRefreshListTheStandInDevices()
        {
            var brands = new[] { "ACTi", "Hikvision", "Uniview", "ENR", "Android", "Nexcom", "DynaColor" };
            using (var cams = new Cameras(Net + "1", SearchPort) { RebootSeconds = 0.5 })
            using (var sdk = new Cameras(Net + "1", SearchPort + 10))     //the SADP SDK's target only
            {
                for (int i = 0; i < brands.Length; i++) cams.Add(Net + (i + 2), 8080, "BRAND=" + brands[i]);
                var ports = new[] { "onvif", "sadp", "nexcom", "dynacolor" };     //the settings' probe ports after the own brand's
                for (int i = 0; i < ports.Length; i++) cams.Ports[ports[i]] = SearchPort + 1 + i;
                cams.Start();
                sdk.Ports["sadp"] = SearchPort + 5;
                sdk.Add(Net + "20", 8080, "BRAND=Hikvision");
                sdk.Start();
                OnSta(() =>
                {
                    using (var f = Start(cams.Devices[0].Pwd))
                    {
                        Func<string, object> platform = ip => Row(ip)?.Cells[VCol.Platform].Value;
                        Assert.True(Until(() => Ips.Length == 8));
                        Assert.Equal(new object[] { "02", "Hikvision", "UniView_IPC", "Android", "Nexcom", "DynaColor", "Hikvision" },
                            new[] { 2, 3, 4, 6, 7, 8, 20 }.Select(n => platform(Net + n)));
                        Assert.Contains(platform(Net + "5"), G.NoAdvInfo);     //an ENR platform
                        Assert.Equal(cams.Devices[0]["MAC_ADDRESS"], Row(Net + "2").Cells[VCol.Mac].Value);
                        Assert.EndsWith(" 8", CLabel.DeviceTotal.Text);
                        // the advanced information of the own brand, read from the device
                        Assert.True(Until(() => Row(Net + "2").Cells[VCol.APic].ToolTipText.Contains("Lobby")));

                        // one device gone, one new: Refresh empties the list and searches again
                        cams.Devices[0].Stop();
                        cams.Devices.RemoveAt(0);
                        cams.Add(Net + "9", 8080).Start();
                        CButon.Reset.PerformClick();
                        Assert.True(Until(() => Ips.Length == 8 && Row(Net + "9") != null));
                        Assert.Null(Row(Net + "2"));
                    }
                });
            }
        }

        [Fact]
        public void DeviceAddedByIpAndRemovedLastsOverARestart()
        {
            using (var cams = new Cameras(Net + "1", SearchPort + 10))     //answers no search: found by its IP only
            {
                var d = cams.Add(Net + "9", 8081);
                var e = cams.Add(Net + "10", 8081);     //added right after it
                cams.Start();
                OnSta(() =>
                {
                    using (var f = Start(d.Pwd))
                    {
                        WaitBoxClosed(() =>
                        {
                            AddRemoveIp(d.Ip, d.Port);
                            Click(CPictureBox.Add);
                            AddRemoveIp(e.Ip, e.Port);
                            Click(CPictureBox.Add);
                        });
                        Assert.True(Until(() => Row(d.Ip) != null && Row(e.Ip) != null));
                        Assert.Equal(d["MAC_ADDRESS"], Row(d.Ip).Cells[VCol.Mac].Value);
                        Assert.Equal(31, Row(d.Ip).Cells[VCol.Code].Value);
                        Assert.True(Until(() => !Application.OpenForms.OfType<SimpleWait>().Any()), "a wait box left open");
                        Click(CPictureBox.Remove);
                    }
                    G.ListManualDevice = null;      //as in a new process; no password yet: listed, the account refused
                    using (var f = Start(""))
                    {
                        Assert.True(Until(() => Row(d.Ip) != null));
                        Assert.Equal(6, Row(d.Ip).Cells[VCol.Code].Value);
                        AddRemoveIp(d.Ip, d.Port);
                        Click(CPictureBox.Remove);
                        Assert.Null(Row(d.Ip));
                        Assert.EndsWith(" 0", CLabel.DeviceTotal.Text);
                    }
                    G.ListManualDevice = null;
                    using (var f = Start(d.Pwd))
                    {
                        Assert.False(Until(() => Row(d.Ip) != null, 1500));
                    }
                });
                Assert.Empty(File.ReadAllLines(Path(G.MDeviceName)));
            }
        }

        [Fact]
        public void AddByIpWithTheTimeoutBoxEmptyClosesItsWaitBox()
        {
            OnSta(() =>
            {
                using (var f = Start(""))
                {
                    AddRemoveIp(Net + "9", FreePort());
                    CTextBox.TimeOut.Text = "";
                    WaitBoxClosed(() => Click(CPictureBox.Add), 5000);
                    Assert.True(CForm.SimpleWait.IsDisposed, "the wait box left open");
                }
            });
        }

        [Fact]
        public void DeviceAddedWhileAnotherJobReloadsItsDevicesIsSaved()
        {
            Task.Run(() => G.OnLoadManualDevice = true).Wait();     //an auto reload (GetDeviceForAuto) under way in another job
            try
            {
                var o = new RowViewFormat { Ip = Net + "9", Port = 8080, Mac = "", Code = 31 };
                typeof(MDevice).GetMethod("ShowDeviceInformation", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { o });
                Assert.Contains(LoadSave.ManualDeviceList(), m => m.Ip.ToString() == Net + "9");
            }
            finally { G.OnLoadManualDevice = false; }
        }

        [Fact]
        public void RangeScanFindsTheDevicesOfTheRange()
        {
            using (var cams = new Cameras(Net + "1", SearchPort + 10))     //answers no search
            {
                cams.Add(Net + "3", 8082);
                cams.Add(Net + "7", 8082);
                cams.Add(Net + "12", 8082);     //out of the range
                cams.Start();
                OnSta(() =>
                {
                    using (var f = Start(cams.Devices[0].Pwd))
                    {
                        CButon.OpenXScan.PerformClick();
                        var x = (XScan)CForm.XScan;
                        CTextBox.SIp1.Text = "127"; CTextBox.SIp2.Text = Net.Split('.')[1]; CTextBox.SIp3.Text = Net.Split('.')[2]; CTextBox.SIp4.Text = "1";
                        CTextBox.EIp1.Text = "127"; CTextBox.EIp2.Text = Net.Split('.')[1]; CTextBox.EIp3.Text = Net.Split('.')[2]; CTextBox.EIp4.Text = "10";
                        CTextBox.SPort.Text = "8082";
                        Click(CPictureBox.MScanAdd);
                        Assert.Equal(10, CDataGridView.XScan.Rows[0].Cells[XScan.XScanVCol.Qty].Value);
                        Click(CPictureBox.MScanGo);
                        Assert.True(Until(() => Ips.Length == 2, 20000));
                        Assert.Equal(new[] { Net + "3", Net + "7" }, Ips);
                        x.Close();
                    }
                });
            }
        }

        [Fact]
        public void RangeScanCountsAcrossOctetsAndGoesWithTheTimeoutBoxEmpty()
        {
            OnSta(() =>
            {
                using (var x = new XScan())
                {
                    x.Show();
                    CTextBox.SIp1.Text = "127"; CTextBox.SIp2.Text = "0"; CTextBox.SIp3.Text = "1"; CTextBox.SIp4.Text = "250";
                    CTextBox.EIp1.Text = "127"; CTextBox.EIp2.Text = "0"; CTextBox.EIp3.Text = "2"; CTextBox.EIp4.Text = "5";
                    CTextBox.SPort.Text = "80";
                    Click(CPictureBox.MScanAdd);
                    Assert.Equal(12, CDataGridView.XScan.Rows[0].Cells[XScan.XScanVCol.Qty].Value);

                    CDataGridView.XScan.Rows[0].Cells[XScan.XScanVCol.Select].Value = false;
                    x.Controls.Find("textBox_timeout", true)[0].Text = "";
                    typeof(XScan).GetMethod("RunRankMain", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, null);
                    Assert.True(CPictureBox.MScanGo.Visible);
                    x.Close();
                }
            });
        }

        [Fact]
        public void RangeScanPingsEachRowsOwnAddressesAndTakesAFailedPing()
        {
            var port = FreePort();
            Action<string, string> rank = (a, z) => typeof(XScan).GetMethod("RankPing", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new XScan.XScanRow { IpStart = Net + a, IpEnd = Net + z, Port = port, Qty = 1 } });
            OnSta(() => { rank("2", "3"); rank("5", "5"); });
            Assert.Equal(new[] { Net + "5" }, (System.Collections.Generic.IEnumerable<string>)typeof(XScan).GetField("IpsLevel1", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

            // a ping that ends in an error has no reply
            var args = typeof(PingCompletedEventArgs).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0].GetParameters()
                .Select(p => p.ParameterType == typeof(Exception) ? new PingException("failed") : p.ParameterType == typeof(bool) ? (object)false
                    : p.ParameterType == typeof(object) ? new PingNeed { Ip = Net + "5", Port = port } : null).ToArray();
            var e = (PingCompletedEventArgs)typeof(PingCompletedEventArgs).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0].Invoke(args);
            typeof(XScan).GetMethod("PingCompleted", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, e });
        }

        [Fact]
        public void AnIpWrittenAnotherWayIsStillAConflict()
        {
            OnSta(() =>
            {
                using (var f = Start(""))
                {
                    Data.RowAdd(new RowViewFormat { Ip = Net + "05", Mac = "00:0F:7C:00:01:05", Platform = "00", Status = "", Code = 0 });
                    Data.RowAdd(new RowViewFormat { Ip = Net + "5", Mac = "00:0F:7C:00:02:05", Platform = "00", Status = "", Code = 0 });
                    Assert.Equal(new object[] { 0, 0x25 }, Rows.Select(r => r.Cells[VCol.Code].Value).OrderBy(c => c));
                }
            });
        }

        [Fact]
        public void TwoDevicesOnOneIpMarkTheSecondAsIpConflict()
        {
            using (var cams = StandIn(5))
            {
                cams.Add(Net + "5", 8081, "MAC_ADDRESS=00:0F:7C:00:01:05").Start();
                OnSta(() =>
                {
                    using (var f = Start(""))
                    {
                        Assert.True(Until(() => Rows.Length == 2));
                        Assert.Equal(new object[] { 0, 0x25 }, Rows.Select(r => r.Cells[VCol.Code].Value).OrderBy(c => c));
                        Assert.Contains(Rows, r => (string)r.Cells[VCol.Status].Value == CText.IDS_ST_IPCONFLICT);
                    }
                });
            }
        }
    }
}
