/*
 * Holds the Setting window's controls and its confirm-and-upload flow. The constructor calls
 * LoadSave.OpenXml and then Set, SetText and SetEvent, and the window starts collapsed.
 * SettingConfirm_Click calls LoadSettingParameters, which stops if no page is marked. Otherwise it
 * flags each device as in process and gathers, and mostly saves, the marked pages into instance
 * fields. RunSettingUpload then closes the window and uses background tasks to show a wait form,
 * send each kind of setting in a fixed order, mark devices still in process as OK, and close the
 * wait form.
 */
using System;
using System.Windows.Forms;
using EVVADEX.FUNC;
using System.Threading.Tasks;
using IP_Utility.Function;
using IP_Utility.Parameter;
using System.Collections.Generic;
using System.Linq;
using IP_Utility.Properties;
namespace IP_Utility.XForm
{
    /// <summary>
    /// Setting collects device settings and uploads them to the devices.
    /// </summary>
    public partial class Setting : Form
    {
        /// <summary>
        /// Static, so the all-regions toggle keeps its value across Setting instances;
        /// Setting_FormClosed does not reset it.
        /// </summary>
        private static bool _motionAllc;
        /// <summary>
        /// Designer-created controls. pictureBox1 to pictureBox5 form the header strip drawn above
        /// tabControl1, and each pictureBox_pageN_checkbox marks page N for upload.
        /// </summary>
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private CustomTabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TableLayoutPanel tableLayoutPanel_timesaving;
        private Panel panel10;
        private ComboBox comboBox_saving_e_time;
        private ComboBox comboBox_saving_e_day;
        private ComboBox comboBox_saving_e_week;
        private ComboBox comboBox_saving_e_mon;
        private ComboBox comboBox_saving_e_type;
        private Label label_page1_saving2;
        private Label label_page1_saving1;
        private Panel panel12;
        private ComboBox comboBox_saving_s_time;
        private ComboBox comboBox_saving_s_day;
        private ComboBox comboBox_saving_s_week;
        private ComboBox comboBox_saving_s_mon;
        private ComboBox comboBox_saving_s_type;
        private Panel panel7;
        private Label label_page1_timesaving;
        private PictureBox pictureBox_page1_timesaving;
        private TableLayoutPanel tableLayoutPanel_page1_t1;
        private Panel panel9;
        private ComboBox comboBox_zone;
        private Panel panel6;
        private Panel panel_timemanualb;
        private ComboBox comboBox_cycle;
        private Label label_timeb;
        private Label label_timea;
        private Label label_page1_timezone;
        private Panel panel5;
        private Panel panel_timemanual;
        private RadioButton radioButtonTimeManual;
        private RadioButton radioButtonTimeAuto;
        private Panel panel1;
        private Label label_page1_checkmsg;
        private PictureBox pictureBox_page1_checkbox;
        private Label label_page1_title;
        private Label label_page1_line;
        private PictureBox pictureBox10;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label18;
        private Label label17;
        private Label label2;
        private Panel panel29;
        private PictureBox pictureBoxMotionAllc;
        private Label label_page_ratio;
        private Label label_page2_sec;
        private Label label_page2_sen;
        private Label label_page2_rule;
        private Label label_page2_area;
        private Panel panel28;
        private ComboBox comboBox_montionSen3;
        private Panel panel27;
        private ComboBox comboBox_montionSec3;
        private Panel panel26;
        private ComboBox comboBox_montionR3;
        private Panel panel25;
        private ComboBox comboBox_montionR2;
        private Panel panel24;
        private ComboBox comboBox_montionR1;
        private Panel panel23;
        private ComboBox comboBox_montionSec2;
        private Panel panel21;
        private ComboBox comboBox_montionSec1;
        private Panel panel20;
        private ComboBox comboBox_montionSen1;
        private Panel panel18;
        private DateTimePicker dateTimePicker1;
        private TextBox textBoxMotionEY1;
        private Label label21;
        private TextBox textBoxMotionEX1;
        private Label label20;
        private TextBox textBoxMotionSY1;
        private Label label19;
        private TextBox textBoxMotionSX1;
        private RadioButton radioButtonMontionB1;
        private RadioButton radioButtonMontionC1;
        private RadioButton radioButtonMontionAll1;
        private Panel panel14;
        private PictureBox pictureBoxMotionC3;
        private Panel panel11;
        private PictureBox pictureBoxMotionC1;
        private Panel panel15;
        private PictureBox pictureBoxMotionC2;
        private Panel panel22;
        private ComboBox comboBox_montionSen2;
        private Panel panel8;
        private TextBox textBoxMotionEY2;
        private Label label22;
        private TextBox textBoxMotionEX2;
        private Label label23;
        private TextBox textBoxMotionSY2;
        private Label label24;
        private TextBox textBoxMotionSX2;
        private RadioButton radioButtonMontionB2;
        private RadioButton radioButtonMontionC2;
        private RadioButton radioButtonMontionAll2;
        private Panel panel13;
        private TextBox textBoxMotionEY3;
        private Label label25;
        private TextBox textBoxMotionEX3;
        private Label label26;
        private TextBox textBoxMotionSY3;
        private Label label27;
        private TextBox textBoxMotionSX3;
        private RadioButton radioButtonMontionB3;
        private RadioButton radioButtonMontionC3;
        private RadioButton radioButtonMontionAll3;
        private Panel panel2;
        private Label label_page2_checkmsg;
        private PictureBox pictureBox_page2_checkbox;
        private Label label_page2_title;
        private Label label_page2_line;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel56;
        private ComboBox radioButton_page3_audio_vol;
        private Label label_page3_field13;
        private Label label_page3_field11;
        private Panel panel54;
        private RadioButton radioButton_page3_audio_s;
        private RadioButton radioButton_page3_audio_e;
        private Label label_page3_field12;
        private Panel panel55;
        private ComboBox radioButton_page3_audio_sen;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel53;
        private ComboBox comboBox_page3_gop3;
        private Panel panel52;
        private ComboBox comboBox_page3_gop2;
        private Panel panel51;
        private ComboBox comboBox_page3_gop1;
        private Label label_page3_field10;
        private Panel panel50;
        private ComboBox comboBox_page3_quality3;
        private Panel panel49;
        private ComboBox comboBox_page3_quality2;
        private Panel panel48;
        private ComboBox comboBox_page3_quality1;
        private Label label_page3_field9;
        private Panel panel47;
        private ComboBox comboBox_page3_avgdatarate3;
        private Panel panel46;
        private ComboBox comboBox_page3_avgdatarate2;
        private Panel panel45;
        private ComboBox comboBox_page3_avgdatarate1;
        private Label label_page3_field8;
        private Panel panel44;
        private ComboBox comboBox_page3_datarate3;
        private Panel panel43;
        private ComboBox comboBox_page3_datarate2;
        private Panel panel42;
        private ComboBox comboBox_page3_datarate1;
        private Label label_page3_field7;
        private Panel panel41;
        private ComboBox comboBox_page3_datamode3;
        private Panel panel40;
        private ComboBox comboBox_page3_datamode2;
        private Panel panel39;
        private ComboBox comboBox_page3_datamode1;
        private Label label_page3_field6;
        private Panel panel38;
        private ComboBox comboBox_page3_fps3;
        private Panel panel37;
        private ComboBox comboBox_page3_fps2;
        private Panel panel36;
        private ComboBox comboBox_page3_fps1;
        private Label label_page3_field5;
        private Panel panel35;
        private ComboBox comboBox_page3_resolution3;
        private Panel panel34;
        private ComboBox comboBox_page3_resolution2;
        private Panel panel33;
        private ComboBox comboBox_page3_resolution1;
        private Label label_page3_field4;
        private Panel panel32;
        private ComboBox comboBox_page3_encoder3;
        private Panel panel31;
        private ComboBox comboBox_page3_encoder2;
        private Label label_page3_field3;
        private Label label_page3_field16;
        private Label label_page3_field15;
        private Label label_page3_field14;
        private Label label_page3_field1;
        private Panel panel16;
        private RadioButton radioButton_page3_stream3;
        private RadioButton radioButton_page3_stream1;
        private RadioButton radioButton_page3_stream2;
        private Label label_page3_field2;
        private Panel panel30;
        private ComboBox comboBox_page3_encoder1;
        private Panel panel3;
        private Label label_page3_checkmsg;
        private PictureBox pictureBox_page3_checkbox;
        private Label label_page3_title;
        private Label label_page3_line;
        private PictureBox pictureBox12;
        private TableLayoutPanel tableLayoutPanel4;
        private Label label_page4_field1;
        private Panel panel58;
        private ComboBox comboBox_page4_cgi;
        private Label label_page4_field2;
        private Panel panel59;
        private TextBox textBox_page4_url;
        private Panel panel4;
        private Label label_page4_checkmsg;
        private Label label_page4_title;
        private PictureBox pictureBox_page4_checkbox;
        private Label label_page4_line;
        private Panel panel_timeserver;
        private PictureBox SettingConfirm;
        private DateTimePicker dateTimePicker2;
        private PictureBox pictureBox_url_add;
        private Panel panel17;
        private DataGridView dataGridView_url;
        private DataGridViewImageColumn RUN;
        private DataGridViewCheckBoxColumn DEVICE_SELECT;
        private DataGridViewImageColumn DEVICE_SELECT_PIC;
        private DataGridViewTextBoxColumn NO;
        private DataGridViewTextBoxColumn URL_CGI;
        private DataGridViewTextBoxColumn URL_CMD;
        private DataGridViewTextBoxColumn URL_FILEPATH;
        private DataGridViewButtonColumn URL_FILE;
        private DataGridViewButtonColumn URL_REMOVE;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private RadioButton radioButtonTimeLocal;
        private TextBox textBox_ip;

