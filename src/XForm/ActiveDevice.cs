using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
    // 啟用設備視窗 (CForm.ActiveDevice), 由 F_ActiveDevice.Run 關閉
    public class ActiveDevice : Form
    {
        #region "Controls"
        private Label label_title;
        private Label label_line;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_pwd;
        private TextBox textBox_pwd;
        private PictureBox pictureBox1;
        private PictureBox ActiveDeviceConfirm;
        private PictureBox ActiveDeviceCancel;
        private IContainer components = null;
        #endregion

        #region "Constructor"
        public ActiveDevice()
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
            if (String.IsNullOrEmpty(textBox_pwd.Text)) return;
            Default.ActivePassword = textBox_pwd.Text;

            label1.Visible = true;
            pictureBox1.Visible = true;
            tableLayoutPanel1.Visible = false;
            ActiveDeviceConfirm.Visible = false;
            ActiveDeviceCancel.Visible = false;
            Size = new Size(Width, 130);

            F_ActiveDevice.Run();
        }

        private void ActiveDevice_FormClosed(Object sender, FormClosedEventArgs e)
        {
            G.StopStop = true;
        }

        private void Cancel_Click(Object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region "Setup"
        private void Set()
        {
            Icon = Resources.IP_Utility;
            label_title.ForeColor = CColor.GyBule;
            label_line.BackColor = CColor.GyBule;
            G.StopStop = false;
            CPictureBox.ActiveDeviceConfirm = ActiveDeviceConfirm;
            CPictureBox.ActiveDeviceCancel = ActiveDeviceCancel;
        }

        private void SetText()
        {
            label_title.Text = CText.IDC_ACTIVE_SET;
            label_pwd.Text = CText.IDS_UI_PASSWORD;
            label1.Text = CText.IDS_PP_WAITING;
        }

        private static void SetEvent()
        {
            CPictureBox.ActiveDeviceConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ActiveDeviceConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ActiveDeviceConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ActiveDeviceConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ActiveDeviceConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.ActiveDeviceCancel.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ActiveDeviceCancel.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ActiveDeviceCancel.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ActiveDeviceCancel.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ActiveDeviceCancel.MouseUp += DoEvent.PictureBoxMouseUp;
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

        private void InitializeComponent()
        {
            label_title = new Label();
            label_line = new Label();
            label1 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            label_pwd = new Label();
            textBox_pwd = new TextBox();
            ActiveDeviceCancel = new PictureBox();
            ActiveDeviceConfirm = new PictureBox();
            pictureBox1 = new PictureBox();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)ActiveDeviceCancel).BeginInit();
            ((ISupportInitialize)ActiveDeviceConfirm).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("微軟正黑體", 15.75f);
            label_title.ImeMode = ImeMode.NoControl;
            label_title.Location = new Point(12, 9);
            label_title.Name = "label_title";
            label_title.Size = new Size(159, 27);
            label_title.TabIndex = 35;
            label_title.Text = "啟用裝置";
            // 
            // label_line
            // 
            label_line.BackColor = Color.SteelBlue;
            label_line.ImeMode = ImeMode.NoControl;
            label_line.Location = new Point(54, 28);
            label_line.Name = "label_line";
            label_line.Size = new Size(530, 2);
            label_line.TabIndex = 36;
            // 
            // label1
            // 
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(12, 36);
            label1.Name = "label1";
            label1.Size = new Size(560, 18);
            label1.TabIndex = 34;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 311f));
            tableLayoutPanel1.Controls.Add(label_pwd, 0, 0);
            tableLayoutPanel1.Controls.Add(textBox_pwd, 1, 0);
            tableLayoutPanel1.Location = new Point(9, 50);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(563, 34);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // label_pwd
            // 
            label_pwd.BackColor = Color.Silver;
            label_pwd.Dock = DockStyle.Fill;
            label_pwd.ImeMode = ImeMode.NoControl;
            label_pwd.Margin = new Padding(0);
            label_pwd.Name = "label_pwd";
            label_pwd.TabIndex = 21;
            label_pwd.Text = "密碼";
            label_pwd.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox_pwd
            // 
            textBox_pwd.BorderStyle = BorderStyle.FixedSingle;
            textBox_pwd.Font = new Font("微軟正黑體", 11.25f);
            textBox_pwd.Margin = new Padding(2);
            textBox_pwd.Name = "textBox_pwd";
            textBox_pwd.PasswordChar = '*';
            textBox_pwd.Size = new Size(300, 27);
            textBox_pwd.TabIndex = 8;
            // 
            // ActiveDeviceCancel
            // 
            ActiveDeviceCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ActiveDeviceCancel.Cursor = Cursors.Hand;
            ActiveDeviceCancel.Image = Resources.Apply;
            ActiveDeviceCancel.ImeMode = ImeMode.NoControl;
            ActiveDeviceCancel.Location = new Point(463, 100);
            ActiveDeviceCancel.Name = "ActiveDeviceCancel";
            ActiveDeviceCancel.Size = new Size(109, 26);
            ActiveDeviceCancel.SizeMode = PictureBoxSizeMode.StretchImage;
            ActiveDeviceCancel.TabIndex = 55;
            ActiveDeviceCancel.TabStop = false;
            ActiveDeviceCancel.Click += Cancel_Click;
            // 
            // ActiveDeviceConfirm
            // 
            ActiveDeviceConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ActiveDeviceConfirm.Cursor = Cursors.Hand;
            ActiveDeviceConfirm.Image = Resources.Apply;
            ActiveDeviceConfirm.ImeMode = ImeMode.NoControl;
            ActiveDeviceConfirm.Location = new Point(348, 100);
            ActiveDeviceConfirm.Name = "ActiveDeviceConfirm";
            ActiveDeviceConfirm.Size = new Size(109, 26);
            ActiveDeviceConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            ActiveDeviceConfirm.TabIndex = 54;
            ActiveDeviceConfirm.TabStop = false;
            ActiveDeviceConfirm.Click += Confirm_Click;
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
            pictureBox1.TabIndex = 33;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // ActiveDevice
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(584, 138);
            Controls.Add(ActiveDeviceCancel);
            Controls.Add(ActiveDeviceConfirm);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureBox1);
            Font = new Font("微軟正黑體", 9f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActiveDevice";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += ActiveDevice_FormClosed;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)ActiveDeviceCancel).EndInit();
            ((ISupportInitialize)ActiveDeviceConfirm).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
