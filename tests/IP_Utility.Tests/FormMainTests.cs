using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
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
                    Data.RowAdd(new RowViewFormat { Ip = "127.0.0.11", Mac = "C4:2F:90:00:00:11", Platform = "Hikvision", Status = "", Code = 0x2d });
                    CComboBox.Language.SelectedIndex = zhTw;
                    chinese = CButon.Reset.Text;
                    Assert.Equal("未啟用", CDataGridView.View.Rows[0].Cells[VCol.Status].Value);     //an inactive device's status too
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
        public void CommandLineListeningEndsWithItsInput()
        {
            Exception error = null;
            EventHandler<UnobservedTaskExceptionEventArgs> unobserved = (s, e) => error = error ?? e.Exception.InnerException;
            var stdin = Console.In;
            TaskScheduler.UnobservedTaskException += unobserved;
            try
            {
                Console.SetIn(new StringReader("help\n"));
                CMD.Listen();
                Thread.Sleep(500);
                for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
                Assert.Null(error);
            }
            finally
            {
                TaskScheduler.UnobservedTaskException -= unobserved;
                Console.SetIn(stdin);
            }
        }

        [Fact]
        public void LogFileIsWrittenFromEmptyAndShowGoesOnAfterItsSave()
        {
            var dir = Directory.CreateDirectory(Path(Guid.NewGuid().ToString("N"))).FullName;
            var cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = dir;
                if (DateTime.Now.Second > 57) Thread.Sleep(3000);
                var file = string.Format("LOGFILE_{0:MM_dd_HHmm}.TXT", DateTime.Now);    //24 h: a morning's log is not an evening's
                File.WriteAllText(file, new string('x', 1000));     //an earlier log of that name
                SystemLog.Record();
                SystemLog.Show("Record", "logged");
                SystemLog.Save();
                SystemLog.Show("Saved", "on the console only");
                var log = File.ReadAllText(file);
                Assert.Contains("logged", log);
                Assert.DoesNotContain("x", log);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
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