        /// <summary>
        /// Payloads filled by LoadSettingParameters for the marked pages and read by
        /// RunSettingUpload. A page that is not marked leaves its field null on a fresh window, and
        /// that null is what its Run call receives.
        /// </summary>
        DateTimeSetting _dateTime = null;
        ListMotionFormat _motion = null;
        VideoFormat _stream1 = null;
        VideoFormat _stream2 = null;
        VideoFormat _stream3 = null;
        AudioFormat _audio = null;
        List<List<string>> _urlCmds = null;

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates new instance of the Setting window.
        /// </summary>
        public Setting()
        {
            InitializeComponent();

            Icon = Resources.IP_Utility;

            // The window always opens at the collapsed 260-pixel height; a checkbox or header
            // click expands it later.
            ChangeUiSize(false);

            // Cleared when the window opens; Setting_FormClosed sets it to true again.
            G.StopStop = false;

            LoadSave.OpenXml();

            Set();
            SetText();
            SetEvent();
        }

        /// <summary>
        /// The upload runs only when LoadSettingParameters returns true, that is, when at least one
        /// page is marked.
        /// </summary>
        private void SettingConfirm_Click(object sender, EventArgs e)
        {
            if (LoadSettingParameters())
            {
                RunSettingUpload();
            }
        }

        
        /// <summary>
        /// With no page marked, it shows a modal message owned by CForm.Main and returns false
        /// without touching any device status. Otherwise it sets every key from Data.Select to the
        /// in-process text and code, then loads each marked page. Date and time, video and audio
        /// are saved here, motion is saved inside LoadMotion, and URL commands are only loaded.
        /// </summary>
        bool LoadSettingParameters()
        {
            if (!CStatus.SettingPage1Do && !CStatus.SettingPage2Do && !CStatus.SettingPage3Do && !CStatus.SettingPage4Do)
            {
                SimpleMBox mb = new SimpleMBox(CForm.Main);

                // The shared CLabel.MBox text is set before ShowDialog so the box opens showing
                // this message.
                CLabel.MBox.Text = CText.IDS_PP_NOGLOBAL;

                Console.WriteLine("OpenForm {0}", mb.Name);

                mb.ShowDialog();

                return false;
            }
            else
            {
                foreach (string key in Data.Select("DEVICE_WAN_IP",true))
                    Data.QUpdate(key, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);

                if (CStatus.SettingPage1Do)
                {
                    _dateTime = SettingDateTime.Load();
                    LoadSave.SaveDateTime(_dateTime);
                }

                if (CStatus.SettingPage2Do)
                {
                    _motion = LoadMotion();
                }

                if (CStatus.SettingPage3Do)
                {
                    _stream1 = LoadPage3Stream1();
                    _stream2 = LoadPage3Stream2();
                    _stream3 = LoadPage3Stream3();
                    _audio = LoadPage3Audio();
                    LoadSave.SaveVideo(_stream1, _stream2, _stream3);
                    LoadSave.SaveAudio(_audio);
                }

                if (CStatus.SettingPage4Do)
                    _urlCmds = LoadUrlCmd();

                return true;
            }
        }

