using System.Drawing;
using System.Windows.Forms;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
    partial class Setting
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the four pages (date and time, motion, video and audio, URL command),
        /// the tab-header pictures and the Apply button.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            pictureBox3 = new PictureBox();
            pictureBox4 = new PictureBox();
            pictureBox5 = new PictureBox();
            tabControl1 = new CustomTabControl();
            tabPage1 = new TabPage();
            label_page1_title = new Label();
            label_page1_line = new Label();
            panel1 = new Panel();
            pictureBox_page1_checkbox = new PictureBox();
            label_page1_checkmsg = new Label();
            radioButtonTimeAuto = new RadioButton();
            radioButtonTimeManual = new RadioButton();
            radioButtonTimeLocal = new RadioButton();
            tableLayoutPanel_page1_t1 = new TableLayoutPanel();
            label_timea = new Label();
            panel5 = new Panel();
            panel_timeserver = new Panel();
            textBox_ip = new TextBox();
            panel_timemanual = new Panel();
            dateTimePicker1 = new DateTimePicker();
            label_timeb = new Label();
            panel6 = new Panel();
            comboBox_cycle = new ComboBox();
            panel_timemanualb = new Panel();
            dateTimePicker2 = new DateTimePicker();
            label_page1_timezone = new Label();
            panel9 = new Panel();
            comboBox_zone = new ComboBox();
            panel7 = new Panel();
            pictureBox_page1_timesaving = new PictureBox();
            label_page1_timesaving = new Label();
            tableLayoutPanel_timesaving = new TableLayoutPanel();
            label_page1_saving1 = new Label();
            panel12 = new Panel();
            comboBox_saving_s_type = new ComboBox();
            comboBox_saving_s_mon = new ComboBox();
            comboBox_saving_s_week = new ComboBox();
            comboBox_saving_s_day = new ComboBox();
            comboBox_saving_s_time = new ComboBox();
            label_page1_saving2 = new Label();
            panel10 = new Panel();
            comboBox_saving_e_type = new ComboBox();
            comboBox_saving_e_mon = new ComboBox();
            comboBox_saving_e_week = new ComboBox();
            comboBox_saving_e_day = new ComboBox();
            comboBox_saving_e_time = new ComboBox();
            tabPage2 = new TabPage();
            label_page2_title = new Label();
            label_page2_line = new Label();
            pictureBox10 = new PictureBox();
            panel2 = new Panel();
            pictureBox_page2_checkbox = new PictureBox();
            label_page2_checkmsg = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel29 = new Panel();
            pictureBoxMotionAllc = new PictureBox();
            label_page2_area = new Label();
            label_page2_rule = new Label();
            label_page2_sen = new Label();
            label_page2_sec = new Label();
            label_page_ratio = new Label();
            panel11 = new Panel();
            pictureBoxMotionC1 = new PictureBox();
            label2 = new Label();
            panel18 = new Panel();
            radioButtonMontionAll1 = new RadioButton();
            radioButtonMontionB1 = new RadioButton();
            radioButtonMontionC1 = new RadioButton();
            textBoxMotionSX1 = new TextBox();
            label19 = new Label();
            textBoxMotionSY1 = new TextBox();
            label20 = new Label();
            textBoxMotionEX1 = new TextBox();
            label21 = new Label();
            textBoxMotionEY1 = new TextBox();
            panel20 = new Panel();
            comboBox_montionSen1 = new ComboBox();
            panel21 = new Panel();
            comboBox_montionSec1 = new ComboBox();
            panel24 = new Panel();
            comboBox_montionR1 = new ComboBox();
            panel15 = new Panel();
            pictureBoxMotionC2 = new PictureBox();
            label17 = new Label();
            panel8 = new Panel();
            radioButtonMontionAll2 = new RadioButton();
            radioButtonMontionB2 = new RadioButton();
            radioButtonMontionC2 = new RadioButton();
            textBoxMotionSX2 = new TextBox();
            label24 = new Label();
            textBoxMotionSY2 = new TextBox();
            label23 = new Label();
            textBoxMotionEX2 = new TextBox();
            label22 = new Label();
            textBoxMotionEY2 = new TextBox();
            panel22 = new Panel();
            comboBox_montionSen2 = new ComboBox();
            panel23 = new Panel();
            comboBox_montionSec2 = new ComboBox();
            panel25 = new Panel();
            comboBox_montionR2 = new ComboBox();
            panel14 = new Panel();
            pictureBoxMotionC3 = new PictureBox();
            label18 = new Label();
            panel13 = new Panel();
            radioButtonMontionAll3 = new RadioButton();
            radioButtonMontionB3 = new RadioButton();
            radioButtonMontionC3 = new RadioButton();
            textBoxMotionSX3 = new TextBox();
            label27 = new Label();
            textBoxMotionSY3 = new TextBox();
            label26 = new Label();
            textBoxMotionEX3 = new TextBox();
            label25 = new Label();
            textBoxMotionEY3 = new TextBox();
            panel28 = new Panel();
            comboBox_montionSen3 = new ComboBox();
            panel27 = new Panel();
            comboBox_montionSec3 = new ComboBox();
            panel26 = new Panel();
            comboBox_montionR3 = new ComboBox();
            tabPage3 = new TabPage();
            label_page3_title = new Label();
            label_page3_line = new Label();
            panel3 = new Panel();
            pictureBox_page3_checkbox = new PictureBox();
            label_page3_checkmsg = new Label();
            tableLayoutPanel2 = new TableLayoutPanel();
            label_page3_field1 = new Label();
            panel16 = new Panel();
            radioButton_page3_stream1 = new RadioButton();
            radioButton_page3_stream2 = new RadioButton();
            radioButton_page3_stream3 = new RadioButton();
            label_page3_field2 = new Label();
            label_page3_field14 = new Label();
            label_page3_field15 = new Label();
            label_page3_field16 = new Label();
            label_page3_field3 = new Label();
            panel30 = new Panel();
            comboBox_page3_encoder1 = new ComboBox();
            panel31 = new Panel();
            comboBox_page3_encoder2 = new ComboBox();
            panel32 = new Panel();
            comboBox_page3_encoder3 = new ComboBox();
            label_page3_field4 = new Label();
            panel33 = new Panel();
            comboBox_page3_resolution1 = new ComboBox();
            panel34 = new Panel();
            comboBox_page3_resolution2 = new ComboBox();
            panel35 = new Panel();
            comboBox_page3_resolution3 = new ComboBox();
            label_page3_field5 = new Label();
            panel36 = new Panel();
            comboBox_page3_fps1 = new ComboBox();
            panel37 = new Panel();
            comboBox_page3_fps2 = new ComboBox();
            panel38 = new Panel();
            comboBox_page3_fps3 = new ComboBox();
            label_page3_field6 = new Label();
            panel39 = new Panel();
            comboBox_page3_datamode1 = new ComboBox();
            panel40 = new Panel();
            comboBox_page3_datamode2 = new ComboBox();
            panel41 = new Panel();
            comboBox_page3_datamode3 = new ComboBox();
            label_page3_field7 = new Label();
            panel42 = new Panel();
            comboBox_page3_datarate1 = new ComboBox();
            panel43 = new Panel();
            comboBox_page3_datarate2 = new ComboBox();
            panel44 = new Panel();
            comboBox_page3_datarate3 = new ComboBox();
            label_page3_field8 = new Label();
            panel45 = new Panel();
            comboBox_page3_avgdatarate1 = new ComboBox();
            panel46 = new Panel();
            comboBox_page3_avgdatarate2 = new ComboBox();
            panel47 = new Panel();
            comboBox_page3_avgdatarate3 = new ComboBox();
            label_page3_field9 = new Label();
            panel48 = new Panel();
            comboBox_page3_quality1 = new ComboBox();
            panel49 = new Panel();
            comboBox_page3_quality2 = new ComboBox();
            panel50 = new Panel();
            comboBox_page3_quality3 = new ComboBox();
            label_page3_field10 = new Label();
            panel51 = new Panel();
            comboBox_page3_gop1 = new ComboBox();
            panel52 = new Panel();
            comboBox_page3_gop2 = new ComboBox();
            panel53 = new Panel();
            comboBox_page3_gop3 = new ComboBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            label_page3_field11 = new Label();
            panel54 = new Panel();
            radioButton_page3_audio_s = new RadioButton();
            radioButton_page3_audio_e = new RadioButton();
            label_page3_field12 = new Label();
            panel55 = new Panel();
            radioButton_page3_audio_sen = new ComboBox();
            label_page3_field13 = new Label();
            panel56 = new Panel();
            radioButton_page3_audio_vol = new ComboBox();
            tabPage4 = new TabPage();
            label_page4_title = new Label();
            label_page4_line = new Label();
            pictureBox12 = new PictureBox();
            panel4 = new Panel();
            pictureBox_page4_checkbox = new PictureBox();
            label_page4_checkmsg = new Label();
            tableLayoutPanel4 = new TableLayoutPanel();
            label_page4_field1 = new Label();
            panel58 = new Panel();
            comboBox_page4_cgi = new ComboBox();
            label_page4_field2 = new Label();
            panel59 = new Panel();
            textBox_page4_url = new TextBox();
            pictureBox_url_add = new PictureBox();
            panel17 = new Panel();
            dataGridView_url = new DataGridView();
            SettingConfirm = new PictureBox();
            RUN = new DataGridViewImageColumn();
            DEVICE_SELECT = new DataGridViewCheckBoxColumn();
            DEVICE_SELECT_PIC = new DataGridViewImageColumn();
            NO = new DataGridViewTextBoxColumn();
            URL_CGI = new DataGridViewTextBoxColumn();
            URL_CMD = new DataGridViewTextBoxColumn();
            URL_FILEPATH = new DataGridViewTextBoxColumn();
            URL_FILE = new DataGridViewButtonColumn();
            URL_REMOVE = new DataGridViewButtonColumn();
            dataGridViewImageColumn1 = new DataGridViewImageColumn();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel_page1_t1.SuspendLayout();
            panel5.SuspendLayout();
            panel_timeserver.SuspendLayout();
            panel_timemanual.SuspendLayout();
            panel6.SuspendLayout();
            panel_timemanualb.SuspendLayout();
            panel9.SuspendLayout();
            panel7.SuspendLayout();
            tableLayoutPanel_timesaving.SuspendLayout();
            panel12.SuspendLayout();
            panel10.SuspendLayout();
            tabPage2.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel29.SuspendLayout();
            panel11.SuspendLayout();
            panel18.SuspendLayout();
            panel20.SuspendLayout();
            panel21.SuspendLayout();
            panel24.SuspendLayout();
            panel15.SuspendLayout();
            panel8.SuspendLayout();
            panel22.SuspendLayout();
            panel23.SuspendLayout();
            panel25.SuspendLayout();
            panel14.SuspendLayout();
            panel13.SuspendLayout();
            panel28.SuspendLayout();
            panel27.SuspendLayout();
            panel26.SuspendLayout();
            tabPage3.SuspendLayout();
            panel3.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel16.SuspendLayout();
            panel30.SuspendLayout();
            panel31.SuspendLayout();
            panel32.SuspendLayout();
            panel33.SuspendLayout();
            panel34.SuspendLayout();
            panel35.SuspendLayout();
            panel36.SuspendLayout();
            panel37.SuspendLayout();
            panel38.SuspendLayout();
            panel39.SuspendLayout();
            panel40.SuspendLayout();
            panel41.SuspendLayout();
            panel42.SuspendLayout();
            panel43.SuspendLayout();
            panel44.SuspendLayout();
            panel45.SuspendLayout();
            panel46.SuspendLayout();
            panel47.SuspendLayout();
            panel48.SuspendLayout();
            panel49.SuspendLayout();
            panel50.SuspendLayout();
            panel51.SuspendLayout();
            panel52.SuspendLayout();
            panel53.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            panel54.SuspendLayout();
            panel55.SuspendLayout();
            panel56.SuspendLayout();
            tabPage4.SuspendLayout();
            panel4.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            panel58.SuspendLayout();
            panel59.SuspendLayout();
            panel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page1_checkbox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page1_timesaving).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page2_checkbox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionAllc).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page3_checkbox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page4_checkbox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_url_add).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataGridView_url).BeginInit();
            ((System.ComponentModel.ISupportInitialize)SettingConfirm).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Cursor = Cursors.Hand;
            pictureBox1.Image = Resources.TabHFocus;
            pictureBox1.Location = new Point(12, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(150, 30);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Click += pictureBox1_Click;
            pictureBox1.MouseEnter += pictureBox1_MouseEnter;
            pictureBox1.MouseLeave += pictureBox1_MouseLeave;
            // 
            // pictureBox2
            // 
            pictureBox2.Cursor = Cursors.Hand;
            pictureBox2.Image = Resources.TabPreFocus;
            pictureBox2.Location = new Point(162, 12);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(150, 30);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 1;
            pictureBox2.TabStop = false;
            pictureBox2.Click += pictureBox1_Click;
            pictureBox2.MouseEnter += pictureBox1_MouseEnter;
            pictureBox2.MouseLeave += pictureBox1_MouseLeave;
            // 
            // pictureBox3
            // 
            pictureBox3.Cursor = Cursors.Hand;
            pictureBox3.Image = Resources.TabBody;
            pictureBox3.Location = new Point(312, 12);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(150, 30);
            pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox3.TabIndex = 2;
            pictureBox3.TabStop = false;
            pictureBox3.Click += pictureBox1_Click;
            pictureBox3.MouseEnter += pictureBox1_MouseEnter;
            pictureBox3.MouseLeave += pictureBox1_MouseLeave;
            // 
            // pictureBox4
            // 
            pictureBox4.Cursor = Cursors.Hand;
            pictureBox4.Image = Resources.TabBody;
            pictureBox4.Location = new Point(462, 12);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new Size(150, 30);
            pictureBox4.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox4.TabIndex = 3;
            pictureBox4.TabStop = false;
            pictureBox4.Click += pictureBox1_Click;
            pictureBox4.MouseEnter += pictureBox1_MouseEnter;
            pictureBox4.MouseLeave += pictureBox1_MouseLeave;
            // 
            // pictureBox5
            // 
            pictureBox5.Image = Resources.TabTBody;
            pictureBox5.Location = new Point(612, 12);
            pictureBox5.Name = "pictureBox5";
            pictureBox5.Size = new Size(30, 30);
            pictureBox5.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox5.TabIndex = 4;
            pictureBox5.TabStop = false;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Location = new Point(12, 42);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(776, 500);
            tabControl1.TabIndex = 5;
            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = SystemColors.Window;
            tabPage1.Controls.Add(label_page1_title);
            tabPage1.Controls.Add(label_page1_line);
            tabPage1.Controls.Add(panel1);
            tabPage1.Controls.Add(radioButtonTimeAuto);
            tabPage1.Controls.Add(radioButtonTimeManual);
            tabPage1.Controls.Add(radioButtonTimeLocal);
            tabPage1.Controls.Add(tableLayoutPanel_page1_t1);
            tabPage1.Controls.Add(panel7);
            tabPage1.Controls.Add(tableLayoutPanel_timesaving);
            tabPage1.Location = new Point(4, 25);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(768, 471);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "tabPage1";
            // 
            // label_page1_title
            // 
            label_page1_title.AutoSize = true;
            label_page1_title.Font = new Font("微軟正黑體", 15.75F);
            label_page1_title.Location = new Point(8, 6);
            label_page1_title.Name = "label_page1_title";
            label_page1_title.Size = new Size(120, 27);
            label_page1_title.TabIndex = 0;
            label_page1_title.Text = "Date / Time";
            // 
            // label_page1_line
            // 
            label_page1_line.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label_page1_line.Location = new Point(12, 40);
            label_page1_line.Name = "label_page1_line";
            label_page1_line.Size = new Size(744, 2);
            label_page1_line.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(pictureBox_page1_checkbox);
            panel1.Controls.Add(label_page1_checkmsg);
            panel1.Location = new Point(12, 44);
            panel1.Name = "panel1";
            panel1.Size = new Size(400, 26);
            panel1.TabIndex = 2;
            // 
            // pictureBox_page1_checkbox
            // 
            pictureBox_page1_checkbox.Cursor = Cursors.Hand;
            pictureBox_page1_checkbox.Image = Resources.UnCheck;
            pictureBox_page1_checkbox.Location = new Point(3, 6);
            pictureBox_page1_checkbox.Name = "pictureBox_page1_checkbox";
            pictureBox_page1_checkbox.Size = new Size(14, 14);
            pictureBox_page1_checkbox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_page1_checkbox.TabIndex = 0;
            pictureBox_page1_checkbox.TabStop = false;
            pictureBox_page1_checkbox.Click += pictureBox_page1_checkbox_Click;
            // 
            // label_page1_checkmsg
            // 
            label_page1_checkmsg.AutoSize = true;
            label_page1_checkmsg.Cursor = Cursors.Hand;
            label_page1_checkmsg.Location = new Point(22, 4);
            label_page1_checkmsg.Name = "label_page1_checkmsg";
            label_page1_checkmsg.Size = new Size(60, 16);
            label_page1_checkmsg.TabIndex = 1;
            label_page1_checkmsg.Text = "Enable";
            label_page1_checkmsg.Click += label_page1_checkmsg_Click;
            // 
            // radioButtonTimeAuto
            // 
            radioButtonTimeAuto.AutoSize = true;
            radioButtonTimeAuto.Checked = true;
            radioButtonTimeAuto.Location = new Point(16, 78);
            radioButtonTimeAuto.Name = "radioButtonTimeAuto";
            radioButtonTimeAuto.TabIndex = 3;
            radioButtonTimeAuto.Text = "Time server";
            radioButtonTimeAuto.UseVisualStyleBackColor = true;
            radioButtonTimeAuto.CheckedChanged += radioButton_page1_r1_CheckedChanged;
            // 
            // radioButtonTimeManual
            // 
            radioButtonTimeManual.AutoSize = true;
            radioButtonTimeManual.Location = new Point(216, 78);
            radioButtonTimeManual.Name = "radioButtonTimeManual";
            radioButtonTimeManual.TabIndex = 4;
            radioButtonTimeManual.Text = "Manual";
            radioButtonTimeManual.UseVisualStyleBackColor = true;
            radioButtonTimeManual.CheckedChanged += radioButton_page1_r1_CheckedChanged;
            // 
            // radioButtonTimeLocal
            // 
            radioButtonTimeLocal.AutoSize = true;
            radioButtonTimeLocal.Location = new Point(416, 78);
            radioButtonTimeLocal.Name = "radioButtonTimeLocal";
            radioButtonTimeLocal.TabIndex = 5;
            radioButtonTimeLocal.Text = "Local time";
            radioButtonTimeLocal.UseVisualStyleBackColor = true;
            radioButtonTimeLocal.CheckedChanged += radioButton_page1_r1_CheckedChanged;
            // 
            // tableLayoutPanel_page1_t1
            // 
            tableLayoutPanel_page1_t1.BackColor = SystemColors.Control;
            tableLayoutPanel_page1_t1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel_page1_t1.ColumnCount = 2;
            tableLayoutPanel_page1_t1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel_page1_t1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel_page1_t1.Controls.Add(label_timea, 0, 0);
            tableLayoutPanel_page1_t1.Controls.Add(panel5, 1, 0);
            tableLayoutPanel_page1_t1.Controls.Add(label_timeb, 0, 1);
            tableLayoutPanel_page1_t1.Controls.Add(panel6, 1, 1);
            tableLayoutPanel_page1_t1.Controls.Add(label_page1_timezone, 0, 2);
            tableLayoutPanel_page1_t1.Controls.Add(panel9, 1, 2);
            tableLayoutPanel_page1_t1.Location = new Point(12, 108);
            tableLayoutPanel_page1_t1.Name = "tableLayoutPanel_page1_t1";
            tableLayoutPanel_page1_t1.RowCount = 3;
            tableLayoutPanel_page1_t1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel_page1_t1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel_page1_t1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel_page1_t1.Size = new Size(744, 136);
            tableLayoutPanel_page1_t1.TabIndex = 6;
            // 
            // label_timea
            // 
            label_timea.BackColor = Color.Silver;
            label_timea.Dock = DockStyle.Fill;
            label_timea.Margin = new Padding(0);
            label_timea.Name = "label_timea";
            label_timea.TabIndex = 0;
            label_timea.Text = "Server";
            label_timea.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel5
            // 
            panel5.Controls.Add(panel_timeserver);
            panel5.Controls.Add(panel_timemanual);
            panel5.Dock = DockStyle.Fill;
            panel5.Margin = new Padding(0);
            panel5.Name = "panel5";
            panel5.TabIndex = 1;
            // 
            // panel_timeserver
            // 
            panel_timeserver.Controls.Add(textBox_ip);
            panel_timeserver.Location = new Point(21, 10);
            panel_timeserver.Name = "panel_timeserver";
            panel_timeserver.Size = new Size(200, 25);
            panel_timeserver.TabIndex = 0;
            // 
            // textBox_ip
            // 
            textBox_ip.Location = new Point(0, 0);
            textBox_ip.Name = "textBox_ip";
            textBox_ip.Size = new Size(200, 23);
            textBox_ip.TabIndex = 0;
            // 
            // panel_timemanual
            // 
            panel_timemanual.Controls.Add(dateTimePicker1);
            panel_timemanual.Location = new Point(21, 10);
            panel_timemanual.Name = "panel_timemanual";
            panel_timemanual.Size = new Size(200, 25);
            panel_timemanual.TabIndex = 1;
            panel_timemanual.Visible = false;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Format = DateTimePickerFormat.Short;
            dateTimePicker1.Location = new Point(0, 0);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(200, 23);
            dateTimePicker1.TabIndex = 0;
            // 
            // label_timeb
            // 
            label_timeb.BackColor = Color.Silver;
            label_timeb.Dock = DockStyle.Fill;
            label_timeb.Margin = new Padding(0);
            label_timeb.Name = "label_timeb";
            label_timeb.TabIndex = 2;
            label_timeb.Text = "Sync";
            label_timeb.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel6
            // 
            panel6.Controls.Add(comboBox_cycle);
            panel6.Controls.Add(panel_timemanualb);
            panel6.Dock = DockStyle.Fill;
            panel6.Margin = new Padding(0);
            panel6.Name = "panel6";
            panel6.TabIndex = 3;
            // 
            // comboBox_cycle
            // 
            comboBox_cycle.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_cycle.FormattingEnabled = true;
            comboBox_cycle.Location = new Point(21, 10);
            comboBox_cycle.Name = "comboBox_cycle";
            comboBox_cycle.Size = new Size(200, 24);
            comboBox_cycle.TabIndex = 0;
            // 
            // panel_timemanualb
            // 
            panel_timemanualb.Controls.Add(dateTimePicker2);
            panel_timemanualb.Location = new Point(21, 10);
            panel_timemanualb.Name = "panel_timemanualb";
            panel_timemanualb.Size = new Size(200, 25);
            panel_timemanualb.TabIndex = 1;
            panel_timemanualb.Visible = false;
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.Format = DateTimePickerFormat.Time;
            dateTimePicker2.Location = new Point(0, 0);
            dateTimePicker2.Name = "dateTimePicker2";
            dateTimePicker2.ShowUpDown = true;
            dateTimePicker2.Size = new Size(200, 23);
            dateTimePicker2.TabIndex = 0;
            // 
            // label_page1_timezone
            // 
            label_page1_timezone.BackColor = Color.Silver;
            label_page1_timezone.Dock = DockStyle.Fill;
            label_page1_timezone.Margin = new Padding(0);
            label_page1_timezone.Name = "label_page1_timezone";
            label_page1_timezone.TabIndex = 4;
            label_page1_timezone.Text = "Time zone";
            label_page1_timezone.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel9
            // 
            panel9.Controls.Add(comboBox_zone);
            panel9.Dock = DockStyle.Fill;
            panel9.Margin = new Padding(0);
            panel9.Name = "panel9";
            panel9.TabIndex = 5;
            // 
            // comboBox_zone
            // 
            comboBox_zone.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_zone.FormattingEnabled = true;
            comboBox_zone.Location = new Point(21, 10);
            comboBox_zone.Name = "comboBox_zone";
            comboBox_zone.Size = new Size(540, 24);
            comboBox_zone.TabIndex = 0;
            // 
            // panel7
            // 
            panel7.Controls.Add(pictureBox_page1_timesaving);
            panel7.Controls.Add(label_page1_timesaving);
            panel7.Location = new Point(12, 252);
            panel7.Name = "panel7";
            panel7.Size = new Size(400, 26);
            panel7.TabIndex = 7;
            // 
            // pictureBox_page1_timesaving
            // 
            pictureBox_page1_timesaving.Cursor = Cursors.Hand;
            pictureBox_page1_timesaving.Image = Resources.UnCheck;
            pictureBox_page1_timesaving.Location = new Point(3, 6);
            pictureBox_page1_timesaving.Name = "pictureBox_page1_timesaving";
            pictureBox_page1_timesaving.Size = new Size(14, 14);
            pictureBox_page1_timesaving.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_page1_timesaving.TabIndex = 0;
            pictureBox_page1_timesaving.TabStop = false;
            pictureBox_page1_timesaving.Click += pictureBox_page1_timesaving_Click;
            // 
            // label_page1_timesaving
            // 
            label_page1_timesaving.AutoSize = true;
            label_page1_timesaving.Cursor = Cursors.Hand;
            label_page1_timesaving.Location = new Point(22, 4);
            label_page1_timesaving.Name = "label_page1_timesaving";
            label_page1_timesaving.Size = new Size(60, 16);
            label_page1_timesaving.TabIndex = 1;
            label_page1_timesaving.Text = "Daylight saving";
            label_page1_timesaving.Click += label_page1_timesaving_Click;
            // 
            // tableLayoutPanel_timesaving
            // 
            tableLayoutPanel_timesaving.BackColor = SystemColors.Control;
            tableLayoutPanel_timesaving.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel_timesaving.ColumnCount = 2;
            tableLayoutPanel_timesaving.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel_timesaving.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel_timesaving.Controls.Add(label_page1_saving1, 0, 0);
            tableLayoutPanel_timesaving.Controls.Add(panel12, 1, 0);
            tableLayoutPanel_timesaving.Controls.Add(label_page1_saving2, 0, 1);
            tableLayoutPanel_timesaving.Controls.Add(panel10, 1, 1);
            tableLayoutPanel_timesaving.Location = new Point(12, 284);
            tableLayoutPanel_timesaving.Name = "tableLayoutPanel_timesaving";
            tableLayoutPanel_timesaving.RowCount = 2;
            tableLayoutPanel_timesaving.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0F));
            tableLayoutPanel_timesaving.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0F));
            tableLayoutPanel_timesaving.Size = new Size(744, 131);
            tableLayoutPanel_timesaving.TabIndex = 8;
            tableLayoutPanel_timesaving.Visible = false;
            // 
            // label_page1_saving1
            // 
            label_page1_saving1.BackColor = Color.Silver;
            label_page1_saving1.Dock = DockStyle.Fill;
            label_page1_saving1.Margin = new Padding(0);
            label_page1_saving1.Name = "label_page1_saving1";
            label_page1_saving1.TabIndex = 0;
            label_page1_saving1.Text = "Start";
            label_page1_saving1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel12
            // 
            panel12.Controls.Add(comboBox_saving_s_type);
            panel12.Controls.Add(comboBox_saving_s_mon);
            panel12.Controls.Add(comboBox_saving_s_week);
            panel12.Controls.Add(comboBox_saving_s_day);
            panel12.Controls.Add(comboBox_saving_s_time);
            panel12.Dock = DockStyle.Fill;
            panel12.Margin = new Padding(0);
            panel12.Name = "panel12";
            panel12.TabIndex = 1;
            // 
            // comboBox_saving_s_type
            // 
            comboBox_saving_s_type.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_s_type.FormattingEnabled = true;
            comboBox_saving_s_type.Location = new Point(24, 4);
            comboBox_saving_s_type.Name = "comboBox_saving_s_type";
            comboBox_saving_s_type.Size = new Size(100, 24);
            comboBox_saving_s_type.TabIndex = 0;
            comboBox_saving_s_type.SelectedIndexChanged += comboBox_saving_s_type_SelectedIndexChanged;
            // 
            // comboBox_saving_s_mon
            // 
            comboBox_saving_s_mon.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_s_mon.FormattingEnabled = true;
            comboBox_saving_s_mon.Location = new Point(24, 31);
            comboBox_saving_s_mon.Name = "comboBox_saving_s_mon";
            comboBox_saving_s_mon.Size = new Size(100, 24);
            comboBox_saving_s_mon.TabIndex = 1;
            // 
            // comboBox_saving_s_week
            // 
            comboBox_saving_s_week.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_s_week.FormattingEnabled = true;
            comboBox_saving_s_week.Location = new Point(134, 31);
            comboBox_saving_s_week.Name = "comboBox_saving_s_week";
            comboBox_saving_s_week.Size = new Size(100, 24);
            comboBox_saving_s_week.TabIndex = 2;
            // 
            // comboBox_saving_s_day
            // 
            comboBox_saving_s_day.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_s_day.FormattingEnabled = true;
            comboBox_saving_s_day.Location = new Point(244, 31);
            comboBox_saving_s_day.Name = "comboBox_saving_s_day";
            comboBox_saving_s_day.Size = new Size(100, 24);
            comboBox_saving_s_day.TabIndex = 3;
            // 
            // comboBox_saving_s_time
            // 
            comboBox_saving_s_time.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_s_time.FormattingEnabled = true;
            comboBox_saving_s_time.Location = new Point(354, 31);
            comboBox_saving_s_time.Name = "comboBox_saving_s_time";
            comboBox_saving_s_time.Size = new Size(100, 24);
            comboBox_saving_s_time.TabIndex = 4;
            // 
            // label_page1_saving2
            // 
            label_page1_saving2.BackColor = Color.Silver;
            label_page1_saving2.Dock = DockStyle.Fill;
            label_page1_saving2.Margin = new Padding(0);
            label_page1_saving2.Name = "label_page1_saving2";
            label_page1_saving2.TabIndex = 2;
            label_page1_saving2.Text = "End";
            label_page1_saving2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel10
            // 
            panel10.Controls.Add(comboBox_saving_e_type);
            panel10.Controls.Add(comboBox_saving_e_mon);
            panel10.Controls.Add(comboBox_saving_e_week);
            panel10.Controls.Add(comboBox_saving_e_day);
            panel10.Controls.Add(comboBox_saving_e_time);
            panel10.Dock = DockStyle.Fill;
            panel10.Margin = new Padding(0);
            panel10.Name = "panel10";
            panel10.TabIndex = 3;
            // 
            // comboBox_saving_e_type
            // 
            comboBox_saving_e_type.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_e_type.FormattingEnabled = true;
            comboBox_saving_e_type.Location = new Point(24, 4);
            comboBox_saving_e_type.Name = "comboBox_saving_e_type";
            comboBox_saving_e_type.Size = new Size(100, 24);
            comboBox_saving_e_type.TabIndex = 0;
            comboBox_saving_e_type.SelectedIndexChanged += comboBox_saving_e_type_SelectedIndexChanged;
            // 
            // comboBox_saving_e_mon
            // 
            comboBox_saving_e_mon.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_e_mon.FormattingEnabled = true;
            comboBox_saving_e_mon.Location = new Point(24, 31);
            comboBox_saving_e_mon.Name = "comboBox_saving_e_mon";
            comboBox_saving_e_mon.Size = new Size(100, 24);
            comboBox_saving_e_mon.TabIndex = 1;
            // 
            // comboBox_saving_e_week
            // 
            comboBox_saving_e_week.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_e_week.FormattingEnabled = true;
            comboBox_saving_e_week.Location = new Point(134, 31);
            comboBox_saving_e_week.Name = "comboBox_saving_e_week";
            comboBox_saving_e_week.Size = new Size(100, 24);
            comboBox_saving_e_week.TabIndex = 2;
            // 
            // comboBox_saving_e_day
            // 
            comboBox_saving_e_day.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_e_day.FormattingEnabled = true;
            comboBox_saving_e_day.Location = new Point(244, 31);
            comboBox_saving_e_day.Name = "comboBox_saving_e_day";
            comboBox_saving_e_day.Size = new Size(100, 24);
            comboBox_saving_e_day.TabIndex = 3;
            // 
            // comboBox_saving_e_time
            // 
            comboBox_saving_e_time.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_saving_e_time.FormattingEnabled = true;
            comboBox_saving_e_time.Location = new Point(354, 31);
            comboBox_saving_e_time.Name = "comboBox_saving_e_time";
            comboBox_saving_e_time.Size = new Size(100, 24);
            comboBox_saving_e_time.TabIndex = 4;
            // 
            // tabPage2
            // 
            tabPage2.BackColor = SystemColors.Window;
            tabPage2.Controls.Add(label_page2_title);
            tabPage2.Controls.Add(label_page2_line);
            tabPage2.Controls.Add(pictureBox10);
            tabPage2.Controls.Add(panel2);
            tabPage2.Controls.Add(tableLayoutPanel1);
            tabPage2.Location = new Point(4, 25);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(768, 471);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "tabPage2";
            // 
            // label_page2_title
            // 
            label_page2_title.AutoSize = true;
            label_page2_title.Font = new Font("微軟正黑體", 15.75F);
            label_page2_title.Location = new Point(8, 6);
            label_page2_title.Name = "label_page2_title";
            label_page2_title.Size = new Size(120, 27);
            label_page2_title.TabIndex = 0;
            label_page2_title.Text = "Motion";
            // 
            // label_page2_line
            // 
            label_page2_line.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label_page2_line.Location = new Point(12, 40);
            label_page2_line.Name = "label_page2_line";
            label_page2_line.Size = new Size(744, 2);
            label_page2_line.TabIndex = 1;
            // 
            // pictureBox10
            // 
            pictureBox10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox10.Cursor = Cursors.Hand;
            pictureBox10.Image = Resources.Help;
            pictureBox10.Location = new Point(728, 8);
            pictureBox10.Name = "pictureBox10";
            pictureBox10.Size = new Size(24, 24);
            pictureBox10.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox10.TabIndex = 2;
            pictureBox10.TabStop = false;
            pictureBox10.Click += pictureBox10_Click;
            pictureBox10.MouseEnter += pictureBox10_MouseEnter;
            pictureBox10.MouseLeave += pictureBox10_MouseLeave;
            // 
            // panel2
            // 
            panel2.Controls.Add(pictureBox_page2_checkbox);
            panel2.Controls.Add(label_page2_checkmsg);
            panel2.Location = new Point(12, 44);
            panel2.Name = "panel2";
            panel2.Size = new Size(400, 26);
            panel2.TabIndex = 3;
            // 
            // pictureBox_page2_checkbox
            // 
            pictureBox_page2_checkbox.Cursor = Cursors.Hand;
            pictureBox_page2_checkbox.Image = Resources.UnCheck;
            pictureBox_page2_checkbox.Location = new Point(3, 6);
            pictureBox_page2_checkbox.Name = "pictureBox_page2_checkbox";
            pictureBox_page2_checkbox.Size = new Size(14, 14);
            pictureBox_page2_checkbox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_page2_checkbox.TabIndex = 0;
            pictureBox_page2_checkbox.TabStop = false;
            pictureBox_page2_checkbox.Click += pictureBox_page2_checkbox_Click;
            // 
            // label_page2_checkmsg
            // 
            label_page2_checkmsg.AutoSize = true;
            label_page2_checkmsg.Cursor = Cursors.Hand;
            label_page2_checkmsg.Location = new Point(22, 4);
            label_page2_checkmsg.Name = "label_page2_checkmsg";
            label_page2_checkmsg.Size = new Size(60, 16);
            label_page2_checkmsg.TabIndex = 1;
            label_page2_checkmsg.Text = "Enable";
            label_page2_checkmsg.Click += label_page2_checkmsg_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 6;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 4.89F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.15F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 46.2F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.59F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.59F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.59F));
            tableLayoutPanel1.Controls.Add(panel29, 0, 0);
            tableLayoutPanel1.Controls.Add(label_page2_area, 1, 0);
            tableLayoutPanel1.Controls.Add(label_page2_rule, 2, 0);
            tableLayoutPanel1.Controls.Add(label_page2_sen, 3, 0);
            tableLayoutPanel1.Controls.Add(label_page2_sec, 4, 0);
            tableLayoutPanel1.Controls.Add(label_page_ratio, 5, 0);
            tableLayoutPanel1.Controls.Add(panel11, 0, 1);
            tableLayoutPanel1.Controls.Add(label2, 1, 1);
            tableLayoutPanel1.Controls.Add(panel18, 2, 1);
            tableLayoutPanel1.Controls.Add(panel20, 3, 1);
            tableLayoutPanel1.Controls.Add(panel21, 4, 1);
            tableLayoutPanel1.Controls.Add(panel24, 5, 1);
            tableLayoutPanel1.Controls.Add(panel15, 0, 2);
            tableLayoutPanel1.Controls.Add(label17, 1, 2);
            tableLayoutPanel1.Controls.Add(panel8, 2, 2);
            tableLayoutPanel1.Controls.Add(panel22, 3, 2);
            tableLayoutPanel1.Controls.Add(panel23, 4, 2);
            tableLayoutPanel1.Controls.Add(panel25, 5, 2);
            tableLayoutPanel1.Controls.Add(panel14, 0, 3);
            tableLayoutPanel1.Controls.Add(label18, 1, 3);
            tableLayoutPanel1.Controls.Add(panel13, 2, 3);
            tableLayoutPanel1.Controls.Add(panel28, 3, 3);
            tableLayoutPanel1.Controls.Add(panel27, 4, 3);
            tableLayoutPanel1.Controls.Add(panel26, 5, 3);
            tableLayoutPanel1.Location = new Point(12, 80);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 13.51F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 28.83F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 28.83F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 28.83F));
            tableLayoutPanel1.Size = new Size(744, 227);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // panel29
            // 
            panel29.Controls.Add(pictureBoxMotionAllc);
            panel29.Dock = DockStyle.Fill;
            panel29.Margin = new Padding(0);
            panel29.Name = "panel29";
            panel29.TabIndex = 0;
            // 
            // pictureBoxMotionAllc
            // 
            pictureBoxMotionAllc.Cursor = Cursors.Hand;
            pictureBoxMotionAllc.Image = Resources.UnCheck;
            pictureBoxMotionAllc.Location = new Point(11, 8);
            pictureBoxMotionAllc.Name = "pictureBoxMotionAllc";
            pictureBoxMotionAllc.Size = new Size(14, 14);
            pictureBoxMotionAllc.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxMotionAllc.TabIndex = 0;
            pictureBoxMotionAllc.TabStop = false;
            pictureBoxMotionAllc.Click += pictureBoxMotionAllc_Click;
            // 
            // label_page2_area
            // 
            label_page2_area.BackColor = Color.Silver;
            label_page2_area.Dock = DockStyle.Fill;
            label_page2_area.Margin = new Padding(0);
            label_page2_area.Name = "label_page2_area";
            label_page2_area.TabIndex = 1;
            label_page2_area.Text = "Region";
            label_page2_area.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page2_rule
            // 
            label_page2_rule.BackColor = Color.Silver;
            label_page2_rule.Dock = DockStyle.Fill;
            label_page2_rule.Margin = new Padding(0);
            label_page2_rule.Name = "label_page2_rule";
            label_page2_rule.TabIndex = 2;
            label_page2_rule.Text = "Size";
            label_page2_rule.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page2_sen
            // 
            label_page2_sen.BackColor = Color.Silver;
            label_page2_sen.Dock = DockStyle.Fill;
            label_page2_sen.Margin = new Padding(0);
            label_page2_sen.Name = "label_page2_sen";
            label_page2_sen.TabIndex = 3;
            label_page2_sen.Text = "Sensitivity";
            label_page2_sen.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page2_sec
            // 
            label_page2_sec.BackColor = Color.Silver;
            label_page2_sec.Dock = DockStyle.Fill;
            label_page2_sec.Margin = new Padding(0);
            label_page2_sec.Name = "label_page2_sec";
            label_page2_sec.TabIndex = 4;
            label_page2_sec.Text = "Time";
            label_page2_sec.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page_ratio
            // 
            label_page_ratio.BackColor = Color.Silver;
            label_page_ratio.Dock = DockStyle.Fill;
            label_page_ratio.Margin = new Padding(0);
            label_page_ratio.Name = "label_page_ratio";
            label_page_ratio.TabIndex = 5;
            label_page_ratio.Text = "Threshold";
            label_page_ratio.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel11
            // 
            panel11.Controls.Add(pictureBoxMotionC1);
            panel11.Dock = DockStyle.Fill;
            panel11.Margin = new Padding(0);
            panel11.Name = "panel11";
            panel11.TabIndex = 6;
            // 
            // pictureBoxMotionC1
            // 
            pictureBoxMotionC1.Cursor = Cursors.Hand;
            pictureBoxMotionC1.Image = Resources.UnCheck;
            pictureBoxMotionC1.Location = new Point(11, 24);
            pictureBoxMotionC1.Name = "pictureBoxMotionC1";
            pictureBoxMotionC1.Size = new Size(14, 14);
            pictureBoxMotionC1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxMotionC1.TabIndex = 0;
            pictureBoxMotionC1.TabStop = false;
            pictureBoxMotionC1.Click += pictureBoxMotionC1_Click;
            // 
            // label2
            // 
            label2.Dock = DockStyle.Fill;
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.TabIndex = 7;
            label2.Text = "1";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel18
            // 
            panel18.Controls.Add(radioButtonMontionAll1);
            panel18.Controls.Add(radioButtonMontionB1);
            panel18.Controls.Add(radioButtonMontionC1);
            panel18.Controls.Add(textBoxMotionSX1);
            panel18.Controls.Add(label19);
            panel18.Controls.Add(textBoxMotionSY1);
            panel18.Controls.Add(label20);
            panel18.Controls.Add(textBoxMotionEX1);
            panel18.Controls.Add(label21);
            panel18.Controls.Add(textBoxMotionEY1);
            panel18.Dock = DockStyle.Fill;
            panel18.Margin = new Padding(0);
            panel18.Name = "panel18";
            panel18.TabIndex = 8;
            // 
            // radioButtonMontionAll1
            // 
            radioButtonMontionAll1.AutoSize = true;
            radioButtonMontionAll1.Checked = true;
            radioButtonMontionAll1.Location = new Point(3, 4);
            radioButtonMontionAll1.Name = "radioButtonMontionAll1";
            radioButtonMontionAll1.TabIndex = 0;
            radioButtonMontionAll1.Text = "Full";
            radioButtonMontionAll1.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionB1
            // 
            radioButtonMontionB1.AutoSize = true;
            radioButtonMontionB1.Location = new Point(170, 4);
            radioButtonMontionB1.Name = "radioButtonMontionB1";
            radioButtonMontionB1.TabIndex = 1;
            radioButtonMontionB1.Text = "Keep size";
            radioButtonMontionB1.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionC1
            // 
            radioButtonMontionC1.Location = new Point(3, 36);
            radioButtonMontionC1.Name = "radioButtonMontionC1";
            radioButtonMontionC1.Size = new Size(16, 16);
            radioButtonMontionC1.TabIndex = 2;
            radioButtonMontionC1.Text = "";
            radioButtonMontionC1.UseVisualStyleBackColor = true;
            // 
            // textBoxMotionSX1
            // 
            textBoxMotionSX1.Location = new Point(22, 33);
            textBoxMotionSX1.Name = "textBoxMotionSX1";
            textBoxMotionSX1.Size = new Size(50, 23);
            textBoxMotionSX1.TabIndex = 3;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(74, 36);
            label19.Name = "label19";
            label19.Size = new Size(11, 16);
            label19.TabIndex = 4;
            label19.Text = ",";
            // 
            // textBoxMotionSY1
            // 
            textBoxMotionSY1.Location = new Point(88, 33);
            textBoxMotionSY1.Name = "textBoxMotionSY1";
            textBoxMotionSY1.Size = new Size(50, 23);
            textBoxMotionSY1.TabIndex = 5;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(140, 36);
            label20.Name = "label20";
            label20.Size = new Size(11, 16);
            label20.TabIndex = 6;
            label20.Text = "-";
            // 
            // textBoxMotionEX1
            // 
            textBoxMotionEX1.Location = new Point(154, 33);
            textBoxMotionEX1.Name = "textBoxMotionEX1";
            textBoxMotionEX1.Size = new Size(50, 23);
            textBoxMotionEX1.TabIndex = 7;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(206, 36);
            label21.Name = "label21";
            label21.Size = new Size(11, 16);
            label21.TabIndex = 8;
            label21.Text = ",";
            // 
            // textBoxMotionEY1
            // 
            textBoxMotionEY1.Location = new Point(220, 33);
            textBoxMotionEY1.Name = "textBoxMotionEY1";
            textBoxMotionEY1.Size = new Size(50, 23);
            textBoxMotionEY1.TabIndex = 9;
            // 
            // panel20
            // 
            panel20.Controls.Add(comboBox_montionSen1);
            panel20.Dock = DockStyle.Fill;
            panel20.Margin = new Padding(0);
            panel20.Name = "panel20";
            panel20.TabIndex = 9;
            // 
            // comboBox_montionSen1
            // 
            comboBox_montionSen1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSen1.FormattingEnabled = true;
            comboBox_montionSen1.Location = new Point(8, 20);
            comboBox_montionSen1.Name = "comboBox_montionSen1";
            comboBox_montionSen1.Size = new Size(84, 24);
            comboBox_montionSen1.TabIndex = 0;
            // 
            // panel21
            // 
            panel21.Controls.Add(comboBox_montionSec1);
            panel21.Dock = DockStyle.Fill;
            panel21.Margin = new Padding(0);
            panel21.Name = "panel21";
            panel21.TabIndex = 10;
            // 
            // comboBox_montionSec1
            // 
            comboBox_montionSec1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSec1.FormattingEnabled = true;
            comboBox_montionSec1.Location = new Point(8, 20);
            comboBox_montionSec1.Name = "comboBox_montionSec1";
            comboBox_montionSec1.Size = new Size(84, 24);
            comboBox_montionSec1.TabIndex = 0;
            // 
            // panel24
            // 
            panel24.Controls.Add(comboBox_montionR1);
            panel24.Dock = DockStyle.Fill;
            panel24.Margin = new Padding(0);
            panel24.Name = "panel24";
            panel24.TabIndex = 11;
            // 
            // comboBox_montionR1
            // 
            comboBox_montionR1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionR1.FormattingEnabled = true;
            comboBox_montionR1.Location = new Point(8, 20);
            comboBox_montionR1.Name = "comboBox_montionR1";
            comboBox_montionR1.Size = new Size(84, 24);
            comboBox_montionR1.TabIndex = 0;
            // 
            // panel15
            // 
            panel15.Controls.Add(pictureBoxMotionC2);
            panel15.Dock = DockStyle.Fill;
            panel15.Margin = new Padding(0);
            panel15.Name = "panel15";
            panel15.TabIndex = 12;
            // 
            // pictureBoxMotionC2
            // 
            pictureBoxMotionC2.Cursor = Cursors.Hand;
            pictureBoxMotionC2.Image = Resources.UnCheck;
            pictureBoxMotionC2.Location = new Point(11, 24);
            pictureBoxMotionC2.Name = "pictureBoxMotionC2";
            pictureBoxMotionC2.Size = new Size(14, 14);
            pictureBoxMotionC2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxMotionC2.TabIndex = 0;
            pictureBoxMotionC2.TabStop = false;
            pictureBoxMotionC2.Click += pictureBoxMotionC2_Click;
            // 
            // label17
            // 
            label17.Dock = DockStyle.Fill;
            label17.Margin = new Padding(0);
            label17.Name = "label17";
            label17.TabIndex = 13;
            label17.Text = "2";
            label17.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel8
            // 
            panel8.Controls.Add(radioButtonMontionAll2);
            panel8.Controls.Add(radioButtonMontionB2);
            panel8.Controls.Add(radioButtonMontionC2);
            panel8.Controls.Add(textBoxMotionSX2);
            panel8.Controls.Add(label24);
            panel8.Controls.Add(textBoxMotionSY2);
            panel8.Controls.Add(label23);
            panel8.Controls.Add(textBoxMotionEX2);
            panel8.Controls.Add(label22);
            panel8.Controls.Add(textBoxMotionEY2);
            panel8.Dock = DockStyle.Fill;
            panel8.Margin = new Padding(0);
            panel8.Name = "panel8";
            panel8.TabIndex = 14;
            // 
            // radioButtonMontionAll2
            // 
            radioButtonMontionAll2.AutoSize = true;
            radioButtonMontionAll2.Checked = true;
            radioButtonMontionAll2.Location = new Point(3, 4);
            radioButtonMontionAll2.Name = "radioButtonMontionAll2";
            radioButtonMontionAll2.TabIndex = 0;
            radioButtonMontionAll2.Text = "Full";
            radioButtonMontionAll2.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionB2
            // 
            radioButtonMontionB2.AutoSize = true;
            radioButtonMontionB2.Location = new Point(170, 4);
            radioButtonMontionB2.Name = "radioButtonMontionB2";
            radioButtonMontionB2.TabIndex = 1;
            radioButtonMontionB2.Text = "Keep size";
            radioButtonMontionB2.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionC2
            // 
            radioButtonMontionC2.Location = new Point(3, 36);
            radioButtonMontionC2.Name = "radioButtonMontionC2";
            radioButtonMontionC2.Size = new Size(16, 16);
            radioButtonMontionC2.TabIndex = 2;
            radioButtonMontionC2.Text = "";
            radioButtonMontionC2.UseVisualStyleBackColor = true;
            // 
            // textBoxMotionSX2
            // 
            textBoxMotionSX2.Location = new Point(22, 33);
            textBoxMotionSX2.Name = "textBoxMotionSX2";
            textBoxMotionSX2.Size = new Size(50, 23);
            textBoxMotionSX2.TabIndex = 3;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(74, 36);
            label24.Name = "label24";
            label24.Size = new Size(11, 16);
            label24.TabIndex = 4;
            label24.Text = ",";
            // 
            // textBoxMotionSY2
            // 
            textBoxMotionSY2.Location = new Point(88, 33);
            textBoxMotionSY2.Name = "textBoxMotionSY2";
            textBoxMotionSY2.Size = new Size(50, 23);
            textBoxMotionSY2.TabIndex = 5;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(140, 36);
            label23.Name = "label23";
            label23.Size = new Size(11, 16);
            label23.TabIndex = 6;
            label23.Text = "-";
            // 
            // textBoxMotionEX2
            // 
            textBoxMotionEX2.Location = new Point(154, 33);
            textBoxMotionEX2.Name = "textBoxMotionEX2";
            textBoxMotionEX2.Size = new Size(50, 23);
            textBoxMotionEX2.TabIndex = 7;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(206, 36);
            label22.Name = "label22";
            label22.Size = new Size(11, 16);
            label22.TabIndex = 8;
            label22.Text = ",";
            // 
            // textBoxMotionEY2
            // 
            textBoxMotionEY2.Location = new Point(220, 33);
            textBoxMotionEY2.Name = "textBoxMotionEY2";
            textBoxMotionEY2.Size = new Size(50, 23);
            textBoxMotionEY2.TabIndex = 9;
            // 
            // panel22
            // 
            panel22.Controls.Add(comboBox_montionSen2);
            panel22.Dock = DockStyle.Fill;
            panel22.Margin = new Padding(0);
            panel22.Name = "panel22";
            panel22.TabIndex = 15;
            // 
            // comboBox_montionSen2
            // 
            comboBox_montionSen2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSen2.FormattingEnabled = true;
            comboBox_montionSen2.Location = new Point(8, 20);
            comboBox_montionSen2.Name = "comboBox_montionSen2";
            comboBox_montionSen2.Size = new Size(84, 24);
            comboBox_montionSen2.TabIndex = 0;
            // 
            // panel23
            // 
            panel23.Controls.Add(comboBox_montionSec2);
            panel23.Dock = DockStyle.Fill;
            panel23.Margin = new Padding(0);
            panel23.Name = "panel23";
            panel23.TabIndex = 16;
            // 
            // comboBox_montionSec2
            // 
            comboBox_montionSec2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSec2.FormattingEnabled = true;
            comboBox_montionSec2.Location = new Point(8, 20);
            comboBox_montionSec2.Name = "comboBox_montionSec2";
            comboBox_montionSec2.Size = new Size(84, 24);
            comboBox_montionSec2.TabIndex = 0;
            // 
            // panel25
            // 
            panel25.Controls.Add(comboBox_montionR2);
            panel25.Dock = DockStyle.Fill;
            panel25.Margin = new Padding(0);
            panel25.Name = "panel25";
            panel25.TabIndex = 17;
            // 
            // comboBox_montionR2
            // 
            comboBox_montionR2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionR2.FormattingEnabled = true;
            comboBox_montionR2.Location = new Point(8, 20);
            comboBox_montionR2.Name = "comboBox_montionR2";
            comboBox_montionR2.Size = new Size(84, 24);
            comboBox_montionR2.TabIndex = 0;
            // 
            // panel14
            // 
            panel14.Controls.Add(pictureBoxMotionC3);
            panel14.Dock = DockStyle.Fill;
            panel14.Margin = new Padding(0);
            panel14.Name = "panel14";
            panel14.TabIndex = 18;
            // 
            // pictureBoxMotionC3
            // 
            pictureBoxMotionC3.Cursor = Cursors.Hand;
            pictureBoxMotionC3.Image = Resources.UnCheck;
            pictureBoxMotionC3.Location = new Point(11, 24);
            pictureBoxMotionC3.Name = "pictureBoxMotionC3";
            pictureBoxMotionC3.Size = new Size(14, 14);
            pictureBoxMotionC3.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxMotionC3.TabIndex = 0;
            pictureBoxMotionC3.TabStop = false;
            pictureBoxMotionC3.Click += pictureBoxMotionC3_Click;
            // 
            // label18
            // 
            label18.Dock = DockStyle.Fill;
            label18.Margin = new Padding(0);
            label18.Name = "label18";
            label18.TabIndex = 19;
            label18.Text = "3";
            label18.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel13
            // 
            panel13.Controls.Add(radioButtonMontionAll3);
            panel13.Controls.Add(radioButtonMontionB3);
            panel13.Controls.Add(radioButtonMontionC3);
            panel13.Controls.Add(textBoxMotionSX3);
            panel13.Controls.Add(label27);
            panel13.Controls.Add(textBoxMotionSY3);
            panel13.Controls.Add(label26);
            panel13.Controls.Add(textBoxMotionEX3);
            panel13.Controls.Add(label25);
            panel13.Controls.Add(textBoxMotionEY3);
            panel13.Dock = DockStyle.Fill;
            panel13.Margin = new Padding(0);
            panel13.Name = "panel13";
            panel13.TabIndex = 20;
            // 
            // radioButtonMontionAll3
            // 
            radioButtonMontionAll3.AutoSize = true;
            radioButtonMontionAll3.Checked = true;
            radioButtonMontionAll3.Location = new Point(3, 4);
            radioButtonMontionAll3.Name = "radioButtonMontionAll3";
            radioButtonMontionAll3.TabIndex = 0;
            radioButtonMontionAll3.Text = "Full";
            radioButtonMontionAll3.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionB3
            // 
            radioButtonMontionB3.AutoSize = true;
            radioButtonMontionB3.Location = new Point(170, 4);
            radioButtonMontionB3.Name = "radioButtonMontionB3";
            radioButtonMontionB3.TabIndex = 1;
            radioButtonMontionB3.Text = "Keep size";
            radioButtonMontionB3.UseVisualStyleBackColor = true;
            // 
            // radioButtonMontionC3
            // 
            radioButtonMontionC3.Location = new Point(3, 36);
            radioButtonMontionC3.Name = "radioButtonMontionC3";
            radioButtonMontionC3.Size = new Size(16, 16);
            radioButtonMontionC3.TabIndex = 2;
            radioButtonMontionC3.Text = "";
            radioButtonMontionC3.UseVisualStyleBackColor = true;
            // 
            // textBoxMotionSX3
            // 
            textBoxMotionSX3.Location = new Point(22, 33);
            textBoxMotionSX3.Name = "textBoxMotionSX3";
            textBoxMotionSX3.Size = new Size(50, 23);
            textBoxMotionSX3.TabIndex = 3;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new Point(74, 36);
            label27.Name = "label27";
            label27.Size = new Size(11, 16);
            label27.TabIndex = 4;
            label27.Text = ",";
            // 
            // textBoxMotionSY3
            // 
            textBoxMotionSY3.Location = new Point(88, 33);
            textBoxMotionSY3.Name = "textBoxMotionSY3";
            textBoxMotionSY3.Size = new Size(50, 23);
            textBoxMotionSY3.TabIndex = 5;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(140, 36);
            label26.Name = "label26";
            label26.Size = new Size(11, 16);
            label26.TabIndex = 6;
            label26.Text = "-";
            // 
            // textBoxMotionEX3
            // 
            textBoxMotionEX3.Location = new Point(154, 33);
            textBoxMotionEX3.Name = "textBoxMotionEX3";
            textBoxMotionEX3.Size = new Size(50, 23);
            textBoxMotionEX3.TabIndex = 7;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new Point(206, 36);
            label25.Name = "label25";
            label25.Size = new Size(11, 16);
            label25.TabIndex = 8;
            label25.Text = ",";
            // 
            // textBoxMotionEY3
            // 
            textBoxMotionEY3.Location = new Point(220, 33);
            textBoxMotionEY3.Name = "textBoxMotionEY3";
            textBoxMotionEY3.Size = new Size(50, 23);
            textBoxMotionEY3.TabIndex = 9;
            // 
            // panel28
            // 
            panel28.Controls.Add(comboBox_montionSen3);
            panel28.Dock = DockStyle.Fill;
            panel28.Margin = new Padding(0);
            panel28.Name = "panel28";
            panel28.TabIndex = 21;
            // 
            // comboBox_montionSen3
            // 
            comboBox_montionSen3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSen3.FormattingEnabled = true;
            comboBox_montionSen3.Location = new Point(8, 20);
            comboBox_montionSen3.Name = "comboBox_montionSen3";
            comboBox_montionSen3.Size = new Size(84, 24);
            comboBox_montionSen3.TabIndex = 0;
            // 
            // panel27
            // 
            panel27.Controls.Add(comboBox_montionSec3);
            panel27.Dock = DockStyle.Fill;
            panel27.Margin = new Padding(0);
            panel27.Name = "panel27";
            panel27.TabIndex = 22;
            // 
            // comboBox_montionSec3
            // 
            comboBox_montionSec3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionSec3.FormattingEnabled = true;
            comboBox_montionSec3.Location = new Point(8, 20);
            comboBox_montionSec3.Name = "comboBox_montionSec3";
            comboBox_montionSec3.Size = new Size(84, 24);
            comboBox_montionSec3.TabIndex = 0;
            // 
            // panel26
            // 
            panel26.Controls.Add(comboBox_montionR3);
            panel26.Dock = DockStyle.Fill;
            panel26.Margin = new Padding(0);
            panel26.Name = "panel26";
            panel26.TabIndex = 23;
            // 
            // comboBox_montionR3
            // 
            comboBox_montionR3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_montionR3.FormattingEnabled = true;
            comboBox_montionR3.Location = new Point(8, 20);
            comboBox_montionR3.Name = "comboBox_montionR3";
            comboBox_montionR3.Size = new Size(84, 24);
            comboBox_montionR3.TabIndex = 0;
            // 
            // tabPage3
            // 
            tabPage3.BackColor = SystemColors.Window;
            tabPage3.Controls.Add(label_page3_title);
            tabPage3.Controls.Add(label_page3_line);
            tabPage3.Controls.Add(panel3);
            tabPage3.Controls.Add(tableLayoutPanel2);
            tabPage3.Controls.Add(tableLayoutPanel3);
            tabPage3.Location = new Point(4, 25);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(768, 471);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "tabPage3";
            // 
            // label_page3_title
            // 
            label_page3_title.AutoSize = true;
            label_page3_title.Font = new Font("微軟正黑體", 15.75F);
            label_page3_title.Location = new Point(8, 6);
            label_page3_title.Name = "label_page3_title";
            label_page3_title.Size = new Size(120, 27);
            label_page3_title.TabIndex = 0;
            label_page3_title.Text = "Video / Audio";
            // 
            // label_page3_line
            // 
            label_page3_line.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label_page3_line.Location = new Point(12, 40);
            label_page3_line.Name = "label_page3_line";
            label_page3_line.Size = new Size(744, 2);
            label_page3_line.TabIndex = 1;
            // 
            // panel3
            // 
            panel3.Controls.Add(pictureBox_page3_checkbox);
            panel3.Controls.Add(label_page3_checkmsg);
            panel3.Location = new Point(12, 44);
            panel3.Name = "panel3";
            panel3.Size = new Size(400, 26);
            panel3.TabIndex = 2;
            // 
            // pictureBox_page3_checkbox
            // 
            pictureBox_page3_checkbox.Cursor = Cursors.Hand;
            pictureBox_page3_checkbox.Image = Resources.UnCheck;
            pictureBox_page3_checkbox.Location = new Point(3, 6);
            pictureBox_page3_checkbox.Name = "pictureBox_page3_checkbox";
            pictureBox_page3_checkbox.Size = new Size(14, 14);
            pictureBox_page3_checkbox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_page3_checkbox.TabIndex = 0;
            pictureBox_page3_checkbox.TabStop = false;
            pictureBox_page3_checkbox.Click += pictureBox_page3_checkbox_Click;
            // 
            // label_page3_checkmsg
            // 
            label_page3_checkmsg.AutoSize = true;
            label_page3_checkmsg.Cursor = Cursors.Hand;
            label_page3_checkmsg.Location = new Point(22, 4);
            label_page3_checkmsg.Name = "label_page3_checkmsg";
            label_page3_checkmsg.Size = new Size(60, 16);
            label_page3_checkmsg.TabIndex = 1;
            label_page3_checkmsg.Text = "Enable";
            label_page3_checkmsg.Click += label_page3_checkmsg_Click;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = SystemColors.Control;
            tableLayoutPanel2.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel2.ColumnCount = 4;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.87F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.71F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.71F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.71F));
            tableLayoutPanel2.Controls.Add(label_page3_field1, 0, 0);
            tableLayoutPanel2.Controls.Add(panel16, 1, 0);
            tableLayoutPanel2.SetColumnSpan(panel16, 3);
            tableLayoutPanel2.Controls.Add(label_page3_field2, 0, 1);
            tableLayoutPanel2.Controls.Add(label_page3_field14, 1, 1);
            tableLayoutPanel2.Controls.Add(label_page3_field15, 2, 1);
            tableLayoutPanel2.Controls.Add(label_page3_field16, 3, 1);
            tableLayoutPanel2.Controls.Add(label_page3_field3, 0, 2);
            tableLayoutPanel2.Controls.Add(panel30, 1, 2);
            tableLayoutPanel2.Controls.Add(panel31, 2, 2);
            tableLayoutPanel2.Controls.Add(panel32, 3, 2);
            tableLayoutPanel2.Controls.Add(label_page3_field4, 0, 3);
            tableLayoutPanel2.Controls.Add(panel33, 1, 3);
            tableLayoutPanel2.Controls.Add(panel34, 2, 3);
            tableLayoutPanel2.Controls.Add(panel35, 3, 3);
            tableLayoutPanel2.Controls.Add(label_page3_field5, 0, 4);
            tableLayoutPanel2.Controls.Add(panel36, 1, 4);
            tableLayoutPanel2.Controls.Add(panel37, 2, 4);
            tableLayoutPanel2.Controls.Add(panel38, 3, 4);
            tableLayoutPanel2.Controls.Add(label_page3_field6, 0, 5);
            tableLayoutPanel2.Controls.Add(panel39, 1, 5);
            tableLayoutPanel2.Controls.Add(panel40, 2, 5);
            tableLayoutPanel2.Controls.Add(panel41, 3, 5);
            tableLayoutPanel2.Controls.Add(label_page3_field7, 0, 6);
            tableLayoutPanel2.Controls.Add(panel42, 1, 6);
            tableLayoutPanel2.Controls.Add(panel43, 2, 6);
            tableLayoutPanel2.Controls.Add(panel44, 3, 6);
            tableLayoutPanel2.Controls.Add(label_page3_field8, 0, 7);
            tableLayoutPanel2.Controls.Add(panel45, 1, 7);
            tableLayoutPanel2.Controls.Add(panel46, 2, 7);
            tableLayoutPanel2.Controls.Add(panel47, 3, 7);
            tableLayoutPanel2.Controls.Add(label_page3_field9, 0, 8);
            tableLayoutPanel2.Controls.Add(panel48, 1, 8);
            tableLayoutPanel2.Controls.Add(panel49, 2, 8);
            tableLayoutPanel2.Controls.Add(panel50, 3, 8);
            tableLayoutPanel2.Controls.Add(label_page3_field10, 0, 9);
            tableLayoutPanel2.Controls.Add(panel51, 1, 9);
            tableLayoutPanel2.Controls.Add(panel52, 2, 9);
            tableLayoutPanel2.Controls.Add(panel53, 3, 9);
            tableLayoutPanel2.Location = new Point(12, 76);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 10;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0F));
            tableLayoutPanel2.Size = new Size(744, 281);
            tableLayoutPanel2.TabIndex = 3;
            // 
            // label_page3_field1
            // 
            label_page3_field1.BackColor = Color.Silver;
            label_page3_field1.Dock = DockStyle.Fill;
            label_page3_field1.Margin = new Padding(0);
            label_page3_field1.Name = "label_page3_field1";
            label_page3_field1.TabIndex = 0;
            label_page3_field1.Text = "Stream";
            label_page3_field1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel16
            // 
            panel16.Controls.Add(radioButton_page3_stream1);
            panel16.Controls.Add(radioButton_page3_stream2);
            panel16.Controls.Add(radioButton_page3_stream3);
            panel16.Dock = DockStyle.Fill;
            panel16.Margin = new Padding(0);
            panel16.Name = "panel16";
            panel16.TabIndex = 1;
            // 
            // radioButton_page3_stream1
            // 
            radioButton_page3_stream1.AutoSize = true;
            radioButton_page3_stream1.Location = new Point(4, 2);
            radioButton_page3_stream1.Name = "radioButton_page3_stream1";
            radioButton_page3_stream1.TabIndex = 0;
            radioButton_page3_stream1.Text = "Single";
            radioButton_page3_stream1.UseVisualStyleBackColor = true;
            radioButton_page3_stream1.CheckedChanged += radioButton_page3_stream1_CheckedChanged;
            // 
            // radioButton_page3_stream2
            // 
            radioButton_page3_stream2.AutoSize = true;
            radioButton_page3_stream2.Location = new Point(194, 2);
            radioButton_page3_stream2.Name = "radioButton_page3_stream2";
            radioButton_page3_stream2.TabIndex = 1;
            radioButton_page3_stream2.Text = "Dual";
            radioButton_page3_stream2.UseVisualStyleBackColor = true;
            radioButton_page3_stream2.CheckedChanged += radioButton_page3_stream2_CheckedChanged;
            // 
            // radioButton_page3_stream3
            // 
            radioButton_page3_stream3.AutoSize = true;
            radioButton_page3_stream3.Location = new Point(384, 2);
            radioButton_page3_stream3.Name = "radioButton_page3_stream3";
            radioButton_page3_stream3.TabIndex = 2;
            radioButton_page3_stream3.Text = "Triple";
            radioButton_page3_stream3.UseVisualStyleBackColor = true;
            radioButton_page3_stream3.CheckedChanged += radioButton_page3_stream3_CheckedChanged;
            // 
            // label_page3_field2
            // 
            label_page3_field2.BackColor = Color.Silver;
            label_page3_field2.Dock = DockStyle.Fill;
            label_page3_field2.Margin = new Padding(0);
            label_page3_field2.Name = "label_page3_field2";
            label_page3_field2.TabIndex = 2;
            label_page3_field2.Text = "Stream setting";
            label_page3_field2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label_page3_field14
            // 
            label_page3_field14.BackColor = Color.Silver;
            label_page3_field14.Dock = DockStyle.Fill;
            label_page3_field14.Margin = new Padding(0);
            label_page3_field14.Name = "label_page3_field14";
            label_page3_field14.TabIndex = 3;
            label_page3_field14.Text = "Stream 1";
            label_page3_field14.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page3_field15
            // 
            label_page3_field15.BackColor = Color.Silver;
            label_page3_field15.Dock = DockStyle.Fill;
            label_page3_field15.Margin = new Padding(0);
            label_page3_field15.Name = "label_page3_field15";
            label_page3_field15.TabIndex = 4;
            label_page3_field15.Text = "Stream 2";
            label_page3_field15.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page3_field16
            // 
            label_page3_field16.BackColor = Color.Silver;
            label_page3_field16.Dock = DockStyle.Fill;
            label_page3_field16.Margin = new Padding(0);
            label_page3_field16.Name = "label_page3_field16";
            label_page3_field16.TabIndex = 5;
            label_page3_field16.Text = "Stream 3";
            label_page3_field16.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_page3_field3
            // 
            label_page3_field3.BackColor = Color.Silver;
            label_page3_field3.Dock = DockStyle.Fill;
            label_page3_field3.Margin = new Padding(0);
            label_page3_field3.Name = "label_page3_field3";
            label_page3_field3.TabIndex = 6;
            label_page3_field3.Text = "Encoder";
            label_page3_field3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel30
            // 
            panel30.Controls.Add(comboBox_page3_encoder1);
            panel30.Dock = DockStyle.Fill;
            panel30.Margin = new Padding(0);
            panel30.Name = "panel30";
            panel30.TabIndex = 7;
            // 
            // comboBox_page3_encoder1
            // 
            comboBox_page3_encoder1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_encoder1.FormattingEnabled = true;
            comboBox_page3_encoder1.Location = new Point(4, 1);
            comboBox_page3_encoder1.Name = "comboBox_page3_encoder1";
            comboBox_page3_encoder1.Size = new Size(180, 24);
            comboBox_page3_encoder1.TabIndex = 0;
            comboBox_page3_encoder1.SelectedIndexChanged += comboBox_page3_encoder1_SelectedIndexChanged;
            // 
            // panel31
            // 
            panel31.Controls.Add(comboBox_page3_encoder2);
            panel31.Dock = DockStyle.Fill;
            panel31.Margin = new Padding(0);
            panel31.Name = "panel31";
            panel31.TabIndex = 8;
            // 
            // comboBox_page3_encoder2
            // 
            comboBox_page3_encoder2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_encoder2.FormattingEnabled = true;
            comboBox_page3_encoder2.Location = new Point(4, 1);
            comboBox_page3_encoder2.Name = "comboBox_page3_encoder2";
            comboBox_page3_encoder2.Size = new Size(180, 24);
            comboBox_page3_encoder2.TabIndex = 0;
            comboBox_page3_encoder2.SelectedIndexChanged += comboBox_page3_encoder2_SelectedIndexChanged;
            // 
            // panel32
            // 
            panel32.Controls.Add(comboBox_page3_encoder3);
            panel32.Dock = DockStyle.Fill;
            panel32.Margin = new Padding(0);
            panel32.Name = "panel32";
            panel32.TabIndex = 9;
            // 
            // comboBox_page3_encoder3
            // 
            comboBox_page3_encoder3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_encoder3.FormattingEnabled = true;
            comboBox_page3_encoder3.Location = new Point(4, 1);
            comboBox_page3_encoder3.Name = "comboBox_page3_encoder3";
            comboBox_page3_encoder3.Size = new Size(180, 24);
            comboBox_page3_encoder3.TabIndex = 0;
            comboBox_page3_encoder3.SelectedIndexChanged += comboBox_page3_encoder3_SelectedIndexChanged;
            // 
            // label_page3_field4
            // 
            label_page3_field4.BackColor = Color.Silver;
            label_page3_field4.Dock = DockStyle.Fill;
            label_page3_field4.Margin = new Padding(0);
            label_page3_field4.Name = "label_page3_field4";
            label_page3_field4.TabIndex = 10;
            label_page3_field4.Text = "Resolution";
            label_page3_field4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel33
            // 
            panel33.Controls.Add(comboBox_page3_resolution1);
            panel33.Dock = DockStyle.Fill;
            panel33.Margin = new Padding(0);
            panel33.Name = "panel33";
            panel33.TabIndex = 11;
            // 
            // comboBox_page3_resolution1
            // 
            comboBox_page3_resolution1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_resolution1.FormattingEnabled = true;
            comboBox_page3_resolution1.Location = new Point(4, 1);
            comboBox_page3_resolution1.Name = "comboBox_page3_resolution1";
            comboBox_page3_resolution1.Size = new Size(180, 24);
            comboBox_page3_resolution1.TabIndex = 0;
            // 
            // panel34
            // 
            panel34.Controls.Add(comboBox_page3_resolution2);
            panel34.Dock = DockStyle.Fill;
            panel34.Margin = new Padding(0);
            panel34.Name = "panel34";
            panel34.TabIndex = 12;
            // 
            // comboBox_page3_resolution2
            // 
            comboBox_page3_resolution2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_resolution2.FormattingEnabled = true;
            comboBox_page3_resolution2.Location = new Point(4, 1);
            comboBox_page3_resolution2.Name = "comboBox_page3_resolution2";
            comboBox_page3_resolution2.Size = new Size(180, 24);
            comboBox_page3_resolution2.TabIndex = 0;
            // 
            // panel35
            // 
            panel35.Controls.Add(comboBox_page3_resolution3);
            panel35.Dock = DockStyle.Fill;
            panel35.Margin = new Padding(0);
            panel35.Name = "panel35";
            panel35.TabIndex = 13;
            // 
            // comboBox_page3_resolution3
            // 
            comboBox_page3_resolution3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_resolution3.FormattingEnabled = true;
            comboBox_page3_resolution3.Location = new Point(4, 1);
            comboBox_page3_resolution3.Name = "comboBox_page3_resolution3";
            comboBox_page3_resolution3.Size = new Size(180, 24);
            comboBox_page3_resolution3.TabIndex = 0;
            // 
            // label_page3_field5
            // 
            label_page3_field5.BackColor = Color.Silver;
            label_page3_field5.Dock = DockStyle.Fill;
            label_page3_field5.Margin = new Padding(0);
            label_page3_field5.Name = "label_page3_field5";
            label_page3_field5.TabIndex = 14;
            label_page3_field5.Text = "Frame rate";
            label_page3_field5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel36
            // 
            panel36.Controls.Add(comboBox_page3_fps1);
            panel36.Dock = DockStyle.Fill;
            panel36.Margin = new Padding(0);
            panel36.Name = "panel36";
            panel36.TabIndex = 15;
            // 
            // comboBox_page3_fps1
            // 
            comboBox_page3_fps1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_fps1.FormattingEnabled = true;
            comboBox_page3_fps1.Location = new Point(4, 1);
            comboBox_page3_fps1.Name = "comboBox_page3_fps1";
            comboBox_page3_fps1.Size = new Size(180, 24);
            comboBox_page3_fps1.TabIndex = 0;
            // 
            // panel37
            // 
            panel37.Controls.Add(comboBox_page3_fps2);
            panel37.Dock = DockStyle.Fill;
            panel37.Margin = new Padding(0);
            panel37.Name = "panel37";
            panel37.TabIndex = 16;
            // 
            // comboBox_page3_fps2
            // 
            comboBox_page3_fps2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_fps2.FormattingEnabled = true;
            comboBox_page3_fps2.Location = new Point(4, 1);
            comboBox_page3_fps2.Name = "comboBox_page3_fps2";
            comboBox_page3_fps2.Size = new Size(180, 24);
            comboBox_page3_fps2.TabIndex = 0;
            // 
            // panel38
            // 
            panel38.Controls.Add(comboBox_page3_fps3);
            panel38.Dock = DockStyle.Fill;
            panel38.Margin = new Padding(0);
            panel38.Name = "panel38";
            panel38.TabIndex = 17;
            // 
            // comboBox_page3_fps3
            // 
            comboBox_page3_fps3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_fps3.FormattingEnabled = true;
            comboBox_page3_fps3.Location = new Point(4, 1);
            comboBox_page3_fps3.Name = "comboBox_page3_fps3";
            comboBox_page3_fps3.Size = new Size(180, 24);
            comboBox_page3_fps3.TabIndex = 0;
            // 
            // label_page3_field6
            // 
            label_page3_field6.BackColor = Color.Silver;
            label_page3_field6.Dock = DockStyle.Fill;
            label_page3_field6.Margin = new Padding(0);
            label_page3_field6.Name = "label_page3_field6";
            label_page3_field6.TabIndex = 18;
            label_page3_field6.Text = "Bit rate mode";
            label_page3_field6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel39
            // 
            panel39.Controls.Add(comboBox_page3_datamode1);
            panel39.Dock = DockStyle.Fill;
            panel39.Margin = new Padding(0);
            panel39.Name = "panel39";
            panel39.TabIndex = 19;
            // 
            // comboBox_page3_datamode1
            // 
            comboBox_page3_datamode1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datamode1.FormattingEnabled = true;
            comboBox_page3_datamode1.Location = new Point(4, 1);
            comboBox_page3_datamode1.Name = "comboBox_page3_datamode1";
            comboBox_page3_datamode1.Size = new Size(180, 24);
            comboBox_page3_datamode1.TabIndex = 0;
            comboBox_page3_datamode1.SelectedIndexChanged += comboBox_page3_datamode1_SelectedIndexChanged;
            // 
            // panel40
            // 
            panel40.Controls.Add(comboBox_page3_datamode2);
            panel40.Dock = DockStyle.Fill;
            panel40.Margin = new Padding(0);
            panel40.Name = "panel40";
            panel40.TabIndex = 20;
            // 
            // comboBox_page3_datamode2
            // 
            comboBox_page3_datamode2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datamode2.FormattingEnabled = true;
            comboBox_page3_datamode2.Location = new Point(4, 1);
            comboBox_page3_datamode2.Name = "comboBox_page3_datamode2";
            comboBox_page3_datamode2.Size = new Size(180, 24);
            comboBox_page3_datamode2.TabIndex = 0;
            comboBox_page3_datamode2.SelectedIndexChanged += comboBox_page3_datamode2_SelectedIndexChanged;
            // 
            // panel41
            // 
            panel41.Controls.Add(comboBox_page3_datamode3);
            panel41.Dock = DockStyle.Fill;
            panel41.Margin = new Padding(0);
            panel41.Name = "panel41";
            panel41.TabIndex = 21;
            // 
            // comboBox_page3_datamode3
            // 
            comboBox_page3_datamode3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datamode3.FormattingEnabled = true;
            comboBox_page3_datamode3.Location = new Point(4, 1);
            comboBox_page3_datamode3.Name = "comboBox_page3_datamode3";
            comboBox_page3_datamode3.Size = new Size(180, 24);
            comboBox_page3_datamode3.TabIndex = 0;
            comboBox_page3_datamode3.SelectedIndexChanged += comboBox_page3_datamode3_SelectedIndexChanged;
            // 
            // label_page3_field7
            // 
            label_page3_field7.BackColor = Color.Silver;
            label_page3_field7.Dock = DockStyle.Fill;
            label_page3_field7.Margin = new Padding(0);
            label_page3_field7.Name = "label_page3_field7";
            label_page3_field7.TabIndex = 22;
            label_page3_field7.Text = "Max bit rate";
            label_page3_field7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel42
            // 
            panel42.Controls.Add(comboBox_page3_datarate1);
            panel42.Dock = DockStyle.Fill;
            panel42.Margin = new Padding(0);
            panel42.Name = "panel42";
            panel42.TabIndex = 23;
            // 
            // comboBox_page3_datarate1
            // 
            comboBox_page3_datarate1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datarate1.FormattingEnabled = true;
            comboBox_page3_datarate1.Location = new Point(4, 1);
            comboBox_page3_datarate1.Name = "comboBox_page3_datarate1";
            comboBox_page3_datarate1.Size = new Size(180, 24);
            comboBox_page3_datarate1.TabIndex = 0;
            comboBox_page3_datarate1.SelectedIndexChanged += comboBox_page3_datarate1_SelectedIndexChanged;
            // 
            // panel43
            // 
            panel43.Controls.Add(comboBox_page3_datarate2);
            panel43.Dock = DockStyle.Fill;
            panel43.Margin = new Padding(0);
            panel43.Name = "panel43";
            panel43.TabIndex = 24;
            // 
            // comboBox_page3_datarate2
            // 
            comboBox_page3_datarate2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datarate2.FormattingEnabled = true;
            comboBox_page3_datarate2.Location = new Point(4, 1);
            comboBox_page3_datarate2.Name = "comboBox_page3_datarate2";
            comboBox_page3_datarate2.Size = new Size(180, 24);
            comboBox_page3_datarate2.TabIndex = 0;
            comboBox_page3_datarate2.SelectedIndexChanged += comboBox_page3_datarate2_SelectedIndexChanged;
            // 
            // panel44
            // 
            panel44.Controls.Add(comboBox_page3_datarate3);
            panel44.Dock = DockStyle.Fill;
            panel44.Margin = new Padding(0);
            panel44.Name = "panel44";
            panel44.TabIndex = 25;
            // 
            // comboBox_page3_datarate3
            // 
            comboBox_page3_datarate3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_datarate3.FormattingEnabled = true;
            comboBox_page3_datarate3.Location = new Point(4, 1);
            comboBox_page3_datarate3.Name = "comboBox_page3_datarate3";
            comboBox_page3_datarate3.Size = new Size(180, 24);
            comboBox_page3_datarate3.TabIndex = 0;
            comboBox_page3_datarate3.SelectedIndexChanged += comboBox_page3_datarate3_SelectedIndexChanged;
            // 
            // label_page3_field8
            // 
            label_page3_field8.BackColor = Color.Silver;
            label_page3_field8.Dock = DockStyle.Fill;
            label_page3_field8.Margin = new Padding(0);
            label_page3_field8.Name = "label_page3_field8";
            label_page3_field8.TabIndex = 26;
            label_page3_field8.Text = "Bit rate";
            label_page3_field8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel45
            // 
            panel45.Controls.Add(comboBox_page3_avgdatarate1);
            panel45.Dock = DockStyle.Fill;
            panel45.Margin = new Padding(0);
            panel45.Name = "panel45";
            panel45.TabIndex = 27;
            // 
            // comboBox_page3_avgdatarate1
            // 
            comboBox_page3_avgdatarate1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_avgdatarate1.FormattingEnabled = true;
            comboBox_page3_avgdatarate1.Location = new Point(4, 1);
            comboBox_page3_avgdatarate1.Name = "comboBox_page3_avgdatarate1";
            comboBox_page3_avgdatarate1.Size = new Size(180, 24);
            comboBox_page3_avgdatarate1.TabIndex = 0;
            // 
            // panel46
            // 
            panel46.Controls.Add(comboBox_page3_avgdatarate2);
            panel46.Dock = DockStyle.Fill;
            panel46.Margin = new Padding(0);
            panel46.Name = "panel46";
            panel46.TabIndex = 28;
            // 
            // comboBox_page3_avgdatarate2
            // 
            comboBox_page3_avgdatarate2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_avgdatarate2.FormattingEnabled = true;
            comboBox_page3_avgdatarate2.Location = new Point(4, 1);
            comboBox_page3_avgdatarate2.Name = "comboBox_page3_avgdatarate2";
            comboBox_page3_avgdatarate2.Size = new Size(180, 24);
            comboBox_page3_avgdatarate2.TabIndex = 0;
            // 
            // panel47
            // 
            panel47.Controls.Add(comboBox_page3_avgdatarate3);
            panel47.Dock = DockStyle.Fill;
            panel47.Margin = new Padding(0);
            panel47.Name = "panel47";
            panel47.TabIndex = 29;
            // 
            // comboBox_page3_avgdatarate3
            // 
            comboBox_page3_avgdatarate3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_avgdatarate3.FormattingEnabled = true;
            comboBox_page3_avgdatarate3.Location = new Point(4, 1);
            comboBox_page3_avgdatarate3.Name = "comboBox_page3_avgdatarate3";
            comboBox_page3_avgdatarate3.Size = new Size(180, 24);
            comboBox_page3_avgdatarate3.TabIndex = 0;
            // 
            // label_page3_field9
            // 
            label_page3_field9.BackColor = Color.Silver;
            label_page3_field9.Dock = DockStyle.Fill;
            label_page3_field9.Margin = new Padding(0);
            label_page3_field9.Name = "label_page3_field9";
            label_page3_field9.TabIndex = 30;
            label_page3_field9.Text = "Quality";
            label_page3_field9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel48
            // 
            panel48.Controls.Add(comboBox_page3_quality1);
            panel48.Dock = DockStyle.Fill;
            panel48.Margin = new Padding(0);
            panel48.Name = "panel48";
            panel48.TabIndex = 31;
            // 
            // comboBox_page3_quality1
            // 
            comboBox_page3_quality1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_quality1.FormattingEnabled = true;
            comboBox_page3_quality1.Location = new Point(4, 1);
            comboBox_page3_quality1.Name = "comboBox_page3_quality1";
            comboBox_page3_quality1.Size = new Size(180, 24);
            comboBox_page3_quality1.TabIndex = 0;
            // 
            // panel49
            // 
            panel49.Controls.Add(comboBox_page3_quality2);
            panel49.Dock = DockStyle.Fill;
            panel49.Margin = new Padding(0);
            panel49.Name = "panel49";
            panel49.TabIndex = 32;
            // 
            // comboBox_page3_quality2
            // 
            comboBox_page3_quality2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_quality2.FormattingEnabled = true;
            comboBox_page3_quality2.Location = new Point(4, 1);
            comboBox_page3_quality2.Name = "comboBox_page3_quality2";
            comboBox_page3_quality2.Size = new Size(180, 24);
            comboBox_page3_quality2.TabIndex = 0;
            // 
            // panel50
            // 
            panel50.Controls.Add(comboBox_page3_quality3);
            panel50.Dock = DockStyle.Fill;
            panel50.Margin = new Padding(0);
            panel50.Name = "panel50";
            panel50.TabIndex = 33;
            // 
            // comboBox_page3_quality3
            // 
            comboBox_page3_quality3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_quality3.FormattingEnabled = true;
            comboBox_page3_quality3.Location = new Point(4, 1);
            comboBox_page3_quality3.Name = "comboBox_page3_quality3";
            comboBox_page3_quality3.Size = new Size(180, 24);
            comboBox_page3_quality3.TabIndex = 0;
            // 
            // label_page3_field10
            // 
            label_page3_field10.BackColor = Color.Silver;
            label_page3_field10.Dock = DockStyle.Fill;
            label_page3_field10.Margin = new Padding(0);
            label_page3_field10.Name = "label_page3_field10";
            label_page3_field10.TabIndex = 34;
            label_page3_field10.Text = "GOP";
            label_page3_field10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel51
            // 
            panel51.Controls.Add(comboBox_page3_gop1);
            panel51.Dock = DockStyle.Fill;
            panel51.Margin = new Padding(0);
            panel51.Name = "panel51";
            panel51.TabIndex = 35;
            // 
            // comboBox_page3_gop1
            // 
            comboBox_page3_gop1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_gop1.FormattingEnabled = true;
            comboBox_page3_gop1.Location = new Point(4, 1);
            comboBox_page3_gop1.Name = "comboBox_page3_gop1";
            comboBox_page3_gop1.Size = new Size(180, 24);
            comboBox_page3_gop1.TabIndex = 0;
            // 
            // panel52
            // 
            panel52.Controls.Add(comboBox_page3_gop2);
            panel52.Dock = DockStyle.Fill;
            panel52.Margin = new Padding(0);
            panel52.Name = "panel52";
            panel52.TabIndex = 36;
            // 
            // comboBox_page3_gop2
            // 
            comboBox_page3_gop2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_gop2.FormattingEnabled = true;
            comboBox_page3_gop2.Location = new Point(4, 1);
            comboBox_page3_gop2.Name = "comboBox_page3_gop2";
            comboBox_page3_gop2.Size = new Size(180, 24);
            comboBox_page3_gop2.TabIndex = 0;
            // 
            // panel53
            // 
            panel53.Controls.Add(comboBox_page3_gop3);
            panel53.Dock = DockStyle.Fill;
            panel53.Margin = new Padding(0);
            panel53.Name = "panel53";
            panel53.TabIndex = 37;
            // 
            // comboBox_page3_gop3
            // 
            comboBox_page3_gop3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page3_gop3.FormattingEnabled = true;
            comboBox_page3_gop3.Location = new Point(4, 1);
            comboBox_page3_gop3.Name = "comboBox_page3_gop3";
            comboBox_page3_gop3.Size = new Size(180, 24);
            comboBox_page3_gop3.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.BackColor = SystemColors.Control;
            tableLayoutPanel3.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 169F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(label_page3_field11, 0, 0);
            tableLayoutPanel3.Controls.Add(panel54, 1, 0);
            tableLayoutPanel3.Controls.Add(label_page3_field12, 0, 1);
            tableLayoutPanel3.Controls.Add(panel55, 1, 1);
            tableLayoutPanel3.Controls.Add(label_page3_field13, 0, 2);
            tableLayoutPanel3.Controls.Add(panel56, 1, 2);
            tableLayoutPanel3.Location = new Point(12, 364);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 3;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel3.Size = new Size(744, 85);
            tableLayoutPanel3.TabIndex = 4;
            // 
            // label_page3_field11
            // 
            label_page3_field11.BackColor = Color.Silver;
            label_page3_field11.Dock = DockStyle.Fill;
            label_page3_field11.Margin = new Padding(0);
            label_page3_field11.Name = "label_page3_field11";
            label_page3_field11.TabIndex = 0;
            label_page3_field11.Text = "Audio";
            label_page3_field11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel54
            // 
            panel54.Controls.Add(radioButton_page3_audio_s);
            panel54.Controls.Add(radioButton_page3_audio_e);
            panel54.Dock = DockStyle.Fill;
            panel54.Margin = new Padding(0);
            panel54.Name = "panel54";
            panel54.TabIndex = 1;
            // 
            // radioButton_page3_audio_s
            // 
            radioButton_page3_audio_s.AutoSize = true;
            radioButton_page3_audio_s.Checked = true;
            radioButton_page3_audio_s.Location = new Point(4, 2);
            radioButton_page3_audio_s.Name = "radioButton_page3_audio_s";
            radioButton_page3_audio_s.TabIndex = 0;
            radioButton_page3_audio_s.Text = "Disable";
            radioButton_page3_audio_s.UseVisualStyleBackColor = true;
            // 
            // radioButton_page3_audio_e
            // 
            radioButton_page3_audio_e.AutoSize = true;
            radioButton_page3_audio_e.Location = new Point(194, 2);
            radioButton_page3_audio_e.Name = "radioButton_page3_audio_e";
            radioButton_page3_audio_e.TabIndex = 1;
            radioButton_page3_audio_e.Text = "Enable";
            radioButton_page3_audio_e.UseVisualStyleBackColor = true;
            radioButton_page3_audio_e.CheckedChanged += radioButton_page3_audio_e_CheckedChanged;
            // 
            // label_page3_field12
            // 
            label_page3_field12.BackColor = Color.Silver;
            label_page3_field12.Dock = DockStyle.Fill;
            label_page3_field12.Margin = new Padding(0);
            label_page3_field12.Name = "label_page3_field12";
            label_page3_field12.TabIndex = 2;
            label_page3_field12.Text = "Sensitivity";
            label_page3_field12.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel55
            // 
            panel55.Controls.Add(radioButton_page3_audio_sen);
            panel55.Dock = DockStyle.Fill;
            panel55.Margin = new Padding(0);
            panel55.Name = "panel55";
            panel55.TabIndex = 3;
            // 
            // radioButton_page3_audio_sen
            // 
            radioButton_page3_audio_sen.DropDownStyle = ComboBoxStyle.DropDownList;
            radioButton_page3_audio_sen.Enabled = false;
            radioButton_page3_audio_sen.FormattingEnabled = true;
            radioButton_page3_audio_sen.Location = new Point(4, 1);
            radioButton_page3_audio_sen.Name = "radioButton_page3_audio_sen";
            radioButton_page3_audio_sen.Size = new Size(180, 24);
            radioButton_page3_audio_sen.TabIndex = 0;
            // 
            // label_page3_field13
            // 
            label_page3_field13.BackColor = Color.Silver;
            label_page3_field13.Dock = DockStyle.Fill;
            label_page3_field13.Margin = new Padding(0);
            label_page3_field13.Name = "label_page3_field13";
            label_page3_field13.TabIndex = 4;
            label_page3_field13.Text = "Volume";
            label_page3_field13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel56
            // 
            panel56.Controls.Add(radioButton_page3_audio_vol);
            panel56.Dock = DockStyle.Fill;
            panel56.Margin = new Padding(0);
            panel56.Name = "panel56";
            panel56.TabIndex = 5;
            // 
            // radioButton_page3_audio_vol
            // 
            radioButton_page3_audio_vol.DropDownStyle = ComboBoxStyle.DropDownList;
            radioButton_page3_audio_vol.Enabled = false;
            radioButton_page3_audio_vol.FormattingEnabled = true;
            radioButton_page3_audio_vol.Location = new Point(4, 1);
            radioButton_page3_audio_vol.Name = "radioButton_page3_audio_vol";
            radioButton_page3_audio_vol.Size = new Size(180, 24);
            radioButton_page3_audio_vol.TabIndex = 0;
            // 
            // tabPage4
            // 
            tabPage4.BackColor = SystemColors.Window;
            tabPage4.Controls.Add(label_page4_title);
            tabPage4.Controls.Add(label_page4_line);
            tabPage4.Controls.Add(pictureBox12);
            tabPage4.Controls.Add(panel4);
            tabPage4.Controls.Add(tableLayoutPanel4);
            tabPage4.Controls.Add(pictureBox_url_add);
            tabPage4.Controls.Add(panel17);
            tabPage4.Location = new Point(4, 25);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(768, 471);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "tabPage4";
            // 
            // label_page4_title
            // 
            label_page4_title.AutoSize = true;
            label_page4_title.Font = new Font("微軟正黑體", 15.75F);
            label_page4_title.Location = new Point(8, 6);
            label_page4_title.Name = "label_page4_title";
            label_page4_title.Size = new Size(120, 27);
            label_page4_title.TabIndex = 0;
            label_page4_title.Text = "URL command";
            // 
            // label_page4_line
            // 
            label_page4_line.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label_page4_line.Location = new Point(12, 40);
            label_page4_line.Name = "label_page4_line";
            label_page4_line.Size = new Size(744, 2);
            label_page4_line.TabIndex = 1;
            // 
            // pictureBox12
            // 
            pictureBox12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox12.Cursor = Cursors.Hand;
            pictureBox12.Image = Resources.Help;
            pictureBox12.Location = new Point(728, 8);
            pictureBox12.Name = "pictureBox12";
            pictureBox12.Size = new Size(24, 24);
            pictureBox12.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox12.TabIndex = 2;
            pictureBox12.TabStop = false;
            pictureBox12.Click += pictureBox12_Click;
            pictureBox12.MouseEnter += pictureBox12_MouseEnter;
            pictureBox12.MouseLeave += pictureBox12_MouseLeave;
            // 
            // panel4
            // 
            panel4.Controls.Add(pictureBox_page4_checkbox);
            panel4.Controls.Add(label_page4_checkmsg);
            panel4.Location = new Point(12, 44);
            panel4.Name = "panel4";
            panel4.Size = new Size(400, 26);
            panel4.TabIndex = 3;
            // 
            // pictureBox_page4_checkbox
            // 
            pictureBox_page4_checkbox.Cursor = Cursors.Hand;
            pictureBox_page4_checkbox.Image = Resources.UnCheck;
            pictureBox_page4_checkbox.Location = new Point(3, 6);
            pictureBox_page4_checkbox.Name = "pictureBox_page4_checkbox";
            pictureBox_page4_checkbox.Size = new Size(14, 14);
            pictureBox_page4_checkbox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_page4_checkbox.TabIndex = 0;
            pictureBox_page4_checkbox.TabStop = false;
            pictureBox_page4_checkbox.Click += pictureBox_page4_checkbox_Click;
            // 
            // label_page4_checkmsg
            // 
            label_page4_checkmsg.AutoSize = true;
            label_page4_checkmsg.Cursor = Cursors.Hand;
            label_page4_checkmsg.Location = new Point(22, 4);
            label_page4_checkmsg.Name = "label_page4_checkmsg";
            label_page4_checkmsg.Size = new Size(60, 16);
            label_page4_checkmsg.TabIndex = 1;
            label_page4_checkmsg.Text = "Enable";
            label_page4_checkmsg.Click += label_page4_checkmsg_Click;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.BackColor = SystemColors.Control;
            tableLayoutPanel4.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 169F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(label_page4_field1, 0, 0);
            tableLayoutPanel4.Controls.Add(panel58, 1, 0);
            tableLayoutPanel4.Controls.Add(label_page4_field2, 0, 1);
            tableLayoutPanel4.Controls.Add(panel59, 1, 1);
            tableLayoutPanel4.Location = new Point(12, 80);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0F));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0F));
            tableLayoutPanel4.Size = new Size(744, 67);
            tableLayoutPanel4.TabIndex = 4;
            // 
            // label_page4_field1
            // 
            label_page4_field1.BackColor = Color.Silver;
            label_page4_field1.Dock = DockStyle.Fill;
            label_page4_field1.Margin = new Padding(0);
            label_page4_field1.Name = "label_page4_field1";
            label_page4_field1.TabIndex = 0;
            label_page4_field1.Text = "CGI";
            label_page4_field1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel58
            // 
            panel58.Controls.Add(comboBox_page4_cgi);
            panel58.Dock = DockStyle.Fill;
            panel58.Margin = new Padding(0);
            panel58.Name = "panel58";
            panel58.TabIndex = 1;
            // 
            // comboBox_page4_cgi
            // 
            comboBox_page4_cgi.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_page4_cgi.FormattingEnabled = true;
            comboBox_page4_cgi.Location = new Point(4, 3);
            comboBox_page4_cgi.Name = "comboBox_page4_cgi";
            comboBox_page4_cgi.Size = new Size(200, 24);
            comboBox_page4_cgi.TabIndex = 0;
            // 
            // label_page4_field2
            // 
            label_page4_field2.BackColor = Color.Silver;
            label_page4_field2.Dock = DockStyle.Fill;
            label_page4_field2.Margin = new Padding(0);
            label_page4_field2.Name = "label_page4_field2";
            label_page4_field2.TabIndex = 2;
            label_page4_field2.Text = "Command";
            label_page4_field2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel59
            // 
            panel59.Controls.Add(textBox_page4_url);
            panel59.Dock = DockStyle.Fill;
            panel59.Margin = new Padding(0);
            panel59.Name = "panel59";
            panel59.TabIndex = 3;
            // 
            // textBox_page4_url
            // 
            textBox_page4_url.Location = new Point(4, 4);
            textBox_page4_url.Name = "textBox_page4_url";
            textBox_page4_url.Size = new Size(560, 23);
            textBox_page4_url.TabIndex = 0;
            // 
            // pictureBox_url_add
            // 
            pictureBox_url_add.Cursor = Cursors.Hand;
            pictureBox_url_add.Image = Resources.Apply;
            pictureBox_url_add.Location = new Point(647, 155);
            pictureBox_url_add.Name = "pictureBox_url_add";
            pictureBox_url_add.Size = new Size(109, 26);
            pictureBox_url_add.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_url_add.TabIndex = 5;
            pictureBox_url_add.TabStop = false;
            // 
            // panel17
            // 
            panel17.Controls.Add(dataGridView_url);
            panel17.Location = new Point(12, 189);
            panel17.Name = "panel17";
            panel17.Size = new Size(744, 270);
            panel17.TabIndex = 6;
            // 
            // dataGridView_url
            // 
            dataGridView_url.AllowUserToAddRows = false;
            dataGridView_url.AllowUserToDeleteRows = false;
            dataGridView_url.AllowUserToResizeRows = false;
            dataGridView_url.BackgroundColor = SystemColors.Window;
            dataGridView_url.BorderStyle = BorderStyle.None;
            dataGridView_url.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridView_url.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView_url.Columns.AddRange(new DataGridViewColumn[] { RUN, DEVICE_SELECT, DEVICE_SELECT_PIC, NO, URL_CGI, URL_CMD, URL_FILEPATH, URL_FILE, URL_REMOVE });
            dataGridView_url.Dock = DockStyle.Fill;
            dataGridView_url.GridColor = SystemColors.ActiveBorder;
            dataGridView_url.Location = new Point(0, 0);
            dataGridView_url.Name = "dataGridView_url";
            dataGridView_url.ReadOnly = true;
            dataGridView_url.RowHeadersVisible = false;
            dataGridView_url.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_url.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            dataGridView_url.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            dataGridView_url.RowTemplate.Height = 24;
            dataGridView_url.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView_url.Size = new Size(744, 270);
            dataGridView_url.TabIndex = 0;
            // 
            // SettingConfirm
            // 
            SettingConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SettingConfirm.Cursor = Cursors.Hand;
            SettingConfirm.Image = Resources.Apply;
            SettingConfirm.Location = new Point(679, 580);
            SettingConfirm.Name = "SettingConfirm";
            SettingConfirm.Size = new Size(109, 26);
            SettingConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            SettingConfirm.TabIndex = 6;
            SettingConfirm.TabStop = false;
            SettingConfirm.Click += SettingConfirm_Click;
            // 
            // RUN
            // 
            RUN.HeaderText = "Column1";
            RUN.Name = "RUN";
            RUN.ReadOnly = true;
            RUN.Visible = false;
            // 
            // DEVICE_SELECT
            // 
            DEVICE_SELECT.HeaderText = "CHECK";
            DEVICE_SELECT.Name = "DEVICE_SELECT";
            DEVICE_SELECT.ReadOnly = true;
            DEVICE_SELECT.Visible = false;
            DEVICE_SELECT.Width = 50;
            // 
            // DEVICE_SELECT_PIC
            // 
            DEVICE_SELECT_PIC.HeaderText = "";
            DEVICE_SELECT_PIC.Image = Resources.Check;
            DEVICE_SELECT_PIC.Name = "DEVICE_SELECT_PIC";
            DEVICE_SELECT_PIC.ReadOnly = true;
            DEVICE_SELECT_PIC.Width = 30;
            // 
            // NO
            // 
            NO.HeaderText = "NO";
            NO.Name = "NO";
            NO.ReadOnly = true;
            NO.Width = 50;
            // 
            // URL_CGI
            // 
            URL_CGI.HeaderText = "CGI";
            URL_CGI.Name = "URL_CGI";
            URL_CGI.ReadOnly = true;
            URL_CGI.Width = 90;
            // 
            // URL_CMD
            // 
            URL_CMD.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            URL_CMD.HeaderText = "URL";
            URL_CMD.Name = "URL_CMD";
            URL_CMD.ReadOnly = true;
            // 
            // URL_FILEPATH
            // 
            URL_FILEPATH.HeaderText = "FILE";
            URL_FILEPATH.Name = "URL_FILEPATH";
            URL_FILEPATH.ReadOnly = true;
            URL_FILEPATH.Width = 150;
            // 
            // URL_FILE
            // 
            URL_FILE.HeaderText = "";
            URL_FILE.Name = "URL_FILE";
            URL_FILE.ReadOnly = true;
            URL_FILE.Width = 80;
            // 
            // URL_REMOVE
            // 
            URL_REMOVE.HeaderText = "";
            URL_REMOVE.Name = "URL_REMOVE";
            URL_REMOVE.ReadOnly = true;
            URL_REMOVE.Width = 80;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.HeaderText = "";
            dataGridViewImageColumn1.Image = Resources.Check;
            dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            dataGridViewImageColumn1.Width = 30;
            // 
            // Setting
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(800, 621);
            Controls.Add(pictureBox1);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox4);
            Controls.Add(pictureBox5);
            Controls.Add(tabControl1);
            Controls.Add(SettingConfirm);
            Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Setting";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Setting";
            TopMost = true;
            FormClosed += Setting_FormClosed;
            Move += Setting_Move;
            // single stream by default; set once every control exists (its handler disables streams 2 and 3)
            radioButton_page3_stream1.Checked = true;
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel_page1_t1.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel_timeserver.ResumeLayout(false);
            panel_timemanual.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel_timemanualb.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            tableLayoutPanel_timesaving.ResumeLayout(false);
            panel12.ResumeLayout(false);
            panel10.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            panel29.ResumeLayout(false);
            panel11.ResumeLayout(false);
            panel18.ResumeLayout(false);
            panel18.PerformLayout();
            panel20.ResumeLayout(false);
            panel21.ResumeLayout(false);
            panel24.ResumeLayout(false);
            panel15.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel22.ResumeLayout(false);
            panel23.ResumeLayout(false);
            panel25.ResumeLayout(false);
            panel14.ResumeLayout(false);
            panel13.ResumeLayout(false);
            panel13.PerformLayout();
            panel28.ResumeLayout(false);
            panel27.ResumeLayout(false);
            panel26.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            panel16.ResumeLayout(false);
            panel16.PerformLayout();
            panel30.ResumeLayout(false);
            panel31.ResumeLayout(false);
            panel32.ResumeLayout(false);
            panel33.ResumeLayout(false);
            panel34.ResumeLayout(false);
            panel35.ResumeLayout(false);
            panel36.ResumeLayout(false);
            panel37.ResumeLayout(false);
            panel38.ResumeLayout(false);
            panel39.ResumeLayout(false);
            panel40.ResumeLayout(false);
            panel41.ResumeLayout(false);
            panel42.ResumeLayout(false);
            panel43.ResumeLayout(false);
            panel44.ResumeLayout(false);
            panel45.ResumeLayout(false);
            panel46.ResumeLayout(false);
            panel47.ResumeLayout(false);
            panel48.ResumeLayout(false);
            panel49.ResumeLayout(false);
            panel50.ResumeLayout(false);
            panel51.ResumeLayout(false);
            panel52.ResumeLayout(false);
            panel53.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            panel54.ResumeLayout(false);
            panel54.PerformLayout();
            panel55.ResumeLayout(false);
            panel56.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            panel58.ResumeLayout(false);
            panel59.ResumeLayout(false);
            panel17.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox5).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page1_checkbox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page1_timesaving).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox10).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page2_checkbox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionAllc).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxMotionC3).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page3_checkbox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox12).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_page4_checkbox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_url_add).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataGridView_url).EndInit();
            ((System.ComponentModel.ISupportInitialize)SettingConfirm).EndInit();
            radioButton_page3_stream1.Checked = true;   //after every page-3 control exists (its handler uses them)
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
