using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using IP_Utility.Function;
using IP_Utility.Parameter;
using Xunit;

// the program keeps its controls in static registries (CForm, CDataGridView...): tests must not run side by side
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IP_Utility.Tests
{
    // The main window under Mono WinForms; the files beside the program are restored afterwards.
    public class FormMainTests : ProgramDir
    {
        [Fact]
        public void LanguageChoiceChangesCaptionsAndIsBackAtNextStart()
        {
            const int zhTw = 12;   // Language.cs order
            string english = null, chinese = null;
            OnSta(() =>
            {
                using (var f = new FormMain())
                {
                    f.Show();
                    english = CButon.Reset.Text;
                    Assert.Equal(2, CComboBox.Language.SelectedIndex);
                    CComboBox.Language.SelectedIndex = zhTw;
                    chinese = CButon.Reset.Text;
                }
                using (var f = new FormMain())
                {
                    f.Show();   // the static header check box comes back with the new window
                    Assert.Equal(zhTw, CComboBox.Language.SelectedIndex);
                    Assert.Equal(chinese, CButon.Reset.Text);
                }
            });
            Assert.False(string.IsNullOrEmpty(english));
            Assert.NotEqual(english, chinese);
        }

        [Fact]
        public void HeaderCheckBoxChoosesAllRowsAndMenuActsOnSelectedRows()
        {
            OnSta(() =>
            {
                using (var f = new FormMain())
                {
                    f.Show();
                    foreach (var n in new[] { 11, 12 })
                        Data.RowAdd(new RowViewFormat { Ip = "127.0.0." + n, Mac = "00:0F:7C:00:00:" + n, Sn = "SN" + n, Name = "CAM" + n, Platform = "00", Status = "", Code = 0 });
                    var grid = CDataGridView.View;
                    Assert.Equal(2, grid.Rows.Count);

                    // header check box: all rows chosen, again: none
                    Click(CPictureBox.View);
                    Assert.Equal(2, Data.Select(VCol.Ip, true).Count);
                    Click(CPictureBox.View);
                    Assert.Empty(Data.Select(VCol.Ip, true));

                    // menu: choose the selected row, then remove it
                    Func<string, DataGridViewRow> row = ip => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[VCol.Ip].Value == ip);
                    grid.ClearSelection();
                    row("127.0.0.11").Selected = true;
                    G.M1.PerformClick();
                    Assert.Equal(new[] { "127.0.0.11" }, Data.Select(VCol.Ip, true));
                    G.M3.PerformClick();
                    Assert.Equal(new[] { "127.0.0.12" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[VCol.Ip].Value));
                    Assert.EndsWith("1", CLabel.DeviceTotal.Text);
                }
            });
        }
    }
}
