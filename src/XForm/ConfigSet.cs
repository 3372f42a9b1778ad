using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
    // 還原設定視窗 (CForm.ConfigSet), 由 Config.Restore 關閉
    public class ConfigSet : Form
    {
        #region "Public variables"
        private const Int32 Smallui = 130;
        #endregion

        #region "Controls"
        private Label label1;
        private Label label_title;
        private Label label_line;
        private RadioButton radioButton_Latest;
        private RadioButton radioButton_Manual;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_path;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private PictureBox ConfigSetConfirm;
        private PictureBox pictureBoxselect_Configset;
        private IContainer components = null;
        #endregion

        #region "Constructor"
        public ConfigSet()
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
            var path = textBox1.Text;
            var manual = radioButton_Manual.Checked;
            Console.WriteLine("You seleced {0}", path);
            // 最新: 資料夾中各設備最新的 Conf_MAC_*.ini; 手動: 這個檔案
            if (manual ? !File.Exists(path) : !Directory.Exists(path)) return;

            Config.Restore(path, manual);

            tableLayoutPanel1.Visible = false;
            radioButton_Latest.Visible = false;
            radioButton_Manual.Visible = false;
            ConfigSetConfirm.Visible = false;
            label1.Visible = true;
            pictureBox1.Visible = true;
            Size = new Size(Width, Smallui);
        }

        private void Select_Click(Object sender, EventArgs e)
        {
            if (radioButton_Latest.Checked)
            {
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) textBox1.Text = folderBrowserDialog1.SelectedPath;
            }
            else
            {
                openFileDialog1.Filter = "(*.ini)|*.ini";
                if (openFileDialog1.ShowDialog() == DialogResult.OK) textBox1.Text = openFileDialog1.FileName;
            }
        }

        private void radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            textBox1.Text = "";
            label_path.Text = radioButton_Latest.Checked ? CText.IDS_UI_CR_PATH : CText.IDS_UI_CR_FILE;
        }

        private void ConfigSet_FormClosed(Object sender, FormClosedEventArgs e)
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
        }

        private void SetText()
        {
            label_title.Text = CText.IDC_BT_CONFIG_RS;
            label1.Text = CText.IDS_PP_WAITING;
            radioButton_Latest.Text = CText.IDC_RA_CR_LATEST;
            radioButton_Manual.Text = CText.IDC_RA_CR_MANUAL;
            radioButton_Latest.Checked = true;
            // ConfigGet 存放備份的資料夾
            var saved = LoadSave.PathFileLoad("BACKUP");
            if (saved != null) textBox1.Text = saved[0];
            textBox1.SelectionStart = textBox1.Text.Length;
        }

        private void SetEvent()
        {
            CPictureBox.ConfigSetConfirm = ConfigSetConfirm;
            CPictureBox.ConfigSetConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigSetConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigSetConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigSetConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigSetConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.ConfigSetSelect = pictureBoxselect_Configset;
            CPictureBox.ConfigSetSelect.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigSetSelect.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigSetSelect.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigSetSelect.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigSetSelect.MouseUp += DoEvent.PictureBoxMouseUp;
            pictureBoxselect_Configset.Click += Select_Click;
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
            label1 = new Label();
            label_title = new Label();
            label_line = new Label();
            radioButton_Latest = new RadioButton();
            radioButton_Manual = new RadioButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            label_path = new Label();
            textBox1 = new TextBox();
            pictureBoxselect_Configset = new PictureBox();
            folderBrowserDialog1 = new FolderBrowserDialog();
            openFileDialog1 = new OpenFileDialog();
            pictureBox1 = new PictureBox();
            ConfigSetConfirm = new PictureBox();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBoxselect_Configset).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)ConfigSetConfirm).BeginInit();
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
            label_title.Location = new Point(12, 11);
            label_title.Name = "label_title";
            label_title.Size = new Size(159, 27);
            label_title.TabIndex = 37;
            label_title.Text = "機器設定之還原";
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
            // radioButton_Latest
            // 
            radioButton_Latest.AutoSize = true;
            radioButton_Latest.Location = new Point(17, 50);
            radioButton_Latest.Name = "radioButton_Latest";
            radioButton_Latest.TabIndex = 1;
            radioButton_Latest.Text = "Latest";
            radioButton_Latest.CheckedChanged += radioButton_CheckedChanged;
            // 
            // radioButton_Manual
            // 
            radioButton_Manual.AutoSize = true;
            radioButton_Manual.Location = new Point(17, 80);
            radioButton_Manual.Name = "radioButton_Manual";
            radioButton_Manual.TabIndex = 2;
            radioButton_Manual.Text = "Manual";
            radioButton_Manual.CheckedChanged += radioButton_CheckedChanged;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 311f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 115f));
            tableLayoutPanel1.Controls.Add(label_path, 0, 0);
            tableLayoutPanel1.Controls.Add(textBox1, 1, 0);
            tableLayoutPanel1.Controls.Add(pictureBoxselect_Configset, 2, 0);
            tableLayoutPanel1.Location = new Point(9, 115);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(563, 34);
            tableLayoutPanel1.TabIndex = 36;
            // 
            // label_path
            // 
            label_path.BackColor = Color.Silver;
            label_path.Dock = DockStyle.Fill;
            label_path.ImeMode = ImeMode.NoControl;
            label_path.Location = new Point(1, 1);
            label_path.Margin = new Padding(0);
            label_path.Name = "label_path";
            label_path.Size = new Size(133, 32);
            label_path.TabIndex = 21;
            label_path.Text = "備份設定檔的存放位置";
            label_path.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            textBox1.BackColor = SystemColors.Info;
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Font = new Font("微軟正黑體", 11.25f);
            textBox1.Location = new Point(137, 3);
            textBox1.Margin = new Padding(2);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(307, 27);
            textBox1.TabIndex = 8;
            // 
            // pictureBoxselect_Configset
            // 
            pictureBoxselect_Configset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBoxselect_Configset.Cursor = Cursors.Hand;
            pictureBoxselect_Configset.Image = Resources.Apply;
            pictureBoxselect_Configset.ImeMode = ImeMode.NoControl;
            pictureBoxselect_Configset.Location = new Point(455, 4);
            pictureBoxselect_Configset.Name = "pictureBoxselect_Configset";
            pictureBoxselect_Configset.Size = new Size(104, 26);
            pictureBoxselect_Configset.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxselect_Configset.TabIndex = 56;
            pictureBoxselect_Configset.TabStop = false;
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
            // ConfigSetConfirm
            // 
            ConfigSetConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ConfigSetConfirm.Cursor = Cursors.Hand;
            ConfigSetConfirm.Image = Resources.Apply;
            ConfigSetConfirm.ImeMode = ImeMode.NoControl;
            ConfigSetConfirm.Location = new Point(463, 165);
            ConfigSetConfirm.Name = "ConfigSetConfirm";
            ConfigSetConfirm.Size = new Size(109, 26);
            ConfigSetConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            ConfigSetConfirm.TabIndex = 55;
            ConfigSetConfirm.TabStop = false;
            ConfigSetConfirm.Click += Confirm_Click;
            // 
            // ConfigSet
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(584, 203);
            Controls.Add(ConfigSetConfirm);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(radioButton_Latest);
            Controls.Add(radioButton_Manual);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureBox1);
            Font = new Font("微軟正黑體", 9f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigSet";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += ConfigSet_FormClosed;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBoxselect_Configset).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)ConfigSetConfirm).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