        /// <summary>
        /// Closes the window first, which runs Setting_FormClosed and resets the page flags. The
        /// payload fields were filled beforehand, so the upload no longer depends on those flags.
        /// </summary>
        void RunSettingUpload()
        {
            Close();

            // The wait form is created and opened on its own task, separately from the upload
            // task.
            Task.Factory.StartNew(() =>
            {
                CForm.SimpleWait = new SimpleWait();
                App.OpenForm(CForm.SimpleWait);
            });

            // Runs the five senders one after another, with a 50 ms pause before each, in this
            // order: date and time, motion, video streams, audio, URL commands. Each one receives
            // its field, which is null for a page that was not loaded.
            Task.Factory.StartNew(() =>
            {
                FUNC_WAIT.DELAY(50).Wait();
                SettingDateTime.Run(_dateTime);

                FUNC_WAIT.DELAY(50).Wait();
                SettingMotion.Run(_motion);

                FUNC_WAIT.DELAY(50).Wait();
                SettingVideoAudio.RunVideoStream(_stream1, _stream2, _stream3);

                FUNC_WAIT.DELAY(50).Wait();
                SettingVideoAudio.RunAudio(_audio);

                FUNC_WAIT.DELAY(50).Wait();
                SettingURLCommand.Run(_urlCmds);

                // Every device whose CMD_RETURN still equals the in-process code after all senders
                // have run gets the global OK text with status 33. Other devices are not changed
                // here.
                foreach (string ip in Data.Select("DEVICE_WAN_IP", true).Where(ip => Data.QGet(ip, "CMD_RETURN",true).Equals (Code.IDS_ST_PROCESS)))
                {
                    Data.QUpdate(ip, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_GLOBAL, 33);
                }

                // After a one-second pause the wait form is closed. BeginInvoke is used when
                // running off that form's UI thread, because a WinForms form must be closed from
                // the thread that created it.
                Wait.Sec(1);

                if (CForm.SimpleWait.InvokeRequired)
                    CForm.SimpleWait.BeginInvoke(new MethodInvoker(() => CForm.SimpleWait.Close()));
                else
                    CForm.SimpleWait.Close();
            });
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from the
            // finalizer path; the base Form releases the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
