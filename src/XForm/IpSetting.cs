using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
    // 變更 IP 視窗 (CForm.ChangeIp), 由 ChangeIp.Run1/Run2/RunD2S 關閉
    public class IpSetting : Form
    {
        #region "Public variables"
        private const Int32 Smallui = 130;
        #endregion

        #region "Controls"
        private Label label1;
        private Label label_title;
        private Label label_line;
        private RadioButton radioButton_Dynamic;
        private RadioButton radioButton_Static;
        private RadioButton radioButton_Follow;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_connect;
        private Label label_ip;
        private Label label_mask;
        private Label label_gateway;
        private Label label_ssid;
        private Label label_ssidpwd;
        private ComboBox comboBox_connect;
        private TextBox textBox_ip;
        private TextBox textBox_mask;
        private TextBox textBox_gateway;
        private TextBox textBox_ssid;
        private TextBox textBox_ssidpwd;
        private PictureBox pictureBox1;
        private PictureBox ChangeIpConfirm;
        private IContainer components = null;
        #endregion

        #region "Constructor"
        public IpSetting()
        {
            InitializeComponent();
            Set();
            SetText();
            SetEvent();
        }
        #endregion

        #region "Control plus"
        private void Confirm_Click(Object sender, EventArgs e)
        {
            if (radioButton_Static.Checked)
            {
                IPAddress ip, mask, gw;
                if (!IPAddress.TryParse(textBox_ip.Text, out ip) || !IPAddress.TryParse(textBox_mask.Text, out mask)
                    || !IPAddress.TryParse(textBox_gateway.Text, out gw)) return;
                var m = mask.GetAddressBytes();
                var a = ip.GetAddressBytes();
                var b = gw.GetAddressBytes();
                for (var i = 0; i < 4; i++)
                {
                    if ((a[i] & m[i]) == (b[i] & m[i])) continue;
                    var mbox = new SimpleMBox(this);
                    CLabel.MBox.Text = CText.NEW_IS_NOT_SAME_SUBNET;
                    mbox.ShowDialog();
                    return;
                }
                Default.WanIp = ip.ToString();
                Default.Mask = mask.ToString();
                Default.Getway = gw.ToString();
            }
            Default.WanType = radioButton_Dynamic.Checked ? 1 : 2;   //1 DHCP, 2 固定 IP
            Default.ConnectType = comboBox_connect.SelectedIndex;     //0 有線, 1 Wi-Fi
            Default.SSID = textBox_ssid.Text;
            Default.SSIDPwd = textBox_ssidpwd.Text;

            label1.Visible = true;
            pictureBox1.Visible = true;
            radioButton_Dynamic.Visible = false;
            radioButton_Static.Visible = false;
            radioButton_Follow.Visible = false;
            tableLayoutPanel1.Visible = false;
            ChangeIpConfirm.Visible = false;
            Size = new Size(Width, Smallui);

            if (radioButton_Dynamic.Checked) ChangeIp.Run1();
            else if (radioButton_Static.Checked) ChangeIp.Run2();
            else ChangeIp.RunD2S();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            textBox_ip.Enabled = textBox_mask.Enabled = textBox_gateway.Enabled = radioButton_Static.Checked;
        }

        private void comboBox_connect_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBox_ssid.Enabled = textBox_ssidpwd.Enabled = comboBox_connect.SelectedIndex == 1;
        }

        private void IpSetting_FormClosed(Object sender, FormClosedEventArgs e)
        {
            G.StopStop = true;
        }
        #endregion

        #region "Setup"
        private void Set()
        {
            Icon = Resources.IP_Utility;
            label_title.ForeColor = CColor.GyBule;
            label_line.BackColor = CColor.GyBule;
            G.StopStop = false;
            textBox_ip.Text = Default.WanIp;
            textBox_mask.Text = Default.Mask;
            textBox_gateway.Text = Default.Getway;
            textBox_ssid.Text = Default.SSID;
            textBox_ssidpwd.Text = Default.SSIDPwd;
            comboBox_connect.SelectedIndex = Default.ConnectType == 1 ? 1 : 0;
            if (Default.WanType == 2) radioButton_Static.Checked = true; else radioButton_Dynamic.Checked = true;
            radioButton_CheckedChanged(null, null);
            comboBox_connect_SelectedIndexChanged(null, null);
        }

        private void SetText()
        {
            label_title.Text = CText.IDC_BT_IP_SET;
            label1.Text = CText.IDS_PP_WAITING;
            radioButton_Dynamic.Text = CText.IDC_RA_DYNAMIC;
            radioButton_Static.Text = CText.IDC_RA_STATIC;
            radioButton_Follow.Text = CText.NEW_CHANGE_IP_FOLLOW_DHCP;
            label_ip.Text = CText.IDS_UI_IP_STARTIP;
            label_mask.Text = CText.IDS_UI_IP_MASK;
            label_gateway.Text = CText.IDS_UI_IP_GATEWAY;
            label_ssidpwd.Text = CText.IDS_UI_PASSWORD;
        }

        private void SetEvent()
        {
            CPictureBox.ChangeIpConfirm = ChangeIpConfirm;
            CPictureBox.ChangeIpConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ChangeIpConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ChangeIpConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ChangeIpConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ChangeIpConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
        }
        #endregion

        #region "Designer"
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label RowLabel(string name, string text)
        {
            return new Label
            {
                BackColor = Color.Silver,
                Dock = DockStyle.Fill,
                Margin = new Padding(0),
                Name = name,
                Text = text,
                TextAlign = ContentAlignment.MiddleRight
            };
        }

        private static TextBox RowTextBox(string name)
        {
            return new TextBox
            {
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("微軟正黑體", 11.25f),
                Margin = new Padding(2),
                Name = name,
                Size = new Size(300, 27)
            };
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            label_title = new Label();
            label_line = new Label();
            radioButton_Dynamic = new RadioButton();
            radioButton_Static = new RadioButton();
            radioButton_Follow = new RadioButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            label_connect = RowLabel("label_connect", "LAN / Wi-Fi");
            label_ip = RowLabel("label_ip", "起始 IP");
            label_mask = RowLabel("label_mask", "子網路遮罩");
            label_gateway = RowLabel("label_gateway", "閘道");
            label_ssid = RowLabel("label_ssid", "SSID");
            label_ssidpwd = RowLabel("label_ssidpwd", "密碼");
            comboBox_connect = new ComboBox();
            textBox_ip = RowTextBox("textBox_ip");
            textBox_mask = RowTextBox("textBox_mask");
            textBox_gateway = RowTextBox("textBox_gateway");
            textBox_ssid = RowTextBox("textBox_ssid");
            textBox_ssidpwd = RowTextBox("textBox_ssidpwd");
            pictureBox1 = new PictureBox();
            ChangeIpConfirm = new PictureBox();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)ChangeIpConfirm).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(9, 38);
            label1.Name = "label1";
            label1.Size = new Size(563, 18);
            label1.TabIndex = 39;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("微軟正黑體", 15.75f);
            label_title.ImeMode = ImeMode.NoControl;
            label_title.Location = new Point(12, 9);
            label_title.Name = "label_title";
            label_title.Size = new Size(159, 27);
            label_title.TabIndex = 37;
            label_title.Text = "裝置IP設定";
            // 
            // label_line
            // 
            label_line.BackColor = Color.SteelBlue;
            label_line.ImeMode = ImeMode.NoControl;
            label_line.Location = new Point(54, 28);
            label_line.Name = "label_line";
            label_line.Size = new Size(530, 2);
            label_line.TabIndex = 38;
            // 
            // radioButton_Dynamic
            // 
            radioButton_Dynamic.AutoSize = true;
            radioButton_Dynamic.Location = new Point(17, 45);
            radioButton_Dynamic.Name = "radioButton_Dynamic";
            radioButton_Dynamic.TabIndex = 1;
            radioButton_Dynamic.Text = "DHCP";
            radioButton_Dynamic.CheckedChanged += radioButton_CheckedChanged;
            // 
            // radioButton_Static
            // 
            radioButton_Static.AutoSize = true;
            radioButton_Static.Location = new Point(17, 72);
            radioButton_Static.Name = "radioButton_Static";
            radioButton_Static.TabIndex = 2;
            radioButton_Static.Text = "Static IP";
            radioButton_Static.CheckedChanged += radioButton_CheckedChanged;
            // 
            // radioButton_Follow
            // 
            radioButton_Follow.AutoSize = true;
            radioButton_Follow.Location = new Point(17, 99);
            radioButton_Follow.Name = "radioButton_Follow";
            radioButton_Follow.TabIndex = 3;
            radioButton_Follow.Text = "Keep the DHCP address as static IP";
            radioButton_Follow.CheckedChanged += radioButton_CheckedChanged;
            // 
            // comboBox_connect
            // 
            comboBox_connect.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_connect.Items.AddRange(new object[] { "LAN", "Wi-Fi" });
            comboBox_connect.Margin = new Padding(2);
            comboBox_connect.Name = "comboBox_connect";
            comboBox_connect.Size = new Size(300, 24);
            comboBox_connect.SelectedIndexChanged += comboBox_connect_SelectedIndexChanged;
            // 
            // textBox_ssidpwd
            // 
            textBox_ssidpwd.PasswordChar = '*';
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 311f));
            tableLayoutPanel1.Controls.Add(label_connect, 0, 0);
            tableLayoutPanel1.Controls.Add(comboBox_connect, 1, 0);
            tableLayoutPanel1.Controls.Add(label_ip, 0, 1);
            tableLayoutPanel1.Controls.Add(textBox_ip, 1, 1);
            tableLayoutPanel1.Controls.Add(label_mask, 0, 2);
            tableLayoutPanel1.Controls.Add(textBox_mask, 1, 2);
            tableLayoutPanel1.Controls.Add(label_gateway, 0, 3);
            tableLayoutPanel1.Controls.Add(textBox_gateway, 1, 3);
            tableLayoutPanel1.Controls.Add(label_ssid, 0, 4);
            tableLayoutPanel1.Controls.Add(textBox_ssid, 1, 4);
            tableLayoutPanel1.Controls.Add(label_ssidpwd, 0, 5);
            tableLayoutPanel1.Controls.Add(textBox_ssidpwd, 1, 5);
            tableLayoutPanel1.Location = new Point(9, 130);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            for (var i = 0; i < 6; i++) tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            tableLayoutPanel1.Size = new Size(563, 205);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.Waiting;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(291, 58);
            pictureBox1.Margin = new Padding(3, 4, 3, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 35;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // ChangeIpConfirm
            // 
            ChangeIpConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ChangeIpConfirm.Cursor = Cursors.Hand;
            ChangeIpConfirm.Image = Resources.Apply;
            ChangeIpConfirm.ImeMode = ImeMode.NoControl;
            ChangeIpConfirm.Location = new Point(463, 347);
            ChangeIpConfirm.Name = "ChangeIpConfirm";
            ChangeIpConfirm.Size = new Size(109, 26);
            ChangeIpConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            ChangeIpConfirm.TabIndex = 55;
            ChangeIpConfirm.TabStop = false;
            ChangeIpConfirm.Click += Confirm_Click;
            // 
            // IpSetting
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(584, 385);
            Controls.Add(ChangeIpConfirm);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(radioButton_Dynamic);
            Controls.Add(radioButton_Static);
            Controls.Add(radioButton_Follow);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureBox1);
            Font = new Font("微軟正黑體", 9f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IpSetting";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += IpSetting_FormClosed;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)ChangeIpConfirm).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
