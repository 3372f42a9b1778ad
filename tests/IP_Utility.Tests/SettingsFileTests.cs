using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using Xunit;

namespace IP_Utility.Tests
{
    // What the settings file beside the program holds for the jobs: the XScan zones. The file is restored afterwards.
    public class SettingsFileTests : ProgramDir
    {
        [Fact]
        public void XScanZonesAreKeptRemovedAndBackOnceAtTheNextOpen()
        {
            OnSta(() =>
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
                Assert.Single(XElement.Load(Path(G.SettingName)).Element("XSCAN").Elements());
            });
        }
    }
}
