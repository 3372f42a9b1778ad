/*
 * Runs a dialog where the user picks how to update device firmware: search a folder (auto), pick
 * one file (manual), or go to the download center. The constructor calls Upgrade.CanUpgType,
 * builds the controls, then Set, SetText and SetEvent. SetText restores the last saved path and
 * mode from LoadSave under "FW". Select_Click fills the read-only text box from a folder or file
 * dialog. Confirm_Click builds an Upgrade through CheckSelectFirmware or CheckSelectFolder, passes
 * it to Upgrade.Go and shrinks the form into a waiting view. G.StopStop and G.CanIspUpgItem are
 * set when the dialog opens and reset when it closes.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

#endregion

namespace IP_Utility.XForm
{
    public class FirmwareUpdate : Form
    {
        #region Variable

        /// <summary>
        ///     To small UI call this
        /// </summary>
        private const int Smallui = 130;

        private Label label1;
        private Label label_title;
        private Label label_line;
        private TableLayoutPanel tableLayoutPanel1;

        private TextBox textBox1;

        private PictureBox pictureBox1;

        /// <summary>
        ///     The components
        /// </summary>
        private IContainer components = null;

        private RadioButton radioButton_AutoSelect;
        private RadioButton radioButton_ManualSelect;
        private RadioButton radioButton_DownloadCenter;
        private Label label2;
        private ComboBox comboBox1;
        private Label label3;
        private FolderBrowserDialog folderBrowserDialog1;
        private PictureBox UpdateConfirm;
        private OpenFileDialog openFileDialog1;
        private PictureBox pictureBox_update_select;

        #endregion

        /// <summary>
        /// Set, SetText and SetEvent all touch controls, so they must run after
        /// InitializeComponent.
        /// </summary>
        public FirmwareUpdate()
        {
            Upgrade.CanUpgType();
            InitializeComponent();
            Set();
            SetText();
            SetEvent();
        }

        /// <summary>
        /// Handles the confirm picture box. The download-center choice goes straight to the waiting
        /// view. The other choices need a path and a non-null Upgrade; if either is missing, the
        /// form stays as it is so the user can try again.
        /// </summary>
        private void Confirm_Click(object sender, EventArgs e)
        {
            // On-Line Upgrade
            if (radioButton_DownloadCenter.Checked)
            {
                Upgrade.GoDownloadCenter();
            }
            else
            {
                if (string.IsNullOrWhiteSpace(textBox1.Text)) return;
                // The path is wrapped in DirectoryInfo even when it names a file; only FullName
                // and Name are read from it.
                var filePath = new DirectoryInfo(textBox1.Text);
                var upgvar = new Upgrade();
                // manual switch
                if (radioButton_ManualSelect.Checked)
                {
                    upgvar = CheckSelectFirmware(filePath);
                    // The path is saved in the second slot with the first left empty, which
                    // SetText reads back as manual mode. The save happens before the null check,
                    // so a file that fails validation is still remembered.
                    LoadSave.PathFileSave("", filePath.FullName, "FW");
                }
                // auto switch
                if (radioButton_AutoSelect.Checked)
                {
                    upgvar = CheckSelectFolder(filePath);
                    // The folder goes in the first slot; a non-empty first slot makes SetText
                    // restore auto mode.
                    LoadSave.PathFileSave(filePath.FullName, "", "FW");
                }
                // should return
                if (upgvar == null)
                {
                    return;
                }
                Upgrade.Go(upgvar);
            }
            ChangeToWaitMode();
        }

        /// <summary>
        /// Adds G.CanIspUpgItem to the list when the combo box is clicked, in case it was set after
        /// the form opened. The Contains check keeps repeated clicks, or the copy added by Set,
        /// from creating duplicates.
        /// </summary>
        private void comboBox1_Click(object sender, EventArgs e)
        {
            if (G.CanIspUpgItem == string.Empty) return;
            if (!comboBox1.Items.Contains(G.CanIspUpgItem)) comboBox1.Items.Add(G.CanIspUpgItem);
        }

        /// <summary>
        /// Returns null if the file does not exist or a device does not match it. In mode 0, each
        /// device firmware version containing "A1D" is compared with the file name. In any other
        /// mode, including 2, each WAN IP is asked for its ISP version. The first 10 characters
        /// must match: for example "ABCDEFGHIJ_x.upg" matches "ABCDEFGHIJ-1.0". On the first
        /// mismatch a platform message box is shown and null is returned.
        /// </summary>
        private Upgrade CheckSelectFirmware(DirectoryInfo filePath)
        {
            if (!File.Exists(filePath.FullName)) return null;
            Console.WriteLine(@"Seleced file full path {0}", filePath.FullName);
            Console.WriteLine(@"Firmware file name {0}", filePath.Name);
            // 截掉後面的副檔名避免產生比較差異
            const int iNameLength = 10;
            string strFwfileName = filePath.Name;

            // 根據不同權限決定比對內容 FW / Isp
            if (GetCmdCode() == 0)
            {
                // 取得Data內FW資料
                ICollection<string> fws = Data.Select("DEVICE_FIRMWARE_VERSION", true);
                foreach (string fw in fws)
                {
                    Console.WriteLine(@"Current fw {0}", fw);
                    // Versions without "A1D" are skipped entirely, so they never block the update.
                    if (fw.IndexOf("A1D", StringComparison.Ordinal) == -1)
                    {
                        continue;
                    }

                    // Values shorter than 10 characters are skipped so that Substring(0, 10)
                    // cannot throw.
                    if (fw.Length < 10 || strFwfileName.Length < 10)
                    {
                        continue;
                    }

                    if (fw.Substring(0, iNameLength) == strFwfileName.Substring(0, iNameLength))
                    {
                        continue;
                    }

                    Console.WriteLine(@"Error fwfile {0}", strFwfileName.Substring(0, iNameLength));
                    // The message text is set through CLabel.MBox before the dialog is shown.
                    var mbox = new SimpleMBox(this);
                    CLabel.MBox.Text = CText.IDS_PP_PLATFORM;
                    mbox.ShowDialog();
                    return null;
                }
            } // isp mode
            else
            {
                ICollection<string> allIp = Data.Select("DEVICE_WAN_IP", true);
                foreach (string ip in allIp)
                {
                    // The port and version are fetched per device, so this loop makes a network
                    // query for each WAN IP.
                    var port = (int) Data.QGet(ip, "DEVICE_PORT", true);
                    string strIsp = Upgrade.GetIspVer(IPAddress.Parse(ip), port);
                    Console.WriteLine(@"You isp {0}", strIsp);
                    if (strIsp.Length < 10 || strFwfileName.Length < 10)
                    {
                        continue;
                    }
                    if (strFwfileName.Length > 0 && 
                        (strIsp.Length > 0 &&
                        strIsp.Substring(0, iNameLength) == strFwfileName.Substring(0, iNameLength)))
                    {
                        continue;
                    }

                    Console.WriteLine(@"Error You fwfile {0}", strFwfileName.Substring(0, iNameLength));
                    var mbox = new SimpleMBox(this);
                    CLabel.MBox.Text = CText.IDS_PP_PLATFORM;
                    mbox.ShowDialog();
                    return null;
                }
            }

            // Auto reflects the current radio state, which is false here because this method is
            // reached only from the manual branch.
            var ret = new Upgrade
            {
                File = filePath.FullName,
                Auto = radioButton_AutoSelect.Checked,
                Mode = GetCmdCode()
            };
            return ret;
        }

        /// <summary>
        /// Checks only that the path is non-empty, not that the folder exists; File is left empty
        /// and finding the firmware inside Folder is left to Upgrade.
        /// </summary>
        private Upgrade CheckSelectFolder(DirectoryInfo filePath)
        {
            Console.WriteLine(@"You seleced Folder {0}", filePath);
            if (string.IsNullOrEmpty(filePath.FullName)) return null;
            var ret = new Upgrade
            {
                File = string.Empty,
                Folder = filePath.FullName,
                Auto = radioButton_AutoSelect.Checked,
                Mode = GetCmdCode()
            };
            return ret;
        }

        /// <summary>
        /// Keeps the width but shrinks the height to Smallui (130), hides every selection control
        /// and shows the waiting label and animation; nothing in the code shown restores the full
        /// layout.
        /// </summary>
        private void ChangeToWaitMode()
        {
            Size = new Size(Width, Smallui);
            tableLayoutPanel1.Visible = false;
            UpdateConfirm.Visible = false;
            label2.Visible = false;
            comboBox1.Visible = false;
            radioButton_AutoSelect.Visible = false;
            radioButton_ManualSelect.Visible = false;
            radioButton_DownloadCenter.Visible = false;

            label1.Visible = true;
            pictureBox1.Visible = true;
        }

        #region Dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label_title = new Label();
            label_line = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            pictureBox_update_select = new PictureBox();
            label3 = new Label();
            textBox1 = new TextBox();
            radioButton_AutoSelect = new RadioButton();
            radioButton_ManualSelect = new RadioButton();
            radioButton_DownloadCenter = new RadioButton();
            label2 = new Label();
            comboBox1 = new ComboBox();
            folderBrowserDialog1 = new FolderBrowserDialog();
            pictureBox1 = new PictureBox();
            UpdateConfirm = new PictureBox();
            openFileDialog1 = new OpenFileDialog();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize) pictureBox_update_select).BeginInit();
            ((ISupportInitialize) pictureBox1).BeginInit();
            ((ISupportInitialize) UpdateConfirm).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(10, 39);
            label1.Name = "label1";
            label1.Size = new Size(674, 18);
            label1.TabIndex = 46;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("Microsoft JhengHei", 15.75F);
            label_title.ImeMode = ImeMode.NoControl;
            label_title.Location = new Point(8, 12);
            label_title.Name = "label_title";
            label_title.Size = new Size(96, 27);
            label_title.TabIndex = 44;
            label_title.Text = "韌體更新";
            // 
            // label_line
            // 
            label_line.BackColor = Color.SteelBlue;
            label_line.ImeMode = ImeMode.NoControl;
            label_line.Location = new Point(54, 28);
            label_line.Name = "label_line";
            label_line.Size = new Size(645, 2);
            label_line.TabIndex = 45;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 413F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 124F));
            tableLayoutPanel1.Controls.Add(pictureBox_update_select, 2, 0);
            tableLayoutPanel1.Controls.Add(label3, 0, 0);
            tableLayoutPanel1.Controls.Add(textBox1, 1, 0);
            tableLayoutPanel1.Location = new Point(12, 143);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(678, 34);
            tableLayoutPanel1.TabIndex = 43;
            // 
            // pictureBox_update_select
            // 
            pictureBox_update_select.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBox_update_select.Cursor = Cursors.Hand;
            pictureBox_update_select.Image = Resources.Apply;
            pictureBox_update_select.ImeMode = ImeMode.NoControl;
            pictureBox_update_select.Location = new Point(569, 4);
            pictureBox_update_select.Name = "pictureBox_update_select";
            pictureBox_update_select.Size = new Size(105, 26);
            pictureBox_update_select.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_update_select.TabIndex = 53;
            pictureBox_update_select.TabStop = false;
            // 
            // label3
            // 
            label3.BackColor = Color.Silver;
            label3.Dock = DockStyle.Fill;
            label3.ImeMode = ImeMode.NoControl;
            label3.Location = new Point(1, 1);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Size = new Size(137, 32);
            label3.TabIndex = 21;
            label3.Text = "備份設定檔的存放位置";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            textBox1.BackColor = SystemColors.Info;
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Font = new Font("Microsoft JhengHei", 11.25F);
            textBox1.Location = new Point(141, 3);
            textBox1.Margin = new Padding(2);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(409, 27);
            textBox1.TabIndex = 8;
            // 
            // radioButton1
            // 
            radioButton_AutoSelect.AutoSize = true;
            radioButton_AutoSelect.Checked = true;
            radioButton_AutoSelect.ImeMode = ImeMode.NoControl;
            radioButton_AutoSelect.Location = new Point(12, 60);
            radioButton_AutoSelect.Name = "radioButton1";
            radioButton_AutoSelect.Size = new Size(74, 20);
            radioButton_AutoSelect.TabIndex = 47;
            radioButton_AutoSelect.TabStop = true;
            radioButton_AutoSelect.Text = "自動選取";
            radioButton_AutoSelect.UseVisualStyleBackColor = true;
            radioButton_AutoSelect.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // radioButton2
            // 
            radioButton_ManualSelect.AutoSize = true;
            radioButton_ManualSelect.ImeMode = ImeMode.NoControl;
            radioButton_ManualSelect.Location = new Point(12, 194);
            radioButton_ManualSelect.Name = "radioButton2";
            radioButton_ManualSelect.Size = new Size(74, 20);
            radioButton_ManualSelect.TabIndex = 48;
            radioButton_ManualSelect.Text = "手動指定";
            radioButton_ManualSelect.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            radioButton_DownloadCenter.AutoSize = true;
            radioButton_DownloadCenter.ImeMode = ImeMode.NoControl;
            radioButton_DownloadCenter.Location = new Point(12, 230);
            radioButton_DownloadCenter.Name = "radioButton3";
            radioButton_DownloadCenter.Size = new Size(74, 20);
            radioButton_DownloadCenter.TabIndex = 49;
            radioButton_DownloadCenter.Text = "更新中心";
            radioButton_DownloadCenter.UseVisualStyleBackColor = true;
            radioButton_DownloadCenter.CheckedChanged += radioButton3_CheckedChanged;
            // 
            // label2
            // 
            label2.AutoEllipsis = true;
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(28, 85);
            label2.Name = "label2";
            label2.Size = new Size(662, 48);
            label2.TabIndex = 50;
            label2.Text = "自動選取最新的更新檔案\r\n(會自動從所指定的路徑含次目錄來尋找最新且適合的韌體進行更新\r\n注意：請勿修改韌體檔名，否則會造成更新錯誤的韌體)\r\n";
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.FlatStyle = FlatStyle.Popup;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] {"Camera/Video Encoder Firmware Image"});
            comboBox1.Location = new Point(378, 33);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(312, 24);
            comboBox1.TabIndex = 51;
            comboBox1.Click += comboBox1_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.Waiting;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(340, 60);
            pictureBox1.Margin = new Padding(3, 4, 3, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 42;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // UpdateConfirm
            // 
            UpdateConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            UpdateConfirm.Cursor = Cursors.Hand;
            UpdateConfirm.Image = Resources.Apply;
            UpdateConfirm.ImeMode = ImeMode.NoControl;
            UpdateConfirm.Location = new Point(581, 224);
            UpdateConfirm.Name = "UpdateConfirm";
            UpdateConfirm.Size = new Size(109, 26);
            UpdateConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            UpdateConfirm.TabIndex = 52;
            UpdateConfirm.TabStop = false;
            UpdateConfirm.Click += Confirm_Click;
            // 
            // FirmwareUpdate
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(699, 262);
            Controls.Add(UpdateConfirm);
            Controls.Add(comboBox1);
            Controls.Add(radioButton_DownloadCenter);
            Controls.Add(radioButton_ManualSelect);
            Controls.Add(radioButton_AutoSelect);
            Controls.Add(label1);
            Controls.Add(label_title);
            Controls.Add(label_line);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureBox1);
            Controls.Add(label2);
            Font = new Font("Microsoft JhengHei", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FirmwareUpdate";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += Update_FormClosed;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize) pictureBox_update_select).EndInit();
            ((ISupportInitialize) pictureBox1).EndInit();
            ((ISupportInitialize) UpdateConfirm).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Function

        /// <summary>
        ///     Set UI
        /// </summary>
        private void Set()
        {
            // G.StopStop stays false while the dialog is open; Update_FormClosed sets it back to
            // true.
            Icon = Resources.IP_Utility;
            label_title.ForeColor = CColor.GyBule;
            label_line.BackColor = CColor.GyBule;
            G.StopStop = false;
            // Index 0 is selected before the optional item is appended, so the dialog starts in
            // mode 0 (see GetCmdCode).
            comboBox1.SelectedIndex = 0;
            if (G.CanIspUpgItem != string.Empty) comboBox1.Items.Add(G.CanIspUpgItem);
        }

        /// <summary>
        ///     Set Text
        /// </summary>
        private void SetText()
        {
            // Localized CText strings replace the texts set by the designer.
            label_title.Text = CText.IDC_BT_FW_UPG;
            label1.Text = CText.IDS_PP_WAITING_FW;
            label2.Text = CText.IDC_RA_FW_LATEST_HIT;
            label3.Text = CText.IDS_UI_FW_PATH;
            radioButton_AutoSelect.Text = CText.IDC_RA_FW_LATEST;
            radioButton_ManualSelect.Text = CText.IDC_RA_FW_MANUAL;
            radioButton_DownloadCenter.Text = CText.NEW_DOWNLOAD_CENTER;


            // Slot 0 holds the auto folder and slot 1 the manual file, as written by
            // Confirm_Click. If nothing is saved (null), the designer default of auto mode is
            // kept.
            string[] path = LoadSave.PathFileLoad("FW");
            if (path == null) return;
            if (path[0] != string.Empty)
            {
                // Changing Checked can fire radioButton1_CheckedChanged, which clears textBox1, so
                // the text must be assigned afterwards.
                radioButton_AutoSelect.Checked = true;
                textBox1.Text = path[0];
            }
            else
            {
                radioButton_ManualSelect.Checked = true;
                textBox1.Text = path[1];
            }
            // Puts the caret after the last character of the restored path.
            textBox1.SelectionStart = textBox1.Text.Length;
        }

        /// <summary>
        ///     Set Event
        /// </summary>
        private void SetEvent()
        {
            // Stores both picture boxes in CPictureBox and attaches the shared DoEvent paint and
            // mouse handlers. Only UpdateSelect gets its Click here; UpdateConfirm's Click is
            // wired in InitializeComponent.
            CPictureBox.UpdateConfirm = UpdateConfirm;
            CPictureBox.UpdateConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.UpdateConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.UpdateConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.UpdateConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.UpdateConfirm.MouseUp += DoEvent.PictureBoxMouseUp;

            CPictureBox.UpdateSelect = pictureBox_update_select;
            CPictureBox.UpdateSelect.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.UpdateSelect.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.UpdateSelect.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.UpdateSelect.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.UpdateSelect.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.UpdateSelect.Click += Select_Click;
        }

        /// <summary>
        ///     UpdateForm exit
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event argument</param>
        private void Update_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing G.CanIspUpgItem means the extra combo item is not offered next time unless
            // something sets it again.
            G.StopStop = true;
            G.CanIspUpgItem = string.Empty;
        }

        /// <summary>
        ///     Select the firmware path or file
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event argument</param>
        private void Select_Click(object sender, EventArgs e)
        {
            // auto
            if (radioButton_AutoSelect.Checked)
            {
                // Auto mode asks for a folder and any other mode asks for a file. Cancelling
                // either dialog leaves the current path unchanged.
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    textBox1.Text = folderBrowserDialog1.SelectedPath;
            } // manual
            else
            {
                // Combo index 0 allows .upg and .md5 files; any other selection allows .bin.
                openFileDialog1.Filter = comboBox1.SelectedIndex.Equals(0) ? "(*.upg)|*.upg|(*.md5)|*.md5" : "|*.bin";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    textBox1.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        ///     Change auto select text
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event argument</param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Fires whenever auto becomes checked or unchecked. The path is cleared because a
            // folder path and a file path do not carry over between modes. The controls are then
            // moved to one of two fixed layouts, and the hint in label2 is shown only in auto
            // mode.
            textBox1.Text = "";
            if (radioButton_AutoSelect.Checked)
            {
                label2.Visible = true;
                label3.Text = CText.IDS_UI_FW_PATH;
                radioButton_ManualSelect.Location = new Point(12, 194);
                radioButton_DownloadCenter.Location = new Point(12, 230);
                tableLayoutPanel1.Location = new Point(12, 143);
            }
            else
            {
                label2.Visible = false;
                label3.Text = CText.IDS_UI_FW_UPGFILE;
                radioButton_ManualSelect.Location = new Point(12, 90);
                radioButton_DownloadCenter.Location = new Point(12, 160);
                tableLayoutPanel1.Location = new Point(12, 113);
            }
        }

        /// <summary>
        ///     Close other ui and submit button
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event argument</param>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // The download center needs no file type or path, so the combo box and path row are
            // hidden while it is checked, and the radio button moves up between y=123 and y=163.
            comboBox1.Visible = !radioButton_DownloadCenter.Checked;
            tableLayoutPanel1.Visible = !radioButton_DownloadCenter.Checked;
            radioButton_DownloadCenter.Location = radioButton_DownloadCenter.Checked
                ? new Point(12, 123)
                : new Point(12, 163);
        }

        /// <summary>
        ///     Get What kind of FW function
        /// </summary>
        /// <returns></returns>
        private int GetCmdCode()
        {
            // Maps the combo text to a mode: "ISP Image" gives 1, "Router_Firmware" gives 2, and
            // any other text, including the designer's only item, gives 0.
            switch (comboBox1.Text)
            {
                case @"ISP Image":
                    return 1;
                case @"Router_Firmware":
                    return 2;
            }
            // FW Image
            return 0;
        }

        #endregion
    }
}
