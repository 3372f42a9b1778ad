using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;
using IP_Utility.XForm;

namespace IP_Utility.Design
{
    static class DoEvent
    {
        //語言清單的順序 (同 Language.cs)
        static readonly string[] Cultures = { "cs-CZ", "nl-NL", "en-US", "fr-FR", "hu-HU", "it-IT", "ja-JP", "pl-PL", "ro-RO", "ru-RU", "es-ES", "zh-CN", "zh-TW" };

        //圖片按鈕的文字 (CPictureBox 名稱 -> CText)
        static readonly Dictionary<string, Func<string>> Caption = new Dictionary<string, Func<string>>
        {
            { "Add", () => CText.IDC_BT_ADD },
            { "Remove", () => CText.IDC_BT_REMOVE },
            { "MScanAdd", () => CText.IDC_BT_ADD },
            { "MScanGo", () => CText.NEW_XSCAN_GO },
            { "MScanStop", () => CText.NEW_XSCAN_STOP },
            { "XUrlAdd", () => CText.IDC_BT_ADD },
            { "ConfigResetCancel", () => CText.IDCANCEL },
            { "SaveRebootCancel", () => CText.IDCANCEL },
            { "ActiveDeviceCancel", () => CText.IDCANCEL },
            { "SaveRebootConfirm", () => CText.IDOK },
            { "MBox", () => CText.IDOK },
            { "ConfigGetSelect", () => CText.IDC_BT_UPG_BROWSE },
            { "ConfigSetSelect", () => CText.IDC_BT_UPG_BROWSE },
            { "UpdateSelect", () => CText.IDC_BT_UPG_BROWSE },
            { "DeBugSelect", () => CText.IDC_BT_UPG_BROWSE },
        };

        static PictureBox Pressed;

        const TextFormatFlags Center = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;

        public class Pbox
        {
            public PaintEventArgs E { get; set; }
            public PictureBox C { get; set; }
            public Color Color { get; set; }
            public Color Color2 { get; set; }
            public string Text { get; set; }
            public bool Click { get; set; }
            public bool MouseIn { get; set; }
        }

        public static CultureInfo IdexToCultureInfo(int index)
        {
            return new CultureInfo(index >= 0 && index < Cultures.Length ? Cultures[index] : "en-US");
        }

        //畫頁籤圖片上的文字: 點選或滑鼠移入用 Color2
        public static void ReDrawPbString(Pbox p)
        {
            TextRenderer.DrawText(p.E.Graphics, p.Text, p.C.Font, p.C.ClientRectangle, p.Click || p.MouseIn ? p.Color2 : p.Color, Center);
        }

        //CPictureBox 的欄位名稱 (CStatus 有同名的狀態)
        static string PicName(object sender)
        {
            var f = typeof(CPictureBox).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.GetValue(null) == sender);
            return f == null ? null : f.Name;
        }

        static void SetStatus(object sender, bool value)
        {
            var name = PicName(sender);
            var f = name == null ? null : typeof(CStatus).GetField(name);
            if (f != null) f.SetValue(null, value);
            ((Control)sender).Refresh();
        }

        public static void PictureBoxPaint(object sender, PaintEventArgs e)
        {
            var p = sender as PictureBox;
            if (p == null) return;
            var name = PicName(p);
            var f = name == null ? null : typeof(CStatus).GetField(name);
            var rect = p.ClientRectangle;
            if (f != null && (bool)f.GetValue(null))
            {
                using (var b = new SolidBrush(p == Pressed ? Color.FromArgb(60, Color.Black) : Color.FromArgb(50, Color.White)))
                    e.Graphics.FillRectangle(b, rect);
                if (p == Pressed) rect.Offset(1, 1);
            }
            Func<string> text;
            TextRenderer.DrawText(e.Graphics, name != null && Caption.TryGetValue(name, out text) ? text() : CText.IDC_BT_APPLY, p.Font, rect, CColor.HeaderTextColor, Center);
        }

        public static void PictureBoxMouseEnter(object sender, EventArgs e)
        {
            SetStatus(sender, true);
        }

        public static void PictureBoxMouseLeave(object sender, EventArgs e)
        {
            Pressed = null;
            SetStatus(sender, false);
        }

        public static void PictureBoxMouseDown(object sender, MouseEventArgs e)
        {
            Pressed = sender as PictureBox;
            ((Control)sender).Refresh();
        }

        public static void PictureBoxMouseUp(object sender, MouseEventArgs e)
        {
            Pressed = null;
            ((Control)sender).Refresh();
        }

        //表頭: 藍底白字
        public static void DViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex < 0) return;
            using (var b = new SolidBrush(CColor.GyBule)) e.Graphics.FillRectangle(b, e.CellBounds);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, e.CellBounds, CColor.HeaderTextColor, Center);
            e.Handled = true;
        }

        //點選勾選圖片: 切換 DEVICE_SELECT
        public static void DViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (dgv == CDataGridView.XUrl && dgv.Columns[e.ColumnIndex].Name == "URL_FILE") Function.SettingURLCommand.UpdateFile(e.RowIndex);
            if (dgv == CDataGridView.XUrl && dgv.Columns[e.ColumnIndex].Name == "URL_REMOVE")
            {
                Function.SettingURLCommand.UrlDelete(e.RowIndex);
                dgv.Rows.RemoveAt(e.RowIndex);
            }
            if (dgv == CDataGridView.XScan && dgv.Columns[e.ColumnIndex].Name == XScan.XScanVCol.Remove)
            {
                //XScan 移除範圍: 列, 設定檔, 重編順位, 視窗大小
                var zone = dgv.Rows[e.RowIndex];
                LoadSave.XScanZoneDelete(new XScan.XScanRow { IpStart = (string)zone.Cells[XScan.XScanVCol.IpStart].Value,
                    IpEnd = (string)zone.Cells[XScan.XScanVCol.IpEnd].Value, Port = (int)zone.Cells[XScan.XScanVCol.Port].Value });
                dgv.Rows.RemoveAt(e.RowIndex);
                foreach (DataGridViewRow r in dgv.Rows) r.Cells[XScan.XScanVCol.No].Value = r.Index + 1;
                XScan.NewSize();
                return;
            }
            if (dgv.Columns[e.ColumnIndex].Name != VCol.SPic) return;
            var row = dgv.Rows[e.RowIndex];
            var check = !((bool?)row.Cells[VCol.Select].Value ?? false);
            row.Cells[VCol.Select].Value = check;
            row.Cells[VCol.SPic].Value = check ? Resources.Check : Resources.UnCheck;
            dgv.EndEdit();
        }

        //圖片、按鈕欄位顯示手形游標
        public static void DViewMouseMove(object sender, MouseEventArgs e)
        {
            var dgv = (DataGridView)sender;
            var hit = dgv.HitTest(e.X, e.Y);
            var hand = hit.RowIndex >= 0 && hit.ColumnIndex >= 0 &&
                       (dgv.Columns[hit.ColumnIndex] is DataGridViewImageColumn || dgv.Columns[hit.ColumnIndex] is DataGridViewButtonColumn);
            dgv.Cursor = hand ? Cursors.Hand : Cursors.Default;
        }

        public static void DViewMouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Default;
        }

        //輸入滿了跳到下一格
        public static void AutoTab(object sender, EventArgs e)
        {
            var t = (TextBox)sender;
            if (t.MaxLength > 0 && t.TextLength >= t.MaxLength && t.Parent != null)
                t.Parent.SelectNextControl(t, true, true, true, false);
        }

        //只能輸入數字
        public static void DigitFilter(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }
    }
}
