using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.Design
{
    static class DoDraw
    {
        //表頭的全選勾選框 (名稱 View/XScan/XUrl 對應同名的表格與 HeaderCheck)
        public static void AddHeaderCheckBox(PictureBox box)
        {
            var dgv = Grid(box.Name);
            if (dgv == null) return;
            dgv.Controls.Add(box);
            box.Click -= HeaderClick;
            box.Click += HeaderClick;
            dgv.Layout += PlaceHeader;
            dgv.ColumnWidthChanged += PlaceHeader;
            dgv.Scroll += PlaceHeader;
            dgv.HandleDestroyed += (s, e) => { if (!dgv.RecreatingHandle) dgv.Controls.Remove(box); };   //視窗關閉時不連同靜態的勾選框一起釋放
            PlaceHeader(dgv, EventArgs.Empty);
        }

        static DataGridView Grid(string name)
        {
            switch (name)
            {
                case "XScan": return CDataGridView.XScan;
                case "XUrl": return CDataGridView.XUrl;
                default: return CDataGridView.View;
            }
        }

        static void PlaceHeader(object sender, EventArgs e)
        {
            var dgv = (DataGridView)sender;
            var box = dgv.Controls.OfType<PictureBox>().FirstOrDefault();
            var col = dgv.Columns[VCol.SPic];
            if (box == null || col == null) return;
            var r = dgv.GetCellDisplayRectangle(col.Index, -1, true);
            box.Visible = r.Width >= box.Width;
            box.Location = new Point(r.X + (r.Width - box.Width) / 2, r.Y + (r.Height - box.Height) / 2);
        }

        static void HeaderClick(object sender, EventArgs e)
        {
            var box = (PictureBox)sender;
            var f = typeof(HeaderCheck).GetField(box.Name);
            var check = !(bool)f.GetValue(null);
            f.SetValue(null, check);
            box.Image = check ? Resources.Check : Resources.UnCheck;

            var dgv = Grid(box.Name);
            dgv.EndEdit();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.Cells[VCol.Select].Value = check;
                row.Cells[VCol.SPic].Value = check ? Resources.Check : Resources.UnCheck;
            }
            dgv.EndEdit();
        }

        //顯示全部列所需的高度
        public static int DgvHeight(DataGridView dgv)
        {
            return dgv.ColumnHeadersHeight + dgv.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Sum(r => r.Height) + 2;
        }

        //flag: 兩個呼叫端都給 true
        public static void ChangSize(Panel panel, int height, bool flag)
        {
            panel.Height = height;
        }

        //主頁列數變動後: 重算表格高度, 重放表頭勾選框, 設備數
        public static void RePageLoction()
        {
            Function.Data.DCount(CDataGridView.View.Rows.Count);
            CDataGridView.Height = DgvHeight(CDataGridView.View);
            PlaceHeader(CDataGridView.View, EventArgs.Empty);
        }
    }
}
