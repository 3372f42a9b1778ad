/*
 * Collects a destination folder and then downloads a server report and a black-box message from
 * every device listed by WAN IP, writing each to its own timestamped text file in that folder. The
 * constructor builds the controls, fills in the folder last saved under the "TRB" key and wires
 * the shared picture-box button handlers. Confirm shrinks the form to a waiting view and runs both
 * passes in a background task, each pass in parallel across devices, recording each device's
 * outcome in its "DEVICE_STATUS_REPORT" field. Afterwards it saves the folder and closes the form
 * held in CForm.DeBug on the UI thread.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;
using static IP_Utility.Parameter.CText;

#endregion

namespace IP_Utility.XForm
{
    public class TroubleShooting : Form
    {
        #region Controls

        private Label label1;
        private Label label_title;
        private Label label_line;
        private PictureBox pictureBox1;
        private PictureBox DebugConfirm;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_de_message;
        private TextBox tbb_FolderPath;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private PictureBox pictureBox_debug_select;
        private IContainer components = null;

        #endregion

        #region Flow control

        public TroubleShooting()
        {
            // SetText and SetEvent write to controls, so they must run after the controls are
            // created here.
            InitializeComponent();

            Icon = Resources.IP_Utility;
            SetText();
            SetEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer

        private void InitializeComponent()
        {
            label1 = new Label();
            label_title = new Label();
            label_line = new Label();
            pictureBox1 = new PictureBox();
            DebugConfirm = new PictureBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            label_de_message = new Label();
            tbb_FolderPath = new TextBox();
            pictureBox_debug_select = new PictureBox();
            folderBrowserDialog1 = new FolderBrowserDialog();
            openFileDialog1 = new OpenFileDialog();
            ((ISupportInitialize) pictureBox1).BeginInit();
            ((ISupportInitialize) DebugConfirm).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize) pictureBox_debug_select).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(9, 39);
            label1.Name = "label1";
            label1.Size = new Size(575, 17);
            label1.TabIndex = 43;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("Microsoft JhengHei", 15.75f);
            label_title.ImeMode = ImeMode.NoControl;
            label_title.Location = new Point(14, 12);
            label_title.Name = "label_title";
            label_title.Size = new Size(54, 27);
            label_title.TabIndex = 41;
            label_title.Text = "偵錯";
            // 
            // label_line
            // 
            label_line.BackColor = Color.SteelBlue;
            label_line.ImeMode = ImeMode.NoControl;
            label_line.Location = new Point(54, 28);
            label_line.Name = "label_line";
            label_line.Size = new Size(530, 2);
            label_line.TabIndex = 42;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.Waiting;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(286, 61);
            pictureBox1.Margin = new Padding(3, 5, 3, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 40;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // DebugConfirm
            // 
            DebugConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DebugConfirm.Cursor = Cursors.Hand;
            DebugConfirm.Image = Resources.Apply;
            DebugConfirm.ImeMode = ImeMode.NoControl;
            DebugConfirm.Location = new Point(462, 148);
            DebugConfirm.Margin = new Padding(3, 4, 3, 4);
            DebugConfirm.Name = "DebugConfirm";
            DebugConfirm.Size = new Size(109, 26);
            DebugConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            DebugConfirm.TabIndex = 58;
            DebugConfirm.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 306f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 128f));
            tableLayoutPanel1.Controls.Add(label_de_message, 0, 0);
            tableLayoutPanel1.Controls.Add(tbb_FolderPath, 1, 0);
            tableLayoutPanel1.Controls.Add(pictureBox_debug_select, 2, 0);
            tableLayoutPanel1.Location = new Point(12, 96);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(563, 34);
            tableLayoutPanel1.TabIndex = 59;
            // 
            // label_de_message
            // 
            label_de_message.BackColor = Color.Silver;
            label_de_message.Dock = DockStyle.Fill;
            label_de_message.ImeMode = ImeMode.NoControl;
            label_de_message.Location = new Point(1, 1);
            label_de_message.Margin = new Padding(0);
            label_de_message.Name = "label_de_message";
            label_de_message.Size = new Size(125, 32);
            label_de_message.TabIndex = 21;
            label_de_message.Text = "存放位置";
            label_de_message.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbb_FolderPath
            // 
            tbb_FolderPath.BackColor = SystemColors.Info;
            tbb_FolderPath.BorderStyle = BorderStyle.FixedSingle;
            tbb_FolderPath.Font = new Font("Microsoft JhengHei", 11.25f);
            tbb_FolderPath.Location = new Point(129, 3);
            tbb_FolderPath.Margin = new Padding(2);
            tbb_FolderPath.Name = "tbb_FolderPath";
            tbb_FolderPath.ReadOnly = true;
            tbb_FolderPath.Size = new Size(302, 27);
            tbb_FolderPath.TabIndex = 8;
            // 
            // pictureBox_debug_select
            // 
            pictureBox_debug_select.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBox_debug_select.Cursor = Cursors.Hand;
            pictureBox_debug_select.Image = Resources.Apply;
            pictureBox_debug_select.ImeMode = ImeMode.NoControl;
            pictureBox_debug_select.Location = new Point(450, 5);
            pictureBox_debug_select.Margin = new Padding(3, 4, 3, 4);
            pictureBox_debug_select.Name = "pictureBox_debug_select";
            pictureBox_debug_select.Size = new Size(109, 24);
            pictureBox_debug_select.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_debug_select.TabIndex = 59;
            pictureBox_debug_select.TabStop = false;
            // 
            // TroubleShooting
            // 
            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(584, 213);
            Controls.Add(label_title);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(DebugConfirm);
            Controls.Add(label1);
            Controls.Add(label_line);
            Controls.Add(pictureBox1);
            Font = new Font("Microsoft JhengHei", 9f, FontStyle.Regular, GraphicsUnit.Point, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TroubleShooting";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ((ISupportInitialize) pictureBox1).EndInit();
            ((ISupportInitialize) DebugConfirm).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize) pictureBox_debug_select).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Flow Call

        private void SetText()
        {
            label_title.Text = IDC_BT_DEBUG;
            label1.Text = IDS_PP_WAITING;
            label_de_message.Text = NEW_SAVE_FILE_PATH;
            // A null result leaves the folder box empty, and so does an empty first entry.
            var str = LoadSave.PathFileLoad("TRB");
            if (str == null) return;
            if (str[0] != string.Empty)
            {
                tbb_FolderPath.Text = str[0];
            }
            // Putting the caret at the end makes a long path show its tail in the narrow read-only
            // box.
            tbb_FolderPath.SelectionStart = tbb_FolderPath.Text.Length;
        }

        private void SetEvent()
        {
            // The controls are stored in the shared CPictureBox slots before the common DoEvent
            // paint and mouse handlers are attached through those slots.
            CPictureBox.DeBugConfirm = DebugConfirm;
            CPictureBox.DeBugConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.DeBugConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.DeBugConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.DeBugConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.DeBugConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.DeBugConfirm.Click += btn_Confirm;

            CPictureBox.DeBugSelect = pictureBox_debug_select;
            CPictureBox.DeBugSelect.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.DeBugSelect.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.DeBugSelect.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.DeBugSelect.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.DeBugSelect.MouseUp += DoEvent.PictureBoxMouseUp;

            CPictureBox.DeBugSelect.Click += btn_SelectSaveFolder;
        }

        private void btn_Confirm(object sender, EventArgs e)
        {
            var filePath = tbb_FolderPath.Text;
            // With no folder chosen, the click does nothing and shows no message.
            if (string.IsNullOrEmpty(filePath)) return;

            // Setting the height to 130 cuts off the lower part of the form while the wait label
            // and spinner show.
            Size = new Size(Width, 130);
            DebugConfirm.Visible = false;
            tableLayoutPanel1.Visible = false;
            label1.Text = IDS_PP_WAITING;
            label1.Visible = true;
            pictureBox1.Visible = true;
            // filePath is read on the UI thread before the task starts, so the background code
            // never touches the text box.
            Task.Factory.StartNew(() =>
            {
                SaveServerReport(filePath);
                // Black-box messages are fetched after every server report, so a device's status
                // ends up holding the black-box result.
                SaveBlackMessage(filePath);
                LoadSave.PathFileSave(filePath, "", "TRB");
                // Close must run on the UI thread, and BeginInvoke queues it there without
                // blocking this task.
                if (CForm.DeBug.InvokeRequired) CForm.DeBug.BeginInvoke(new MethodInvoker(() => CForm.DeBug.Close()));
                else CForm.DeBug.Close();
            });
        }

        private void btn_SelectSaveFolder(object sender, EventArgs e)
        {
            // If the dialog is cancelled, the previous path stays.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) tbb_FolderPath.Text = folderBrowserDialog1.SelectedPath;
        }

        #endregion

        #region Function

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        private static string SaveName(IPAddress ip, string path, string prefix)
        {
            // A null path falls back to the application's startup folder.
            if (path == null) path = Application.StartupPath;
            var pid = Data.QGet(ip.ToString(), "DEVICE_PRODUCTION_ID").ToString();
            var time = DateTime.Now;
            var day = time.ToString("yyyyMMdd");
            var clock = time.ToString("HHmmss");
            // Names follow prefix_pid_yyyyMMdd_HHmmss.txt with one-second resolution, so the same
            // device and prefix within one second gives the same name.
            var fileName = $"{prefix}_{pid}_{day}_{clock}.txt";
            return Path.Combine(path, fileName);
        }

        private static void SaveBlackMessage(string path)
        {
            var ls = Data.Select("DEVICE_WAN_IP", true);
            Parallel.ForEach(ls, Default.ParallelMax, sip =>
            {
                var ip = IPAddress.Parse(sip);
                var port = Data.QGet(sip, "DEVICE_PORT", true);
                var platform = (string) Data.QGet(sip, "DEVICE_PLATFORM");

                // Platforms listed in G.NoBlackBox are marked not supported and skipped without
                // any request.
                if (Enumerable.Contains(G.NoBlackBox, platform))
                {
                    Data.QUpdate(sip, "DEVICE_STATUS_REPORT", NEW_NOT_SUPPORT, StatusReport.NotSupport);
                    return;
                }

                using (var sr = CUrl.GET_BLACKBOX_MSG(ip, (int) port))
                {
                    // StreamReader.Null marks a failed request: the error is recorded through
                    // UrlError and no file is written.
                    if (sr.Equals(StreamReader.Null)) { CUrl.UrlError(sip); return; }
                    // Any exception while writing is recorded as a failure for that device only,
                    // and the other devices go on.
                    try { CUrl.SaveFile(sr, SaveName(ip, path, "BM")); }
                    catch (Exception) { Data.QUpdate(sip, "DEVICE_STATUS_REPORT", IDS_ST_FAIL, Code.IDS_ST_FAIL); return; }
                }
                Data.QUpdate(sip, "DEVICE_STATUS_REPORT", IDOK, StatusReport.GetBB);
            });
        }

        private static void SaveServerReport(string path)
        {
            var ls = Data.Select("DEVICE_WAN_IP", true);
            Parallel.ForEach(ls, Default.ParallelMax, sip =>
            {
                var ip = IPAddress.Parse(sip);
                var port = Data.QGet(sip, "DEVICE_PORT", true);
                // ReSharper disable once UnusedVariable
                var platform = Data.QGet(sip, "DEVICE_PLATFORM");

                using (var sr = CUrl.SERVER_REPORT(ip, (int) port, -1, 1))
                {
                    if (sr.Equals(StreamReader.Null)) { CUrl.UrlError(sip); return; }
                    try { CUrl.SaveFile(sr, SaveName(ip, path, "SR")); }
                    catch (Exception) { Data.QUpdate(sip, "DEVICE_STATUS_REPORT", IDS_ST_FAIL, Code.IDS_ST_FAIL); return; }
                }
                // Success is recorded after the using block has disposed the reader. The same
                // GetBB code is used in the server-report pass.
                Data.QUpdate(sip, "DEVICE_STATUS_REPORT", IDOK, StatusReport.GetBB);
            });
        }

        #endregion
    }
}
