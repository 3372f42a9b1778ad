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
    public class ConfigGet : Form
    {
        #region "Public variables"
        private const Int32 Smallui = 130;
        #endregion

        #region "Controls"
        private Label label1;
        private Label label_title;
        private Label label_line;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_ConfigRestore_message;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private Label label2;
        private FolderBrowserDialog folderBrowserDialog1;
        private PictureBox ConfigGetConfirm;
        private PictureBox pictureBoxselect_Configet;
        private IContainer components = null;
        #endregion

        #region "Constructor"
        public ConfigGet()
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
            Console.WriteLine("You seleced path {0}", path);

            if (String.IsNullOrEmpty(path)) return;
            LoadSave.PathFileSave(path, "", "BACKUP");

            Config.SaveFile(path);

            tableLayoutPanel1.Visible = false;
            ConfigGetConfirm.Visible = false;
            label2.Visible = false;
            label1.Visible = true;
            pictureBox1.Visible = true;
            Size = new Size(Width, Smallui);
        }

        private void Select_Click(Object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) textBox1.Text = folderBrowserDialog1.SelectedPath;
        }

        private void ConfigGet_FormClosed(Object sender, FormClosedEventArgs e)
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
            label_title.Text = CText.IDC_BT_CONFIG_BK;
            label_ConfigRestore_message.Text = CText.IDS_UI_CR_PATH;
            label2.Text = CText.IDS_UI_BK_RULE;
            label1.Text = CText.IDS_PP_WAITING;
            var saved = LoadSave.PathFileLoad("BACKUP");
            if (saved != null) textBox1.Text = saved[0];
            textBox1.SelectionStart = textBox1.Text.Length;
        }

        private void SetEvent()
        {
            CPictureBox.ConfigGetConfirm = ConfigGetConfirm;
            CPictureBox.ConfigGetConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigGetConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigGetConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigGetConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigGetConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.ConfigGetSelect = pictureBoxselect_Configet;
            CPictureBox.ConfigGetSelect.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigGetSelect.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigGetSelect.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigGetSelect.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigGetSelect.MouseUp += DoEvent.PictureBoxMouseUp;
            pictureBoxselect_Configet.Click += Select_Click;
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
            tableLayoutPanel1 = new TableLayoutPanel();
            label_ConfigRestore_message = new Label();
            textBox1 = new TextBox();
            pictureBoxselect_Configet = new PictureBox();
            label2 = new Label();
            folderBrowserDialog1 = new FolderBrowserDialog();
            pictureBox1 = new PictureBox();
            ConfigGetConfirm = new PictureBox();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBoxselect_Configet).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)ConfigGetConfirm).BeginInit();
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
            label_title.Text = "機器設定之備份";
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
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 311f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 115f));
            tableLayoutPanel1.Controls.Add(label_ConfigRestore_message, 0, 0);
            tableLayoutPanel1.Controls.Add(textBox1, 1, 0);
            tableLayoutPanel1.Controls.Add(pictureBoxselect_Configet, 2, 0);
            tableLayoutPanel1.Location = new Point(9, 85);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(563, 34);
            tableLayoutPanel1.TabIndex = 36;
            // 
            // label_ConfigRestore_message
            // 
            label_ConfigRestore_message.BackColor = Color.Silver;
            label_ConfigRestore_message.Dock = DockStyle.Fill;
            label_ConfigRestore_message.ImeMode = ImeMode.NoControl;
            label_ConfigRestore_message.Location = new Point(1, 1);
            label_ConfigRestore_message.Margin = new Padding(0);
            label_ConfigRestore_message.Name = "label_ConfigRestore_message";
            label_ConfigRestore_message.Size = new Size(133, 32);
            label_ConfigRestore_message.TabIndex = 21;
            label_ConfigRestore_message.Text = "備份設定檔的存放位置";
            label_ConfigRestore_message.TextAlign = ContentAlignment.MiddleRight;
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
            // pictureBoxselect_Configet
            // 
            pictureBoxselect_Configet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBoxselect_Configet.Cursor = Cursors.Hand;
            pictureBoxselect_Configet.Image = Resources.Apply;
            pictureBoxselect_Configet.ImeMode = ImeMode.NoControl;
            pictureBoxselect_Configet.Location = new Point(455, 4);
            pictureBoxselect_Configet.Name = "pictureBoxselect_Configet";
            pictureBoxselect_Configet.Size = new Size(104, 26);
            pictureBoxselect_Configet.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxselect_Configet.TabIndex = 56;
            pictureBoxselect_Configet.TabStop = false;
            // 
            // label2
            // 
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(9, 122);
            label2.Name = "label2";
            label2.Size = new Size(563, 20);
            label2.TabIndex = 33;
            label2.Text = "備份設定檔案的命名方式: Conf_MAC_Channel_YYYYMMDD.ini";
            label2.TextAlign = ContentAlignment.MiddleRight;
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
            // ConfigGetConfirm
            // 
            ConfigGetConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ConfigGetConfirm.Cursor = Cursors.Hand;
            ConfigGetConfirm.Image = Resources.Apply;
            ConfigGetConfirm.ImeMode = ImeMode.NoControl;
            ConfigGetConfirm.Location = new Point(463, 191);
            ConfigGetConfirm.Name = "ConfigGetConfirm";
            ConfigGetConfirm.Size = new Size(109, 26);
            ConfigGetConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            ConfigGetConfirm.TabIndex = 55;
            ConfigGetConfirm.TabStop = false;
            ConfigGetConfirm.Click += Confirm_Click;
            // 
            // ConfigGet
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(584, 229);
            Controls.Add(ConfigGetConfirm);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureBox1);
            Controls.Add(label2);
            Font = new Font("微軟正黑體", 9f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigGet";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += ConfigGet_FormClosed;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBoxselect_Configet).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)ConfigGetConfirm).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }

    public class ConfigReset : Form
    {
        #region "Controls"
        private Label label_title;
        private Label label_line;
        private Label label1;
        private PictureBox pictureBox1;
        private PictureBox ConfigResetConfirm;
        private PictureBox ConfigResetCancel;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private IContainer components = null;
        #endregion

        #region "Constructor"
        public ConfigReset()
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
            label1.Visible = true;
            label1.Text = "The device will reboot after reset configurations. " + "The process will take a few minutes.";
            radioButton1.Visible = false;
            radioButton2.Visible = false;
            pictureBox1.Visible = true;
            ConfigResetConfirm.Visible = false;
            ConfigResetCancel.Visible = false;

            Size = new Size(Width, 130);
            if (radioButton1.Checked) { Config.Reset("Hard"); } else { Config.Reset("Soft"); }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            var current = (RadioButton) sender;
            if (current.Name == radioButton1.Name) { radioButton2.Checked = !radioButton1.Checked; }
            else if (current.Name == radioButton2.Name) { radioButton1.Checked = !radioButton2.Checked; }
        }

        private void ConfigReset_FormClosed(Object sender, FormClosedEventArgs e)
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
            CPictureBox.ConfigResetConfirm = ConfigResetConfirm;
            CPictureBox.ConfigResetCancel = ConfigResetCancel;
        }

        private void SetText()
        {
            label_title.Text = CText.IDC_BT_RESET;
            label1.Text = CText.IDS_PP_WAITING;
        }

        private static void SetEvent()
        {
            CPictureBox.ConfigResetConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigResetConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigResetConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigResetConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigResetConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.ConfigResetCancel.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.ConfigResetCancel.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.ConfigResetCancel.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.ConfigResetCancel.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.ConfigResetCancel.MouseUp += DoEvent.PictureBoxMouseUp;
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
            ConfigResetCancel = new PictureBox();
            ConfigResetConfirm = new PictureBox();
            pictureBox1 = new PictureBox();
            radioButton1 = new RadioButton();
            radioButton2 = new RadioButton();
            ((ISupportInitialize)ConfigResetCancel).BeginInit();
            ((ISupportInitialize)ConfigResetConfirm).BeginInit();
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
            label_title.Text = "清除機器之設定";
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
            label1.Size = new Size(744, 18);
            label1.TabIndex = 34;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // ConfigResetCancel
            // 
            ConfigResetCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ConfigResetCancel.Cursor = Cursors.Hand;
            ConfigResetCancel.Image = Resources.Apply;
            ConfigResetCancel.ImeMode = ImeMode.NoControl;
            ConfigResetCancel.Location = new Point(647, 149);
            ConfigResetCancel.Name = "ConfigResetCancel";
            ConfigResetCancel.Size = new Size(109, 26);
            ConfigResetCancel.SizeMode = PictureBoxSizeMode.StretchImage;
            ConfigResetCancel.TabIndex = 55;
            ConfigResetCancel.TabStop = false;
            ConfigResetCancel.Click += Cancel_Click;
            // 
            // ConfigResetConfirm
            // 
            ConfigResetConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ConfigResetConfirm.Cursor = Cursors.Hand;
            ConfigResetConfirm.Image = Resources.Apply;
            ConfigResetConfirm.ImeMode = ImeMode.NoControl;
            ConfigResetConfirm.Location = new Point(532, 149);
            ConfigResetConfirm.Name = "ConfigResetConfirm";
            ConfigResetConfirm.Size = new Size(109, 26);
            ConfigResetConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            ConfigResetConfirm.TabIndex = 54;
            ConfigResetConfirm.TabStop = false;
            ConfigResetConfirm.Click += Confirm_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.Waiting;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(375, 57);
            pictureBox1.Margin = new Padding(3, 4, 3, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 33;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new Point(17, 57);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(172, 20);
            radioButton1.TabIndex = 56;
            radioButton1.TabStop = true;
            radioButton1.Text = "Factory default all settings";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(17, 94);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(307, 20);
            radioButton2.TabIndex = 57;
            radioButton2.TabStop = true;
            radioButton2.Text = "Factory default all settings except network settings";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // ConfigReset
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(768, 187);
            Controls.Add(radioButton2);
            Controls.Add(radioButton1);
            Controls.Add(ConfigResetCancel);
            Controls.Add(ConfigResetConfirm);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(pictureBox1);
            Font = new Font("微軟正黑體", 9f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigReset";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += ConfigReset_FormClosed;
            ((ISupportInitialize)ConfigResetCancel).EndInit();
            ((ISupportInitialize)ConfigResetConfirm).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
