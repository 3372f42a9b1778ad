using System.Drawing;
using System.Windows.Forms;
using IP_Utility.Parameter;

namespace IP_Utility
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowButtons, flowAccount, flowAddRemove;
        private Button buttonReset, buttonSetting, buttonChangeIp, buttonUpdate, buttonConfigGet, buttonConfigSet, buttonConfigReset,
            buttonSaveReboot, buttonXScan, buttonTroubleShooting, buttonActive, buttonForgetPwd;
        private ComboBox comboBoxSearchType, comboBoxLanguage;
        private Label labelUser, labelPwd, labelPort, labelTimeOut, labelAddRemove, labelTotal;
        private TextBox textBoxUser, textBoxPwd, textBoxIp1, textBoxIp2, textBoxIp3, textBoxIp4, textBoxPort, textBoxTimeOut;
        private PictureBox pictureBoxAdd, pictureBoxRemove;
        private DataGridView dataGridView;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelect, menuUnselect, menuRemove;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private static Button NewButton(string name)
        {
            return new Button { Name = name, AutoSize = true, MinimumSize = new Size(90, 28), UseMnemonic = false, UseVisualStyleBackColor = true };
        }

        private static Label NewLabel(string name, string text = "")
        {
            return new Label { Name = name, Text = text, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 8, 3, 0) };
        }

        private static TextBox NewTextBox(string name, int width, string text = "", int maxLength = 32767)
        {
            return new TextBox { Name = name, Width = width, Text = text, MaxLength = maxLength };
        }

        private static PictureBox NewPicButton(string name)
        {
            return new PictureBox { Name = name, Image = Properties.Resources.Apply, Size = new Size(109, 26), SizeMode = PictureBoxSizeMode.StretchImage, Cursor = Cursors.Hand };
        }

        private static DataGridViewColumn NewColumn(DataGridViewColumn c, string name, int width, bool visible = true)
        {
            c.Name = name;
            c.HeaderText = "";
            c.Width = width;
            c.Visible = visible;
            c.ReadOnly = true;
            c.SortMode = DataGridViewColumnSortMode.NotSortable;
            if (c is DataGridViewImageColumn) c.DefaultCellStyle.NullValue = null;
            return c;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            flowButtons = new FlowLayoutPanel();
            flowAccount = new FlowLayoutPanel();
            flowAddRemove = new FlowLayoutPanel();
            buttonReset = NewButton("buttonReset");
            buttonSetting = NewButton("buttonSetting");
            buttonChangeIp = NewButton("buttonChangeIp");
            buttonUpdate = NewButton("buttonUpdate");
            buttonConfigGet = NewButton("buttonConfigGet");
            buttonConfigSet = NewButton("buttonConfigSet");
            buttonConfigReset = NewButton("buttonConfigReset");
            buttonSaveReboot = NewButton("buttonSaveReboot");
            buttonXScan = NewButton("buttonXScan");
            buttonTroubleShooting = NewButton("buttonTroubleShooting");
            buttonActive = NewButton("buttonActive");
            buttonForgetPwd = NewButton("buttonForgetPwd");
            comboBoxSearchType = new ComboBox { Name = "comboBoxSearchType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, Margin = new Padding(12, 5, 3, 3) };
            comboBoxLanguage = new ComboBox { Name = "comboBoxLanguage", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, Margin = new Padding(3, 5, 3, 3) };
            labelUser = NewLabel("labelUser");
            labelPwd = NewLabel("labelPwd");
            labelPort = NewLabel("labelPort");
            labelTimeOut = NewLabel("labelTimeOut", "Timeout (s)");
            labelAddRemove = NewLabel("labelAddRemove");
            labelTotal = NewLabel("labelTotal");
            textBoxUser = NewTextBox("textBoxUser", 100, Default.CUser);
            textBoxPwd = NewTextBox("textBoxPwd", 100, Default.CPwd);
            textBoxPwd.UseSystemPasswordChar = true;
            textBoxIp1 = NewTextBox("textBoxIp1", 36, "", 3);
            textBoxIp2 = NewTextBox("textBoxIp2", 36, "", 3);
            textBoxIp3 = NewTextBox("textBoxIp3", 36, "", 3);
            textBoxIp4 = NewTextBox("textBoxIp4", 36, "", 3);
            textBoxPort = NewTextBox("textBoxPort", 50, "80", 5);
            textBoxTimeOut = NewTextBox("textBoxTimeOut", 36, "5", 3);
            pictureBoxAdd = NewPicButton("pictureBoxAdd");
            pictureBoxRemove = NewPicButton("pictureBoxRemove");
            dataGridView = new DataGridView();
            contextMenuStrip1 = new ContextMenuStrip(components);
            menuSelect = new ToolStripMenuItem { Name = "menuSelect" };
            menuUnselect = new ToolStripMenuItem { Name = "menuUnselect" };
            menuRemove = new ToolStripMenuItem { Name = "menuRemove" };
            ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // flowButtons: 上排按鈕, 搜尋類型, 語言
            // 
            flowButtons.AutoSize = true;
            flowButtons.Dock = DockStyle.Fill;
            flowButtons.Controls.AddRange(new Control[] { buttonReset, buttonSetting, buttonChangeIp, buttonUpdate, buttonConfigGet, buttonConfigSet, buttonConfigReset,
                buttonSaveReboot, buttonXScan, buttonTroubleShooting, buttonActive, buttonForgetPwd, comboBoxSearchType, comboBoxLanguage });
            comboBoxSearchType.Items.AddRange(new object[] { "IDS_UI_BASIC", "IDS_UI_ADVANCE" });
            comboBoxSearchType.SelectedIndex = 0;
            comboBoxLanguage.Items.AddRange(new object[] { Language.CsCz, Language.NlNl, Language.EnUs, Language.FrFr, Language.HuHu, Language.ItIt, Language.JaJp,
                Language.PlPl, Language.RoRo, Language.RuRu, Language.EsEs, Language.ZhCn, Language.ZhTw });
            // 
            // flowAccount: 帳號, 密碼, 逾時
            // 
            flowAccount.AutoSize = true;
            flowAccount.Dock = DockStyle.Fill;
            flowAccount.Controls.AddRange(new Control[] { labelUser, textBoxUser, labelPwd, textBoxPwd, labelTimeOut, textBoxTimeOut });
            // 
            // flowAddRemove: 手動新增/移除 IP
            // 
            flowAddRemove.AutoSize = true;
            flowAddRemove.Dock = DockStyle.Fill;
            flowAddRemove.Controls.AddRange(new Control[] { labelAddRemove, textBoxIp1, NewLabel("dot1", "."), textBoxIp2, NewLabel("dot2", "."), textBoxIp3, NewLabel("dot3", "."), textBoxIp4,
                labelPort, textBoxPort, pictureBoxAdd, pictureBoxRemove });
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { menuSelect, menuUnselect, menuRemove });
            // 
            // dataGridView: 設備列表 (欄位同 VCol)
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.BackgroundColor = SystemColors.Window;
            dataGridView.BorderStyle = BorderStyle.None;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.ColumnHeadersHeight = 28;
            dataGridView.ContextMenuStrip = contextMenuStrip1;
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowTemplate.Height = 24;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.Columns.AddRange(new[]
            {
                NewColumn(new DataGridViewCheckBoxColumn(), VCol.Select, 30, false),
                NewColumn(new DataGridViewImageColumn(), VCol.SPic, 30),
                NewColumn(new DataGridViewImageColumn(), VCol.APic, 30),
                NewColumn(new DataGridViewImageColumn(), VCol.MultiSelect, 30, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Name, 130),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Ip, 120),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Mac, 140),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Sn, 130),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Fw, 130),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Model, 110),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.MulticastIp, 120),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Status, 200),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Port, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.ServerPort, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Code, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Platform, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Real_Sn, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.Gateway, 60, false),
                NewColumn(new DataGridViewTextBoxColumn(), VCol.SubNetMask, 60, false),
            });
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(flowButtons, 0, 0);
            tableLayoutPanel1.Controls.Add(flowAccount, 0, 1);
            tableLayoutPanel1.Controls.Add(flowAddRemove, 0, 2);
            tableLayoutPanel1.Controls.Add(dataGridView, 0, 3);
            tableLayoutPanel1.Controls.Add(labelTotal, 0, 4);
            // 
            // FormMain
            // 
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1200, 640);
            Controls.Add(tableLayoutPanel1);
            Name = "FormMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "IP Utility";
            ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
