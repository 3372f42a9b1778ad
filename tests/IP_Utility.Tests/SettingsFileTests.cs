using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Camera;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using Xunit;

namespace IP_Utility.Tests
{
    // What the settings file beside the program holds for the jobs: the XScan zones, and the own-brand address
    // that the UDP IP change goes to (stand-in camera in-process on 127.0.7.x). The file is restored afterwards.
    public class SettingsFileTests : IDisposable
    {
        static readonly string SettingPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, G.SettingName);
        readonly byte[] saved = File.Exists(SettingPath) ? File.ReadAllBytes(SettingPath) : null;

        public SettingsFileTests()
        {
            File.Delete(SettingPath);
            G.SettingXml = null;
        }

        public void Dispose()
        {
            G.SettingXml = null;
            if (saved != null) File.WriteAllBytes(SettingPath, saved);
            else File.Delete(SettingPath);
        }


        [Fact]
        public void XScanZonesAreKeptRemovedAndBackOnceAtTheNextOpen()
        {
            ProgramDir.OnSta(() =>
            {
                using (var f = new XScan())
                {
                    f.Show();
                    XScan.AddRow(new XScan.XScanRow { IpStart = "127.0.7.1", IpEnd = "127.0.7.3", Port = 80, Qty = 3 });
                    XScan.AddRow(new XScan.XScanRow { IpStart = "127.0.7.5", IpEnd = "127.0.7.5", Port = 8080, Qty = 1 });
                    var grid = CDataGridView.XScan;
                    DoEvent.DViewCellClick(grid, new DataGridViewCellEventArgs(grid.Columns[XScan.XScanVCol.Remove].Index, 0));
                    f.Close();      //FormClosed: SaveXml
                }
                G.SettingXml = null;    //as at the next start
                using (var f = new XScan())
                {
                    f.Show();
                    var row = Assert.Single(CDataGridView.XScan.Rows.Cast<DataGridViewRow>());
                    Assert.Equal("127.0.7.5", row.Cells[XScan.XScanVCol.IpStart].Value);
                    Assert.Equal(8080, row.Cells[XScan.XScanVCol.Port].Value);
                    Assert.Equal(1, row.Cells[XScan.XScanVCol.No].Value);
                    f.Close();
                }
                //the loaded zone is not stored a second time
                Assert.Single(XElement.Load(SettingPath).Element("XSCAN").Elements());
            });
        }

        [Fact]
        public void IpChangeGoesByUdpToTheOwnBrandAddressOfTheSettingsFile()
        {
            int wanType = Default.WanType;
            string pwd = Default.CPwd;
            using (var cams = new Cameras("127.0.7.1", 16105) { RebootSeconds = 0.5 })
            {
                var d = cams.Add("127.0.7.2", 18180);
                cams.Start();
                G.SettingXml = XElement.Parse("<SETTING><SEARCH><PROBE Name='ZalvaRel' Ip='127.0.7.1' Port='16105'/></SEARCH></SETTING>");
                try
                {
                    Default.WanType = 2;
                    Default.CPwd = d.Pwd;
                    Assert.Equal(Code.UdpOkSend, UdpSend.SendIpChg(d["MAC_ADDRESS"], "127.0.7.3", "3"));
                    for (int i = 0; i < 100 && (d.Ip != "127.0.7.3" || d.Down); i++) Thread.Sleep(100);
                    Assert.Equal("127.0.7.3", d.Ip);
                    Assert.False(d.Down);
                }
                finally
                {
                    Default.WanType = wanType;
                    Default.CPwd = pwd;
                }
            }
        }
    }
}
